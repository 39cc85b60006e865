using System;

namespace Tizen.TV.Multimedia
{
    /// <summary>
    /// Provides the <see cref="ESPlayer.EOS"/> event data.
    /// </summary>
    public class EOSEventArgs : EventArgs
    {
        /// <summary>
        /// Carries no data; raising the event is the whole message.
        /// </summary>
        internal EOSEventArgs()
        {
        }
    }
}
