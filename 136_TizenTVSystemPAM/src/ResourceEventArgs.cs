/*
 * Carries the resource that an availability event refers to.
 */
using System;

namespace Tizen.TV.System.PAM
{
    internal class ResourceEventArgs : EventArgs
    {
        public PAMResource PAMResource;
    }
}
