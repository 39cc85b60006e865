/*
 * Relays recording notifications from the broadcast PVR service to in-process listeners and
 * answers whether a channel change is allowed while recording. The singleton registers one native
 * callback at construction, but only when the broadcast config enables PVR. Incoming events are
 * filtered down to scheduled-recording starts, and each live listener is then posted to the event
 * manager queue. Listeners are held weakly in a list guarded by its own lock, while a weak table
 * keyed by each delegate's target keeps the delegate alive for as long as that target lives.
 */
using System;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Tizen.TV.Broadcast.Pvr;
using Tizen.TV.Broadcast.Pvr.Types;
using Tizen.TV.Service.CoBA.Common;
using System.Collections.Generic;


namespace Tizen.TV.Service.ViewPlugin
{
    public class PvrManager : Singleton<PvrManager>
    {
        /// <summary>
        /// Set only after the native registration succeeds in the constructor, so the finalizer
        /// unregisters only what was actually registered.
        /// </summary>
        private bool registered = false;

        public delegate void PvrRecordingEvent(PvrResultThirdPart result);
        /// <summary>
        /// Entries are weak, so a lambda with no other reference would be collected at once;
        /// callbackOwners is what keeps each delegate reachable.
        /// </summary>
        private List<WeakReference<PvrRecordingEvent>> registeredCallbacks = new List<WeakReference<PvrRecordingEvent>>();
        // Ties each registered delegate's lifetime to its target, so it lives as long as its owner.
        private ConditionalWeakTable<object, List<PvrRecordingEvent>> callbackOwners = new ConditionalWeakTable<object, List<PvrRecordingEvent>>();
        /// <summary>
        /// Private constructor for Singleton class
        /// </summary>
        private PvrManager()
        {
            // With PVR disabled nothing is registered, registered stays false, and no events ever
            // reach Notify.
            if (!IsPVRSupported())
            {
                return;
            }
            PvrService.GetRegisterAPIInstance();
            RegisterAPI.RegisterToOtherAppCb(OnPvrRecordingEvent, nint.Zero);
            registered = true;
        }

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
                // Delegate equality means same method and target; entries whose targets were
                // collected are skipped here, not pruned.
                foreach (var weakRef in registeredCallbacks)
                {
                    if (weakRef.TryGetTarget(out var existing) && existing == callback)
                    {
                        FSLogger.DebugC("Already Added");
                        return;
                    }
                }
                registeredCallbacks.Add(new WeakReference<PvrRecordingEvent>(callback));
                // A static method has a null Target, so it is keyed on the singleton itself and
                // stays held as long as the singleton does.
                callbackOwners.GetOrCreateValue(callback?.Target ?? this).Add(callback);
                FSLogger.DebugC("registeredCallbacks %s1 Total : %d1", d1: registeredCallbacks.Count, s1: callback?.ToString());
            }
        }

        public void UnregisterRecordingEvent(PvrRecordingEvent callback)
        {
            lock (registeredCallbacks)
            {
                // Besides removing the given delegate, this also prunes every entry whose target
                // has already been collected.
                registeredCallbacks.RemoveAll(item =>
                {
                    item.TryGetTarget(out var weakref);
                    return weakref == null || weakref == callback;
                });
                // Uses the same key rule as registration so the strong hold is released from the
                // right owner list.
                if (callback != null && callbackOwners.TryGetValue(callback.Target ?? this, out List<PvrRecordingEvent> held))
                {
                    held.RemoveAll(d => d == callback);
                }
                FSLogger.DebugC("UnregisterEventHandler %s1 Total : %d1", d1: registeredCallbacks.Count, s1: callback?.ToString());
            }
        }

        /// <summary>
        /// Answers true (allowed) whenever the question cannot be asked: empty id, PVR disabled, or
        /// no ControlAPI instance. The id is parsed as an unsigned number with invariant culture,
        /// so a non-numeric id throws.
        /// </summary>
        public static bool IsChChangeAvailableOnRecording(string serviceId)
        {
            if (string.IsNullOrEmpty(serviceId))
            {
                return true;
            }
            if (!IsPVRSupported())
            {
                return true;
            }
            ControlAPI api = ControlAPI.GetInstance();
            if (api == null)
            {
                FSLogger.ErrorC("Failed to create ControlAPI");
                return true;
            }
            // Starts true so an untouched out value means allowed; ret is only logged, never
            // checked.
            bool result = true;
            int ret = api.IsChChangeAvailableOnRecording(ulong.Parse(serviceId, NumberStyles.Any, CultureInfo.InvariantCulture), ref result);
            FSLogger.DebugC("result: %s1, api ret: %d1", d1: ret, s1: result ? "T" : "F");
            return result;
        }

        private void OnPvrRecordingEvent(PvrResultThirdPart result, nint userData)
        {
            FSLogger.DebugC("-----------------------------------------");
            FSLogger.DebugC(" - method:     %s1", s1: FSLogger.GetEnumName(result.method));
            FSLogger.DebugC(" - cmd:        %s1", s1: FSLogger.GetEnumName(result.cmd));
            FSLogger.DebugC(" - serviceId:  %d1", d1: (long)result.serviceId);
            FSLogger.DebugC(" - result:     %s1", s1: FSLogger.GetEnumName(result.result));
            FSLogger.DebugC("-----------------------------------------");

            // Only scheduler-start events are forwarded; every other method or command is just
            // logged.
            if (result.method == PsMethodThird.Schduler && result.cmd == PsCMD.Start)
            {
                FSLogger.InfoC("Scheduled recording is started");
                Notify(result);
            }
        }
        private void Notify(PvrResultThirdPart result)
        {
            // Copies live listeners under the lock so they run without holding it, and list
            // changes made during dispatch do not affect this round.
            var callbacks = new List<PvrRecordingEvent>();
            lock (registeredCallbacks)
            {
                foreach (var weakRef in registeredCallbacks)
                {
                    if (weakRef.TryGetTarget(out var callback))
                    {
                        callbacks.Add(callback);
                    }
                }
            }

            foreach (var callback in callbacks)
            {
                // Each listener is queued separately at normal priority and receives the same
                // result value.
                FSEventManager.Send<FSEventManager.Object>((_) =>
                {
                    callback(result);
                }, null, FSEventManager.Priority.Normal);
            }
        }

        private static bool IsPVRSupported()
        {
            int isPVRSupported = 0;
            FSConfigAdapter.GetInstance().GetConfigInt(FSConfigAdapter.IntKey.BROADCAST_CONFIG_BROADCAST_USEPVR, out isPVRSupported);
            return isPVRSupported != 0;
        }
    }
}
