/*
 * Keeps a cache of MSO live channels and passes Hybridcast events on to weakly held listeners. The
 * singleton subscribes to the channel-list-updated and downloaded events when it is built. A
 * channel-list update re-syncs the cache, and the cache's callback then notifies listeners; a
 * download event goes straight to listeners with its first parameter. Notification copies the live
 * listeners under a lock, then posts each callback through FSEventManager. Logos take two steps:
 * RequestMsoChannelLogo starts a download and returns an ID and possibly a path, and
 * GetMsoChannelLogo later turns that ID into a path.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Tizen.TV.Broadcast.Hybridcast;
using Tizen.TV.Broadcast.Hybridcast.Thumbnail;
using Tizen.TV.Service.CoBA.Core.Manager;
using Tizen.TV.Service.CoBA.Common;

namespace Tizen.Tv.App.CoBA.Components.LiveTV
{
    public class SLiveEventArgs : EventArgs
    {
        public HybridcastEvent EventName;
        /// <summary>
        /// -1 is the default here and in NotifySLiveUpdate, so events raised by the cache callback
        /// always carry -1.
        /// </summary>
        public int param1 = -1;
    }

    public sealed class SLiveManager : Singleton<SLiveManager>, IHybridcastEventListener
    {
        /// <summary>
        /// Weak references mean registering does not keep a listener alive. Collected entries are
        /// skipped when notifying and removed on any unregister. The list also serves as the lock
        /// object for every access.
        /// </summary>
        private List<WeakReference<ISLiveEventListener>> listSLiveEventNotify = new List<WeakReference<ISLiveEventListener>>();

        private SLiveCacheLive LiveChannelCache = null;

        /// <summary>
        /// Initializes a new instance of the <see cref="SLiveManager"/> class.
        /// </summary>
        SLiveManager()
        {
            // The cache reports its changes through OnSLiveCacheUpdated, which is the only path by
            // which a channel-list update reaches listeners.
            LiveChannelCache = new SLiveCacheLive(this.OnSLiveCacheUpdated);
            HybridcastEventSubscriber.GetInstance().Subscribe(
                HybridcastEvent.HYBRIDCAST_EVENT_CHANNEL_LIST_UPDATED, this);
            HybridcastEventSubscriber.GetInstance().Subscribe(
                HybridcastEvent.HYBRIDCAST_EVENT_DOWNLOADED, this);
            FSLogger.DebugC("SLiveManager CREATED");
        }

        /// <summary>
        /// Finalizes an instance of the <see cref="SLiveManager"/> class.
        /// </summary>
        ~SLiveManager()
        {
            HybridcastEventSubscriber.GetInstance().Unsubscribe(
                HybridcastEvent.HYBRIDCAST_EVENT_CHANNEL_LIST_UPDATED, this);
            HybridcastEventSubscriber.GetInstance().Unsubscribe(
               HybridcastEvent.HYBRIDCAST_EVENT_DOWNLOADED, this);
            FSLogger.DebugC("SLiveManager DESTORYED");
        }

        public void OnHybridcastEvent(HybridcastEventArgs args)
        {
            // Unpacks the event args into the private overload, which does the dispatch.
            OnHybridcastEvent(args.EventName, args.param1, args.param2, args.param3);
        }

        private void OnHybridcastEvent(HybridcastEvent eventName, int param1, int param2, int param3)
        {
            FSLogger.ErrorC("Event Received [EVENT] %s1, param1: %d1, param2: %d2, param3: %d3", param1, param2, param3, FSLogger.GetEnumName(eventName));
            switch (eventName)
            {
                case HybridcastEvent.HYBRIDCAST_EVENT_CHANNEL_CHANGED:
                    break;
                case HybridcastEvent.HYBRIDCAST_EVENT_CHANNEL_LIST_UPDATED:
                    // No direct notification here; listeners hear about the update only after the
                    // cache calls back.
                    LiveChannelCache.SyncCache();
                    break;
                case HybridcastEvent.HYBRIDCAST_EVENT_DOWNLOADED:
                    // Only param1 is forwarded, as SLiveEventArgs.param1; param2 and param3 are
                    // dropped.
                    NotifySLiveUpdate(eventName, param1);
                    break;
                default:
                    break;
            }
        }

        private void OnSLiveCacheUpdated(HybridcastEvent ev)
        {
            NotifySLiveUpdate(ev);
        }

        public void RegisterEventHandler(ISLiveEventListener handler)
        {
            lock (listSLiveEventNotify)
            {
                // Duplicates are not checked, so registering the same handler twice makes it
                // receive each event twice.
                listSLiveEventNotify.Add(new WeakReference<ISLiveEventListener>(handler));
                FSLogger.DebugC("RegisterEventHandler %s1 Total : %d1"
                , listSLiveEventNotify.Count
                , (handler != null) ? handler.ToString() : null);
            }
        }

        public void UnregisterEventHandler(ISLiveEventListener handler)
        {
            lock (listSLiveEventNotify)
            {
                // Removes every entry for this handler, including duplicates, and also every entry
                // whose target has been collected, so any call also prunes dead entries. A null
                // handler removes only the dead ones.
                listSLiveEventNotify.RemoveAll(item =>
                {
                    ISLiveEventListener inst;
                    item.TryGetTarget(out inst);
                    if (inst == null || inst == handler)
                    {
                        return true;
                    }
                    return false;
                });

                FSLogger.DebugC("UnregisterEventHandler %s1 Total : %d1"
                , listSLiveEventNotify.Count
                , handler?.ToString());
            }
        }

        private void NotifySLiveUpdate(HybridcastEvent eventName, int param1 = -1)
        {
            FSLogger.DebugC("Notifying SLive Event: %s1", FSLogger.GetEnumName(eventName));
            SLiveEventArgs args = new SLiveEventArgs();
            args.EventName = eventName;
            args.param1 = param1;

            // Listeners are copied into a strong list under the lock so the lock is not held while
            // callbacks are dispatched, and listeners are kept alive until dispatch.
            List<ISLiveEventListener> handlers = new List<ISLiveEventListener>();
            lock (listSLiveEventNotify)
            {
                foreach (WeakReference<ISLiveEventListener> cb in listSLiveEventNotify)
                {
                    ISLiveEventListener inst;
                    cb.TryGetTarget(out inst);
                    if (inst != null)
                    {
                        handlers.Add(inst);
                    }
                }
            }

            using (CheckTime checkTime = new CheckTime("Notifying SLive Event"))
            {
                foreach (ISLiveEventListener listener in handlers)
                {
                    // Each listener gets its own Send, and all of them share the same args
                    // instance.
                    FSEventManager.Send<FSEventManager.Object>(o =>
                    {
                        listener.OnSLiveEvent(args);
                    });
                }
            }
        }

        public List<string> GetMsoChannelList(SourceType source)
        {
            return LiveChannelCache.GetChannelList(source);
        }

        public SLiveChannelInfo GetMsoChannelInfo(SourceType source, string chKey)
        {
            return LiveChannelCache.Get(source, chKey);
        }

        /// <summary>
        /// The outputs stay null and -1 if the channel is not cached, the Thumbnail API is
        /// unavailable, the icon URL is null, or an exception is thrown. The returned status is
        /// only logged, so callers must judge by the outputs alone and can pass logoDownloadID to
        /// GetMsoChannelLogo later.
        /// </summary>
        public void RequestMsoChannelLogo(SourceType source, string chKey, out string logoPath, out int logoDownloadID)
        {
            logoPath = null;
            logoDownloadID = -1;
            SLiveChannelInfo info = GetMsoChannelInfo(source, chKey);
            if (info != null)
            {
                try
                {
                    IThumbnail api = null;
                    using (new CheckDeadlock("HybridcastAPIFactory.GetThumbnailAPI"))
                    {
                        api = HybridcastAPIFactory.GetThumbnailAPI();
                    }
                    if (api != null && info.IconUrl != null)
                    {
                        using (new CheckDeadlock("RequestDownloadItem [" + info.IconUrl + "]"))
                        {
                            DownloadStatus status = api.RequestDownloadItem(info.IconUrl, DownloadLocation.MULTI_LOGO, out logoDownloadID, out logoPath);
                            FSLogger.InfoC("RequestDownloadItem [%s1] %s2, %d1, %s3", logoDownloadID, chKey, FSLogger.GetEnumName(status), logoPath);
                        }

                        // An empty path is turned into null so callers need only one check.
                        if (string.IsNullOrEmpty(logoPath))
                        {
                            logoPath = null;
                        }
                    }
                }
                catch (global::System.Exception e)
                {
                    FSLogger.ErrorC("Can't retrieve logo path %s1: %s2", chKey, e.Message);
                }
            }
            return;
        }

        /// <summary>
        /// Resolves an ID from RequestMsoChannelLogo to a local path. logoPath stays null on a
        /// missing API, an exception, or an empty result.
        /// </summary>
        public void GetMsoChannelLogo(int downloadID, out string logoPath)
        {
            logoPath = null;
            try
            {
                IThumbnail api = null;
                using (new CheckDeadlock("HybridcastAPIFactory.GetThumbnailAPI"))
                {
                    api = HybridcastAPIFactory.GetThumbnailAPI();
                    if (api == null)
                    {
                        // Returning from inside the using block still disposes the CheckDeadlock.
                        FSLogger.ErrorC("Failed to get Thumbnail API.");
                        logoPath = null;
                        return;
                    }
                }

                using (new CheckDeadlock(string.Format("GetDownloadedItem[{0}]", downloadID)))
                {
                    DownloadStatus status = api.GetDownloadedItem(downloadID, out logoPath);
                    FSLogger.InfoC("GetDownloadedItem [%d1] %s1, %s2", downloadID, FSLogger.GetEnumName(status), logoPath);
                }

                // As in RequestMsoChannelLogo, an empty path becomes null; the download status is
                // not checked.
                if (string.IsNullOrEmpty(logoPath))
                {
                    logoPath = null;
                }
            }
            catch (global::System.Exception e)
            {
                FSLogger.ErrorC("Can't retrieve logo path %d1: %s1", downloadID, e.Message);
            }
        }
    }
}
