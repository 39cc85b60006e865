/*
 * Keeps the home screen's section-to-tile id layout in memory and mirrors it to a line-based cache
 * file. ParseJson turns a server response into a new section map and replaces and saves the map
 * only when it differs from the current one. LoadFile rebuilds the map from the cache file, and
 * LoadItems reads section ids or one section's tile ids from it. Nothing is read from disk until
 * LoadFile runs, so LoadItems sees an empty map until LoadFile or a successful ParseJson has
 * filled it.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core;
using System.Globalization;

namespace Tizen.Tv.App.CoBA.Components.Home
{
    internal class ItemManager : Singleton<ItemManager>
    {
        /// <summary>
        /// Cache file layout, one value per line: this version line, the section count, then for
        /// each section its id, its tile count and that many tile ids.
        /// </summary>
        internal static readonly String HOME_DB_PATH = DB.PATH_DATA + ".homeCache";
        private readonly String JSON_VERSION = "json_version:2019_09_26";
        /// <summary>
        /// Maps each section id to its tile ids in order; a null list stands for a section with no
        /// tiles.
        /// </summary>
        private Dictionary<String, List<String>> itemList = null;

        internal enum ItemType
        {
            Section,
            Tile
        }

        ItemManager()
        {
            itemList = new Dictionary<string, List<string>>();
        }

        /**
         * internal method used to load the saved items from internal storage
         */
        internal void LoadFile()
        {
            itemList.Clear();

            try
            {
                if (!FSFile.Exists(HOME_DB_PATH))
                    return;
                using (FSStreamReader reader = new FSStreamReader(HOME_DB_PATH))
                {
                    String ret = reader.ReadLine();
                    if (ret != JSON_VERSION)
                    {
                        FSLogger.DebugC("version changed from %s1 to %s2", ret, JSON_VERSION);
                        return;
                    }

                    int count = int.Parse(reader.ReadLine(), NumberStyles.Any, CultureInfo.InvariantCulture);
                    for (int i = 0; i < count; i++)
                    {
                        List<String> items = new List<String>();
                        String sectionId = reader.ReadLine();

                        int itemCount = int.Parse(reader.ReadLine(), NumberStyles.Any, CultureInfo.InvariantCulture);

                        FSLogger.DebugC("sectionId: %s1", sectionId);

                        // A count of 0 becomes null, so an empty list saved by SaveItems comes
                        // back as null.
                        if (itemCount == 0)
                        {
                            itemList.Add(sectionId, null);
                        }
                        else
                        {
                            for (int j = 0; j < itemCount; j++)
                            {
                                String itemsId = reader.ReadLine();
                                FSLogger.DebugC("item: %s1", itemsId);
                                items.Add(itemsId);
                            }
                            itemList.Add(sectionId, items);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                FSLogger.DebugC("Exception : %s1", ex.Message);
            }
        }

        /**
         * internal method used to save items into internal storage
         */
        internal void SaveItems(Dictionary<String, List<String>> dic)
        {
            // Errors, including a failed file open, are only logged, so callers cannot tell
            // whether the file was written.
            try
            {
                using (FSStreamWriter writer = new FSStreamWriter(HOME_DB_PATH))
                {
                    writer.WriteLine(JSON_VERSION);

                    int count = dic.Count;
                    writer.WriteLine(count.ToString());

                    FSLogger.DebugC("%d1", count);

                    foreach (KeyValuePair<String, List<String>> entry in dic)
                    {
                        writer.WriteLine(entry.Key);
                        FSLogger.DebugC("%s1", entry.Key);

                        int itemCount = 0;

                        // Null and empty lists are both written as count 0.
                        if (entry.Value != null)
                        {
                            itemCount = entry.Value.Count;
                            writer.WriteLine(itemCount.ToString());

                            FSLogger.DebugC("%d1", itemCount);

                            foreach (String value in entry.Value)
                            {
                                writer.WriteLine(value);
                                FSLogger.DebugC("%s1", value);
                            }
                        }
                        else
                        {
                            writer.WriteLine(itemCount.ToString());
                            FSLogger.DebugC("%d1", itemCount);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                FSLogger.DebugC("Exception : %s1", ex.Message);
            }
        }

        /**
         * internal method used to load items according to the given type
         * the second parameter instance id refers to the id of the parent structure of the item:
         * 1) ItemType = ItemType.Section; instance id = null; item = list of ids of all sections
         * 2) ItemType = ItemType.Tile; instance id = sectionId; item = list of ids of all tiles under section
         */
        internal void LoadItems(out List<String> list, ItemType type, String ID = null)
        {
            FSLogger.DebugC("type : %s1, instanceID : %s2", FSLogger.GetEnumName(type), ID);

            try
            {
                list = new List<string>();
                switch (type)
                {
                    case ItemType.Section:
                        foreach (KeyValuePair<string, List<string>> entry in itemList)
                        {
                            list.Add(entry.Key);
                        }
                        break;
                    case ItemType.Tile:
                        if (ID == null || !itemList.ContainsKey(ID))
                        {
                            FSLogger.DebugC("Invalid ID");
                            list = null;
                            return;
                        }
                        else
                        {
                            list = itemList[ID];
                        }
                        break;
                    default:
                        list = null;
                        break;
                }
            }
            catch (Exception ex)
            {
                FSLogger.DebugC("Exception : %s1", ex.Message);
                list = null;
            }
        }

        /**
         * internal method used to parse json and return true if data updated
         * otherwise return false
         */
        internal bool ParseJson(String ret)
        {
            FSLogger.ErrorC("ret: %s1", ret);
            //Parse
            try
            {
                if (string.IsNullOrEmpty(ret))
                {
                    FSLogger.DebugC("Home server returned null/empty string");
                    return false;
                }

                JObject o = JObject.Parse(ret);
                if (o["rsp"] == null || o["rsp"]["HOME_PREVIEW"] == null || o["rsp"]["HOME_PREVIEW"]["SECTIONS"] == null)
                {
                    FSLogger.DebugC("Json format error");
                    return false;
                }

                JArray sectionJarray = JArray.Parse(o["rsp"]["HOME_PREVIEW"]["SECTIONS"].ToString());
 
                // Example: SECTIONS [{"COBA_ID":"a","ITEMS":[{"COBA_ID":"t1"}]},{"COBA_ID":"b"}]
                // yields {"a":["t1"],"b":null}, saved as version, 2, a, 1, t1, b, 0.
                Dictionary<string, List<string>> dic = new Dictionary<string, List<string>>();
                foreach (JObject sectionItem in sectionJarray)
                {
                    // A missing COBA_ID throws here, and a repeated section id throws at Add; both
                    // reach the general catch and return false.
                    string sectionId = sectionItem["COBA_ID"].ToString();

                    FSLogger.DebugC("sectionId : %s1", sectionId);

                    if (sectionItem["ITEMS"] != null)
                    {
                        JArray tileJarray = JArray.Parse(sectionItem["ITEMS"].ToString());

                        List<string> tileList = new List<String>();

                        foreach (JObject tileItem in tileJarray)
                        {
                            string itemId = tileItem["COBA_ID"].ToString();
                            tileList.Add(itemId);
                            FSLogger.DebugC("itemId : %s1", itemId);
                        }

                        // An ITEMS array with no entries stores an empty list. After a save and a
                        // reload it is null, so the same response is then reported as changed.
                        dic.Add(sectionId, tileList);
                    }
                    else
                    {
                        dic.Add(sectionId, null);
                    }
                }

                // The count check is a cheap shortcut before the full comparison of the serialized
                // maps.
                if (dic.Count == itemList.Count && ItemsEqualityComparer(dic, itemList))
                {
                    FSLogger.DebugC("items are same");
                    return false;
                }
                else
                {
                    itemList = dic;
                    SaveItems(itemList);
                }
            }
            catch (JsonReaderException)
            {
                FSLogger.ErrorC("Json parse error");
                return false;
            }
            catch (Exception e)
            {
                FSLogger.Exception(e);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Compares the JSON text of both maps, so tile order counts and an empty list differs from
        /// null.
        /// </summary>
        private bool ItemsEqualityComparer(Dictionary<String, List<String>> x, Dictionary<String, List<String>> y)
        {
            String x_str = JsonConvert.SerializeObject(x);
            String y_str = JsonConvert.SerializeObject(y);

            return x_str == y_str;
        }

    }
}
