// Stand-in for the platform's Wi-Fi API (Tizen.Network.WiFi.SafeWiFiManagerHandle): the handle of the
// process's Wi-Fi manager, passed to the native Wi-Fi calls.
using System;
using System.Runtime.InteropServices;

namespace Tizen.Network.WiFi
{
    public sealed class SafeWiFiManagerHandle : SafeHandle
    {
        internal SafeWiFiManagerHandle() : base(IntPtr.Zero, true)
        {
            SetHandle(Marshal.AllocHGlobal(IntPtr.Size));
        }

        public override bool IsInvalid => handle == IntPtr.Zero;

        protected override bool ReleaseHandle()
        {
            Marshal.FreeHGlobal(handle);
            SetHandle(IntPtr.Zero);
            return true;
        }
    }
}
