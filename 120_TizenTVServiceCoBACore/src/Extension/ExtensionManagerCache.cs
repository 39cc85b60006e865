/*
 * Stores the class ID, version and package ID of each loaded extension as JSON in a data file, so
 * the next start can tell whether installed extension versions changed. Load reads the file into
 * dic and falls back to an empty table on any failure. Set rebuilds dic from an
 * ExtensionVersionManager and saves it, while CheckVersion compares a freshly loaded table against
 * dic.
 */
using System;
using System.Collections.Generic;
using Tizen.TV.Service.CoBA.Common;
using Newtonsoft.Json;

namespace Tizen.TV.Service.CoBA.Core.Extension
{
    internal class ExtensionManagerCache
    {
        /// <summary>
        /// Serialized record for one extension; its JSON field names follow these field names.
        /// </summary>
        public class Object
        {
            public string classId;
            public int version;
            public string packageId;
        };

        private readonly string FILENAME_CACHE = "extension.cache";

        /// <summary>
        /// Keyed by class ID; it is null only until Load or Set has run.
        /// </summary>
        public Dictionary<string, Object> dic = null;

        /// <summary>
        /// A missing, unreadable or malformed file, or one that contains only null, leaves dic as
        /// an empty table, which IsEmpty then reports.
        /// </summary>
        internal void Load()
        {
            try
            {
                using (FSStreamReader f = new FSStreamReader(Tizen.TV.Service.CoBA.Common.DB.PATH_DATA + FILENAME_CACHE))
                {
                    string content = f.ReadToEnd();
                    dic = JsonConvert.DeserializeObject<Dictionary<string, Object>>(content);
                }

            }
            catch (Exception e)
            {
                FSLogger.Error("Can't read the exteionCache, " + Tizen.TV.Service.CoBA.Common.DB.PATH_DATA + FILENAME_CACHE + " : " + e.Message);
                dic = null;
            }
            if (dic == null)
            {
                dic = new Dictionary<string, Object>();
            }
        }

        /// <summary>
        /// Replaces the whole table, so cache entries for classes no longer loaded are dropped.
        /// dic.Add cannot meet a duplicate, because the keys come from a dictionary.
        /// </summary>
        internal void Set(ExtensionVersionManager evm)
        {
            dic = new Dictionary<string, Object>();
            lock (evm.hashs)
            {
                foreach (var item in evm.hashs)
                {
                    Object id = new Object();
                    id.classId = item.Key;
                    id.version = item.Value.version;
                    id.packageId = item.Value.packageId;
                    dic.Add(id.classId, id);
                }
            }

            Save();
        }

        /// <summary>
        /// Write failures are only logged: the in-memory dic keeps the new values, and the next
        /// start reads whatever file remains.
        /// </summary>
        internal void Save()
        {
            try
            {
                using (FSStreamWriter f = new FSStreamWriter(Tizen.TV.Service.CoBA.Common.DB.PATH_DATA + FILENAME_CACHE))
                {
                    string content = JsonConvert.SerializeObject(dic);
                    f.WriteLine(content);
                }

            }
            catch (Exception e)
            {
                FSLogger.Error("Can't write the exteionCache, " + Tizen.TV.Service.CoBA.Common.DB.PATH_DATA + FILENAME_CACHE + " : " + e.Message);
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
        /// Returns -1 for a class ID with no cached entry.
        /// </summary>
        internal int Version(string id)
        {
            lock (this)
            {
                if (!dic.ContainsKey(id)) return -1;
                return dic[id].version;
            }
        }

        /// <summary>
        /// Returns true only when every class in evm appears in the cache with the same version;
        /// cached classes missing from evm do not count. Example: with cache {A:1, B:2}, evm {A:1}
        /// gives true. evm {A:1, C:1} gives false because C is not cached. evm {A:2} logs the
        /// mismatch, then the not-found line, and returns false.
        /// </summary>
        internal bool CheckVersion(ExtensionVersionManager evm)
        {
            Dictionary<string, Object> origTable = new Dictionary<string, Object>(dic);

            lock (evm.hashs)
            {
                foreach (var item in evm.hashs)
                {
                    if (origTable.ContainsKey(item.Key))
                    {
                        if (item.Value.version == origTable[item.Key].version)
                            continue;
                        else
                            FSLogger.Error(string.Format("VERSION MISMATCH: Cache:{0}/{1}, Installed Component:{2}/{3}",
                            item.Key, item.Value.version, item.Key, origTable[item.Key].version));
                    }
                    FSLogger.Error(string.Format("COMP:{0}/{1} is not founded in Cache", item.Key, item.Value.version));
                    return false;
                }
            }

            FSLogger.Debug("VERSION MATCH");
            return true;
        }

        internal bool IsEmpty()
        {
            // After Load or Set, dic is not null, so in practice this tests Count.
            bool ret = (dic == null || dic?.Count == 0);
            FSLogger.Debug(string.Format("IsEmpty:{0}", ret));
            return ret;
        }
    }
}
