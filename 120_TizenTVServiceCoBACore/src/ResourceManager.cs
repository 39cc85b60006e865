/*
 * Holds the shared resource directory of a resource package. SetPath resolves the package's
 * install path through PackageManagerAgent and stores it with "/shared/res/" appended, and Path
 * returns the stored value. BASE_PATH is static, so the last SetPath call applies to every caller.
 */
using System;
using Tizen.TV.Service.CoBA.Common;

namespace Tizen.TV.Service.CoBA.Core
{
    class ResourceManager : Singleton<ResourceManager>
    {
        private const string RES_PKG_FILENAME = ".resourcePackageName";

        static string BASE_PATH = "";

        private ResourceManager()
        {
        }

        public void SetPath(string packageName)
        {
            using (new CheckTime("SetResourePkgPath " + packageName))
            {
                string path = null;
                try
                {
                    bool update = false;
                    // An install path P becomes "P/shared/res/".
                    path = PackageManagerAgent.GetInstance().Path(packageName, ref update) + "/shared/res/";
                }
                catch (Exception e)
                {
                    FSLogger.ErrorC("[Resource] %s1 isn NOT installed. : %s2", packageName, e.Message);
                }
                // After a failed lookup path is still null, so a failed SetPath clears any earlier
                // value.
                BASE_PATH = path;
            }
        }

        public string Path()
        {
            using (new CheckTime("GetResourcePkgPath " + BASE_PATH))
            {
                // The error is only logged; a null or empty value is still returned, so callers
                // must check it.
                if (string.IsNullOrEmpty(BASE_PATH))
                {
                    FSLogger.ErrorC("Resource path is not set");
                }

                return BASE_PATH;
            }
        }
    }
}
