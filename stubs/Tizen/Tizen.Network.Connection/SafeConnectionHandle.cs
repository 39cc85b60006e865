// Stand-in for the platform's connection API (Tizen.Network.Connection.SafeConnectionHandle): the
// handle of the process's connection to the network manager, passed to the native network calls.
using System;
using System.Runtime.InteropServices;

namespace Tizen.Network.Connection
{
    public sealed class SafeConnectionHandle : SafeHandle
    {
        internal SafeConnectionHandle() : base(IntPtr.Zero, true)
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
