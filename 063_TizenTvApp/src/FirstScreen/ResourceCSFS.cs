/*
 * Turns enum values into localized display strings and into resource file paths for the first
 * screen. Text maps each TextType to a resource key and passes it to the nested
 * ResourceHelper.Text, which reads the current menu language, converts it to a CultureInfo and
 * looks the key up in the Resources manager. Image builds a file name and resolves it inside the
 * package through ResourceUtility; for most icons the extension is png on lite systems and svg
 * otherwise. Prepare only logs BASE_PATH, which makes the lazily cached base path get computed.
 * Enum values with no matching case are logged and return an empty string.
 */
using Tizen.TV.Application.Utility;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.UIFW.UIConfig;
using Tizen.Tv.App.CoBA.Text.CSFS;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace Tizen.Tv.App.FirstScreen
{
    /// <summary>
    /// Holds only static members; the only stored state is the nested helper's cached base path.
    /// </summary>
    public class ResourceCSFS
    {
        /// <summary>
        /// Numbers follow declaration order from 0, so TOPBANNER_SETUP_SUBTITLE2 is 7 even though
        /// the switch in Text handles it right after SUBTITLE_MAIN.
        /// </summary>
        public enum TextType
        {
            TOPBANNER_SETUP_TITLE = 0,
            TOPBANNER_SETUP_SUBTITLE_MAIN,
            TOPBANNER_SETUP_SUBTITLE_OTHER_SUB_1,
            TOPBANNER_SETUP_SUBTITLE_OTHER_SUB_2,
            TOPBANNER_SETUP_SUBTITLE_FUNCTION_SUB_1,
            TOPBANNER_SETUP_SUBTITLE_FUNCTION_SUB_2,
            TOPBANNER_SETUP_SUBTITLE_FUNCTION_SUB_3,
            TOPBANNER_SETUP_SUBTITLE2,
            TOPBANNER_SETUP_BUTTON,
            TOPBANNER_DEFAULT_TITLE,
            TOPBANNER_DEFAULT_SUBTITLE,
            EDIT_TOOLTIP,
            MEDIA,
            MENU
        };

        /// <summary>
        /// Can return null as well as text: ResourceHelper.Text yields null when the lookup throws
        /// or the key has no entry. An empty string means the value matched no member.
        /// </summary>
        public static string Text(TextType type)
        {
            switch (type)
            {
                case TextType.TOPBANNER_SETUP_TITLE:
                    return ResourceHelper.Text("TV_SID_HOME_CBOCT_WELCOME_EVERYTHING_ORGANIZED_FOR_YOU");
                case TextType.TOPBANNER_SETUP_SUBTITLE_MAIN:
                    return ResourceHelper.Text("TV_SID_HOME_CBOCT_AGREEING_TNC_DO_THINGS_LIKE");
                case TextType.TOPBANNER_SETUP_SUBTITLE2:
                    return ResourceHelper.Text("COM_TV_SID_EDEN_TERMS_AND_POLISH_SETUP");
                case TextType.TOPBANNER_SETUP_SUBTITLE_OTHER_SUB_1:
                    return ResourceHelper.Text("TV_SID_HOME_CBOCT_ENJOY_VARIOUS_CONTETN_FROM_FAVORITE_CONTETN");
                case TextType.TOPBANNER_SETUP_SUBTITLE_OTHER_SUB_2:
                    return ResourceHelper.Text("TV_SID_HOME_CBOCT_DISCOVER_DIFF_APPS_SUCH_AS");
                case TextType.TOPBANNER_SETUP_SUBTITLE_FUNCTION_SUB_1:
                    return ResourceHelper.Text("TV_SID_HOME_CBOCT_DOWNLOAD_VARIOUS_APP_SUCH_AS_CONTENT_ABBR_IMG");
                case TextType.TOPBANNER_SETUP_SUBTITLE_FUNCTION_SUB_2:
                    return ResourceHelper.Text("TV_SID_HOME_CBOCT_SEARCH_CONTROL_SCREEN_EFFORTLESS_VA");
                case TextType.TOPBANNER_SETUP_SUBTITLE_FUNCTION_SUB_3:
                    return ResourceHelper.Text("TV_SID_HOME_CBOCT_CONNECT_MULTIPLE_DEVICES_HOME_IOT_HUB");

                case TextType.TOPBANNER_SETUP_BUTTON:
                    return ResourceHelper.Text("COM_STR_SETUP");

                case TextType.TOPBANNER_DEFAULT_TITLE:
                    return ResourceHelper.Text("TV_SID_HOME_CBNOV_EXPLORE_FAVORITE_CONTENT_QUICKLY_EASILY");
                case TextType.TOPBANNER_DEFAULT_SUBTITLE:
                    return ResourceHelper.Text("TV_SID_HOME_CBNOV_EVERYTHING_HERE_ENJOY_MSG");

                case TextType.EDIT_TOOLTIP:
                    return ResourceHelper.Text("TV_SID_HOME_CBAUG_LIST_EIDT");
                case TextType.MEDIA:
                    return ResourceHelper.Text("SID_MEDIA");
                case TextType.MENU:
                    return ResourceHelper.Text("COM_SID_ACCESSIBILITY_CAFEB_MENU");
                // Each of the 14 members has its own case, so only an integer cast to TextType
                // that matches no member, such as (TextType)99, arrives here.
                default:
                    FSLogger.Debug("Wrong type !!! : " + type.ToString());
                    return "";
            }
        }

        /// <summary>
        /// Also covers JSON resources (color table, lighting, loading) as well as images; values
        /// run from 0 to 11.
        /// </summary>
        public enum ImageType
        {
            SIDEBAR_MENU_ICON = 0,
            SIDEBAR_MEDIA_ICON,
            SIDEBAR_MEDIA_SELECTED_ICON,
            LAUNCHER_EDIT_ICON,
            LAUNCHER_APPS_ICON,
            TOPBANNER_SETUP_BG,
            TOPBANNER_DEFAULT_BG,

            MEDIA_COLOR_TABLE,
            MEDIA_LIGHTING,
            MEDIA_LIGHTING_PORTRAIT,
            LOADING_ICON,
            BG_ARROW_ICON
        };

        /// <summary>
        /// The extension is chosen on every call from FSSystemProperty.IsTizenLite. For example,
        /// SIDEBAR_MENU_ICON gives "home_i_icon_mode_menu.png" on a lite system and
        /// "home_i_icon_mode_menu.svg" otherwise.
        /// </summary>
        public static string Image(ImageType type)
        {
            switch (type)
            {
                case ImageType.SIDEBAR_MENU_ICON:
                    return ResourceUtility.GetResourcePath(ResourceHelper.PACKAGE_ID, "home_i_icon_mode_menu." + (FSSystemProperty.IsTizenLite ? "png" : "svg"));

                case ImageType.SIDEBAR_MEDIA_ICON:
                    return ResourceUtility.GetResourcePath(ResourceHelper.PACKAGE_ID, "home_i_icon_mode_media." + (FSSystemProperty.IsTizenLite ? "png" : "svg"));

                case ImageType.SIDEBAR_MEDIA_SELECTED_ICON:
                    return ResourceUtility.GetResourcePath(ResourceHelper.PACKAGE_ID, "home_i_icon_mode_selected_media." + (FSSystemProperty.IsTizenLite ? "png" : "svg"));

                case ImageType.LAUNCHER_EDIT_ICON:
                    return ResourceUtility.GetResourcePath(ResourceHelper.PACKAGE_ID, "home_i_icon_app_edit." + (FSSystemProperty.IsTizenLite ? "png" : "svg"));
                case ImageType.LAUNCHER_APPS_ICON:
                    return ResourceUtility.GetResourcePath(ResourceHelper.PACKAGE_ID, "home_i_icon_apps." + (FSSystemProperty.IsTizenLite ? "png" : "svg"));

                // Unlike the other banner and icon entries, the setup background is always png,
                // whatever the system type.
                case ImageType.TOPBANNER_SETUP_BG:
                    return ResourceUtility.GetResourcePath(ResourceHelper.PACKAGE_ID, "home_i_banner_tnc.png");
                case ImageType.TOPBANNER_DEFAULT_BG:
                    return ResourceUtility.GetResourcePath(ResourceHelper.PACKAGE_ID, "home_i_banner_default." + (FSSystemProperty.IsTizenLite ? "png" : "svg"));

                // JSON resources use fixed file names with no lite/non-lite switch.
                case ImageType.MEDIA_COLOR_TABLE:
                    return ResourceUtility.GetResourcePath(ResourceHelper.PACKAGE_ID, "HomeCustom_ColorTable.json");
                case ImageType.MEDIA_LIGHTING:
                    return ResourceUtility.GetResourcePath(ResourceHelper.PACKAGE_ID, "home_i_modelighting_media.json");
                case ImageType.MEDIA_LIGHTING_PORTRAIT:
                    return ResourceUtility.GetResourcePath(ResourceHelper.PACKAGE_ID, "home_i_modelighting_media_vertical.json");
                case ImageType.LOADING_ICON:
                    return ResourceUtility.GetResourcePath(ResourceHelper.PACKAGE_ID, "loading_media.json");
                case ImageType.BG_ARROW_ICON:
                    return ResourceUtility.GetResourcePath(ResourceHelper.PACKAGE_ID, "home_i_icon_system_bg_arrow." + (FSSystemProperty.IsTizenLite ? "png" : "svg"));
                // All 12 members have cases, so this branch is reached only for an out-of-range
                // cast.
                default:
                    FSLogger.Debug("Wrong type !!! : " + type.ToString());
                    return "";
            }
        }

        /// <summary>
        /// Reading BASE_PATH inside the log call runs the one-time package path query, so that
        /// query and its log happen here instead of at first later use.
        /// </summary>
        public static void Prepare()
        {
            FSLogger.Debug("ResourceHome BasePath: " + ResourceHelper.BASE_PATH);
        }

        /// <summary>
        /// Private to ResourceCSFS; only Text uses its lookup method, and only Prepare reads its
        /// path.
        /// </summary>
        private static class ResourceHelper
        {
            private static List<string> dllCultures = new List<string>();

            public static readonly string PACKAGE_ID = "com.quavilor.tv.csfs";

            /// <summary>
            /// Stays null until BASE_PATH is first read; after that the computed path is reused.
            /// </summary>
            private static string basePath = null;

            public static string BASE_PATH
            {
                get
                {
                    // The package's install path from PackageManagerAgent is followed by
                    // "/shared/res/" and cached, so later reads skip the query.
                    if (basePath == null)
                    {
                        basePath = PackageManagerAgent.GetInstance().Path(PACKAGE_ID) + "/shared/res/";
                        FSLogger.Debug("[" + PACKAGE_ID + "] Base Path : [" + basePath + "]");
                    }
                    return basePath;
                }
            }

            /// <summary>
            /// Returns the string for the current menu language, or null when the name is null, the
            /// key is missing or the lookup throws.
            /// </summary>
            public static string Text(string propertyName)
            {
                FSLogger.Debug("Ver.2");

                // A null name returns at once, before any locale work.
                if (propertyName == null)
                {
                    FSLogger.Debug("No Property Name ==> return...");
                    return null;
                }

                // The menu language is read on every call, so a language change takes effect on
                // the next lookup without any cache reset.
                string locale = Singleton<MenuLanguageUtil>.GetInstance().MenuLanguage();
                CultureInfo cultureInfo = LanguageUtil.ConvertTizenLocaleToCultureInfo(locale);
                string value = null;
                // Any exception from the lookup is logged and swallowed, and value stays null.
                // ResourceManager.GetString also returns null when the key is not found for the
                // culture or its fallbacks.
                try
                {
                    value = Resources.ResourceManager.GetString(propertyName, cultureInfo);
                    FSLogger.Debug($" {cultureInfo} - {propertyName} : {value}");
                }
                catch (Exception ex)
                {
                    FSLogger.Exception(ex);
                }
                return value;
            }
        }
    }
}
