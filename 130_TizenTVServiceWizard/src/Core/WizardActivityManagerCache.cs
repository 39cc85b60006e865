/*
 * Keeps a JSON file under DB.PATH_DATA that maps each activity id to its version and package id,
 * so installed activities can be compared with what was last recorded. Load reads the file into
 * dic and falls back to an empty map on any read or parse error. Set snapshots a
 * WizardActivityVersionManager's hashs into a new map and writes it through Save. Exist, Version
 * and CheckVersion query dic, so Load or Set must run first while dic is still null.
 */
using System.Collections.Generic;
using Tizen.TV.Service.CoBA.Common;
using Newtonsoft.Json;
using Tizen.Applications;

namespace Tizen.TV.Service.Wizard.Core
{
    class WizardActivityManagerCache
    {
        private readonly string FILENAME_CACHE = "wa.cache";

        internal Dictionary<string, Object> dic = null;

        public WizardActivityManagerCache() { }

        /// <summary>
        /// Serialized as one JSON object per activity id, with these public field names as the
        /// property names.
        /// </summary>
        internal class Object
        {
            public string activityId;
            public int version;
            public string packageId;
        }


        internal void Load()
        {
            using (CheckTime ct = new CheckTime())
            {
                try
                {
                    using (FSStreamReader fsr = new FSStreamReader(DB.PATH_DATA + FILENAME_CACHE))
                    {
                        string json = fsr.ReadToEnd();
                        dic = JsonConvert.DeserializeObject<Dictionary<string, Object>>(json);
                    }
                }
                catch (global::System.Exception e)
                {
                    FSLogger.Error("Can't read the exteionCache, " + DB.PATH_DATA + FILENAME_CACHE + " : " + e.Message);
                    dic = null;
                }
                // Also covers a file holding the JSON literal null, which deserializes to null
                // without throwing.
                if (null == dic)
                {
                    dic = new Dictionary<string, Object>();
                }
            }
        }

        internal void Set(WizardActivityVersionManager wvm)
        {
            var map = new Dictionary<string, Object>();
            lock (wvm.hashs)
            {
                foreach (var item in wvm.hashs)
                {
                    var temp = new Object();
                    temp.activityId = item.Key;
                    temp.version = item.Value.version;
                    temp.packageId = item.Value.packageId;
                    map.Add(temp.activityId, temp);
                }
            }
            // The map is built outside this lock and swapped in with one assignment, so Exist and
            // Version see either the old or the new map whole.
            lock (this)
            {
                dic = map;
            }
            Save();
        }

        internal void Save()
        {
            try
            {
                using (FSStreamWriter fsw = new FSStreamWriter(DB.PATH_DATA + FILENAME_CACHE))
                {
                    string json = JsonConvert.SerializeObject(dic);
                    fsw.WriteLine(json);
                }
            }
            catch (global::System.Exception e)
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

        internal int Version(string id)
        {
            lock (this)
            {
                if (!dic.ContainsKey(id))
                {
                    // -1 signals an id absent from the cache.
                    return -1;
                }

                return dic[id].version;
            }
        }

        internal bool CheckVersion(WizardActivityVersionManager wvm)
        {
            // Works on a copy, so a Set that swaps dic during the loop does not affect it.
            var mydic = new Dictionary<string, Object>(dic);
            lock (wvm.hashs)
            {
                //version check
                foreach (var item in wvm.hashs)
                {
                    // Stops at the first installed activity whose version differs or is missing:
                    // cache {a:2} against installed {a:3} logs the mismatch, then the not-found
                    // line, and returns false. Ids found only in the cache never cause false.
                    if (mydic.ContainsKey(item.Key))
                    {
                        if (item.Value.version == mydic[item.Key].version)
                        {
                            continue;
                        }

                        FSLogger.Error(string.Format("VERSION MISMATCH: Cache:{0}/{1}, Installed Activity:{2}/{3}", item.Key, item.Value.version, item.Key, mydic[item.Key].version));
                    }

                    FSLogger.Error(string.Format("ACTIVITY:{0}/{1} is not founded in Cache", item.Key, item.Value.version));

                    return false;
                }
            
            }

            FSLogger.Info("VERSION MATCH");
            return true;
        }

        internal bool IsEmpty()
        {
            // True both when nothing was loaded (dic null) and when the map has no entries.
            bool isEmpty = (null == dic || 0 == dic?.Count);
            FSLogger.Info(string.Format("IsEmpty:{0}", isEmpty));
            return isEmpty;
        }
    }
}
