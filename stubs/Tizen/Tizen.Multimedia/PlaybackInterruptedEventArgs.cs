// Stand-in for Tizen.Multimedia.PlaybackInterruptedEventArgs: why a player's playback was interrupted.
using System;

namespace Tizen.Multimedia
{
    public class PlaybackInterruptedEventArgs : EventArgs
    {
        public PlaybackInterruptedEventArgs(PlaybackInterruptionReason reason)
        {
            Reason = reason;
        }

        public PlaybackInterruptionReason Reason { get; }
    }
}
