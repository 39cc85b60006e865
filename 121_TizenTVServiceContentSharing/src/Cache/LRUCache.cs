using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.ContentSharing.Common;

namespace Tizen.TV.Service.ContentSharing.Cache
{
    /// <summary>
    /// Index of cached files plus a recency list of keys. Every read or write of either goes under
    /// lock(this). One key can hold several entries, and Set keeps at most one per cache type
    /// string. Each entry is tagged Default or Temporary, and sizes, hits and misses are counted
    /// per tag.
    /// </summary>
    internal class LRUCache : CacheStrategy
    {
        /// <summary>
        /// Contains cached path
        /// </summary>
        private Dictionary<string, List<NodeInfo>> CacheList { get; set; } = new Dictionary<string, List<NodeInfo>>();

        /// <summary>
        /// index of CacheList (LRU list)
        /// </summary>
        private LinkedList<string> LRUList { get; set; } = new LinkedList<string>();

        /// <summary>
        /// Background restoration of the index
        /// </summary>
        private Task restoreTask;

        /// <summary>
        /// LRUCache constructor
        /// </summary>
        /// <param name="cacheMetaPath">Cache metadata path</param>
        /// <param name="sameDirectoryForMeta">metadata and cached file exist in the same directory</param>
        public LRUCache(string cacheMetaPath, bool sameDirectoryForMeta = true) :
            base(cacheMetaPath, sameDirectoryForMeta)
        {
            FSLogger.Info($"[CoSS] MetaPath:[{cacheMetaPath}] SameDirectoryForMeta:[{sameDirectoryForMeta}]");

            Strategy = CacheStrategyType.LRU;

            // Restoration runs on a pool thread so construction returns at once. It takes the same
            // lock as Get and Set; Set and the public EvictNode wait for it, while Get sees an
            // empty index until it runs.
            restoreTask = Task.Run(() =>
            {
                // Runs before the restore, which scans this directory with Directory.GetFiles;
                // that call throws if the directory does not exist.
                SimpleDirectoryIO.Create(CacheMetaPath);
                RestoreLRUCache();
            });
        }

        /// <summary>
        /// LRUCache finalize
        /// </summary>
        ~LRUCache()
        {
            FSLogger.Info($"[CoSS]");
        }

        /// <summary>
        /// Gets node information associated with the given key
        /// </summary>
        /// <param name="type">Cache type</param>
        /// <param name="key">String that represents some info</param>
        /// <param name="value">The value associated with the specified key.
        /// If the key is not found, value is null.</param>
        /// <returns>True if the Cache contains a node value with the given key, otherwise false</returns>
        public override bool Get(string type, string key, out string value)
        {
            // On every miss the caller gets an empty string as value, never null.
            string localPath = "";
            bool isHit = false;

            lock (this)
            {
                if (CacheList.ContainsKey(key) && CacheList[key].Any(node => node.CacheType == type))
                {
                    NodeInfo nodeInfo = CacheList[key].Where(node => node.CacheType == type).FirstOrDefault();
                    localPath = nodeInfo.LocalPath;
                    FileInfo fileInfo = new FileInfo(localPath);

                    // An entry can outlive its file, so only an existing file counts as a hit.
                    if (fileInfo.Exists)
                    {
                        // Updates the timestamp
                        nodeInfo.Timestamp = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();

                        // Moves cacheNode to the last position in the LRU list
                        MoveToLast(key);

                        // Hit and miss counters are kept per node type, not per cache type string.
                        Hit[nodeInfo.NodeType]++;
                        isHit = true;

                        // Prints current cache information
                        PrintCurrentCache(PrintMode.Node, key);
                    }
                    else
                    {
                        // A stale entry drops the whole key: all cache types, their files, meta
                        // files and LRU position. The miss is then counted against the stale
                        // entry's node type.
                        FSLogger.Error("[CoSS] Not exist - [" + key + "|" + localPath + "]");
                        EvictNode(key);
                        localPath = "";
                        Miss[nodeInfo.NodeType]++;
                    }
                }
                else
                {
                    // With no matching entry the node type is unknown, so one failed lookup adds a
                    // miss to both Default and Temporary.
                    Miss[NodeType.Default]++;
                    Miss[NodeType.Temporary]++;
                }
            }
            
            value = localPath;
            FSLogger.Info($"[CoSS] GET:[{(isHit ? "HIT" : "MISS")}|{type}|{key}]-[{value}]");
            return isHit;
        }

        /// <summary>
        /// Set a key/value pair to this Cache
        /// </summary>
        /// <param name="type">Cache type</param>
        /// <param name="key">String that represents some info</param>
        /// <param name="value">The value associated with the specified key.</param>
        /// <returns>True if success, otherwise false</returns>
        public override bool Set(string type, string key, string value)
        {
            bool isSuccess = false;
            FSLogger.Info("[CoSS] Set: [" + type + "|" + key + "|" + value + "]");
            Task.WaitAny(restoreTask);

            lock (this)
            {
                // Size of the entry being replaced, read before GetNodeInfo so the counter can be
                // corrected afterwards. It is zero when the key and type pair is new.
                long prevNodeSize = 0;
                NodeInfo prevNodeInfo = null;

                // Collision Handling (If cache node is overwritten)
                if (CacheList.ContainsKey(key) && CacheList[key].Any(node => node.CacheType == type))
                {
                    prevNodeInfo = CacheList[key].Where(node => node.CacheType == type).FirstOrDefault();
                    prevNodeSize = prevNodeInfo.Size;
                }

                // Gets node information
                isSuccess = GetNodeInfo(type, key, value, out NodeInfo nodeInfo);

                // The old entry is removed only after the new file has been found and measured.
                if (isSuccess)
                {
                    // Collision Handling (If cache node is overwritten)
                    if (prevNodeInfo != null)
                    {
                        CacheList[key].Remove(prevNodeInfo);
                    }

                    // Calculates size change
                    CurrentCacheSize[nodeInfo.NodeType] -= prevNodeSize;
                    // With the subtraction above, the counter moves by new minus old. For example,
                    // replacing a 300-byte file with a 500-byte one adds 200.
                    CurrentCacheSize[nodeInfo.NodeType] += nodeInfo.Size;

                    // Adds to index of cache list
                    if (!CacheList.ContainsKey(key))
                    {
                        CacheList.Add(key, new List<NodeInfo> { nodeInfo });
                    }
                    else
                    {
                        CacheList[key].Add(nodeInfo);
                    }

                    // Moves cacheNode to the last position in the LRU list
                    MoveToLast(key);

                    // Saves the meta file of cacheNode
                    SaveMetadata(nodeInfo);

                    // Prints current cache information
                    PrintCurrentCache(PrintMode.Node, key);

                    // Evicts LRU node
                    EvictLRUNode(nodeInfo.NodeType, CacheConfiguration.MinCacheSize);
                }
                else
                {
                    // A file that is missing or cannot be read removes every entry under the key,
                    // not just this cache type. Their sizes come off the counters there.
                    EvictNode(key);
                    return false;
                }
            }
            return isSuccess;
        }

        /// <summary>
        /// Evict least recently used nodes
        /// </summary>
        /// <param name="type">Cache type</param>
        /// <param name="evictSize">Eviction size</param>
        public override void EvictNode(NodeType type, long evictSize)
        {
            // Public entry point that takes the lock. The private overload assumes the caller
            // already holds it.
            Task.WaitAny(restoreTask);
            lock (this)
            {
                EvictLRUNode(type, evictSize);
            }
        }

        /// <summary>
        /// Get most recently used node
        /// </summary>
        /// <param name="type">Cache type</param>
        public override void GetRecentlyUsedNode(out NodeType type)
        {
            lock (this)
            {
                // LastOrDefault gives null on an empty list, which reports Default.
                string mruKey = LRUList.LastOrDefault();
                if(string.IsNullOrEmpty(mruKey))
                {
                    type = NodeType.Default;
                }
                else
                {
                    // find mruNode in CacheList
                    NodeType foundType = NodeType.Default;
                    long foundTimestamp = 0;

                    foreach (var found in CacheList[mruKey])
                    {
                        // With >=, a timestamp tie goes to the later entry in the key's list.
                        if (found.Timestamp >= foundTimestamp)
                        {
                            foundType = found.NodeType;
                            foundTimestamp = found.Timestamp;
                        }
                    }

                    type = foundType;
                }
            }
        }

        /// <summary>
        /// Moves node information to the most recently used position in the LRU (doubly linked) list
        /// </summary>
        /// <param name="key">String that represents some info</param>
        private void MoveToLast(string key)
        {
            // Keeps one occurrence per key, with the head as least and the tail as most recently
            // used. Contains and Remove each walk the list, so the cost grows with the number of
            // keys.
            if (LRUList.Contains(key))
            {
                LRUList.Remove(key);
            }
            LRUList.AddLast(key);
        }

        /// <summary>
        /// Gets the node information: local path, size, type...
        /// </summary>
        /// <param name="type">Cache type</param>
        /// <param name="key">String that represents some info</param>
        /// <param name="value">File URI path</param>
        /// <param name="nodeInfo"></param>
        /// <returns>True if success, otherwise false</returns>
        private bool GetNodeInfo(string type, string key, string value, out NodeInfo nodeInfo)
        {
            try
            {
                FileInfo fileInfo = new FileInfo(value);
                if (fileInfo.Exists)
                {
                    nodeInfo = new NodeInfo()
                    {
                        CacheType = type,
                        Key = key,
                        LocalPath = value,
                        Size = fileInfo.Length
                    };

                    // Files under the temporary cache path count against the Temporary budget.
                    // Otherwise NodeType stays as the LocalPath setter left it.
                    if (nodeInfo.LocalPath.StartsWith(CacheConfiguration.TempCachePath))
                    {
                        nodeInfo.NodeType = NodeType.Temporary;
                    }
                    return true;
                }
            }
            catch (Exception e)
            {
                // An exception from FileInfo, such as one caused by a malformed path, is treated
                // like a missing file.
                FSLogger.Error($"[CoSS] Exception: {e}");
            }

            nodeInfo = null;
            return false;
        }

        /// <summary>
        /// Evicts the node associated with the specified index
        /// </summary>
        /// <param name="key">String that represents some info</param>
        private void EvictNode(string key)
        {
            // Removes the cached files and their meta files
            try
            {
                if (CacheList.ContainsKey(key))
                {
                    foreach (var nodeInfo in CacheList[key])
                    {
                        FSLogger.Info("[CoSS] Evict Node: [" + key + "]");
                        // Each entry is subtracted from its own node type's counter before its
                        // file and meta file are deleted.
                        CurrentCacheSize[nodeInfo.NodeType] -= nodeInfo.Size;

                        string localPath = nodeInfo.LocalPath;
                        string metaPath = MetadataFilename(localPath);
                        SimpleFileIO.TryToDelete(localPath);
                        SimpleFileIO.TryToDelete(metaPath);
                    }
                }
            }
            catch (Exception e)
            {
                FSLogger.Error($"[CoSS] Exception: {e}");
            }

            // Removes the key from the index
            try
            {
                // Index removal runs even if a deletion above threw, so the key does not stay in
                // the index.
                CacheList.Remove(key);
                LRUList.Remove(key);
            }
            catch (Exception e)
            {
                FSLogger.Error($"[CoSS] Exception: {e}");
            }
            // Persists the recency list after every single-key eviction.
            SaveLRUCache();
        }

        /// <summary>
        /// Evicts the least recently used node in the given type
        /// </summary>
        /// <param name="type">Cache type</param>
        /// <param name="evictSize">Eviction size</param>
        private void EvictLRUNode(NodeType type, long evictSize)
        {
            // Finds LRU node
            string victim = LRUList.FirstOrDefault();
            // Counts keys that were passed over because they still hold entries of other node
            // types. Those keys stay in the list, so the next victim is the element after them.
            int index = 0;

            // Evicts least recently used nodes until it is enough to cover the required size or it reaches the end of LRU list
            while ((MaxCacheSize[type] - CurrentCacheSize[type]) < evictSize)
            {
                if (victim == null)
                {
                    break;
                }
                // Loops while the free space for this type is below evictSize. For example, max
                // 1000, current 950 and evictSize 100 leave 50 free, so LRU entries of this type
                // go until at least 100 are free.
                try
                {
                    FSLogger.Info("[CoSS] Evict Node: [" + victim + "]");
                    // Only entries of the requested node type are removed; other types under the
                    // same key keep their files.
                    var victims = CacheList[victim].Where(node => node.NodeType == type);

                    foreach (var node in victims)
                    {
                        CurrentCacheSize[type] -= node.Size;

                        string localPath = node.LocalPath;
                        string metaPath = MetadataFilename(localPath);
                        SimpleFileIO.TryToDelete(localPath);
                        SimpleFileIO.TryToDelete(metaPath);
                    }

                    CacheList[victim].RemoveAll(node => node.NodeType == type);
                }
                catch (Exception e)
                {
                    FSLogger.Error($"[CoSS] Exception: {e}");
                }

                try
                {
                    // A key leaves both indexes only when it has no entries left.
                    if (CacheList[victim].Count == 0)
                    {
                        CacheList.Remove(victim);
                        LRUList.Remove(victim);
                    }
                    else
                    {
                        index++;
                    }

                    // Selects new LRU node
                    victim = LRUList.ElementAtOrDefault(index);
                }
                catch (Exception e)
                {
                    FSLogger.Error($"[CoSS] Exception: {e}");
                }
            }

            // Saves the LRU cache
            SaveLRUCache();
        }

        /// <summary>
        /// Saves the meta data structure information as a file
        /// </summary>
        /// <param name="nodeInfo"></param>
        private void SaveMetadata(NodeInfo nodeInfo)
        {
            // Each entry gets its own meta file; the restore scans these to rebuild the index.
            string metaPath = MetadataFilename(nodeInfo.LocalPath);
            SimpleFileIO.Write(metaPath, nodeInfo);
        }

        /// <summary>
        /// Saves the LRU cache
        /// </summary>
        private void SaveLRUCache()
        {
            // Only the key order is persisted; entry details come from the per-node meta files.
            SimpleFileIO.Write(CacheFilename, LRUList);
        }

        /// <summary>
        /// Restores the LRU cache from the stored meta files
        /// </summary>
        private void RestoreLRUCache()
        {
            using (new CheckTime("[CoSS] LRUCache.RestoreLRUCache"))
            {
                lock (this)
                {
                    // Load meta files
                    string path = MetadataBasePath;
                    // The recursive search also picks up meta files in subdirectories.
                    string[] files = Directory.GetFiles(path, "*" + CacheConfiguration.MetaPostfix, SearchOption.AllDirectories);

                    foreach (string file in files)
                    {
                        if (SimpleFileIO.Read(file, out NodeInfo nodeInfo))
                        {
                            try
                            {
                                FileInfo fileInfo = new FileInfo(nodeInfo.LocalPath);
                                // Metadata whose content file is gone is skipped, and its meta
                                // file is left in place.
                                if (fileInfo.Exists)
                                {
                                    // Updates cached node
                                    if (!CacheList.ContainsKey(nodeInfo.Key))
                                    {
                                        CacheList.Add(nodeInfo.Key, new List<NodeInfo>());
                                    }
                                    // Size is read from the file on disk and the timestamp from
                                    // the metadata. NodeType is not copied, but the LocalPath
                                    // setter may set Temporary.
                                    NodeInfo restored = new NodeInfo()
                                    {
                                        CacheType = nodeInfo.CacheType,
                                        Key = nodeInfo.Key,
                                        LocalPath = nodeInfo.LocalPath,
                                        Size = fileInfo.Length,
                                        Timestamp = nodeInfo.Timestamp
                                    };
                                    if (restored.LocalPath.StartsWith(CacheConfiguration.TempCachePath))
                                    {
                                        restored.NodeType = NodeType.Temporary;
                                    }
                                    CacheList[nodeInfo.Key].Add(restored);

                                    // Every restored file's size is added to its node type's counter.
                                    CurrentCacheSize[restored.NodeType] += fileInfo.Length;
                                }
                                else
                                {
                                    FSLogger.Error("[CoSS] Non-exist: [" + fileInfo.Name + "|" + nodeInfo.LocalPath + "]");
                                }
                            }
                            catch (Exception e)
                            {
                                FSLogger.Error($"[CoSS] Exception: {e}");
                            }
                        }
                    }

                    try
                    {
                        if (CacheList.Count > 0)
                        {
                            // Compares and sorts LRU list with loaded metadata
                            List<string> loadedCacheList = CacheList.Keys.ToList();
                            if (SimpleFileIO.Read(CacheFilename, out LinkedList<string> lruCache))
                            {
                                // Loaded keys missing from the saved list go to the head, so they
                                // are evicted first. The rest keep their saved order. For example,
                                // loaded {a,b,c} and saved [c,x,a] give [b,c,a].
                                var modifiedKeys = loadedCacheList.Except(lruCache);
                                var newKeys = loadedCacheList.Except(modifiedKeys);
                                var sortedNewKeys = newKeys.OrderBy(key => lruCache.ToList().IndexOf(key)).ToList();
                                var sortedKeys = modifiedKeys.Concat(sortedNewKeys);
                                LRUList = new LinkedList<string>(sortedKeys);
                            }
                            else
                            {
                                // Without a saved list, keys keep dictionary enumeration order.
                                LRUList = new LinkedList<string>(loadedCacheList);
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        FSLogger.Error($"[CoSS] Exception: {e}");
                        LRUList = new LinkedList<string>();
                    }

                    PrintCurrentCache();
                }
            }
        }

        /// <summary>
        /// Prints current cache information
        /// </summary>
        /// <param name="mode">Print Mode</param>
        /// <param name="cid">String that represents info (cid)</param>
        private void PrintCurrentCache(PrintMode mode = PrintMode.All, string cid = null)
        {
            // Prints summary info
            if (mode.HasFlag(PrintMode.Summary))
            {
                // For each node type, counts the matching entries across all keys.
                foreach (NodeType nodeType in Enum.GetValues(typeof(NodeType)))
                {
                    int cacheCount = 0;
                    foreach (var kv in CacheList)
                    {
                        cacheCount += CacheList[kv.Key].Where(node => node.NodeType == nodeType).Count();
                    }

                    FSLogger.Info($"[CoSS] [{nodeType}] Summary - Size:[{CurrentCacheSize[nodeType]}/{MaxCacheSize[nodeType]}] HIT:[{Hit[nodeType]}] MISS:[{Miss[nodeType]}] Count:[{cacheCount}]");
                }
                FSLogger.Info($"[CoSS] Total Cache Count: [{CacheList.Count}]");
            }

            // Prints all node information
            if (mode.HasFlag(PrintMode.AllNodes))
            {
                FSLogger.Info("[CoSS] Print Current Cache >>>>");
                foreach (var kv in CacheList)
                {
                    foreach(var info in CacheList[kv.Key])
                    {
                        PrintNode(info);
                    }
                }
            }
            else if (mode.HasFlag(PrintMode.Node))
            {
                // Node mode needs cid to be present in CacheList, or the indexer throws
                // KeyNotFoundException. Get and Set pass a key they have just touched. AllNodes
                // takes precedence over Node.
                foreach (var info in CacheList[cid])
                {
                    PrintNode(info);
                }
            }

            // Prints LRU list
            if (mode.HasFlag(PrintMode.LRUList))
            {
                FSLogger.Info("[CoSS] Print Current LRU List >>>");
                foreach (string cacheItem in LRUList)
                {
                    FSLogger.Info("[CoSS]  - [" + cacheItem + "]");
                }
            }
        }

        /// <summary>
        /// Prints node information
        /// </summary>
        /// <param name="info">Node information</param>
        private void PrintNode(NodeInfo info)
        {
            FSLogger.Info($"[CoSS]  NodeInfo: [{info.NodeType}|{info.CacheType}]-[{info.Key}|{info.LocalPath}|{info.Size}|{info.Timestamp}]");
        }

        /// <summary>
        /// Defines node structure of Cache
        /// </summary>
        public class NodeInfo
        {
            #region Properties
            /// <summary>
            /// Gets or sets the cache node type
            /// </summary>
            public NodeType NodeType { get; set; } = NodeType.Default;

            /// <summary>
            /// Gets or sets the string that represents the cache type
            /// </summary>
            public string CacheType { get; set; } = null;

            /// <summary>
            /// Gets or sets the string that represents the cached data
            /// </summary>
            public string Key { get; set; } = null;

            /// <summary>
            /// "Temporary path" is a keyword that added by UCS. (It indicates that cache node is temporary)
            /// </summary>
            private string localPath = null;

            /// <summary>
            /// Gets or sets the local path
            /// </summary>
            public string LocalPath
            {
                get { return localPath; }
                set
                {
                    // Either this prefix, or a path under TempCachePath in GetNodeInfo, marks the
                    // node Temporary. The setter never resets it to Default. A null value throws
                    // NullReferenceException from StartsWith.
                    if (value.StartsWith("temporary path"))
                    {
                        NodeType = NodeType.Temporary;
                    }
                    localPath = value;
                }
            }


            /// <summary>
            /// Gets or sets the size of node
            /// </summary>
            public long Size { get; set; } = 0;

            /// <summary>
            /// Gets or sets the timestamp if the node is referred
            /// </summary>
            public long Timestamp { get; set; } = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
            #endregion // Properties
        }
    }
}
