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
    }
}
