using System;
using System.Runtime.CompilerServices;
using System.Collections.Generic;

using System.Threading;

using Tizen.Applications;

namespace Tizen.TV.Service.CoBA.Common
{

    /// <summary>
    /// Static dispatcher that posts callbacks to the context captured by Initialize; Initialize
    /// must run before any Send, or SendCallback uses a null context.
    /// </summary>
    public class FSEventManager
    {
        /// <summary>
        /// The Object class is used as user meta data lables.
        /// </summary>
        public class Object {
            public object userdata;
            public object[] param;

            public Object(object ud = null, params object[] param) {
                FSPrivilegeUtil.PrivilegeChecker();
                this.userdata = ud;
                this.param = param;
            }
            ~Object() {}
        }

        /// <summary>
        /// The FunctionCallback delegate type is used for event calllbacks.
        /// </summary>
        public delegate void FunctionCallback<in T>(T obj);

        /// <summary>
        /// The Priority enum identifies whether an event is High, Low, Mid or HighShortWork priority.
        /// <list type="bullet">
        /// <item>
        /// <description>High Priority       : Posted to the main thread immediately.                               </description>
        /// </item>
        /// <item>
        /// <description>Low Priority        : Queued and processed in order after queued Mid Priority events.      </description>
        /// </item>
        /// <item>
        /// <description>Mid Priority        : Queued and processed before queued Low Priority events.              </description>
        /// </item>
        /// </list>
        /// </summary>
        public enum Priority
        {
            High = 0,       // ASAP
            Low,            // Processing in order
            Mid,            // Same as Low but processed before Low.
            HighShortWork,  // Fast but not deadlock monitored and time consumption calculated.
            // Names the engine (120) uses for the same queues.
            HIGHEST = High, URGENT = High, IMMEDIATE = High,
            Medium = Mid,
            NORMAL = Low, Normal = Low, DEFAULT = Low, LOW = Low, WAIT = Low, IGNORE_NOW = Low,
            // Names CoBA2.Core (018) uses.
            HIGH = High, Hight = High, UPDATE_FIRST = High, Middle = Mid, Default = Low,
            // Name the engine's source manager (120) uses.
            Top = High,
            // Names the Setting package (006) uses.
            kContants = 4,
            MID = Mid,
            // Name the ViewPlugin Home tiles (139) use.
            UIRedraw = Mid,
            // Name the VRView presentation (142) uses.
            CRITICAL = High,
            // Name 011's WidgetManager uses (072's copy of it posts the same work on the default queue).
            UI = Low,
        }

        /// <summary>
        /// Both queues are guarded by locking delayedQueue alone, so every access to
        /// delayedQueueMid must also hold that lock.
        /// </summary>
        private static Queue<Action> delayedQueue = new Queue<Action>();
        private static Queue<Action> delayedQueueMid = new Queue<Action>();

        /// <summary>
        /// Budget per batch of queued events, compared against FSLogger.CurrentTime() differences;
        /// SetEventBreakHandler switches it between 10000 and 1000000.
        /// </summary>
        static private long eventProcessTimeout = 10000;    // in microseconds

        private static SynchronizationContext uiSynchronizationContext = null;

        static private EventBreakHandler eventBreakHandler = null;
        public delegate bool EventBreakHandler();

        /// <summary>
        /// Returns true to keep draining: elapsed time is under the budget and, if a break handler
        /// is set, that handler returned false.
        /// </summary>
        static private bool CheckCountine(long starttime)
        {
            bool timeoutCheck = (FSLogger.CurrentTime() - starttime) < eventProcessTimeout;
            if(eventBreakHandler != null) {
                return (!eventBreakHandler.Invoke()) && timeoutCheck;
            }
            return timeoutCheck;
        }

        /// <summary>
        /// Drains queued events on the main thread, Mid before Low, until both are empty or the
        /// budget runs out; the check runs after each event, so at least one event runs per batch.
        /// </summary>
        static private void CheckDelayedEvents() {
            FSLogger.DebugC("CheckDelayedEvent");

            long loopStart = FSLogger.CurrentTime();
            int totalCount = 0;
            do {
                Action action = null;
                bool checkQueue = false;
                // Pick up an element.
                lock(delayedQueue) {
                    if(delayedQueueMid.Count > 0) {
                        checkQueue = true;
                        ++totalCount;
                        action = delayedQueueMid.Dequeue();
                    }
                    else if(delayedQueue.Count > 0) {
                        checkQueue = true;
                        ++totalCount;
                        action = delayedQueue.Dequeue();
                    }
                }
                if(checkQueue) {
                    action.Invoke();
                }
                else {
                    break;
                }
            } while(CheckCountine(loopStart));

            lock(delayedQueue) {
                FSLogger.DebugC("%d1 events processed / %d2 : %d3 in queue / TIME: %d4", totalCount, delayedQueueMid.Count, delayedQueue.Count, FSLogger.CurrentTime() - loopStart);
                // Leftover events get a fresh post instead of looping on, which returns control to
                // the main loop between batches.
                if(delayedQueue.Count + delayedQueueMid.Count > 0) {
                    SendCallback((o) => CheckDelayedEvents(), null);
                }
            }
        }

        static private void SendDelayedEvent(Action action, Priority priority) {
            lock(delayedQueue) {
                if(priority == Priority.Mid) {
                    delayedQueueMid.Enqueue(action);
                }
                else {
                    delayedQueue.Enqueue(action);
                }
                // A drain is posted only when this enqueue makes the combined count exactly one;
                // while events remain, the running drain reposts itself, so one pending drain
                // covers them all.
                if(delayedQueue.Count + delayedQueueMid.Count == 1) {
                    FSLogger.DebugC("SendCallback : uiSynchronizationContext.Post");
                    SendCallback((o) => CheckDelayedEvents(), null);
                }
            }
        }

        public static void Initialize(){

            FSPrivilegeUtil.Initialize();
            FSPrivilegeUtil.PrivilegeChecker();

            // Reuses an existing context; otherwise the Tizen context is installed first so
            // Current is non-null when captured.
            if(SynchronizationContext.Current == null) {
                TizenSynchronizationContext.Initialize();
            }
            uiSynchronizationContext = SynchronizationContext.Current;
        }

        /// <summary>
        /// This method is to need to prevent long process due to the deadlock occurence.
        /// In HighShortWork priority, there is no way to check it, so developper should be carefull not to process long process.
        /// </summary>
        /// <param name="handler">Handler Call back to decide whether the process is break or not.</param>
        static public void SetEventBreakHandler(EventBreakHandler handler) {
            FSLogger.DebugC("SetEventBreakHandler : %s1", handler?.ToString());
            eventBreakHandler = handler;
            if(handler != null) {
                // Allows up to 1s per batch because the handler can end the batch earlier.
                eventProcessTimeout = 1000000;   // 1s while a break handler is set.
            }
            else {
                eventProcessTimeout = 10000;     // 10ms.
            }
        }

        static private void SendCallback(Action<object> func, object obj) {
            uiSynchronizationContext.Post(state => func(state), obj);
        }

        /// <summary>
        /// The Send method request main thread to process the callback for the event acknowledgment.
        /// </summary>
        /// <param name="callback">Callback function to be called.</param>
        /// <param name="obj">User defined argument for the callback function.</param>
        /// <param name="priority"> Event priority. </param>
        static public void Send<T>(FunctionCallback<T> callback, T obj = default,
                                    Priority priority = Priority.Low,
                                    [CallerMemberName]string memberName = "",
                                    [CallerFilePath]string sourceFilePath = "",
                                    [CallerLineNumber]int sourceLineNumber = 0) {
            Send<T>(callback, obj, true, priority, memberName, sourceFilePath, sourceLineNumber);

        }
        /// <summary>
        /// Send with an untyped callback (o) => ...: its argument is an Object label.
        /// </summary>
        static public void Send(FunctionCallback<Object> callback, Object obj = null,
                                    Priority priority = Priority.Low,
                                    [CallerMemberName]string memberName = "",
                                    [CallerFilePath]string sourceFilePath = "",
                                    [CallerLineNumber]int sourceLineNumber = 0) {
            Send<Object>(callback, obj, true, priority, memberName, sourceFilePath, sourceLineNumber);
        }
        static public void Send<T>(FunctionCallback<T> callback, T obj,
                                    bool checkdeadlock,
                                    Priority priority = Priority.Low,
                                    [CallerMemberName]string memberName = "",
                                    [CallerFilePath]string sourceFilePath = "",
                                    [CallerLineNumber]int sourceLineNumber = 0) {

            string path = FSThreadWatchdog.GetFileName(sourceFilePath);

            // HighShortWork skips CheckTime and the try/catch, so an exception from the callback
            // is not logged here.
            if(priority == Priority.HighShortWork) {
                SendCallback((o) => {
                    callback(obj);
                }, null);
            }
            else if(priority == Priority.High) {
                SendCallback((o) => {
                    try {
                        using(new CheckTime(string.Format("EVT:{0} ", priority), checkdeadlock, memberName, sourceFilePath, sourceLineNumber)) {
                            callback(obj);
                        }
                    }
                    catch (Exception e) {
                        FSLogger.Exception(e);
                    }
                }, null);
            }
            else {
                // Low and Mid go through the batched queues; any priority other than Mid lands in
                // the Low queue.
                SendDelayedEvent(() => {
                    try {
                        using(new CheckTime(string.Format("EVT:{0} ", priority), checkdeadlock, memberName, sourceFilePath, sourceLineNumber)) {
                            callback(obj);
                        }
                    }
                    catch (Exception e) {
                        FSLogger.Exception(e);
                    }
                }, priority);
            }

        }
    }
}
