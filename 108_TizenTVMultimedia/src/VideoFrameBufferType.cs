namespace Tizen.TV.Multimedia
{
    /// <summary>
    /// Enumeration containing video frame buffer types.
    /// </summary>
    public enum VideoFrameBufferType
    {
        /// <summary>
        /// It's just only created.
        /// </summary>
        None = 0,

        /// <summary>
        /// Copy the original frame buffer to new frame buffer.
        /// </summary>
        Copy,

        /// <summary>
        /// Reuse the original frame buffer.
        /// </summary>
        Reference,

        /// <summary>
        /// scaled frame buffer.
        /// </summary>
        Scale,

        /// <summary>
        /// manual copied frame buffer. to create Sink.
        /// </summary>
        ManualCopy
    }
}
