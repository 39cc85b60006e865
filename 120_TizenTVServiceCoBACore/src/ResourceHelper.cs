/*
 * A singleton loads a text resource assembly and looks up localized strings by key for the current
 * menu language. BasePath is resolved lazily: it uses the fixed directory if the primary dll
 * exists there, and otherwise a configured path. The constructor loads the primary assembly and
 * builds a ResourceManager on it. Text then ensures the satellite assembly for the menu language
 * is loaded, once per language as tracked in dllCultures, before calling GetString with the
 * matching culture. A lookup exception is logged and gives null.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Runtime.Loader;
using System.Resources;
using Tizen.TV.Application.Utility;
using Tizen.TV.Service.CoBA.Common;

namespace Tizen.TV.Service.CoBA.Core
{
    internal class ResourceHelper : Singleton<ResourceHelper>
    {
        private static readonly string TEXT_RESOURCE_NAMESPACE = "Tizen.TV.Service.CoBA.Core.Text.Resources";
        private static readonly string BASE_PATH = "/usr/share/dotnet.tizen/tvappapi";
        private static readonly string TEXT_RESOURCE_PRIMARY_DLL = "Tizen.TV.Service.CoBA.Core.Text.dll";
        private static readonly string TEXT_RESOURCE_LOCAL_DLL = "Tizen.TV.Service.CoBA.Core.Text.resources.dll";

        private static string basePath = null;
        /// <summary>
        /// A null or empty result is not cached, so when both sources fail each later access
        /// repeats the file check and the config read.
        /// </summary>
        private static string BasePath
        {
            get
            {
                if (string.IsNullOrEmpty(basePath) == true)
                {
                    if (File.Exists(BASE_PATH + "/" + TEXT_RESOURCE_PRIMARY_DLL) == true)
                    {
                        basePath = BASE_PATH;
                    }
                    else
                    {
                        if (FSConfigAdapter.GetInstance().GetConfigStr(FSConfigAdapter.StrKey.TizenApiPath, out basePath) == false)
                        {
                            FSLogger.Exception(new Exception("Cannot get [db/dotnet-tv/tizen_api_path]"));
                        }
                    }
                    FSLogger.DebugC("CoBA Resource Path: [%s1]", basePath);
                }

                return basePath;
            }
        }

        private List<string> dllCultures = new List<string>();
        private global::System.Resources.ResourceManager resourceManager = null;

        /// <summary>
        /// This runs inside a timing scope. A failure to load the primary dll propagates out of
        /// construction, so no instance is created.
        /// </summary>
        private ResourceHelper()
        {
            using( new CheckTime("Create ResourceHelper"))
            {
                string primaryDll = BasePath + "/" + TEXT_RESOURCE_PRIMARY_DLL;

                Assembly assemblyPrimary = AssemblyLoadContext.Default.LoadFromAssemblyPath(primaryDll);
                if (assemblyPrimary == null)
                {
                    throw new Exception("primaryDll is not null!");
                }

                // The manager is bound to the primary assembly under the Text.Resources base name;
                // GetString later resolves culture-specific strings against it.
                resourceManager = new global::System.Resources.ResourceManager(TEXT_RESOURCE_NAMESPACE, assemblyPrimary);
            }
        }

        /// <summary>
        /// A null key returns null before the singleton is touched. The menu language is read on
        /// every call, so a language change takes effect on the next lookup.
        /// </summary>
        public static string Text(string propertyName)
        {
            if (propertyName == null)
            {
                FSLogger.DebugC("No Property Name ==> return...");
                return null;
            }

            string strMenuLanguage = MenuLanguageUtil.GetInstance().MenuLanguage();
            CultureInfo cultureInfo = LanguageUtil.ConvertTizenLocaleToCultureInfo(strMenuLanguage);

            // This must run before GetString so that the satellite for the language is loaded
            // first.
            ResourceHelper.GetInstance().LoadTextResource(strMenuLanguage);

            String text = null;
            try
            {
                // ResourceManager.GetString returns null for a key it cannot find, and exceptions
                // are caught and logged, so callers may receive null and concatenate or format it.
                text = ResourceHelper.GetInstance().resourceManager.GetString(propertyName, cultureInfo);
                FSLogger.DebugC(string.Format("  {0} - {1} : {2}", cultureInfo, propertyName, text));
            }
            catch (Exception e)
            {
                FSLogger.Exception(e);
            }

            return text;
        }

        /// <summary>
        /// The Tizen locale string is the dllCultures key. The file path uses the converted .NET
        /// locale, in the form BasePath/&lt;dotnet
        /// locale&gt;/Tizen.TV.Service.CoBA.Core.Text.resources.dll.
        /// </summary>
        private void LoadTextResource(string menuLanguage)
        {
            try
            {
                if (dllCultures.Contains(menuLanguage))
                {
                    FSLogger.DebugC("[%s1] resource already loaded", menuLanguage);
                }
                else
                {
                    string dotnetLocale = LanguageUtil.ConvertTizenLocaleToDotnetLocale(menuLanguage);
                    string localDll = BasePath + "/" + dotnetLocale + "/" + TEXT_RESOURCE_LOCAL_DLL;

                    Assembly assemblyLocal = AssemblyLoadContext.Default.LoadFromAssemblyPath(localDll);

                    FSLogger.DebugC("Load dll: %s1", localDll);

                    if (assemblyLocal == null)
                    {
                        FSLogger.ErrorC("Failed LoadFromAssemblyPath");
                    }
                    else
                    {
                        FSLogger.ErrorC(assemblyLocal.FullName);
                        // A language is recorded only after a successful load, so an exception,
                        // such as a missing file, is logged and the load is tried again on the
                        // next Text call.
                        dllCultures.Add(menuLanguage);
                    }
                }
            }
            catch (Exception e)
            {
                FSLogger.Error(e);
            }
        }
    }
}
