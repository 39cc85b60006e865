// Stand-in for the Tizen platform's native bundle handle wrapper (Tizen.Applications.SafeBundleHandle).
using System;
using System.Runtime.InteropServices;

namespace Tizen.Applications
{
    public sealed class SafeBundleHandle : SafeHandle
    {
        public SafeBundleHandle() : base(IntPtr.Zero, true)
        {
        }

        public SafeBundleHandle(IntPtr existingHandle, bool ownsHandle) : base(IntPtr.Zero, ownsHandle)
        {
            SetHandle(existingHandle);
        }

        // The bundle this handle was taken from (Bundle.SafeBundleHandle), for Bundle(handle) to copy.
        internal Bundle Owner;

        public override bool IsInvalid => handle == IntPtr.Zero;

        protected override bool ReleaseHandle()
        {
            SetHandle(IntPtr.Zero);
            return true;
        }
    }
}
