namespace Tizen.TV.Multimedia
{
    /// <summary>
    /// Indicate the status of current buffering.
    /// </summary>
    public enum BufferStatus
    {
        /// <summary>
        /// buffer underrun status.
        /// </summary>
        Underrun,

        /// <summary>
        /// buffer overrun status.
        /// </summary>
        Overrun
    }
}
