/*
 * Declares the native calls for a channel handle. ChannelInit is the only member that returns a
 * handle. Every other member takes that IntPtr as its first argument, and ChannelDestroy releases
 * it. Service, binder and readiness queries return int status codes. One native event callback can
 * be set with RegisterEventCallBack and cleared with UnregisterEventCallBack.
 */
using System;
using System.Runtime.InteropServices;
using Tizen.TV.Android.Utils;

internal partial class Interop
{
    internal static partial class AppMgtChannel
    {
        [DllImport(Libraries.ConfigManager, EntryPoint = "au_app_mgt_channel_init")]
        internal static extern IntPtr ChannelInit();

        [DllImport(Libraries.ConfigManager, EntryPoint = "au_app_mgt_channel_destroy")]
        internal static extern void ChannelDestroy(IntPtr handle);

        [DllImport(Libraries.ConfigManager, EntryPoint = "au_android_start_service")]
        internal static extern int StartService(IntPtr handle, string packageName, string serviceName, int fg);

        [DllImport(Libraries.ConfigManager, EntryPoint = "au_android_stop_service")]
        internal static extern int StopService(IntPtr handle, string packageName, string serviceName);

        [DllImport(Libraries.ConfigManager, EntryPoint = "au_android_is_service_running")]
        internal static extern int IsServiceRunning(IntPtr handle, string serviceName);

        [DllImport(Libraries.ConfigManager, EntryPoint = "au_android_is_binder_service_ready")]
        internal static extern int IsBinderServiceReady(IntPtr handle, string serviceName);

        [DllImport(Libraries.ConfigManager, EntryPoint = "au_android_publish_binder_service")]
        internal static extern int PublishBinderService(IntPtr handle, string packageName, string serviceName, string publishName);

        [DllImport(Libraries.ConfigManager, EntryPoint = "au_android_is_ready")]
        internal static extern int IsAndroidReady(IntPtr handle);

        /// <summary>
        /// The delegate becomes a native function pointer. Keep a managed reference to it until
        /// UnregisterEventCallBack runs, or the garbage collector may collect it while native code
        /// can still call it.
        /// </summary>
        [DllImport(Libraries.ConfigManager, EntryPoint = "au_android_register_event_callback")]
        internal static extern int RegisterEventCallBack(IntPtr handle, GBinderUtils.GBinderLocalTransactFunc callback, IntPtr data);

        [DllImport(Libraries.ConfigManager, EntryPoint = "au_android_unregister_event_callback")]
        internal static extern int UnregisterEventCallBack(IntPtr handle);
    }
}
