namespace Tizen.TV.Broadcast.TVService.Types
{
    /// <summary>
    /// Mute Mode
    /// </summary>
    public enum MuteMode
    {
        /// <summary>
        /// Normal is 0, so a default-initialized MuteMode reads as Normal.
        /// </summary>
        Normal,
        Master,
        ChannelLock,
        PlaybackLoading
    }
}
