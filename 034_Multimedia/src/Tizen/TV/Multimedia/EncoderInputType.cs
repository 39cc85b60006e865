namespace Tizen.TV.Multimedia
{
    /// <summary>
    /// Enumeration for input Buffer allocation modes.
    /// </summary>
    public enum EncoderInputType
    {
        /// <summary>
        /// Encoder handles input buffer internally
        /// </summary>
        System,
        /// <summary>
        /// Application handles input buffer internally
        /// </summary>
        User,
    }
}
