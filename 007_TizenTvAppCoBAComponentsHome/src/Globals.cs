/*
 * Holds the package-wide constants for this home component: the package id, its install path, the
 * shared resource folder with its assembly names, and two live TV component ids.
 */
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core;

namespace Tizen.Tv.App.CoBA.Components.Home
{
    public static class Globals
    {
        public static readonly string PACKAGE_ID = "com.quavilor.tv.coba.newhome";
        private static string basePath = null;
        public static string BASE_PATH
        {
            get
            {
                // The path is fetched once and cached; if the lookup yields null, it is retried on
                // the next read.
                if (null == basePath)
                {
                    basePath = PackageManagerAgent.GetInstance().Path(PACKAGE_ID);
                    FSLogger.DebugC("[%s1] Base Path : [%s2]", PACKAGE_ID, basePath);
                }
                return basePath;
            }
        }

        /// <summary>
        /// Static initializers run in textual order, so PACKAGE_ID and basePath are already set
        /// when this reads BASE_PATH; placed above them, it would look up a null package id.
        /// </summary>
        public static readonly string SHARED_LIB_PATH = BASE_PATH + "/shared/res/";

        public static readonly string RESOURCE_LOGIC_DLL = "ResourceHome.dll";
        public static readonly string TEXT_RESOURCE_DLL = "TextResourceHome.dll";
        public static readonly string TEXT_RESOURCE_LOCAL_DLL = "TextResourceHome.resources.dll";

        public static readonly string LIVETV_TV_ID = Component.ComponentID("s/livetv", "RF");
        public static readonly string LIVETV_TVPLUS_ID = Component.ComponentID("s/livetv", "TVPLUS");
    }
}
