/*
 * Resolves and stores the paths that DB exposes: the package root, its res folder and the data
 * folder, and then makes sure the data folder exists. It runs once per process, and later calls
 * return at once even if they pass other arguments. The PATH_DATA getter in the other part of DB
 * throws until this method has set _PATH_DATA.
 */
using System;
using System.IO;
using Tizen.Applications;
using FSLogger = Tizen.TV.Service.CoBA.Common.FSLogger;

namespace Tizen.TV.Service.VIV
{
    public sealed partial class DB
    {
        public static string PACKAGE_NAME = "Please invoke the Initialize function";
        public static string PATH_ROOT = null;
        public static string PATH_RES = null;

        private static string _PATH_DATA = null;

        private static bool initialized = false;

        internal static void Initialize(string packageName, Tizen.Applications.DirectoryInfo info)
        {
            // The flag is set before any work, so if GetPackage throws, later calls still return
            // early and the paths stay unset.
            if (initialized) return;
            initialized = true;

            PACKAGE_NAME = packageName;

            FSLogger.Debug("!!");

            var pkgInfo = PackageManager.GetPackage(PACKAGE_NAME);
            PATH_ROOT = pkgInfo.RootPath + "/";
            PATH_RES = PATH_ROOT + "res/";

            if (info != null)
            {
                _PATH_DATA = info.Data;
            }else
            {
                // With no DirectoryInfo, the path is built from the package name under a fixed
                // prefix; for example "pkg" gives /home/owner/apps_rw/pkg/data/.
                _PATH_DATA = @"/home/owner/apps_rw/" + packageName + @"/data/";
            }

            FSLogger.Debug("Initialize ROOT: " + PATH_ROOT);
            FSLogger.Debug("Initialize DATA: " + PATH_DATA);

            // Failures while creating the folder are logged and swallowed, so Initialize still
            // returns normally.
            try
            {
                global::System.IO.DirectoryInfo fileInfo = new global::System.IO.DirectoryInfo(PATH_DATA);
                if (!fileInfo.Exists)
                {
                    fileInfo.Create();
                }
            }
            catch (Exception e)
            {
                FSLogger.Exception(e);
            }
        }
    }
}
