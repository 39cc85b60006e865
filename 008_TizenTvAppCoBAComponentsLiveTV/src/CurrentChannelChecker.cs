/*
 * Tracks the service ID of the channel currently on screen and tells registered listeners when it
 * changes. The private constructor subscribes to SERVICE_CHANGE and SERVICE_START signals. Each
 * signal goes through UpdateCurrentServiceID, and only a real change starts the shared timer.
 * OnTimer then hands the cached ID to every live listener. Listeners are held through weak
 * references, with handlerHolders tying each delegate's lifetime to its target. currentServiceID
 * is the shared state: GetCachedCurrentChannel reads it and SetCandidateCurrentChannel overwrites
 * it.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Tizen.TV.Broadcast.TVService.Types;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.BPI.Library;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core.Manager;

namespace Tizen.Tv.App.CoBA.Components.LiveTV
{
    public class CurrentChannelChecker : Singleton<CurrentChannelChecker>, ITvsSignalEventListener, ITvsSignalListener, ITimer
    {
        /// <summary>
        /// Created on the first real change and reused afterwards. Its handler is this instance, so
        /// OnTimer runs when it fires.
        /// </summary>
        private CSTimer invokeTimer = null;
        /// <summary>
        /// Null until the first update. It is compared with plain string equality, so "12" against
        /// "12" counts as no change.
        /// </summary>
        private string currentServiceID = null;
        private object listenerLock = new object();
        private List<WeakReference<CurrentChannelChanged>> currentChannelChangedListeners = new List<WeakReference<CurrentChannelChanged>>();
        // Keeps each registered delegate alive for as long as its target object is alive.
        private ConditionalWeakTable<object, List<CurrentChannelChanged>> handlerHolders = new ConditionalWeakTable<object, List<CurrentChannelChanged>>();

        private CurrentChannelChecker()
        {
            Tizen.TV.Service.CoBA.Common.Singleton<Tizen.TV.Service.CoBA.Core.Manager.TVSSignalSubscriber>.GetInstance().Subscribe(Tizen.TV.Broadcast.TVService.Types.SignalType.SERVICE_CHANGE, this);
            Tizen.TV.Service.CoBA.Common.Singleton<Tizen.TV.Service.CoBA.Core.Manager.TVSSignalSubscriber>.GetInstance().Subscribe(Tizen.TV.Broadcast.TVService.Types.SignalType.SERVICE_START, this);
        }

        ~CurrentChannelChecker()
        {
            Tizen.TV.Service.CoBA.Common.Singleton<Tizen.TV.Service.CoBA.Core.Manager.TVSSignalSubscriber>.GetInstance().Unsubscribe(Tizen.TV.Broadcast.TVService.Types.SignalType.SERVICE_CHANGE, this);
            Tizen.TV.Service.CoBA.Common.Singleton<Tizen.TV.Service.CoBA.Core.Manager.TVSSignalSubscriber>.GetInstance().Unsubscribe(Tizen.TV.Broadcast.TVService.Types.SignalType.SERVICE_START, this);
        }

        public void RegisterEventHandler(CurrentChannelChanged handler)
        {
            if (handler == null)
            {
                FSLogger.Error("handler is null");
                return;
            }

            lock (listenerLock)
            {
                currentChannelChangedListeners.Add(new WeakReference<CurrentChannelChanged>(handler));
                // A delegate with no target, such as a static method, is keyed on listenerLock.
                // That key lives as long as this singleton, so the delegate stays held until it is
                // unregistered.
                handlerHolders.GetOrCreateValue(handler.Target ?? listenerLock).Add(handler);
            }
        }

        public void UnregisterEventHandler(CurrentChannelChanged handler)
        {
            lock (listenerLock)
            {
                // Delegate equality matches the same method on the same target, so every duplicate
                // registration of the handler is removed at once. A null handler matches nothing,
                // since TryGetTarget only succeeds with a non-null target.
                currentChannelChangedListeners.RemoveAll((item) =>
                {
                    CurrentChannelChanged cb;
                    return item.TryGetTarget(out cb) && cb == handler;
                });
                List<CurrentChannelChanged> held;
                if (handler != null && handlerHolders.TryGetValue(handler.Target ?? listenerLock, out held))
                {
                    held.RemoveAll((h) => h == handler);
                }
            }
        }

        public string GetCachedCurrentChannel()
        {
            return currentServiceID;
        }

        /// <summary>
        /// Only overwrites the cache and fires nothing. A later SERVICE_CHANGE carrying the same ID
        /// is then treated as no change, so listeners are not called for it.
        /// </summary>
        public void SetCandidateCurrentChannel(string actionData)
        {
            FSLogger.Debug("%s1 -> %s2", currentServiceID, actionData);

            currentServiceID = actionData;
        }

        public void OnTvsSignalReceived(SignalType signal)
        {
        }

        public void OnTvsSignalReceivedWithSignalData(SignalType signal, Profile profile, ushort screenid, SignalData signaldata)
        {
            // When BLOCK_ZAPPING is 1, every signal is dropped and the cached ID is left as it
            // was.
            int isBlockZapping;
            FSConfigAdapter.GetInstance().GetConfigInt(FSConfigAdapter.IntKey.BLOCK_ZAPPING, out isBlockZapping);
            if (isBlockZapping == 1)
            {
                return;
            }

            switch (signal)
            {
                case SignalType.SERVICE_CHANGE:
                    FSLogger.Debug(string.Format("{0}. {1}", signal, signaldata.ll));
                    // SERVICE_CHANGE supplies the new ID from the signal data. SERVICE_START
                    // passes none, so the ID is looked up from the current service instead.
                    StartUpdateTimer(signaldata.ll.ToString());
                    break;
                case SignalType.SERVICE_START:
                    StartUpdateTimer();
                    break;
            }
        }

        public bool OnTimer()
        {
            // Reads the field at firing time, not the ID that started the timer, so listeners see
            // the latest value.
            FSLogger.Debug("currentServiceID: %s1", currentServiceID);

            InvokeCallback(currentServiceID);

            return false;
        }

        private void StartUpdateTimer(string serviceID = null)
        {
            try
            {
                if (UpdateCurrentServiceID(serviceID) == false)
                {
                    return;
                }

                FSLogger.Debug("Start Timer");

                if (invokeTimer == null)
                {
                    invokeTimer = BPIFactory.GetInstance().GetLibrary().GetTimer(100);
                    invokeTimer.SetHandler(this);
                }
                else
                {
                    // A running timer is stopped and started again rather than a second one being
                    // made.
                    invokeTimer.Stop(true);
                }

                invokeTimer.Start();
            }
            catch (Exception e)
            {
                // Any exception from the lookup or the timer is logged and swallowed, so the
                // signal callback does not throw from here.
                FSLogger.Error(e);
            }
        }

        /// <summary>
        /// Returns true only when the ID differs from the cache, which it then updates. Example:
        /// with the cache at "12", signal ID 12 gives "12", so the result is false and no timer
        /// starts. Signal ID 15 gives true and the cache becomes "15". Null or empty input falls
        /// back to the current service data, and the method returns false if that is null.
        /// </summary>
        private bool UpdateCurrentServiceID(string serviceID = null)
        {
            if (string.IsNullOrEmpty(serviceID))
            {
                var serviceData = LiveTVUtil.GetCurrentServiceData();
                if (serviceData == null)
                {
                    FSLogger.Info("serviceData is null");
                    return false;
                }

                serviceID = serviceData.GetServiceId().ToString();
            }

            if (currentServiceID == serviceID)
            {
                return false;
            }

            currentServiceID = serviceID;

            FSLogger.Debug("Updated. %s1", currentServiceID);

            return true;
        }

        private void InvokeCallback(string curServiceID)
        {
            // Live delegates are copied under the lock and called after it is released. This lets
            // a handler register or unregister without changing the list while it is being
            // enumerated. Entries whose delegate was collected are skipped.
            List<CurrentChannelChanged> callbacks = new List<CurrentChannelChanged>();
            lock (listenerLock)
            {
                foreach (var item in currentChannelChangedListeners)
                {
                    CurrentChannelChanged cb;
                    item.TryGetTarget(out cb);
                    if (cb != null)
                    {
                        callbacks.Add(cb);
                    }
                }
            }

            foreach (var item in callbacks)
            {
                item.Invoke(curServiceID);
            }
        }
    }
}
