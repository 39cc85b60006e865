using System;

namespace Tizen.TV.Multimedia
{
#pragma warning disable 419
    /// <summary>
    /// The class for event arguments when the dualmono is detected during playback.
    /// </summary>
    public class DualMonoEventArgs : EventArgs
    {
        /// <summary>
        /// Built from the flag the native dual-mono callback passes in.
        /// </summary>
        internal DualMonoEventArgs(bool dualMono)
        {
            IsDualMono = dualMono;
        }

        /// <summary>
        /// Gets information whether it is dual mono or not.
        /// </summary>
        public bool IsDualMono { get; }
    }
}
