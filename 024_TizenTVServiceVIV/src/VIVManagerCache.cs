/*
 * Keeps a JSON file mapping each plugin class id to its version and source package, so VIVManager
 * can tell whether the registry changed since the last run. Load reads the file into dic, falling
 * back to an empty dictionary. Set rebuilds dic from a registry snapshot and saves it.
 * CheckVersion compares a registry against dic.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using Tizen.TV.Service.CoBA.Common;

namespace Tizen.TV.Service.VIV
{
    class VIVManagerCache
    {
        private readonly string FILENAME_CACHE = "viv.cache";
        /// <summary>
        /// One cache entry; field names are the JSON keys written to disk.
        /// </summary>
        public class Object
        {
            public string classId;
            public int version;
            public string packageId;
        }

        /// <summary>
        /// Keyed by class id; after Load or Set it is never null.
        /// </summary>
        public Dictionary<string, Object> dic = null;
        internal void Load()
        {
            using (CheckTime ct = new CheckTime("Load"))
            {
                try
                {
                    using (FSStreamReader fsr = new FSStreamReader(DB.PATH_DATA + FILENAME_CACHE))
                    {
                        string str = fsr.ReadToEnd();
                        dic = (JsonConvert.DeserializeObject<Dictionary<string, Object>>(str));
                    }
                }
                catch (Exception e)
                {
                    FSLogger.Error("Can't read the exteionCache, " + DB.PATH_DATA + FILENAME_CACHE + " : " + e.Message);
                    dic = null;
                }

                // Covers both a read or parse failure and a file holding JSON null.
                if (dic == null)
                {
                    dic = new Dictionary<string, Object>();
                }
            }
        }

        /// <summary>
        /// Replaces the whole cache, so classes no longer registered drop out, and then writes it
        /// to disk at once.
        /// </summary>
        internal void Set(VIVVersionManager vvm)
        {
            dic = new Dictionary<string, Object>();
            // Locks the registry's dictionary object, a different lock from VIVManager's
            // lock(this).
            lock (vvm.hashs)
            {
                foreach (var v in vvm.hashs)
                {
                    Object o = new Object();
                    o.classId = v.Key;
                    o.version = v.Value.version;
                    o.packageId = v.Value.packageId;
                    dic.Add(o.classId, o);
                }
            }

            Save();
        }

        /// <summary>
        /// Writes the dictionary as a single JSON line; a failure is only logged, and the in-memory
        /// dic is kept.
        /// </summary>
        internal void Save()
        {
            try
            {
                using (FSStreamWriter fsw = new FSStreamWriter(DB.PATH_DATA + FILENAME_CACHE))
                {
                    string str = JsonConvert.SerializeObject(dic);
                    fsw.WriteLine(str);
                }
            }
            catch (Exception e)
            {
                FSLogger.Error("Can't write the exteionCache, " + DB.PATH_DATA + FILENAME_CACHE + " : " + e.Message);
            }
        }

        internal bool Exist(string id)
        {
            lock (this)
            {
                return dic.ContainsKey(id);
            }
        }

        /// <summary>
        /// Returns -1 for an id not in the cache.
        /// </summary>
        internal int Version(string id)
        {
            lock (this)
            {
                if (!dic.ContainsKey(id))
                {
                    return -1;
                }
                return dic[id].version;
            }
        }

        /// <summary>
        /// Returns false at the first registered class that is missing from the cache or has a
        /// different version. Cache entries with no registered class are ignored: a cache of
        /// {A:1,C:3} against a registry of {A:1} still matches, while {A:1} against {A:1,B:2} fails
        /// on B.
        /// </summary>
        internal bool CheckVersion(VIVVersionManager vvm)
        {
            // The loop reads a copy of dic rather than dic itself.
            Dictionary<string, Object> tmpDic = new Dictionary<string, Object>(dic);
            lock (vvm.hashs)
            {
                foreach (var v in vvm.hashs)
                {
                    if (tmpDic.ContainsKey(v.Key))
                    {
                        // update strategy
                        if (v.Value.version == tmpDic[v.Key].version)
                        {
                            continue;
                        }
                        else
                        {
                            FSLogger.Error(string.Format("VERSION MISMATCH: Cache:{0}/{1}, Installed Component:{2}/{3}", v.Key, v.Value.version, v.Key,tmpDic[v.Key].version));
                        }
                    }

                    FSLogger.Error(string.Format("COMP:{0}/{1} is not founded in Cache", v.Key, v.Value.version));
                    return false;
                }
            }

            FSLogger.Debug("VERSION MATCH");
            return true;
        }

        internal bool IsEmpty()
        {
            // Reports true when dic is null or has no entries.
            bool isEmpty = dic == null || dic?.Count == 0 ? true : false;
            FSLogger.Debug(string.Format("IsEmpty:{0}", isEmpty));
            return isEmpty;
        }
    }
}
