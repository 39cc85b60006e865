/*
 * Names native threads: pthread_self returns the calling thread's pthread_t as a pointer-sized
 * IntPtr, which pthread_setname_np takes with the new name.
 */
using System;
using System.Runtime.InteropServices;

internal static partial class Interop
{
    internal static partial class ThreadUtil
    {
        [DllImport("/usr/lib/libpthread.so.0", CallingConvention = CallingConvention.Cdecl, EntryPoint = "pthread_self")]
        public static extern IntPtr pthread_self();

        [DllImport("/usr/lib/libpthread.so.0", CallingConvention = CallingConvention.Cdecl, EntryPoint = "pthread_setname_np")]
        public static extern void pthread_setname_np(IntPtr threadHandle, string name);
    }
}
