/*
 * Declares AUL window-event registration, whose results are typed directly as ErrorCode. It also
 * declares a package-manager-extension query for the DPC version an application references. The
 * window callback delegate passed to register must stay referenced until the parameterless
 * deregister call, because native code keeps calling it.
 */
using System;
using System.Runtime.InteropServices;

internal static partial class Interop
{
    internal static partial class AppWindowExtension
    {
        // From aul.h
        // Do not change this enum values.
        internal enum ErrorCode
        {
            /// <summary>
            /// Zero means success; any other native value outside these members still converts into
            /// an unnamed ErrorCode instead of throwing.
            /// </summary>
            None = 0,
            InvalidParameter = -22,
            OutOfMemory = -12,
            IoError = -5
        }

        /// <summary>
        /// Each event delivers its name, the app ID, a window ID and a process ID, with the strings
        /// copied from native memory.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal delegate void AulWindowEventCallback(string eventName, string appId, int windowId, int processId, IntPtr userData);

        [DllImport(Libraries.Aul, EntryPoint = "aul_window_register_event_cb", CallingConvention = CallingConvention.Cdecl)]
        internal static extern ErrorCode AulWindowRegisterEvent(AulWindowEventCallback callback, IntPtr userData);

        [DllImport(Libraries.Aul, EntryPoint = "aul_window_deregister_event_cb", CallingConvention = CallingConvention.Cdecl)]
        internal static extern ErrorCode AulWindowDeregisterEvent();
    }

    internal static partial class PkgmgrExtension
    {
        //Query the referenced version of DPC package from application
        [DllImport(Libraries.PkgmgrExtension, EntryPoint = "pkgmgr_extension_get_referenced_dpc_version", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int GetReferencedDpcVersion(string appid, string dpcid, out string version);
    }
}
