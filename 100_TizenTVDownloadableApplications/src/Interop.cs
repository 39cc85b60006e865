/*
 * Declares the P/Invoke surface through which managed code reaches four native libraries: an app
 * database, an app manager, a launcher and a utility library. Each nested static class binds only
 * to the library it names in Libraries, and every extern hands back the native int result
 * untouched for the caller to interpret. Calls that report later take one of the Cdecl delegates
 * declared here, and the native side invokes them with events, progress or results. The structs
 * and enums mirror native types field for field, so field order and widths here are the contract.
 */
using System;
using System.Runtime.InteropServices;
using Tizen.Applications;

/// <summary>
/// Binding of the TV's web app service (WAS) libraries: its app database, manager, launcher and
/// util halves. Written from the callers in this part: every struct is read back in the order of
/// its fields, every enum is cast by number to the public enum of the same name.
/// </summary>
internal static partial class Interop
{
    /// <summary>
    /// These are absolute paths, so each DllImport loads exactly that file without library probing.
    /// A library is loaded on the first call into it, so a missing file or entry point shows up
    /// then as DllNotFoundException or EntryPointNotFoundException, not at startup.
    /// </summary>
    internal static class Libraries
    {
        public const string WASDB = "/usr/lib/libwas_db_api.so";
        public const string WASManager = "/usr/lib/libwas_manager_api.so";
        public const string WASLauncher = "/usr/lib/libwas_launcher_api.so";
        public const string WASUtil = "/usr/lib/libwas_util_api.so";
    }

    /// <summary>
    /// Event types of the WAS notices. The install, uninstall and reset values are those of
    /// AppManager.CallBackEventType, which the notices are cast to.
    /// </summary>
    internal enum CallBackType : uint
    {
        /// <summary>
        /// Values are grouped by hundreds: 100s download and install, 120s uninstall, 200s launch,
        /// resume and terminate, 300s sync, auto update and restore, 400s plugins. These numbers
        /// are the wire values, so none may be renumbered. A notice carrying an unlisted number
        /// such as 105 still arrives as a CallBackType, just one whose value has no name.
        /// </summary>
        WAS_EVENT_INSTALL_START = 100,
        WAS_EVENT_DOWNLOAD_PROGRESS = 101,
        WAS_EVENT_DOWNLOAD_SUCCESS = 102,
        WAS_EVENT_DOWNLOAD_FAILED = 103,
        WAS_EVENT_DOWNLOAD_CANCELED = 104,
        WAS_EVENT_INSTALL_PROGRESS = 109,
        WAS_EVENT_INSTALL_SUCCESS = 110,
        WAS_EVENT_INSTALL_FALIED = 111,
        WAS_EVENT_UNINSTALL_START = 120,
        WAS_EVENT_UNINSTALL_PROGRESS = 121,
        WAS_EVENT_UNINSTALL_SUCCESS = 122,
        WAS_EVENT_UNINSTALL_FAILED = 123,
        WAS_EVENT_LAUNCH_START = 200,
        WAS_EVENT_LAUNCHED = 201,
        WAS_EVENT_SHOWED = 202,
        WAS_EVENT_LAUNCH_FAILED = 203,
        WAS_EVENT_RESUME = 204,
        WAS_EVENT_RESUME_FAILED = 205,
        WAS_EVENT_TERMINATE = 210,
        WAS_EVENT_TERMINATE_FAILED = 211,
        WAS_EVENT_APP_SYNC_COMPLETED = 300,
        WAS_EVENT_APP_SYNC_FAILED = 301,
        WAS_EVENT_APP_SYNC_INSTALL_COMPLETED = 302,
        WAS_EVENT_APP_SYNC_UNINSTALL_COMPLETED = 303,
        WAS_EVENT_APP_AUTO_UPDATE_COMPLETE = 310,
        WAS_EVENT_RM_RESTORE_SUCCESS = 320,
        WAS_EVENT_RM_RESTORE_FAILED = 321,
        WAS_EVENT_INSTALL_PLUGIN = 400,
        WAS_EVENT_INSTALL_PLUGIN_SUCCESS = 401,
        WAS_EVENT_INSTALL_PLUGIN_FAILED = 402,
        WAS_EVENT_DOWNLOAD_PLUGIN_FAILED = 403,
    }

    /// <summary>
    /// Completion callback shared by manager and launcher calls: app id, event type, progress and
    /// result. The caller must keep a delegate handed to native code referenced for as long as
    /// native code may invoke it. The garbage collector does not see the native copy, and a
    /// collected delegate leaves a dangling function pointer.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    internal delegate void was_app_notify_cb(string appId, CallBackType type, int progress, int result, IntPtr userData);

    /// <summary>
    /// One installed app as the app database hands it out (DownloadableApp reads it).
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct AppInfoData
    {
        /// <summary>
        /// With sequential layout each field is read in declared order, and each string field is
        /// marshaled as a pointer to a native char string. Inserting, removing or reordering a
        /// field therefore shifts every later one. Because of the string fields the struct is not
        /// blittable, so an out parameter of this type is copied field by field into managed
        /// strings.
        /// </summary>
        public string app_id;
        public string app_tizen_id;
        public string app_version;
        public string app_title;
        public string app_runtitle;
        public string app_package_name;
        public string app_installed_path;
        public string app_icon_path;
        public string app_panel_icon_path;
        public string install_date;
        public string app_widget_category;
        public string type;
        public string icon_colorpick;
        public string title_font_colorpick;
        public string app_firstscreen_icon_path;
        public string gamepad;
        public string firstscreen_icon_dir;
        public string ambient_screen_support;
        public string ambient_icon_path;
        public string hbbtv;
        public string native_id;
        public string waiting_screen_type;
        public string launch_user_data;
        /// <summary>
        /// Thirty-two-bit numbers follow the strings. Keeping uint here and int below matters for
        /// values above int.MaxValue, which would read as negative through an int.
        /// </summary>
        public uint app_size;
        public uint use_count;
        public int app_index;
        public int app_featured;
        public int app_type;
        /// <summary>
        /// The flag fields are read as raw 32-bit ints: the struct hands over whatever number the
        /// native side stored, and any reading as true or false is left to the consumer.
        /// </summary>
        public int installState;
        public int is_hidden;
        public int is_support_voice;
        public int is_support_gesture;
        public int is_network;
        public int is_removable;
        public int is_display;
        public int is_multi_screen;
        public int is_lock;
        public int rating;
        public int is_premium_game;
        public int is_need_login;
        public int is_need_update;
        public int installed_source_type;
        public int is_updated;
        public int is_ticker;
        public int is_multi_screen2;
        public int is_multi_tasking;
        public int is_usb_app;
        public int is_age_auth;
        public int app_age_limit;
        public int is_need_uninstall;
        public int is_icon_multilang_support;
        public int launch_type;
        public int is_transparent_support;
        public int is_partial_overlay_support;
        public int is_websdi_support;
        public int is_disk_cache;
        public int is_force_launch_support;
    }

    /// <summary>
    /// One app of a sync or auto update list (MgrAppInfo reads it).
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct AppSyncListData
    {
        /// <summary>
        /// The same layout rules as AppInfoData apply: ten string pointers, then five 32-bit ints,
        /// in exactly this order. Here app_size is a signed int.
        /// </summary>
        public string app_id;
        public string app_icon;
        public string panel_icon;
        public string firstscreen_icon;
        public string app_title;
        public string app_version;
        public string updated_date;
        public string icon_colorpick;
        public string font_colorpick;
        public string firstscreen_icon_dir;
        public int app_size;
        public int app_featured;
        public int app_state;
        public int display;
        public int is_hidden_install;
    }

    internal static class WASDBAPI
    {
        /// <summary>
        /// An explicit uint base fixes each enum's marshaled width at 32 bits, matching a native
        /// enum passed or returned by value. Members without an initializer count up from the one
        /// before.
        /// </summary>
        internal enum was_tv_sync_status_e : uint
        {
            WAS_TV_SYNC_SETUP_NOT_START = 0x00,
            WAS_TV_SYNC_SETUP_DOING = 0x01,
            WAS_TV_SYNC_SETUP_SUCCESSFUL = 0x02,
            WAS_TV_SYNC_SETUP_RESTORE = 0x03,
            /// <summary>
            /// At 0xFF, which is 255, UNKNOWN sits apart from the run 0 to 3, so a range test such
            /// as status &lt;= WAS_TV_SYNC_SETUP_RESTORE excludes it.
            /// </summary>
            WAS_TV_SYNC_SETUP_UNKNOWN = 0xFF,
        }

        internal enum was_app_viewmode_e : uint
        {
            /// <summary>
            /// Implicit numbering gives MOSTLYPLAYED 0, CUSTOM 1, LASTDOWNLOAD 2, A_TO_Z 3 and
            /// Z_TO_A 4. Inserting a member in the middle would shift every later value away from
            /// the native one.
            /// </summary>
            WAS_APP_VIEWMODE_MOSTLYPLAYED = 0,
            WAS_APP_VIEWMODE_CUSTOM,
            WAS_APP_VIEWMODE_LASTDOWNLOAD,
            WAS_APP_VIEWMODE_A_TO_Z,
            WAS_APP_VIEWMODE_Z_TO_A,
        }

        internal enum was_factory_reset_type_e : uint
        {
            WAS_FACTORY_RESET_NONE = 0,
            WAS_FACTORY_RESET = 1,
            WAS_SERVICE_RESET = 2,
        }

        internal enum was_appsync_start_status_e : uint
        {
            WAS_APPSYNC_NOT_START = 0,
            WAS_APPSYNC_START = 1,
            WAS_APPSYNC_COMPLETED = 2,
        }

        internal enum was_smarthub_reset_status_e : uint
        {
            WAS_SMARTHUB_RESET_START = 0,
            WAS_SMARTHUB_RESET_COMPLETE = 1,
        }

        internal enum was_boot_status_e : uint
        {
            /// <summary>
            /// Counting from WAS_BOOT_INIT at 0 gives PREINSTALL_START 1 and AUTO_UPDATE_COMPLETE
            /// 8. Each phase is a start/complete pair with an odd start and an even complete, for
            /// example APPSYNC_START 3 and APPSYNC_COMPLETE 4.
            /// </summary>
            WAS_BOOT_INIT = 0,
            WAS_BOOT_PREINSTALL_START,
            WAS_BOOT_PREINSTALL_COMPLETE,
            WAS_BOOT_APPSYNC_START,
            WAS_BOOT_APPSYNC_COMPLETE,
            WAS_BOOT_ICON_UPDATE_START,
            WAS_BOOT_ICON_UPDATE_COMPLETE,
            WAS_BOOT_AUTO_UPDATE_START,
            WAS_BOOT_AUTO_UPDATE_COMPLETE,
        }

        /// <summary>
        /// Passed by value to WASGetAppList: a 32-bit int followed by two 16-bit fields, 8 bytes
        /// with no padding. Widening or narrowing either ushort changes the native layout.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        internal struct was_app_filter_s
        {
            public int app_featured;
            public ushort is_premium_game;
            public ushort app_type;
        }

        /// <summary>
        /// The four changed_cb delegates carry a status enum or an app id plus the userData pointer
        /// given at registration. The keep-alive rule of was_app_notify_cb applies from register
        /// until unregister.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal delegate void was_factory_reset_type_changed_cb(was_factory_reset_type_e type, IntPtr userData);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal delegate void was_appsync_start_changed_cb(was_appsync_start_status_e status, IntPtr userData);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal delegate void was_smarthub_reset_status_changed_cb(was_smarthub_reset_status_e status, IntPtr userData);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal delegate void was_installed_appid_changed_cb(string appId, IntPtr userData);

        [DllImport(Libraries.WASDB, EntryPoint = "was_db_get_tv_sync_status", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int WASGetTVSyncStatus(out was_tv_sync_status_e status);

        [DllImport(Libraries.WASDB, EntryPoint = "was_db_get_app_rating", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int WASGetAppRating(string storeId, out int rating);

        [DllImport(Libraries.WASDB, EntryPoint = "was_db_set_app_rating", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int WASSetAppRating(string storeId, int rating);

        /// <summary>
        /// For an out string the runtime marshaller copies the returned native char string into a
        /// managed string and then frees the native buffer itself. A null pointer comes back as
        /// null. The same ownership rule holds for every out string in these classes.
        /// </summary>
        [DllImport(Libraries.WASDB, EntryPoint = "was_db_get_emanual_id", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int WASGetEmanualID(out string storeId);

        /// <summary>
        /// The offset and limit window the filtered list in the chosen view order. The list comes
        /// back as a raw pointer plus a count that the caller walks itself, because the marshaller
        /// cannot size a native array on its own.
        /// </summary>
        [DllImport(Libraries.WASDB, EntryPoint = "was_db_get_app_list", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int WASGetAppList(was_app_filter_s filter, was_app_viewmode_e viewMode, int offset, int limit, out IntPtr appList, out int count);

        /// <summary>
        /// Unfiltered, unpaged query that also returns a raw pointer and count pair for the caller
        /// to read.
        /// </summary>
        [DllImport(Libraries.WASDB, EntryPoint = "was_db_get_all_app_list", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int WASGetAllAppList(out IntPtr appList, out int count);

        /// <summary>
        /// Single-app lookup: native code fills an AppInfoData, and the marshaller copies its
        /// string fields into managed strings after the call returns.
        /// </summary>
        [DllImport(Libraries.WASDB, EntryPoint = "was_db_get_app_info", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int WASGetAppInfo(string id, out AppInfoData appInfo);

        [DllImport(Libraries.WASDB, EntryPoint = "was_db_get_appid_by_runtitle", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int WASGetAppidByRuntitle(string runtitle, out string storeId);

        [DllImport(Libraries.WASDB, EntryPoint = "was_db_set_app_lock", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int WASSetAppLock(string storeId, int isLock);

        /// <summary>
        /// Here count is the number of entries asked for, while listCount reports how many came
        /// back in appList, and that is the number to read.
        /// </summary>
        [DllImport(Libraries.WASDB, EntryPoint = "was_db_get_recently_used_app_list", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int WASGetRecentlyUsedAppList(int count, out IntPtr appList, out int listCount);

        /// <summary>
        /// These yes/no queries have no out parameter, so their answer comes through the int result
        /// itself.
        /// </summary>
        [DllImport(Libraries.WASDB, EntryPoint = "was_db_is_isp_app", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int WASIsISPApp(string storeId);

        [DllImport(Libraries.WASDB, EntryPoint = "was_db_is_hybrid_app", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int WASIsHybridApp(string storeId);

        [DllImport(Libraries.WASDB, EntryPoint = "was_db_checking_is_installing", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int WASCheckingIsInstalling(string storeId);

        [DllImport(Libraries.WASDB, EntryPoint = "was_db_check_update_popup", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int WASCheckUpdatePopup(string id);

        [DllImport(Libraries.WASDB, EntryPoint = "was_db_get_factory_reset_type", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int WASGetFactoryResetType(out was_factory_reset_type_e type);

        [DllImport(Libraries.WASDB, EntryPoint = "was_db_get_appsync_start_status", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int WASGetAppsyncStartStatus(out was_appsync_start_status_e status);

        [DllImport(Libraries.WASDB, EntryPoint = "was_db_get_smarthub_reset_status", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int WASGetSmarthubResetStatus(out was_smarthub_reset_status_e status);

        [DllImport(Libraries.WASDB, EntryPoint = "was_db_get_was_boot_status", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int WASGetWasBootStatus(out was_boot_status_e status);

        [DllImport(Libraries.WASDB, EntryPoint = "was_db_get_installed_app_id", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int WASGetInstalledAppId(out string appId);

        /// <summary>
        /// Each register call passes userData, which is handed back unchanged on every callback.
        /// The matching unregister call takes only the delegate, so pass the same instance that was
        /// registered; marshaling that instance again yields the function pointer that was stored.
        /// </summary>
        [DllImport(Libraries.WASDB, EntryPoint = "was_db_register_factory_reset_type_changed_cb", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int WASRegisterFactoryResetTypeChangedCB(was_factory_reset_type_changed_cb callback, IntPtr userData);

        [DllImport(Libraries.WASDB, EntryPoint = "was_db_register_appsync_start_changed_cb", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int WASRegisterAppsyncStartChangedCB(was_appsync_start_changed_cb callback, IntPtr userData);

        [DllImport(Libraries.WASDB, EntryPoint = "was_db_register_smarthub_reset_status_changed_cb", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int WASRegisterSmarthubResetStatusChangedCB(was_smarthub_reset_status_changed_cb callback, IntPtr userData);

        [DllImport(Libraries.WASDB, EntryPoint = "was_db_register_installed_appid_changed_cb", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int WASRegisterInstalledAppIdChangedCB(was_installed_appid_changed_cb callback, IntPtr userData);

        [DllImport(Libraries.WASDB, EntryPoint = "was_db_unregister_factory_reset_type_changed_cb", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int WASUnRegisterFactoryResetTypeChangedCB(was_factory_reset_type_changed_cb callback);

        [DllImport(Libraries.WASDB, EntryPoint = "was_db_unregister_appsync_start_changed_cb", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int WASUnRegisterAppsyncStartChangedCB(was_appsync_start_changed_cb callback);

        [DllImport(Libraries.WASDB, EntryPoint = "was_db_unregister_smarthub_reset_status_changed_cb", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int WASUnRegisterSmarthubResetStatusChangedCB(was_smarthub_reset_status_changed_cb callback);

        [DllImport(Libraries.WASDB, EntryPoint = "was_db_unregister_installed_appid_changed_cb", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int WASUnRegisterInstalledAppIdChangedCB(was_installed_appid_changed_cb callback);

        /// <summary>
        /// The JSON variants return their data as one out string, so no struct layout has to match.
        /// The app control handle passed to WASGetAppListJson is a SafeHandle, which the runtime
        /// keeps referenced for the length of the call.
        /// </summary>
        [DllImport(Libraries.WASDB, EntryPoint = "was_db_get_app_info_json", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int WASGetAppInfoJson(string id, out string appInfoJson);

        [DllImport(Libraries.WASDB, EntryPoint = "was_db_get_app_list_json", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int WASGetAppListJson(SafeAppControlHandle appControl, out string appListJson);
    }

    internal static class WASManagerAPI
    {
        /// <summary>
        /// Selects how was_app_id_s.id is read: as an app id (0) or as a runtitle (1).
        /// </summary>
        internal enum was_app_id_type_e : uint
        {
            WAS_APP_ID = 0,
            WAS_APP_RUNTITLE = 1,
        }

        /// <summary>
        /// Implicit numbering gives APP_SYNC 0, APP_AUTO_UPDATE 1, APP_MANUAL_UPDATE 2,
        /// GAME_AUTO_UPDATE 3 and GAME_MANUAL_UPDATE 4. These are the operations
        /// WASGetDeviceNeedMemoryForOperation_0 accepts.
        /// </summary>
        internal enum was_apps_operation_type_e : uint
        {
            WAS_APPS_OPERATION_APP_SYNC = 0,
            WAS_APPS_OPERATION_APP_AUTO_UPDATE,
            WAS_APPS_OPERATION_APP_MANUAL_UPDATE,
            WAS_APPS_OPERATION_GAME_AUTO_UPDATE,
            WAS_APPS_OPERATION_GAME_MANUAL_UPDATE,
        }

        /// <summary>
        /// Auto update status and sync status share one shape: INIT 0, START 1, COMPLETE 2, then
        /// failure codes 3 (other) and 4 (memory full). In either enum, a value above 2 is a
        /// failure.
        /// </summary>
        internal enum was_auto_update_status_e : uint
        {
            WAS_AUTO_UPDATE_INIT = 0,
            WAS_AUTO_UPDATE_START,
            WAS_AUTO_UPDATE_COMPLETE,
            WAS_AUTO_UPDATE_FAIL_OTHER,
            WAS_AUTO_UPDATE_FAIL_MEMORY_FULL,
        }

        internal enum was_apps_sync_status_e : uint
        {
            WAS_APPS_SYNC_INIT = 0,
            WAS_APPS_SYNC_START,
            WAS_APPS_SYNC_COMPLETE,
            WAS_APPS_SYNC_FAIL_OTHER,
            WAS_APPS_SYNC_FAIL_MEMORY_FULL,
        }

        internal enum was_app_install_status_e : uint
        {
            WAS_APP_STATUS_WILL_BE_INSTALLED = 0,
            WAS_APP_STATUS_OTHERS,
        }

        /// <summary>
        /// Status passed to was_app_id_notify_cb, counting from INSTALLED at 0 to NOT_SUPPORT at 3.
        /// </summary>
        internal enum was_apps_status_e : uint
        {
            WAS_APPS_INSTALLED = 0,
            WAS_APPS_NOT_INSTALLED,
            WAS_APPS_NOT_CONFIRMED,
            WAS_APPS_NOT_SUPPORT,
        }

        /// <summary>
        /// Passed by value to the web app calls as a string pointer followed by the 32-bit type.
        /// The one id field carries either an app id or a runtitle, depending on type.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        internal struct was_app_id_s
        {
            public string id;
            public was_app_id_type_e type;
        }

        [StructLayout(LayoutKind.Sequential)]
        internal struct was_installing_app_s
        {
            public string app_id;
            public string app_title;
            public int is_hidden_install;
        }

        [StructLayout(LayoutKind.Sequential)]
        internal struct was_device_need_memory_s
        {
            /// <summary>
            /// The memory figure is marshaled as text, so any arithmetic on need_memory has to
            /// parse it first.
            /// </summary>
            public string device_path;
            public string need_memory;
        }

        [StructLayout(LayoutKind.Sequential)]
        internal struct was_app_package_size_info_s
        {
            /// <summary>
            /// A C# long is 8 bytes, so the native fields must be 64-bit too. With three longs the
            /// struct is 24 bytes and blittable.
            /// </summary>
            public long app_size;
            public long data_size;
            public long cache_size;
        }

        [StructLayout(LayoutKind.Sequential)]
        internal struct was_debug_info_s
        {
            /// <summary>
            /// Twenty string pointers in fixed order. Reading the struct through an out parameter
            /// copies each one into a managed string.
            /// </summary>
            public string apps_db_status;
            public string networks_status;
            public string hubsite_status;
            public string sync_status;
            public string server_type;
            public string duid;
            public string country;
            public string model_id;
            public string mac_addr;
            public string firmware_version;
            public string sef_version;
            public string wp_baseline;
            public string local_time;
            public string product_type;
            public string category_type;
            public string chip_info;
            public string lineup_model;
            public string local_set;
            public string wrt_db;
            public string webapp_launchfail;
        }

        /// <summary>
        /// In this callback userData comes first, unlike the others, and count is unsigned. The
        /// entries arrive as a raw appsInfo pointer with count items, which the handler has to read
        /// itself.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal delegate void was_app_list_cb(IntPtr userData, int result, IntPtr appsInfo, uint count);

        /// <summary>
        /// Along with the store id and its status, the callback carries an eTag string;
        /// WASRequestappidByRuntitle_0 also takes an eTag.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal delegate void was_app_id_notify_cb(string storeId, was_apps_status_e status, string eTag, IntPtr userData);

        /// <summary>
        /// Reset progress arrives as a CallBackType plus a progress value, with no app id.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal delegate void was_builtin_app_service_reset_cb(CallBackType type, int progress, IntPtr userData);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal delegate void was_app_install_status_cb(string storeId, was_app_install_status_e status, IntPtr userData);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal delegate void was_remove_app_user_data_cb(string storeId, int result, IntPtr userData);

        /// <summary>
        /// A list callback and a result callback are supplied together with one userData pointer.
        /// Both delegates must stay referenced for as long as the operation may call them.
        /// </summary>
        [DllImport(Libraries.WASManager, EntryPoint = "was_app_sync", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int WASAppSync_0(was_app_list_cb listCallback, was_app_notify_cb resultCallback, IntPtr userData);

        /// <summary>
        /// Takes the id struct by value plus package and install paths. Events arrive through
        /// callback together with userData.
        /// </summary>
        [DllImport(Libraries.WASManager, EntryPoint = "was_install_web_app", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int WASInstallWebApp_0(was_app_id_s id, string pkgPath, string installPath, was_app_notify_cb callback, IntPtr userData);

        [DllImport(Libraries.WASManager, EntryPoint = "was_cancel_install_web_app", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int WASCancelInstallWebApp_0(was_app_id_s id, was_app_notify_cb callback, IntPtr userData);

        [DllImport(Libraries.WASManager, EntryPoint = "was_force_uninstall_web_app", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int WASForceUninstallWebApp_0(was_app_id_s id, was_app_notify_cb callback, IntPtr userData);

        [DllImport(Libraries.WASManager, EntryPoint = "was_uninstall_web_app", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int WASUninstallWebApp_0(was_app_id_s id, was_app_notify_cb callback, IntPtr userData);

        [DllImport(Libraries.WASManager, EntryPoint = "was_update_web_app", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int WASUpdateWebApp_0(was_app_id_s id, was_app_notify_cb callback, IntPtr userData);

        /// <summary>
        /// The storeIds array is marshaled as a native array of string pointers that exist only for
        /// the duration of the call. The native side gets no length from the array itself, so count
        /// must equal storeIds.Length.
        /// </summary>
        [DllImport(Libraries.WASManager, EntryPoint = "was_multi_uninstall_web_app", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int WASMultiUninstallWebApp_0(string[] storeIds, int count, was_app_notify_cb callback, IntPtr userData);

        [DllImport(Libraries.WASManager, EntryPoint = "was_cancel_multi_uninstall_web_app", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int WASCancelMultiUninstallWebApp_0(was_app_notify_cb callback, IntPtr userData);

        /// <summary>
        /// Monitor and unmonitor form a pair keyed by a was_app_id_s. The callback given to the
        /// monitor call must stay alive until the matching unmonitor call.
        /// </summary>
        [DllImport(Libraries.WASManager, EntryPoint = "was_monitor_web_app_install_status", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int WASMonitorWebAppInstallStatus_0(was_app_id_s id, was_app_notify_cb callback, IntPtr userData);

        [DllImport(Libraries.WASManager, EntryPoint = "was_unmonitor_web_app_install_status", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int WASUnmonitorWebAppInstallStatus_0(was_app_id_s id);

        /// <summary>
        /// Returns a raw pointer and count for the caller to read, the same pattern as
        /// WASGetDeviceNeedMemoryForOperation_0.
        /// </summary>
        [DllImport(Libraries.WASManager, EntryPoint = "was_get_installing_apps", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int WASGetInstallingApps_0(out IntPtr apps, out int count);

        [DllImport(Libraries.WASManager, EntryPoint = "was_get_device_need_memory_for_operation", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int WASGetDeviceNeedMemoryForOperation_0(was_apps_operation_type_e type, out IntPtr list, out int count);

        [DllImport(Libraries.WASManager, EntryPoint = "was_get_app_auto_update_status", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int WASGetAppAutoUpdateStatus_0(out was_auto_update_status_e status);

        [DllImport(Libraries.WASManager, EntryPoint = "was_monitor_app_auto_update", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int WASMonitorAppAutoUpdate_0(was_app_list_cb listCallback, was_app_notify_cb resultCallback, IntPtr userData);

        /// <summary>
        /// Takes no callback and no out value, so the int result is all this call returns directly.
        /// </summary>
        [DllImport(Libraries.WASManager, EntryPoint = "was_app_auto_update", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int WASAppAutoUpdate_0();

        [DllImport(Libraries.WASManager, EntryPoint = "was_sct_guide_message_string", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int WASSCTGuideMessageString_0(out string message);

        /// <summary>
        /// Returns two outputs: a message string, which follows the out string ownership rule, and
        /// an extra int result beside the return value.
        /// </summary>
        [DllImport(Libraries.WASManager, EntryPoint = "was_sct_diagnose_string", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int WASSCTDiagnoseString_0(out string message, out int result);

        [DllImport(Libraries.WASManager, EntryPoint = "was_get_debug_info", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int WASGetDebugInfo_0(out was_debug_info_s info);

        [DllImport(Libraries.WASManager, EntryPoint = "was_request_appid_by_runtitle", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int WASRequestappidByRuntitle_0(string runTitle, string eTag, was_app_id_notify_cb callback, IntPtr userData);

        [DllImport(Libraries.WASManager, EntryPoint = "was_builtin_app_service_reset", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int WASBuiltinAppServiceReset_0(was_builtin_app_service_reset_cb callback, IntPtr userData);

        /// <summary>
        /// The request is an app control SafeHandle. The runtime adds a reference to it for the
        /// duration of the call, so it cannot be released mid-call.
        /// </summary>
        [DllImport(Libraries.WASManager, EntryPoint = "was_install_app", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int WASInstallApp_0(SafeAppControlHandle request, was_app_notify_cb callback, IntPtr userData);

        [DllImport(Libraries.WASManager, EntryPoint = "was_uninstall_app", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int WASUninstallApp_0(SafeAppControlHandle request, was_app_notify_cb callback, IntPtr userData);

        [DllImport(Libraries.WASManager, EntryPoint = "was_skip_update_popup", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int WASSkipUpdatePopup_0(string id);

        [DllImport(Libraries.WASManager, EntryPoint = "was_get_apps_sync_status", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int WASGetAppsSyncStatus_0(out was_apps_sync_status_e status);

        /// <summary>
        /// Two forms of the same query: the first reports through was_app_install_status_cb, the
        /// second writes its status straight to the out parameter.
        /// </summary>
        [DllImport(Libraries.WASManager, EntryPoint = "was_request_app_install_status", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int WASRequestAppInstallStatus_0(string storeId, was_app_install_status_cb callback, IntPtr userData);

        [DllImport(Libraries.WASManager, EntryPoint = "was_check_app_install_status", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int WASCheckAppInstallStatus_0(string storeId, out was_app_install_status_e status);

        /// <summary>
        /// Native code fills the three 64-bit sizes of the struct by copy-back.
        /// </summary>
        [DllImport(Libraries.WASManager, EntryPoint = "was_get_app_package_size_info", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int WASGetAppPackageSizeInfo_0(string storeId, out was_app_package_size_info_s size);

        [DllImport(Libraries.WASManager, EntryPoint = "was_request_remove_app_user_data", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int WASRequestRemoveAppUserData_0(string storeId, was_remove_app_user_data_cb callback, IntPtr userData);
    }

    internal static class WASLauncherAPI
    {
        /// <summary>
        /// Takes an app control handle and reports through the shared was_app_notify_cb, with the
        /// same keep-alive rule.
        /// </summary>
        [DllImport(Libraries.WASLauncher, EntryPoint = "was_launch_app_exten", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int WASLaunchAppExten(SafeAppControlHandle request, was_app_notify_cb callback, IntPtr userData);

        /// <summary>
        /// The three terminate variants take only a string: an id, an id with preload, or a
        /// runtitle.
        /// </summary>
        [DllImport(Libraries.WASLauncher, EntryPoint = "was_terminate_app", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int WASTerminateApp(string id);

        [DllImport(Libraries.WASLauncher, EntryPoint = "was_terminate_app_with_preload", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int WASTerminateAppWithPreload(string id);

        [DllImport(Libraries.WASLauncher, EntryPoint = "was_terminate_app_by_runtitle", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int WASTerminateAppByRuntitle(string runtitle);

        /// <summary>
        /// The out parameter is the public AppRunningStatus enum itself. That enum's underlying
        /// type must stay as wide as the native value, because changing its base type changes how
        /// many bytes are read.
        /// </summary>
        [DllImport(Libraries.WASLauncher, EntryPoint = "was_get_app_status", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int WASGetAppStatus(string id, out Tizen.TV.DownloadableApplications.AppLaunch.AppRunningStatus status);

        [DllImport(Libraries.WASLauncher, EntryPoint = "was_get_current_showing_app", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int WASGetCurrentShowingApp(out string storeId);
    }

    internal static class WASUtil
    {
        /// <summary>
        /// Both utility calls return their figures as text in an out string, so any numeric use has
        /// to parse the text first.
        /// </summary>
        [DllImport(Libraries.WASUtil, EntryPoint = "was_get_used_memory", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int WASGetUsedMemory_0(out string usedMemory);

        [DllImport(Libraries.WASUtil, EntryPoint = "was_get_network_speed", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int WASGetNetWorkSpeed_0(out string netWorkSpeed);
    }
}
