/*
 * Saves the id, version and package id of each installed content provider as JSON in
 * contentprovider.cache under the package data path, and reads them back. Load fills the in-memory
 * dictionary and falls back to an empty one on any failure. Set takes a snapshot of the version
 * manager's agents, swaps it in, then writes the file. CheckVersion compares the installed agents
 * against the cached versions. Load or Set must run first, because the dictionary starts as null.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Tizen.TV.Service.ContentSharing.Common;
using Tizen.TV.Service.CoBA.Common;

namespace Tizen.TV.Service.ContentSharing.Provider
{
    internal class ContentProviderManagerCache
    {
        /// <summary>
        /// Starts null; after Load or Set it is never null, which Exist, Version and CheckVersion
        /// depend on.
        /// </summary>
        public Dictionary<string, Object> dic = null;
        
        private static readonly string FILENAME_CACHE = "contentprovider.cache";
        private static readonly string PATH_DATA = PackageInfo.DataPath;
        private static readonly string CACHE_FILE_PATH = string.Format("{0}/{1}", PackageInfo.DataPath, FILENAME_CACHE);

        /// <summary>
        /// One JSON record per provider; its cpID repeats the dictionary key.
        /// </summary>
        public class Object
        {
            public string cpID;
            public int version;
            public string packageID;
        }

        public void Reset()
        {
            FSLogger.Info( "[CoSS] ");
        }

        public void Load()
        {
            try
            {
                using(FSStreamReader reader = new FSStreamReader(CACHE_FILE_PATH))
                {
                    string s = reader.ReadToEnd();
                    // A null result from deserialization is handled by the check below.
                    dic = JsonConvert.DeserializeObject<Dictionary<string, Object>>(s);
                }
            }
            catch(global::System.Exception e)
            {
                FSLogger.Error("[CoSS] Can't read " + CACHE_FILE_PATH + " : " + e.Message);
                // Any read or parse failure drops the whole cache instead of keeping partial data.
                dic = null;
            }

            // Covers both a failed read and a file whose JSON is null.
            if(dic == null)
            {
                dic = new Dictionary<string, Object>();
            }
        }
        
        public void  Set(ContentProviderVersionManager  cpvm)
        {
            // Built apart and then swapped in with one reference assignment, so code holding
            // lock(this) never sees a half-filled map.
            Dictionary<string, Object> next = new Dictionary<string, Object>();
            // Locks the same hashs object that CheckVersion locks while it iterates.
            lock(cpvm.hashs)
            {    
                foreach(KeyValuePair<string, ContentProviderAgent> cp in cpvm.hashs)
                {
                    Object obj = new Object();
                    obj.cpID = cp.Key;
                    obj.version = cp.Value.version;
                    obj.packageID = cp.Value.packageId;
                    // Add cannot hit a duplicate key here, because the keys come from a
                    // dictionary.
                    next.Add(obj.cpID, obj);
                }
            }
            lock(this)
            {
                dic = next;
            }
            // Runs outside lock(this) and writes whatever dic holds at that moment.
            Save();
        }

        public void Save()
        {
            try
            {
                using(FSStreamWriter writer = new FSStreamWriter(CACHE_FILE_PATH))
                {
                    // Public fields are written, giving text like
                    // {"cpA":{"cpID":"cpA","version":2,"packageID":"pkgA"}}.
                    string s = JsonConvert.SerializeObject(dic);
                    writer.WriteLine(s);
                }
            }
            catch(global::System.Exception e)
            {
                // A write failure is only logged; the in-memory dictionary stays as it is.
                FSLogger.Error("[CoSS] Can't write " + CACHE_FILE_PATH + " : " + e.Message);
            }
        }

        public bool Exist(string id)
        {
            lock(this)
            {
                return dic.ContainsKey(id);
            }
        }
        
        public int Version(string id)
        {
            lock(this)
            {
                if(!dic.ContainsKey(id))
                {
                    // -1 is what an id missing from the cache gets.
                    return -1;
                }
                return dic[id].version;
            }
        }
        /// <summary>
        /// Returns true only when every installed agent is in the cache with an equal version;
        /// entries found only in the cache are ignored. Example: cache {A:2} with installed {A:3}
        /// gives false, and installed {} gives true.
        /// </summary>
        public bool CheckVersion( ContentProviderVersionManager cpvm)
        {
            // Works on a copy, so the loop sees one fixed state.
            Dictionary<string, Object> cur = new Dictionary<string, Object>(dic);
            
            lock(cpvm.hashs)
            {
                foreach (KeyValuePair<string, ContentProviderAgent> cp in cpvm.hashs)
                {
                    if(cur.ContainsKey(cp.Key))
                    {
                        if(cp.Value.version == cur[cp.Key].version)
                        {
                            continue;
                        }
							
                        FSLogger.Error(string.Format("[CoSS] VERSION MISMATCH: Cache:{0}/{1}, Installed Content Provider:{2}/{3}", cp.Key, cur[cp.Key].version, cp.Key, cp.Value.version));
                    }
                    // Reached both for an id missing from the cache and, by falling through, after
                    // a version mismatch, so either case returns false at the first such agent.
                    FSLogger.Error(string.Format("[CoSS] COMP:{0}/{1} is not founded in Cache", cp.Key, cp.Value.version));
                    return false;
                }
            }
            FSLogger.Info("[CoSS] VERSION MATCH");
            return true;
        }
        
        public bool IsEmpty()
        {
            // True when the cache is null or has zero entries.
            bool isEmpty = dic == null || dic?.Count == 0;
            FSLogger.Info(string.Format("[CoSS] IsEmpty:{0}", isEmpty));
            return isEmpty;
        }
    }
}
