/*
 * Routes KPI events from the platform's common event callback to a handler registered under a
 * component ID. The private constructor hooks CommonEventCallback only when the ext instance
 * exists. Each SelectKPI event carrying a compID, clickType and focusTime goes to InvokeCallback.
 * InvokeCallback looks up the handler by compID and calls it with an OnNowKPIEventArgs. Handlers
 * are stored only as weak references, in a dictionary guarded by handlerLock.
 */
using System;
using System.Collections.Generic;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;

namespace Tizen.Tv.App.CoBA.Components.LiveTV
{
    /// <summary>
    /// Carries the event type and a dictionary holding only the clickType and focusTime values.
    /// compID is not included.
    /// </summary>
    public class OnNowKPIEventArgs
    {
        public string type;
        public Dictionary<string, string> data;
    }

    public class OnNowKPI : Singleton<OnNowKPI>
    {
        private object handlerLock = new object();
        /// <summary>
        /// Keyed by component ID, with one handler per ID. Only a weak reference is kept, so the
        /// caller must hold its own reference to the delegate for it to be called.
        /// </summary>
        private Dictionary<string, WeakReference<OnNowKPIEventReceived>> kpiHandlers = new Dictionary<string, WeakReference<OnNowKPIEventReceived>>();

        private OnNowKPI()
        {
            BPIFactory.GetExtInstance()?.SetCommonEventCallback(CommonEventCallback);
        }

        public void RegisterEventHandler(string id, OnNowKPIEventReceived handler)
        {
            if (handler == null)
            {
                FSLogger.Error("handler is null");
                return;
            }

            lock (handlerLock)
            {
                // A second registration under the same ID is rejected and the first handler is
                // kept.
                if (kpiHandlers.ContainsKey(id))
                {
                    FSLogger.Error("Already Registered: %s1", id);
                    return;
                }

                kpiHandlers.Add(id, new WeakReference<OnNowKPIEventReceived>(handler));

                FSLogger.Debug("Register: %s1", id);
            }
        }

        public void UnregisterEventHandler(string id)
        {
            lock (handlerLock)
            {
                // An unknown ID is a no-op, though the unregister is still logged.
                if (kpiHandlers.ContainsKey(id))
                {
                    kpiHandlers.Remove(id);
                }

                FSLogger.Debug("Unregister: %s1", id);
            }
        }

        private void CommonEventCallback(Dictionary<string, string> result)
        {
            foreach (var item in result)
            {
                FSLogger.Debug("%s1 - %s2", item.Key, item.Value);
            }

            // A missing key leaves the out value null. An event without a type is dropped here,
            // and one missing any of the three fields below is dropped at the emptiness check.
            result.TryGetValue("type", out string type);
            if (type != "SelectKPI")
            {
                FSLogger.Debug("No handling event. %s1", type);
                return;
            }

            result.TryGetValue("compID", out string compID);
            result.TryGetValue("clickType", out string clickType);
            result.TryGetValue("focusTime", out string focusTime);

            if (!string.IsNullOrEmpty(compID)
                && !string.IsNullOrEmpty(clickType)
                && !string.IsNullOrEmpty(focusTime))
            {
                InvokeCallback(type, compID, clickType, focusTime);
            }
        }

        private void InvokeCallback(string eventType, string compID, string clickType, string focusTime)
        {
            OnNowKPIEventReceived cb = null;
            lock (handlerLock)
            {
                if (!kpiHandlers.ContainsKey(compID))
                {
                    FSLogger.Error("Not registered id... %s1", compID);
                    return;
                }

                // The handler is fetched under the lock and called after the lock is released. If
                // the delegate was collected, cb stays null and the event is logged and dropped.
                if (kpiHandlers.TryGetValue(compID, out var cbItem))
                {
                    cbItem.TryGetTarget(out cb);
                }
            }

            if (cb == null)
            {
                FSLogger.Error("Failed to get handler... %s1", compID);
                return;
            }

            OnNowKPIEventArgs eventData = new OnNowKPIEventArgs();
            eventData.type = eventType;
            eventData.data = new Dictionary<string, string>()
            {
                { "clickType", clickType },
                { "focusTime", focusTime }
            };

            FSLogger.Debug("Invoke. %s1", compID);

            cb.Invoke(eventData);
        }
    }
}
