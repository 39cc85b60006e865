namespace Tizen.TV.Multimedia
{
    /// <summary>
    /// Enumeration of media format.
    /// </summary>
    public enum DRMESMediaFormat
    {
        /// <summary>
        /// When absence of media_type
        /// </summary>
        None,

        /// <summary>
        /// ISO BMFF(MP4).
        /// </summary>
        Fmp4,

        /// <summary>
        /// MPEG-TS.
        /// </summary>
        Ts,

        /// <summary>
        /// ASF. 
        /// </summary>
        Asf,

        /// <summary>
        /// Fmp4 Audio in Dash(Non-Multiplexed)
        /// </summary>
        Fmp4Audio,

        /// <summary>
        /// Fmp4 Video in Dash(Non-Multiplexed)
        /// </summary>
        Fmp4Video,

        /// <summary>
        /// Non-Multiplexed Clean Audio(not encrypted).
        /// </summary>
        CleanAudio,

        /// <summary>
        /// Packetized Elementary Stream
        /// </summary>
        Pes
    }
}
