/*
 * Supplies performance text to FSLogger's exception-log hook: constructing an instance registers
 * it, and finalization unregisters it. Outside develop mode DebugInfo returns an empty string.
 * Otherwise it times a busy loop five times and appends CPU times for the process and each of its
 * threads. Errors while reading process or thread data are logged and skipped, so whatever text
 * was gathered is still returned.
 */
using System;
using System.IO;
using System.Threading;
using System.Diagnostics;

namespace Tizen.TV.Service.CoBA.Common
{
    /// <summary>
    /// an example of debug object
    /// </summary>
    class PerformanceInfo : FSLogger.IExceptionLog
    {
        public PerformanceInfo()
        {
            FSLogger.RegisterException(this);
        }

        ~PerformanceInfo()
        {
            FSLogger.UnregisterException(this);
        }

        /// <summary>
        /// Spins a counter until FSLogger.CurrentTime has advanced by 10 * 1000 of its units, which
        /// DebugInfo labels as 10 ms. A higher count means more iterations fit into the same
        /// interval. The calling thread stays busy for the whole interval.
        /// </summary>
        internal static long CountingSpeed()
        {
            long start_time = FSLogger.CurrentTime();
            long i = 0;
            do
            {
                i++;
            }
            while (FSLogger.CurrentTime() - start_time < 10 * 1000);
            return i;
        }

        public string DebugInfo(ref StreamWriter writer)
        {
            if (FSSystemProperty.IsDevelopMode == false)
            {
                return "";
            }

            Stopwatch stopWatch = Stopwatch.StartNew();
            string str = "";

            // Five samples in a row keep the thread busy for five intervals; differing counts
            // between lines show changes in load.
            for (int i = 1; i <= 5; i++)
            {
                str += string.Format("PERF: count: {0} / 10 ms\n", CountingSpeed());
            }

            try
            {
                using (Process cur_proc = Process.GetCurrentProcess())
                {
                    ProcessThreadCollection threads = cur_proc.Threads;
                    str += string.Format("PID:{0}, TotalProcessorTime:{1}, UserProcessorTime:{2}",
                                         cur_proc.Id, cur_proc.TotalProcessorTime.TotalMilliseconds, cur_proc.UserProcessorTime.TotalMilliseconds);
                    foreach (ProcessThread thread in threads)
                    {
                        // An error reading one thread is logged, and the remaining threads still
                        // report.
                        try
                        {
                            str += string.Format("TID:{0}, State:{1}, TotalProcessorTime:{2}, UserProcessorTime:{3}\n",
                                            thread.Id, thread.ThreadState, thread.TotalProcessorTime.TotalMilliseconds, thread.UserProcessorTime.TotalMilliseconds);
                        }
                        catch (Exception e)
                        {
                            FSLogger.Error(e);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                FSLogger.Error(e);
            }

            return str;
        }
    }
}
