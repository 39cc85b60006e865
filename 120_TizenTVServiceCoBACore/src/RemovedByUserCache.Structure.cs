/*
 * Keeps a persisted map of instance ids to a removed-by-user flag, loaded once when the singleton
 * is built. Reads come from the in-memory dictionary. Each update changes the dictionary and then
 * rewrites the whole JSON file under the data path.
 */
using System;
using System.Collections.Generic;
using Tizen.TV.Service.CoBA.Common;
using Newtonsoft.Json;

namespace Tizen.TV.Service.CoBA.Core
{
    public class RemovedByUserCache : Common.Singleton<RemovedByUserCache>
    {
        private const String LIST_OF_REMOVED_BY_USER = ".listofremovedbyuser";
        private Dictionary<string, bool> removedList;
        private RemovedByUserCache()
        {
            // After this load, removedList is never null, because every failure path falls back to
            // an empty dictionary.
            LoadRemovedListFile();
        }

        public bool CheckRemovedByUser(String instanceID)
        {
            if (removedList == null)
            {
                FSLogger.InfoC("removedList is null");
                // An id with no entry counts as not removed, the same as a missing map.
                return false;
            }

            if (!removedList.ContainsKey(instanceID))
            {
                FSLogger.InfoC("%s1 is not contained ", instanceID);
                return false;
            }
            FSLogger.InfoC("%s1 --> %s2", instanceID, removedList[instanceID] ? "T" : "F");
            return removedList[instanceID];
        }

        public bool UpdateCache(String instanceID, bool changedValue)
        {
            FSLogger.DebugC("instanceID %s1, changedValue %s2", instanceID, changedValue ? "T" : "F");
            // Adds a new id or overwrites an existing one, so repeated updates keep a single entry
            // per id.
            if (removedList.ContainsKey(instanceID))
            {
                removedList[instanceID] = changedValue;
            }
            else
            {
                removedList.Add(instanceID, changedValue);
            }
            // Saves the full map after every change. Errors are logged inside the save, so this
            // method still returns true when writing fails.
            SaveRemovedListFile();
            return true;
        }

        private void LoadRemovedListFile()
        {
            try
            {
                Dictionary<string, bool> loadedObj = null;
                using (FSStreamReader sr = new FSStreamReader(DB.PATH_DATA + LIST_OF_REMOVED_BY_USER))
                {
                    String line = sr.ReadToEnd();
                    loadedObj = JsonConvert.DeserializeObject<Dictionary<string, bool>>(line);
                }
                // Content that deserializes to null, such as the JSON literal null, is treated
                // like a missing file and starts an empty map.
                if (loadedObj != null)
                {
                    FSLogger.DebugC("Load from file");
                    removedList = loadedObj;
                }
                else
                {
                    FSLogger.ErrorC("Initialize removedList");
                    removedList = new Dictionary<string, bool>();
                }
            }
            catch (Exception e)
            {
                FSLogger.ErrorC("Can't read %s1 file: %s2", LIST_OF_REMOVED_BY_USER, e.Message);
                removedList = new Dictionary<string, bool>();
            }
        }

        private void SaveRemovedListFile()
        {
            try
            {
                using (FSStreamWriter sw = new FSStreamWriter(DB.PATH_DATA + LIST_OF_REMOVED_BY_USER))
                {
                    // Writes the map as a single JSON line, which ReadToEnd reads back whole on
                    // the next load.
                    sw.WriteLine(JsonConvert.SerializeObject(removedList));
                }
            }
            catch (Exception e)
            {
                FSLogger.ErrorC("Can't write %s1 file: %s2", LIST_OF_REMOVED_BY_USER, e.Message);
            }
        }
    }
}
