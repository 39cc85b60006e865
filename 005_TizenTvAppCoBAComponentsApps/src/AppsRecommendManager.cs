/*
 * Singleton that owns the recommended-app list, its cache, the HTTP request manager and two
 * notification paths: per-AppsType handlers for list changes and per-storeId weak listener lists
 * for single-app updates. Config string changes for the install, uninstall and recent-app keys
 * arrive through OnChange. They route to handlers that add PNP-installed apps, remove uninstalled
 * ones or hide recently used ones. OnUpdate sets init so the next UpdateCurrentItemList reloads
 * and merges again. GetAppsRecommendID builds up to MAX_COUNT component ids from visible entries,
 * filtered by install source while storeMode is set. The recommendDataList object guards the list
 * and autoLock guards the listener map.
 */
using System;
using System.Collections.Generic;
using Tizen.TV.DownloadableApplications;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core;

namespace Tizen.Tv.App.CoBA.Components.Apps
{
    public sealed partial class AppsRecommendManager : Singleton<AppsRecommendManager>, IHttpRequestListener, IConfigStrListener
    {
        private List<AppsData> recommendDataList = new List<AppsData>();
        private AppsCache appsCache = new AppsCache();

        /// <summary>
        /// While true, the next UpdateCurrentItemList reloads the cache and merges HTTP data;
        /// OnUpdate sets it back to true.
        /// </summary>
        private bool init = true;
        /// <summary>
        /// Listeners per storeId. Each AppUpdateInfo is built with autoLock, the same object that
        /// guards this map.
        /// </summary>
        private Dictionary<string, AppUpdateInfo> appUpdateInfo = new Dictionary<string, AppUpdateInfo>();
        public delegate void ChangRecommendDataHandler();

        /// <summary>
        /// The constructor adds one entry per AppsType value, so the indexer in Register,
        /// UnRegister and NotifiyUpdate never meets a missing key.
        /// </summary>
        private Dictionary<AppsType, ChangRecommendDataHandler> notifier = new Dictionary<AppsType, ChangRecommendDataHandler>();

        AppsHttpRequestManager httpRequest = null;
        private readonly object autoLock = new object();
        private readonly int MAX_COUNT = 10;
        /// <summary>
        /// Written only inside the FSEventManager callback in CheckStoreMode and read by
        /// GetAppsRecommendID. UpdateCurrentItemList queries the mode itself instead.
        /// </summary>
        private bool storeMode = false;

        private AppsRecommendManager()
        {
            FSLogger.DebugC();
            RegisterConfigChange();
            httpRequest = new AppsHttpRequestManager(this);

            foreach (var items in Enum.GetValues(typeof(AppsType)))
            {
                notifier.Add((AppsType)(items), null);
            }

        }

        ~AppsRecommendManager()
        {
            FSLogger.DebugC();
            UnRegisterConfigChange();
        }

        public void RegisterConfigChange()
        {
            FSConfigAdapter.GetInstance().RegisterConfigStrChanged(FSConfigAdapter.StrKey.PREDICATE_INSTALL_APP_LIST, this);
            FSConfigAdapter.GetInstance().RegisterConfigStrChanged(FSConfigAdapter.StrKey.PREDICATE_UNINSTALL_APP_LIST, this);
            FSConfigAdapter.GetInstance().RegisterConfigStrChanged(FSConfigAdapter.StrKey.PREDICATE_APP_LIST_RECENT, this);
        }

        public void UnRegisterConfigChange()
        {
            FSConfigAdapter.GetInstance().UnregisterConfigStrChanged(FSConfigAdapter.StrKey.PREDICATE_INSTALL_APP_LIST, this);
            FSConfigAdapter.GetInstance().UnregisterConfigStrChanged(FSConfigAdapter.StrKey.PREDICATE_UNINSTALL_APP_LIST, this);
            FSConfigAdapter.GetInstance().UnregisterConfigStrChanged(FSConfigAdapter.StrKey.PREDICATE_APP_LIST_RECENT, this);
        }

        public void OnChange(FSConfigAdapter.StrKey key, string changedValue)
        {
            // Only the three keys registered in RegisterConfigChange are handled; any other key
            // throws.
            switch (key)
            {
                case FSConfigAdapter.StrKey.PREDICATE_INSTALL_APP_LIST:
                    OnAppInstallChange(key, changedValue);
                    break;
                case FSConfigAdapter.StrKey.PREDICATE_UNINSTALL_APP_LIST:
                    OnAppUnInstallChange(key, changedValue);
                    break;
                case FSConfigAdapter.StrKey.PREDICATE_APP_LIST_RECENT:
                    OnAppRecentChanged(key, changedValue);
                    break;
                default:
                    throw new Exception(string.Format("Unknown key:{0}", key));
            }
        }

        /// <summary>
        /// The storeId entry is created on the first registration. The listener is held through a
        /// WeakReference, so registering does not keep it alive, and registering the same listener
        /// twice stores it twice.
        /// </summary>
        public void RegisterAppUpdateListner(string storeId, IAppUpdate listener)
        {
            lock (autoLock)
            {
                FSLogger.DebugC();
                if (!appUpdateInfo.ContainsKey(storeId))
                {
                    FSLogger.DebugC("Add storeId:%s1 / listener:%s2", storeId, listener != null ? listener.ToString() : null);
                    appUpdateInfo.Add(storeId, new AppUpdateInfo(autoLock));
                }
                appUpdateInfo[storeId].listListener.Add(new WeakReference<IAppUpdate>(listener));
            }
        }

        public void UnRegisterAppUpdateListener(string storeId, IAppUpdate listener)
        {
            lock (autoLock)
            {
                FSLogger.DebugC();
                if (!appUpdateInfo.ContainsKey(storeId))
                {
                    return;
                }

                FSLogger.DebugC("InstanceID:%s1 / listener:%s2", storeId, listener?.ToString());
                // Removes references to this listener, then any whose Get() returns null. The map
                // entry is dropped once no reference remains, so later lookups for that storeId
                // find nothing.
                appUpdateInfo[storeId].listListener.RemoveAll(item => item.Get() == listener);
                appUpdateInfo[storeId].listListener.RemoveAll(delegate (WeakReference<IAppUpdate> item) { return (item.Get() == null); });
                if (appUpdateInfo[storeId].listListener.Count == 0)
                {
                    appUpdateInfo.Remove(storeId);
                }
            }
        }

        private void OnAppInstallChange(FSConfigAdapter.StrKey key, string storeId)
        {
            string wizardMode;

            FSConfigAdapter.GetInstance().GetConfigStr(FSConfigAdapter.StrKey.WizardMode, out wizardMode);
            FSLogger.DebugC("wizardMode:%s1", wizardMode);

            // Install changes that arrive during these setup wizard modes are ignored.
            if (wizardMode.Equals("SMARTHUB_SETUP") || wizardMode.Equals("PNP_SETUP")) {
                return;
            }

            FSLogger.DebugC("changedValue:%s1", storeId);
            bool result;
            AppsData data;
            bool ignore;

            result = AppsCommon.GetInstance().GetDownloadAppInfoByStoreId(storeId, out data, out ignore);
            if (result == false)
            {
                return;
            }

            // Only apps whose install source is PNP join the list. AddItem already notifies when
            // it adds, and the notification after this runs for any app found by the lookup.
            if (data.installedSourceType == (int)DownloadableApplication.Source.PNP)
            {
                FSLogger.DebugC("Add to Recommend");
                data.appsLayerType = AppsLayerType.Recommend;
                AddItem(data);
            }

            NotifiyUpdate(AppsType.RecommendDataUpdate);
        }

        public void OnAppUnInstallChange(FSConfigAdapter.StrKey key, string storeId)
        {
            FSLogger.DebugC("changedValue:%s1", storeId);

            if (string.IsNullOrEmpty(storeId))
            {
                return;
            }

            // Whether the item is removed depends on CheckUninstallState, not on the storeId
            // value.
            bool existAppId = AppsCommon.GetInstance().CheckUninstallState();
            if (existAppId)
            {
                RemoveItem(storeId);
            }
        }

        private void OnAppRecentChanged(FSConfigAdapter.StrKey key, string changedValue)
        {
            FSLogger.DebugC();
            // The changed value is mapped to a storeId. A matching item is hidden and saved but
            // stays in the list, and the notification is raised whether or not one matched.
            string storeId = AppsCommon.GetInstance().GetStoreIdByAppsReentChanged(changedValue);
            lock (recommendDataList)
            {
                FSLogger.DebugC();
                AppsData item = recommendDataList.Find(x => x.storeId == storeId);
                if (item != null)
                {
                    item.visible = false;
                    SaveCache(recommendDataList);
                }
            }
            NotifiyUpdate(AppsType.RecommendDataUpdate);
        }

        public void OnUpdateAppInfo(string storeId)
        {
            FSLogger.DebugC("storeId:%s1", storeId);
            AppUpdateInfo info = null;
            // autoLock is held only while reading the map; InvokeListener runs after the lock is
            // released.
            GetAppUpdateInfoByStoreId(storeId, ref info);
            if (info != null)
            {
                FSLogger.DebugC("invoke");
                info.InvokeListener();
            }
        }

        public void OnUpdate()
        {
            FSLogger.DebugC();
            init = true;
            NotifiyUpdate(AppsType.RecommendDataUpdate);
        }

        private void GetAppUpdateInfoByStoreId(string storeId, ref AppUpdateInfo data)
        {
            lock (autoLock)
            {
                FSLogger.DebugC("storeId:%s1", storeId);
                if (appUpdateInfo.ContainsKey(storeId))
                {
                    FSLogger.DebugC("get~");
                    data = appUpdateInfo[storeId];
                }
            }
        }

        public void RegisterEventHandler(AppsType type, ChangRecommendDataHandler handler)
        {
            // Adding to a null delegate yields the handler itself, and repeated adds combine
            // handlers.
            notifier[type] += handler;
        }

        public void UnRegisterEventHandler(AppsType type, ChangRecommendDataHandler handler)
        {
            notifier[type] -= handler;
        }

        public void NotifiyUpdate(AppsType type)
        {
            // The null-conditional skips types with no handlers; handlers run on the caller's
            // thread.
            notifier[type]?.Invoke();
        }

        /// <summary>
        /// Walks entries in list order, keeping visible Recommend-layer entries, skipping duplicate
        /// ids, and in store mode keeping only PNP-installed ones. For example, 15 qualifying
        /// entries yield the first 10 ids. An empty list returns an empty array, while no
        /// qualifying entry or an exception returns null.
        /// </summary>
        public string[] GetAppsRecommendID()
        {
            try
            {
                lock (recommendDataList)
                {
                    FSLogger.DebugC("[Apps] recommendDataList.count:%d1", recommendDataList.Count);

                    if (recommendDataList.Count == 0)
                    {
                        return new string[] { };
                    }

                    List<string> idList = new List<string>();
                    foreach (var data in recommendDataList)
                    {
                        if (data.visible && data.appsLayerType == AppsLayerType.Recommend)
                        {
                            if (idList.Contains(Component.ComponentID(CompAppsRecommend.CLASS_ID, data.storeId)))
                            {
                                FSLogger.DebugC("already add item : %s1", data.title);
                                continue;
                            }

                            if (storeMode)
                            {
                                if (data.installedSourceType == (int)DownloadableApplication.Source.PNP)
                                {
                                    FSLogger.DebugC("add storeId :%s1", data.storeId);
                                    idList.Add(Component.ComponentID(CompAppsRecommend.CLASS_ID, data.storeId));
                                }
                            }
                            else
                            {
                                FSLogger.DebugC("add storeId :%s1", data.storeId);
                                idList.Add(Component.ComponentID(CompAppsRecommend.CLASS_ID, data.storeId));
                            }
                        }
                    }

                    // idList is created above and never null here, so only the count decides.
                    if (idList == null || idList.Count < 1)
                    {
                        return null;
                    }

                    List<string> newIdList = new List<string>();
                    foreach (var id in idList)
                    {
                        FSLogger.DebugC("[Apps] GetAppsRecommendID:%s1", id);
                        newIdList.Add(id);

                        //one page only 10 items
                        if (newIdList.Count == MAX_COUNT)
                        {
                            break;
                        }
                    }

                    return newIdList.ToArray();
                }
            }
            catch (Exception e)
            {
                FSLogger.Exception(e);
                return null;
            }
        }

        /// <summary>
        /// Returns the AppsData object held in the list itself, so callers that change it change
        /// the cached entry.
        /// </summary>
        public AppsData AppsDataById(string instanceId)
        {
            try
            {
                lock (recommendDataList)
                {
                    FSLogger.DebugC("AppsDataById Start instanceId:%s1", instanceId);
                    if (recommendDataList.Count > 0)
                    {
                        AppsData item = recommendDataList.Find(x => x.storeId == instanceId);
                        if (item != null)
                        {
                            return item;
                        }
                    }
                    return null;
                }
            }
            catch (Exception e)
            {
                FSLogger.Exception(e);
                return null;
            }
        }

        public void HasUpdateAppsConfiguration()
        {
            FSLogger.DebugC("HasUpdateAppsConfiguration");
            httpRequest.UpdateAppsConfiguration();
        }

        /// <summary>
        /// When the HTTP list is empty, a configuration refresh is requested and false is returned
        /// even if storedId is cached. Otherwise the result is whether storedId is in
        /// recommendDataList.
        /// </summary>
        public bool UpdateRecommendDataByStoredId(string storedId)
        {
            FSLogger.DebugC("storedId:%s1", storedId);

            var datas = httpRequest.GetAppsAcceleratorList();
            if (datas.Count == 0)
            {
                FSLogger.DebugC("re update");
                HasUpdateAppsConfiguration();
            }
            else
            {
                var isExist = RecommendDataByStoredId(storedId);
                FSLogger.DebugC("isExist:%s1", (isExist ? "TRUE" : "FALSE"));
                if (isExist)
                {
                    return true;
                }
            }
            return false;
        }

        public bool RecommendDataByStoredId(string storedId)
        {
            lock (recommendDataList)
            {
                var item = recommendDataList.Find(x => x.storeId == storedId);
                if (item != null)
                {
                    return true;
                }
                return false;
            }
        }

        public void OnUpdatePreview(string url)
        {
            var datas = httpRequest.GetAppsAcceleratorList();
            // The preview url is matched against acceleratorIcon, and only the first matching
            // app's listeners are invoked.
            var item = datas.Find(x => x.acceleratorIcon == url);
            if (item != null)
            {
                FSLogger.DebugC("UpdatePreview : %s1", item.storeId);
                OnUpdateAppInfo(item.storeId);
            }
        }

        public void CheckStoreMode()
        {
            // The mode is read on a parallel task. Only a change posts an FSEventManager event,
            // whose callback writes storeMode and raises RecommendDataUpdate, so both happen
            // together there.
            FSParallelThread.Task(o =>
            {
                bool mode = AppsCommon.GetInstance().IsStoreMode();
                if (mode != storeMode)
                {
                    FSEventManager.Send(obj =>
                    {
                        storeMode = mode;
                        NotifiyUpdate(AppsType.RecommendDataUpdate);
                    }, new FSEventManager.Object(null));
                }

                return null;
            }, null, false, 5000);
        }
    }
}
