/*
 * Resolves localized text and resource paths for the setting package. Text reads the menu language
 * and converts it to a culture. It then makes sure that locale's satellite text assembly has been
 * loaded into the default load context. Finally it looks the key up in the resource manager.
 * Loaded locales are remembered in a shared list, so each locale's assembly is loaded at most once
 * after a successful load. BASE_PATH is computed lazily and reused.
 */
using System;
using System.Reflection;
using System.Collections.Generic;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.UIFW.UIConfig;
using Tizen.TV.Application.Utility;
using System.Globalization;
using System.Runtime.Loader;

namespace Tizen.Tv.App.CoBA.Components.Setting
{
    public static class ResourceSettingHelper
    {        
        /// <summary>
        /// The satellite assembly file looked for under each locale folder of BASE_PATH.
        /// </summary>
        private static readonly string TEXT_RESOURCE_LOCAL_DLL = "TextResourceSetting.resources.dll";

        /// <summary>
        /// Holds locales whose assembly loaded. A locale is added only after a successful load, so
        /// a failed load is retried on the next Text call.
        /// </summary>
        private static List<string> dllCultures = new List<string>();

        public static readonly string PACKAGE_ID =  "com.quavilor.tv.coba.setting";

        private static string basePath = null;

        public static string BASE_PATH{
            get
            {
                // The first read asks the package manager for the install path and caches it, and
                // later reads return the cached string.
                if(basePath == null)
                {
                    basePath = PackageManagerAgent.GetInstance().Path(PACKAGE_ID) + "/shared/res/";
                    FSLogger.DebugC("[%s1] Base Path : [%s2]", PACKAGE_ID, basePath);
                }
                
                return basePath;

            }
        }

        /// <summary>
        /// Reading BASE_PATH here forces the lazy path to be resolved and logged before any text is
        /// requested.
        /// </summary>
        public static void Prepare()
        {
            FSLogger.DebugC("ResourceSetting BasePath: %s1", BASE_PATH);
        }

        
        public static string Text(string propertyName)
        {
            FSLogger.DebugC("Ver.2");

            if (string.IsNullOrEmpty(propertyName))
            {
                // An empty key is rejected up front, so callers must always pass a real id.
                throw new Exception("propertyName should not null or empty");
            }

            var menuLanguage = Singleton<MenuLanguageUtil>.GetInstance().MenuLanguage();

            FSLogger.DebugC("menuLanguage: %s1", menuLanguage);

            CultureInfo cultureInfo = LanguageUtil.ConvertTizenLocaleToCultureInfo(menuLanguage);

            FSLogger.DebugC("cultureInfo: %s1", cultureInfo?.ToString());
            
            // This must run before GetString so the locale's satellite assembly is available to
            // the resource manager.
            LoadTextResourceByCultureInfo(menuLanguage);

            var result = "";
            
            try{
                result = Tv.App.CoBA.Text.Setting.Resources.ResourceManager.GetString(propertyName, cultureInfo);
                FSLogger.DebugC(" %s1 - %s2 : %s3", cultureInfo?.ToString(), propertyName, result);
            }catch(Exception e)
            {
                // Lookup errors are only logged. The empty result then triggers the throw below,
                // so a failing lookup still ends in an exception.
                FSLogger.Exception(e);
            }

            // A missing key and a failed lookup both end here. Text never returns an empty string.
            if (string.IsNullOrEmpty(result))
            {
                throw new Exception("result should not null or empty");
            }

            return result;
        }

        /// <summary>
        /// Converts the menu language to a .NET locale and loads the assembly at BASE_PATH/locale/.
        /// Every error is logged and swallowed, so Text goes on to the lookup either way.
        /// </summary>
        private static void LoadTextResourceByCultureInfo(string menuLanguage)
        {
            try{

                var locale = LanguageUtil.ConvertTizenLocaleToDotnetLocale(menuLanguage);

                if(dllCultures.Contains(locale))
                {
                    FSLogger.DebugC("[%s1] resource already loaded", locale);
                    return;
                }

                // BASE_PATH already ends in "/", so the path has a double slash. For a locale
                // "ko-KR" it becomes ".../shared/res//ko-KR/TextResourceSetting.resources.dll".
                var basePath = BASE_PATH + "/" + locale + "/";

                FSLogger.DebugC("Load dll path : %s1", basePath);
                Assembly asm = AssemblyLoadContext.Default.LoadFromAssemblyPath(basePath + TEXT_RESOURCE_LOCAL_DLL);
                if (asm == null)
                {
                    FSLogger.ErrorC("Failed LoadFromAssemblyPath");
                    return;
                }

                FSLogger.ErrorC(asm.FullName);

                // The locale is recorded only after the load returned an assembly, which prevents
                // reloading it on later calls.
                dllCultures.Add(locale);
            
            }catch(Exception e)
            {
                FSLogger.Error(e);
            }
        }
        
        /// <summary>
        /// Resolves the image from the common resources at Normal size, not from this package.
        /// </summary>
        public static string GetPrincipleFluxPath(string image)
        {
            return ResourceUtility.GetCommonResourcePath(image, ResourceUtility.ResourceSizes.Normal);
        }
        
        /// <summary>
        /// Resolves the image inside this package's resources, using PACKAGE_ID.
        /// </summary>
        public static string GetResourcePath(string image)
        {
            return ResourceUtility.GetResourcePath(PACKAGE_ID, image);
        }
    }
}
