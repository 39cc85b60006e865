using System;

namespace Tizen.TV.Multimedia
{
    /// <summary>
    /// Provides the <see cref="ESPlayer.BufferStatusChanged"/> event data.
    /// </summary>
    public class BufferStatusEventArgs : EventArgs
    {
        /// <summary>
        /// The stream type of primitive current buffering
        /// </summary>
        public StreamType StreamType { get; private set; }

        /// <summary>
        /// The current buffer status
        /// </summary>
        public BufferStatus BufferStatus { get; private set; }

        /// <summary>
        /// Internal, so only the player creates these; both values are set once here and are
        /// read-only to subscribers.
        /// </summary>
        internal BufferStatusEventArgs(StreamType streamType, BufferStatus bufferStatus)
        {
            StreamType = streamType;
            BufferStatus = bufferStatus;
        }
    }
}
