/*
 * Saves a JSON snapshot of the registered view plugins (class id, version and package id) to a
 * file under DB.PATH_DATA, and compares that snapshot with the live registry. Load reads the file
 * into dic, and any read or parse failure leaves an empty map. Set rebuilds the snapshot from a
 * ViewPluginVersionManager while holding its hashs lock, swaps it in under this object's lock,
 * then writes it with Save. CheckVersion tells whether the cache matches the installed components.
 * Load or Set must run before Exist or Version, because dic starts as null.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Tizen.TV.Service.CoBA.Common;

namespace Tizen.TV.Service.ViewPlugin
{
    class ViewPluginManagerCache
    {
        readonly string FILENAME_CACHE = "vp.cache";
        /// <summary>
        /// Values are the nested Object class below, not System.Object, so Json.NET fills classId,
        /// version and packageId for each entry.
        /// </summary>
        internal Dictionary<string, Object> dic = null;

        internal void Load()
        {
            using (CheckTime c = new CheckTime())
            {
                try
                {
                    using (FSStreamReader sr = new FSStreamReader(DB.PATH_DATA + FILENAME_CACHE))
                    {
                        string line = sr.ReadToEnd();
                        // Content of "null" deserializes to null, so both this and the exception
                        // path reach the empty-map fallback below.
                        dic = JsonConvert.DeserializeObject<Dictionary<string, Object>>(line);
                    }
                }
                catch (Exception e)
                {
                    FSLogger.ErrorC("Can't read the exteionCache, " + DB.PATH_DATA + FILENAME_CACHE + " : " + e.Message);
                    dic = null;
                }
                if (dic == null)
                {
                    dic = new Dictionary<string, Object>();
                }
            }
        }

        internal void Set(ViewPluginVersionManager vvm)
        {
            Dictionary<string, Object> ndic = new Dictionary<string, Object>();
            // Holding the registry's own lock keeps Add and Remove from changing hashs during
            // enumeration.
            lock (vvm.hashs)
            {
                foreach (KeyValuePair<string, ViewPluginAgent> kvp in vvm.hashs)
                {
                    Object eco = new Object();
                    eco.classId = kvp.Key;
                    eco.version = kvp.Value.version;
                    eco.packageId = kvp.Value.packageId;
                    // Keys come from a dictionary, so Add cannot hit a duplicate here.
                    ndic.Add(eco.classId, eco);
                }
            }
            // The whole map is swapped at once, so Exist and Version see either the old snapshot
            // or the new one, never a partly built one.
            lock (this)
            {
                dic = ndic;
            }
            Save();
        }

        internal void Save()
        {
            try
            {
                using (FSStreamWriter sw = new FSStreamWriter(DB.PATH_DATA + FILENAME_CACHE))
                {
                    string obj = JsonConvert.SerializeObject(dic);
                    sw.WriteLine(obj);
                }
            }
            catch (Exception e)
            {
                FSLogger.ErrorC("Can't write the exteionCache, " + DB.PATH_DATA + FILENAME_CACHE + " : " + e.Message);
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
        /// Returns -1 for an id that is not cached. Any version held in the cache is returned as
        /// is.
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
        /// Only the installed components are checked, so extra cache entries are ignored. For
        /// example, cache {A:2, B:1} with installed {A:2} gives true, while installed {A:3} or
        /// {C:1} gives false at the first mismatch.
        /// </summary>
        internal bool CheckVersion(ViewPluginVersionManager vvm)
        {
            Dictionary<string, Object> cdic = new Dictionary<string, Object>(dic);
            lock (vvm.hashs)
            {
                foreach (KeyValuePair<string, ViewPluginAgent> kvp in vvm.hashs)
                {
                    if (cdic.ContainsKey(kvp.Key))
                    {
                        if (kvp.Value.version != cdic[kvp.Key].version)
                        {
                            FSLogger.ErrorC("VERSION MISMATCH: Cache:" + kvp.Key + "/" + cdic[kvp.Key].version + ", Installed Component:" + kvp.Key + "/" + kvp.Value.version);
                            return false;
                        }
                    }
                    else
                    {
                        FSLogger.ErrorC("COMP:" + kvp.Key + "/" + kvp.Value.version + " is not founded in Cache");
                        return false;
                    }
                }
            }
            FSLogger.DebugC("VERSION MATCH");
            return true;
        }

        internal bool IsEmpty()
        {
            bool result = (dic == null || dic.Count == 0) ? true : false ;
            FSLogger.DebugC("IsEmpty:" + (result == true ? "TRUE" : "FALSE"));
            return result;
        }

        internal class Object
        {
            public string classId;
            public int version;
            public string packageId;
        }
    }
}
