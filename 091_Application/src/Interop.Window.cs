/*
 * Holds the native library paths and the virtual key and screensaver bindings. A handle from
 * VirtualKey.Create is passed to Send together with a key code, such as those in KeyCode, and an
 * action value, and it is released with Destroy once it is no longer needed.
 */
using System;
using System.Runtime.InteropServices;

internal static partial class Interop
{
    internal static partial class Libraries
    {
        /// <summary>
        /// These are absolute paths ending in .so.0, so the loader opens exactly these files
        /// instead of searching by name.
        /// </summary>
        public const string VirtualKey = "/usr/lib/libvirtual-key.so.0";
        public const string Screensaver = "/usr/lib/libscreensaver.so.0";
        /// <summary>
        /// This path is shared by the binding here and by the VirtualScreenLinker bindings in the
        /// other part of this partial class.
        /// </summary>
        public const string VirtualScreenLinker = "/usr/lib/libvirtual-screen-linker.so.0";
    }

    internal static partial class VirtualKey
    {
        //virtual_key_create
        [DllImport(Libraries.VirtualKey, EntryPoint = "virtual_key_create", CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr Create(string name);

        //virtual_key_send
        [DllImport(Libraries.VirtualKey, EntryPoint = "virtual_key_send", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int Send(IntPtr handle, uint keyCode, int action);

        //virtual_key_destroy
        [DllImport(Libraries.VirtualKey, EntryPoint = "virtual_key_destroy", CallingConvention = CallingConvention.Cdecl)]
        internal static extern void Destroy(IntPtr handle);
    }

    internal static partial class Screensaver
    {
        //screensaver_reset_timeout
        [DllImport(Libraries.Screensaver, EntryPoint = "screensaver_reset_timeout", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int ResetTimeout();
    }

    internal static partial class VirtualScreenLinker
    {
        //virtual_screen_linker_enable_auto_remove_by_restack
        [DllImport(Libraries.VirtualScreenLinker, EntryPoint = "virtual_screen_linker_enable_auto_remove_by_restack", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int EnableAutoRemoveByRestack();
    }
}
