/*
 * Binds native calls that set or clear an application's virtual geometry as x, y, width and
 * height, and that register two kinds of callbacks. The result callback is registered with user
 * data and removed by a parameterless deregister. The requested callback is registered and removed
 * per int cbType, with the delegate passed both times. A clone call wraps a copy of an existing
 * app-control handle in a SafeAppControlHandle. Delegates handed to these register calls must stay
 * referenced by the caller while registered, because native code calls them later.
 */
using System;
using System.Runtime.InteropServices;
using Tizen.Applications;

internal static partial class Interop
{
    internal static partial class AppControlExtension
    {
        /// <summary>
        /// request and reply arrive as raw IntPtr values, not SafeHandles, so nothing in this
        /// binding releases them; result is the native status passed through unchanged.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal delegate void ReplyCallback(IntPtr request, IntPtr reply, int result, IntPtr userData);

        //Reply callback for set/unset
        //app_control_extension_set_virtual_geometry
        [DllImport(Libraries.AulExtension, EntryPoint = "app_control_extension_set_virtual_geometry", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int SetVirtualGeometry(string applicationId, int x, int y, int w, int h);

        //app_control_extension_unset_virtual_geometry
        [DllImport(Libraries.AulExtension, EntryPoint = "app_control_extension_unset_virtual_geometry", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int UnsetVirtualGeometry(string applicationId);

        //app_control_extension_register_virtual_geometry_result_callback
        [DllImport(Libraries.AulExtension, EntryPoint = "app_control_extension_register_virtual_geometry_result_callback", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int RegisterVirtualGeometryResultCb(ReplyCallback cb, IntPtr userData);

        //app_control_extension_deregister_virtual_geometry_result_callback
        [DllImport(Libraries.AulExtension, EntryPoint = "app_control_extension_deregister_virtual_geometry_result_callback", CallingConvention = CallingConvention.Cdecl)]
        internal static extern void DeregisterVirtualGeometryResultCb();

        //VirtualGeometry reqeusted callback
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal delegate void VirtualGeometryRequestedCallback(int cbType, string controllerApplicationId, int x, int y, int w, int h, IntPtr userData);

        //app_control_extension_register_virtual_geometry_requested_callback
        [DllImport(Libraries.AulExtension, EntryPoint = "app_control_extension_register_virtual_geometry_requested_callback", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int RegisterVirtualGeometryRequestedCb(int cbType, VirtualGeometryRequestedCallback cb, IntPtr userData);

        //app_control_extension_deregister_virtual_geometry_requested_callback
        [DllImport(Libraries.AulExtension, EntryPoint = "app_control_extension_deregister_virtual_geometry_requested_callback", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int DeregisterVirtualGeometryRequestedCb(int cbType, VirtualGeometryRequestedCallback cb);

        /// <summary>
        /// The marshaler builds the SafeAppControlHandle around the new native pointer, so the
        /// clone's lifetime follows that object; no status is returned, and the source is passed as
        /// a raw IntPtr.
        /// </summary>
        [DllImport(Libraries.AppControl, EntryPoint = "app_control_clone", CallingConvention = CallingConvention.Cdecl)]
        internal static extern void CloneAppControl(out SafeAppControlHandle clone, IntPtr handle);
    }
}
