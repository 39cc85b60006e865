/*
 * Declares native entry points in the AUL extension and app-context-manager libraries. They cover
 * setting this process's UI type, reading the UI type of a given application ID, reading the
 * current fullscreen application ID, change notifications for both, and setting a priority. Each
 * register call hands native code a managed delegate to call later, so the caller must keep that
 * delegate referenced until the matching unregister call. The marshaler does not keep it alive
 * after the call returns. Every int result comes back unchanged for callers to interpret.
 */
using System;
using System.Runtime.InteropServices;
using Tizen.Applications;

internal static partial class Interop
{
    internal static partial class AppContextExtension
    {
        /// <summary>
        /// Has no UnmanagedFunctionPointer attribute, so the marshaler uses the platform default
        /// calling convention; type arrives as a raw int with no enum mapping here.
        /// </summary>
        internal delegate void AppUITypeChangedCallback(string applicationId, int type, IntPtr userData);

        /// <summary>
        /// Sets the UI type for the calling process only; no application ID is passed.
        /// </summary>
        [DllImport(Libraries.AulExtension, EntryPoint = "app_context_extension_set_ui_type", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int SetUIType(int type);

        /// <summary>
        /// The result is a plain int, not mapped to any enum here.
        /// </summary>
        [DllImport(Libraries.AulExtension, EntryPoint = "app_context_extension_get_ui_type_by_appid", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int GetUITypeByApplicationId(string applicationId);

        //app_context_extension_register_ui_type_changed_cb
        [DllImport(Libraries.AulExtension, EntryPoint = "app_context_extension_register_ui_type_changed_cb", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int RegisterUITypeChangedCb(AppUITypeChangedCallback cb, IntPtr userData);

        //app_context_extension_unregister_ui_type_changed_cb
        [DllImport(Libraries.AulExtension, EntryPoint = "app_context_extension_unregister_ui_type_changed_cb", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int UnregisterUITypeChangedCb(AppUITypeChangedCallback cb);

        //app_context_extension_get_current_fullscreen_appid
        [DllImport(Libraries.AulExtension, EntryPoint = "app_context_extension_get_current_fullscreen_appid", CallingConvention = CallingConvention.Cdecl)]
        internal static extern string GetFullscreenApplicationId();

        /// <summary>
        /// applicationId is copied from the native char* into a managed string for the callback;
        /// the callback does not own the native buffer.
        /// </summary>
        internal delegate void FullscreenApplicationChangedCallback(string applicationId, IntPtr userData);

        //app_context_extension_register_current_fullscreen_appid_cb
        [DllImport(Libraries.AulExtension, EntryPoint = "app_context_extension_register_current_fullscreen_appid_cb", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int RegisterFullscreenApplicationChangedCb(FullscreenApplicationChangedCallback cb, IntPtr userData);

        //app_context_extension_unregister_current_fullscreen_appid_cb
        [DllImport(Libraries.AulExtension, EntryPoint = "app_context_extension_unregister_current_fullscreen_appid_cb", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int UnregisterFullscreenApplicationChangedCb(FullscreenApplicationChangedCallback cb);

        //app_context_manager_set_priority
        [DllImport(Libraries.AppContextManager, EntryPoint = "app_context_manager_set_priority", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int SetPriority(int priority);
    }
}
