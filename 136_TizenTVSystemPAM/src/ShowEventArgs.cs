/*
 * Event data holding one flag that tells whether showing was skipped.
 */
using System;

namespace Tizen.TV.System.PAM
{
    internal class ShowEventArgs : EventArgs
    {
        public bool skipped;

        public ShowEventArgs(bool skipped)
        {
            this.skipped = skipped;
        }
    }
}
