/*
 * A placeholder LFU strategy: construction runs the base setup and then marks the strategy as LFU,
 * but each cache operation throws NotSupportedException, so only naming and the size and hit
 * tallies from the base class work.
 */
using Tizen.TV.Service.CoBA.Common;

namespace Tizen.TV.Service.ContentSharing.Cache
{
    internal class LFUCache : CacheStrategy
    {
        public LFUCache(string cacheMetaPath, bool sameDirectoryForMeta = true) : base(cacheMetaPath, sameDirectoryForMeta)
        {
            FSLogger.Info($"[CoSS] MetaPaht:[{cacheMetaPath}] SameDirectoryForMeta:[{sameDirectoryForMeta}]");
            // Set after the base constructor has already logged the limits, so file names built
            // later use LFU.
            Strategy = CacheStrategyType.LFU;
        }

        /// <summary>
        /// The finalizer only writes a log line; it releases no files or handles.
        /// </summary>
        ~LFUCache()
        {
            FSLogger.Info("[CoSS]");
        }

        public override bool Get(string type, string key, out string value)
        {
            throw new global::System.NotSupportedException("[CoSS] LFU cache strategy is not supported");
        }

        public override bool Set(string type, string key, string value)
        {
            throw new global::System.NotSupportedException("[CoSS] LFU cache strategy is not supported");
        }

        public override void EvictNode(NodeType type, long evictSize)
        {
            throw new global::System.NotSupportedException("[CoSS] LFU cache strategy is not supported");
        }

        public override void GetRecentlyUsedNode(out NodeType type)
        {
            throw new global::System.NotSupportedException("[CoSS] LFU cache strategy is not supported");
        }
    }
}
