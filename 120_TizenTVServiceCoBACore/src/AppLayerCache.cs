/*
 * Keeps the ordered list of component ids shown in the app layer and saves it after each change.
 * The constructor builds the list: it creates a default when the file is missing, imports the
 * Smart Hub selection unless an OS upgrade is under way (then the disclaimer listeners take over),
 * runs a one-time removal of web apps, and starts a background repair of missing preview data.
 * LoadSmartHub turns the Smart Hub JSON into list entries and preview fields, or requests the data
 * through MakeYourSmarthub, retrying every second on failure. The edit methods change applist in
 * place and call Save.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Tizen.TV.Service.CoBA.Common;

namespace Tizen.TV.Service.CoBA.Core
{
    internal partial class AppLayerCache : LayerCache, MakeYourSmarthub.ISmartHubListener
    {
        /// <summary>
        /// Primary Smart Hub export; FN_SMARTHUB2 is read only when this one loads as an empty
        /// string.
        /// </summary>
        private static readonly string FN_SMARTHUB = "/home/owner/share/voltapps/firstscreen_data/FromSmarthubToFS.txt";
        private static readonly string FN_SMARTHUB2 = "/home/owner/share/voltapps/firstscreen_data/makeYourSmartDataAssist.txt";
        /// <summary>
        /// Base name of the saved list under DB.PATH_DATA; its ".1" and ".2" variants are handed to
        /// the reset service and deleted when the disclaimer is not agreed.
        /// </summary>
        private static readonly string FILENAME = ".appLayerCache";

        private PreviewManager pm = new PreviewManager();
        private MakeYourSmarthub syncMYSH = new MakeYourSmarthub();
        private ComponentAppLayer parent = null;
        /// <summary>
        /// Store-id lookups still open during an OS upgrade restore; the OSU part of this class
        /// counts it up and down.
        /// </summary>
        private int numOfCall = 0;

        /// <summary>
        /// Shape of one Smart Hub JSON entry; Json.NET fills the fields by name, and missing ones
        /// stay null.
        /// </summary>
        protected class SmartHub
        {
            public string appId;
            public string appType;
            public string focusedIcon;
            public string icon;
            public string icon_r;
            public string launcherApp;
            public string contentId;
            public string normalIcon;
            public string order;
            public string title;
            public string titleLang;
            public string url;
        }

        /// <summary>
        /// Order matters: CheckFile and LoadSmartHub write the list before LoadApps reads it, and
        /// the run titles are then refreshed from the loaded list.
        /// </summary>
        public AppLayerCache(ComponentAppLayer parent)
        {
            this.parent = parent;
            filename = FILENAME;
            CheckFile();

            bool isOSUpgrade = Singleton<OSUpgradeUtil>.GetInstance().IsOSUpgrade();
            if (!isOSUpgrade)
            {
                LoadSmartHub(false);
            }
            LoadApps();
            if (isOSUpgrade)
            {
                FSConfigAdapter.GetInstance().RegisterConfigIntChanged(FSConfigAdapter.IntKey.DISCLAIMER_IS_AGREE, this);
                FSConfigAdapter.GetInstance().RegisterConfigIntChanged(FSConfigAdapter.IntKey.DISCLAIMER_IS_DEFAULT, this);
            }
            // Run titles come from the list as it stands now, before the one-time reset below may
            // remove web apps.
            Singleton<RunTitleCache>.GetInstance().UpdateRuntitle(applist);

            int resetDone;
            FSConfigAdapter.GetInstance().GetConfigInt(FSConfigAdapter.IntKey.WEBAPP_RESET_DONE, out resetDone);
            // Runs once, when WEBAPP_RESET_DONE is still 0 and no OS upgrade is running; the flag
            // is set to 1 so later starts skip it, with TriggerSmartHubReset raised before and
            // lowered after.
            if (resetDone == 0 && !isOSUpgrade)
            {
                Singleton<Vdb>.GetInstance().Set(Vdb.IntegerKey.TriggerSmartHubReset, 1);
                FSConfigAdapter.GetInstance().SetConfigInt(FSConfigAdapter.IntKey.WEBAPP_RESET_DONE, 1);
                Singleton<Vdb>.GetInstance().Set(Vdb.IntegerKey.TriggerSmartHubReset, 0);

                FSLogger.DebugC("Delete all webapps.");
                // Matches are collected first and removed in a second loop, because removing from
                // applist while enumerating it would throw.
                List<string> toRemove = new List<string>();
                foreach (string item in applist)
                {
                    string classId, subId;
                    Component.SeperateComponentID(item, out classId, out subId);
                    // Web apps, the browser and the TV Plus live TV entry are the ones deleted.
                    if (classId == "d/webapp" || classId == "org.tizen.browser" || item == "s/livetv@TVPLUS")
                    {
                        toRemove.Add(item);
                    }
                }
                foreach (string item in toRemove)
                {
                    FSLogger.DebugC("RemoveComponent [%s1]", item);
                    applist.Remove(item);
                    // Removing the browser entry also clears the default browser setting.
                    if (item == "org.tizen.browser")
                    {
                        FSLogger.DebugC("Change for empty value");
                        FSConfigAdapter.GetInstance().SetConfigStr(FSConfigAdapter.StrKey.KEY_DEFAULT_BROWSER, "");
                    }
                }

                // If no live TV entry is left, the set has a tuner and the user didn't remove it,
                // s/livetv@RF goes to the front so the layer can show TV setup.
                if (applist.Find(x => x.StartsWith("s/livetv")) == null
                    && FSSystemProperty.NumberOfTuner != 0
                    && !Singleton<RemovedByUserCache>.GetInstance().CheckRemovedByUser("s/livetv@RF"))
                {
                    string liveTv = "s/livetv@RF";
                    FSLogger.DebugC("[No LiveTV Component] Add %s1 to show Setup TV.", liveTv);
                    applist.Insert(0, liveTv);
                }
                Save();
            }

            // Asks the service, if it is ready, to keep both list file copies when Smart Hub is
            // reset.
            if (Singleton<ServiceManager>.GetInstance().IsServiceReady("no_delete_on_smarthub_reset"))
            {
                Singleton<ServiceManager>.GetInstance().InvokeService("no_delete_on_smarthub_reset",
                    new Dictionary<string, string>() { { "0", FILENAME + ".1" }, { "1", FILENAME + ".2" } }, null);
            }
            RestorePreviewDB();
        }

        /// <summary>
        /// Event handler queued by LoadSmartHub when no export text is found.
        /// </summary>
        private void CheckMakeYourSmartHub(FSEventManager.Object obj)
        {
            syncMYSH.RequestMakeYourSmartHub(this);
        }

        /// <summary>
        /// Callback for RequestMakeYourSmartHub. On failure a retry is queued while ChangeAppLayer
        /// is 0, so requests repeat about every second until one succeeds or that value changes.
        /// </summary>
        public void OnComplete(bool success)
        {
            FSLogger.ErrorC("OnComplete:%s1", success ? "T" : "F");
            if (success)
            {
                FSConfigAdapter.GetInstance().SetConfigStr(FSConfigAdapter.StrKey.KEY_MAKE_YOUR_SMARTHUB, "done");
            }
            else
            {
                FSLogger.ErrorC("ChangeAppLayer:%d1", Singleton<Vdb>.GetInstance().Data(Vdb.IntegerKey.ChangeAppLayer));
                if (Singleton<Vdb>.GetInstance().Data(Vdb.IntegerKey.ChangeAppLayer) == 0)
                {
                    FSEventManager.Send(CbRetryMakeYourSmartHub, new FSEventManager.Object(this, null));
                }
            }
        }

        public void CbRetryMakeYourSmartHub(FSEventManager.Object obj)
        {
            RetryMakeYourSmartHub();
        }

        /// <summary>
        /// async void: the caller returns at once and the request goes out about one second later.
        /// </summary>
        public async void RetryMakeYourSmartHub()
        {
            await Task.Delay(1000);
            syncMYSH.RequestMakeYourSmartHub(this);
        }

        /// <summary>
        /// Rebuilds applist from the Smart Hub export on Eden profiles, but only when
        /// KEY_MAKE_YOUR_SMARTHUB is "reset" or "done" or force is set. The disclaimer picks the
        /// branch: agreed imports apps and previews, not agreed keeps only what reset listeners
        /// add.
        /// </summary>
        protected void LoadSmartHub(bool force = false)
        {
            if (!FSSystemProperty.IsEdenProfile)
            {
                FSLogger.DebugC("It is not Eden profile, ignore it");
                return;
            }

            using (new CheckTime("LoadSmartHub"))
            {
                string state;
                bool ret = FSConfigAdapter.GetInstance().GetConfigStr(FSConfigAdapter.StrKey.KEY_MAKE_YOUR_SMARTHUB, out state);
                FSLogger.DebugC("RET: %s1 KEY_MAKE_YOUR_SMARTHUB:%d1->%s2.", ret ? "T" : "F",
                    state == null ? 0 : state.Length, state ?? "NULL");

                FileInfo file = new FileInfo(DB.PATH_DATA + filename);
                FSLogger.DebugC("file Path: %s1%s2", DB.PATH_DATA, filename);
                FSLogger.DebugC("file.Exists: %s1", file.Exists ? "T" : "F");
                FSLogger.DebugC("force:  %s1", force ? "T" : "F");

                List<string> apps = new List<string>();
                List<string> serviceApps = new List<string>();
                List<string> otherApps = new List<string>();

                if (state == "reset" || state == "done" || force)
                {
                    int isAgree;
                    FSConfigAdapter.GetInstance().GetConfigInt(FSConfigAdapter.IntKey.DISCLAIMER_IS_AGREE, out isAgree);
                    FSLogger.DebugC("isAgree:%d1", isAgree);

                    // Any value other than 1 takes the not-agreed branch and records "NotAgree".
                    if (isAgree == 1)
                    {
                        FSConfigAdapter.GetInstance().SetConfigStr(FSConfigAdapter.StrKey.KEY_MAKE_YOUR_SMARTHUB, "finish");
                        FSLogger.DebugC("LoadSmartHub START");

                        // A null text skips the fallback file and, like an empty one, leads to the
                        // request below.
                        string text = Load(FN_SMARTHUB);
                        if (text == "")
                        {
                            text = Load(FN_SMARTHUB2);
                        }
                        FSLogger.DebugC("DEBUG");

                        if (text != null && text != "")
                        {
                            FSLogger.DebugC("DEBUG prev JsonConvert.DeserializeObject<List<SmartHub>>(text);");
                            try
                            {
                                FSLogger.DebugC("TEXT:%s1", text);
                                List<SmartHub> items = JsonConvert.DeserializeObject<List<SmartHub>>(text);
                                FSLogger.DebugC("DEBUG next JsonConvert.DeserializeObject<List<SmartHub>>(text);");

                                int index = 0;
                                if (items != null)
                                {
                                    foreach (SmartHub item in items)
                                    {
                                        index++;
                                        FSLogger.DebugC("----------------- %d1", index);
                                        FSLogger.DebugC("appId           : %s1", item.appId);
                                        FSLogger.DebugC("appType         : %s1", item.appType);
                                        FSLogger.DebugC("focusedIcon     : %s1", item.focusedIcon);
                                        FSLogger.DebugC("icon_r          : %s1", item.icon_r);
                                        FSLogger.DebugC("icon            : %s1", item.icon);
                                        FSLogger.DebugC("launcherApp     : %s1", item.launcherApp);
                                        FSLogger.DebugC("contentId       : %s1", item.contentId);
                                        FSLogger.DebugC("normalIcon      : %s1", item.normalIcon);
                                        FSLogger.DebugC("order           : %s1", item.order);
                                        FSLogger.DebugC("title           : %s1", item.title);
                                        FSLogger.DebugC("titleLang       : %s1", item.titleLang);
                                        FSLogger.DebugC("url             : %s1", item.url);

                                        // Entries marked as non-launcher or for TV_PLUS are
                                        // skipped.
                                        if (item.launcherApp.Contains("false") || item.appId.Contains("TV_PLUS"))
                                        {
                                            continue;
                                        }

                                        string appId = item.appId;
                                        string componentId = appId;
                                        // The browser keeps its plain id; every other app becomes
                                        // a web app component id.
                                        if (appId != "org.tizen.browser")
                                        {
                                            componentId = Component.ComponentID(CompWebApp.CLASS_ID, appId);
                                        }

                                        // "SS1" is treated as another name for QUAVILOR_SERVICE1,
                                        // so both land in serviceApps.
                                        if (item.contentId == "SS1")
                                        {
                                            item.contentId = "QUAVILOR_SERVICE1";
                                        }

                                        if (item.contentId == "QUAVILOR_SERVICE1")
                                        {
                                            // Duplicates are dropped, so each component id appears
                                            // once in its group.
                                            if (!serviceApps.Contains(componentId))
                                            {
                                                serviceApps.Add(componentId);
                                            }
                                        }
                                        else
                                        {
                                            if (!otherApps.Contains(componentId))
                                            {
                                                otherApps.Add(componentId);
                                            }
                                        }

                                        // Valid icon paths go straight into the preview data;
                                        // otherwise the icons are downloaded and IconResult stores
                                        // both paths once two results have arrived, the third icon
                                        // having no result handler.
                                        if (ImageChecker.CheckImageValidation(item.focusedIcon) && ImageChecker.CheckImageValidation(item.normalIcon))
                                        {
                                            pm.Set(appId, "focused_icon", item.focusedIcon, false);
                                            pm.Set(appId, "unfocused_icon", item.normalIcon, false);
                                        }
                                        else
                                        {
                                            IconResult result = new IconResult(appId);
                                            FSWebApp.Icons icons = new FSWebApp.Icons(
                                                new FSWebApp.Icons.Icon(result),
                                                new FSWebApp.Icons.Icon(result),
                                                new FSWebApp.Icons.Icon((FSFileDownloader.FSResult)null));
                                            FSWebApp.RequestIcon(item.appId, item.icon, ref icons);
                                        }

                                        pm.Set(appId, "title", item.title, false);
                                        pm.Set(appId, "stored_id", item.appId, false);
                                        pm.Set(appId, "contentId", item.contentId, false);
                                        pm.Set(appId, "type", "WebAppLauncher", true);
                                    }
                                }
                                FSLogger.DebugC("AppLayerCache STEP3");
                            }
                            catch (Exception e)
                            {
                                // A JSON error is only logged; the lists keep the entries added
                                // before it and the app list is still written below.
                                FSLogger.Exception(e);
                            }
                        }
                        else
                        {
                            // No export text: the Smart Hub selection is requested through
                            // MakeYourSmarthub on the event queue, and OnComplete handles the
                            // answer.
                            FSEventManager.Send(CheckMakeYourSmartHub, new FSEventManager.Object(this, null));
                        }

                        // Final order is service apps first, then other apps as the reset
                        // listeners leave them: serviceApps [S] and otherApps [A, B] give [S, A,
                        // B] if the listeners change nothing.
                        apps = apps.Concat(otherApps).ToList();
                        HandlerManager.GetInstance().InvokeResetListener(ref apps);
                        apps.InsertRange(0, serviceApps);
                        foreach (string name in apps)
                        {
                            FSLogger.DebugC("name:%s1", name);
                        }
                        // SetAppList replaces the list, and pm.Save writes all preview fields set
                        // above in one go.
                        SetAppList(apps.ToArray());
                        pm.Save();
                    }
                    else
                    {
                        FSConfigAdapter.GetInstance().SetConfigStr(FSConfigAdapter.StrKey.KEY_MAKE_YOUR_SMARTHUB, "NotAgree");
                        // apps is empty here, so the list is replaced only when a reset listener
                        // adds entries; serviceApps is empty too, so the insert adds nothing.
                        int countBefore = apps.Count;
                        HandlerManager.GetInstance().InvokeResetListener(ref apps);
                        if (countBefore != apps.Count)
                        {
                            apps.InsertRange(0, serviceApps);
                            foreach (string name in apps)
                            {
                                FSLogger.DebugC("name:%s1", name);
                            }
                            SetAppList(apps.ToArray());
                            pm.Save();
                        }
                    }
                }
            }
        }

        public void AddComponent(string id)
        {
            FSLogger.DebugC("AddComponent : %s1", id);
            applist.Add(id);
            Save();
        }

        /// <summary>
        /// If previous isn't found, FindIndex gives -1 and id goes to the front; with [A, B] and
        /// previous A, id lands at index 1.
        /// </summary>
        public void InsertComponent(string previous, string id)
        {
            FSLogger.DebugC("InsertComponent : %s1 / %s2", previous, id);
            int index = applist.FindIndex(p => p == previous);
            applist.Insert(index + 1, id);
            Save();
        }

        /// <summary>
        /// Removes only the first match; the list is saved even when id is absent.
        /// </summary>
        public void RemoveComponent(string id)
        {
            FSLogger.DebugC("RemoveComponent %s1", id);
            applist.Remove(id);
            Save();
        }

        /// <summary>
        /// Renames the first match in place, keeping its position, and saves only when it is found.
        /// </summary>
        public void RenameComponent(string oldname, string newname)
        {
            int index = applist.FindIndex(n => n == oldname);
            if (index >= 0)
            {
                applist[index] = newname;
                Save();
            }
            else
            {
                FSLogger.DebugC("Can't find %s1", oldname);
            }
        }

        /// <summary>
        /// to counts after the removal: [A, B, C] with from 0 and to 2 gives [B, C, A]. Indices out
        /// of range throw from List.
        /// </summary>
        public void MoveComponent(int from, int to)
        {
            FSLogger.DebugC("MoveComponent from:%d1, to:%d2", from, to);
            string item = applist[from];
            applist.RemoveAt(from);
            applist.Insert(to, item);
            Save();
        }

        public void Print()
        {
            foreach (string id in applist)
            {
                FSLogger.DebugC("Print applist id:%s1", id);
            }
        }

        /// <summary>
        /// For each store id that FSWebApp.AddToHome resolves, stores its title, icons and id in
        /// the preview data and queues a change notice; failed ids are skipped, the data is saved
        /// once at the end and the result is always true.
        /// </summary>
        private bool RestoreWebAppData(List<string> lists)
        {
            using (new CheckTime(string.Format("RestoreWebAppData:count:{0}", lists.Count)))
            {
                foreach (string storeId in lists)
                {
                    string title, focus, unfocus, other;
                    if (FSWebApp.AddToHome(storeId, out title, out focus, out unfocus, out other))
                    {
                        FSLogger.DebugC("id:%s1 title:%s2, focus:%s3, unfocus:%s4", storeId, title, focus, unfocus);
                        pm.Set(storeId, "focused_icon", focus, false);
                        pm.Set(storeId, "unfocused_icon", unfocus, false);
                        pm.Set(storeId, "title", title, false);
                        pm.Set(storeId, "stored_id", storeId, false);
                        FSEventManager.Send<FSEventManager.Object>(o =>
                        {
                            // Notify runs on the event queue, once for each restored id.
                            pm.Notify(storeId);
                        }, null);
                    }
                }
                pm.Save();
                return true;
            }
        }

        /// <summary>
        /// Runs on a worker task over a snapshot of applist, so later edits to the list don't
        /// affect it. An entry counts as missing when its store id has no focused_icon in the
        /// preview data.
        /// </summary>
        private void RestorePreviewDB()
        {
            List<string> list = new List<string>(applist);
            FSParallelThread.Task(o =>
            {
                try
                {
                    using (new CheckTime("RestorePreviewDB"))
                    {
                        List<string> restored = new List<string>();
                        PreviewManager preview = new PreviewManager();
                        foreach (string appKey in list)
                        {
                            FSLogger.DebugC("APPKEY:%s1", appKey);
                            string classId, storeId;
                            Component.SeperateComponentID(appKey, out classId, out storeId);
                            // The browser is looked up by its full id; other entries without a sub
                            // id, and live TV entries, are skipped.
                            if (appKey != "org.tizen.browser")
                            {
                                if (string.IsNullOrEmpty(storeId))
                                {
                                    continue;
                                }
                                if (classId == "s/livetv")
                                {
                                    continue;
                                }
                            }
                            else
                            {
                                storeId = appKey;
                            }

                            string value = "";
                            if (!preview.Get(storeId, "focused_icon", ref value))
                            {
                                restored.Add(storeId);
                                FSLogger.DebugC("Restored ID: <%s1>", storeId);
                            }
                        }
                        if (restored.Count > 0)
                        {
                            RestoreWebAppData(restored);
                            Save();
                        }
                    }
                }
                catch (Exception e)
                {
                    FSLogger.Exception(e);
                }
                return null;
            }, null, false, 5000);
        }

        /// <summary>
        /// Static so the saved list can be deleted without an instance; a failed removal is only
        /// logged.
        /// </summary>
        public static void Clear()
        {
            try
            {
                FSFile.Remove(DB.PATH_DATA + FILENAME);
            }
            catch (Exception e)
            {
                FSLogger.Exception(e);
            }
        }

        /// <summary>
        /// Same load sequence as the constructor, for a rebuild on request.
        /// </summary>
        public void ReloadSmartHub(bool force = false)
        {
            LoadSmartHub(force);
            LoadApps();
            Singleton<RunTitleCache>.GetInstance().UpdateRuntitle(applist);
        }

        /// <summary>
        /// Only creates a default list when the file is missing: s/livetv@RF if the set has a tuner
        /// and the user hasn't removed it, otherwise an empty list.
        /// </summary>
        private void CheckFile()
        {
            if (!FSFile.Exists(DB.PATH_DATA + filename))
            {
                List<string> list = new List<string>();
                if (FSSystemProperty.NumberOfTuner != 0 && !Singleton<RemovedByUserCache>.GetInstance().CheckRemovedByUser("s/livetv@RF"))
                {
                    list.Add("s/livetv@RF");
                }
                SetAppList(list.ToArray());
            }
        }
    }
}
