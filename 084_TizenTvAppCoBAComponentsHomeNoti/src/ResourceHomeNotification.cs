/*
 * Builds the JSON description of a notification preview item for a menu, carrying the notification
 * count as a badge and a localized tooltip. Image paths come from the package's shared resource
 * folder, whose location is looked up once and cached. Before a localized string is read, the
 * satellite resource assembly for the current menu language is loaded from a per-locale subfolder.
 * Locales are recorded only after a load succeeds, so a failed load is attempted again on the next
 * call.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Tizen.TV.Service.CoBA.Common;
using System;
using System.Globalization;
using System.Reflection;
using System.Runtime.Loader;
using Tizen.Applications;
using Tizen.TV.Application.Utility;
using Tizen.TV.UIFW.UIConfig;

namespace Tizen.Tv.App.CoBA.Components.HomeNotification
{
    public static class ResourceHomeNotification
    {
        public static readonly string PACKAGE_ID = "com.quavilor.tv.coba.home-notification";
        /// <summary>
        /// Null means the package has not been looked up yet; once set, the value is kept for the
        /// life of the process.
        /// </summary>
        private static string basePath = null;
        private static string BASE_PATH
        {
            get
            {
                if (null == basePath)
                {
                    Package package = PackageManager.GetPackage(PACKAGE_ID);
                    // If the package is not found, the interpolated root is empty, so the cached
                    // path begins directly with /shared/res/ and stays that way.
                    basePath = $"{package?.RootPath}/shared/res/";
                    FSLogger.DebugC("[%s1] Resource Base Path : [%s2]", s1: PACKAGE_ID, s2: basePath);
                }
                return basePath;
            }
        }

        /// <summary>
        /// Json.NET writes these public fields under their own names, so the field names are the
        /// keys in the output; unset fields are written as null or false.
        /// </summary>
        private class UIData
        {
            public string title = null;
            public string subtitle = null;
            public string focused_icon = null;
            public string unfocused_icon = null;
            public string focused_bg_icon = null;
            public string unfocused_bg_icon = null;
            public bool item_separator = false;
            public bool default_focus = false;
            public string type;
            public JObject extension = null;
        }

        /// <summary>
        /// For a count of 3 the extension object becomes badge_number 3, auto_bg_color true and
        /// tooltip_msg set to the localized text. The visible title is left empty.
        /// </summary>
        public static string CreateNotificationUIJsonData(int notificationCount)
        {
            FSLogger.InfoC("PreviewData");
            string title = ResourceHelper.Text("COM_SID_VOICE_NOTIFICATION");
            UIData data = new UIData
            {
                type = "MenuTopPreview",
                title = "",
                focused_icon = ResourceUtility.GetResourcePath(PACKAGE_ID, "eden_i_icon_noti.svg"),
                focused_bg_icon = $"{BASE_PATH}Resource/mask_profile_f.png",
                unfocused_bg_icon = $"{BASE_PATH}Resource/mask_profile_n.png",
                extension = new JObject
                {
                    { "badge_number", notificationCount }, 
                    { "auto_bg_color", true }, 
                    { "tooltip_msg", title }
                }
            };

            string jsonString = JsonConvert.SerializeObject(data);
            FSLogger.DebugC("%s1", s1: jsonString);

            return jsonString;
        }

        private static class ResourceHelper
        {
            private static readonly string TEXT_RESOURCE_LOCAL_DLL = "TextResourceHomeNotification.resources.dll";
            /// <summary>
            /// Shared across all calls; it holds the .NET locale names whose resource assembly has
            /// been loaded successfully.
            /// </summary>
            private static readonly List<string> loadedSatelliteDlls = new List<string>();

            public static string Text(string propertyName)
            {
                if (propertyName == null)
                {
                    FSLogger.DebugC($"No Property Name ==> return...");
                    return null;
                }

                // The menu language is read on every call, so a language change takes effect on
                // the next lookup.
                FSConfigAdapter.GetInstance().GetConfigStr(FSConfigAdapter.StrKey.MenuLanguage, out string menuLanguage);
                CultureInfo culture = new CultureInfo(LanguageUtil.ConvertTizenLocaleToDotnetLocale(menuLanguage));
                // The satellite assembly has to be loaded before GetString, so that the resource
                // manager can find the strings for this culture.
                LoadTextResourceByCultureInfo(menuLanguage);
                string text = null;
                try
                {
                    text = CoBA.Text.HomeNotification.Resources.ResourceManager.GetString(propertyName, culture);
                    FSLogger.DebugC(" %s1 - %s2 : %s3", s1: culture.ToString(), s2: propertyName, s3: text);
                }
                catch (Exception ex)
                {
                    // On any lookup failure, the exception is logged and null is returned.
                    FSLogger.Exception(ex);
                }

                return text;
            }

            private static void LoadTextResourceByCultureInfo(string menuLanguage)
            {
                try
                {
                    string localeName = LanguageUtil.ConvertTizenLocaleToDotnetLocale(menuLanguage);
                    if (loadedSatelliteDlls.Contains(localeName))
                    {
                        FSLogger.DebugC($"[%s1] resource already loaded", s1: localeName);
                        return;
                    }

                    // The resulting path has the form base path, locale name, then the DLL file
                    // name.
                    string dllPath = $"{BASE_PATH}/{localeName}/";
                    FSLogger.DebugC($"Load dll path : %s1", s1: dllPath);

                    Assembly assm = AssemblyLoadContext.Default.LoadFromAssemblyPath(dllPath + TEXT_RESOURCE_LOCAL_DLL);
                    if (assm == null)
                    {
                        FSLogger.ErrorC($"Failed LoadFromAssemblyPath");
                        return;
                    }

                    FSLogger.ErrorC($"%s1", s1: assm.FullName);
                    // Reached only when the load returns an assembly; exceptions skip this, so
                    // that locale is not marked as loaded.
                    loadedSatelliteDlls.Add(localeName);
                }
                catch (Exception e)
                {
                    FSLogger.Error(e);
                }
            }
        }
    }
}
