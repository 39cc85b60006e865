/*
 * Tracks named categories of config string keys for the launcher, caches each key's latest value
 * and passes every change on to weakly held listeners. SetLauncherVconf replaces a category's keys
 * and subscribes this object to their changes; OnChange then refreshes the cache and notifies
 * listeners, and RemoveLauncherVconf and CategoryServiceEnd take categories down again. In sidebar
 * mode, registrations and end-of-service lists are also sent to a separate media application as
 * app-control launch requests. UpdateLauncherVconf builds an app-list description from the current
 * Media list, writes it to a config key and hands the app ids to a cloud backup.
 */
namespace Tizen.TV.Service.CoBA.Core
{
    using global::System;
    using global::System.Collections.Generic;

    using Tizen.Applications;
    using Tizen.Applications.Exceptions;
    using Tizen.TV.Service.CoBA.BPI;
    using Tizen.TV.Service.CoBA.Common;
    using Tizen.TV.Service.CoBA.Core.Manager;

    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;

    public class LauncherVconfManager : Singleton<LauncherVconfManager>, IAdditionalConfigStrListener
    {
        /// <summary>
        /// Category name to the keys registered under it. Removing a category unregisters each of
        /// these keys before the entry is dropped, and GetLauncherVconf flattens all the lists.
        /// </summary>
        private Dictionary<string, List<string>> categoryVconf = new Dictionary<string, List<string>>();
        /// <summary>
        /// Last known value of each registered key. OnChange only updates and forwards keys present
        /// here, so a change to a key whose category was removed is ignored.
        /// </summary>
        private Dictionary<string, string> vconfValue = new Dictionary<string, string>();
        /// <summary>
        /// Weak references, so registering does not keep a listener alive. Dead entries are pruned
        /// only inside UnregisterListener, and only when the listener being removed is found.
        /// </summary>
        private List<WeakReference<ILauncherVconfChanged>> listListener = new List<WeakReference<ILauncherVconfChanged>>();
        /// <summary>
        /// Guards categoryVconf and vconfValue. listListener is locked on itself, and notifications
        /// take that lock while autolock is already held, so the order is autolock first, then
        /// listListener.
        /// </summary>
        private object autolock = new object();

        /// <summary>
        /// Private, so the only instance is the one obtained through the Singleton base.
        /// </summary>
        private LauncherVconfManager()
        {
        }

        /// <summary>
        /// Replaces the keys of a category: any earlier keys are unsubscribed and uncached, then
        /// each new key is subscribed, read, cached and announced to listeners. Calling it twice
        /// with the same keys therefore announces every key again with its current value.
        /// </summary>
        public void SetLauncherVconf(string category, List<string> keys)
        {
            FSLogger.ErrorC("category : %s1", category);

            // Check if it was set before
            lock (autolock)
            {
                // if exist then remove
                if (categoryVconf.ContainsKey(category))
                {
                    // Unsubscribing before the new registration keeps old keys from still reaching
                    // OnChange after the category's key set has changed.
                    foreach (string key in categoryVconf[category])
                    {
                        FSConfigAdapter.GetInstance().UnregisterConfigStrChanged(key, this);
                        vconfValue.Remove(key);
                    }

                    categoryVconf[category] = null;
                    categoryVconf.Remove(category);
                }

                // register new vconf
                categoryVconf.Add(category, new List<string>());
                // If a call throws partway, keys handled before it stay subscribed and cached,
                // while the remaining keys are skipped and the category keeps a partial list.
                try
                {
                    foreach (string key in keys)
                    {
                        FSConfigAdapter.GetInstance().RegisterConfigStrChanged(key, this);
                        categoryVconf[category].Add(key);
                        string value;
                        // The value is read right away so listeners get the current value at
                        // registration instead of waiting for the next change.
                        FSConfigAdapter.GetInstance().GetConfigStr(key, out value);
                        if (vconfValue.ContainsKey(key))
                        {
                            vconfValue[key] = value;
                        }
                        else
                        {
                            vconfValue.Add(key, value);
                        }

                        NotifyVconfChanged(key, value);
                    }
                }
                catch (Exception ex)
                {
                    FSLogger.Error(ex);
                }

                // In sidebar mode, every category except d/media.category is also announced to the
                // media application. The call is wrapped in FSParallelThread.Task rather than made
                // inline.
                if (category != "d/media.category" && FSSystemProperty.IsSidebarMode)
                {
                    // Separate media process
                    FSParallelThread.Task(
                        (o) =>
                        {
                            this.NotifyRegisterVconf(category, keys);
                            return null;
                        }, null, false, 5000);
                }
            }
        }

        /// <summary>
        /// For a known category, each key is unsubscribed, announced to listeners with an empty
        /// string and then dropped from the cache. An unknown category does nothing.
        /// </summary>
        internal void RemoveLauncherVconf(string category)
        {
            FSLogger.ErrorC("category : %s1", category);

            lock (autolock)
            {
                if (categoryVconf.ContainsKey(category))
                {
                    foreach (string key in categoryVconf[category])
                    {
                        FSConfigAdapter.GetInstance().UnregisterConfigStrChanged(key, this);
                        NotifyVconfChanged(key, "");
                        vconfValue.Remove(key);
                    }

                    categoryVconf[category] = null;
                    categoryVconf.Remove(category);
                }
            }
        }

        /// <summary>
        /// In sidebar mode with a non-empty list, only the EOS message goes to the media
        /// application and local state is left alone. Otherwise each known category gets a
        /// category-removed notice and an empty config value for each key, and is then removed. An
        /// empty list in sidebar mode falls into the second branch, which then loops over nothing.
        /// </summary>
        public void CategoryServiceEnd(List<string> categories)
        {
            if (FSSystemProperty.IsSidebarMode && categories.Count > 0)
            {
                // Separate media process
                this.NotifyEOS(categories);
            }
            else
            {
                // RemoveLauncherVconf locks autolock again on this same thread. C# Monitor locks
                // are re-entrant, so this does not block.
                lock (autolock)
                {
                    foreach (string category in categories)
                    {
                        FSLogger.DebugC(category);
                        if (categoryVconf.ContainsKey(category))
                        {
                            foreach (string key in categoryVconf[category])
                            {
                                // The category name goes in as the key argument. The value is the
                                // last cached value of this key, or an empty string if none is
                                // cached.
                                this.NotifyCategoryRemoved(category, vconfValue.TryGetValue(key, out string lastValue) ? lastValue : "");
                                FSConfigAdapter.GetInstance().SetConfigStr(key, "");
                            }

                            this.RemoveLauncherVconf(category);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// No duplicate check is made. A listener registered twice gets every notification twice
        /// until it is unregistered.
        /// </summary>
        public void RegisterListener(ILauncherVconfChanged listener)
        {
            lock (listListener)
            {
                listListener.Add(new WeakReference<ILauncherVconfChanged>(listener));
            }
        }

        public void UnregisterListener(ILauncherVconfChanged listener)
        {
            lock (listListener)
            {
                // The removal runs only when a live match exists. All matching entries go, then
                // every reference whose target has been collected is pruned.
                if (listListener.Exists(item => item.TryGetTarget(out ILauncherVconfChanged target) && target == listener))
                {
                    listListener.RemoveAll(item =>
                    {
                        ILauncherVconfChanged _listener;
                        return item.TryGetTarget(out _listener) && _listener == listener;
                    });
                    listListener.RemoveAll(item =>
                    {
                        ILauncherVconfChanged _listener;
                        return !item.TryGetTarget(out _listener);
                    });
                }
            }
        }

        /// <summary>
        /// Returns a new list joining every category's keys, in dictionary enumeration order. A key
        /// registered under two categories appears twice.
        /// </summary>
        public List<string> GetLauncherVconf()
        {
            lock (autolock)
            {
                List<string> values = new List<string>();
                foreach (List<string> value in categoryVconf.Values)
                {
                    values.AddRange(value);
                }

                return values;
            }
        }

        /// <summary>
        /// Builds the launcher app-list value and writes it to LAUNCHER_APPLIST. Below Tizen 5.0 it
        /// is a pipe-separated "id;flag" string; from 5.0 on it is serialized JSON. Any exception
        /// is logged and stops the rest of the method.
        /// </summary>
        public void UpdateLauncherVconf()
        {
            try
            {
                if (FSSystemProperty.IsEdenProfile == false)
                {
                    FSLogger.DebugC("It is not Media profile, ignore it");
                    return;
                }

                using (var checktime = new CheckTime("UpdateLauncherVconf", "UpdateLauncherVconf"))
                {
                    // From Tizen 5.0 the pipe string built below is only used for logging, and the
                    // JSON built alongside it replaces it before the write.
                    bool tizen50 = FSSystemProperty.TizenVersion >= 5.0f;

                    string assamString = "com.quavilor.tv.store;true";

                    int maxPreloadingCount = 0;
                    FSConfigAdapter.GetInstance().GetConfigInt(FSConfigAdapter.IntKey.APP_PRELOADING_COUNT, out maxPreloadingCount);
                    FSLogger.DebugC("PreloadingCount: %d1", maxPreloadingCount);

                    // With a preloading count of 2, this gives
                    // "...;true|PreloadingCount;2|MAX;<MAX_TILE>|BEGIN;", and one "|id;flag" entry
                    // follows for each list item.
                    assamString += string.Format("|PreloadingCount;{0}|MAX;{1}|BEGIN;", maxPreloadingCount, AppListManager.MAX_TILE);

                    // New Server Info
                    JArray jsonServerInfo = null;
                    if (tizen50)
                    {
                        jsonServerInfo = new JArray();
                    }

                    // Counts list entries whose content id is not QUAVILOR_SERVICE1 and that are
                    // not live TV. It is written as END and as app_layer count.
                    int forceCount = 0;
                    var launchManager = Singleton<LauncherListManager>.GetInstance();
                    List<string> mediaList = launchManager.GetCurrentList("Media");
                    PreviewManager previewManager = new PreviewManager();
                    if (mediaList != null)
                    {
                        foreach (var listItem in mediaList)
                        {
                            Component.SeperateComponentID(listItem, out string category, out string instanceID);
                            checktime.Check();
                            string id = instanceID;
                            FSLogger.DebugC("  launcher/list : %s1, instanceID:%s2", listItem, instanceID);
                            bool preloading = false;

                            // Only webapps with an instance id can preload. Always preloads
                            // unconditionally, and Selected spends the preloading budget. With a
                            // budget of 1 and two Selected apps, the first gets ";true" and the
                            // budget drops to 0, so the second gets ";false".
                            if (string.IsNullOrEmpty(id) == false && category == "d/webapp")
                            {
                                LauncherCommon.Preloading wantToPreload = LauncherCommon.WantToPreload(id);
                                switch (wantToPreload)
                                {
                                    case LauncherCommon.Preloading.Always:
                                        assamString += "|" + id + ";true";
                                        preloading = true;
                                        break;
                                    case LauncherCommon.Preloading.Selected:
                                        if (maxPreloadingCount > 0)
                                        {
                                            assamString += "|" + id + ";true";
                                            --maxPreloadingCount;
                                            preloading = true;
                                        }
                                        else
                                        {
                                            assamString += "|" + id + ";false";
                                        }

                                        break;
                                    case LauncherCommon.Preloading.No:
                                    default:
                                        assamString += "|" + id + ";false";
                                        break;
                                }


                                FSLogger.DebugC("   %s1 -> %s2", id, FSLogger.GetEnumName(wantToPreload));
                            }
                            else if (string.IsNullOrEmpty(id) == false)
                            {
                                assamString += "|" + id + ";false";
                            }
                            else
                            {
                                // Without an instance id, the whole component id becomes the id
                                // for the preview lookup and the JSON entry.
                                assamString += "|" + listItem + ";false";
                                id = listItem;
                            }

                            FSLogger.DebugC("   Result:%s1", assamString);

                            // Check if it is a logo or category
                            string contentID = "";
                            // The entry is counted unless its content id equals the service id
                            // checked below or its component id contains s/livetv. The count
                            // becomes END and the app_layer count.
                            previewManager.Get(id, "contentId", ref contentID);
                            if (string.Equals(contentID, "QUAVILOR_SERVICE1") == false
                                    && listItem.Contains("s/livetv") == false)
                            {
                                ++forceCount;
                            }

                            // The type is app for d/webapp, tv for s/livetv and src for anything
                            // else. Only src entries carry a source type number, which stays empty
                            // when the source manager has no info for the instance id.
                            string type = "";
                            string src = "";
                            if (string.Equals(category, "d/webapp"))
                            {
                                type = "app";
                            }
                            else if (string.Equals(category, "s/livetv"))
                            {
                                type = "tv";
                            }
                            else
                            {
                                type = "src";
                                Manager.SourceManager.GetInstance().GetSourceInfo(instanceID, out Manager.SourceInfo src_item);
                                if (src_item != null)
                                {
                                    src = ((int)src_item.SourceType).ToString();
                                }
                            }

                            if (tizen50)
                            {
                                // A failure building one JSON entry is logged and only that entry
                                // is left out of the list.
                                try
                                {
                                    JObject json = new JObject();
                                    json.Add("id", id);
                                    json.Add("preloading", preloading);

                                    json.Add("component_id", listItem);
                                    json.Add("t", type);
                                    if (type == "src")
                                    {
                                        json.Add("src", src);
                                    }

                                    jsonServerInfo.Add(json);
                                }
                                catch (Exception ex)
                                {
                                    FSLogger.Error(ex);
                                }
                            }
                        }
                    }

                    assamString += string.Format("|END;{0}", forceCount);

                    // The JSON holds a fixed system_layer entry plus an app_layer holding
                    // max_tile, the per-item list and the count. If building it throws, the
                    // exception message becomes the written value.
                    if (tizen50)
                    {
                        JObject json = new JObject();
                        try
                        {
                            json.Add("version", "1.0.0");
                            {
                                JArray jsonSystemLayer = new JArray();
                                JObject systemlayerJson = new JObject();
                                systemlayerJson.Add("id", "com.quavilor.tv.store");
                                systemlayerJson.Add("preloading", true);
                                systemlayerJson.Add("component_id", "s/apps");
                                JObject jsonAssam = systemlayerJson;
                                jsonSystemLayer.Add(jsonAssam);
                                json.Add("system_layer",
                                    new JObject
                                    {
                                        { "list", jsonSystemLayer }
                                    });
                            }

                            json.Add("app_layer",
                                new JObject
                                {
                                    { "max_tile", AppListManager.MAX_TILE},
                                    { "list", jsonServerInfo },
                                    {"count", forceCount }
                                });

                            FSLogger.DebugC("JSON => [%s1]", json.ToString());
                            assamString = JsonConvert.SerializeObject(json);
                        }
                        catch (Exception ex)
                        {
                            FSLogger.Error(ex);
                            assamString = ex.Message;
                        }

                        FSLogger.DebugC(assamString);
                    }

                    FSConfigAdapter.GetInstance().SetConfigStr(FSConfigAdapter.StrKey.LAUNCHER_APPLIST, assamString);
                    // Cloud list backup
                    FSConfigAdapter.GetInstance().GetConfigStr(FSConfigAdapter.StrKey.ASSAM_SERVER_LAYER_INFO, out string recvServerInfo);
                    if (string.IsNullOrEmpty(recvServerInfo) == false)
                    {
                        // Malformed text makes Parse throw, and the outer catch then skips
                        // CloudBackup, although LAUNCHER_APPLIST has already been written.
                        JObject json = JObject.Parse(recvServerInfo);
                        if (json["app_layer"] != null
                            && json["app_layer"]["list"] != null)
                        {
                            JArray cloudJsonList = JArray.Parse(json["app_layer"]["list"].ToString());
                            foreach (var cloudJson in cloudJsonList)
                            {
                                if (cloudJson["id"] != null
                                        && cloudJson["t"] != null)
                                {
                                    FSLogger.DebugC("%s1, %s2", cloudJson["id"]?.ToString(), cloudJson["t"]?.ToString());
                                    if (string.Equals(cloudJson["t"].ToString(), "app"))
                                    {
                                        string appInstanceID = Component.ComponentID("d/webapp", cloudJson["id"].ToString());
                                        // If mediaList is null, nothing is added, and CloudBackup
                                        // still runs with null.
                                        mediaList?.Add(appInstanceID);
                                        FSLogger.ErrorC(appInstanceID);
                                    }
                                }
                            }
                        }
                    }

                    this.CloudBackup(mediaList);
                }
            }
            catch (Exception ex)
            {
                FSLogger.Exception(ex);
            }
        }

        /// <summary>
        /// Change callback for subscribed keys. Keys not in the cache are ignored, so a late
        /// callback after removal has no effect.
        /// </summary>
        public void OnChange(string key, string changedValue)
        {
            FSLogger.DebugC("vonf : %s1", key);
            lock (autolock)
            {
                if (vconfValue.ContainsKey(key))
                {
                    vconfValue[key] = changedValue;
                    this.NotifyVconfChanged(key, changedValue);
                }
            }
        }

        /// <summary>
        /// Each live listener gets its own callback, passed to FSEventManager.Send, which in turn
        /// calls OnLauncherVconfChanged. Collected references are skipped, not removed.
        /// </summary>
        private void NotifyVconfChanged(string key, string value)
        {
            lock (listListener)
            {
                foreach (WeakReference<ILauncherVconfChanged> item in listListener)
                {
                    item.TryGetTarget(out ILauncherVconfChanged listener);
                    if (listener != null)
                    {
                        FSEventManager.Send<FSEventManager.Object>(
                           new FSEventManager.FunctionCallback<FSEventManager.Object>(
                               (o) =>
                               {
                                   listener.OnLauncherVconfChanged(key, value);
                               }));
                    }
                }
            }
        }

        /// <summary>
        /// Same delivery as NotifyVconfChanged, but the callback calls OnEosCategory.
        /// </summary>
        private void NotifyCategoryRemoved(string key, string value)
        {
            lock (listListener)
            {
                foreach (WeakReference<ILauncherVconfChanged> item in listListener)
                {
                    item.TryGetTarget(out ILauncherVconfChanged listener);
                    if (listener != null)
                    {
                        FSEventManager.Send<FSEventManager.Object>(
                           new FSEventManager.FunctionCallback<FSEventManager.Object>(
                               (o) =>
                               {
                                   listener.OnEosCategory(key, value);
                               }));
                    }
                }
            }
        }

        /// <summary>
        /// Wrapped in FSParallelThread.Task: it initializes the cloud app list, adds the app id of
        /// each entry whose category is d/webapp or CompWebAppRow.CLASS_ID, then backs the list up.
        /// A null list backs up only what Init leaves. Exceptions are logged inside the task.
        /// </summary>
        private void CloudBackup(List<string> appList)
        {
            FSParallelThread.Task(
                (o) =>
                {
                    try
                    {
                        Singleton<CloudAppList>.GetInstance().Init();
                        if (appList != null)
                        {
                            foreach (string appInstanceID in appList)
                            {
                                Component.SeperateComponentID(appInstanceID, out string category, out string appID);
                                if (category == "d/webapp" || category == CompWebAppRow.CLASS_ID)
                                {
                                    Singleton<CloudAppList>.GetInstance().AddApp(appID);
                                }
                            }
                        }

                        Singleton<CloudAppList>.GetInstance().Backup();
                    }
                    catch (Exception ex)
                    {
                        FSLogger.Exception(ex);
                    }

                    return null;
                }, null, false, 5000);
        }

        /// <summary>
        /// Sends the category and its keys as one JSON object, for example {"cat":["k1","k2"]},
        /// under the vconfReg extra-data key.
        /// </summary>
        private void NotifyRegisterVconf(string category, List<string> keys)
        {
            Dictionary<string, List<string>> listVconfReg = new Dictionary<string, List<string>>();
            listVconfReg.Add(category, keys);

            string json_info = JsonConvert.SerializeObject(listVconfReg);
            FSLogger.DebugC("%s1, %s2", category, json_info);
            this.LaunchMedia("vconfReg", json_info);
        }

        /// <summary>
        /// Sends the category names as a JSON array, for example ["a","b"], under the EOS
        /// extra-data key.
        /// </summary>
        private void NotifyEOS(List<string> eosList)
        {
            string json_info = JsonConvert.SerializeObject(eosList);
            FSLogger.DebugC("%s1", json_info);
            this.LaunchMedia("EOS", json_info);
        }

        /// <summary>
        /// Makes at most two launch attempts. A rejection or timeout leads to one more try, and any
        /// other exception sets retry to 0 and ends the loop. Success returns at once.
        /// </summary>
        private void LaunchMedia(string key, string value)
        {
            FSLogger.DebugC("%s1, %s2", key, value);
            AppControl sc = new AppControl
            {
                ApplicationId = "com.quavilor.tv.home.media",
            };
            sc.ExtraData.Add(key, value);
            // Trace: retry goes from 2 to 1 before the first attempt; if that times out, it goes
            // to 0 before the second attempt, and the loop ends after that attempt whatever its
            // result.
            int retry = 2;
            while (retry > 0)
            {
                --retry;
                try
                {
                    FSLogger.DebugC("%d1", retry);
                    AppControl.SendLaunchRequest(sc);
                    return;
                }
                catch (LaunchRejectedException)
                {
                    FSLogger.ErrorC("Launch Media rejected");
                }
                catch (TimeoutException timeout)
                {
                    FSLogger.InfoC("AppControl TimeoutException: %s1", timeout.Message);
                }
                catch (Exception ex)
                {
                    FSLogger.Exception(ex);
                    retry = 0;
                }
            }
        }

        /// <summary>
        /// Callbacks from this manager. OnLauncherVconfChanged gets a key's new value, or an empty
        /// string when its category is removed; OnEosCategory gets a category name with a key's
        /// last value.
        /// </summary>
        public interface ILauncherVconfChanged
        {
            void OnLauncherVconfChanged(string key, string value);

            void OnEosCategory(string category, string value);
        }
    }
}
