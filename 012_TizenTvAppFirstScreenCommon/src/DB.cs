/*
 * Holds process-wide paths for one package: its root, its res folder and a writable data folder,
 * all filled by a single Initialize call that also initializes the CoBA DB with the same
 * arguments. PATH_DATA throws until Initialize has set it, and the data folder is created if
 * absent, with any failure only logged.
 */
using System;
using System.IO;
using Tizen.Applications;

namespace Tizen.Tv.App.FirstScreen.Common
{
	public class DB
	{       
        public static string PACKAGE_NAME="Please invoke the Initialize function";

        //! data path
        private static string _PATH_DATA = null;
        public static string PATH_DATA
        {
            get
            {
                if (_PATH_DATA == null)
                    throw new System.Exception("Please call DB.Initialize  function");
                return _PATH_DATA;
            }
        }
        public static string PATH_ROOT = null;
        public static string PATH_RES = null;
        public static bool initialized = false;

        public static void Initialize(string packageName, Tizen.Applications.DirectoryInfo info = null)
        {
            if (initialized == true)
            {
                return;
            }

            // The flag is set before any work, so a later call returns at once even if this one
            // threw partway and left PATH_DATA unset.
            initialized = true;
            Tizen.TV.Service.CoBA.Common.DB.Initialize(packageName, info);
            PACKAGE_NAME = packageName;

            Logger.Debug("!!");

            Package pkg = PackageManager.GetPackage(PACKAGE_NAME);
            PATH_ROOT = pkg.RootPath + "/";
            PATH_RES = PATH_ROOT + "res/";

            if (info != null)
            {
                _PATH_DATA = info.Data;
            }
            else
            {
                // Without a DirectoryInfo the data path is built by hand, e.g. package "a.b" gives
                // "/home/owner/apps_rw/a.b/data/".
                _PATH_DATA = "/home/owner/apps_rw/" + packageName + "/data/";
            }

            Logger.Debug("Initialize ROOT: " + PATH_ROOT);
            Logger.Debug("Initialize DATA: " + PATH_DATA);

            // create data directory
            try
            {
                System.IO.DirectoryInfo dInfo = new System.IO.DirectoryInfo(PATH_DATA);
                if (!dInfo.Exists) dInfo.Create();
            }
            catch (System.Exception e)
            {
                Logger.Exception(e);
            }
        }
    }
}
