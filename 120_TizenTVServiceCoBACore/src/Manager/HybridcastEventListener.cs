/*
 * Fans out Hybridcast broadcast events from the platform event subscriber to in-process listeners.
 * HybridcastEventSubscriber is a singleton that keeps, per event type, a list of weak references
 * to listeners. The first listener for a type triggers a platform subscription, and removing the
 * last one cancels it. The platform calls back into OnHybridcastEventReceived, which hands off to
 * Notify. Notify snapshots the live listeners under the registry lock and posts one
 * HybridcastEventArgs per listener through FSEventManager at high priority. The registry
 * dictionary is also the lock object for every access to it.
 */
using System;
using Tizen.TV.Broadcast.Hybridcast;
using System.Collections.Generic;
using Tizen.TV.Service.CoBA.Common;

namespace Tizen.TV.Service.CoBA.Core.Manager
{
    /// <summary>
    /// Carries one received event to a listener: the event kind plus the three integer parameters
    /// passed through from the platform callback.
    /// </summary>
    public class HybridcastEventArgs : EventArgs
    {
        public HybridcastEvent EventName;
        /// <summary>
        /// The -1 defaults are always overwritten by the only constructor, which is internal, so
        /// instances are created only inside this assembly.
        /// </summary>
        public int param1 = -1;
        public int param2 = -1;
        public int param3 = -1;

        internal HybridcastEventArgs(HybridcastEvent EventName, int param1, int param2, int param3)
        {
            this.EventName = EventName;
            this.param1 = param1;
            this.param2 = param2;
            this.param3 = param3;
        }
    }

    public class HybridcastEventSubscriber : Singleton<HybridcastEventSubscriber>
    {
        private IEventSubscriber eventSubscriberAPI = null;
        /// <summary>
        /// Maps each event type to its listeners, and a key's presence tracks whether that type is
        /// subscribed on the platform. Weak references let listeners be collected without
        /// unsubscribing; dead entries are pruned in Unsubscribe and skipped in Notify.
        /// </summary>
        private Dictionary<HybridcastEvent, List<WeakReference<IHybridcastEventListener>>> hybridcastEventListenerList = new Dictionary<HybridcastEvent, List<WeakReference<IHybridcastEventListener>>>();

        /// <summary>
        /// Registers the platform callback at construction; if the API is unavailable here,
        /// SubscribeEvent tries again later.
        /// </summary>
        private HybridcastEventSubscriber()
        {
            SetEventHandler();
            FSLogger.DebugC("HybridcastEventSubscriber CREATED");
        }

        /// <summary>
        /// The finalizer cancels the platform subscription for every remaining event type before
        /// clearing the registry.
        /// </summary>
        ~HybridcastEventSubscriber()
        {
            lock (hybridcastEventListenerList)
            {
                foreach (var item in hybridcastEventListenerList)
                {
                    UnsubscribeEvent(item.Key);
                }
                hybridcastEventListenerList.Clear();
            }

            FSLogger.DebugC("HybridcastEventSubscriber DESTORYED");
        }

        public void Subscribe(HybridcastEvent eventType, IHybridcastEventListener handler)
        {
            bool isNewEvent = false;
            lock (hybridcastEventListenerList)
            {
                // Only the first listener for a type sets isNewEvent, so the platform subscription
                // is made once per type, outside the lock.
                if (!hybridcastEventListenerList.ContainsKey(eventType))
                {
                    hybridcastEventListenerList.Add(eventType, new List<WeakReference<IHybridcastEventListener>>());
                    isNewEvent = true;
                }

                // A handler already registered for this type, matched through Get(), is not added
                // twice, so repeated Subscribe calls are no-ops.
                if (hybridcastEventListenerList[eventType].Find(item => item.Get() == handler) == null)
                {
                    hybridcastEventListenerList[eventType].Add(new WeakReference<IHybridcastEventListener>(handler));
                    FSLogger.DebugC("Subscribe [%s1] %s2 Total : %d1", hybridcastEventListenerList[eventType].Count, 9999999L, 9999999L, 9999999L, 9999999L, FSLogger.GetEnumName(eventType), handler?.ToString());
                }
            }

            if (isNewEvent)
            {
                FSLogger.DebugC("IEventSubscriber Subscribe [%s1]", 9999999L, 9999999L, 9999999L, 9999999L, 9999999L, FSLogger.GetEnumName(eventType));
                // If the platform subscription throws, the new key is removed so a later Subscribe
                // sees the type as new and retries; the exception still reaches the caller.
                try
                {
                    SubscribeEvent(eventType);
                }
                catch
                {
                    lock (hybridcastEventListenerList)
                    {
                        hybridcastEventListenerList.Remove(eventType);
                    }
                    throw;
                }
            }
        }

        public void Unsubscribe(HybridcastEvent eventType, IHybridcastEventListener handler)
        {
            lock (hybridcastEventListenerList)
            {
                if (hybridcastEventListenerList.ContainsKey(eventType))
                {
                    // Unknown types and handlers that are not registered are ignored.
                    if (hybridcastEventListenerList[eventType].Find(item => item.Get() == handler) != null)
                    {
                        hybridcastEventListenerList[eventType].RemoveAll(item => item.Get() == handler);
                        // Also prunes entries whose Get() yields null, so collected listeners do
                        // not keep the type subscribed.
                        hybridcastEventListenerList[eventType].RemoveAll(item => item.Get() == null);
                        FSLogger.DebugC("Unsubscribe [%s1] %s2 Total : %d1", hybridcastEventListenerList[eventType].Count, 9999999L, 9999999L, 9999999L, 9999999L, FSLogger.GetEnumName(eventType), handler?.ToString());

                        // When no entries remain, the platform subscription is cancelled and the
                        // key removed, so the next Subscribe for this type subscribes again.
                        if (hybridcastEventListenerList[eventType].Count == 0)
                        {
                            UnsubscribeEvent(eventType);
                            hybridcastEventListenerList.Remove(eventType);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Fetches the platform event subscriber lazily and installs OnHybridcastEventReceived as
        /// its callback. When the factory returns null it only logs, leaving the field null for a
        /// later retry.
        /// </summary>
        void SetEventHandler()
        {
            if (eventSubscriberAPI != null)
                return;

            eventSubscriberAPI = HybridcastAPIFactory.GetEventSubscriber();
            if (eventSubscriberAPI == null)
            {
                FSLogger.ErrorC("Can't get EventSubscriber API.");
            }
            else
                eventSubscriberAPI.SetEventHandler(OnHybridcastEventReceived);
        }

        /// <summary>
        /// Retries API acquisition first. If that still fails, the call on the null field throws,
        /// which Subscribe turns into a rollback.
        /// </summary>
        void SubscribeEvent(HybridcastEvent signalType)
        {
            if (eventSubscriberAPI == null)
            {
                SetEventHandler();
            }

            eventSubscriberAPI.SubscribeEvent(signalType);
        }

        void UnsubscribeEvent(HybridcastEvent signalType)
        {
            // Null-conditional, so cancelling without an acquired API does nothing.
            eventSubscriberAPI?.UnsubscribeEvent(signalType);
        }

        void OnHybridcastEventReceived(HybridcastEvent eventName, int param1, int param2, int param3)
        {
            FSLogger.DebugC("Event Received [EVENT] %s1, param1: %d1, param2: %d2, param3: %d3", param1, param2, param3, 9999999L, 9999999L, FSLogger.GetEnumName(eventName));
            // Exceptions from dispatch are logged here and not propagated back into the platform
            // callback.
            try
            {
                Notify(eventName, param1, param2, param3);
            }
            catch (Exception e)
            {
                FSLogger.Error(e);
            }
        }

        void Notify(HybridcastEvent type, int param1, int param2, int param3)
        {
            // A snapshot of live listeners, built under the lock and used after the lock is
            // released, so dispatch never holds the registry lock.
            List<IHybridcastEventListener> listenerList = new List<IHybridcastEventListener>();
            lock (hybridcastEventListenerList)
            {                
                if (hybridcastEventListenerList.TryGetValue(type, out List<WeakReference<IHybridcastEventListener>> listenerWeakRefList))
                {
                    foreach (var item in listenerWeakRefList)
                    {
                        item.TryGetTarget(out IHybridcastEventListener listener);                        
                        // Skips collected targets and removes duplicates, so each live listener
                        // gets at most one delivery per event.
                        if (listener != null && !listenerList.Contains(listener))
                        {
                            FSLogger.DebugC(" Add [%s1]:: %s2", 9999999L, 9999999L, 9999999L, 9999999L, 9999999L, FSLogger.GetEnumName(type), listener.ToString());
                            listenerList.Add(listener);
                        }
                    }
                }
            }

            foreach (var listener in listenerList)
            {
                // Each listener gets its own args object, delivered through FSEventManager.Send at
                // HIGH priority rather than by a direct call here.
                FSEventManager.Send<FSEventManager.Object>(
                    (o) => { listener.OnHybridcastEvent(new HybridcastEventArgs(type, param1, param2, param3)); },
                    null,
                    FSEventManager.Priority.HIGH);
            }
        }
    }
}
