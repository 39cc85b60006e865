namespace Tizen.TV.Multimedia
{
    /// <summary>
    /// it's no buffering mode structure enum.
    /// </summary>
    public enum LowLatencyMode
    {
        /// <summary>
        /// Audio low latency flag.
        /// It can be combined with other LowLatencyMode flag.
        /// note) About AFE, this low latency flag is used
        /// </summary>
        LowLatencyModeAudio = (1 << 0),

        /// <summary>
        /// Video low latency flag.
        /// It can be combined with other LowLatencyMode flag.
        /// </summary>
        LowLatencyModeVideo = (1 << 4),

        /// <summary>
        /// flag for ESMBackend.
        /// Disables the ESMBackend's internal avsync operation.
        /// It can be combined with other LowLatencyMode flag.
        /// </summary>
        LowLatencyModeDisableSync = (1 << 8),

        /// <summary>
        /// flag for ESMBackend.
        /// Disables the ESMBackend's internal preroll operation.
        /// It can be combined with other LowLatencyMode flag.
        /// </summary>
        LowLatencyModeDisablePreroll = (1 << 9),

        /// <summary>
        /// Disables HDR switching.
        /// It can be combined with other LowLatencyMode flag.
        /// note) For ext-ICAM buffering delay
        /// </summary>
        LowLatencyModeDisableVideoQuality = (1 << 12),
    }
}
