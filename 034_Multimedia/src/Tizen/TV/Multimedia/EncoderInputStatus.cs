namespace Tizen.TV.Multimedia
{
    /// <summary>
    /// Enumeration for the input buffer status.
    /// </summary>
    public enum EncoderInputStatus
    {
        /// <summary>
        /// Input buffer is empty
        /// </summary>
        Empty,
        /// <summary>
        /// Input buffer is full
        /// </summary>
        Full,
    }
}
