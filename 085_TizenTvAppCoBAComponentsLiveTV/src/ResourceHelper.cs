/*
 * Resolves image file paths and localized strings for the Live TV component. GetResourcePath joins
 * a folder prefix and a file name. For the principle marker it uses the common resource store; for
 * any other folder it looks under this package's id. Text reads the menu language and has
 * LoadTextResourceByCultureInfo load that locale's satellite text assembly before it looks the key
 * up for the matching culture. A static list shared by all calls records loaded locales, so a
 * locale that loaded once is skipped after that. Failures are logged and give back an empty path
 * or null instead of an exception.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Resources;
using Tizen.TV.Application.Utility;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.UIFW.UIConfig;

namespace Tizen.Tv.App.CoBA.Components.LiveTV
{
    public static class ResourceHelper
    {
        #region Constants and Static Variables
        public static readonly string PACKAGE_ID = "com.quavilor.tv.coba.livetv";
        private static readonly string TEXT_RESOURCE_LOCAL_DLL = "TextResourceLiveTV.resources.dll";
        /// <summary>
        /// Locales whose text assembly has loaded. A locale is added only after a successful load,
        /// so a locale that failed is tried again on the next Text call.
        /// </summary>
        private static List<string> dllCultures = new List<string>();
        #endregion

        #region Static Utility Methods
        /// <summary>
        /// Get Resource Path Your Package
        /// </summary>
        /// <param name="fileName"> imgae file name</param>
        /// <param name="resourcePath"> image file directory in your package</param>
        /// <return> Full Qualified image file path </return>
        public static string GetResourcePath(string fileName, string resourcePath)
        {
            // Stays empty if the lookup throws, so callers get "" instead of an exception.
            string fullQualifiedImagePath = "";
            try
            {
                // The principle folder ignores the package id and passes only the bare file name
                // to the common resource lookup.
                if (resourcePath == ResourcePath.PRINCIPLE_PATH)
                {
                    fullQualifiedImagePath = ResourceUtility.GetCommonResourcePath(fileName);
                }
                else if (resourcePath == ResourcePath.HOME_PATH)
                {
                    // A name with neither .webp nor .svg in it gets an extension: "logo" becomes
                    // "logo.webp" on Tizen Lite and "logo.svg" elsewhere, giving "HOME/logo.svg".
                    // A null name throws here, so the result is an empty path.
                    fileName = (fileName.Contains(".webp") || fileName.Contains(".svg")) ? fileName : (fileName + (FSSystemProperty.IsTizenLite ? ".webp" : ".svg"));
                    fullQualifiedImagePath = ResourceUtility.GetResourcePath(PACKAGE_ID, (resourcePath + fileName));
                }
                else
                {
                    fullQualifiedImagePath = ResourceUtility.GetResourcePath(PACKAGE_ID, (resourcePath + fileName));
                }
                // Logs the name after any extension was added.
                FSLogger.DebugC($"[{fileName}] -> [{fullQualifiedImagePath}]");
            }
            catch (Exception ex)
            {
                FSLogger.Error(ex);
            }
            return fullQualifiedImagePath;
        }

        /// <summary>
        /// Get Resource Path of Common Service tag
        /// </summary>
        /// <param name="serviceTag"> service tag of the package</param>
        /// <param name="iconName"> registered icon name in Icon.json</param>
        /// <return> Full Qualified image file path </return>
        public static string GetCommonServiceRsourcePath(string serviceTag, string iconName)
        {
            string fullQualifiedImagePath = "";
            try
            {
                fullQualifiedImagePath = ResourceUtility.GetCommonServiceResourcePath(serviceTag, iconName);
                FSLogger.DebugC($"[{serviceTag}, {iconName}] -> [{fullQualifiedImagePath}]");
            }
            catch (Exception ex)
            {
                FSLogger.Error(ex);
            }
            return fullQualifiedImagePath;
        }

        /// <summary>
        /// Get Text Resource Your Package
        /// </summary>
        /// <param name="propertyName"> text resource key</param>
        /// <return> Localized text, or null if not found </return>
        public static string Text(string propertyName)
        {
            // A null key returns null before the menu language is read or any assembly is loaded.
            if (propertyName == null)
            {
                FSLogger.DebugC($"No Property Name ==> return...");
                return null;
            }

            string menuLanguage = Singleton<MenuLanguageUtil>.GetInstance().MenuLanguage();
            CultureInfo culture = LanguageUtil.ConvertTizenLocaleToCultureInfo(menuLanguage);
            // Runs before GetString so the satellite assembly for the current menu language is
            // loaded into the default load context. Later calls for the same locale return early.
            LoadTextResourceByCultureInfo(menuLanguage);
            string text = null;
            try
            {
                // A missing key and a lookup exception both leave text null, and null is returned.
                text = Tizen.Tv.App.CoBA.Text.LiveTV.Resources.ResourceManager.GetString(propertyName, culture);
                FSLogger.DebugC($" {culture} - {propertyName} : {text}");
            }
            catch (Exception e)
            {
                FSLogger.Exception(e);
            }
            return text;
        }

        private static void LoadTextResourceByCultureInfo(string menuLanguage)
        {
            try
            {
                string dotnetLocale = LanguageUtil.ConvertTizenLocaleToDotnetLocale(menuLanguage);
                // The locale is already recorded, so the same file is not loaded a second time.
                if (dllCultures.Contains(dotnetLocale))
                {
                    FSLogger.DebugC($"[{dotnetLocale}] resource already loaded");
                    return;
                }

                // Load TextResourceLiveTV.resources.dll
                string dllPath = ResourceLiveTV.RESOURCE_BASE_PATH + "/" + dotnetLocale + "/";
                FSLogger.DebugC($"Load dll path : {dllPath}");
                // The file is <RESOURCE_BASE_PATH>/<dotnet
                // locale>/TextResourceLiveTV.resources.dll. A missing file throws and is logged in
                // the catch, so the locale is not recorded.
                var assembly = global::System.Runtime.Loader.AssemblyLoadContext.Default.LoadFromAssemblyPath(dllPath + TEXT_RESOURCE_LOCAL_DLL);
                if (assembly == null)
                {
                    FSLogger.ErrorC($"Failed LoadFromAssemblyPath");
                    return;
                }

                FSLogger.ErrorC($"{assembly.FullName}");
                dllCultures.Add(dotnetLocale);
            }
            catch (Exception e)
            {
                FSLogger.Error(e);
            }
        }
        #endregion
    }
}
