/*
 * Runs submitted delegates one at a time, in submission order, on a background thread that the
 * constructor starts. Task appends the job and its argument to taskList under autolock and
 * releases sem; WorkingThread waits on sem, drains the list, and logs any exception a job throws
 * so that later jobs still run. sem and escape are static, so every instance shares them.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Tizen.TV.Service.CoBA.Common;

namespace Tizen.TV.Service.CoBA2.Core
{
    internal class ComponentControlThread
    {
        /// <summary>
        /// Static with a maximum of 100, so a Release from any instance can wake the thread of any
        /// instance.
        /// </summary>
        private static readonly Semaphore sem = new Semaphore(0, 100);
        private static bool escape = false;

        private object autolock = new object();

        private class taskObject
        {
            public task job = null;
            public object obj = null;
            public taskObject(task job, object obj)
            {
                this.job = job;
                this.obj = obj;
            }
        }

        private List<taskObject> taskList = new List<taskObject>();

        internal delegate void task(object obj);

        internal ComponentControlThread()
        {
            new Thread(delegate (object unused) { this.WorkingThread(); }).Start();
        }

        /// <summary>
        /// When the Release throws, such as past 100 unconsumed counts, the error is only logged;
        /// the item stays in the list and runs the next time the thread drains it.
        /// </summary>
        public void Task(ComponentControlThread.task job, object obj)
        {
            lock(autolock)
            {
                taskList.Add(new taskObject(job, obj));
            }

            try
            {
                sem.Release();
            }
            catch(Exception e)
            {
                FSLogger.Error(e);
            }
        }

        private void WorkingThread()
        {
            taskObject taskObj = null;

            FSThread.SetName("ComponentControlThread");
            while(true)
            {
                sem.WaitOne();

                if (escape)
                {
                    return;
                }

                while(true)
                {
                    lock(autolock)
                    {
                        if(taskList.Count > 0)
                        {
                            taskObj = taskList[0];
                            taskList.RemoveAt(0);
                            if(taskList.Count > 0)
                            {
                                // For each further item left after a pick, one count is consumed
                                // without blocking, so the outer wait does not wake again for
                                // tasks this loop will take.
                                sem.WaitOne(0);
                            }
                        }
                        else
                        {
                            break;
                        }
                    }

                    using (new CheckTime("Working..." + taskObj.job.Method.Name))
                    {
                        try
                        {
                            // A throwing job is logged and the loop goes on to the next task.
                            taskObj.job(taskObj.obj);
                        }
                        catch (Exception e)
                        {
                            FSLogger.Exception(e);
                        }
                    }
                }
            }
        }
    }
}
