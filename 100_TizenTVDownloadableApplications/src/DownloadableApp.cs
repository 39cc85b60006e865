/*
 * Describes one downloadable TV application as a set of public properties, most of them copied
 * from a native AppInfoData record. The constructor that takes that record maps each native field
 * to a property. Along the way it turns flag fields into bool with Convert.ToBoolean, casts raw
 * numbers to the nested AppsFeature and AppsType enums, and maps the premium-game number to
 * AppsPremiumGame. The other two internal constructors do less: one only runs a platform privilege
 * check, and the other only sets StoreId, leaving every other property at its default. The nested
 * enums name the app type values, the featured kinds and the premium state.
 */
using System;
using System.ComponentModel;

namespace Tizen.TV.DownloadableApplications
{
    /// <summary>
    ///
    /// DownloadableApp
    /// </summary>
    public class DownloadableApp
    {
        /// <summary>
        /// app_id
        /// </summary>
        public string StoreId { get; internal set; }

        /// <summary>
        /// app_tizen_id
        /// </summary>
        public string AppId { get; internal set; }

        /// <summary>
        /// app_version
        /// </summary>
        public string Version { get; internal set; }

        /// <summary>
        /// app_title
        /// </summary>
        public string Title { get; internal set; }
        /// <summary>
        /// Support app features type.
        /// </summary>
        public enum AppsType
        {
            /// <summary>
            /// Tizen Dotnet type app
            /// </summary>
            APPS_TYPE_TIZEN_CSHARP_APP = 1,

            /// <summary>
            /// Tizen Web type app
            /// </summary>
            APPS_TYPE_TIZEN_WEB_APP = 2,

            /// <summary>
            /// Tizen Native type app
            /// </summary>
            APPS_TYPE_TIZEN_NATIVE_APP = 4,

            /// <summary>
            /// Android type app
            /// </summary>
            APPS_TYPE_ANDROID_APP = 8,

            /// <summary>
            /// All Tizen type app
            /// </summary>
            APPS_TYPE_TIZEN_ALL = 0xffff,

            // Names the CoBA engine (120) uses: Web is the web app type; VideoBro, WebServer and
            // Max (not installed) are its own kinds.
            Web = APPS_TYPE_TIZEN_WEB_APP,
            /// <summary>
            /// VideoBro, WebServer and Max sit above every bit of APPS_TYPE_TIZEN_ALL (0xffff), so
            /// ANDing any of them with that mask yields 0. The enum has no Flags attribute. Because
            /// Web shares the value 2 with APPS_TYPE_TIZEN_WEB_APP, turning 2 back into a name can
            /// give either one.
            /// </summary>
            VideoBro = 0x10000,
            WebServer = 0x20000,
            Max = 0x40000,
        }

        /// <summary>
        /// app featured type
        /// </summary>
        public enum AppsFeature
        {
            /// <summary>
            /// myapp app
            /// </summary>
            APP_INFO_FEATURED_MYAPP = 1,
            /// <summary>
            /// recommonded app
            /// </summary>
            APP_INFO_FEATURED_RECOMMONDED = 2,
        };

        /// <summary>
        /// is_premium_game type
        /// </summary>
        public enum AppsPremiumGame
        {
            /// <summary>
            /// Values start at 1, so an IsPremiumGame that was never assigned holds 0 and matches
            /// neither member.
            /// </summary>
            APP_INFO_PREMIUM_GAME_FALSE = 1,
            APP_INFO_PREMIUM_GAME_TRUE = 2,
        };

        private const string Tag = "DownloadableApplications";
        /// <summary>
        /// Rejects callers without the platform privilege by throwing DownLoadableAppException
        /// before any property is set. Only this constructor makes the check; the storeId and
        /// native-data constructors below do not call it.
        /// </summary>
        internal DownloadableApp()
        {
            if (!Tizen.TV.Application.Utility.PrivilegeUtil.IsAllowedStatic("http://developer.quavilor.com/privilege/was.platform"))
            {
                throw new DownLoadableAppException("Only allowed for platform level privileged app");
            }
        }

        /// <summary>
        /// app main storeID
        /// </summary>
        /// <param name="storeId"></param>
        internal DownloadableApp(string storeId)
        {
            // Only StoreId is set here. Strings stay null, numbers and bools stay 0 and false, and
            // the three enum properties stay 0, which is no named member of AppsFeature,
            // AppsPremiumGame or AppsType.
            this.StoreId = storeId;
        }

        /// <summary>
        /// create Appinfo from appdata
        /// </summary>
        /// <param name="data">AppInfo(from native service)</param>
        internal DownloadableApp(global::Interop.AppInfoData data)
        {
            // Copies the native record field by field. The assignment order matters only for
            // PackageName, which is written twice from the same source and so ends with the same
            // value. ContentID has no source here and stays null.
            this.StoreId = data.app_id;
            this.AppId = data.app_tizen_id;
            this.Version = data.app_version;
            this.Title = data.app_title;
            this.Runtitle = data.app_runtitle;
            this.PackageName = data.app_package_name;
            this.InstalledPath = data.app_installed_path;
            this.IconPath = data.app_icon_path;
            this.AppsPanelIconPath = data.app_panel_icon_path;
            this.InstallDate = data.install_date;
            this.PackageName = data.app_package_name;
            this.WidgetCategory = data.app_widget_category;
            this.Type = data.type;
            this.IconColorPick = data.icon_colorpick;
            this.TitleFontColorPick = data.title_font_colorpick;
            this.FirstscreenIconPath = data.app_firstscreen_icon_path;
            this.Gamepad = data.gamepad;
            this.FirstscreenIconDir = data.firstscreen_icon_dir;
            this.AmbientScreenSupport = data.ambient_screen_support;
            this.AmbientIconPath = data.ambient_icon_path;
            this.HbbTV = data.hbbtv;
            this.NativeID = data.native_id;
            this.WaitingScreenType = data.waiting_screen_type;
            this.LaunchUserData = data.launch_user_data;
            this.Size = data.app_size;
            this.UseCount = data.use_count;
            this.AppIndex = data.app_index;
            // The enum casts do no range check. A native app_featured of 3 becomes an AppsFeature
            // holding 3, which matches neither member, and Enum.IsDefined would return false for
            // it.
            this.Featured = (DownloadableApp.AppsFeature)data.app_featured;
            this.AppType = (DownloadableApp.AppsType)data.app_type;
            this.InstallState = data.installState;
            // For a numeric native field, Convert.ToBoolean yields false only for 0 and true for
            // any other value, so 1 and 7 both become true.
            this.IsHidden = Convert.ToBoolean(data.is_hidden);
            this.IsSupportVoice = Convert.ToBoolean(data.is_support_voice);
            this.IsSupportGesture = Convert.ToBoolean(data.is_support_gesture);
            this.IsNetwork = Convert.ToBoolean(data.is_network);
            this.IsRemovable = Convert.ToBoolean(data.is_removable);
            this.IsDisplay = Convert.ToBoolean(data.is_display);
            this.IsMultiScreen = Convert.ToBoolean(data.is_multi_screen);
            this.IsLocked = Convert.ToBoolean(data.is_lock);
            this.Rating = data.rating;
            // Native 0 becomes APP_INFO_PREMIUM_GAME_FALSE (1), and any other value, such as 1 or
            // 5, becomes APP_INFO_PREMIUM_GAME_TRUE (2). The stored number therefore never equals
            // the native one.
            if (data.is_premium_game == 0) {
                this.IsPremiumGame = DownloadableApp.AppsPremiumGame.APP_INFO_PREMIUM_GAME_FALSE;
            }
            else {
                this.IsPremiumGame = DownloadableApp.AppsPremiumGame.APP_INFO_PREMIUM_GAME_TRUE;
            }

            this.IsNeedLogin = Convert.ToBoolean(data.is_need_login);
            this.IsNeedUpdate = Convert.ToBoolean(data.is_need_update);
            this.InstalledSourceType = data.installed_source_type;
            this.IsUpdated = Convert.ToBoolean(data.is_updated);
            this.IsTicker = Convert.ToBoolean(data.is_ticker);
            this.IsMultiScreen2 = Convert.ToBoolean(data.is_multi_screen2);
            this.IsMultiTasking = Convert.ToBoolean(data.is_multi_tasking);
            this.IsUSBApp = Convert.ToBoolean(data.is_usb_app);
            this.IsAgeAuth = Convert.ToBoolean(data.is_age_auth);
            this.AgeLimit = data.app_age_limit;
            this.IsNeedUninstall = Convert.ToBoolean(data.is_need_uninstall);
            this.IsIconMultilangSupport = Convert.ToBoolean(data.is_icon_multilang_support);
            this.LaunchType = data.launch_type;
            // Unlike the neighbouring flags, IsTransparentSupport and IsDiskCache keep the raw
            // native int instead of being turned into bool, so callers see values such as 0, 1 or
            // 2 unchanged.
            this.IsTransparentSupport = data.is_transparent_support;
            this.IsPartialOverlaySupport = Convert.ToBoolean(data.is_partial_overlay_support);
            this.IsWebsdiSupport = Convert.ToBoolean(data.is_websdi_support);
            this.IsDiskCache = data.is_disk_cache;
            this.IsForceLaunchSupport = Convert.ToBoolean(data.is_force_launch_support);
        }

        public string InstalledPath { get; set; }

        public string IconPath { get; set; }

        public string AppsPanelIconPath { get; set; }

        public string InstallDate { get; set; }

        public string PackageName { get; set; }

        public string WidgetCategory { get; set; }

        public string Runtitle { get; set; }

        public string Type { get; set; }

        public string IconColorPick { get; set; }

        public string TitleFontColorPick { get; set; }

        public string FirstscreenIconPath { get; set; }

        public string Gamepad { get; set; }

        public string FirstscreenIconDir { get; set; }

        public string AmbientScreenSupport { get; set; }

        public string AmbientIconPath { get; set; }

        public string HbbTV { get; set; }

        public string NativeID { get; set; }

        public string WaitingScreenType { get; set; }

        public string LaunchUserData { get; set; }

        /// <summary>
        /// No constructor assigns ContentID, so it stays null unless a caller sets it.
        /// </summary>
        [Obsolete("ContentID is deprecated, plz don't use it.")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public string ContentID { get; set; }

        public UInt32 Size { get; set; }

        public UInt32 UseCount { get; set; }

        public int AppIndex { get; set; }

        public AppsFeature Featured { get; set; }

        public AppsType AppType { get; set; }

        public int InstallState { get; set; }

        public bool IsHidden { get; set; }

        public bool IsSupportVoice { get; set; }

        public bool IsSupportGesture { get; set; }

        public bool IsNetwork { get; set; }

        /// <summary>
        /// IsLocked has an internal setter, so code outside this assembly can only read it. The
        /// neighbouring properties can be overwritten by any caller after construction.
        /// </summary>
        public bool IsLocked { get; internal set; }

        public bool IsRemovable { get; set; }

        public bool IsDisplay { get; set; }

        public bool IsMultiScreen { get; set; }

        public int Rating { get; set; }

        /// <summary>
        /// Despite the name, this holds the two-valued AppsPremiumGame enum, not a bool, so a test
        /// must compare against APP_INFO_PREMIUM_GAME_TRUE.
        /// </summary>
        public AppsPremiumGame IsPremiumGame { get; set; }

        public bool IsNeedLogin { get; set; }

        public bool IsNeedUpdate { get; set; }

        public int InstalledSourceType { get; set; }

        public bool IsUpdated { get; set; }

        public bool IsTicker { get; set; }

        public bool IsMultiScreen2 { get; set; }

        public bool IsMultiTasking { get; set; }

        public bool IsUSBApp { get; set; }

        public bool IsAgeAuth { get; set; }

        public int AgeLimit { get; set; }

        public bool IsNeedUninstall { get; set; }

        public bool IsIconMultilangSupport { get; set; }

        public int LaunchType { get; set; }

        public int IsTransparentSupport { get; set; }

        public bool IsPartialOverlaySupport { get; set; }

        public bool IsWebsdiSupport { get; set; }

        public int IsDiskCache { get; set; }

        public bool IsForceLaunchSupport { get; set; }
    }
}
