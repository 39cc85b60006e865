namespace Tizen.TV.Multimedia
{
    /// <summary>
    /// Enumeration for buffer video parameter.
    /// </summary>
    public enum EncoderVideoParam
    {
        /// <summary>
        /// Width
        /// </summary>
        VideoParamWidth,
        /// <summary>
        /// Height
        /// </summary>
        VideoParamHeight,
        /// <summary>
        /// Framerate
        /// </summary>
        VideoParamFramerate,
        /// <summary>
        /// Target Bitrate
        /// </summary>
        VideoParamBitrate
    }
}
