namespace Tizen.TV.Multimedia
{
    /// <summary>
    /// The State of player.
    /// </summary>
    public enum ESPlayerState
    {
        /// <summary>
        /// None state.
        /// </summary>
        None,

        /// <summary>
        /// Idle status due to player instance is created.
        /// </summary>
        Idle,

        /// <summary>
        /// Player source is prepared complete. [ready to playback]
        /// </summary>
        Ready,

        /// <summary>
        /// It indicates the player is playing a media.
        /// </summary>
        Playing,

        /// <summary>
        /// Player is played with pausing.
        /// </summary>
        Paused
    }
}
