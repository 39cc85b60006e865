/*
 * Keeps an in-memory map from source component IDs to (string, bool) pairs, mirrors it in a JSON
 * file under the data path, and holds the USB and service-provider state for the source layer.
 * Load and GetSourceCache fill the map from the file the first time it is needed. SetSourceCache
 * and ReplaceSourceCacheItem change the map and then schedule a background save. sourceCacheLock
 * guards the map and fileLock guards file access. Callers get copies, so editing a returned
 * dictionary does not change the cache. UpdateCurrentUSBList builds the USB order that
 * SortSourceItemList uses, and the service-provider flag is read at construction and refreshed on
 * config change notifications.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json;
using System.IO;
using System.Security;
using Tizen.TV.Service.CoBA.Core.Manager;
using Tizen.TV.Service.CoBA.BPI;
using MyOwnTuple =System.Tuple<string,bool>;
using System.Runtime.CompilerServices;
using Newtonsoft.Json.Linq;
using Tizen.TV.Service.CoBA.Common;
using static Tizen.TV.Service.CoBA.Common.FSConfigAdapter;

namespace Tizen.Tv.App.CoBA.Components.Source
{
    /// <summary>
    /// Single shared instance that listens for changes to the service-provider config string.
    /// </summary>
    public class SourceData : IConfigStrListener
    {
        /// <summary>
        /// Created on the first GetInstance call and reused after that.
        /// </summary>
        private static SourceData instance = null;
        private static readonly string DB_ROOT_PATH = DB.PATH_DATA;
        /// <summary>
        /// Built by plain concatenation, with no separator inserted between DB.PATH_DATA and the
        /// file name.
        /// </summary>
        private static readonly string SORTED_ITEM_LIST_CACHE_PATH = DB_ROOT_PATH + ".sourceSortedItemListCache";
        /// <summary>
        /// USB volume name that marks a test USB; such devices are placed after all other USBs in
        /// CurrentUSBList.
        /// </summary>
        private static readonly string LOG_TEST_USB = "$USB4$VLOG$";

        internal static SourceData GetInstance()
        {
            if (instance == null) instance = new SourceData();
            return instance;
        }

        internal Dictionary<string, string> MbrChangedList { get; set; } = new Dictionary<string, string>();
        /// <summary>
        /// Component IDs of the currently present USB sources; the index of each ID drives the
        /// first pass of SortSourceItemList.
        /// </summary>
        internal List<string> CurrentUSBList { get; set; } = new List<string>();
        internal List<string> LuxoDeviceList { get; set; } = new List<string>();
        internal bool IsServiceProviderOn { get; set; } = true;
        internal bool IsSelectedMSLayer { get; set; } = false;
        internal string LaunchData { get; set; } = null;

        /// <summary>
        /// Stays null until the first load, so a null value means "not loaded yet", while an empty
        /// dictionary means the file was missing, empty or unreadable.
        /// </summary>
        private Dictionary<string, MyOwnTuple> sourceCache = null;

        private object sourceCacheLock = new object();
        private object fileLock = new object();

        /// <summary>
        /// Registers for change notifications before reading the current value, then applies that
        /// value at once so IsServiceProviderOn is correct from the start.
        /// </summary>
        private SourceData()
        {
            FSConfigAdapter.GetInstance().RegisterConfigStrChanged(FSConfigAdapter.StrKey.SERVICE_PROVIDER_SETTING, this);
            FSConfigAdapter.GetInstance().GetConfigStr(FSConfigAdapter.StrKey.SERVICE_PROVIDER_SETTING, out string serviceProvider);
            UpdateServiceProvider(serviceProvider);
        }

        ~SourceData()
        {
            FSConfigAdapter.GetInstance().UnregisterConfigStrChanged(FSConfigAdapter.StrKey.SERVICE_PROVIDER_SETTING, this);
        }

        internal void Load()
        {
            lock (sourceCacheLock)
            {
                if (sourceCache == null)
                {
                    FSLogger.DebugC();
                    sourceCache = LoadSourceCacheFile();
                }
            }
        }

        internal Dictionary<string, MyOwnTuple> GetSourceCache()
        {
            Dictionary<string, MyOwnTuple> cache = new Dictionary<string, MyOwnTuple>();
            lock (sourceCacheLock)
            {
                if (sourceCache == null)
                {
                    FSLogger.DebugC("sourceCache is null, Start LoadSourceCache");
                    sourceCache = LoadSourceCacheFile();
                }
                // Copied while the lock is held, so the caller can iterate its copy while
                // SetSourceCache or ReplaceSourceCacheItem change the cache.
                cache = sourceCache.ToDictionary(x => x.Key, x => x.Value);
            }
            PrintItemList(cache);
            return cache;
        }

        /// <summary>
        /// Skips the copy and the file write when the new list matches the cache entry by entry;
        /// otherwise it stores its own copy and schedules a save.
        /// </summary>
        internal void SetSourceCache(Dictionary<string, MyOwnTuple> itemList)
        {
            if (CompareCache(itemList))
            {
                FSLogger.DebugC("Same");
                return;
            }

            PrintItemList(itemList);
            lock (sourceCacheLock)
            {
                sourceCache = itemList.ToDictionary(x => x.Key, x => x.Value);
            }

            SaveSourceCacheFile();
        }

        /// <summary>
        /// Returns false when nothing is loaded or the counts differ. Otherwise every cached entry
        /// must have a new entry with the same key and both tuple parts equal. A failed match
        /// yields a default pair whose Value is null. Example: cached A=("x",true) against new
        /// A=("x",false) finds no match and returns false.
        /// </summary>
        private bool CompareCache(Dictionary<string, MyOwnTuple> newItemList)
        {
            Dictionary<string, MyOwnTuple> list = null;
            lock (sourceCacheLock)
            {
                if (sourceCache == null || (sourceCache.Count != newItemList.Count))
                {
                    FSLogger.DebugC("No need to compare more");
                    return false;
                }

                // The comparison runs on this snapshot outside the lock, so the lock is held only
                // for the copy.
                list = new Dictionary<string, MyOwnTuple>(sourceCache);
            }

            if (list == null) return false;

            foreach (var cache in list)
            {
                if (newItemList.Where(item => item.Key == cache.Key && item.Value.Item1 == cache.Value.Item1 && item.Value.Item2 == cache.Value.Item2).FirstOrDefault().Value == null)
                {
                    FSLogger.DebugC(" [Can not find]  " + cache.Key + " | " + cache.Value.Item1 + " | " + ((cache.Value.Item2) ? "T" : "F"));
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Returns an empty dictionary when the file is missing or empty, when its JSON is null, or
        /// on any exception. After a security or access error the file is deleted, so the next load
        /// takes the file-not-found path.
        /// </summary>
        private Dictionary<string, MyOwnTuple> LoadSourceCacheFile()
        {
            FSLogger.DebugC();
            Dictionary<string, MyOwnTuple> cache = new Dictionary<string, MyOwnTuple>();

            try
            {
                string jsondata = null;
                lock (fileLock)
                {
                    using (new CheckTime("CP-B-FILEIO CompSourceLayerCache.LoadSourceCacheFile"))
                    {
                        FileInfo fi = new FileInfo(SORTED_ITEM_LIST_CACHE_PATH);
                        using (FileStream fs = fi.Open(FileMode.Open))
                        using (StreamReader sr = new StreamReader(fs))
                        {
                            jsondata = sr.ReadToEnd();
                        }
                    }
                }

                // A null string gives a null length, the comparison is false, and the empty
                // dictionary is kept.
                if (jsondata?.Length > 0)
                {
                    FSLogger.InfoC("Cache Data : " + jsondata);

                    var list = JsonConvert.DeserializeObject<Dictionary<string, MyOwnTuple>>(jsondata);

                    // The JSON text "null" deserializes to null, which would otherwise replace the
                    // empty result.
                    if (list != null) cache = list;
                }
            }
            catch (SecurityException se)
            {
                FSLogger.Exception(se);
                TryToDelete(SORTED_ITEM_LIST_CACHE_PATH);
            }
            catch (UnauthorizedAccessException ue)
            {
                FSLogger.Exception(ue);
                TryToDelete(SORTED_ITEM_LIST_CACHE_PATH);
            }
            catch (FileNotFoundException fe)
            {
                FSLogger.InfoC("MESSAGE:" + fe.Message);
            }
            catch (Exception e)
            {
                FSLogger.Error(e);
            }

            return cache;
        }

        /// <summary>
        /// Runs the write on FSParallelThread. The snapshot is taken when the task runs, not when
        /// it is scheduled, so the file gets the cache as it is at that moment.
        /// </summary>
        private void SaveSourceCacheFile()
        {
            FSParallelThread.Task(delegate (object o)
            {
                FSLogger.DebugC();
                try
                {
                    Dictionary<string, MyOwnTuple> list = null;
                    lock (sourceCacheLock)
                    {
                        if (sourceCache != null)
                        {
                            list = new Dictionary<string, MyOwnTuple>(sourceCache);
                        }
                    }

                    // Nothing has been loaded, so no file is written; the delegate's result is
                    // null in every path.
                    if (list == null) return null;

                    FileInfo fi = new FileInfo(SORTED_ITEM_LIST_CACHE_PATH);

                    lock (fileLock)
                    {
                        // FileMode.Create truncates any existing file before the new JSON is
                        // written.
                        using (FileStream fs = fi.Open(FileMode.Create))
                        using (StreamWriter sw = new StreamWriter(fs))
                        {
                            sw.Write(JsonConvert.SerializeObject(list));
                        }
                    }
                }
                catch (Exception e)
                {
                    FSLogger.Error(e);
                    // After a failed write the file is removed, so a later load finds no file
                    // instead of partly written content.
                    TryToDelete(SORTED_ITEM_LIST_CACHE_PATH);
                }
                return null;
            }, null, false, 5000);
        }

        /// <summary>
        /// Rebuilds the list from scratch and keeps only USB-type sources, stored as component IDs.
        /// Test USBs are appended at the end. Example: input [u1 (test volume), u2] gives [ID(u2),
        /// ID(u1)].
        /// </summary>
        internal void UpdateCurrentUSBList(List<string> currentList)
        {
            CurrentUSBList.Clear();
            List<string> testUsbList = new List<string>();
            foreach (string item in currentList)
            {
                if (SourceManager.GetInstance().SourceType(item) == SourceType.USB)
                {
                    SourceManager.GetInstance().GetSourceInfo(item, out SourceInfo info);
                    if (info?.UsbVolumeName == LOG_TEST_USB)
                    {
                        testUsbList.Add(CompSourceCommon.GenerateComponentID(SourceType.USB, item));
                        FSLogger.InfoC(info?.UsbDeviceName + " is test USB (" + item + ")");
                    }
                    else CurrentUSBList.Add(CompSourceCommon.GenerateComponentID(SourceType.USB, item));
                }
            }
            CurrentUSBList.AddRange(testUsbList);
        }

        internal void SortSourceItemList(ref Dictionary<string, MyOwnTuple> itemList)
        {
            FSLogger.DebugC();
            foreach (var item in itemList) FSLogger.InfoC("[B] => " + item.Key + " | " + item.Value.Item1 + " | " + ((item.Value.Item2) ? "T" : "F"));
            var newItemList = new Dictionary<string, MyOwnTuple>();
            try
            {
                // Keys missing from CurrentUSBList get IndexOf -1, so non-USB entries come before
                // USBs, and USBs follow the order of CurrentUSBList.
                itemList = itemList
                    .OrderBy(id => CurrentUSBList.IndexOf(id.Key))                      // A 구역
                    .ToDictionary(x => x.Key, x => x.Value);
                // Entries with Item2 true come before those with false, then they are ordered by
                // the position of Item1 in Globals.orderingRefTable. OrderBy is stable, so ties
                // keep the USB order from the first pass. Example: X (no USB), U1 and U2 with
                // equal tuples stay X, U1, U2.
                newItemList = itemList.OrderByDescending(id => id.Value.Item2).ThenBy(id => Globals.orderingRefTable.IndexOf(id.Value.Item1)).ToDictionary(x => x.Key, x => x.Value);
            }
            catch (Exception ee)
            {
                FSLogger.ErrorC("Exception: " + ee.Message);
                // Falls back to itemList, which already holds the first-pass order if only the
                // second pass failed.
                newItemList = itemList;
            }

            foreach (var item in newItemList) FSLogger.InfoC("[A] => " + item.Key + " | " + item.Value.Item1 + " | " + ((item.Value.Item2) ? "T" : "F"));
            // Reassigns the caller's variable; when called with the sourceCache field, the field
            // itself is replaced by the new dictionary.
            itemList = newItemList;
        }

        /// <summary>
        /// The caller's name is filled in by the compiler attribute and logged before the entries.
        /// </summary>
        private void PrintItemList(Dictionary<string, MyOwnTuple> list, [CallerMemberName] string memberName = "")
        {
            FSLogger.InfoC("Caller : " + memberName);
            foreach (var item in list) FSLogger.InfoC("  [" + item.Key + "] " + "[" + item.Value.Item1 + "|" + ((item.Value.Item2) ? "T" : "F") + "]");
        }

        /// <summary>
        /// Errors are logged and not rethrown; FileInfo.Delete does nothing when the file does not
        /// exist.
        /// </summary>
        private void TryToDelete(string filepath)
        {
            try
            {
                FSLogger.InfoC("Try to Delete : [" + filepath + "]");
                FileInfo fi = new FileInfo(filepath);
                lock (fileLock)
                {
                    fi.Delete();
                }
            }
            catch (Exception e)
            {
                FSLogger.Exception(e);
            }
        }

        /// <summary>
        /// Removes oldKey, then adds the new pair only if its key is absent, so an existing value
        /// under the new key is kept. The cache is then re-sorted under the lock and saved.
        /// Example: replacing A with B while B already exists just drops A.
        /// </summary>
        internal void ReplaceSourceCacheItem(string oldKey, KeyValuePair<string, MyOwnTuple> keyValuePair)
        {
            lock (sourceCacheLock)
            {
                if (sourceCache.ContainsKey(oldKey)) sourceCache.Remove(oldKey);

                if (!sourceCache.ContainsKey(keyValuePair.Key)) sourceCache.Add(keyValuePair.Key, keyValuePair.Value);

                SortSourceItemList(ref sourceCache);
            }

            SaveSourceCacheFile();
        }

        /// <summary>
        /// Only the service-provider key is handled; any other key is ignored.
        /// </summary>
        public void OnChange(FSConfigAdapter.StrKey key, string changedValue)
        {
            switch (key)
            {
                case FSConfigAdapter.StrKey.SERVICE_PROVIDER_SETTING: UpdateServiceProvider(changedValue); break;
            }
        }

        private void UpdateServiceProvider(string serviceProviderInfo)
        {
            // The flag defaults to on, and a null or empty setting leaves it on.
            IsServiceProviderOn = true;
            // isServiceProviderOn is true if service provider is on. otherwise false
            if (!string.IsNullOrEmpty(serviceProviderInfo))
            {
                try
                {
                    var serviceInfo = JObject.Parse(serviceProviderInfo);
                    // Only a parsed value of 0 turns the flag off; any exception from parsing or
                    // from the int cast is logged and leaves it on.
                    if ((int)serviceInfo.GetValue("int_item_enable") == 0)
                    {
                        IsServiceProviderOn = false;
                    }
                }
                catch (Exception err)
                {
                    FSLogger.ErrorC("parse error - " + err.Message);
                    // skip the error case
                }
            }
        }
    }
}
