/*
 * Runs queued jobs one at a time on a single background worker thread. RegisterJob appends a
 * delegate, its argument and a caller label to a shared list under a lock, then releases a
 * semaphore. The worker started by Initialize wakes on each release and drains the list in
 * first-in, first-out order. It logs any exception a job throws, so the worker keeps running.
 * Finish sets a stop flag and releases the semaphore once more so the worker exits on its next
 * wake-up.
 */
using System;
using System.Linq;
using System.Threading;
using System.Collections.Generic;

namespace Tizen.TV.Service.CoBA.Common
{

    /// <summary>
    /// Delegate Job function
    /// </summary>
    /// <param name="obj"></param>
    public delegate void DelegateJob(object obj);

    /// <summary>
    /// Class for Lazy thread
    /// </summary>
    public class FSLazyThread
    {
        /// <summary>
        /// Set by the first Initialize so later calls start no second worker.
        /// </summary>
        private static bool started = false;
        /// <summary>
        /// The worker reads this stop flag only right after a semaphore wake-up, so a worker busy
        /// draining the list finishes that pass before it exits.
        /// </summary>
        private static bool escape = false;
        private static List<JobObject> listJob = new List<JobObject>();
        /// <summary>
        /// Counts pending wake-ups, starting at 0 with a ceiling of 50: one release per registered
        /// job plus one from Finish.
        /// </summary>
        private static readonly Semaphore sem = new Semaphore(0, 50);
        /// <summary>
        /// Queue entry pairing a job with its argument and the caller text used to label its
        /// timing.
        /// </summary>
        class JobObject
        {
            public DelegateJob job = null;
            public object obj = null;
            public string extra;

            public JobObject(DelegateJob _job, object _obj, string _extra = "")
            {
                job = _job;
                obj = _obj;
                extra = _extra;
            }
        }

        /// <summary>
        /// Initialize(start to create lazy thread)
        /// </summary>
        public static bool Initialize()
        {
            FSPrivilegeUtil.PrivilegeChecker();
            if (started)
            {
                // A repeat call returns false and leaves the existing worker running.
                return false;
            }

            started = true;
            // Like the parallel workers, it ends with the process.
            Thread t = new Thread(sm_Main) { IsBackground = true };
            t.Start();
            return true;
        }

        /// <summary>
        /// Finish
        /// to Detach lazy thread
        /// </summary>
        public static void Finish()
        {
            escape = true;
            // The release wakes a worker blocked in WaitOne so it sees the flag; jobs still in the
            // list are then left unrun.
            sem.Release();
        }

        private static void sm_Main()
        {
            FSThread.SetName("LazyThread");
            while (sem.WaitOne())
            {
                if (escape)
                {
                    return;
                }
                // One wake-up drains every queued job, so later wake-ups for jobs already run find
                // the list empty and go back to waiting.
                bool emptyFlag = false;
                while (!emptyFlag)
                {
                    JobObject ob = null;

                    // The lock covers only the removal, so jobs run unlocked and RegisterJob can
                    // append while one is running.
                    lock (listJob)
                    {
                        if (0 >= listJob.Count)
                        {
                            emptyFlag = true;
                            break;
                        }
                        ob = listJob[0];
                        listJob.RemoveAt(0);
                    }

                    using (new CheckTime("Working..." + ob.job.Method.Name + " / " + ob.extra))
                    {
                        try
                        {
                            ob.job(ob.obj);
                        }
                        catch (ThreadInterruptedException)
                        {
                            FSLogger.ErrorC("ThreadInterruptedException");
                        }
                        catch (Exception e)
                        {
                            // An interrupt wrapped in another exception gets a short log line
                            // instead of the full exception log, and the loop moves on to the next
                            // job.
                            if (e.InnerException is ThreadInterruptedException)
                            {
                                FSLogger.ErrorC("InnerException is ThreadInterruptedException");
                                continue;
                            }
                            FSLogger.Exception(e);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Register Job
        /// </summary>
        /// <param name="job"></param>
        /// <param name="obj"></param>
        public static void RegisterJob(DelegateJob job, object obj = null)
        {
            string caller = "";
            string stackTrace = FSLogger.StackTrace;
            try
            {
                // Takes the fourth line of the trace text as the caller label; a shorter trace
                // throws IndexOutOfRangeException, and the last line is used instead.
                caller = stackTrace.Split('\n')[3];
            }
            catch (Exception)
            {
                caller = stackTrace.Split('\n').Last();
            }
            RegisterJob(job, caller, obj);
        }

        /// <summary>
        /// Register Job
        /// </summary>
        /// <param name="job"></param>
        /// <param name="caller"></param>
        /// <param name="obj"></param>
        public static void RegisterJob(DelegateJob job, string caller, object obj)
        {
            lock (listJob)
            {
                listJob.Add(new JobObject(job, obj, caller));
            }
            try
            {
                // Beyond 50 outstanding releases this throws SemaphoreFullException, which is only
                // logged; the job stays in the list and runs when the worker next drains it.
                sem.Release();
            }
            catch (Exception e)
            {
                FSLogger.Error(e);
            }
        }
    }
}
