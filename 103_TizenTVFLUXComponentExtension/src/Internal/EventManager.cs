using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace Tizen.TV.FLUX.Component.Extension.Internal
{
    internal class EventManager
    {
        /// <summary>
        /// Mid actions are drained before Low ones, and both queues are guarded by the lock on
        /// delayedQueue.
        /// </summary>
        static Queue<Action> delayedQueue = new Queue<Action>();
        static Queue<Action> delayedQueueMid = new Queue<Action>();
        /// <summary>
        /// Time budget per drain pass, in GetTimeMS units. It is raised when a break handler is
        /// set.
        /// </summary>
        static long eventProcessTimeout = 10 * 1000;
        public delegate bool EventBreakHandler();
        public delegate void FunctionCallback<in T>(T obj);

        /// <summary>
        /// A class to manage thread-safety and priority level while sending a message.
        /// Priority level is an intuitive way of deciding whether to be processed right or delay it.
        /// </summary>
        /// <see cref="Send"/>

        static SynchronizationContext uiSynchronizationContext = null;
        static EventBreakHandler eventBreakHandler = null;

        /// <summary>
        /// Continue only while the pass is within budget and the break handler, if any, does not
        /// ask to stop.
        /// </summary>
        static bool CheckCountine(long starttime)
        {
            var timeout = FluxExLogger.GetTimeMS() - starttime < eventProcessTimeout;
            if (eventBreakHandler != null)
                return (!eventBreakHandler() && timeout);
            return timeout;
        }
        static void CheckDelayedEvents()
        {
            FluxExLogger.DebugP("CheckDelayedEvent");
            var timestart = FluxExLogger.GetTimeMS();
            int count = 0;
            // The do-while runs at least one action per pass, even when the budget is already
            // spent.
            do
            {
                Action action = null;
                bool hasDelayedEvent = false;
                lock (delayedQueue)
                {
                    if (delayedQueueMid.Count > 0)
                    {
                        hasDelayedEvent = true;
                        count++;
                        action = delayedQueueMid.Dequeue();
                    }
                    else if (delayedQueue.Count > 0)
                    {
                        hasDelayedEvent = true;
                        count++;
                        action = delayedQueue.Dequeue();
                    }
                }
                // Runs outside the lock so other threads can enqueue while a long action executes.
                if (hasDelayedEvent)
                {
                    action();
                }
                else
                {
                    break;
                }

            } while (CheckCountine(timestart));
            lock (delayedQueue)
            {
                FluxExLogger.DebugP("%d1 events processed / %d2 : %d3 in queue / TIME: %d4", count, delayedQueueMid.Count, delayedQueue.Count, FluxExLogger.GetTimeMS() - timestart);

                // Leftover work is reposted as a new pass instead of looping here, so other UI
                // messages get a turn between batches.
                if (delayedQueue.Count + delayedQueueMid.Count > 0)
                    SendCallback(o =>
                    {
                        CheckDelayedEvents();
                    }, null);
            }
        }
        static void SendDelayedEvent(Action action, Priority priority)
        {
            lock (delayedQueue)
            {
                if (priority == Priority.Mid)
                    delayedQueueMid.Enqueue(action);
                else
                    delayedQueue.Enqueue(action);
                // Only the change from empty to one item posts a pass. While items remain, the
                // running or pending pass reposts itself, so one post covers a burst.
                if (delayedQueue.Count + delayedQueueMid.Count == 1)
                {
                    {
                        FluxExLogger.DebugP("SendCallback : uiSynchronizationContext.Post");
                        SendCallback(o =>
                        {
                            CheckDelayedEvents();
                        }, null);
                    }
                }
            }
        }
        public enum Priority
        {
            High,
            Low,
            Mid
        }
        public class Object
        {
            public object userdata;
            public object[] param = null;
            public Object(object ud, params object[] param)
            {
                userdata = ud;
                this.param = param;
            }
            ~Object()
            {
            }
        }


        /// <summary>
        /// Must run on the UI thread before any Send. It captures that thread's context, and
        /// SendCallback uses it without a null check.
        /// </summary>
        public static void Initialize()
        {
            if (SynchronizationContext.Current == null)
            {
                Tizen.Applications.TizenSynchronizationContext.Initialize();
            }
            uiSynchronizationContext = SynchronizationContext.Current;
        }
        public static void SetEventBreakHandler(EventBreakHandler handler)
        {
            // A null handler is ignored, leaving any earlier one in place.
            if (handler == null)
                return;

            FluxExLogger.DebugP($"SetEventBreakHandler : {handler.ToString()}");
            eventBreakHandler = handler;
            // With a handler the budget grows a hundredfold, so the handler rather than the
            // timeout normally ends a pass.
            eventProcessTimeout = 1000 * 1000;
        }
        static void SendCallback(Action<object> func, object obj)
        {
            uiSynchronizationContext.Post((state) => func(state), obj);
        }

        /// <summary>
        /// <para>
        ///    This method is a thread-safe way to reflect the latest changes in UI.
        ///    It uses synchronization context of each thread and exits quickly (without waiting).
        ///</para><para>
        ///    Priority:
        ///    <list type="table">
        ///         <item><term>High</term><description>This message is sent immediately. (Example: Key event)</description></item>
        ///         <item><term>Low</term><description>This message is delayed.</description></item>
        ///    </list>
        ///</para>
        /// </summary>
        /// <param name="callback">One method which takes single parameter.</param>
        /// <param name="obj">An object which is a single parameter of the callback method.</param>
        /// <param name="priority">The priority which considered to process the message immediately or not.</param>
        /// <param name="memberName"> The method name from which this method is called. Pre-filled in compile time. </param>
        /// <param name="sourceFilePath"> The source file path from which this method is called. Pre-filled in compile time. </param>
        /// <param name="sourceLineNumber"> The source line number from which this method is called. Pre-filled in compile time. </param>
        /// <see cref="Priority"/>

        public static void Send<T>(FunctionCallback<T> callback, T obj, Priority priority = Priority.Low, [System.Runtime.CompilerServices.CallerMemberName] string memberName = "",
            [System.Runtime.CompilerServices.CallerFilePath] string sourceFilePath = "",
            [System.Runtime.CompilerServices.CallerLineNumber] int sourceLineNumber = 0)
        {
            Send(callback, obj, true, priority, memberName, sourceFilePath, sourceLineNumber);
        }
        public static void Send<T>(FunctionCallback<T> callback, T obj, bool checkdeadlock, Priority priority = Priority.Low, [System.Runtime.CompilerServices.CallerMemberName] string memberName = "",
            [System.Runtime.CompilerServices.CallerFilePath] string sourceFilePath = "",
            [System.Runtime.CompilerServices.CallerLineNumber] int sourceLineNumber = 0)
        {
            // High skips the queues and is posted directly, so it can run before earlier Low and
            // Mid work.
            if (priority == Priority.High)
            {
                SendCallback(o =>
                {
                    callback(obj);
                }, null);
            }
            else
            {
                SendDelayedEvent(() =>
                {
                    callback(obj);
                }, priority);
            }
        }

        static Dictionary<uint, List<Action>> registeredIdleEvents;
        public static void SendIdleEvent(uint id, Action action)
        {
            if (registeredIdleEvents == null)
                registeredIdleEvents = new Dictionary<uint, List<Action>>();
            if (!registeredIdleEvents.ContainsKey(id))
            {
                registeredIdleEvents[id] = new List<Action>();
            }
            registeredIdleEvents[id].Add(action);
            // Each call posts its own pass, but ProcessIdleEventList runs every id's list, so
            // later passes often find them empty.
            EventManager.Send((uint o) => ProcessIdleEventList(), id);
        }
        public static void ClearIdleEvents(uint id)
        {
            // Drops actions not yet run. The id stays registered with an empty list.
            if (registeredIdleEvents?.ContainsKey(id) ?? false)
            {
                registeredIdleEvents[id].Clear();
            }
        }
        private static void ProcessIdleEventList()
        {
            if (registeredIdleEvents == null)
                return;
            foreach (var list in registeredIdleEvents.Values.ToList())
            {
                var actions = list.ToList();
                list.Clear();
                foreach (var action in actions)
                {
                    if (action == null)
                        continue;
                    action();
                }
            }

        }
    }
}
