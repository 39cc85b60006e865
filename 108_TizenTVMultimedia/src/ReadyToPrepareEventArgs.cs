using System;

namespace Tizen.TV.Multimedia
{
    /// <summary>
    /// Provides the <see cref="ESPlayer.ReadyToPrepare"/> event data.
    /// </summary>
    internal class ReadyToPrepareEventArgs : EventArgs
    {
        /// <summary>
        /// The stream type of primitive current buffering
        /// </summary>
        internal StreamType StreamType { get; private set; }

        /// <summary>
        /// Records which stream the event concerns; the value cannot change after construction.
        /// </summary>
        internal ReadyToPrepareEventArgs(StreamType type)
        {
            StreamType = type;
        }
    }
}
