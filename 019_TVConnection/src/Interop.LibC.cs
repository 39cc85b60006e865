/*
 * Binds the C runtime's free so that native memory allocated by unmanaged code can be released
 * from managed code.
 */
using System;
using System.Runtime.InteropServices;

#pragma warning disable 1591

internal static partial class Interop
{
    internal static partial class Libc
    {
        [DllImport(Libraries.Libc, EntryPoint = "free", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int Free(IntPtr ptr);
    }
}
