/*
 * Resolves localized text for the apps component from satellite resource assemblies. Each Text
 * call reads the current menu language and makes sure that language's
 * TextResourceApps.resources.dll is loaded from under BASE_PATH. It then asks the Resources
 * class's ResourceManager for the key in that culture. Package paths are looked up once from the
 * package manager and cached in static fields. dllCultures remembers the locales already loaded,
 * so a loaded locale is not loaded again.
 */
using System;
using System.Runtime.Loader;
using System.Globalization;
using System.Reflection;
using System.Collections.Generic;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.UIFW.UIConfig;
using Tizen.TV.Application.Utility;
using Tizen.Tv.App.CoBA.Text.Apps;


namespace Tizen.Tv.App.CoBA.Components.Apps
{
    public partial class ResourceApps
    {
        private static class ResourceHelper
        {
            private static readonly string TEXT_RESOURCE_LOCAL_DLL = "TextResourceApps.resources.dll";
            /// <summary>
            /// Holds the locale folder names already loaded. A name is added only after a
            /// successful load, so a locale that failed to load is retried on every Text call.
            /// </summary>
            private static List<string> dllCultures = new List<string>();

            public static readonly string PACKAGE_ID = "com.quavilor.tv.coba.apps";
            private static string basePath = null;
            private static string resourceePath = null;

            /// <summary>
            /// Computed on first read and cached, so later reads return the same string. The value
            /// ends with a slash, in the form "&lt;package path&gt;/shared/res/".
            /// </summary>
            public static string BASE_PATH
            {
                get
                {
                    if (basePath == null)
                    {
                        basePath = PackageManagerAgent.GetInstance().Path(PACKAGE_ID) + "/shared/res/";
                        FSLogger.DebugC("[%s1] Base Path : [%s2]", s1: PACKAGE_ID, s2: basePath);
                    }
                    return basePath;
                }
            }

            /// <summary>
            /// Returns null for a null key, for a key with no entry, or when the lookup throws, in
            /// which case the exception is logged. The satellite assembly is loaded before the
            /// lookup so that ResourceManager can find the culture's resources. If that load fails,
            /// ResourceManager falls back to parent or neutral cultures in its usual way.
            /// </summary>
            public static string Text(string propertyName)
            {
                FSLogger.DebugC("Ver.2");
                if (propertyName == null)
                {
                    FSLogger.DebugC("No Property Name ==> return...");
                    return null;
                }

                string menuLanguage = Singleton<MenuLanguageUtil>.GetInstance().MenuLanguage();
                CultureInfo cultureInfo = LanguageUtil.ConvertTizenLocaleToCultureInfo(menuLanguage);
                LoadTextResourceByCultureInfo(menuLanguage);

                string resourceString = null;
                try
                {
                    resourceString = Tizen.Tv.App.CoBA.Text.Apps.Resources.ResourceManager.GetString(propertyName, cultureInfo);
                    FSLogger.DebugC(" %s1 - %s2 : %s3", s1: cultureInfo?.ToString(), s2: propertyName, s3: resourceString);
                }
                catch (Exception e)
                {
                    FSLogger.Exception(e);
                }

                return resourceString;
            }

            /// <summary>
            /// For example, if the menu language converts to "ko-KR", the file loaded is BASE_PATH
            /// + "/ko-KR/TextResourceApps.resources.dll". Errors are logged and swallowed, so Text
            /// still goes on to the lookup.
            /// </summary>
            private static void LoadTextResourceByCultureInfo(string menuLanguage)
            {
                try
                {
                    string assembliesPath = LanguageUtil.ConvertTizenLocaleToDotnetLocale(menuLanguage);

                    if (dllCultures.Contains(assembliesPath))
                    {
                        FSLogger.DebugC("[%s1] resource already loaded", s1: assembliesPath);
                        return;
                    }

                    string dllPath = BASE_PATH + "/" + assembliesPath + "/";

                    FSLogger.DebugC("Load dll path : %s1", s1: dllPath);
                    Assembly cAssembly = AssemblyLoadContext.Default.LoadFromAssemblyPath(dllPath + TEXT_RESOURCE_LOCAL_DLL);
                    if (cAssembly == null)
                    {
                        FSLogger.ErrorC("Failed LoadFromAssemblyPath");
                        return;
                    }
                    FSLogger.ErrorC(cAssembly.FullName);

                    dllCultures.Add(assembliesPath);
                }
                catch (Exception e)
                {
                    FSLogger.Error(e);
                }

            }


            /// <summary>
            /// For example, image "bg" resolves to FLUX/bg.png under the PRINCIPLE resources on
            /// Tizen Lite and to FLUX/bg.svg otherwise.
            /// </summary>
            public static string GetPrincipleFluxPath(string image)
            {
                if (FSSystemProperty.IsTizenLite)
                {
                    return ResourceUtility.GetResourcePath("PRINCIPLE", "FLUX/" + image + ".png");
                }
                else
                {
                    return ResourceUtility.GetResourcePath("PRINCIPLE", "FLUX/" + image + ".svg");
                }
            }

            public static string GetResourcePath(string image)
            {
                return ResourceUtility.GetResourcePath(PACKAGE_ID, image);
            }

            /// <summary>
            /// Works like BASE_PATH, but for the package whose id is PACKAGE_ID plus ".res.normal".
            /// The path is resolved once and cached.
            /// </summary>
            public static string RESOURCE_PATH
            {
                get
                {
                    if (resourceePath == null)
                    {
                        var packageId = PACKAGE_ID + ".res.normal";

                        resourceePath = PackageManagerAgent.GetInstance().Path(packageId) + "/shared/res/";
                        FSLogger.DebugC("[%s1] Resource Path : [%s2]", s1: packageId, s2: resourceePath);
                    }
                    return resourceePath;
                }
            }
        }
    }
}
