namespace Tizen.TV.Multimedia
{
    /// <summary>
    /// Enumeration for the color format of the input buffer.
    /// </summary>
    public enum EncoderFormat
    {
        /// <summary>
        /// Format NV12
        /// eg. Y0 Y1 Y2 Y3 UV0 UV1
        /// </summary>
        NV12 = 0,
    }
}
