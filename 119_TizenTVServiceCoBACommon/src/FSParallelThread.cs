using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace Tizen.TV.Service.CoBA.Common
{
    /// <summary>
    /// A delegate which can be passed to FSParallelThread.Task.
    /// </summary>
    /// <param name="objOfJob">Object of interest. It can be anything.</param>
    /// <returns>Object of interest. It can be anything.</returns>
    /// <since_tizen> 3 </since_tizen>
    public delegate object WorkerTask(object objOfJob);

    /// <summary>
    /// The FSParallelThread class provides a number of worker threads which can handle multiple tasks as parallel.
    /// The user should implement a task as a function with the format of WorkerTask delegate and pass it to FSParallelThread.Task.
    /// The user function should return quickly when input(task) is null.
    /// The user should call Finish function to release all resources when no more Task is required.
    /// </summary>
    /// <since_tizen> 3 </since_tizen>
    public class FSParallelThread
    {
        /// <summary>
        /// This is one queued job: the delegate and its argument, an optional semaphore the caller
        /// waits on, and the result or exception the worker stores for the caller.
        /// </summary>
        class ParallelObject
        {
            public WorkerTask job = null;
            public object obj = null;
            public Semaphore sync = null;
            public object ret = null;
            public Exception ex = null;
            public string extra;
            public ParallelObject(WorkerTask job, object obj, Semaphore sync, string _extra)
            {
                this.job = job;
                this.obj = obj;
                this.sync = sync;
                extra = _extra;
            }
        }

        /// <summary>
        /// Number of worker tasks.
        /// </summary>
        /// <since_tizen> 3 </since_tizen>
        public static int NumOfTasks = 2;

        private Thread[] th = null;
        private bool escape = false;
        /// <summary>
        /// Each queued job releases one count and each worker takes one count per loop. The maximum
        /// of 500 limits how many releases can be pending before Release throws
        /// SemaphoreFullException.
        /// </summary>
        private Semaphore sem = new Semaphore(0, 500);

        private FSParallelThread(int numberOfTasks)
        {
            // This overwrites the public static count, which InternalFinish later uses to wake
            // every worker.
            NumOfTasks = numberOfTasks;
            th = new Thread[numberOfTasks];

            for (int cnt = 0; cnt < numberOfTasks; cnt++)
            {
                FSLogger.DebugC("[%d1] Task is created", cnt);
                // Workers wait for jobs for the app's whole life; they end with the process.
                th[cnt] = new Thread((unused) => mThread()) { IsBackground = true };
                th[cnt].Start();
            }
        }

        private static FSParallelThread instance = null;
        private static List<ParallelObject> listWorker = new List<ParallelObject>();
        private static object instanceLock = new object();
        private static bool needCheckInstance = true;
        private static List<string> jobList = new List<string>();

        /// <summary>
        /// This function creates FSJob which handles multiple tasks as parallel.
        /// </summary>
        /// <param name="numberOfTasks">Number of tasks</param>
        /// <since_tizen> 3 </since_tizen>
        public static void Initialize(int numberOfTasks)
        {
            FSPrivilegeUtil.PrivilegeChecker();
            FSLogger.DebugC("Initialize numberOfTask:%d1", numberOfTasks);

            // This check is made before the lock, so two concurrent Initialize calls can both get
            // past it.
            if (instance != null)
            {
                throw new Exception("FSParallelThread module is created already!");
            }
            lock (instanceLock)
            {
                instance = new FSParallelThread(numberOfTasks);
            }
        }

        private void mThread()
        {
            FSThread.SetName("Parallel");
            FSLogger.DebugC("Start : %s1", s1: (escape) ? "T" : "F");
            while (!escape)
            {
                FSLogger.DebugC("Waiting...");
                // A wake-up can come from a queued job or from InternalFinish, so escape is
                // checked again before taking a job.
                sem.WaitOne();
                if (escape)
                {
                    break;
                }
                FSLogger.DebugC("Wake Up");

                ParallelObject po = null;
                lock (listWorker)
                {
                    if (listWorker.Count > 0)
                    {
                        po = listWorker[0];
                        listWorker.RemoveAt(0);
                    }
                }

                // No more job
                if (po == null)
                {
                    continue;
                }
                using (CheckTime c = new CheckTime($"Working..." + po.job.Method.Name + " / " + po.extra))
                {
                    try
                    {
                        string p = po.job.Method.Name + "/" + po.extra + "/" + FSLogger.CurrentTime();
                        lock (jobList)
                        {
                            jobList.Add(p);
                        }
                        po.ret = po.job(po.obj);
                        // This records how long the job took against a threshold of 160. Its
                        // effect depends on CheckTime.
                        c.Check(160);
                        lock (jobList)
                        {
                            // If the job throws, this removal is skipped, so the entry stays in
                            // jobList and still appears in PrintJoblist output.
                            jobList.Remove(p);
                        }
                    }
                    catch (Exception e)
                    {
                        po.ex = e;
                        FSLogger.Error(e);
                    }
                    // The caller is released whether the job succeeded or threw. Jobs queued
                    // without syncflag have no semaphore.
                    po.sync?.Release();
                }
            }
            FSLogger.DebugC("End : %s1", s1: (escape) ? "T" : "F");
        }

        /// <summary>
        /// This function finishes all tasks and process.
        /// </summary>
        public static void Finish()
        {
            FSLogger.DebugC("Finish...");
            lock (instanceLock)
            {
                instance?.InternalFinish();
            }
        }

        private void InternalFinish()
        {
            // Setting escape and releasing NumOfTasks counts wakes every worker so it can leave
            // its loop. Jobs still queued are not run.
            escape = true;
            for (int cnt = 0; cnt < NumOfTasks; cnt++)
                sem.Release();
        }

        /// <summary>
        /// This function calls the WorkerTask function which is waiting in FSParallelThread. Previously created FSParallelThread will do the task immediately,
        /// if there is no FSPJob task. Otherwise, FSParallelThread will wait until there is more work.
        /// </summary>
        /// <param name="job">A task which is previously written as WorkerTask type. For Example, If func is an user implemented WorkerTask function, FSParallelThread.Task(func) will call it.</param>
        /// <param name="obj">An object can be passed to FSParallelThread. </param>
        /// <param name="syncflag">Whether the caller should wait until the work has been done or not.</param>
        /// <param name="waitMs">Timeout threshold in msec unit.</param>
        /// <returns>Up to WorkerTask function. IF syncflag is on, can be null.</returns> 
        /// <since_tizen> 3 </since_tizen>
        public static object Task(WorkerTask job, object obj = null, bool syncflag = false, int waitMs = 5000)
        {
            // Once an instance has been seen, the null check is skipped on later calls. If there
            // is no instance, the call only logs, and the later Release fails with an exception
            // that is logged.
            if (needCheckInstance)
            {
                lock (instanceLock)
                {
                    if (instance == null)
                    {
                        FSLogger.Exception(new Exception("FSParallelThread Instance is not created yet!!!"));
                    }
                    else
                    {
                        needCheckInstance = false;
                    }
                }
            }

            string caller = "";
            string st = FSLogger.StackTrace;
            try
            {
                // The fourth line of the stack trace is taken as the caller's frame. If the trace
                // has fewer lines, its last line is used instead.
                caller = st.Split('\n')[3];
            }
            catch (Exception)
            {
                caller = st.Split('\n').Last();
            }
            FSLogger.DebugC("Task sync:%s1 COUNT:%d1 Caller:%s2", jobList.Count, s1: (syncflag) ? "T" : "F", s2: caller);

            Semaphore sem = null;
            if (syncflag)
            {
                // A new semaphore is created for each synchronous call, and the worker releases it
                // once when the job ends.
                sem = new Semaphore(0, 5);
            }
            ParallelObject po = new ParallelObject(job, obj, sem, caller);

            lock (listWorker)
            {
                listWorker.Add(po);
            }

            try
            {
                lock (instanceLock)
                {
                    // If the release fails, the job stays in listWorker and is picked up only when
                    // a later release wakes a worker.
                    instance.sem.Release();
                }
            }
            catch (SemaphoreFullException e)
            {
                PrintJoblist();
                if (FSSystemProperty.IsDevelopMode)
                    FSLogger.Exception(e);
                else
                    FSLogger.Error(e);
            }
            catch (Exception e)
            {
                FSLogger.Error(e);
            }

            // After waitMs (5000 by default) the caller stops waiting. It then returns po.ret,
            // which is still null if the job has not finished, and the job keeps running.
            sem?.WaitOne(waitMs);

            if (po.ex != null)
            {
                // This rethrows the worker's exception on the calling thread, and the worker-side
                // stack trace is replaced.
                throw po.ex;
            }

            return po.ret;
        }

        /// <summary>
        /// Print joblist for debugging 
        /// </summary>
        internal static void PrintJoblist()
        {
            int c = 0;
            lock (listWorker)
            {
                c = listWorker.Count;
            }

            FSLogger.ErrorC("<< Current job list :: %d1, waiting : %d2 >>", FSLogger.CurrentTime(), c);
            lock (jobList)
            {
                foreach (string p in jobList)
                {
                    FSLogger.ErrorC(p);
                }
            }
        }
    }  // class FSParallelThread
}  // namespace Tizen.TV.Service.CoBA.Common
