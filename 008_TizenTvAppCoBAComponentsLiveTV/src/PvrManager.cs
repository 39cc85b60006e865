/*
 * Forwards recording events from the PVR service to registered listeners. The singleton registers
 * a native callback only when PVR is supported. When a record state-change event arrives, it shows
 * a notice and posts each live listener's callback to the event manager. Listeners are held
 * weakly, and a weak table keyed by each delegate's target keeps the delegate alive only as long
 * as that target lives. All list changes and snapshots happen under a lock on the callback list.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Tizen.TV.Broadcast.Pvr;
using Tizen.TV.Broadcast.Pvr.Types;
using Tizen.TV.Service.CoBA.Common;

namespace Tizen.Tv.App.CoBA.Components.LiveTV
{
    public class PvrManager : Singleton<PvrManager>
    {
        public delegate void PvrRecordingEvent(PvrResultThirdPart result);

        private bool registered = false;

        /// <summary>
        /// Weak references alone would let a delegate be collected while its owner still lives,
        /// which is why callbackOwners also holds each delegate strongly.
        /// </summary>
        private List<WeakReference<PvrRecordingEvent>> registeredCallbacks = new List<WeakReference<PvrRecordingEvent>>();

        // Ties each registered delegate's lifetime to its target, so it lives as long as its owner.
        private ConditionalWeakTable<object, List<PvrRecordingEvent>> callbackOwners = new ConditionalWeakTable<object, List<PvrRecordingEvent>>();

        private PvrManager()
        {
            if (!LiveTVUtil.IsPVRSupported())
            {
                return;
            }
            PvrService.GetRegisterAPIInstance();
            RegisterAPI.RegisterToOtherAppCb(OnPvrRecordingEvent, IntPtr.Zero);
            registered = true;
        }

        /// <summary>
        /// Native unregistration happens only if the constructor actually registered.
        /// </summary>
        ~PvrManager()
        {
            if (registered)
            {
                RegisterAPI.UnRegisterToOtherAppCb(OnPvrRecordingEvent);
            }
        }

        public void RegisterRecordingEvent(PvrRecordingEvent callback)
        {
            lock (registeredCallbacks)
            {
                foreach (WeakReference<PvrRecordingEvent> cb in registeredCallbacks)
                {
                    cb.TryGetTarget(out PvrRecordingEvent eventHandler);
                    // Delegate equality compares target and method, so the same method on two
                    // different objects registers twice.
                    if (eventHandler != null && eventHandler == callback)
                    {
                        FSLogger.Debug("Already Added");
                        return;
                    }
                }
                registeredCallbacks.Add(new WeakReference<PvrRecordingEvent>(callback));
                // A static method has a null Target, so its delegate is keyed to the manager
                // itself and stays alive for as long as the manager does.
                callbackOwners.GetOrCreateValue(callback.Target ?? this).Add(callback);
                FSLogger.Debug("registeredCallbacks {0} Total : {1}", callback, registeredCallbacks.Count);
            }
        }

        public void UnregisterRecordingEvent(PvrRecordingEvent callback)
        {
            lock (registeredCallbacks)
            {
                registeredCallbacks.RemoveAll(delegate (WeakReference<PvrRecordingEvent> item)
                {
                    item.TryGetTarget(out PvrRecordingEvent eventHandler);
                    // Removing cleared references here also prunes listeners whose owners have
                    // been collected.
                    if (eventHandler == null || eventHandler == callback)
                    {
                        return true;
                    }
                    return false;
                });
                if (callback != null && callbackOwners.TryGetValue(callback.Target ?? this, out List<PvrRecordingEvent> held))
                {
                    held.RemoveAll(d => d == callback);
                }
                FSLogger.Debug("UnregisterEventHandler {0} Total : {1}", callback, registeredCallbacks.Count);
            }
        }

        private void OnPvrRecordingEvent(PvrResultThirdPart result, IntPtr userData)
        {
            FSLogger.Debug("-----------------------------------------");
            FSLogger.Debug(" - method:     {0}", FSLogger.GetEnumName(result.method));
            FSLogger.Debug(" - cmd:        {0}", FSLogger.GetEnumName(result.cmd));
            FSLogger.Debug(" - serviceId:  {0}", result.serviceId);
            FSLogger.Debug(" - result:     {0}", FSLogger.GetEnumName(result.result));
            FSLogger.Debug("-----------------------------------------");

            if (result.method == PsMethodThird.Record && result.cmd == PsCMD.StateChanged)
            {
                FSLogger.Info("Scheduled recording is started");
                ExceptionCase.ShowRecordingStarted();
                Notify(result);
            }
        }

        private void Notify(PvrResultThirdPart result)
        {
            List<PvrRecordingEvent> notifyList = new List<PvrRecordingEvent>();
            // Live handlers are copied under the lock and invoked after it is released, so a
            // callback can register or unregister without deadlocking.
            lock (registeredCallbacks)
            {
                foreach (WeakReference<PvrRecordingEvent> cb in registeredCallbacks)
                {
                    cb.TryGetTarget(out PvrRecordingEvent eventHandler);
                    if (eventHandler != null)
                    {
                        notifyList.Add(eventHandler);
                    }
                }
            }

            foreach (PvrRecordingEvent callback in notifyList)
            {
                // Each callback is posted separately through FSEventManager.Send with the same
                // result.
                FSEventManager.Send((FSEventManager.Object o) => {
                    callback(result);
                });
            }
            return;
        }
    }
}
