/*
 * Fetches a list of recommended apps from a server, turns each entry into AppsData with local icon
 * paths, and keeps the list in memory and in a cache file. UpdateAppsConfiguration starts
 * DoHttpAsync on a parallel task, but only while no response text is held. DoHttpAsync builds the
 * query, stores the response and hands it to ParseJson, which runs Process on a background task.
 * If the serialized new list differs from the cached JSON, an event callback replaces the list,
 * notifies the listener, saves the cache and calls OnUpdate. The instance itself is the lock that
 * guards the list and the cache.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading.Tasks;
using Tizen.TV.DownloadableApplications;
using Tizen.TV.Network.Curl;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Common.HttpRequest;
using Tizen.TV.Service.CoBA.Core;

namespace Tizen.Tv.App.CoBA.Components.Apps
{
    /**
     * @brief A web resource manager that gets resources from the server, then stores them in local storage
     */
    public sealed class AppsHttpRequestManager
    {
        // --------------------------------------------------------------------------------------
        // Field
        // ---------------------------------
        public static readonly string RECOMMEND_HTTP_CACHE_PATH = DB.PATH_DATA + ".appsRecommendCache";
        /// <summary>
        /// Set in ParseJson to three times the number of accelerator entries, so 4 entries give 12;
        /// being static, every instance writes the same value.
        /// </summary>
        private static int recommend_max = 0;

        /// <summary>
        /// Download callback that logs the result and lets the base class handle it first, then
        /// passes the downloaded file path to the listener so a preview can refresh.
        /// </summary>
        private class IconResult : FSFileDownloader.FSResult
        {
            public void SetListner(IHttpRequestListener listner)
            {
                this.listner = listner;
            }

            public override void OnFSResult(FSDLResult result, FSDownloadManager.FSUrl url)
            {
                FSLogger.DebugC("OnFSResult %s1, %s2, %s3", s1: url.srcUrl, s2: url.fullfilename, s3: FSLogger.GetEnumName(result));
                base.OnFSResult(result, url);
                // The listener may be null, for example when the manager was built with a null
                // listener, in which case only the logging and base handling run.
                listner?.OnUpdatePreview(url.fullfilename);
            }

            /**
             * @brief the listener
             */
            IHttpRequestListener listner = null;
        }

        /**
         * @brief List that contain the APPS info
         */
        private List<AppsData> appsAcceleratorList = new List<AppsData>();
        /**
         * @brief  Json data structure
         */
        private string jsonData = "";
        /**
         * @brief To enable async callback. Use it  if you want to be notified of updated resources
         */
        private IHttpRequestListener listner = null;

        FSFileDownloader downloader = new FSFileDownloader();
        /// <summary>
        /// Holds the last loaded or saved JSON in OrgJson, which ParseJson compares against to
        /// decide whether anything changed.
        /// </summary>
        AppsCache appsCache = new AppsCache();

        /// <summary>
        /// One shared instance for all icon requests; in Process it is given only to the
        /// accelerator icon slot, so only that download notifies the listener.
        /// </summary>
        private IconResult iconResult = new IconResult();

        string modelId = null;
        string countrycode = null;

        /// <summary>
        /// Constructor of the class
        /// </summary>
        /// <param name="listner"></param>
        public AppsHttpRequestManager(IHttpRequestListener listner)
        {
            this.listner = listner;
            // Needed because the IconResult field is created before the constructor body runs and
            // has no other way to reach the listener.
            iconResult.SetListner(this.listner);
        }

        // --------------------------------------------------------------------------------------

        // --------------------------------------------------------------------------------------
        // Method
        // ---------------------------------
        private bool init = true;
        /// <summary>
        /// It returns the list that contains the informations of APPS object
        /// </summary>
        /// <returns></returns>
        public List<AppsData> GetAppsAcceleratorList()
        {
            lock (this)
            {
                // The first call reads the cache file; later calls only use the in-memory list,
                // which ParseJson or ClearAll may have changed since.
                if (init)
                {
                    appsAcceleratorList = appsCache.LoadCache(RECOMMEND_HTTP_CACHE_PATH);
                    FSLogger.DebugC("==> (restore from file) count :%d1", appsAcceleratorList.Count);
                    init = false;
                }
                FSLogger.DebugC("count :%d1", appsAcceleratorList.Count);
                // A copy is returned so callers can iterate without holding the lock, but the
                // AppsData items are shared, so icon changes made later by UpdateWasAppIconPath
                // show through earlier copies.
                return new List<AppsData>(appsAcceleratorList);
            }
        }

        internal void ClearAll()
        {
            // The init flag is left as is, so after the first load GetAppsAcceleratorList returns
            // the now empty list instead of reading the file again.
            lock (this)
            {
                FSLogger.DebugC("ClearAll");
                appsAcceleratorList.Clear();
                FSFile.Remove(RECOMMEND_HTTP_CACHE_PATH);
            }
        }

        /// <summary>
        /// This function is used to update APPS using the HTTP protocol.
        /// </summary>
        public void UpdateAppsConfiguration()
        {
            try
            {
                FSLogger.DebugC("");
                // A stored response means a request already succeeded, so no new one is sent;
                // ParseJson sets jsonData to null when the response has the wrong shape, which
                // allows a later retry.
                if (!string.IsNullOrEmpty(jsonData))
                {
                    return;
                }
                // This try only covers starting the task; DoHttpAsync is async void, so its
                // exceptions never reach this caller and are handled by its own catch blocks.
                FSParallelThread.Task((o) => { DoHttpAsync(); return null; }, syncflag: false, waitMs: 5000);
            }
            catch (Exception e)
            {
                FSLogger.DebugC("Exception occur: %s1", s1: e.Message);
            }
        }

        /// <summary>
        /// This function is used to get data from the server using the HTTP protocol
        /// </summary>
        public async void DoHttpAsync()
        {
            FSLogger.DebugC("");
            RequestDataPackage inputData = new RequestDataPackage();

            inputData.API = "/store/firstscreen/v2/accelerator/APPS";

            // Model and country are read from config once and kept in fields; they are read again
            // only while still null or empty.
            if (string.IsNullOrEmpty(modelId))
            {
                FSConfigAdapter.GetInstance().GetConfigStr(FSConfigAdapter.StrKey.ModelId, out modelId);
            }
            if (string.IsNullOrEmpty(countrycode))
            {
                FSConfigAdapter.GetInstance().GetConfigStr(FSConfigAdapter.StrKey.COUNTRY_CODE, out countrycode);
            }
            StringBuilder firmcodeKey;
            StringBuilder firmcodeValue;
            CurlManager.GetInfoLinkFirmcodeout(out firmcodeKey, out firmcodeValue);
            string timestamp = DateTimeOffset.Now.ToUnixTimeMilliseconds().ToString();
            int panelResolutionHeight;
            var result = FSConfigAdapter.GetInstance().GetConfigInt(FSConfigAdapter.IntKey.PanelResolutionHeight,
                out panelResolutionHeight);
            // If the panel height cannot be read, 1080 is sent as the resolution.
            if (!result)
            {
                panelResolutionHeight = 1080;
            }

            string resolution = panelResolutionHeight.ToString();
            // A SortedDictionary keeps the parameters in key order: countrycode, firmcode,
            // modelid, resolution, timestamp.
            inputData.Parameter = new SortedDictionary<string, string>
            {
                ["modelid"] = modelId,
                ["countrycode"] = countrycode,
                ["firmcode"] = firmcodeValue.ToString(),
                ["timestamp"] = timestamp,
                ["resolution"] = resolution,
            };

            try
            {
                var httpRequest = new HttpRequest();
                // The request goes to the API path with "/firstscreen/cachekey" appended; the
                // response is stored before parsing, so UpdateAppsConfiguration then skips
                // requests even if parsing later fails.
                jsonData = await httpRequest.RequestData(inputData, RequestMethodType.GET,
                    inputData.API + "/firstscreen/cachekey");
                FSLogger.DebugC("JSON DATA // : %s1", s1: jsonData);
                bool ret = ParseJson(jsonData);
                FSLogger.DebugC("ret:%s1", s1: ret ? "TRUE" : "FALSE");
            }
            catch (UriFormatException e)
            {
                FSLogger.ErrorC("UriFormatException MESSAGE : %s1", s1: e.Message);
            }
            catch (TaskCanceledException e)
            {
                FSLogger.ErrorC("TaskCanceledException MESSAGE : %s1", s1: e.Message);
            }
            catch (OperationCanceledException e)
            {
                FSLogger.ErrorC("OperationCanceledException MESSAGE : %s1", s1: e.Message);
            }
            catch (Exception e)
            {
                FSLogger.Error(e);
            }
        }

        /// <summary>
        /// process function to process web app
        /// </summary>
        /// <param name="array">JArray</param>
        /// <returns></returns>
        private List<AppsData> Process(JArray array)
        {
            // An exception anywhere in the loop ends it early, but the entries added so far are
            // still returned.
            List<AppsData> processList = new List<AppsData>();
            try
            {
                foreach (var c in array)
                {
                    // An element that is not a JSON object makes this cast throw, which is caught
                    // below and stops the loop.
                    JObject item = (JObject)c;
                    AppsData data = new AppsData();
                    data.storeId = item["appId"]?.ToString();
                    data.packageName2 = "";
                    // Starts as an empty string and is filled in by the lookup through the ref
                    // argument.
                    Singleton<WebAppCommon>.GetInstance().GetPackageName2(data.storeId, ref data.packageName2);
                    data.titleLang = item["titleLang"]?.ToString();

                    data.title = item["title"]?.ToString();

                    if (item["icon"] != null)
                    {
                        data.icon = item["icon"].ToString();
                    }
                    data.icon_r = item["icon_r"]?.ToString();
                    data.order = item["order"]?.ToString();
                    data.launcherApp = item["launcherApp"]?.ToString();

                    data.launcherAppType = item["launcherAppType"]?.ToString();
                    FSLogger.DebugC("AppsHttpIcon:%s1, %s2", s1: item["appId"]?.ToString(), s2: item["icon_r"]?.ToString());

                    FSLogger.DebugC("launcherAppType:%s1", s1: data.launcherAppType);
                    // Entries whose launcher type is "SS1" are skipped before any icon work and
                    // never reach the returned list.
                    if (!string.IsNullOrEmpty(data.launcherAppType) && data.launcherAppType == "SS1") continue;

                    // Icons are taken first from the installed app's info; the server icons are
                    // used only when no normal icon is found.
                    var wasApp = FSWebApp.GetAppInfoByStoreIdOrAppId(data.storeId);
                    data.normalIcon = FSWebApp.GetWasIcon(wasApp, FSWebApp.WasIconType.WasLauncherNormalSize);
                    data.focusedIcon = FSWebApp.GetWasIcon(wasApp, FSWebApp.WasIconType.WasLauncherFocusedSize);
                    data.acceleratorIcon = FSWebApp.GetWasIcon(wasApp, FSWebApp.WasIconType.WasAcceleratorNormalSize);

                    if (string.IsNullOrEmpty(data.normalIcon))
                    {
                        FSLogger.DebugC("IsNullOrEmpty");
                        var icons = new FSWebApp.Icons(new FSWebApp.Icons.Icon(null), new FSWebApp.Icons.Icon(null), new FSWebApp.Icons.Icon(iconResult));
                        var icon = data.icon_r;
                        // "icon" wins over "icon_r": if icon is null or empty and icon_r is
                        // "b.png", then "b.png" is requested.
                        if (!string.IsNullOrEmpty(data.icon))
                        {
                            icon = data.icon;
                        }
                        FSWebApp.RequestIcon(data.storeId, icon, ref icons);
                        data.normalIcon = icons.normal.icon;
                        data.focusedIcon = icons.focused.icon;
                        data.acceleratorIcon = icons.accelerator.icon;
                    }
                    processList.Add(data);
                    FSLogger.DebugC("title: %s1 / storeId: %s2", s1: data.title, s2: data.storeId);
                    FSLogger.DebugC("AppsData.normalIcon      : %s1", s1: data.normalIcon);
                    FSLogger.DebugC("AppsData.focusedIcon     : %s1", s1: data.focusedIcon);
                    FSLogger.DebugC("AppsData.acceleratorIcon : %s1", s1: data.acceleratorIcon);
                }
            }
            catch (JsonReaderException e)
            {
                FSLogger.DebugC("JsonReaderException : %s1", s1: e.Message);
            }
            catch (Exception e)
            {
                FSLogger.Exception(e);
            }

            // Returns a new list, so the caller never holds the list that was being filled.
            return new List<AppsData>(processList);
        }

        /// <summary>
        /// This function is used to parse data that provides by the server
        /// </summary>
        /// <param name="json"></param>
        /// <returns></returns>
        private bool ParseJson(String json)
        {
            bool ret = false;

            try
            {
                FSLogger.DebugC("json:%s1", s1: json);
                // An empty response returns false without touching jsonData.
                if (string.IsNullOrEmpty(json))
                {
                    FSLogger.DebugC("The JSON is empty. return!");
                    return ret;
                }

                // Text that is not valid JSON throws here and is caught below, while jsonData
                // keeps that text, so later UpdateAppsConfiguration calls still return early.
                JObject jsonObject = JObject.Parse(json);

                //check data about different or different device
                if (jsonObject["rsp"] == null || jsonObject["rsp"]["accelerator"] == null)
                {
                    FSLogger.DebugC("The JSON is different. return!");
                    // Clearing the stored response lets the next UpdateAppsConfiguration call
                    // request again.
                    jsonData = null;
                    return ret;
                }
                else
                {
                    // The accelerator value is turned into text and parsed again as a separate
                    // array.
                    JArray array = JArray.Parse(jsonObject["rsp"]["accelerator"].ToString());

                    recommend_max = array.Count * 3;

                    // Processing runs in the background, so ParseJson returns before the list is
                    // updated and the return value says nothing about the result.
                    Task.Run(() =>
                    {
                        try
                        {
                            var newApps = Process(array);
                            var newStr = JsonConvert.SerializeObject(newApps);
                            List<AppsData> oldAppsCache = null;
                            lock (this)
                            {
                                // The old list is rebuilt from the cache's JSON under the lock,
                                // then serialized again so that both sides go through the same
                                // serializer before the string comparison.
                                oldAppsCache = JsonConvert.DeserializeObject<List<AppsData>>(appsCache.OrgJson);
                            }
                            var oldStr = JsonConvert.SerializeObject(oldAppsCache);
                            // When the new list serializes to the same text as the cache, nothing
                            // is replaced, no listener is called and nothing is saved.
                            if (newStr.Equals(oldStr))
                            {
                                FSLogger.DebugC("SAME");
                                return;
                            }
                            // The swap, the per-app notifications, the save and OnUpdate run in
                            // that order inside the event callback, so the cache file is written
                            // before OnUpdate fires.
                            FSEventManager.Send(delegate (FSEventManager.Object o)
                            {
                                lock (this)
                                {
                                    // Clearing empties the old list object before the field points
                                    // to the new one; copies already handed out by
                                    // GetAppsAcceleratorList are separate lists and keep their
                                    // entries.
                                    appsAcceleratorList.Clear();
                                    appsAcceleratorList = newApps;
                                }
                                foreach (var app in newApps)
                                {
                                    listner?.OnUpdateAppInfo(app.storeId);
                                }
                                SaveAppsRecommendInfo();
                                listner?.OnUpdate();
                            });
                        }
                        catch (Exception e)
                        {
                            FSLogger.Exception(e);
                        }
                    });
                }
            }
            catch (JsonReaderException e)
            {
                FSLogger.DebugC("JsonReaderException : %s1", s1: e.Message);
            }
            catch (Exception e)
            {
                FSLogger.Exception(e);
            }

            return ret;
        }

        /// <summary>
        /// Updates the icon path of WAS app.
        /// </summary>
        /// <param name="storeId"></param>
        public void UpdateWasAppIconPath(string storeId)
        {
            FSLogger.DebugC("storeId:%s1", s1: storeId);
            var wasAppInfo = FSWebApp.GetAppInfoByStoreIdOrAppId(storeId);
            // With no app info, there are no icons to read and the method stops.
            if (wasAppInfo == null)
            {
                FSLogger.ErrorC("wasAppInfo is not null");
                return;
            }
            bool isAppCacheListUpdated = false;

            //------- Lock --------
            lock (this)
            {
                // A first check under the lock avoids the icon lookups for apps that are not in
                // the list.
                if (appsAcceleratorList.Find(x => x.storeId == storeId) != null)
                {
                    isAppCacheListUpdated = true;
                }
            }
            if (!isAppCacheListUpdated)
            {
                return;
            }
            // Icon lookups run outside the lock so the list is not held during them.
            var normalIcon = FSWebApp.GetWasIcon(wasAppInfo, FSWebApp.WasIconType.WasLauncherNormalSize);
            var focusedIcon = FSWebApp.GetWasIcon(wasAppInfo, FSWebApp.WasIconType.WasLauncherFocusedSize);
            var acceleratorIcon = FSWebApp.GetWasIcon(wasAppInfo, FSWebApp.WasIconType.WasAcceleratorNormalSize);

            isAppCacheListUpdated = false;
            //------- Lock --------
            lock (this)
            {
                // The item is looked up again because the list may have been replaced between the
                // two locks; if it is gone, nothing is notified or saved.
                AppsData item = appsAcceleratorList.Find(x => x.storeId == storeId);
                if (item != null)
                {
                    item.normalIcon = normalIcon;
                    item.focusedIcon = focusedIcon;
                    item.acceleratorIcon = acceleratorIcon;
                    isAppCacheListUpdated = true;
                }
            }
            if (isAppCacheListUpdated)
            {
                listner?.OnUpdateAppInfo(storeId);
                SaveAppsRecommendInfo();
            }
            return;
        }


        /// <summary>
        /// This function is to save the APPS recommendation informations
        /// </summary>
        private void SaveAppsRecommendInfo()
        {
            FSLogger.DebugC("");
            lock (this)
            {
                // A copy of the list is taken under the lock, so the save works on a stable list
                // of entries.
                appsCache.SaveCache(RECOMMEND_HTTP_CACHE_PATH, new List<AppsData>(appsAcceleratorList), true);
            }
        }
    }

    internal static class Ext
    {
        /// <summary>
        /// Returns the target while it is still alive and null once it has been collected, so
        /// callers must check for null.
        /// </summary>
        public static T Get<T>(this WeakReference<T> reference) where T : class
        {
            return reference.TryGetTarget(out var target) ? target : null;
        }
    }
}
