using System;

namespace Tizen.TV.Multimedia
{
    /// <summary>
    /// Provides the <see cref="ESPlayer.ReadyToSeek"/> event data.
    /// </summary>
    internal class ReadyToSeekEventArgs : EventArgs
    {
        /// <summary>
        /// The stream type of primitive current buffering
        /// </summary>
        internal StreamType StreamType { get; private set; }

        /// <summary>
        /// The time offset in the original stream from which playback could be resumed
        /// </summary>
        internal TimeSpan Offset { get; private set; }

        internal ReadyToSeekEventArgs(StreamType type, ulong offset)
        {
            // A failure here is logged, not thrown, so the event can still be raised; Offset then
            // stays TimeSpan.Zero.
            try
            {
                StreamType = type;
                // offset is in milliseconds, e.g. 1500 gives 1.5 seconds; a value too large for
                // TimeSpan throws OverflowException.
                Offset = TimeSpan.FromMilliseconds(offset);
            }
            catch (Exception e)
            {
                Log.Error(Utility.LogTag, "exception : " + e.Message);
                Log.Error(Utility.LogTag, "trace : " + e.StackTrace);
            }
        }
    }
}
