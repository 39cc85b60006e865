/*
 * Holds the key names, image paths and shared data folder the UI uses. The banner and header
 * background properties pick the high-contrast or normal image on every read, so a change of the
 * system setting shows on the next read. SharedResPath computes its folder once, creates it on
 * disk if needed and caches it in sharedResPath.
 */
using Tizen.System;
using Tizen.TV.FLUX;
using Tizen.TV.FLUX.Component;
using Tizen.TV.UIFW.UIConfig;
using System.IO;

namespace Com.Quavilor.TV.NotificationApp
{
    public sealed class Resource
    {
        public static readonly string ExitKey = "XF86Exit";
        public static readonly string BackKey = "XF86Back";
        public static readonly string UpKey = "Up";
        public static readonly string DownKey = "Down";
        public static readonly string LeftKey = "Left";
        public static readonly string RightKey = "Right";
        public static readonly string OKKey = "Return";
        /// <summary>
        /// Null until SharedResPath first runs; later reads return the cached string without
        /// checking the folder again.
        /// </summary>
        private static string sharedResPath = null;

        private const string AppID = "com.quavilor.tv.notification-app";
        private const string bannerBgHighContrastResourceName = "notification_bg_highcontrast.9.png";
        private const string bannerBgNormalResourceName = "notification_bg.9.png";
        public static string BannerBG { 
            get =>
                ResourceUtility.GetResourcePath(AppID, SystemProperty.Instance.HighContrast ? bannerBgHighContrastResourceName : bannerBgNormalResourceName);
        }
        

        public static string NotiCenterHeaderBG {
            get =>
                ResourceUtility.GetResourcePath(AppID,
                    SystemProperty.Instance.HighContrast
                        ? "noti_header_bg_highcontrast.9.png"
                        : "noti_header_bg.9.png");
        }
        public static string IconDefaultNotification =>
            ResourceUtility.GetResourcePath(AppID, "notification_icon_default.svg");

        public static string IconSetting => ResourceUtility.GetCommonResourcePath("i_icon_function_settings");
        public static string IconDeleteAll => ResourceUtility.GetCommonResourcePath("i_icon_function_delete");
        /// <summary>
        /// Built from the app's own resource directory instead of through ResourceUtility like the
        /// other icons.
        /// </summary>
        public static string IconViewAll => Tizen.Applications.Application.Current.DirectoryInfo.Resource + "home_settings_icon_noti.svg";


        /// <summary>Get a folder path to share the files(e.g. notiKeyFile, unreadnoti)</summary>
        public static string SharedResPath
        {
            get
            {
                if (sharedResPath != null) return sharedResPath;

                // get the shared folder path
                sharedResPath = PlatformConfig.GetEnv("TZ_USER_SHARE") + "/.notification";
                NotiLogger.Info("shared dir:" + sharedResPath);

                // Creating the folder here lets callers write files into it right after the first
                // read.
                if (!Directory.Exists(sharedResPath))
                {
                    Directory.CreateDirectory(sharedResPath);
                    NotiLogger.Info("created shared dir");
                }

                return sharedResPath;
            }
        }

        /// <summary>
        /// The handler only logs the new theme name; no images are reloaded by it.
        /// </summary>
        public static void RegisterThemeChangeEvent()
        {
            ThemeHelper.Instance.ThemeChanged += OnThemeChanged;
        }

        private static void OnThemeChanged(object sender, string e)
        {
            NotiLogger.Info("Current Theme : " + e);
        }
    }
}
