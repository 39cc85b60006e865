// Stand-in for Tizen.Multimedia.PlayerErrorOccurredEventArgs: the error a player reports.
using System;

namespace Tizen.Multimedia
{
    public class PlayerErrorOccurredEventArgs : EventArgs
    {
        public PlayerErrorOccurredEventArgs(PlayerError error)
        {
            Error = error;
        }

        public PlayerError Error { get; }
    }
}
