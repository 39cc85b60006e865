/*
 * Runs a background thread that periodically logs this process's memory figure, read from its
 * per-process vd_memstat file under /proc, and reports when that figure passes a limit. The
 * constructor starts the thread. The thread reads the sampling interval and a GC option from
 * /var/tmp/memory, then loops calling GetTotalMemory and logging the result until escape is set.
 * SetExit and Finish both set escape, but only Finish releases the semaphore. So only Finish cuts
 * the current wait short; after SetExit the loop stops once the pending wait of gap milliseconds
 * ends.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime;
using System.Threading;
using System.Timers;
using System.Diagnostics;
using System.Globalization;
using Timer = System.Threading.Timer;
using Tizen.Applications;

namespace Tizen.TV.Service.CoBA.Common
{
    class TraceMemory : Singleton<TraceMemory>
    {
        public void SetExit()
        {
            escape = true; 
        }        
        /// <summary>
        /// Checked at the top of each loop pass on the monitor thread; once true, the thread logs
        /// and returns.
        /// </summary>
        private bool escape = false;
        /// <summary>
        /// Wait between samples in milliseconds: taken from the config file with a floor of 10, or
        /// 5000 when the file is absent.
        /// </summary>
        private int gap = 10;
        /// <summary>
        /// Second line of the config file; any nonzero value makes each sample run GC.Collect
        /// first.
        /// </summary>
        private int gcFlag = 0;
        private bool startFlag = false;
        private string statFile = "";
        /// <summary>
        /// Gates the over-limit check in GetTotalMemory. It is cleared on non-Eden profiles and
        /// after the first report on 2K resolution, so that report fires at most once.
        /// </summary>
        private bool exceptionFlag = true;
        /// <summary>
        /// Starts with no permits, so WaitOne(gap) normally just times out; a Release from Finish
        /// wakes the loop early.
        /// </summary>
        private Semaphore sem = new Semaphore(0,50);
        protected TraceMemory()
        {
            InitializeAsync();
        }
        ~TraceMemory()
        {
            Finish();
        }
        public void Finish()
        {
            FSLogger.DebugC("STEP");
            // Set before releasing, so the woken loop sees escape and exits instead of sampling
            // again.
            escape = true;
            sem.Release();
            FSLogger.DebugC("STEP");
        }

        private async void InitializeAsync()
        {
            FSLazyThread.Initialize();
            // Task - > 2.0 thread로 변경, 이유 : > 메모리 문제로 Task가 무한히 대기하는 문제가 중종 있음 .
            Thread th = new Thread(new ParameterizedThreadStart(unused => MonitorMemory())) { IsBackground = true };
            // Marked as a background thread, so it does not keep the process alive at shutdown.
            th.Start();
        }
        private void InitializeStartFlag()
        {
            try
            {
                // exceptionFlag stays true only on the Eden profile.
                if (FSSystemProperty.IsEdenProfile == false)
                {
                    exceptionFlag = false;
                }

                FileInfo memoryFileInfo = new FileInfo("/var/tmp/memory");
                if (memoryFileInfo.Exists == true)
                {
                    using (FileStream fs = memoryFileInfo.Open(FileMode.Open))
                    {
                        using (StreamReader reader = new StreamReader(fs))
                        {
                            string line = reader.ReadLine();
                            // A missing or unparsable first line leaves gap at 0, which the clamp
                            // below raises to 10; for example "3" becomes 10 and "2000" stays
                            // 2000.
                            Int32.TryParse(line, NumberStyles.Any, CultureInfo.InvariantCulture, out gap);
                            if (gap < 10)
                            {
                                gap = 10;
                            }
                            // Set before the second line is parsed, so a bad or missing GC line
                            // still lets monitoring start, with gcFlag left at 0.
                            startFlag = true;
                            line = reader.ReadLine();
                            Int32.TryParse(line, NumberStyles.Any, CultureInfo.InvariantCulture, out gcFlag);                            
                        }
                    }
                }
                else
                {
                    // Without the file, monitoring still runs, at a 5-second interval.
                    gap = 5000;
                    startFlag = true;
                }
            }
            catch(Exception e)
            {
                // If reading throws before startFlag is set, MonitorMemory sees false and the
                // thread ends without sampling.
                FSLogger.DebugC("Can't read memory file : %s1", e.Message);                
            }
        }
        private void MonitorMemory()
        {
            FSThread.SetName("MonitorMem");
            InitializeStartFlag();
            FSLogger.DebugC("MEMORY FLAG:%s1", startFlag == true?"T":"F");
            if (startFlag == false)
            {
                FSLogger.DebugC("Finish TraceMemory thread");
                return;
            }
            using (Process proc = Process.GetCurrentProcess()) 
            {
                // The path is fixed once here; ReadTotalMemoryFromMemStat reads this field on
                // every sample.
                statFile = "/proc/" + proc.Id.ToString() + "/vd_memstat";
            }
            FSLogger.InfoC("vd_memstat file : %s1", statFile);
            uint index = 0;
            while (escape == false) 
            {
                try
                {
                    // index counts samples from 1. Each sample is logged at error level.
                    FSLogger.ErrorC("[MEMORY][%s1][%d1] %d2", ++index, GetTotalMemory(gcFlag == 0 ? false : true), FSLogger.TAG);
                    // Returns when gap milliseconds elapse or when Finish releases the semaphore.
                    sem.WaitOne(gap);
                }
                catch(Exception e)
                {
                    FSLogger.Exception(e);
                }
            }
            FSLogger.DebugC("Finish TraceMemory thread");
        }
        private long GetTotalMemory(bool gc)
        {
            Int64 memTotal = 0;
            try
            {
                if(gc == true)
                {
                    GC.Collect();
                }
                memTotal = ReadTotalMemoryFromMemStat();
            }
            catch (Exception e)
            {
                FSLogger.Exception(e);
            }

            // Compares the heap-plus-stack sum from vd_memstat against 300*1000, the figure the
            // messages call 300MB.
            if (memTotal > 300*1000 && exceptionFlag == true)
            {
                Int32 csfsState = 0;
                FSConfigAdapter.GetInstance().GetConfigInt(FSConfigAdapter.IntKey.FirstScreenState, out csfsState);
                FSLogger.InfoC("Total Memory = %d1, CSFS state = %d2", memTotal, csfsState);
                GC.Collect();
                if (FSSystemProperty.Resolution == FSSystemProperty.ImageResolution.Image2K)
                {
                    // A CSFS state of 1 skips both the retry and the report.
                    if (csfsState != 1)
                    {
                        // After the forced GC, re-reads up to five times, 100 ms apart, and
                        // returns the first reading under the limit. If none is under it, the
                        // report below runs and exceptionFlag is cleared.
                        for (int i = 0; i < 5; i ++)
                        {
                            Thread.Sleep(100);
                            memTotal = ReadTotalMemoryFromMemStat();
                            FSLogger.InfoC("%d1. Total Memory = %d2", i, memTotal);
                            if (memTotal < 300*1000)
                            {
                                return memTotal;
                            }
                        }
                        exceptionFlag = false;
                        Exception e = new Exception(string.Format("CSFS Memory is over 300MB !!!!!!!!!!!! : {0}", memTotal));
                        FSLogger.Exception(e);
                    }
                }
                else
                {
                    // On other resolutions the error is logged on every over-limit sample, since
                    // exceptionFlag stays set.
                    FSLogger.ErrorC("CSFS Memory is over 300MB !!!!!!!!!!!! : %d1", memTotal);
                }
            }
            return memTotal;
        }        

        private Int64 ReadTotalMemoryFromMemStat()
        {
            Int64 memTotal = 0;
            try
            {                
                FileInfo memStatFileInfo = new FileInfo(statFile);
                // A missing stat file yields 0 rather than an error.
                if (memStatFileInfo.Exists == true)
                {
                    using (FileStream fs = memStatFileInfo.Open(FileMode.Open, FileAccess.Read))
                    {
                        using (StreamReader reader = new StreamReader(fs))
                        {
                            // Skips two lines. The third line must split into exactly ten
                            // non-empty, space-separated tokens, or the result stays 0.
                            reader.ReadLine();
                            reader.ReadLine();
                            string line = reader.ReadLine();                            
                            string[] values = line.Split(' ');
                            List<string> tokenList = new List<string>();
                            foreach (string tok in values)
                            {
                                if (string.IsNullOrEmpty(tok) == false)
                                {
                                    tokenList.Add(tok);
                                }
                            }
                            if (tokenList.Count == 10)
                            {
                                // Zero-based tokens 7 and 8 are summed; for example, values 1200
                                // and 300 there give 1500.
                                Int64 dataHeapSize = Convert.ToInt64(tokenList[7]);
                                Int64 dataStackSize = Convert.ToInt64(tokenList[8]);
                                memTotal = dataHeapSize + dataStackSize;
                            }                            
                        }
                    }                    
                }
            }         
            catch (IOException exc)
            {
                FSLogger.ErrorC("IOException : %s1", exc.Message);
                // Any read failure, including a missing third line reaching Split, reports 0.
                return 0;
            }
            catch (Exception e)
            {
                FSLogger.Error(e);
                return 0;
            }
            return memTotal;
        }        
    }
}
