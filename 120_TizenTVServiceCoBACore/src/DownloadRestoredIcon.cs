/*
 * Restores launcher icons for web-app components and pushes them to the preview store and the app
 * list. RequestDownloadRestoredIcon picks one of two paths. When the sync check passes, icons come
 * from local app info and go straight to UpdateIcon. Otherwise a GET to the restore API lists the
 * requested store ids, and the reply's rsp.apps array fills Icons. Ids the reply never named are
 * then removed from the app list, and each icon's downloads begin. One RestoreIconResult is shared
 * by the three Icon slots of an app; on its third callback it reads the paths kept in the static
 * IconDic and calls UpdateIcon.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Tizen.TV.Network.Curl;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Common.HttpRequest;
using static Tizen.TV.Service.CoBA.Common.FSWebApp;

namespace Tizen.TV.Service.CoBA.Core
{
    internal class DownloadRestoredIcon : IUpdateIcon
    {
        /// <summary>
        /// Download callback shared by the three Icon slots of one store id. It counts callbacks so
        /// the icon is applied once, after all three have reported.
        /// </summary>
        private class RestoreIconResult : FSFileDownloader.FSResult
        {

            /// <summary>
            /// Counts every callback, whether the download succeeded or failed, so a failed
            /// download still moves the count toward three.
            /// </summary>
            private int resultCount = 0;
            private string storeId = "";
            private IUpdateIcon updater = null;

            public RestoreIconResult(string storeId, IUpdateIcon updater)
            {
                this.storeId = storeId;
                this.updater = updater;

            }
            /// <summary>
            /// The update fires only when the count is exactly 3. A fourth callback would not
            /// repeat it. The base handler always runs afterwards.
            /// </summary>
            public override void OnFSResult(FSDLResult result, FSDownloadManager.FSUrl url)
            {
                resultCount++;
                FSLogger.Debug("OnFSResult {0}, {1}, {2}, {3}", url.srcUrl, url.fullfilename, FSLogger.GetEnumName(result), resultCount);
                if (resultCount == 3)
                {
                    // Reads the focused and normal icon paths from the static IconDic entry that
                    // DownloadIcon registered under this store id.
                    updater.UpdateIcon(storeId, IconDic[storeId].focused.icon, IconDic[storeId].normal.icon);
                }
                base.OnFSResult(result, url);
            }
        }

        /// <summary>
        /// Static, so entries are shared across instances. Adding the same store id twice throws
        /// ArgumentException.
        /// </summary>
        internal static Dictionary<string, Icons> IconDic = new Dictionary<string, Icons>();
        /// <summary>
        /// Store ids sent in the request, mapped to whether the server reply contained them. Ids
        /// still false are removed by RemoveInvalidComponent.
        /// </summary>
        private Dictionary<string, bool> validIds = new Dictionary<string, bool>();
        /// <summary>
        /// App id to icon value, taken from the server reply and consumed by DownloadIcon.
        /// </summary>
        private Dictionary<string, string> Icons = new Dictionary<string, string>();

        /// <summary>
        /// Posts its work through FSEventManager.Send instead of doing it on the caller's thread.
        /// Both the direct sync path and the download callback use this method.
        /// </summary>
        public void UpdateIcon(string storeId, string focused, string normal)
        {
            FSEventManager.Send<FSEventManager.Object>(delegate
            {
                PreviewManager preview = new PreviewManager();
                preview.Set(storeId, "focused_icon", focused, false);
                preview.Set(storeId, "unfocused_icon", normal, false);
                preview.Set(storeId, "stored_id", storeId, false);
                // Of the four Set calls, only this last one passes true.
                preview.Set(storeId, "type", "WebAppLauncher", true);

                AppListManager applist = new AppListManager(null);
                List<Component> components = new List<Component>();

                var id = Component.ComponentID("d/webapp", storeId);
                // Collects every component whose id is built from class "d/webapp" and this store
                // id.
                applist.GetComponents(id, ref components);
                FSLogger.Debug("Update {0}", id);
                foreach (var item in components)
                {
                    FSLogger.Debug("{0}", item.ID);
                    // An empty focused path leaves Visible unchanged, but UpdateAll still runs for
                    // the component.
                    if (!string.IsNullOrEmpty(focused))
                    {
                        item.Visible = true;
                    }
                    item.UpdateAll();

                }
            });
        }

        public void RequestDownloadRestoredIcon(List<string> applist)
        {
            // Nothing happens outside the Eden profile. When the sync check returns true, local
            // app info is enough; otherwise the server is asked.
            if(!FSSystemProperty.IsEdenProfile)
            {
                FSLogger.Debug("It is not Eden profile, ignore it");
            }
            else if(AppSyncManager.CheckAppsSyncState())
            {
                SetWASIcon(applist);
            } else
            {
                RequestIconPath(applist);
            }
        }
        private void SetWASIcon(List<string> applist)
        {
            foreach (string item in applist)
            {
                string classID, storeId;
                Component.SeperateComponentID(item, out classID, out storeId);
                FSLogger.Debug("item: {0}, classID: {1}, storeId: {2}", item, classID, storeId);

                // Only web-app component ids are handled here; all other items are skipped after
                // being split.
                if (!item.Contains("d/webapp"))
                    continue;

                // A failure for one app is logged and the loop moves on to the next item.
                try
                {

                    // A null result skips this app only.
                    var downloadableApp = FSWebApp.GetAppInfoByStoreIdOrAppId(storeId);
                    if (downloadableApp == null)
                    {
                        FSLogger.Debug("downloadableApp is null! return");
                        continue;
                    }
                    var normalIcon = GetWasIcon(downloadableApp, WasIconType.WasLauncherNormalSize);
                    var focusIcon = GetWasIcon(downloadableApp, WasIconType.WasLauncherFocusedSize);

                    FSLogger.Debug("{0}, {1}", normalIcon, focusIcon);

                    UpdateIcon(storeId, focusIcon, normalIcon);
                }
                catch(Exception e)
                {
                    FSLogger.Debug("MESSAGE:{0}", e.Message);
                }
            }
        }

        private void RequestIconPath(List<string> applist)
        {
            try
            {
                FSLogger.Debug("");
                var inputData = new RequestDataPackage();
                // A relative path; HttpRequest presumably combines it with a base address not
                // shown in this method.
                inputData.API = "/store/firstscreen/v1/restore";

                FSConfigAdapter.GetInstance().GetConfigStr(FSConfigAdapter.StrKey.MODEL_ID, out string modelid);
                FSConfigAdapter.GetInstance().GetConfigStr(FSConfigAdapter.StrKey.COUNTRY_CODE, out string countrycode);
                CurlManager.GetInfoLinkFirmcodeout(out StringBuilder _, out StringBuilder firmcode);

                var timestamp = DateTimeOffset.Now.ToUnixTimeMilliseconds().ToString();

                // Falls back to a vertical resolution of 1080 when the config read fails.
                var ret =  FSConfigAdapter.GetInstance().GetConfigInt(FSConfigAdapter.IntKey.TV_RESOLUTION_Y, out int resolutiony);
                if(!ret)
                {
                    resolutiony = 1080;
                }
                string resolution = resolutiony.ToString();
                string appids = "";

                foreach (string item in applist)
                {
                    string classID, storeId;
                    Component.SeperateComponentID(item, out classID, out storeId);
                    FSLogger.Debug("item: {0}, classID: {1}, storeId: {2}", item, classID, storeId);

                    if (!item.Contains("d/webapp"))
                        continue;

                    // Adding a duplicate store id throws. The outer catch then logs it and no
                    // request is sent for any app.
                    validIds.Add(storeId, false);

                    // Builds a comma-separated list without a leading comma. For example, ids "a"
                    // and "b" give "a,b".
                    if (appids == "")
                    {
                        appids += storeId;
                    }
                    else
                    {
                        appids = appids + "," + storeId;
                    }
                }
                // A SortedDictionary, so the parameters stay in key order.
                inputData.Parameter = new SortedDictionary<string, string>
                {
                    ["modelid"] = modelid,
                    ["countrycode"] = countrycode,
                    ["firmcode"] = firmcode.ToString(),
                    ["timestamp"] = timestamp,
                    ["resolution"] = resolution,
                    ["appids"] = appids,
                };
                // Not awaited. DoHttpAsync is async void, so this method returns before the reply
                // arrives.
                DoHttpAsync(inputData);
            }
            catch (Exception e)
            {
                FSLogger.Debug("Exception occur: {0}", e.Message);
            }
        }
        /// <summary>
        /// Request errors of any kind are logged and leave jsonData empty. An empty reply ends the
        /// method with nothing changed.
        /// </summary>
        private async void DoHttpAsync(RequestDataPackage inputData)
        {
            var ret = false;
            var jsonData = "";
            FSLogger.Debug("DoHttpAsync");

            try
            {
                var httpRequest = new HttpRequest();
                jsonData = await httpRequest.RequestData(inputData, RequestMethodType.GET);
            }
            catch (WebException webException)
            {
                FSLogger.Error("Status: {0}", FSLogger.GetEnumName(webException.Status));
                FSLogger.Error("Message: {0}", webException.Message);
                // Closes the error response, if one exists, so its connection is released.
                webException?.Response?.Close();
            }
            catch (UriFormatException e)
            {
                FSLogger.Error(e);
            }
            catch (TaskCanceledException e)
            {
                FSLogger.Error(e);
            }
            catch (OperationCanceledException e)
            {
                FSLogger.Error(e);
            }
            catch (InvalidOperationException e)
            {
                FSLogger.Error(e);
            }
            catch (Exception e)
            {
                FSLogger.Exception(e);
            }
            if (string.IsNullOrEmpty(jsonData))
                return;

            FSLogger.DebugC("JSON DATA // : {0}", jsonData);
            // ParseJson rethrows IOException, and it is caught and logged here. Other errors are
            // handled inside ParseJson.
            try
            {
                ret = ParseJson(jsonData);
            }
            catch (IOException e)
            {
                if (e != null)
                    FSLogger.Error(e);
            }
        }

        private bool ParseJson(string json)
        {
            try
            {
                FSLogger.DebugC("json:{0}", json);
                if (string.IsNullOrEmpty(json))
                    return false;

                var _json = JObject.Parse(json);
                // A reply without rsp.apps is treated as a failure. The server error code is
                // logged when rsp.err.code is present.
                if (_json["rsp"] == null || _json["rsp"]["apps"] == null )
                {
                    FSLogger.DebugC("The JSON is different.");
                    if (_json["rsp"] != null && _json["rsp"]["err"] != null && _json["rsp"]["err"]["code"] != null)
                    {
                        string errcode = _json["rsp"]["err"]["code"].ToString();
                        FSLogger.ErrorC("Failed to request. errorcode[{0}]", errcode);
                    }
                    return false;
                }

                // Each app is passed on as its own JSON text, and ProcessApps parses it again.
                var apps = JArray.Parse(_json["rsp"]["apps"].ToString());

                foreach (JObject app in apps)
                {
                    ProcessApps(app.ToString());
                }
                // Removal runs before downloads and only after every app has been processed. A
                // duplicate app id makes Icons.Add throw, which ends up in the general catch, so
                // neither step runs.
                RemoveInvalidComponent();
                DownloadIcon();
                return true;
            }
            catch (JsonReaderException e)
            {
                FSLogger.DebugC("JsonReaderException : {0}" , e.Message);
            }
            catch (Exception e)
            {
                if (e is IOException)
                {
                    // Lets an IOException reach DoHttpAsync instead of logging it here.
                    throw e;
                }

                FSLogger.Exception(e);
    
            }
            return false;
        }

        private void ProcessApps(string json)
        {
            FSLogger.DebugC("json:{0}", json);
            var app = JObject.Parse(json);

            // Entries missing icon or appId are logged and skipped. Their store id stays false in
            // validIds and will be removed.
            if (app["icon"] == null )
            {
                FSLogger.Exception(new ArgumentNullException("No icon info"));
                return ;
            }
            if (app["appId"] == null)
            {
                FSLogger.Exception(new ArgumentNullException("No id info"));
                return;
            }
            var appid = app["appId"].ToString();
            var icon = app["icon"].ToString();
            FSLogger.Debug("appid : {0}, icon: {1}", appid,  icon);
            
            // App ids that were not requested are not added to validIds. They are still stored in
            // Icons and downloaded.
            if (validIds.ContainsKey(appid))
            {
                validIds[appid] = true;
            }
            Icons.Add(appid, icon);
        }
        /// <summary>
        /// For each app, one RestoreIconResult is shared by three Icon slots, the download is
        /// started, and the set is recorded in IconDic.
        /// </summary>
        private void DownloadIcon()
        {
            foreach(KeyValuePair<string, string> kv in Icons)
            {
                FSLogger.Debug("{0}, {1}", kv.Key, kv.Value);
                RestoreIconResult restoreIconResult = new RestoreIconResult(kv.Key, this);
                Icons icons = new Icons(new Icons.Icon(restoreIconResult), new Icons.Icon(restoreIconResult), new Icons.Icon(restoreIconResult));
                RequestIcon(kv.Key, kv.Value, ref icons);
                // The entry is added after RequestIcon returns. The callback reads this entry once
                // its count reaches three.
                IconDic.Add(kv.Key, icons);
            }
        }

        /// <summary>
        /// Each store id that was requested but not confirmed by the reply has its d/webapp
        /// component removed, through the same event dispatch UpdateIcon uses.
        /// </summary>
        private void RemoveInvalidComponent()
        {
            foreach (KeyValuePair<string, bool> item in validIds)
            {
                if (!item.Value)
                {
                    FSLogger.Debug("{0}, {1}", item.Key, item.Value ? "T" : "F");
                    FSEventManager.Send<FSEventManager.Object>(delegate
                    {
                        AppListManager applist = new AppListManager(null);

                        var id = Component.ComponentID("d/webapp", item.Key);
                        applist.RemoveComponent(id);
                    });
                }
            }
        }
    
    }
}
