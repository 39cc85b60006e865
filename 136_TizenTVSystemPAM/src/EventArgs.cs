/*
 * Event payloads: one carries a PAMResource, the other records whether a show ended by force.
 */
using System;

namespace Tizen.TV.System.PAM
{
    public class ResourceEventArgs : EventArgs
    {
        public PAMResource PAMResource { get; set; }
    }

    public class ShowEventArgs : EventArgs
    {
        public ShowEventArgs(bool isForceKilled)
        {
            IsForceKilled = isForceKilled;
        }

        public bool IsForceKilled { get; set; }
    }
}
