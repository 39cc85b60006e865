/*
 * Holds package-wide constants and resolves the package's install path lazily through
 * PackageManagerAgent, caching and logging it after the first lookup.
 */
using Tizen.TV.Service.CoBA.Common;

namespace Tizen.TV.Service.ViewPlugin.Page
{
    internal static class Globals
    {
        public static readonly string PACKAGE_ID = "com.quavilor.tv.coba.edenview";
        private static string basePath = null;
        public static string BASE_PATH
        {
            get
            {
                if (basePath == null)
                {
                    basePath = PackageManagerAgent.GetInstance().Path(PACKAGE_ID);
                    FSLogger.Debug("[" + PACKAGE_ID + "] Base Path : [" + basePath + "]");
                }
                return basePath;
            }
        }

        /// <summary>
        /// Static initializers run in text order, so basePath is already null here and this first
        /// BASE_PATH read performs the lookup.
        /// </summary>
        public static readonly string SHARED_LIB_PATH = BASE_PATH + "/shared/res/";
        public static readonly string TEXT_RESOURCE_LOCAL_DLL = "TextResourcePresentation.resources.dll";
    }
}
