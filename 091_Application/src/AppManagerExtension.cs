/*
 * Declares AUL and AUL-extension calls that an application manager uses. They start and stop
 * app-state listening, find the last or original caller, and read an app's geometry and the
 * focused app. They also check whether an app is installed and move one app's group below another.
 * Finally they pause an app and link a child process to an owner's process group. Every call
 * passes native results straight through as ints or strings. Returned strings are copied into
 * managed strings by the marshaler, which then frees the native buffer.
 */
using System;
using System.Runtime.InteropServices;


internal static partial class Interop
{

    internal static partial class AppManagerExtension
    {
        /// <summary>
        /// Has no UnmanagedFunctionPointer attribute, so the platform default convention applies;
        /// pid and state arrive as raw ints.
        /// </summary>
        public delegate void AppStateChangedCallback(int pid, int state, IntPtr userData);

        //appmanager_extension_listen_app_status
        [DllImport(Libraries.AulExtension, EntryPoint = "appmanager_extension_listen_app_status", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int AppManagerExtensionListenAppStatus(AppStateChangedCallback callback, IntPtr userData);

        //appmanager_extension_stop_listening_app_status
        [DllImport(Libraries.AulExtension, EntryPoint = "appmanager_extension_stop_listening_app_status", CallingConvention = CallingConvention.Cdecl)]
        internal static extern void AppManagerExtensionStopListeningAppStatus(int sid);

        /// <summary>
        /// Takes a process ID and returns another process ID as an int.
        /// </summary>
        [DllImport(Libraries.Aul, EntryPoint = "aul_app_get_last_caller_pid", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int AulAppGetLastCallerPid(int pid);

        //appmanager_extension_get_geometry
        [DllImport(Libraries.AulExtension, EntryPoint = "appmanager_extension_get_geometry", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int AppManagerExtensionGetGeometry(string applicationId, out int x, out int y, out int w, out int h);

        /// <summary>
        /// The marshaler copies the returned char* into a managed string and then frees that native
        /// buffer.
        /// </summary>
        [DllImport(Libraries.AulExtension, EntryPoint = "appmanager_extension_get_focused_appid", CallingConvention = CallingConvention.Cdecl)]
        internal static extern string AppManagerExtensionGetFocusedAppId();

        // aul_extension_application_is_installed
        [DllImport(Libraries.AulExtension, EntryPoint = "aul_extension_application_is_installed", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int AulExtensionApplicationIsInstalled(string applicationId, out bool isUpdating);

        /// <summary>
        /// Argument order follows the native name: first the base application ID, then the ID to
        /// place below it.
        /// </summary>
        [DllImport(Libraries.AulExtension, EntryPoint = "aul_extension_app_group_relocate_below_base_appid", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int RelocateBelow(string baseApplicationId, string belowApplicationId);

        /// <summary>
        /// Like the focused-app call, the returned native string is copied and then freed by the
        /// marshaler.
        /// </summary>
        [DllImport(Libraries.AulExtension, EntryPoint = "aul_extension_app_get_original_caller_appid", CallingConvention = CallingConvention.Cdecl)]
        internal static extern string AulExtensionAppGetOriginalCallerAppId(string appid);

        // aul_pause_app
        [DllImport(Libraries.Aul, EntryPoint = "aul_pause_app", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int AulPauseApp(string applicationId);

        // aul_set_process_group
        [DllImport(Libraries.Aul, EntryPoint = "aul_set_process_group", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int AulSetProcessGroup(int ownerPid, int childPid);
    }
}
