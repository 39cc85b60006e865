/*
 * Keeps a per-source context-aware channel cache and a per-source list of weakly held listeners
 * for one singleton, and refreshes them when the platform's ChannelChanged event reports a list
 * change or removal, or when the ContextAwareAppFrameworkInfluence TV service signal arrives. A
 * refresh runs on a background task: under AutoLock every existing cache is synced, and the
 * sources whose Sync returns true are collected. Their listeners are then notified outside the
 * lock. Caches are created lazily by GetContextAwareChannelList, so a source is refreshed only
 * after that method has been called for it. The two small classes at the end are plain data
 * holders.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Tizen.TV.ContextAware;

using Tizen.TV.Service.CoBA.Core.Manager;
using Tizen.TV.Service.CoBA.Common;

using Tizen.TV.Broadcast.TVService.Types;
using System.Threading.Tasks;

namespace Tizen.Tv.App.CoBA.Components.LiveTV {
    public sealed class ContextAwareChManager : Singleton<ContextAwareChManager>,
                                                 ITvsSignalListener {

        // Constants
        private static readonly object AutoLock = new object();

        // Members
        Dictionary<SourceType, List<global::System.WeakReference<IContextAwareEventListener>>> listContextAwareEventNotify = new Dictionary<SourceType, List<global::System.WeakReference<IContextAwareEventListener>>>();
        /// <summary>
        /// Holds at most one cache per source; entries are added on demand and never removed, and
        /// UpdateContextAwareCaches syncs only the entries present here.
        /// </summary>
        Dictionary<SourceType, ContextAwareChCache> Caches = new Dictionary<SourceType, ContextAwareChCache>();

        // Constructors
        private ContextAwareChManager() {
            // Both subscriptions pass this manager as the receiver; the finalizer undoes them in
            // reverse order.
            ContextAwareManager.ChannelChanged += OnContextAwareChanged;

            TVSSignalSubscriber.GetInstance().Subscribe(SignalType.ContextAwareAppFrameworkInfluence,
                                                   this);
        }

        ~ContextAwareChManager() {
            TVSSignalSubscriber.GetInstance().Unsubscribe(SignalType.ContextAwareAppFrameworkInfluence,
                                                       this);

            ContextAwareManager.ChannelChanged -= OnContextAwareChanged;
        }

        public List<ContextAwareChannel> GetContextAwareChannelList(SourceType source) {
            List<ContextAwareChannel> casList = null;

            lock (AutoLock) {
                if (!Caches.ContainsKey(source)) {
                    // The cache is given OnContextAwareCacheUpdated so it can raise a ListChanged
                    // notification for its own source.
                    Caches.Add(source, new ContextAwareChCache(source, OnContextAwareCacheUpdated));
                }

                casList = Caches[source].GetChannelList();
            }

            return casList;
        }

        public void RequestToRemoveChannel(ContextAwareSrcExtType extSrcType, int major, int minor, string serviceID, SourceType sourceType) {
            lock(AutoLock) {
                try {
                    FSLogger.DebugC("RemoveChannelFromListWithServiceID(%d1, %d2, %s1, %s2)", major, minor, serviceID, FSLogger.GetEnumName(extSrcType));
                    // Exceptions from the platform call are logged and swallowed, so callers get
                    // no failure signal. Caches are not touched here; they change only when a
                    // later event or signal triggers UpdateContextAwareCaches.
                    ContextAwareManager.RemoveChannelFromListWithServiceID(major, minor, serviceID, extSrcType);
                }
                catch(Exception e) {
                    FSLogger.Exception(e);
                }
            }
        }

        public void RegisterEventHandler(IContextAwareEventListener handler, SourceType source) {
            lock (AutoLock) {
                if(!listContextAwareEventNotify.ContainsKey(source)) {
                    listContextAwareEventNotify.Add(source, new List<WeakReference<IContextAwareEventListener>>());
                }

                // Listeners are held weakly, so registering does not keep them alive. The same
                // handler can be added more than once and is then notified once per entry.
                listContextAwareEventNotify[source].Add(new global::System.WeakReference<IContextAwareEventListener>(handler));
                FSLogger.DebugC("RegisterEventHandler %s1 Total : %d1", listContextAwareEventNotify.Count, handler?.ToString());
            }
        }
        public void UnregisterEventHandler(IContextAwareEventListener handler, SourceType source) {
            lock (AutoLock) {
                if (!listContextAwareEventNotify.ContainsKey(source)) {
                    return;
                }

                // Removes every entry for this handler plus any entry whose target has been
                // collected, which is the only place dead references are pruned; with a null
                // handler only dead entries go.
                listContextAwareEventNotify[source].RemoveAll((item) => {
                    IContextAwareEventListener target = null;
                    item.TryGetTarget(out target);
                    if (target == null || ReferenceEquals(target, handler)) {
                        return true;
                    }

                    return false;
                });
                FSLogger.DebugC("UnregisterEventHandler %s1 Total : %d1", listContextAwareEventNotify.Count, handler?.ToString());
            }
        }
        
        public ContextAwareSrcExtType GetSourceExtType(string sourceExt) {
            return ContextAwareChCache.GetSourceExtType(sourceExt);
        }

        // Member Methods : Privates
        private void NotifyContextAwareChanged(ContextAwareEventType eventType, List<SourceType> sourcelist) {
            foreach(SourceType source in sourcelist) {
                // Live targets are copied under the lock and called after it is released, so a
                // handler may register or unregister during the callback without altering the list
                // being iterated.
                List<IContextAwareEventListener> handlerList = new List<IContextAwareEventListener>();

                lock (AutoLock) {
                    // Sources with no registered listeners are skipped.
                    if (!listContextAwareEventNotify.ContainsKey(source)) {
                        continue;
                    }
                    foreach (WeakReference<IContextAwareEventListener> item in listContextAwareEventNotify[source]) {
                        IContextAwareEventListener target;
                        item.TryGetTarget(out target);
                        if (target != null) {
                            handlerList.Add(target);
                        }
                    }
                }

                using (new CheckTime(string.Format("Notifying Context Aware Changed Event::{0}/{1}", eventType, source))) {
                    foreach(IContextAwareEventListener handler in handlerList) {
                        handler.OnContextAwareEvent(eventType, source);
                    }
                }
            }
        }

        private void UpdateContextAwareCaches(ContextAwareEventType eventType) {
            FSLogger.InfoC("UpdateContextAwareCaches");
            try {
                // The task is not awaited: the method returns at once, and listeners run on a pool
                // thread. Example: with caches for two sources where only the first Sync returns
                // true, only that source's listeners receive eventType.
                Task updateTask = Task.Run(() => {
                    List<SourceType> updatedList = new List<SourceType>();
                    lock (AutoLock) {
                        foreach (KeyValuePair<SourceType, ContextAwareChCache> cache in Caches) {
                            bool result = cache.Value.Sync();
                            if (result) {
                                updatedList.Add(cache.Key);
                            }
                        }
                    }

                    if (updatedList.Count > 0) {
                        NotifyContextAwareChanged(eventType, updatedList);
                    }
                });
            }
            catch (Exception e) {
                FSLogger.Exception(e);
            }

        }

        private void OnContextAwareChanged(object sender, ChannelChangedEventArgs eventArg) {
            FSLogger.InfoC("------------------ OnContextAwareChanged --------------------- BEGIN");
            FSLogger.InfoC("[EventType] %s1", FSLogger.GetEnumName(eventArg.EventType));
            FSLogger.InfoC("[EventSize] %d1", eventArg.EventSize);
            FSLogger.InfoC("[EventData] %s1", eventArg.EventData);

            // Only ListChanged and ListRemoved trigger a refresh; other event types are just
            // logged.
            switch (eventArg.EventType) {
                case ContextAwareEventType.ListChanged:
                case ContextAwareEventType.ListRemoved:
                    UpdateContextAwareCaches(eventArg.EventType);
                    break;
                default:
                    break;
            }

            FSLogger.DebugC("------------------ OnContextAwareChanged --------------------- END");
        }

        public void OnTvsSignalReceived(SignalType type) {
            FSLogger.DebugC("[TVS Signal Received] %s1", FSLogger.GetEnumName(type));
            if(type == SignalType.ContextAwareAppFrameworkInfluence) {
                // The signal carries no event type of its own, so it is handled as ListChanged.
                UpdateContextAwareCaches(ContextAwareEventType.ListChanged);
            }
        }

        /// <summary>
        /// This callback is handed to each cache and notifies only that one source with
        /// ListChanged, on whatever thread the cache invokes it from.
        /// </summary>
        public void OnContextAwareCacheUpdated(SourceType source, List<ContextAwareChannel> newCache) {
            List<SourceType> sourceList = new List<SourceType>();
            sourceList.Add(source);
            NotifyContextAwareChanged(ContextAwareEventType.ListChanged, sourceList);
        }
    }

    public class SLiveChannelInfo {
        public string ChannelName = null;
        public int Major = 0;
        public int Minor = 0;
        public string ServiceID = null;
        public string IconUrl = null;

        public string ProgramSourceID = null;
    }

    public class SLiveChannelCache {
        /// <summary>
        /// The value cast from -1 keeps an unassigned cache from reading as the enum's zero member.
        /// </summary>
        public SourceType MSOSource = (SourceType)(-1);
        public Dictionary<string, SLiveChannelInfo> Entry = new Dictionary<string, SLiveChannelInfo>();
    }
}
