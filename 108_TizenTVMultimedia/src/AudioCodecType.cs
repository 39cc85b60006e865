namespace Tizen.TV.Multimedia
{
    /// <summary>
    /// The decoder type of audio codec.
    /// </summary>
    public enum AudioCodecType
    {
        /// <summary>
        /// Hardware decoder.
        /// </summary>
        Hw,

        /// <summary>
        /// Software decoder.
        /// </summary>
        Sw
    }
}
