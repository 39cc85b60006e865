/*
 * Binds the C library's free so that native buffers can be released from managed code.
 */
using System;
using System.Runtime.InteropServices;

internal static partial class Interop
{
    internal static partial class Libc
    {
        [DllImport(Libraries.Libc, CallingConvention = CallingConvention.Cdecl, EntryPoint = "free")]
        internal static extern int Free(IntPtr ptr);
    }
}
