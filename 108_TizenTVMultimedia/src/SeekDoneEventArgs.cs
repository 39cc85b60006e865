using System;

namespace Tizen.TV.Multimedia
{
    /// <summary>
    /// Provides the <see cref="ESPlayer.SeekDone"/> event data.
    /// </summary>
    internal class SeekDoneEventArgs : EventArgs
    {
        internal SeekDoneEventArgs()
        {
        }
    }
}
