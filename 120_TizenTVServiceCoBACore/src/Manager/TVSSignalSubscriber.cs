/*
 * Keeps one TV service signal subscription whose callback, OnTvsSignalCallback, fans each received
 * signal out to registered listeners. Listeners are stored as weak references in two maps keyed by
 * signal type, profile and screen. One map is for listeners that are called directly on the
 * callback's thread. The other is for listeners whose calls are handed to FSEventManager.Send. The
 * first listener added for a key in either map triggers a Subscribe on the underlying
 * ISignalSubscriber. The callback serves the no-delay map first and then skips those same
 * listeners in the second map.
 */
using System;
using System.Collections.Generic;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Broadcast.TVService;
using Tizen.TV.Broadcast.TVService.API.Interface;
using Types = Tizen.TV.Broadcast.TVService.Types; // the enums stand in this namespace

namespace Tizen.TV.Service.CoBA.Core.Manager
{
    /// <summary>
    /// TVS Signal Event을 전송합니다.
    /// </summary>
    public class TVSSignalSubscriber : Singleton<TVSSignalSubscriber>
    {
        /// <summary>
        /// Map key for one (signal type, profile, screen) triple. Matching is exact, so a listener
        /// registered with Profile.All and screen 0 is reached only when the callback reports
        /// exactly those values.
        /// </summary>
        private class SignalListenerKey : IEquatable<SignalListenerKey>
        {
            public Types.SignalType signalType;
            public Types.Profile profileId;
            public UInt16 screenId;

            public SignalListenerKey(Types.SignalType signalType, Types.Profile profileId, UInt16 screenId)
            {
                this.signalType = signalType;
                this.profileId = profileId;
                this.screenId = screenId;
            }

            public string Print()
            {
                return FSLogger.GetEnumName(signalType) + "-" + FSLogger.GetEnumName(profileId) + "-" + screenId.ToString();
            }

            /// <summary>
            /// Sums the three field hashes; keys equal under Equals always give equal sums, which
            /// is all Dictionary needs.
            /// </summary>
            public override int GetHashCode() { return signalType.GetHashCode() + profileId.GetHashCode() + screenId.GetHashCode(); }

            public override bool Equals(object obj) { return this.Equals(obj as SignalListenerKey); }

            /// <summary>
            /// Value equality over all three fields; a null or non-key argument compares unequal.
            /// </summary>
            public bool Equals(SignalListenerKey other) { return other != null && signalType == other.signalType && profileId == other.profileId && screenId == other.screenId; }
        }

        /// <summary>
        /// Passed in the numeric argument positions of the FSLogger calls below, after any value a
        /// message actually logs.
        /// </summary>
        private const long UnusedNumber = 9999999L;

        /// <summary>
        /// Set once by CreateSubscriber; every first-time subscription for a key goes through it.
        /// </summary>
        private ISignalSubscriber tvsSignalSubscriber = null;

        /// <summary>
        /// Listeners notified through FSEventManager.Send. The map object itself is the lock for
        /// its own contents.
        /// </summary>
        private Dictionary<SignalListenerKey, List<WeakReference<ITvsSignalListener>>> tvsSignalNotifier = new Dictionary<SignalListenerKey, List<WeakReference<ITvsSignalListener>>>();

        /// <summary>
        /// Listeners called synchronously inside the signal callback; locked separately from
        /// tvsSignalNotifier.
        /// </summary>
        private Dictionary<SignalListenerKey, List<WeakReference<ITvsSignalListener>>> tvsSignalNotifierWithoutDelay = new Dictionary<SignalListenerKey, List<WeakReference<ITvsSignalListener>>>();

        private SignalListenerKey MakeSignalListenerKey(Types.SignalType signalType, Types.Profile profileId = Types.Profile.All, UInt16 screenId = 0)
        {
            return new SignalListenerKey(signalType, profileId, screenId);
        }

        /// <summary>
        /// Private because instances come from Singleton; the TV service callback is registered as
        /// soon as the instance exists.
        /// </summary>
        private TVSSignalSubscriber()
        {
            CreateSubscriber();
        }

        ~TVSSignalSubscriber()
        {
            tvsSignalSubscriber = null;
        }

        private bool CreateSubscriber()
        {
            using (new CheckTime("CreateSignalSubscriber", "CreateSubscriber"))
            {
                // OnTvsSignalCallback is bound here, so every signal later subscribed for on this
                // object arrives through it.
                tvsSignalSubscriber = TVServiceAPI.Instance().CreateSignalSubscriber(OnTvsSignalCallback); 
            }
            return (tvsSignalSubscriber != null) ? true : false;
        }

        /// <summary>
        /// Plain listeners are registered only under Profile.All and screen 0.
        /// </summary>
        public void Subscribe(Types.SignalType signalType, ITvsSignalListener handler)
        {
            SubscribeSignal(signalType, Types.Profile.All, 0, handler);
        }

        public void Unsubscribe(Types.SignalType signalType, ITvsSignalListener handler)
        {
            UnsubscribeSignal(signalType, Types.Profile.All, 0, handler);
        }

        /// <summary>
        /// Accepts ITvsSignalEventListener, which the dispatch code recognises and calls with
        /// profile, screen and signal data as well.
        /// </summary>
        public void Subscribe(Types.SignalType signalType, Types.Profile profileId, UInt16 screenId, ITvsSignalEventListener handler)
        {
            SubscribeSignal(signalType, profileId, screenId, handler);
        }

        public void Unsubscribe(Types.SignalType signalType, Types.Profile profileId, UInt16 screenId, ITvsSignalEventListener handler)
        {
            UnsubscribeSignal(signalType, profileId, screenId, handler);
        }

        public void SubscribeForNoDelayedNotification(Types.SignalType signalType, ITvsSignalListener handler)
        {
            SubscribeSignal(signalType, Types.Profile.All, 0, handler, true);
        }

        public void UnsubscribeForNoDelayedNotification(Types.SignalType signalType, ITvsSignalListener handler)
        {
            UnsubscribeSignal(signalType, Types.Profile.All, 0, handler, true);
        }

        /// <summary>
        /// Adds the handler once per key. For example, two Subscribe(TVService, h) calls leave a
        /// single weak reference and call the TV service Subscribe only the first time.
        /// </summary>
        private void SubscribeSignal(Types.SignalType signalType, Types.Profile profileId, UInt16 screenId, ITvsSignalListener handler, bool noDelay = false)
        {
            bool subscribe = false;
            var signalListenerKey = MakeSignalListenerKey(signalType, profileId, screenId);

            // Add and lookup happen under the chosen map's lock, so when threads race on a new key
            // only one of them sees subscribe set to true.
            lock (noDelay ? tvsSignalNotifierWithoutDelay : tvsSignalNotifier)
            {
                // A missing key means no listener in this map wants the triple yet; the key is
                // created empty and marked for a service subscription.
                if (!(noDelay ? tvsSignalNotifierWithoutDelay : tvsSignalNotifier).ContainsKey(signalListenerKey))
                {
                    (noDelay ? tvsSignalNotifierWithoutDelay : tvsSignalNotifier).Add(signalListenerKey, new List<WeakReference<ITvsSignalListener>>());
                    subscribe = true;
                }

                // Duplicate check compares the stored target with the handler by reference; a
                // handler already present is not added again.
                if ((noDelay ? tvsSignalNotifierWithoutDelay : tvsSignalNotifier)[signalListenerKey].Find(item => item.Get<ITvsSignalListener>() == handler) == null)
                {
                    (noDelay ? tvsSignalNotifierWithoutDelay : tvsSignalNotifier)[signalListenerKey].Add(new WeakReference<ITvsSignalListener>(handler));
                    FSLogger.DebugC("[%s1] %s2, %s3: %d1", (noDelay ? tvsSignalNotifierWithoutDelay : tvsSignalNotifier)[signalListenerKey].Count, UnusedNumber, UnusedNumber, UnusedNumber, UnusedNumber, signalListenerKey.Print(), handler?.ToString(), noDelay ? "No Delay Total" : "Total");
                }
            }

            // The service call is made after the lock is released, so TV service work never runs
            // while the map is locked.
            if (subscribe)
            {
                FSLogger.DebugC("TVS ISignalSubscriber.Subscribe => %s1", UnusedNumber, UnusedNumber, UnusedNumber, UnusedNumber, UnusedNumber, signalListenerKey.Print());
                tvsSignalSubscriber.Subscribe(signalType, new object(), profileId, screenId);
            }
        }

        /// <summary>
        /// Removes every entry for the handler and also prunes entries whose targets have been
        /// collected. Nothing happens if the key or the handler is absent.
        /// </summary>
        private void UnsubscribeSignal(Types.SignalType signalType, Types.Profile profileId, UInt16 screenId, ITvsSignalListener handler, bool noDelay = false)
        {
            lock (noDelay ? tvsSignalNotifierWithoutDelay : tvsSignalNotifier)
            {
                var signalListenerKey = MakeSignalListenerKey(signalType, profileId, screenId);

                // Both conditions must hold; when the key is absent, the short-circuit keeps the
                // indexer from throwing KeyNotFoundException.
                if ((noDelay ? tvsSignalNotifierWithoutDelay : tvsSignalNotifier).ContainsKey(signalListenerKey) && (noDelay ? tvsSignalNotifierWithoutDelay : tvsSignalNotifier)[signalListenerKey].Find(item => item.Get<ITvsSignalListener>() == handler) != null)
                {
                    (noDelay ? tvsSignalNotifierWithoutDelay : tvsSignalNotifier)[signalListenerKey].RemoveAll(item => item.Get<ITvsSignalListener>() == handler);
                    (noDelay ? tvsSignalNotifierWithoutDelay : tvsSignalNotifier)[signalListenerKey].RemoveAll(item => item.Get<ITvsSignalListener>() == null);

                    FSLogger.DebugC("[%s1] %s2: %d1, Handler: %s3", (noDelay ? tvsSignalNotifierWithoutDelay : tvsSignalNotifier)[signalListenerKey].Count, UnusedNumber, UnusedNumber, UnusedNumber, UnusedNumber, signalListenerKey.Print(), noDelay ? "No Delay Total" : "Total", handler?.ToString());

                    // An emptied key is dropped, so a later SubscribeSignal for it counts as new
                    // and calls the service Subscribe again.
                    if ((noDelay ? tvsSignalNotifierWithoutDelay : tvsSignalNotifier)[signalListenerKey].Count == 0)
                    {
                        (noDelay ? tvsSignalNotifierWithoutDelay : tvsSignalNotifier).Remove(signalListenerKey);
                    }
                }
            }
        }

        /// <summary>
        /// Any exception from logging, caching or listener calls is caught and logged here, so it
        /// never propagates back into the TV service.
        /// </summary>
        private int OnTvsSignalCallback(Types.SignalType type, Types.Profile profile, UInt16 screenid, Types.SignalData signaldata, object userdata) // Do not use blocking function
        {
            // TVS Signal Receive Log
            try
            {
                FSLogger.ErrorC("[TVS Signal Received] %s1, %s2, %d1", (long)screenid, UnusedNumber, UnusedNumber, UnusedNumber, UnusedNumber, FSLogger.GetEnumName(type), FSLogger.GetEnumName(profile));

                // Cache TvMode Value
                if (type == Types.SignalType.TVService || type == Types.SignalType.C2CloseGingaOut)
                {
                    // TVService and C2CloseGingaOut signals also update TvModeCache before any
                    // listener is called.
                    TvModeCache.GetInstance().OnTvsSignalReceived(type);
                }
            
                // Notify Without Delay
                List<ITvsSignalListener> notifiedList;
                // Order matters: notifiedList from the no-delay pass lets Notify skip listeners
                // that have already been called.
                NotifyWithoutDelay(type, profile, screenid, signaldata, out notifiedList);

                // Notify
                Notify(type, profile, screenid, signaldata, notifiedList);
            }
            catch (Exception ex)
            {
                FSLogger.Error(ex);    
            }
            // Returns 0 both after normal dispatch and after a caught exception.
            return 0;
        }

        /// <summary>
        /// Copies live listeners under the lock and calls them after it is released, so a listener
        /// may subscribe or unsubscribe without deadlocking on this map.
        /// </summary>
        private void NotifyWithoutDelay(Types.SignalType type, Types.Profile profile, ushort screenid, Types.SignalData signaldata, out List<ITvsSignalListener> notifiedList)
        {
            notifiedList = new List<ITvsSignalListener>();

            var signalListenerKey = MakeSignalListenerKey(type, profile, screenid);

            lock (tvsSignalNotifierWithoutDelay)
            {
                // No entry for the exact triple leaves notifiedList empty, so Notify filters
                // nothing.
                if (!tvsSignalNotifierWithoutDelay.TryGetValue(signalListenerKey, out List<WeakReference<ITvsSignalListener>> notifyList))
                    return;

                foreach (var notifyItem in notifyList)
                {
                    // Collected targets are skipped here but stay in the map until an
                    // UnsubscribeSignal on the same key prunes them.
                    if (notifyItem.TryGetTarget(out ITvsSignalListener listener) && listener != null)
                    {
                        notifiedList.Add(listener);
                    }
                }
            }

            // Each call runs synchronously on the callback thread inside a CheckDeadlock scope
            // tagged with the signal type and listener.
            foreach (var listener in notifiedList)
            {
                using (new CheckDeadlock($"OnTvsSignalReceived {type} [{listener}]"))
                {
                    // Event listeners get the full signal context; others receive only the signal
                    // type.
                    if (listener is ITvsSignalEventListener)
                    {
                        (listener as ITvsSignalEventListener)?.OnTvsSignalReceivedWithSignalData(type, profile, screenid, signaldata);
                    }
                    else
                    {
                        listener.OnTvsSignalReceived(type);
                    }
                }
            }
        }

        /// <summary>
        /// Example: A is in the no-delay map and both A and B are in this map; A was already called
        /// directly, so only B is passed to FSEventManager.Send.
        /// </summary>
        private void Notify(Types.SignalType type, Types.Profile profile, ushort screenid, Types.SignalData signaldata, List<ITvsSignalListener> notifiedList)
        {
            var copyedCallbackList = new List<ITvsSignalListener>();

            var signalListenerKey = MakeSignalListenerKey(type, profile, screenid);

            lock (tvsSignalNotifier)
            {
                if (tvsSignalNotifier.TryGetValue(signalListenerKey, out List<WeakReference<ITvsSignalListener>> notifyList))
                {
                    foreach (var notifyItem in notifyList)
                    {
                        notifyItem.TryGetTarget(out ITvsSignalListener listener);

                        // Skips collected targets, repeats within this list, and listeners already
                        // called in the no-delay pass, so each live listener gets one call per
                        // signal.
                        if (listener != null && !copyedCallbackList.Contains(listener) && !notifiedList.Contains(listener))
                        {
                            FSLogger.DebugC(" Add [%s1]:: %s2", UnusedNumber, UnusedNumber, UnusedNumber, UnusedNumber, UnusedNumber, FSLogger.GetEnumName(type), listener?.ToString());
                            copyedCallbackList.Add(listener);
                        }
                    }
                }
            }

            foreach (ITvsSignalListener listener in copyedCallbackList)
            {
                // Each call is wrapped in a delegate for FSEventManager.Send rather than being
                // invoked here; the foreach variable gives every delegate its own listener.
                FSEventManager.Send<FSEventManager.Object>(o =>
                {
                    if (listener is ITvsSignalEventListener)
                    {
                        (listener as ITvsSignalEventListener)?.OnTvsSignalReceivedWithSignalData(type, profile, screenid, signaldata);
                    }
                    else
                    {
                        listener.OnTvsSignalReceived(type);
                    }
                }, null);
            }
        }
    }
}
