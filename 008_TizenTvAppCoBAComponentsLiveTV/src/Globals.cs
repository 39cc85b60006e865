/*
 * Finds the package's install root once through PackageManagerAgent, then builds the shared
 * resource folder and the two resource assembly names from it.
 */
using Tizen.TV.Service.CoBA.Common;

namespace Tizen.Tv.App.CoBA.Components.LiveTV
{
    /// <summary>
    /// The package's paths and the resource assemblies Factory loads from its shared/res.
    /// </summary>
    public static class Globals
    {
        public static readonly string PACKAGE_ID = "com.quavilor.tv.coba.livetv";
        private static string basePath = null;
        public static string BASE_PATH
        {
            get
            {
                if (null == basePath)
                {
                    basePath = PackageManagerAgent.GetInstance().Path(PACKAGE_ID);
                    FSLogger.DebugC("[%s1] Base Path : [%s2]", PACKAGE_ID, basePath);
                }
                return basePath;
            }
        }

        /// <summary>
        /// Static initializers run in text order, so PACKAGE_ID and basePath are already set when
        /// this reads BASE_PATH, and the first use of Globals therefore runs the package lookup.
        /// </summary>
        public static readonly string SHARED_LIB_PATH = BASE_PATH + "/shared/res/";

        public static readonly string RESOURCE_LOGIC_DLL = "ResourceLiveTV.dll";
        public static readonly string TEXT_RESOURCE_DLL = "TextResourceLiveTV.dll";
    }
}
