/*
 * Declares Cdecl P/Invoke entry points into the native libtvs-ht.so library. File and function
 * names are passed as raw pointers, so callers must marshal them to native memory themselves.
 */
using System;
using System.Runtime.InteropServices;

namespace Tizen.TV.System.HT
{
    internal static class HistoryTrace_Bridge
    {
        /// <summary>
        /// With no MarshalAs attribute, bool newId is marshalled as a 4-byte Win32 BOOL.
        /// </summary>
        [DllImport("/usr/lib/libtvs-ht.so", EntryPoint = "hscope_bridge", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int hscope_bridge(uint id, bool newId, IntPtr file, int line, IntPtr func, IntPtr args);

        [DllImport("/usr/lib/libtvs-ht.so", EntryPoint = "htrace_bridge_begin", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int htrace_bridge_begin(uint id, bool newId, IntPtr file, int line, IntPtr func, int outArguments, IntPtr args);

        [DllImport("/usr/lib/libtvs-ht.so", EntryPoint = "htrace_bridge_end", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int htrace_bridge_end(IntPtr args);
    }
}
