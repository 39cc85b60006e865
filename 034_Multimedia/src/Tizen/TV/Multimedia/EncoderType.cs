namespace Tizen.TV.Multimedia
{
    /// <summary>
    /// Enumeration for the encoder type.
    /// </summary>
    public enum EncoderType
    {
        /// <summary>
        /// encoder codec MIMETYPE_H264
        /// </summary>
        H264
    }
}
