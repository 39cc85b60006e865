/*
 * Runs queued actions one by one on the captured UI synchronization context, in bounded passes
 * that only do work while the system reports idle usage. Send wraps a callback with timing and
 * exception logging and puts it on the high or low queue. The first item added to empty queues
 * posts a pass, and each pass reposts itself while items remain. Initialize must run before any
 * Send, because posting uses the context it captures.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using Tizen.TV.Service.CoBA.Core;

namespace Tizen.TV.Service.CoBA2.Core
{
    using Common = Tizen.TV.Service.CoBA.Common;
    using Core = Tizen.TV.Service.CoBA.Core;

    internal class ComponentEventManager
    {
        /// <summary>
        /// Holds a user object and an argument array together in one value.
        /// </summary>
        public class Object
        {
            public Object(object ud, params object[] param)
            {
                userdata = ud;
                this.param = param;
            }
            ~Object()
            {
            }
            public object userdata;
            public object[] param;
        }

        /// <summary>
        /// Time budget for one pass: 50000 normally, or 200000 once more than 3000 has passed since
        /// the last focus time, both in FSLogger.CurrentTime units.
        /// </summary>
        private static bool CheckContinue(long startTime)
        {
            long diff = 50000;
            long currentTime = Common.FSLogger.CurrentTime();
            if (currentTime - Core.Component.LastFocuseTime > 3000)
            {
                diff = 200000;
            }
            return Common.FSLogger.CurrentTime() - startTime < diff;
        }

        private static void CheckDelayedEvents()
        {
            int processedCount = 0;
            long startTime = Common.FSLogger.CurrentTime();
            // If the status is anything but Idle, no action runs in this pass, but it is still
            // rescheduled below while items wait.
            int isIdle = Common.Singleton<Vdb>.GetInstance().Data(Vdb.IntegerKey.SYSTEM_USAGE_STATUS);
            Common.FSLogger.Debug("CheckDelayedEvent");
            if (isIdle == (int)Vdb.UsageStatus.Idle)
            {
                // Keeps looping, even on empty queues, until CheckContinue reports that the pass
                // has used its budget.
                do
                {
                    Action callback = null;
                    bool hasEvent = false;
                    lock (delayedQueue)
                    {
                        // High-priority actions always drain before any low-priority one.
                        if (urgentQueue.Count > 0)
                        {
                            hasEvent = true;
                            processedCount++;
                            callback = urgentQueue.Dequeue();
                        }
                        else if (delayedQueue.Count > 0)
                        {
                            hasEvent = true;
                            processedCount++;
                            callback = delayedQueue.Dequeue();
                        }
                    }
                    if (hasEvent)
                    {
                        // Runs outside the lock, so the action itself can call Send without
                        // blocking on the queues.
                        callback();
                    }
                } while (CheckContinue(startTime));
            }
            lock (delayedQueue)
            {
                Common.FSLogger.Debug(string.Format("{0} events processed / {1} : {2} in queue / TIME: {3} / IDLE:{4}", processedCount, urgentQueue.Count, delayedQueue.Count, (Common.FSLogger.CurrentTime() - startTime), isIdle));
                // The check and repost share the lock with enqueueing, so an item added just now
                // is not left without a scheduled pass.
                if (urgentQueue.Count + delayedQueue.Count > 0)
                {
                    SendCallback(o => CheckDelayedEvents(), null);
                }
            }
        }

        static SynchronizationContext uiSynchronizationContext = null;
        public enum Priority
        {
            High = 0,
            Low
        }
        /// <summary>
        /// Also serves as the lock object for both queues.
        /// </summary>
        static Queue<Action> delayedQueue = new Queue<Action>();
        static Queue<Action> urgentQueue = new Queue<Action>();
        private static void SendDelayedEvent(Action action, Priority priority)
        {
            lock (delayedQueue)
            {
                if (priority == Priority.High)
                {
                    urgentQueue.Enqueue(action);
                }
                else
                {
                    delayedQueue.Enqueue(action);
                }
                // A count of 1 means the queues were empty, so no pass is pending yet; later items
                // are picked up by the running pass or its repost.
                if (urgentQueue.Count + delayedQueue.Count == 1)
                {
                    Common.FSLogger.Debug("SendCallback : uiSynchronizationContext.Post");
                    SendCallback(o => CheckDelayedEvents(), null);
                }
            }
        }

        public static void Initialize()
        {
            Common.FSLogger.Debug("");
            if (SynchronizationContext.Current == null)
            {
                Common.FSLogger.Debug("");
                // Creates a Tizen context when the calling thread has none, so
                // SynchronizationContext.Current is set on the next line.
                Tizen.Applications.TizenSynchronizationContext.Initialize();
            }
            uiSynchronizationContext = SynchronizationContext.Current;
        }

        private static void SendCallback(Action<object> func, object obj)
        {
            // Post does not wait, so func runs later on the context's thread.
            uiSynchronizationContext.Post(state => func(state), obj);
        }

        public delegate void FunctionCallback<in T>(T obj);
        /// <summary>
        /// The caller attributes are filled in by the compiler and identify the call site in the
        /// timing label and deadlock check.
        /// </summary>
        public static void Send<T>(FunctionCallback<T> callback, T obj, Priority priority, bool checkdeadlock = false, [CallerMemberName] string memberName = "", [CallerFilePath] string sourceFilePath = "", [CallerLineNumber] int sourceLineNumber = 0)
        {
            SendDelayedEvent(() =>
            {
                try
                {
                    using (new Common.CheckTime(
                        string.Format("CEVT::{0}::{1}({2})/{3}", priority, memberName, sourceLineNumber, sourceFilePath),
                        checkdeadlock, memberName, sourceFilePath, sourceLineNumber))
                    {
                        callback(obj);
                    }
                }
                catch (Exception e)
                {
                    Common.FSLogger.Exception(e);
                }
            }, priority);
        }
    }
}
