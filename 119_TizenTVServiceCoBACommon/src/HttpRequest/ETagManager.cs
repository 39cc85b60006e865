/*
 * Keeps a disk cache of HTTP response bodies keyed by a cache key. Each body is stored
 * Deflate-compressed in its own file under the app data folder, named by its eTag or, when the
 * eTag is empty, by the key with '/' turned into '.'. A JSON index of key to eTag and use count
 * sits beside the folder. The constructor rebuilds the in-memory map from that index and the files
 * present, deleting anything that does not match. UpdateResponseCache adds or replaces entries,
 * evicts the least-used other entry past 50, writes the file and rewrites the index. GetETag and
 * GetResponseBody read entries and raise their use counts; cacheLock guards the map and
 * indexFileLock guards the index file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

using Newtonsoft.Json;
using Tizen.Applications;

namespace Tizen.TV.Service.CoBA.Common.HttpRequest
{
    using Application = global::Tizen.Applications.Application;
    internal class ETagManager : Singleton<ETagManager>
    {
        private const string FOLDER = "ETagCache/";
        private const string PREFIX = ".ETagCache.";
        private const string INDEX = ".ETagCacheIndex";
        /// <summary>
        /// Upper bound on entries; once an add pushes the count past it, one other entry is
        /// evicted.
        /// </summary>
        private const int MAX_CACHE = 50;

        private string CACHE_FOLDER_PATH
        {
            get { return DATA_PATH + FOLDER; }
        }
        private string CACHE_PATH
        {
            get { return CACHE_FOLDER_PATH + PREFIX; }
        }
        private string CACHE_INDEX_PATH
        {
            get { return DATA_PATH + INDEX; }
        }
        /// <summary>
        /// When there is no current application this is null, and string concatenation then yields
        /// relative paths such as "ETagCache/.ETagCache.x".
        /// </summary>
        private string DATA_PATH = Application.Current?.DirectoryInfo.Data;

        // For index export.
        private class CacheInfo
        {
            public string eTag;
            /// <summary>
            /// Eviction priority: the entry with the lowest count is dropped first, and the count
            /// is saved in the index so it survives a restart.
            /// </summary>
            public int useCount = 0;
        }

        /// <summary>
        /// Maps cache key to its eTag and use count, and is serialized as-is by UpdateIndex to form
        /// the index file.
        /// </summary>
        private Dictionary<string, CacheInfo> cacheList = new Dictionary<string, CacheInfo>();
        /// <summary>
        /// Static, so index file reads and writes are serialized across all instances; UpdateIndex
        /// takes it while cacheLock is already held.
        /// </summary>
        private static object indexFileLock = new object();

        private object cacheLock = new object();

        /// <summary>
        /// Loads the cache state from storage before any lookup can run.
        /// </summary>
        private ETagManager()
        {
            Initialize();
        }

        ~ETagManager()
        {

        }

        /// <summary>
        /// Succeeds only when the key has a non-empty eTag and a file with that name exists inside
        /// the cache folder. A known key whose file is gone is dropped from the map, and the index
        /// is not rewritten here. Entries stored under the key-derived name therefore never yield
        /// an eTag.
        /// </summary>
        public bool GetETag(string cachekey, out string eTag)
        {
            eTag = "";

            lock (cacheLock)
            {
                if (cacheList.ContainsKey(cachekey))
                {
                    eTag = cacheList[cachekey].eTag;

                    if (string.IsNullOrEmpty(eTag))
                    {
                        FSLogger.InfoC("[%s1] Get eTag fail!", cachekey);
                        return false;
                    }

                    if (IsInCacheFolder(eTag) && File.Exists(CACHE_PATH + eTag))
                    {
                        cacheList[cachekey].useCount++;
                        FSLogger.InfoC("[%s1] Get eTag success --> %s2", cachekey, eTag);
                        return true;
                    }
                    else
                    {
                        FSLogger.InfoC("[%s1] Cache file not exist! remove cache key", cachekey);
                        cacheList.Remove(cachekey);
                    }
                }
            }

            FSLogger.InfoC("[%s1] Get eTag fail!", cachekey);
            return false;
        }

        /// <summary>
        /// Returns the decompressed body, which ends with the newline SaveCacheFile appended. An
        /// empty result, from a missing key, a missing file or a read error, counts as failure and
        /// leaves the use count unchanged.
        /// </summary>
        public bool GetResponseBody(string cacheKey, out string response)
        {
            response = LoadCache(cacheKey);

            if (string.IsNullOrEmpty(response))
            {
                FSLogger.InfoC("[%s1] Get response body fail!", cacheKey);
                return false;
            }
            else
            {
                FSLogger.InfoC("[%s1] Get response body success!", cacheKey);
                lock (cacheLock)
                {
                    cacheList[cacheKey].useCount++;
                }
                return true;
            }
        }

        /// <summary>
        /// All steps run under cacheLock so the map, eviction, file write and index stay consistent
        /// with each other.
        /// </summary>
        public void UpdateResponseCache(string cachekey, string eTag, string responseData)
        {
            FSLogger.DebugC("[%s1]", cachekey);

            // caching
            bool addCacheFlag = false;

            lock (cacheLock)
            {
                if (!cacheList.ContainsKey(cachekey))
                {
                    // add
                    addCacheFlag = true;
                    CacheInfo newCache = new CacheInfo();
                    newCache.eTag = eTag;
                    cacheList.Add(cachekey, newCache);
                }
                else
                {
                    // A changed eTag, or any empty one, causes the body to be rewritten; an
                    // identical non-empty eTag is treated as unchanged and nothing is saved.
                    if (cacheList[cachekey].eTag != eTag || string.IsNullOrEmpty(eTag))
                    {
                        // update
                        addCacheFlag = true;
                        cacheList[cachekey].eTag = eTag;
                    }
                }

                // With one entry added the count is at most 51, so a single eviction brings it
                // back to 50.
                if (cacheList.Count > MAX_CACHE)
                {
                    string lowPriorityKey = "";
                    int tempCount = -1;

                    // find lowPriorityKey
                    foreach (KeyValuePair<string, CacheInfo> item in cacheList)
                    {
                        // The key just added or updated is never chosen for eviction.
                        if (String.Equals(item.Key, cachekey))
                        {
                            continue;
                        }

                        // Keeps the smallest use count seen so far. For example, with counts a=3,
                        // b=1, c=0 it picks a, then b, then stops at c, because nothing can go
                        // below zero.
                        if (tempCount == -1 || tempCount > item.Value.useCount)
                        {
                            lowPriorityKey = item.Key;
                            tempCount = item.Value.useCount;
                        }

                        if (tempCount == 0)
                        {
                            break;
                        }
                    }

                    // The entry is removed from the map only if its file name is valid and
                    // deletion did not throw; otherwise the map stays above the limit.
                    if (RemoveCacheFile(lowPriorityKey))
                    {
                        cacheList.Remove(lowPriorityKey);
                    }
                }

                if (addCacheFlag)
                {
                    FSLogger.InfoC("Update. cachekey: %s1, eTag: %s2", cachekey, eTag);
                    bool isSavedFile = SaveCacheFile(cachekey, eTag, responseData);
                    if (!isSavedFile)
                    {
                        FSLogger.ErrorC("Failed to update. cachekey: %s1, eTag: %s2 ", cachekey, eTag);
                        string fileName;
                        // After a failed save the entry is kept only if some file already exists
                        // under its name, such as one from an earlier save.
                        if (!GetCacheFileName(cachekey, out fileName) || !File.Exists(CACHE_PATH + fileName))
                        {
                            cacheList.Remove(cachekey);
                        }
                    }

                    // The index is rewritten only when an entry was added or changed, so an
                    // eviction alone is not persisted.
                    UpdateIndex();
                }
            }
        }

        /// <summary>
        /// The name is the eTag, or the key with '/' replaced by '.' when the eTag is empty. An
        /// unknown key or a name that resolves outside the cache folder yields "" and false.
        /// </summary>
        private bool GetCacheFileName(string cacheKey, out string fileName)
        {
            fileName = "";
            lock (cacheLock)
            {
                CacheInfo cacheInfo;
                if (cacheList.ContainsKey(cacheKey) && cacheList.TryGetValue(cacheKey, out cacheInfo))
                {
                    fileName = cacheInfo.eTag;
                    if (string.IsNullOrEmpty(fileName))
                    {
                        fileName = cacheKey.Replace('/', '.');
                    }
                }
            }
            if (!string.IsNullOrEmpty(fileName) && !IsInCacheFolder(fileName))
            {
                FSLogger.ErrorC("Invalid cache file name: %s1", fileName);
                fileName = "";
            }
            FSLogger.InfoC("fileName: %s1", fileName);
            return !string.IsNullOrEmpty(fileName);
        }

        /// <summary>
        /// Resolves both paths and requires the file path to start with the folder path. A name
        /// like "../x" escapes the folder and fails. Any exception from path resolution, such as
        /// invalid characters, also counts as outside.
        /// </summary>
        private bool IsInCacheFolder(string fileName)
        {
            try
            {
                string folder = Path.GetFullPath(CACHE_FOLDER_PATH);
                string path = Path.GetFullPath(CACHE_PATH + fileName);
                return path.StartsWith(folder, StringComparison.Ordinal);
            }
            catch (Exception)
            {
                return false;
            }
        }

        private bool RemoveCacheFile(string cacheKey)
        {
            try
            {
                bool result = GetCacheFileName(cacheKey, out string fileName);
                if (result)
                {
                    FSLogger.InfoC("Delete %s1%s2", CACHE_PATH, fileName);
                    File.Delete((CACHE_PATH + fileName));
                    return true;
                }
            }
            catch (Exception e)
            {
                FSLogger.Error(e, "RemoveCacheFile");
            }
            return false;
        }

        private bool SaveCacheFile(string cacheKey, string eTag, string responseData)
        {
            FSLogger.DebugC("SaveCacheFile");
            try
            {
                bool result = GetCacheFileName(cacheKey, out string fileName);
                if (result)
                {
                    FSLogger.InfoC("CacheFile :  %s1%s2", CACHE_PATH, fileName);
                    // FileMode.Create truncates any existing file, and disposing the writer chain
                    // flushes and closes the Deflate stream before the method returns true.
                    using (FileStream inputStream = File.Open(CACHE_PATH + fileName, FileMode.Create, FileAccess.Write, FileShare.None))
                    using (DeflateStream zipStream = new DeflateStream(inputStream, CompressionMode.Compress))
                    using (StreamWriter writer = new StreamWriter(zipStream))
                    {
                        writer.WriteLine(responseData);
                    }
                    return true;
                }
            }
            catch (Exception e)
            {
                FSLogger.Error(e, "SaveCacheFile");
            }
            return false;
        }

        /// <summary>
        /// Returns "" on any failure. Only a FileNotFoundException also drops the key from the map.
        /// </summary>
        private string LoadCache(string cacheKey)
        {
            FSLogger.DebugC("LoadCache");
            string returnData = "";
            try
            {
                bool result = GetCacheFileName(cacheKey, out string fileName);
                if (result)
                {
                    FSLogger.InfoC("CacheFile :  %s1%s2", CACHE_PATH, fileName);
                    using (FileStream inputStream = File.Open(CACHE_PATH + fileName, FileMode.Open, FileAccess.Read, FileShare.Read))
                    using (DeflateStream zipStream = new DeflateStream(inputStream, CompressionMode.Decompress))
                    using (StreamReader reader = new StreamReader(zipStream))
                    {
                        returnData = reader.ReadToEnd().ToString();
                    }
                }
            }
            catch (FileNotFoundException fe)
            {
                FSLogger.Error(fe, "LoadCache");
                lock (cacheLock)
                {
                    cacheList.Remove(cacheKey);
                }
                FSLogger.InfoC("[%s1] Cache file not exist! remove cache key", cacheKey);
            }
            catch (Exception e)
            {
                FSLogger.Error(e, "LoadCache");
            }
            return returnData;
        }

        // load index file in storage
        private void Initialize()
        {
            FSLogger.DebugC("Initialize");
            string[] fileArray = null;
            try
            {
                lock (cacheLock)
                {
                    cacheList.Clear();
                }

                // Ensure that the target directory exists.
                if (!Directory.Exists(CACHE_FOLDER_PATH))
                {
                    FSLogger.DebugC("CreateDirectory: %s1", CACHE_FOLDER_PATH);
                    Directory.CreateDirectory(CACHE_FOLDER_PATH);
                }

                fileArray = Directory.GetFiles(CACHE_FOLDER_PATH, (PREFIX + "*"));

                // With no cache files left, the index files are deleted and the map stays empty.
                if (fileArray.Length == 0)
                {
                    lock (indexFileLock)
                    {
                        FSLogger.DebugC("Delete: %s1", CACHE_INDEX_PATH);
                        File.Delete(CACHE_INDEX_PATH + ".1");
                        File.Delete(CACHE_INDEX_PATH + ".2");
                    }
                    return;
                }

                string loadedData = "";
                Dictionary<string, CacheInfo> newList = new Dictionary<string, CacheInfo>();

                // Read
                lock (indexFileLock)
                {
                    using (FSStreamReader reader = new FSStreamReader(CACHE_INDEX_PATH))
                    {
                        loadedData = reader.ReadToEnd().ToString();
                        newList = JsonConvert.DeserializeObject<Dictionary<string, CacheInfo>>(loadedData);
                    }
                }

                // An index that deserializes to null leaves no way to map files to keys, so every
                // cache file is deleted.
                if (newList == null)
                {
                    FSLogger.DebugC("newList is null");
                    foreach (string item in fileArray)
                    {
                        File.Delete(item);
                    }
                    return;
                }

                Dictionary<string, bool> checkList = new Dictionary<string, bool>();

                // assemble addList
                foreach (string item in fileArray)
                {
                    // The keys are the full paths returned by GetFiles, which are matched below
                    // against CACHE_PATH plus each entry's file name.
                    checkList.Add(item, false);
                }

                lock (cacheLock)
                {
                    cacheList.Clear();

                    // assemble cacheList 
                    foreach (KeyValuePair<string, CacheInfo> item in newList)
                    {
                        string fileName = string.IsNullOrEmpty(item.Value.eTag) ?
                                            item.Key.Replace('/', '.') :
                                            item.Value.eTag;
                        FSLogger.DebugC("fileName: %s1", fileName);

                        // Only entries whose file is actually present are loaded, and the file is
                        // marked as referenced.
                        if (checkList.TryGetValue(CACHE_PATH + fileName, out bool data))
                        {
                            cacheList.Add(item.Key, item.Value);
                            checkList[CACHE_PATH + fileName] = true;
                        }
                    }
                }

                // delete unnecessary files
                foreach (KeyValuePair<string, bool> item in checkList)
                {
                    if (!item.Value)
                    {
                        FSLogger.DebugC("Delete %s1", item.Key);
                        File.Delete(item.Key);
                    }
                }
            }
            catch (FileNotFoundException fe)
            {
                FSLogger.Error(fe, "Initialize");
                // On a FileNotFoundException every cache file found is deleted and the map is
                // cleared, so the cache restarts empty instead of keeping unindexed files.
                if (fileArray != null)
                {
                    foreach (string item in fileArray)
                    {
                        File.Delete(item);
                    }
                }

                lock (cacheLock)
                {
                    cacheList.Clear();
                }
            }
            catch (Exception e)
            {
                FSLogger.Error(e, "Initialize");
            }
        }

        /// <summary>
        /// Serializes the map under cacheLock and writes it under indexFileLock. A failure is only
        /// logged, which leaves the index possibly out of date until the next successful update.
        /// </summary>
        private void UpdateIndex()
        {
            FSLogger.DebugC("UpdateIndex");
            try
            {
                string writeData = "";

                lock (cacheLock)
                {
                    writeData = JsonConvert.SerializeObject(cacheList);
                }

                lock (indexFileLock)
                {
                    using (FSStreamWriter writer = new FSStreamWriter(CACHE_INDEX_PATH))
                    {
                        writer.WriteLine(writeData);
                    }
                }
            }
            catch (Exception e)
            {
                FSLogger.Error(e, "UpdateIndex");
            }
        }
    }
}
