/*
 * Keeps the list of recently added apps, stored through AppsCache under a data path, with at most
 * RECENT_MAX entries left visible after each addition. Config-change callbacks from
 * FSConfigAdapter for install, uninstall, recent-changed, use mode and disclaimer state add, hide,
 * remove or clear entries in the working list recentDataDB. Every change goes through SaveCache,
 * which refreshes the in-memory snapshot and the stored file and can notify the handlers
 * registered per AppsType. The lookup methods reload recentDataDB from the snapshot or file when
 * it is found empty. Config listeners are registered in the constructor and unregistered in the
 * finalizer.
 */
using System;
using System.Collections.Generic;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core;
using Tizen.TV.Service.CoBA.Core.Util;

namespace Tizen.Tv.App.CoBA.Components.Apps
{
    /// <summary>
    /// Private constructor plus the Singleton base means callers reach the one instance through the
    /// singleton accessor, and that instance also serves as the listener object passed to
    /// FSConfigAdapter.
    /// </summary>
    public sealed class AppsRecentManager
                    : Singleton<AppsRecentManager>,
                      IConfigStrListener,
                      IConfigIntListener
    {
        /// <summary>
        /// Handlers take no arguments, so a listener learns only that a given AppsType event
        /// happened and must query the manager again for the data.
        /// </summary>
        public delegate void ChangRecentDataHandler();

        private AppsCache appsCache = new AppsCache();
        /// <summary>
        /// Upper bound on visible entries, enforced only inside RecentAddItem.
        /// </summary>
        private static readonly int RECENT_MAX = 3;
        /// <summary>
        /// Path of the stored recent list, used by both LoadCache and SaveCache.
        /// </summary>
        public static readonly string APPS_RECENT_DB_PATH = DB.PATH_DATA + ".appsRecentCache";

        /// <summary>
        /// Snapshot of the last loaded or saved list; stays null until the first LoadCache or
        /// SaveCache, and is never handed out directly, only as copies.
        /// </summary>
        private List<AppsData> cache = null;
        /// <summary>
        /// One multicast handler per AppsType; every key is inserted by the constructor, which the
        /// indexers in the register and notify methods rely on.
        /// </summary>
        private Dictionary<AppsType, ChangRecentDataHandler> notifier =
                new Dictionary<AppsType, ChangRecentDataHandler>();
        /// <summary>
        /// Holds the same path string as APPS_RECENT_DB_PATH.
        /// </summary>
        public static readonly string RECENT_DB_PATH = DB.PATH_DATA + ".appsRecentCache";

        /// <summary>
        /// Working list that is mutated in place, passed to SaveCache, and returned by GetItems; it
        /// starts empty and is only filled by additions or by the reloads in GetAppsRecentID and
        /// AppsDataById.
        /// </summary>
        private List<AppsData> recentDataDB = new List<AppsData>();

        private AppsRecentManager()
        {
            FSLogger.DebugC("constructor");
            RegisterConfigChange();
            // Seeds each enum value with a null delegate so later `+=`, `-=` and lookups find the
            // key; `+=` on null simply yields the added handler.
            foreach (AppsType type in Enum.GetValues(typeof(AppsType))) {
                notifier.Add(type, null);
            }
        }

        ~AppsRecentManager()
        {
            FSLogger.DebugC("destructor");
            UnRegisterConfigChange();
        }


        /// <summary>
        /// Clearing hides entries rather than removing them, so a later RecentAddItem for the same
        /// storeId still finds and replaces the old entry. Passing false skips the RecentDataUpdate
        /// notification.
        /// </summary>
        public void ClearAllCache(bool update = true)
        {
            FSLogger.DebugC("ClearAllCache");
            foreach (AppsData data in recentDataDB) {
                data.visible = false;
            }

            SaveCache(recentDataDB, update);
        }

        /// <summary>
        /// The first call reads the stored file; a null result becomes an empty list, so callers
        /// never get null. Each call returns a new list object, so adding or removing items in it
        /// leaves the snapshot unchanged.
        /// </summary>
        public void LoadCache(out List<AppsData> list)
        {
            if (cache == null) {
                cache = appsCache.LoadCache(APPS_RECENT_DB_PATH);
                if (cache == null) {
                    cache = new List<AppsData>();
                }
            }
            list = new List<AppsData>(cache);
        }

        /// <summary>
        /// The snapshot and the list given to appsCache are each new list objects built from the
        /// argument, so later changes to the passed list's membership do not alter what was saved.
        /// </summary>
        public void SaveCache(List<AppsData> list, bool update = true)
        {
            FSLogger.DebugC("SaveCache");
            cache = new List<AppsData>(list);
            appsCache.SaveCache(APPS_RECENT_DB_PATH, new List<AppsData>(list), true);
            if (update) {
                NotifiyUpdate(AppsType.RecentDataUpdate);
            }
        }


        public void RegisterEventHandler(AppsType type, ChangRecentDataHandler handler)
        {
            // The key is guaranteed to exist because the constructor added every AppsType value;
            // `-=` of a handler never added leaves the entry unchanged.
            notifier[type] += handler;
        }

        public void UnRegisterEventHandler(AppsType type, ChangRecentDataHandler handler)
        {
            notifier[type] -= handler;
        }

        public void NotifiyUpdate(AppsType type)
        {
            // With no handlers registered the stored value is null and the call does nothing.
            notifier[type]?.Invoke();
        }

        public void RegisterConfigChange()
        {
            FSConfigAdapter.GetInstance().RegisterConfigIntChanged(FSConfigAdapter.IntKey.USE_MODE, this);
            FSConfigAdapter.GetInstance().RegisterConfigStrChanged(FSConfigAdapter.StrKey.AppInstall, this);
            FSConfigAdapter.GetInstance().RegisterConfigStrChanged(FSConfigAdapter.StrKey.AppUnInstall, this);
            FSConfigAdapter.GetInstance().RegisterConfigStrChanged(FSConfigAdapter.StrKey.AppRecentChanged, this);
            FSConfigAdapter.GetInstance()
                           .RegisterConfigIntChanged(FSConfigAdapter.IntKey.DISCLAIMER_IS_AGREE, this);
        }


        /// <summary>
        /// Only the three string keys registered in RegisterConfigChange are expected; any other
        /// key throws.
        /// </summary>
        public void OnChange(FSConfigAdapter.StrKey key, string changedValue)
        {
            switch (key) {
                case FSConfigAdapter.StrKey.AppInstall:
                    OnAppInstallChange(key, changedValue);
                    break;
                case FSConfigAdapter.StrKey.AppUnInstall:
                    OnAppUnInstallChange(key, changedValue);
                    break;
                case FSConfigAdapter.StrKey.AppRecentChanged:
                    OnAppRecentChanged(key, changedValue);
                    break;
                default:
                    throw new Exception($"Unknown key:{key}");
            }
        }

        /// <summary>
        /// Handles the two integer keys registered in RegisterConfigChange; any other key throws.
        /// </summary>
        public void OnChange(FSConfigAdapter.IntKey key, int changedValue)
        {
            switch (key) {
                case FSConfigAdapter.IntKey.DISCLAIMER_IS_AGREE:
                    OnDisclaimerAgree(key, changedValue);
                    break;
                case FSConfigAdapter.IntKey.USE_MODE:
                    OnChangeUseMode(key, changedValue);
                    break;
                default:
                    throw new Exception($"Unknown key:{key}");
            }
        }

        public void UnRegisterConfigChange()
        {
            FSConfigAdapter.GetInstance().UnregisterConfigIntChanged(FSConfigAdapter.IntKey.USE_MODE, this);
            FSConfigAdapter.GetInstance().UnregisterConfigStrChanged(FSConfigAdapter.StrKey.AppInstall, this);
            FSConfigAdapter.GetInstance().UnregisterConfigStrChanged(FSConfigAdapter.StrKey.AppUnInstall, this);
            FSConfigAdapter.GetInstance().UnregisterConfigStrChanged(FSConfigAdapter.StrKey.AppRecentChanged, this);
            FSConfigAdapter.GetInstance()
                           .UnregisterConfigIntChanged(FSConfigAdapter.IntKey.DISCLAIMER_IS_AGREE, this);
        }


        private void OnChangeUseMode(FSConfigAdapter.IntKey key, int changedValue)
        {
            FSLogger.DebugC("key:%s1 -> changedValue:%d1", FSLogger.GetEnumName(key), changedValue);
            // Example: use mode changes to 1 while the default disclaimer agreement is false, so
            // all entries are hidden without a RecentDataUpdate; AppsLayerUpdate is then sent in
            // every case.
            if (changedValue == 1 && Singleton<Disclaimer>.GetInstance().IsDisclaimerAgreeDefault() == false) {
                ClearAllCache(false);
            }

            NotifiyUpdate(AppsType.AppsLayerUpdate);
        }

        public void OnDisclaimerAgree(FSConfigAdapter.IntKey key, int changedValue)
        {
            FSLogger.DebugC("changeValue:%d1", changedValue);
            // Any change of the disclaimer value, whatever the new value, hides every entry and
            // notifies RecentDataUpdate.
            ClearAllCache(true);
        }

        public void OnAppRecentChanged(FSConfigAdapter.StrKey key, string changedValue)
        {
            FSLogger.DebugC("");
            // The changed value is turned into a storeId first; the app is added only when its
            // download info is found.
            string storeId = Singleton<AppsCommon>.GetInstance().GetStoreIdByAppsReentChanged(changedValue);
            if (Singleton<AppsCommon>.GetInstance().GetDownloadAppInfoByStoreId(storeId, out var data, out _)) {
                RecentAddItem(data);
            }
        }


        public void OnAppInstallChange(FSConfigAdapter.StrKey key, string storeId)
        {
            FSConfigAdapter.GetInstance().GetConfigStr(FSConfigAdapter.StrKey.WizardMode, out var wizardMode);
            FSLogger.DebugC("wizardMode:%s1", wizardMode);
            // if wizard mode is either SmartHub tutorial or PNPsetup, skip on install change
            if (wizardMode.Equals("SMARTHUB_SETUP") || wizardMode.Equals("PNP_SETUP")) {
                return;
            }

            // Installs reported before app sync has finished are ignored, so they never reach the
            // recent list.
            bool isAppSyncDone = AppSyncManager.CheckAppsSyncState();
            FSLogger.DebugC("isAppSyncDone:%s1", isAppSyncDone ? "TRUE" : "FALSE");
            if (!isAppSyncDone)
                return;

            FSLogger.DebugC("changedValue:%s1", storeId);
            bool result =
                    Singleton<AppsCommon>.GetInstance().GetDownloadAppInfoByStoreId(
                            storeId, out AppsData data, out bool isApp);
            // No download info for the storeId means there is nothing to add.
            if (!result) {
                return;
            }

            // Case: Recommended App, skip
            if (isApp || data.installedSourceType == 3) {
                FSLogger.DebugC("This is Recommend App! Return.");
                return;
            }

            FSLogger.DebugC("Add to Recent");
            RecentAddItem(data);
        }


        /// <summary>
        /// The entry is saved and RecentDataUpdate is sent even when the visibility was already the
        /// requested value; an unknown storeId returns without saving.
        /// </summary>
        internal void ChangeVisibility(string storeId, bool visibility)
        {
            FSLogger.DebugC("ChangeVisibility %s1 => %s2", storeId, visibility ? "TRUE" : "FALSE");
            AppsData data = recentDataDB.Find(x => x.storeId == storeId);
            if (data == null) {
                return;
            }

            if (data.visible != visibility) {
                data.visible = visibility;
            }

            SaveCache(recentDataDB); // true
        }

        public void OnAppUnInstallChange(FSConfigAdapter.StrKey key, string storeId)
        {
            FSLogger.DebugC("changedValue:%s1", storeId);
            // A null or empty storeId is ignored before the uninstall state is checked.
            if (string.IsNullOrEmpty(storeId)) {
                return;
            }

            bool state = Singleton<AppsCommon>.GetInstance().CheckUninstallState();
            if (state) {
                // Passing true removes the entry outright instead of hiding it, and the matching
                // "d/webapp" component is also removed from the app list.
                bool unInstallResult = RecentRemoveItemByStoreId(storeId, true);
                FSLogger.DebugC("storeId:%s1 recent preview unInstallResult:%s2", storeId,
                        unInstallResult ? "TRUE" : "FALSE");
                AppListManager appListMgr = new AppListManager(null);
                appListMgr.RemoveComponent(Component.ComponentID("d/webapp", storeId));
            }
        }


        /// <summary>
        /// Returns the live working list, not a copy, so callers that change it change the
        /// manager's state.
        /// </summary>
        public List<AppsData> GetItems()
        {
            return recentDataDB;
        }

        /// <summary>
        /// True removes the entry and false only hides it; both paths save and notify. A storeId
        /// not in the list returns false with no save.
        /// </summary>
        public bool RecentRemoveItemByStoreId(string storeId, bool type = false)
        {
            FSLogger.DebugC("instanceId: %s1, type :%s2", storeId, type? "TRUE" : "FALSE");
            AppsData appsData = recentDataDB.Find(x => x.storeId == storeId);
            if (appsData == null) {
                return false;
            }

            if (type) {
                recentDataDB.Remove(appsData);
            } else {
                appsData.visible = false;
            }

            SaveCache(recentDataDB, true);
            return true;
        }

        /// <summary>
        /// Entries are appended, so the list runs from oldest to newest and the first visible entry
        /// is the oldest one shown.
        /// </summary>
        public void RecentAddItem(AppsData addData)
        {
            if (addData.storeId == null || addData.storeId == "") {
                return;
            }

            // The entry stored is the object Clone returns, and its layer type is then set to
            // Recent.
            AppsData data = (AppsData) addData.Clone();

            // A non-null result is removed before the new entry is appended, which moves a
            // re-added app to the end.
            AppsData duplicationdata = AppsCommon.CheckDuplication(recentDataDB, data.storeId);

            data.appsLayerType = AppsLayerType.Recent;

            FSLogger.DebugC("appId:%s1 visible:%s2 title:%s3 appsLayerType:%s4", data.storeId,
                    data.visible? "TRUE" : "FALSE", data.title, FSLogger.GetEnumName(data.appsLayerType));

            if (duplicationdata != null) {
                FSLogger.DebugC("duplicationData.storeId:%s1", duplicationdata.storeId);
                recentDataDB.Remove(duplicationdata);
                recentDataDB.Add(data);
            } else {
                recentDataDB.Add(data);
            }

            int count = 0;
            foreach (AppsData recentData in recentDataDB) {
                FSLogger.DebugC("data.visible:%s1 / storeId: %s2 / title:%s3", recentData.visible ? "TRUE" : "FALSE",
                        recentData.storeId, recentData.title);

                if (recentData.visible) {
                    count++;
                }
            }

            // Only one entry is hidden per call. Example: A, B and C are visible and D is added
            // visible, so count is 4 and A, the first visible one, is hidden, leaving B, C, D.
            if (count > RECENT_MAX) {
                foreach (AppsData recentData in recentDataDB) {
                    if (recentData.visible) {
                        FSLogger.DebugC("title:%s1 is hide", recentData.title);
                        recentData.visible = false;
                        break;
                    }
                }
            }

            SaveCache(recentDataDB, true);
        }

        /// <summary>
        /// Returns component IDs for visible entries whose storeId is not among the running apps,
        /// in the order ReverseShowCacheData produces; returns null when nothing qualifies or when
        /// any step throws.
        /// </summary>
        public string[] GetAppsRecentID()
        {
            try {
                FSLogger.DebugC("[Apps] recentDataDB.count:%d1", recentDataDB.Count);
                if (recentDataDB.Count == 0) {
                    // reload recentDataDB ( reset timing issue)
                    LoadCache(out recentDataDB);
                    if (recentDataDB.Count == 0) {
                        FSLogger.DebugC("[Apps] recent Data null~! return!");
                        return null;
                    }
                }

                AppsCommon.ReverseShowCacheData(out List<AppsData> recentData, recentDataDB);
                AppsCommon.LauncherAppListByStoreId(out List<string> appIDsRunning);
                List<string> appRecentIDList = new List<string>();
                foreach (AppsData appsData in recentData) {
                    if (!appsData.visible) {
                        continue;
                    }

                    bool isRunning = false;
                    // An app counts as running when its storeId equals one of the IDs from
                    // LauncherAppListByStoreId, and it is left out.
                    foreach (string runningAppID in appIDsRunning) {
                        FSLogger.DebugC("pg:%s1", runningAppID);
                        if (appsData.storeId == runningAppID) {
                            isRunning = true;
                            break;
                        }
                    }

                    if (!isRunning) {
                        appRecentIDList.Add(Component.ComponentID(CompAppsRecent.CLASS_ID, appsData.storeId));
                    }
                }

                FSLogger.DebugC("AppsRecentIdList.Count:%d1", appRecentIDList.Count);
                if (appRecentIDList.Count == 0) {
                    return null;
                }

                // Copies the collected IDs into an array in the same order.
                string[] appsRecentIdList_Array = new string[appRecentIDList.Count];
                int i = 0;
                foreach (string Id in appRecentIDList) {
                    FSLogger.DebugC("[Apps] GetAppsRecentID:%s1", Id);
                    appsRecentIdList_Array[i++] = Id;
                }

                return appsRecentIdList_Array;
            } catch (Exception e) {
                FSLogger.Exception(e);
                return null;
            }
        }


        /// <summary>
        /// Searches the working list as it stands, without reloading, and also matches hidden
        /// entries; packageName is "" whenever false is returned.
        /// </summary>
        public bool PackageNameByStoreId(string storeId, out string packageName)
        {
            packageName = "";
            if (string.IsNullOrEmpty(storeId) || recentDataDB == null || recentDataDB.Count == 0) {
                return false;
            }

            foreach (AppsData item in recentDataDB) {
                if (item.storeId == storeId) {
                    FSLogger.DebugC("Find it :%s1", item?.ToString());
                    packageName = item.packageName2;
                    return true;
                }
            }

            return false;
        }


        /// <summary>
        /// Reloads from the snapshot or file when the list is empty, then returns the first visible
        /// entry whose storeId equals instanceId; hidden entries are skipped, and errors are logged
        /// and give null.
        /// </summary>
        public AppsData AppsDataById(string instanceId)
        {
            try {
                FSLogger.DebugC("AppsDataById Start instanceId:%s1", instanceId);
                if (recentDataDB == null || recentDataDB.Count == 0) {
                    FSLogger.DebugC("AppsDataById Data Update");
                    LoadCache(out recentDataDB);
                }

                foreach (AppsData item in recentDataDB) {
                    if (item.visible == false) {
                        continue;
                    }

                    if (item.storeId == instanceId) {
                        FSLogger.DebugC("Find it :%s1", item?.ToString());
                        return item;
                    }
                }

                return null;
            } catch (Exception e) {
                FSLogger.Exception(e);
                return null;
            }
        }
    }
}
