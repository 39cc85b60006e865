namespace Tizen.TV.Multimedia
{
    /// <summary>
    /// Enumeration containing results of packet submission.
    /// </summary>
    public enum SubmitStatus
    {
        /// <summary>
        /// Not prepared.
        /// </summary>
        NotPrepared = 0,

        /// <summary>
        /// Invalid packet.
        /// </summary>
        InvalidPacket,

        /// <summary>
        /// Out of memory.
        /// </summary>
        OutOfMemory,

        /// <summary>
        /// Buffer is full.
        /// </summary>
        Full,

        /// <summary>
        /// Submitted successfully.
        /// </summary>
        Success
    }
}
