/*
 * Central settings for the content cache: the prefixes and suffixes that mark metadata and cached
 * content files, the directories under the package data, shared data and temporary shared data
 * paths, and the size limits in bytes.
 */
using Tizen.TV.Service.ContentSharing.Common;
namespace Tizen.TV.Service.ContentSharing.Cache
{
    /// <summary>
    ///     CoSS Cache Configuration
    /// </summary>
    internal static class CacheConfiguration
    {
        //#Meta
        public static readonly string MetaPrefix = ".";
        public static readonly string MetaPostfix = ".coss.meta";

        //#Contents
        public static readonly string CachePrefix = ".coss.cache";
        public static readonly string CachePostfix = "";

        //Meta,Contents Path	
        public static string CacheMetaPath { get; private set; } = PackageInfo.DataPath + "/coss";

        /// <summary>
        /// CachePath and MaxCacheSize have public setters, so other code may move the cache or
        /// change its limit; the metadata and temporary paths can only be set inside this class.
        /// </summary>
        public static string CachePath { get; set; } = PackageInfo.ShareDataPath + "/coss";
        public static string TempCachePath { get; private set; } = PackageInfo.TempShareDataPath + "/coss";

        //#Contents
        public static long MaxCacheSize { get; set; } = 52428800;//= 50 * 1024 * 1024; //50MB
        public static readonly long MaxTempCacheSize = 10485760;//= 10 * 1024 * 1024; //10MB
        public static readonly long MaxCachePercentage = 5;//% on storage volume
        public static readonly long MinCacheSize = 102400;//= 100 * 1024;      //100 kbyte
        public static readonly long ByteToMB = 1048576;//= 1024 * 1024;     //1 MB = 1048576 bytes
        public static readonly long ByteToKB = 1024;
    }
}
