/*
 * Holds the app's shared constants: the log tag, platform and resource paths, settings keys and
 * identifiers, most of them evaluated once when the class is first touched. Static readonly fields
 * initialize in textual order, so APPLICATION_ID is set before INSTALLING_INFO_PATH reads
 * INFO_FOLDER_PATH, which depends on it.
 */
using Tizen.Applications;
using Tizen.System;

namespace AppInfoViewer
{
    public static class ComDef
    {
        public const string LOGTAG = "AppInfoViewer";
        public const string LOG_TAG = LOGTAG;
        public static readonly string APP_UPDATE_FAIL_FILE = "/opt/share/webappservice/common/app_update_fail";
        public static string INFO_FOLDER_PATH
        {
            get
            {
                // Each access opens and disposes a new ApplicationInfo for this app's ID, and the
                // path is read before disposal.
                using (ApplicationInfo appInfo = new ApplicationInfo(APPLICATION_ID))
                {
                    return appInfo.SharedTrustedPath;
                }
            }
        }

        public static readonly string RO_APP_PATH = PlatformConfig.GetEnv("TZ_SYS_RO_APP");
        public static readonly string RW_APP_PATH = PlatformConfig.GetEnv("TZ_SYS_RW_APP");
        public static readonly string ETagKey = "ETag";
        public static readonly string AppListResponseKey = "AppListResponse";
        public static readonly string DATE_TIME_FORMAT = "yyyy-MM-ddTHH:mm:sszzz";
        public static readonly string UPGRADER_PACKAGE_ID = "org.tizen.was-builtinupgrade";
        public static readonly string APPLICATION_ID = "com.quavilor.tv.appinfoviewer";
        public static readonly string VCONF_INFOLINK_VERSION = "db/comss/infolinkversion";
        public static readonly string VCONF_TIZEN_API_VERSION = "db/dotnet-tv/tizen_api_version";
        public static readonly string VCONF_SERVER_UPGRADE_ENABLED = "db/built-in-app-upgrader/server_upgrade";
        public static readonly string BACKGROUND_INSTALL_PREFIX = "tpk-update-";
        /// <summary>
        /// Evaluated once at class initialization; the file name is appended with no separator, so
        /// the result relies on the returned path ending in its own separator.
        /// </summary>
        public static readonly string INSTALLING_INFO_PATH = INFO_FOLDER_PATH + "Install_Info";
        public static readonly string UNINSTALLING_INFO_PATH = INFO_FOLDER_PATH + "Uninstall_Info";
        public static readonly string DOWNLOADING_INFO_NAME = "Download_Info";

        /// <summary>
        /// Reads Application.Current at class initialization, so ComDef must not be used until the
        /// application object exists.
        /// </summary>
        public static readonly string ResPath = Application.Current.DirectoryInfo.Resource;
        public static readonly string ImagePath = ResPath + "/image/";

        public static readonly string DefaultIcon = ResPath + "default_icon.png";
        public static readonly string DefaultNotiSound = "/usr/share/feedback/sound/operation/oobe.mp3";
    }
}
