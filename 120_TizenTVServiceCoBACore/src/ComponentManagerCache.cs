/*
 * Keeps, per class ID, a list of component records (version, package ID, path) in memory and
 * mirrors it to a line-based text file under DB.PATH_DATA. Set rebuilds the map from a
 * ComponentVersionManager and then calls Save. Load rebuilds the map from the file. CheckVersion
 * compares the stored versions with the installed ones, and Data and Path look entries up. Every
 * read or write of dic except Load and IsEmpty takes the lock on dic itself.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Serialization;

using Tizen.TV.Service.CoBA.Common;

namespace Tizen.TV.Service.CoBA.Core
{
    internal class ComponentManagerCache
    {
        /// <summary>
        /// Name of the cache file, joined directly onto DB.PATH_DATA, so that prefix must end with
        /// its own separator.
        /// </summary>
        private readonly string FILENAME_CACHE = "components.cache";
        /// <summary>
        /// First line of the file; Load discards the whole file when this line differs.
        /// </summary>
        private readonly string CACHE_VERSION = "2";

        public class Object
        {
            public int version;
            public string packageId;
            public string path;
        }

        /// <summary>
        /// Map from class ID to its records. Data, CheckVersion and Path read only the first record
        /// of each list.
        /// </summary>
        public Dictionary<string, List<Object>> dic = new Dictionary<string, List<Object>>();

        /// <summary>
        /// Returns the first record for classId, or null when the ID is absent or its list is
        /// empty.
        /// </summary>
        internal Object Data(String classId)
        {
            lock (dic)
            {
                if (dic.ContainsKey(classId))
                {
                    if (dic[classId].Count > 0)
                        return dic[classId][0];
                }
            }

            return null;
        }

        /// <summary>
        /// Expected layout is the version line, then for each class its ID, a record count and
        /// three lines per record. For example, one class with two records takes 1 + 1 + 6 = 8
        /// lines after the version. Entries are added without clearing first, so a repeated class
        /// ID makes Add throw. That failure, and any parse error, is caught, logged, and leaves the
        /// map empty.
        /// </summary>
        internal void Load()
        {
            try
            {
                // read from component cache file. 
                using (FSStreamReader reader = new FSStreamReader($"{DB.PATH_DATA}{FILENAME_CACHE}"))
                {
                    string version = reader.ReadLine();
                    if (version != CACHE_VERSION)
                    {
                        FSLogger.ErrorC($"Cache version not match: {version} vs {CACHE_VERSION}");
                        dic.Clear();
                        return;
                    }

                    while (!reader.EndOfStream())
                    {
                        string classId = reader.ReadLine();
                        dic.Add(classId, new List<Object>());
                        int count = int.Parse(reader.ReadLine(), NumberStyles.Any, CultureInfo.InvariantCulture);
                        for (int i = 0; i < count; i++)
                        {
                            Object obj = new Object();
                            obj.version = int.Parse(reader.ReadLine(), NumberStyles.Any, CultureInfo.InvariantCulture);
                            obj.packageId = reader.ReadLine();
                            obj.path = reader.ReadLine();
                            dic[classId].Add(obj);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                FSLogger.ErrorC($"Can't read the componentCache, {DB.PATH_DATA}{FILENAME_CACHE} : {e.Message}");
                dic.Clear();
            }
        }

        /// <summary>
        /// Holds cvm.hashs as the outer lock and takes dic only for each short mutation.
        /// </summary>
        internal void Set(ComponentVersionManager cvm)
        {
            using (CheckTime ct = new CheckTime($"Set"))
            {
                lock (dic)
                {
                    dic.Clear();
                }
                lock (cvm.hashs)
                {
                    foreach (KeyValuePair<string, List<ComponentAgent>> pair in cvm.hashs)
                    {
                        lock (dic)
                        {
                            dic.Add(pair.Key, new List<Object>());
                        }

                        foreach (ComponentAgent ca in pair.Value)
                        {
                            Object obj = new Object();
                            obj.version = ca.version;
                            obj.packageId = ca.packageId;
                            obj.path = ca.path;
                            lock (dic)
                            {
                                dic[pair.Key].Add(obj);
                            }
                        }
                    }
                }
                ct.Check(100);
                Save();
            }
        }

        /// <summary>
        /// The dictionary is copied under the lock so the file write runs without holding it. The
        /// record lists are shared with dic, not copied.
        /// </summary>
        internal void Save()
        {
            Dictionary<string, List<Object>> d = null;
            lock (dic)
            {
                d = new Dictionary<string, List<Object>>(dic);
            }

            try
            {
                // write to component cache file. 
                using (FSStreamWriter writer = new FSStreamWriter($"{DB.PATH_DATA}{FILENAME_CACHE}"))
                {
                    writer.WriteLine(CACHE_VERSION);
                    foreach (KeyValuePair<string, List<Object>> pair in d)
                    {
                        writer.WriteLine(pair.Key);
                        writer.WriteLine(pair.Value.Count.ToString());
                        foreach (Object obj in pair.Value)
                        {
                            writer.WriteLine(obj.version.ToString());
                            writer.WriteLine(obj.packageId);
                            writer.WriteLine(obj.path);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                FSLogger.ErrorC($"Can't write the componentCache, {DB.PATH_DATA}{FILENAME_CACHE} : {e.Message}");
            }
        }

        /// <summary>
        /// Returns false on the first installed class whose ID is missing from the cache or whose
        /// first version differs. A mismatch logs both messages before returning. Only the first
        /// entry on each side is compared.
        /// </summary>
        internal bool CheckVersion(ComponentVersionManager cvm)
        {
            Dictionary<string, List<Object>> d = null;
            lock (dic)
            {
                d = new Dictionary<string, List<Object>>(dic);
            }
            lock (cvm.hashs)
            {
                foreach (KeyValuePair<string, List<ComponentAgent>> pair in cvm.hashs)
                {
                    if (d.ContainsKey(pair.Key))
                    {
                        if (pair.Value[0].version == d[pair.Key][0].version)
                        {
                            continue;
                        }
                        else
                        {
                            FSLogger.ErrorC($"VERSION MISMATCH: Cache:{pair.Key}/{pair.Value[0].version}, Installed Component:{pair.Key}/{d[pair.Key][0].version}");
                        }
                    }

                    FSLogger.ErrorC($"COMP:{pair.Key}/{pair.Value[0].version} is not founded in Cache");
                    return false;
                }
            }

            FSLogger.DebugC($"VERSION MATCH");
            return true;
        }

        /// <summary>
        /// True when no class IDs are cached, for example after a failed Load.
        /// </summary>
        internal bool IsEmpty()
        {
            bool ret = dic.Count == 0;
            FSLogger.DebugC($"IsEmpty:{(ret ? "T" : "F")}");
            return ret;
        }

        /// <summary>
        /// Scans classes for one whose first record has this package ID and returns that record's
        /// path, or an empty string when none matches.
        /// </summary>
        internal string Path(string packageId)
        {
            lock (dic)
            {
                foreach (KeyValuePair<string, List<Object>> pair in dic)
                {
                    if (pair.Value[0].packageId == packageId)
                    {
                        return pair.Value[0].path;
                    }
                }
            }
            return "";
        }
    }
}
