/*
 * Binds checks for D-Bus readiness by bus type.
 */
using System.Runtime.InteropServices;

internal static partial class Interop
{
    internal static partial class SysEvent
    {
        /// <summary>
        /// timeout bounds the wait, and the int result is the native status.
        /// </summary>
        [DllImport(Libraries.SysEvent, CallingConvention = CallingConvention.Cdecl, EntryPoint = "sys_event_wait_for_dbus_ready")]
        internal static extern int WaitForDbusReady(int busType, uint timeout);

        [DllImport(Libraries.SysEvent, CallingConvention = CallingConvention.Cdecl, EntryPoint = "sys_event_is_dbus_ready")]
        internal static extern int IsDbusReady(int busType);
    }
}
