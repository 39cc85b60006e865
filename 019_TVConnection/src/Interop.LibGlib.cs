/*
 * Queues a managed callback on GLib's main loop through g_idle_add, with an opaque data pointer
 * passed along.
 */
using System;
using System.Runtime.InteropServices;

#pragma warning disable 1591

internal static partial class Interop
{
    internal static partial class Glib
    {
        [DllImport(Libraries.Glib, EntryPoint = "g_idle_add", CallingConvention = CallingConvention.Cdecl)]
        internal static extern uint IdleAdd(GSourceFunc d, IntPtr data);

        /// <summary>
        /// GLib removes the idle source once this returns false, so keep the delegate referenced
        /// until then.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal delegate bool GSourceFunc(IntPtr userData);
    }
}
