// Stand-in for the Tizen platform's app_control handle wrapper (Tizen.Applications.SafeAppControlHandle).
using System;
using System.Runtime.InteropServices;

namespace Tizen.Applications
{
    public sealed class SafeAppControlHandle : SafeHandle
    {
        public SafeAppControlHandle() : base(IntPtr.Zero, true)
        {
        }

        public SafeAppControlHandle(IntPtr existingHandle, bool ownsHandle) : base(IntPtr.Zero, ownsHandle)
        {
            SetHandle(existingHandle);
        }

        public override bool IsInvalid => handle == IntPtr.Zero;

        /// <summary>
        /// Frees nothing here, unlike the platform handle, which destroys the native app_control.
        /// </summary>
        protected override bool ReleaseHandle()
        {
            SetHandle(IntPtr.Zero);
            return true;
        }
    }
}
