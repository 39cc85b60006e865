/*
 * Binds the TV app-operation library, where each call is keyed by an operation string. For that
 * operation you can read its status, process ID, whether it is running, and whether the operation
 * is valid. You can also set, reset or read the current app, and read the default app. Status and
 * result codes come back as plain ints, and app IDs come back through out strings that the
 * marshaler copies and frees.
 */
using System.Runtime.InteropServices;


internal static partial class Interop
{
    internal static partial class AppOperation
    {
        // app status values of aul.h, as app_operation_get_status returns them
        internal enum AppStatus
        {
            /// <summary>
            /// Casting a native int to this enum never fails; a value with no member, such as 1,
            /// becomes an unnamed AppStatus.
            /// </summary>
            APP_LAUNCH_ING = 0,
            /// <summary>
            /// Compare GetStatus results by casting them to AppStatus or by comparing the raw int
            /// against these values.
            /// </summary>
            APP_FOCUS = 2,
            APP_VISUAL = 3,
            APP_BACKGROUND = 4,
        }

        //app_operation_get_status
        [DllImport(Libraries.AppOperation, EntryPoint = "app_operation_get_status", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int GetStatus(string operation);

        //app_operation_get_pid
        [DllImport(Libraries.AppOperation, EntryPoint = "app_operation_get_pid", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int GetPid(string operation);

        //app_operation_is_running
        [DllImport(Libraries.AppOperation, EntryPoint = "app_operation_is_running", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int IsRunning(string operation);

        //app_operation_set_current_app
        [DllImport(Libraries.AppOperation, EntryPoint = "app_operation_set_current_app", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int SetCurrentApp(string operation, string appID);

        //app_operation_reset_current_app
        [DllImport(Libraries.AppOperation, EntryPoint = "app_operation_reset_current_app", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int ResetCurrentApp(string operation);

        //app_operation_get_current_app
        [DllImport(Libraries.AppOperation, EntryPoint = "app_operation_get_current_app", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int GetCurrentApp(string operation, out string appID);

        //app_operation_get_default_app
        [DllImport(Libraries.AppOperation, EntryPoint = "app_operation_get_default_app", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int GetDefaultApp(string operation, out string appID);

        //app_operation_is_valid_operation
        [DllImport(Libraries.AppOperation, EntryPoint = "app_operation_is_valid_operation", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int IsValidOperation(string operation);
    }
}
