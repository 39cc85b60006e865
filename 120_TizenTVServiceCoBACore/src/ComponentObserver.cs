/*
 * Receives entity pre- and post-condition events from the EntityObserver singleton and maps each
 * to a component event type. It then passes them to listeners registered in one slot per bit
 * position. Listeners are held by weak reference, so collected ones are skipped when a snapshot is
 * taken, and dead entries are pruned only on unsubscribe. Each dispatch copies the live listeners
 * under the lock and calls them afterwards, so a callback can change subscriptions without
 * altering the list being iterated. A Begin event also records the focused element's parent
 * component for LastFocusedComponent.
 */
using System;
using System.Collections.Generic;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;
using Newtonsoft.Json.Linq;

namespace Tizen.TV.Service.CoBA.Core
{
    public class ComponentObserver : Singleton<ComponentObserver>, IEntityListenter
    {
        /// <summary>
        /// Keyed by bit index 1 to 17, so bit 0 and any bits above 17 of a mask are ignored.
        /// </summary>
        private Dictionary<int, List<WeakReference<IComponentListener>>> dicType = new Dictionary<int, List<WeakReference<IComponentListener>>>();
        /// <summary>
        /// Changes only on Begin events, and becomes null when the element has no Component parent.
        /// </summary>
        private Component lastFocusedComponent = null;

        protected ComponentObserver()
        {
            // One slot per bit index 1 to 17; Listener casts event and notify enum values straight
            // to these keys, so values outside this range throw.
            for (int i = 1; i <= 17; i++)
            {
                dicType[i] = new List<WeakReference<IComponentListener>>();
            }
            EntityObserver.GetInstance().SubscribeListener(this);
        }

        ~ComponentObserver()
        {
            EntityObserver.GetInstance().UnsubscribeListener(this);
        }

        /// <summary>
        /// The default mask sets every bit, subscribing to all 17 slots; subscribing twice adds a
        /// duplicate entry and the listener is called twice.
        /// </summary>
        public void SubscribeListener(IComponentListener listener, uint mask = 0xFFFFFFFF)
        {
            lock (dicType)
            {
                for (int i = 1; i <= 17; i++)
                {
                    // Bit i of the mask selects slot i: Mask.EventType.Focused is 1 << 1 = 2, so
                    // it adds the listener only to slot 1.
                    if ((mask & (0b1 << i)) != 0)
                    {
                        dicType[i].Add(new WeakReference<IComponentListener>(listener));
                    }
                }
            }
        }

        public void UnsubscribeListener(IComponentListener listener, uint mask = 0xFFFFFFFF)
        {
            lock (dicType)
            {
                for (int i = 1; i <= 17; i++)
                {
                    if ((mask & (0b1 << i)) != 0)
                    {
                        // RemoveAll drops every matching entry in the slot, so one call undoes
                        // repeated subscriptions.
                        dicType[i].RemoveAll(item => item.Get() == listener);
                        dicType[i].RemoveAll(item => item.Get() == null); // Loose listeners
                    }
                }
            }
        }

        List<IComponentListener> Listener(CompEventType type)
        {
            List<IComponentListener> list = new List<IComponentListener>();
            lock (dicType)
            {
                foreach (var item in dicType[(int)type])
                {
                    // A collected listener yields null and is left out of the returned list.
                    item.TryGetTarget(out IComponentListener listener);
                    if (listener != null)
                        list.Add(listener);
                }
            }
            return list;
        }

        List<IComponentListener> Listener(CompNotifyType type)
        {
            List<IComponentListener> list = new List<IComponentListener>();
            lock (dicType)
            {
                foreach (var item in dicType[(int)type])
                {
                    item.TryGetTarget(out IComponentListener listener);
                    if (listener != null)
                        list.Add(listener);
                }
            }
            return list;
        }

        internal bool CheckPreCondition(CompEventType eventType, object obj)
        {
            switch (eventType)
            {
                case CompEventType.Begin:
                    // If obj is not an Element, or its parent is not a Component, the last focused
                    // component becomes null.
                    lastFocusedComponent = (obj as Element)?.Parent as Component;
                    FSLogger.DebugC("Last Focused Component : {0}", lastFocusedComponent?.ID);
                    break;
                default:
                    break;
            }
            bool ret = false;
            // Every listener is called even after one returns true, because |= does not
            // short-circuit. The result is true if any listener returns true, and false when there
            // are none.
            Listener(eventType).ForEach(s => ret |= s.OnCompPreCondition(eventType, obj));
            return ret;
        }

        internal void SetPostCondition(CompEventType eventType, object obj)
        {
            // Post-condition callbacks return nothing; listeners are called in the order of the
            // snapshot.
            Listener(eventType).ForEach(s => s.OnCompPostCondition(eventType, obj));
        }

        internal void SetNotify(CompNotifyType notiType, object obj)
        {
            Listener(notiType).ForEach(s => s.OnCompNotify(notiType, obj));
        }

        internal Component LastFocusedComponent()
        {
            return lastFocusedComponent;
        }

        public void OnEntityPostCondition(EntityEventType eventType, object obj)
        {
            // Entity events arrive here through the subscription made in the constructor.
            SetPostCondition(GetCompEventType(eventType), obj);
        }

        public bool OnEntityPreCondition(EntityEventType eventType, object obj)
        {
            return CheckPreCondition(GetCompEventType(eventType), obj);
        }

        private CompEventType GetCompEventType(EntityEventType entityEventType)
        {
            // Only six entity event types are mapped, and Focused becomes Begin. Any other value
            // throws, and the exception reaches whoever called OnEntityPreCondition or
            // OnEntityPostCondition.
            switch (entityEventType)
            {
                case EntityEventType.Focused:
                    return CompEventType.Begin;
                case EntityEventType.Unfocused:
                    return CompEventType.Unfocused;
                case EntityEventType.Selected:
                    return CompEventType.Selected;
                case EntityEventType.MenuSet:
                    return CompEventType.MenuSet;
                case EntityEventType.Show:
                    return CompEventType.Show;
                case EntityEventType.Hide:
                    return CompEventType.Hide;
                default:
                    throw new Exception($"Unknown EntityEventType:{entityEventType}");
            }
        }
    }
}
