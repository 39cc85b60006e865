/*
 * Singleton that takes create, destroy and cancel requests through handlers registered with
 * BPIFactory2 and dispatches them on its own background thread. Queued requests go into
 * requestList or requestListUrgent under autolock, and each enqueue releases the counting
 * semaphore sem, so its count tracks how many requests are pending. WorkingThread waits on sem,
 * takes urgent requests first, hands creates to FSParallelThread tasks limited by Worker, and
 * posts destroys to FSEventManager. A cancel either removes a request still in a queue and takes
 * back its semaphore count, or records it in cancelManager for the checks in CreateItem and
 * AddItem.
 */
using System;
using System.Threading;
using System.Collections.Generic;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core;
using Tizen.TV.Service.CoBA2.BPI;


namespace Tizen.TV.Service.CoBA2.Core
{
    internal partial class CommandManager : Singleton<CommandManager>
    {
        /// <summary>
        /// Managed thread id of WorkingThread; it stays zero until that thread starts running.
        /// </summary>
        private int threadID;
        /// <summary>
        /// FIFO of Create and Destroy requests, read only after requestListUrgent is empty.
        /// </summary>
        private List<Request> requestList = new List<Request>();
        private List<Request> requestListUrgent = new List<Request>();
        private List<JobInfo> jobInfos = new List<JobInfo>();
        /// <summary>
        /// Guards both request lists and the cancelManager.AddCancel call made from RequestHandler.
        /// </summary>
        private object autolock = new object();
        private Worker worker = new Worker();
        private CancelManager cancelManager = new CancelManager();

        /// <summary>
        /// Static counting semaphore starting at zero with a maximum of 5000; a Release past that
        /// throws SemaphoreFullException, which RequestHandler handles.
        /// </summary>
        private static readonly Semaphore sem = new Semaphore(0, 5000);
        /// <summary>
        /// Set by Finish and read only right after the outer WaitOne in WorkingThread.
        /// </summary>
        private static bool escape = false;

        /// <summary>
        /// The worker thread starts at once, so handlers can be called before threadID is set.
        /// </summary>
        private CommandManager()
        {
            BPIFactory2.GetInstance().SetRequestHandler(this.RequestHandler);
            BPIFactory2.GetInstance().SetPriorityHandler(this.PriorityHandler);
            new Thread(delegate (object unused) { this.WorkingThread(); }).Start();

        }
        /// <summary>
        /// The parent is stored through an as cast, so a parent that is not a Component becomes
        /// null.
        /// </summary>
        private class AddRequest : Request
        {
            public AddRequest(RequestType type, string id, object parent)
            {
                this.type = type;
                this.id = id;
                this.parent = parent as Component;
            }
        }

        private class DestroyRequest : Request
        {
            public DestroyRequest(RequestType type, string id, object parent)
            {
                this.type = type;
                this.id = id;
                this.parent = parent as Component;
            }
        }

        private class CancelRequest : Request
        {
            public CancelRequest(RequestType type, string id, object parent)
            {
                this.type = type;
                this.id = id;
                this.parent = parent as Component;
            }
        }

        /// <summary>
        /// Counts free FSParallelThread slots, starting at NumOfTasks: Take before a create task is
        /// scheduled, Release after it finishes, and Check, polled by WorkingThread, is true while
        /// a slot is free.
        /// </summary>
        private class Worker
        {

            private int count = FSParallelThread.NumOfTasks;
            private object autolock = new object();

            public void Take()
            {
                lock(autolock)
                {
                    count--;
                    FSLogger.DebugC("count: %d1", count);
                }
            }

            public void Release()
            {
                lock(autolock)
                {
                    count++;
                    FSLogger.DebugC("count: %d1", count);
                }
            }

            public bool Check()
            {
                lock(autolock)
                {
                    FSLogger.DebugC("count: %d1", count);
                    return count > 0;
                }
            }
        }

        /// <summary>
        /// Id and start time of a create task in flight, kept in jobInfos for PrintJobInfo.
        /// </summary>
        private class JobInfo
        {
            public string id;
            public long time;
            public JobInfo(string id, long time)
            {
                this.id = id;
                this.time = time;
            }
        }

        /// <summary>
        /// The Release wakes a thread blocked in the outer WaitOne so that it sees escape and
        /// returns.
        /// </summary>
        public void Finish()
        {
            escape = true;
            sem.Release();
        }

        public int GetThreadID()
        {
            return threadID;
        }

        /// <summary>
        /// Returns the priority WantToFocus writes, or 0 for a non-Component object or when
        /// WantToFocus returns false.
        /// </summary>
        private int PriorityHandler(object obj)
        {
            int priority = 0;
            Component comp = obj as Component;
            if (comp != null)
            {
                if (!comp.WantToFocus(ref priority))
                {
                    priority = 0;
                }
            }

            return priority;
        }

        /// <summary>
        /// A sync create runs CreateItem on the caller's thread and skips the queues and the
        /// semaphore; Destroy is always queued, whatever sync says.
        /// </summary>
        private void RequestHandler(RequestType type, string id, object parent, bool sync = false)
        {
            FSLogger.DebugC("%s1, %s2, %s3", FSLogger.GetEnumName(type), id, sync ? "T" : "F");
            switch (type)
            {
                case RequestType.Create:
                    AddRequest request = new AddRequest(type, id, parent);
                    if(sync)
                    {
                        CreateItem(request, true);
                        return;
                    }
                    else
                    {
                        lock(autolock)
                        {
                            requestList.Add(request);
                        }
                    }
                    break;

                case RequestType.CreateUrgent:
                    AddRequest urgentRequest = new AddRequest(type, id, parent);

                    if(sync)
                    {
                        CreateItem(urgentRequest, true);
                        return;
                    }
                    else
                    {
                        lock(autolock)
                        {
                            requestListUrgent.Add(urgentRequest);
                        }
                    }
                    break;

                case RequestType.Destroy:
                    DestroyRequest destroyRequest = new DestroyRequest(type, id, parent);
                    lock(autolock)
                    {
                        requestList.Add(destroyRequest);
                    }
                    break;

                case RequestType.Cancel:
                    lock(autolock)
                    {
                        // Matching is by id and by parent reference, urgent list first; a found
                        // request is removed, and WaitOne(0) takes back the count its enqueue
                        // added, so sem stays equal to the number of queued items.
                        Request foundItem = requestListUrgent.Find(item => (item.id == id && item.parent == parent));
                        if(foundItem != null)
                        {
                            FSLogger.DebugC("%s1 canceled from urgent request list", foundItem.id);
                            requestListUrgent.Remove(foundItem);
                            sem.WaitOne(0);
                            return;
                        }

                        foundItem = requestList.Find(item => (item.id == id && item.parent == parent));
                        if(foundItem != null)
                        {
                            FSLogger.DebugC("%s1 canceled from request list", foundItem.id);
                            requestList.Remove(foundItem);
                            sem.WaitOne(0);
                            return;
                        }

                        // No queued match means the request has already been dispatched, so the
                        // cancel is kept for CreateItem and AddItem to find.
                        cancelManager.AddCancel(new CancelRequest(type, id, parent));
                    }
                    return;

                default:
                    break;
            }

            try
            {
                // Example: three queued requests leave the count at 3, one wake per request.
                sem.Release();
                semaFull = false;
            }
            catch (SemaphoreFullException e)
            {
                // The first overflow logs the job list and the exception in full; repeated
                // overflows log only the error until a Release succeeds again.
                if(!semaFull)
                {
                    PrintJobInfo();
                    FSLogger.Exception(e);
                    semaFull = true;
                }
                else
                {
                    FSLogger.Error(e);
                }
            }
            catch (Exception e)
            {
                FSLogger.Error(e);
            }
        }

        private void WorkingThread()
        {
            FSThread.SetName("CommandManagerThread");
            threadID = Thread.CurrentThread.ManagedThreadId;

            while(true)
            {
                // Each wake stands for at least one pending request; the inner loop then keeps
                // taking requests until both lists are empty.
                sem.WaitOne();
                if (escape)
                {
                    return;
                }

                while (true)
                {
                    int count = 0;
                    // Polls every 10 ms while no parallel slot is free and logs once per 500
                    // polls, about every 5 seconds.
                    while(!worker.Check())
                    {
                        if(count == 500)
                        {
                            FSLogger.ErrorC($"Sleep......................");
                            count = 0;
                        }
                        Thread.Sleep(10);
                        count++;
                    }

                    Request req = null;
                    lock(autolock)
                    {
                        if(requestList.Count + requestListUrgent.Count > 0)
                        {
                            // Urgent requests always go first; each list is served in arrival
                            // order.
                            if(requestListUrgent.Count > 0)
                            {
                                req = requestListUrgent[0];
                                requestListUrgent.RemoveAt(0);
                            }
                            else
                            {
                                req = requestList[0];
                                requestList.RemoveAt(0);
                            }

                            // Each extra request taken in one wake consumes one extra count
                            // without blocking. Example: three queued and count 3; the outer wait
                            // leaves 2, the first pick leaves 1, the second leaves 0, the third
                            // takes nothing, and the next pass finds both lists empty and breaks.
                            if(requestList.Count + requestListUrgent.Count > 0)
                            {
                                sem.WaitOne(0);
                            }
                        }
                        else
                        {
                            break;
                        }
                    }

                    using (new CheckTime(string.Format("Working...{0}, {1}", req.type, req.id)))
                    {

                        try
                        {
                            switch(req.type)
                            {
                                case RequestType.Create:
                                case RequestType.CreateUrgent:
                                    // Critical section
                                    worker.Take();
                                    // Take happens before the task is scheduled so the next Check
                                    // already sees the slot as used.
                                    JobInfo info = new JobInfo(req.id, FSLogger.CurrentTime());
                                    lock(jobInfos)
                                    {
                                        info = new JobInfo(req.id, FSLogger.CurrentTime());
                                        jobInfos.Add(info);
                                    }

                                    // The task runs CreateItem, then frees the Worker slot and
                                    // removes its JobInfo, so the slot is held for the whole
                                    // create.
                                    FSParallelThread.Task(delegate (object o)
                                    {
                                        CreateItem(req);

                                        // Release after executing CreateItem task completely
                                        worker.Release();

                                        lock(jobInfos)
                                        {
                                            jobInfos.Remove(info);
                                        }

                                        return null;
                                    }
                                    , null, false, 5 * 1000);
                                    break;

                                case RequestType.Destroy:
                                    // Destroys skip the Worker limit and go to the event queue at
                                    // HIGH priority, the same queue as the deferred AddItem calls.
                                    FSEventManager.Send((FSEventManager.Object oo) => { DestroyItem(req); }, null, FSEventManager.Priority.HIGH);
                                    break;

                                default:
                                    break;
                            }
                        }
                        catch (Exception e)
                        {
                            FSLogger.Exception(e);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Logs the FSParallelThread job list, then how many creates are running, the urgent and
        /// normal queue lengths, and each running job's id and start time.
        /// </summary>
        private void PrintJobInfo()
        {
            FSParallelThread.PrintJoblist();

            lock(jobInfos)
            {
                FSLogger.ErrorC($"<< Current job info in thread :: {FSLogger.CurrentTime()} {jobInfos.Count} {requestListUrgent?.Count ?? -1} {requestList?.Count ?? -1} >>");
                lock(jobInfos)
                {
                    foreach(var jobInfo in jobInfos)
                    {
                        FSLogger.ErrorC($"{jobInfo.id}, {jobInfo.time}");
                    }
                }
            }
        }
    }
}
