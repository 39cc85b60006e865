/*
 * Declares the Cdecl callback type that the native screen-manager subscriptions call with an int,
 * a string and a user pointer.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

internal static partial class Interop
{
    internal static partial class ScreenAPINative
    {
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate int screen_manager_cb(int param1, StringBuilder param2, IntPtr data);
    }
}
