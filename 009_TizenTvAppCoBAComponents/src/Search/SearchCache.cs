/*
 * Keeps a most-recent-first list of at most seven SearchData entries, persisted as JSON to a file
 * under DB.PATH_DATA. The constructor loads the file, and every add or remove rewrites it. Poster
 * images are requested from an FSDownloadManager both when an entry is added and when entries are
 * loaded. As a result, every construction requests the posters of all cached entries again.
 * Duplicates are detected through SearchData.Equals, which compares only instanceId.
 */
using System;
using System.Collections.Generic;
using Tizen.TV.Service.CoBA.Common;
using Newtonsoft.Json;

namespace Tizen.Tv.App.CoBA.Components.Search
{
    public sealed class SearchCache
    {
        static readonly string SEARCH_DB_PATH = DB.PATH_DATA + ".searchCache";
        static readonly int MAX_LIST_NUM = 7;

        List<SearchData> searchDataList = new List<SearchData>();
        FSDownloadManager downLoadManager = new FSDownloadManager();

        public SearchCache()
        {
            LoadSearchData();
        }

        /// <summary>
        /// Returns the live list itself, so changes a caller makes to it are not written to the
        /// file until the next add or remove saves.
        /// </summary>
        public List<SearchData> SearchDataList()
        {
            return searchDataList;
        }

        public SearchData SearchDataById(string instanceId)
        {
            FSLogger.DebugC("instanceId: %s1", instanceId);
            // Returns null when no entry has that instanceId.
            return searchDataList.Find((SearchData data) => data.instanceId.Equals(instanceId));
        }

        public bool AddSearchData(SearchData data, IFSDownloadManagerListener downLoadListner)
        {
            // Contains uses SearchData.Equals, so an entry with the same instanceId is rejected
            // even if its other fields differ, and the existing entry keeps its position.
            if (searchDataList.Contains(data))
            {
                FSLogger.DebugC("Duplicated item. Do not add");
                return false;
            }

            // The poster request goes out before the entry is inserted; the caller's listener is
            // passed straight to the download manager.
            RequestDownloadImage(data.poster, downLoadListner);
            searchDataList.Insert(0, data);
            FSLogger.DebugC("searchDataList.Count: %d1 /MAX_LIST_NUM: %d2", searchDataList.Count, MAX_LIST_NUM);
            // Example: with seven entries, inserting at index 0 makes eight, so the oldest entry
            // at index 7 is removed and the count returns to seven. The file is then written
            // twice, once by RemoveSearchData and once below.
            if (searchDataList.Count > MAX_LIST_NUM)
            {
                FSLogger.DebugC("RemoveAt last item");
                RemoveSearchData(searchDataList[searchDataList.Count - 1].instanceId);
            }
            SaveSearchData();
            return true;
        }

        public void RemoveSearchData(string instanceId)
        {
            FSLogger.DebugC("Start instanceId: %s1", instanceId);
            var data = searchDataList.Find((SearchData param) => param.instanceId.Equals(instanceId));

            // An unknown id changes nothing and skips the save.
            if (data == null)
            {
                FSLogger.ErrorC("Cannot iind intance");
                return;
            }

            searchDataList.Remove(data);
            SaveSearchData();
        }

        public void RemoveAllSearchData()
        {
            FSLogger.DebugC("Start");
            searchDataList.Clear();
            SaveSearchData();
        }

        void LoadSearchData()
        {
            searchDataList.Clear();

            string jsonStr = null;
            try
            {
                using (FSStreamReader sr = new FSStreamReader(SEARCH_DB_PATH))
                {
                    jsonStr = sr.ReadToEnd();
                }
            }
            catch (Exception e)
            {
                // A missing or unreadable file leaves the list empty and requests no downloads.
                FSLogger.DebugC("Exception: %s1", e.Message);
                return;
            }

            try
            {
                if (string.IsNullOrEmpty(jsonStr))
                {
                    FSLogger.DebugC("No data");
                    return;
                }

                List<SearchData> cachedData = JsonConvert.DeserializeObject<List<SearchData>>(jsonStr);
                if (cachedData == null)
                {
                    FSLogger.DebugC("No cache data");
                    return;
                }

                foreach (SearchData item in cachedData)
                {
                    // Cached posters are requested with no listener.
                    RequestDownloadImage(item.poster, null);
                    searchDataList.Add(item);
                }
            }
            catch (Exception ex)
            {
                FSLogger.Exception(ex);
            }
        }

        void SaveSearchData()
        {
            FSLogger.DebugC("Start");
            try
            {
                using (FSStreamWriter sw = new FSStreamWriter(SEARCH_DB_PATH))
                {
                    FSLogger.DebugC("searchDataList.Count: %d1", searchDataList.Count);

                    // For an empty list no JSON is written; LoadSearchData treats an empty read as
                    // no data.
                    if (searchDataList.Count != 0)
                    {
                        string jsonString = JsonConvert.SerializeObject(searchDataList);
                        sw.WriteLine(jsonString);
                    }
                }
            }
            catch (Exception ex)
            {
                FSLogger.Exception(ex);
            }
        }

        void RequestDownloadImage(string url, IFSDownloadManagerListener downLoadListner)
        {
            // Entries without a poster are simply not downloaded.
            if (url == null)
            {
                FSLogger.DebugC("URL is null");
                return;
            }

            FSLogger.DebugC("URL: %s1", url);

            downLoadManager.RequestDownloadImage(new FSDownloadManager.FSUrl("", "", url), downLoadListner);
        }
    }
}
