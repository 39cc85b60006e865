using System;

namespace Tizen.TV.Multimedia
{
    /// <summary>
    /// Provides the <see cref="ESPlayer.ResourceConflict"/> event data.
    /// </summary>
    public class ResourceConflictEventArgs : EventArgs
    {
        internal ResourceConflictEventArgs()
        {
        }
    }
}
