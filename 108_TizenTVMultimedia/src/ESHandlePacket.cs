namespace Tizen.TV.Multimedia
{
    /// <summary>
    /// Holds an individual packet information. It can be fed into the <see cref="ESPlayer.FeedHandlePacket"/> function
    /// </summary>
    public struct ESHandlePacket
    {
        /// <summary>
        /// Data stream type of Handle Packet Info.
        /// </summary>
        public StreamType type;

        /// <summary>
        /// Handle slot of a packet buffer named TIL.
        /// </summary>
        public uint handle;

        /// <summary>
        /// Size of a packet buffer.
        /// </summary>
        public uint handleSize ;

        /// <summary>
        /// The presentation timestamp of buffer.
        /// </summary>
        public ulong pts;

        /// <summary>
        /// The duration of buffer.
        /// </summary>
        public ulong duration;

        /// <summary>
        /// Color information for video stream.
        /// </summary>
        public ESMatroskaColor? matroskaColorInfo;
    }
}
