/*
 * Declares the P/Invoke bindings of the virtual screen linker library, whose path comes from
 * Interop.Libraries in the other part of this partial class. Every call uses the C calling
 * convention and returns the native int status unchanged. The two callback setters take a delegate
 * and an IntPtr data value, and each callback type also ends with an IntPtr data parameter.
 */
using System;
using System.Runtime.InteropServices;

internal static partial class Interop
{
    internal static partial class VirtualScreenLinker
    {
        /// <summary>
        /// A delegate passed to native code must stay referenced by the managed caller for as long
        /// as it is registered, or the garbage collector can reclaim it while the library still
        /// calls it.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal delegate void StateChangeCallback(string previousStateName, string currentStateName, int result, IntPtr data);

        /// <summary>
        /// Receives vsid, pid, resid and the new width and height as plain ints, followed by the
        /// data pointer.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal delegate void WindowResizeCallback(int vsid, int pid, int resid, int width, int height, IntPtr data);

        [DllImport(Libraries.VirtualScreenLinker, EntryPoint = "virtual_screen_linker_set_state_change_cb", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int SetStateChangeCallback(StateChangeCallback callback, IntPtr data);

        [DllImport(Libraries.VirtualScreenLinker, EntryPoint = "virtual_screen_linker_set_window_resize_cb", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int SetWindowResizeCallback(WindowResizeCallback callback, IntPtr data);

        [DllImport(Libraries.VirtualScreenLinker, EntryPoint = "virtual_screen_linker_unset_window_resize_cb", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int UnsetWindowResizeCallback();

        [DllImport(Libraries.VirtualScreenLinker, EntryPoint = "virtual_screen_linker_screensaver_off", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int ScreenSaverOff(int id);

        [DllImport(Libraries.VirtualScreenLinker, EntryPoint = "virtual_screen_linker_screensaver_on", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int ScreenSaverOn(int id);

        [DllImport(Libraries.VirtualScreenLinker, EntryPoint = "virtual_screen_linker_set_focus", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int SetFocus(int id);

        /// <summary>
        /// The four geometry ints follow the id in x, y, width, height order; SetMoveResizeSyncOff
        /// takes only the id.
        /// </summary>
        [DllImport(Libraries.VirtualScreenLinker, EntryPoint = "virtual_screen_linker_set_move_resize_sync_on", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int SetMoveResizeSyncOn(int id, int x, int y, int width, int height);

        [DllImport(Libraries.VirtualScreenLinker, EntryPoint = "virtual_screen_linker_set_move_resize_sync_off", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int SetMoveResizeSyncOff(int id);

        [DllImport(Libraries.VirtualScreenLinker, EntryPoint = "virtual_screen_linker_delete", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int Delete(int id);

        /// <summary>
        /// The state name is passed with the default DllImport string marshalling, as is the
        /// stateName of SetGeometry.
        /// </summary>
        [DllImport(Libraries.VirtualScreenLinker, EntryPoint = "virtual_screen_linker_request_state_change", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int RequestStateChange(string stateName);

        /// <summary>
        /// rect is a raw pointer, so the caller must supply native memory laid out as the library
        /// expects and keep it valid for the whole call.
        /// </summary>
        [DllImport(Libraries.VirtualScreenLinker, EntryPoint = "virtual_screen_linker_set_geometry", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int SetGeometry(string stateName, int id, IntPtr rect);

        [DllImport(Libraries.VirtualScreenLinker, EntryPoint = "virtual_screen_linker_set_dim_alpha", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int SetDimAlpha(int id, int depth);

        /// <summary>
        /// EnableDim gives the alpha together with the area, while SetDimAlpha sets a depth for an
        /// id on its own.
        /// </summary>
        [DllImport(Libraries.VirtualScreenLinker, EntryPoint = "virtual_screen_linker_enable_dim", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int EnableDim(int id, int x, int y, int width, int height, int alpha);

        [DllImport(Libraries.VirtualScreenLinker, EntryPoint = "virtual_screen_linker_disable_dim", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int DisableDim(int id);

        [DllImport(Libraries.VirtualScreenLinker, EntryPoint = "virtual_screen_linker_set_parent_pid", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int SetParentPid(int id, int pid);

        /// <summary>
        /// The argument order here is pid then id, the reverse of SetParentPid just above, so
        /// swapped ints still compile but reach the wrong parameters.
        /// </summary>
        [DllImport(Libraries.VirtualScreenLinker, EntryPoint = "virtual_screen_linker_assign_pid", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int AssignPid(int pid, int id);
    }
}
