using System.Collections.Concurrent;
using static Tizen.TV.Broadcast.Hybridcast.TVPlus.FCTVPlus;
using Tizen.TV.Broadcast.Hybridcast.Utility;

namespace Tizen.TV.Broadcast.Hybridcast
{
    /// <summary>
    /// The meaning of the three integer parameters depends on the event type.
    /// </summary>
    public delegate void EventHandleFunc(HybridcastEvent eventName, int param1, int param2, int param3);

    public enum HybridcastEvent
    {
        /// <summary>
        /// Values are sent by the service as-is, so they must not be renumbered.
        /// </summary>
        LiveUpdateComplete = 90001,
        TvPlusServiceUpdateComplete = 90014,
        TvPlusProgramUpdateComplete = 90015,
        TvPlusUpdateComplete = 90018,
        ThumbnailDownloadComplete = 90024,
        TvPlusRatingIsChanged = 90036,
        // The names the Live TV component (008) uses for the live channel list update and a download done.
        HYBRIDCAST_EVENT_CHANNEL_LIST_UPDATED = LiveUpdateComplete,
        HYBRIDCAST_EVENT_DOWNLOADED = ThumbnailDownloadComplete,
        // Events 008 names that the service sends no number for here: a channel change, and the one 008 raises
        // itself when its channel cache is updated.
        HYBRIDCAST_EVENT_CHANNEL_CHANGED = -2,
        CHANNEL_CACHE_UPDATED = -1,
    }

    /// <summary>
    /// Process-wide subscriber that forwards event registration to the native library. Constructing
    /// it runs the privilege check, which throws when the check fails.
    /// </summary>
    internal class EventSubscriber : IEventSubscriber
    {
        private static EventSubscriber _instance;
        /// <summary>
        /// A static field keeps the delegate reachable while native code holds its function
        /// pointer; dropping it could let the collector free a callback still in use.
        /// </summary>
        private static EventHandleFunc myCallback;
        public EventSubscriber()
        {
            Privileage.PrivileageUtil.IsAllowed();
        }
        public static EventSubscriber Instance()
        {
            // Lazy creation without a lock; two threads calling at once can each build an instance
            // and run the privilege check twice.
            if (_instance == null)
            {
                _instance = new EventSubscriber();
            }

            return _instance;
        }

        public void SetEventHandler(EventHandleFunc handler)
        {
            myCallback = handler;
            // Passing null registers a zero pointer with the native library.
            Interop.FIIPCConnection_Bridge.RegisterSliveCallBack(handler);
        }

        public void SubscribeEvent(HybridcastEvent eventType)
        {
            // The native status code is discarded, so a failed subscription is not reported to the
            // caller.
            Interop.FIIPCConnection_Bridge.SubscribeSliveEvent((int)eventType);
        }

        public void UnsubscribeEvent(HybridcastEvent eventType)
        {
            Interop.FIIPCConnection_Bridge.UnSubsribeSliveEvent((int)eventType);
        }
    }
}    // namespace Tizen.TV.Broadcast.Hybridcast
