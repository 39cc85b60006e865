using System;

namespace Tizen.TV.Multimedia
{
#pragma warning disable 419
    /// <summary>
    /// Provides data for the <see cref="Player.SourceBitrateChanged"/> event.
    /// </summary>
    public class SourceBitrateChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Create instance of <see cref="SourceBitrateChangedEventArgs"/>.
        /// </summary>
        /// <param name="data">Source Bitrate containing information.</param>
        internal SourceBitrateChangedEventArgs(uint data)
        {
            // The value is stored exactly as the native layer reports it, with no unit conversion.
            Bitrate = data;
        }

        /// <summary>
        /// Gets the Source Bitrate.
        /// </summary>
        public uint Bitrate { get; private set; }

    }
}
