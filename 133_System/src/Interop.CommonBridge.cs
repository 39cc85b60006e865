/*
 * Binds the native bridge's free_native_data, which releases native data by pointer.
 */
using System.Runtime.InteropServices;
using System;


internal static partial class Interop
{
    internal static partial class CommonBridge
    {
        [DllImport(Libraries.CommonBridge)]
        internal static extern void free_native_data(IntPtr data);
    }
}
