using Tizen.TV.Broadcast.Hybridcast;

namespace Tizen.Tv.App.CoBA.Components.LiveTV
{
    /// <summary>
    /// Live TV events told to the S-Live listeners beside the service's own Hybridcast events.
    /// </summary>
    public static class LiveTVGeneralEvent
    {
        /// <summary>
        /// The multi-desktop app has exited (the PIG layers reload); no number of the service's.
        /// </summary>
        public const HybridcastEvent MDesktopAppExit = (HybridcastEvent)(-3);
    }
}
