using System;

namespace Tizen.TV.Multimedia
{
    /// <summary>
    /// Provides the <see cref="ESPlayer.PrepareDone"/> event data.
    /// </summary>
    internal class PrepareDoneEventArgs : EventArgs
    {
        /// <summary>
        /// Carries no data; raising the event is the whole message.
        /// </summary>
        internal PrepareDoneEventArgs()
        {
        }
    }
}
