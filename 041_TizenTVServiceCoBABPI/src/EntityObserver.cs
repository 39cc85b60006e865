/*
 * Fans entity events out to weakly held listeners. CheckPreCondition lets any listener veto a
 * change, and SetPostCondition reports the change after it has happened. Element.Menu calls them
 * in that order.
 */
using System.Collections.Generic;

using Tizen.TV.Service.CoBA.Common;

namespace Tizen.TV.Service.CoBA.BPI
{
    public class EntityObserver : Singleton<EntityObserver>
    {
        /// <summary>
        /// Weak references let a listener be collected without unsubscribing. Entries whose target
        /// was collected stay in the list until the next UnsubscribeListener call prunes them.
        /// </summary>
        private List<System.WeakReference<IEntityListenter>> list = new List<System.WeakReference<IEntityListenter>>();
        public void SubscribeListener(IEntityListenter listener)
        {
            lock (list)
            {
                // There is no duplicate check, so subscribing a listener twice makes it run twice
                // per event.
                list.Add(new System.WeakReference<IEntityListenter>(listener));
            }
        }

        public void UnsubscribeListener(IEntityListenter listener)
        {
            lock (list)
            {
                list.RemoveAll(item => item.Get() == listener);
                list.RemoveAll(item => item.Get() == null);
            }
        }

        /// <summary>
        /// Copies the live targets under the lock so that callbacks run outside it. A listener can
        /// then subscribe or unsubscribe during a callback without changing the list being
        /// enumerated.
        /// </summary>
        private List<IEntityListenter> Listener()
        {
            var listeners = new List<IEntityListenter>();
            lock (list)
            {
                foreach (var i in list)
                {
                    IEntityListenter listener;
                    i.TryGetTarget(out listener);
                    if (listener != null)
                    {
                        listeners.Add(listener);
                    }
                }
            }

            return listeners;
        }

        public bool CheckPreCondition(EntityEventType eventType, object obj)
        {
            FSLogger.DebugC("CheckPreCondition " + FSLogger.GetEnumName(eventType) + " ID: " + obj.ToString());

            bool ret = false;

            // Uses |= rather than || so every listener is called, even after one has returned
            // true. The result is true when at least one listener vetoes, and stays false when
            // there are no listeners.
            Listener().ForEach(s => ret |= s.OnEntityPreCondition(eventType, obj));

            FSLogger.DebugC("CheckPreCondition " + FSLogger.GetEnumName(eventType) + " ret => " + (ret ? "T" : "F"));

            return ret;
        }

        public void SetPostCondition(EntityEventType eventType, object obj)
        {
            FSLogger.DebugC("SetPostCondition " + FSLogger.GetEnumName(eventType) + " ID: " + obj.ToString());

            Listener().ForEach(s => s.OnEntityPostCondition(eventType, obj));
        }
    }

    internal static class Ext
    {
        public static T Get<T>(this System.WeakReference<T> reference) where T : class
        {
            reference.TryGetTarget(out var comp);

            if (comp != null)
            {
                return comp;
            }

            return default(T);
        }
    }
}
