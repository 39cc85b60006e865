/*
 * Keeps one shared cache manager that picks the cache directories and a size limit from the
 * runtime mode and the caller's cache mode, then builds an LRU strategy and passes lookups, stores
 * and size queries to it. GetInstance creates that strategy on first use under a static lock,
 * through Initialize and SetUserCacheInfo. Those two set the CacheConfiguration paths and
 * MaxCacheSize before the strategy reads them. GetPathInfo compares the bytes in use with the
 * configured limits to choose the default or temporary directory, and evicts when an area lacks
 * headroom. Reset deletes the cache files on disk under the same lock.
 */
using System;
using System.IO;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.ContentSharing.Common;

namespace Tizen.TV.Service.ContentSharing.Cache
{
    internal class CacheManager
    {
        /// <summary>
        /// Created eagerly when the class is first used; GetInstance only fills in its strategy, so
        /// every caller shares this one object.
        /// </summary>
        private static readonly CacheManager instance = new CacheManager();
        /// <summary>
        /// Serializes strategy creation in GetInstance and the file deletions in Reset, so a reset
        /// cannot run while the first strategy is being built.
        /// </summary>
        private static object strategyCreationLock = new object();

        /// <summary>
        /// Recorded only after SetUserCacheInfo succeeds; GetInstance compares later requests
        /// against them.
        /// </summary>
        private CacheMode userCacheMode;
        private int userCacheSize;

        /// <summary>
        /// Stays null until Initialize succeeds; each instance method checks it and returns a
        /// failure value instead of calling through.
        /// </summary>
        private CacheStrategy strategy = null;

        private CacheManager()
        {
        }

        /// <summary>
        /// With no strategy yet, the given mode and size are applied, or Share and 0 when the
        /// caller passes nothing; if that setup returns false the strategy stays null and the next
        /// call tries again.
        /// </summary>
        public static CacheManager GetInstance(bool setUserCacheInfo = false,
            CacheMode mode = CacheMode.Share, int size = 0)
        {
            lock (strategyCreationLock)
            {
                if (instance.strategy == null)
                {
                    instance.Initialize(mode, size);
                }
                else
                {
                    // Only a caller that asks to set user cache info has its mode and size checked
                    // against the values already in force.
                    if (setUserCacheInfo == true)
                    {
                        if (instance.userCacheMode != mode && instance.userCacheSize != size)
                        {
                            throw new global::System.InvalidOperationException(
                                "[CoSS] User Cache Mode & Size are already set!!!");
                        }
                    }
                }
            }

            return instance;
        }

        private void Initialize(CacheMode mode, int size)
        {
            if (!SetUserCacheInfo(mode, size))
            {
                FSLogger.Error("[CoSS] Cannot set UserCacheInfo --> Skip to create CacheStrategy!");
                return;
            }

            // Built only after SetUserCacheInfo has set CachePath and MaxCacheSize, because the
            // base strategy constructor copies CacheConfiguration.MaxCacheSize when it runs.
            strategy = new LRUCache(CacheConfiguration.CacheMetaPath, true);
        }

        /// <summary>
        /// Deletes files on disk but leaves the strategy object and its size, hit and miss tallies
        /// as they are.
        /// </summary>
        public static void Reset()
        {
            using (new CheckTime("[CoSS] Reset ALL CACHE & DATA"))
            {
                lock (strategyCreationLock)
                {
                    // The temporary cache is cleared in every runtime mode, before the
                    // Service-mode check below.
                    SimpleDirectoryIO.TryToDeleteAllFiles(CacheConfiguration.TempCachePath, SimpleDirectoryIO.FileType.All);
                }

                if (PackageInfo.RuntimeMode != RuntimeMode.Service)
                {
                    FSLogger.Error("[CoSS] Reset() is available only for Service Mode!");
                    return;
                }

                // Metadata and default cache files are removed only in Service mode; the lock is
                // taken again here because it was released between the two steps.
                lock (strategyCreationLock)
                {
                    SimpleDirectoryIO.TryToDeleteAllFiles(CacheConfiguration.CacheMetaPath, SimpleDirectoryIO.FileType.All);
                    SimpleDirectoryIO.TryToDeleteAllFiles(CacheConfiguration.CachePath, SimpleDirectoryIO.FileType.All);
                }
            }
        }

        /// <summary>
        /// Called from SetUserCacheInfo after CachePath is chosen, so the directories follow the
        /// selected mode.
        /// </summary>
        private void CreateCachePath()
        {
            SimpleDirectoryIO.Create(CacheConfiguration.CacheMetaPath);
            SimpleDirectoryIO.Create(CacheConfiguration.CachePath);
            SimpleDirectoryIO.Create(CacheConfiguration.TempCachePath);
        }

        /// <summary>
        /// Arguments arrive as key then type, but the strategy takes type first; the out value is
        /// whatever the strategy returned, and the log line prints it on a hit or a miss.
        /// </summary>
        public bool Get(string key, out string value, string type)
        {
            if (strategy == null)
            {
                FSLogger.Error("[CoSS] No CacheStrategy!");
                value = null;
                return false;
            }

            bool ret = strategy.Get(type, key, out value);

            FSLogger.Info($"[CoSS] Cache HIT:[{ret}] - [CT:{type}|CID:{key}|CI:{value}]");

            return ret;
        }

        /// <summary>
        /// Reorders the arguments to type, key, value for the strategy; a false result is logged
        /// with all three values.
        /// </summary>
        public bool Set(string key, string value, string type)
        {
            if (strategy == null)
            {
                FSLogger.Error("[CoSS] No CacheStrategy!");
                return false;
            }

            bool ret = strategy.Set(type, key, value);

            if (ret == false)
            {
                FSLogger.Error("[CoSS] Cannot Set - [CT:" + type + "|CID:" + key + "|CI:" + value + "]");
            }

            return ret;
        }

        /// <summary>
        /// Reads the strategy's running byte count for one area; only Default and Temporary are
        /// seeded in that dictionary, so NodeType.None throws KeyNotFoundException.
        /// </summary>
        public void GetUsedSize(CacheStrategy.NodeType type, out long usedSize)
        {
            if (strategy == null)
            {
                FSLogger.Error("[CoSS] No CacheStrategy!");
                usedSize = 0;
                return;
            }

            usedSize = strategy.CurrentCacheSize[type];
        }

        /// <summary>
        /// GetInstance with no arguments sets the manager up with Share mode and an automatic size
        /// if nothing has initialized it yet.
        /// </summary>
        public static bool GetPathInfo(out string basePath, out long availSize)
        {
            if (GetInstance().strategy == null)
            {
                FSLogger.Error("[CoSS] No CacheStrategy!");
                basePath = null;
                availSize = 0;
                return false;
            }

            bool needToEvict = false;
            CacheStrategy.NodeType selectedNodeType = CacheStrategy.NodeType.None;
            long availSizeDefault = 0;
            long availSizeTemporary = 0;
            long maxCacheSize = 0;

            // The drive's free space is only logged; the choice below depends on the configured
            // limit minus the bytes the strategy counts as used.
            DriveInfo drive = new DriveInfo(CacheConfiguration.CachePath);
            long defaultFreeSpace = drive.TotalFreeSpace;
            long currentCacheSize;
            GetInstance().GetUsedSize(CacheStrategy.NodeType.Default, out currentCacheSize);
            availSizeDefault = CacheConfiguration.MaxCacheSize - currentCacheSize;

            FSLogger.Info($"[CoSS] Info [Default] [Free:{defaultFreeSpace / CacheConfiguration.ByteToKB}KB" +
                $"|Avail:{availSizeDefault / CacheConfiguration.ByteToKB}KB" +
                $"|Used:{currentCacheSize / CacheConfiguration.ByteToKB}KB" +
                $"|MAX:{CacheConfiguration.MaxCacheSize / CacheConfiguration.ByteToMB}MB]");

            // Default needs headroom of five MinCacheSize units: with MaxCacheSize 100 MB, 85 MB
            // used and a MinCacheSize of 4 MB, 15 MB is available, which is below the 20 MB
            // threshold, so eviction is flagged and Default is not picked here.
            if (currentCacheSize < CacheConfiguration.MaxCacheSize &&
                (availSizeDefault >= (CacheConfiguration.MinCacheSize * 5)))
            {
                selectedNodeType = CacheStrategy.NodeType.Default;
            }
            else
            {
                needToEvict = true;
            }


            // Only Service mode falls back to the temporary area; in other modes Default is forced
            // below even when eviction was flagged.
            if (PackageInfo.RuntimeMode == RuntimeMode.Service)
            {
                drive = new DriveInfo(CacheConfiguration.TempCachePath);
                long temporaryFreeSpace = drive.TotalFreeSpace;
                long tempCurrentCacheSize;
                GetInstance().GetUsedSize(CacheStrategy.NodeType.Temporary, out tempCurrentCacheSize);
                availSizeTemporary = CacheConfiguration.MaxTempCacheSize - tempCurrentCacheSize;

                FSLogger.Info($"[CoSS] Info [Temporary] [Free:{temporaryFreeSpace / CacheConfiguration.ByteToKB}KB" +
                    $"|Avail:{availSizeTemporary / CacheConfiguration.ByteToKB}KB" +
                    $"|Used:{tempCurrentCacheSize / CacheConfiguration.ByteToKB}KB" +
                    $"|MAX:{CacheConfiguration.MaxTempCacheSize / CacheConfiguration.ByteToMB}MB]");

                if (selectedNodeType == CacheStrategy.NodeType.None)
                {
                    // The temporary area needs only one MinCacheSize of headroom, a fifth of what
                    // Default needs.
                    if (tempCurrentCacheSize < CacheConfiguration.MaxTempCacheSize &&
                        availSizeTemporary >= CacheConfiguration.MinCacheSize)
                    {
                        selectedNodeType = CacheStrategy.NodeType.Temporary;
                    }
                    else
                    {
                        needToEvict = true;
                    }
                }
            }
            else
            {
                selectedNodeType = CacheStrategy.NodeType.Default;
            }

            // Eviction asks both areas for the same headroom their checks require and runs after
            // the choice is made, so availSize below still reflects usage read before eviction and
            // can be zero or negative.
            if (needToEvict)
            {
                FSLogger.Info($"[CoSS] Need To Evict...");
                GetInstance().strategy.EvictNode(CacheStrategy.NodeType.Default,
                    CacheConfiguration.MinCacheSize * 5);
                GetInstance().strategy.EvictNode(CacheStrategy.NodeType.Temporary,
                    CacheConfiguration.MinCacheSize);
            }

            // Reached only in Service mode when neither area had room; the strategy then picks the
            // area from its own recent-use record.
            if (selectedNodeType == CacheStrategy.NodeType.None)
            {
                GetInstance().strategy.GetRecentlyUsedNode(out selectedNodeType);
            }

            // Any result other than Default, including a None left by the strategy, maps to the
            // temporary path.
            if (selectedNodeType == CacheStrategy.NodeType.Default)
            {
                basePath = CacheConfiguration.CachePath;
                availSize = availSizeDefault;
                maxCacheSize = CacheConfiguration.MaxCacheSize;
            }
            else
            {
                basePath = CacheConfiguration.TempCachePath;
                availSize = availSizeTemporary;
                maxCacheSize = CacheConfiguration.MaxTempCacheSize;
            }

            FSLogger.Info($"[CoSS] [{selectedNodeType}] - [{availSize / CacheConfiguration.ByteToKB}KB/{maxCacheSize / CacheConfiguration.ByteToMB}MB]");

            return true;
        }

        /// <summary>
        /// With size 0 the limit is a percentage of the whole drive holding CachePath: a 32 GB
        /// drive at 10 percent gives about 3.2 GB, and multiplying before dividing avoids losing
        /// the fraction of the percentage.
        /// </summary>
        private static void CalculateMaxCacheSize(int size = 0)
        {
            if (size == 0) // Calculate Automatically...
            {
                DriveInfo drive = new DriveInfo(CacheConfiguration.CachePath);
                CacheConfiguration.MaxCacheSize = ((drive.TotalSize * CacheConfiguration.MaxCachePercentage) / 100);
            }
            else
            {
                // The cast to long comes before the multiplication, so 4096 MB gives 4294967296
                // bytes instead of overflowing int.
                CacheConfiguration.MaxCacheSize = 1024 * 1024 * (long)size; // size by MB
            }

            FSLogger.Info($"[CoSS] [{size}] -> MaxCacheSize:{CacheConfiguration.MaxCacheSize}");
        }

        /// <summary>
        /// Bad input throws rather than returning false; false is kept for modes without cache
        /// management, and then no directory, limit or stored mode changes.
        /// </summary>
        public bool SetUserCacheInfo(CacheMode mode, int size)
        {
            // Service mode accepts only Share with an automatic size; a negative size is rejected
            // in every mode.
            if (PackageInfo.RuntimeMode == RuntimeMode.Service)
            {
                if (mode != CacheMode.Share)
                {
                    throw new ArgumentException($"[CoSS] RuntimeMode.Service doesn't support {mode}!");
                }

                if (size > 0)
                {
                    throw new ArgumentException($"[CoSS] Cannot change CacheSize ({size}) in RuntimeMode.Service!");
                }
            }

            if (size < 0)
            {
                throw new ArgumentException($"[CoSS] Wrong CacheSize: {size}");
            }

            // CachePath must be set here first, because the directory creation and the size
            // calculation that follow both read it.
            switch (mode)
            {
                case CacheMode.Share:

                    // Outside Service mode a missing shared data path becomes an empty string; in
                    // Service mode a coss subdirectory is appended.
                    CacheConfiguration.CachePath = (PackageInfo.RuntimeMode != RuntimeMode.Service) ?
                        PackageInfo.ShareDataPath ?? "" : PackageInfo.ShareDataPath + "/coss";

                    break;

                case CacheMode.Private:

                    CacheConfiguration.CachePath = PackageInfo.DataPath ?? "";

                    break;

                case CacheMode.None:
                case CacheMode.ShareNone:
                default:

                    FSLogger.Error($"[CoSS] Doesn't support Cache Management for {mode}");

                    return false;
            }

            // Update CoSS Cache & Meta Path
            CreateCachePath();

            // Update MaxCacheSize
            CalculateMaxCacheSize(size);

            // Stored last, so a throw or a false return above leaves the previous values in place.
            userCacheMode = mode;
            userCacheSize = size;

            FSLogger.Info($"[CoSS] User CacheMode:[{mode}] CacheSize:[{size}]");

            return true;
        }
    }
}
