/*
 * Supplies content providers with one ProviderHelper whose delegates point at the static methods
 * here. These cover data and cache directory lookup, event registration, request ID extraction and
 * shared cache access. GetDataPath and GetLocalCacheInfo build directory paths from package
 * locations and the provider ID, then create the directory before returning. GetLocalCacheInfo
 * picks a base directory from the configured cache mode, appends optional subfolders, and falls
 * back to the temp cache path when anything fails.
 */
using System;
using System.IO;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.ContentSharing.Cache;
using Tizen.TV.Service.ContentSharing.Event;
using Tizen.TV.Service.ContentSharing.Provider;

namespace Tizen.TV.Service.ContentSharing.Common
{

    internal static class Helper
    {
        private static ProviderHelper _instance = null;
        public static ProviderHelper Instance
        {
            get {
                // Built on first access and reused afterwards, so callers get the same delegate
                // set.
                if (_instance == null)
                {
                    _instance = new ProviderHelper() {
                        Basic = new ProviderHelper.BasicHelper() {
                            GetDataPath = GetDataPath,
                            GetLocalCacheInfo = GetLocalCacheInfo
                        },
                        Event = new ProviderHelper.EventHelper() {
                            Register = EventManager.Register,
                            Unregister = EventManager.Unregister,
                        },
                        Request = new ProviderHelper.RequestHelper() {
                            RequestID = RequestID
                        },
                        Cache = new ProviderHelper.CacheHelper() {
                            Get = GetCache,
                            Set = SetCache
                        },
                    };
                }

                return _instance;
            }
        }


        /// <summary>
        /// dataPath is set even when directory creation fails; the return value reports only
        /// whether the directory exists or was created.
        /// </summary>
        public static bool GetDataPath(string contentProviderID, out string dataPath)
        {
            if(contentProviderID == null) {
                throw new ArgumentNullException($"[CoSS] contentProviderID cannot be null!");
            }

            dataPath = Path.GetFullPath($"{PackageInfo.DataPath}/{contentProviderID}");
            return SimpleDirectoryIO.Create(dataPath);
        }

        public static bool GetLocalCacheInfo(string contentProviderID, UserConfigurationInfo userConfigurationInfo,
                out string localCachePath, out long availSize, string providerCachePath = null)
        {
            availSize = 0;
            localCachePath = null;

            bool result = false;
            string cachePath = null;
            var cacheMode = userConfigurationInfo.CacheMode;
            // A provider-supplied cache path takes precedence over the configured CachePath.
            var mountPath = providerCachePath ?? userConfigurationInfo.CachePath;
            // The mount subfolder is added only in a client (Standalone mode). The coss/<ID> subfolder is
            // added in Service mode or when the default cache path is requested.
            var usePackageNamePath = !string.IsNullOrEmpty(mountPath) && PackageInfo.RuntimeMode == RuntimeMode.Client;
            var useCoSSPrefixPath = PackageInfo.RuntimeMode == RuntimeMode.Service || userConfigurationInfo.UseDefaultCachePath;

            switch (cacheMode)
            {
                case CacheMode.Private:
                case CacheMode.Share:
                    // Only these modes ask CacheManager for a size; the other modes leave
                    // availSize at 0.
                    result = CacheManager.GetPathInfo(out cachePath, out availSize);
                    break;
                case CacheMode.PrivateNone:
                    result = true;
                    cachePath = PackageInfo.DataPath;
                    break;
                case CacheMode.ShareNone:
                    result = true;
                    cachePath = PackageInfo.ShareDataPath;
                    break;
                case CacheMode.None:
                default:
                    result = false;
                    break;
            }

            if (result)
            {
                // Example: in client mode with mountPath "m", UseDefaultCachePath true and
                // PrivateNone, the path becomes the package data path plus "/m/coss/" plus the ID,
                // before GetFullPath normalizes it.
                if (usePackageNamePath)
                {
                    cachePath = cachePath + "/" + mountPath;
                }
                if (useCoSSPrefixPath)
                {
                    cachePath = cachePath + "/coss/" + contentProviderID;
                }
                localCachePath = Path.GetFullPath(cachePath);

                result = SimpleDirectoryIO.Create(localCachePath);
            }

            // Any failure, including CacheMode.None or a directory that cannot be created, still
            // sets the temp cache path with size 0 while returning false.
            if (!result)
            {
                localCachePath = Path.GetFullPath(CacheConfiguration.TempCachePath);
                availSize = 0;
            }
            return result;
        }

        /// <summary>
        /// Returns null and logs an exception when userData is not a Request, instead of throwing.
        /// </summary>
        public static string RequestID(object userData)
        {
            string result = null;
            var request = userData as Request;
            if (request != null)
            {
                result = request.ID;
            }
            else
            {
                FSLogger.Exception(new ArgumentException("[CoSS] Invalid UserData - Cannot get RequestID"));
            }
            return result;
        }

        /// <summary>
        /// The provider ID is not used. Both GetCache and SetCache go to the same shared-mode
        /// CacheManager instance, keyed by content ID and key info.
        /// </summary>
        public static bool GetCache(string contentProviderID, string contentID, string contentKeyInfo, out string value) {
            return CacheManager.GetInstance(false, CacheMode.Share, 0).Get(contentID, out value, contentKeyInfo);
        }

        public static bool SetCache(string contentProviderID, string contentID, string contentKeyInfo, string value) {
            return CacheManager.GetInstance(false, CacheMode.Share, 0).Set(contentID, value, contentKeyInfo);
        }
    }
}
