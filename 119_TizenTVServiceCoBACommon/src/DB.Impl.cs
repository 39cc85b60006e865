/*
 * Holds process-wide paths for the package (data, shared-trusted, root and resource directories)
 * together with service-list column constants taken from ServiceDataTag. Initialize must run
 * before PATH_DATA or PATH_SHARED_TRUSTED is read, because those getters throw until their backing
 * fields are set. It runs at most once per process, even if it fails part way.
 */
using System;
using System.IO;
using Tizen.Applications;
using ServiceDataTag = Tizen.TV.Broadcast.TVService.Types.ServiceDataTag;

namespace Tizen.TV.Service.CoBA.Common
{
    using System = global::System;
    public sealed class DB
    {
        /// <summary>
        /// Holds a reminder message until Initialize replaces it with the real package name.
        /// </summary>
        public static string PACKAGE_NAME = "Please invoke the Initialize function";
        public static string PATH_ROOT = null;
        public static string PATH_RES = null;

        // Service-list columns (TV service ServiceDataTag values) the engine's TV-service
        // manager (120) queries by.
        public const int ID = (int)ServiceDataTag.ServiceID;
        public const int CHANNEL_TYPE = (int)ServiceDataTag.ChannelType;
        public const int DELETED = (int)ServiceDataTag.Eliminated;
        public const int ANTENNA_TYPE = (int)ServiceDataTag.RelatedAntennaMode;

        private static string _PATH_DATA = null;

        /// <summary>
        /// Throws a plain Exception while the backing field is null. That includes the case where
        /// Initialize received a DirectoryInfo whose Data is null.
        /// </summary>
        public static string PATH_DATA
        {
            get
            {
                if (_PATH_DATA == null)
                {
                    throw new Exception("Please call DB.Initialize  function");
                }
                return _PATH_DATA;
            }
        }

        private static string _PATH_SHARED_TRUSTED = null;

        public static string PATH_SHARED_TRUSTED
        {
            get
            {
                if (_PATH_SHARED_TRUSTED == null)
                {
                    throw new Exception("Please call DB.Initialize  function");
                }
                return _PATH_SHARED_TRUSTED;
            }
        }

        private static bool initialized = false;

        public static void Initialize(string packageName, Tizen.Applications.DirectoryInfo info = null)
        {
            FSPrivilegeUtil.PrivilegeChecker();
            // The flag is set before the try block, so a failed initialization is never retried. A
            // second call with a different package name is ignored.
            if (initialized) return;

            initialized = true;
            PACKAGE_NAME = packageName;
            FSLogger.DebugC("!!");

            try
            {
                if (info != null)
                {
                    _PATH_DATA = info.Data;
                    _PATH_SHARED_TRUSTED = info.SharedTrusted;
                }
                else
                {
                    // Without a DirectoryInfo, the paths follow the fixed layout
                    // "/home/owner/apps_rw/<packageName>/data/", with a trailing slash so file
                    // names can be appended directly.
                    _PATH_DATA = ("/home/owner/apps_rw/" + packageName + "/data/");
                    _PATH_SHARED_TRUSTED = ("/home/owner/apps_rw/" + packageName + "/shared/trusted/");
                }

                // The AUL_ROOT_PATH environment variable takes precedence. Only when it is null or
                // empty is the package looked up through PackageManager. Either way a trailing "/"
                // is added, so PATH_RES becomes "<root>/res/".
                PATH_ROOT = Environment.GetEnvironmentVariable("AUL_ROOT_PATH");

                if (string.IsNullOrEmpty(PATH_ROOT))
                {
                    FSLogger.Debug(".");
                    Package package = Tizen.Applications.PackageManager.GetPackage(PACKAGE_NAME);
                    PATH_ROOT = package.RootPath + "/";
                }
                else
                {
                    PATH_ROOT += "/";
                }
                PATH_RES = PATH_ROOT + "res/";

                FSLogger.DebugC("Initialize ROOT: %s1", PATH_ROOT);
                FSLogger.DebugC("Initialize DATA: %s1", PATH_DATA);
                FSLogger.DebugC("Initialize SHARED TRUSTED: %s1", PATH_SHARED_TRUSTED);

                // Reads PATH_DATA through its getter, so a null data path throws here and is
                // caught below. The directory is created only if it is missing.
                System.IO.DirectoryInfo dirInfo = new System.IO.DirectoryInfo(PATH_DATA);
                if (!dirInfo.Exists)
                {
                    dirInfo.Create();
                }
            }
            catch (Exception e)
            {
                // Fields assigned before the failure keep their values, and the initialized flag
                // still blocks any later attempt.
                FSLogger.Exception(e);
            }
        }
    }
}
