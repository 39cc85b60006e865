/*
 * Runs a worker thread that waits, then records TEMP_* files under FSLogger.SSM_PATH, waits again
 * and subscribes to application termination events, then waits once more and deletes the recorded
 * files. Each wait ends early when Finish releases the semaphore. Finish releases it three times,
 * one per wait, so the remaining steps run at once; it then unsubscribes and unregisters from
 * FSLogger. TerminateHandler keeps the latest 50 termination records. DebugInfo, in develop mode
 * only, returns those records followed by selected /proc files.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Tizen.Applications;

namespace Tizen.TV.Service.CoBA.Common
{
    using System = global::System;
    /// <summary>
    /// an example of debug object
    /// </summary>
    class SystemInfo : FSLogger.IExceptionLog
    {
        /// <summary>
        /// Starts at zero, so each WaitOne blocks until its timeout unless Finish has released. The
        /// maximum of 50 caps unconsumed releases; releasing past it throws SemaphoreFullException.
        /// </summary>
        Semaphore sem = new Semaphore(0, 50);
        /// <summary>
        /// Waits come before each step: up to 10 s before scanning, 20 s before subscribing and 60
        /// s before deleting. When nothing releases the semaphore, the files found are removed
        /// about 90 s after the thread starts.
        /// </summary>
        void m_Main()
        {
            FSThread.SetName("SystemInfo");
            sem.WaitOne(10000);
            try
            {
                // If the directory cannot be listed, the exception is logged and the list stays
                // empty, so the later step deletes nothing.
                var files = Directory.GetFiles(FSLogger.SSM_PATH, "TEMP_*");
                foreach (var file in files)
                {
                    FileInfo fi = new FileInfo(file);
                    if (fi.Exists)
                    {
                        listDelFiles.Add(file);
                    }
                }
            }
            catch (Exception e)
            {
                FSLogger.ErrorC("MESSAGE:%s1", e.Message);
            }

            sem.WaitOne(20000);
            try
            {
                ApplicationManager.ApplicationTerminated += TerminateHandler;
            }
            catch (Exception e)
            {
                FSLogger.ErrorC("MESSAGE:%s1", e.Message);
            }

            sem.WaitOne(60000);
            try
            {
                // Existence is checked again because a file may be gone by now. An exception ends
                // the loop and leaves the rest of the files in place.
                foreach (var file in listDelFiles)
                {
                    FileInfo fi = new FileInfo(file);
                    if (fi.Exists)
                    {
                        FSLogger.DebugC("Remove file : %s1", file);
                        fi.Delete();
                    }
                }
            }
            catch (Exception e)
            {
                FSLogger.ErrorC("MESSAGE:%s1", e.Message);
            }
        }

        /// <summary>
        /// Filled and read only by the worker thread.
        /// </summary>
        List<string> listDelFiles = new List<string>();
        /// <summary>
        /// Rolling record of recent terminations, oldest first, capped at 50 by TerminateHandler.
        /// </summary>
        List<string> listTerminatedApp = new List<string>();

        public SystemInfo()
        {
            FSLogger.RegisterException(this);

            // The thread starts in the constructor, so the timed steps begin as soon as the object
            // exists.
            System.Threading.Thread t = new System.Threading.Thread(
                (unused) => { m_Main(); }
                );
            t.Start();
        }

        ~SystemInfo()
        {
            Finish();
        }

        /// <summary>
        /// The three releases match the three waits in m_Main, so any wait still pending returns at
        /// once and the worker finishes its remaining steps early.
        /// </summary>
        public void Finish()
        {
            sem.Release();
            sem.Release();
            sem.Release();
            ApplicationManager.ApplicationTerminated -= TerminateHandler;

            FSLogger.UnregisterException(this);
        }
        private void TerminateHandler(object sender, ApplicationTerminatedEventArgs arg)
        {
            // Produces one line per termination, e.g. "Terminate:<time>:AppId:<id>, pid:<pid>,
            // <state>".
            string str = string.Format("Terminate:{0}:AppId:{1}, pid:{2}, {3}",
                                       FSLogger.CurrentTime(),
                                       arg.ApplicationRunningContext.ApplicationId,
                                       arg.ApplicationRunningContext.ProcessId,
                                       arg.ApplicationRunningContext.State
                                       );
            listTerminatedApp.Add(str);
            // When the 51st record arrives, the oldest is dropped, so at most 50 remain.
            if (listTerminatedApp.Count > 50)
            {
                listTerminatedApp.RemoveAt(0);
            }
        }

        public string DebugInfo(ref StreamWriter writer)
        {
            if (FSSystemProperty.IsDevelopMode == false)
            {
                return "";
            }

            string str = "";
            foreach (string l in listTerminatedApp)
            {
                str += l + "\n";
            }

            // Matching uses Contains on the full path: "/proc/meminfo" passes, while
            // "/proc/vd_meminfo" is skipped first because it would also match "meminfo". A failure
            // to list /proc itself is not caught here.
            var files = Directory.GetFiles("/proc/", "*");

            foreach (var file in files)
            {
                if (file.Contains("vd_meminfo"))
                {
                    continue;
                }

                if ((file.Contains("uptime") == false)
                    && (file.Contains("cpuinfo") == false)
                    && (file.Contains("meminfo") == false)
                    && (file.Contains("mem_usage") == false)
                    && (file.Contains("coredump_in_progress") == false)
                    )
                {
                    continue;
                }

                try
                {
                    // An entry that cannot be read is logged at debug level and skipped, so the
                    // other files are still collected.
                    using (StreamReader reader = new StreamReader(file))
                    {
                        var value = reader.ReadToEnd();
                        str += "[" + file + "]\n" + value;
                    }
                }
                catch (Exception e)
                {
                    FSLogger.DebugC("MESSAGE : %s1", e.Message);
                    continue;
                }
            }

            return str;
        }
    }
}
