/*
 * CacheStrategy base class
 * - Implements Common base for all Cache Strategies
 */
using System;
using System.Collections.Generic;
using System.IO;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.ContentSharing.Common;

namespace Tizen.TV.Service.ContentSharing.Cache
{
    /// <summary>
    /// Base for eviction policies: keeps per-area size, hit and miss tallies keyed by NodeType and
    /// builds metadata and cache file names that include the strategy name, while derived classes
    /// supply lookup, store and eviction.
    /// </summary>
    internal abstract class CacheStrategy
    {
        public enum CacheStrategyType
        {
            None,
            LRU,
            LFU,
        }

        public enum NodeType
        {
            None,
            Default,
            Temporary
        }

        /// <summary>
        /// Only Default and Temporary are seeded, so indexing any of these dictionaries with
        /// NodeType.None throws KeyNotFoundException.
        /// </summary>
        public Dictionary<NodeType, ulong> Hit { get; protected set; } = new Dictionary<NodeType, ulong>
        {
            { NodeType.Default, 0 }, { NodeType.Temporary, 0 }
        };

        public Dictionary<NodeType, ulong> Miss { get; protected set; } = new Dictionary<NodeType, ulong>
        {
            { NodeType.Default, 0 }, { NodeType.Temporary, 0 }
        };

        public CacheStrategyType Strategy { get; protected set; } = CacheStrategyType.None;

        /// <summary>
        /// A copy of the CacheConfiguration limits taken in the constructor; later changes to the
        /// configuration are not seen until UpdateMaxCacheSize runs again.
        /// </summary>
        public Dictionary<NodeType, long> MaxCacheSize { get; private set; } = new Dictionary<NodeType, long>
        {
            { NodeType.Default, 0 }, { NodeType.Temporary, 0 }
        };

        public Dictionary<NodeType, long> CurrentCacheSize { get; protected set; } = new Dictionary<NodeType, long>
        {
            { NodeType.Default, 0 }, { NodeType.Temporary, 0 }
        };

        public string CacheMetaPath { get; private set; } = null;

        protected bool UseSameDirectory { get; private set; } = true;

        /// <summary>
        /// UpdateMaxCacheSize runs inside the base constructor, before a derived constructor body
        /// sets Strategy, so Strategy is still None at that point.
        /// </summary>
        protected CacheStrategy(string cacheMetaPath, bool sameDirectoryForMeta)
        {
            CacheMetaPath = cacheMetaPath;
            UseSameDirectory = sameDirectoryForMeta;

            UpdateMaxCacheSize();
        }

        protected void UpdateMaxCacheSize()
        {
            MaxCacheSize[NodeType.Default] = CacheConfiguration.MaxCacheSize;
            MaxCacheSize[NodeType.Temporary] = CacheConfiguration.MaxTempCacheSize;

            foreach (var item in MaxCacheSize)
            {
                // Integer division truncates: both 104857600 and 105000000 bytes log as 100MB.
                FSLogger.Info($"[CoSS] Max Cache Size - [{item.Key}|{item.Value / 1024 / 1024}MB]");
            }
        }

        /// <summary>
        /// The strategy name is part of the file name, so metadata written by different strategies
        /// for the same file does not collide.
        /// </summary>
        protected string MetadataFilename(string filename)
        {
            FileInfo fileInfo = new FileInfo(filename);

            // With UseSameDirectory the metadata sits beside the cached file; otherwise it goes to
            // CacheMetaPath.
            var path = UseSameDirectory ? fileInfo.DirectoryName : CacheMetaPath;

            //e.g.) CacheMetaPath + /meta_tizen_public.mp3.LRU.meta
            return Path.GetFullPath(path + "/" + CacheConfiguration.MetaPrefix +
                fileInfo.Name + "." + Strategy.ToString() + CacheConfiguration.MetaPostfix);
        }

        /// <summary>
        /// Unlike metadata, this file always lives under CacheMetaPath, whatever UseSameDirectory
        /// says.
        /// </summary>
        protected string CacheFilename
        {
            get
            {
                //e.g.) CacheMetaPath + /cache.LRU.cache
                return Path.GetFullPath(CacheMetaPath + "/" +
                    CacheConfiguration.CachePrefix + "." + Strategy.ToString() + CacheConfiguration.CachePostfix);
            }
        }

        protected string MetadataBasePath
        { get { return Path.GetFullPath(UseSameDirectory ? CacheConfiguration.CachePath : CacheMetaPath); } }


        public abstract bool Get(string type, string key, out string value);

        public abstract bool Set(string type, string key, string value);

        /// <summary>
        /// CacheManager asks for five MinCacheSize units from Default and one from Temporary.
        /// </summary>
        public abstract void EvictNode(NodeType type, long evictSize);

        /// <summary>
        /// CacheManager uses this to choose an area when neither has enough room.
        /// </summary>
        public abstract void GetRecentlyUsedNode(out NodeType type);

        /// <summary>
        /// Each value is a separate bit so they can be OR-combined; All sets the four low bits,
        /// 0x0F.
        /// </summary>
        [Flags]
        protected enum PrintMode
        {
            None = 0x00,
            Summary = 0x01,
            Node = 0x02,
            AllNodes = 0x04,
            LRUList = 0x08,
            All = Summary | Node | AllNodes | LRUList
        }
    }
}
