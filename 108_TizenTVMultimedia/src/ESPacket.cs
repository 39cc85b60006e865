namespace Tizen.TV.Multimedia
{
    /// <summary>
    /// Holds an individual packet information. It can be fed into the <see cref="ESPlayer.FeedPacket"/> function
    /// </summary>
    public struct ESPacket
    {
        /// <summary>
        /// Data stream type of packet info
        /// </summary>
        public StreamType type;

        /// <summary>
        /// Allocated pointer to buffer with the packet data
        /// </summary>
        public byte[] buffer;

        /// <summary>
        /// Size of buffer
        /// </summary>
        public int buffer_size;

        /// <summary>
        /// PTS value in miliseconds. -1 indicates the invalid value.
        /// </summary>
        public ulong pts;

        /// <summary>
        /// Duration time in milliseconds of the packet buffer. -1 indicates the invalid value.
        /// </summary>
        public ulong duration;

        /// <summary>
        /// Color information for video stream.
        /// </summary>
        public ESMatroskaColor? matroskaColorInfo;

        /// <summary>
        /// User defined data corresponding to HDR10+ color metadata.
        /// </summary>
        public byte[] hdr10pMetadata;
    }
}
