/*
 * Keeps the recommended-app list in recommendDataList in step with a cache file and with the
 * accelerator list fetched over HTTP. The item operations (show, hide, add, remove) lock the list,
 * change the entry whose storeId matches, write the whole list to the cache file and raise
 * RecommendDataUpdate. While init is set, UpdateCurrentItemList reloads the cached list and drops
 * entries the HTTP list no longer holds. It then merges in fresh HTTP entries, keeping each cached
 * entry's position, visible flag and install source, and sets visibility from the given ids. Once
 * init is cleared, it only re-applies visibility.
 */
using System;
using System.Collections.Generic;
using Tizen.TV.Service.CoBA.Common;
using Newtonsoft.Json;

namespace Tizen.Tv.App.CoBA.Components.Apps
{
    public sealed partial class AppsRecommendManager : Singleton<AppsRecommendManager>, IHttpRequestListener, IConfigStrListener
    {
        /// <summary>
        /// Single cache file shared by LoadCache, SaveCache and ClearAllCache.
        /// </summary>
        public static readonly string RECOMMEND_CURRENT_CACHE_PATH = DB.PATH_DATA + ".appsCurrentRecommendCache";

        /// <summary>
        /// Empties the in-memory list, deletes the cache file and clears the HTTP request data.
        /// With update false no RecommendDataUpdate is raised, so handlers learn of the empty list
        /// only from a later notification.
        /// </summary>
        public void ClearAllCache(bool update = true)
        {
            FSLogger.DebugC("ClearAllCache");
            lock (recommendDataList)
            {
                recommendDataList.Clear();
            }

            FSFile.Remove(RECOMMEND_CURRENT_CACHE_PATH);
            httpRequest.ClearAll();

            if (update)
            {
                GetInstance().NotifiyUpdate(AppsType.RecommendDataUpdate);
            }
        }

        public void LoadCache(out List<AppsData> list)
        {
            list = appsCache.LoadCache(RECOMMEND_CURRENT_CACHE_PATH);
        }

        public void SaveCache(List<AppsData> list)
        {
            // The new List is a shallow copy, so later Add or Remove calls on recommendDataList do
            // not change the list handed to appsCache, though both share the same AppsData
            // objects.
            appsCache.SaveCache(RECOMMEND_CURRENT_CACHE_PATH, new List<AppsData>(list), true);
        }

        internal void ShowItem(string instanceId)
        {
            lock (recommendDataList)
            {
                FSLogger.DebugC();
                // The instanceId argument is compared with storeId, and Find returns the first
                // match only.
                AppsData item = recommendDataList.Find(x => x.storeId == instanceId);
                if (item != null)
                {
                    item.visible = true;
                    SaveCache(recommendDataList);
                    NotifiyUpdate(AppsType.RecommendDataUpdate);
                }
            }
        }


        internal void ShowItemAll()
        {
            lock (recommendDataList)
            {
                FSLogger.DebugC();
                List<string> lists;
                AppsCommon.LauncherAppListByStoreId(out lists);
                foreach (var item in recommendDataList)
                {
                    // Items whose storeId is in the launcher's list are hidden and all others
                    // shown; for example, a launcher list ["a"] with items a and b leaves a hidden
                    // and b visible.
                    if (lists.IndexOf(item.storeId) == -1)
                    {
                        item.visible = true;
                    }
                    else
                    {
                        item.visible = false;
                    }
                }
                SaveCache(recommendDataList);
                NotifiyUpdate(AppsType.RecommendDataUpdate);
            }
        }

        internal void HideItem(string instanceId)
        {
            lock (recommendDataList)
            {
                FSLogger.DebugC();
                AppsData item = recommendDataList.Find(x => x.storeId == instanceId);
                if (item != null)
                {
                    item.visible = false;
                    SaveCache(recommendDataList);
                    NotifiyUpdate(AppsType.RecommendDataUpdate);
                }
            }
        }

        internal void RemoveItem(string instanceId)
        {
            lock (recommendDataList)
            {
                FSLogger.DebugC();
                AppsData item = recommendDataList.Find(x => x.storeId == instanceId);
                if (item != null)
                {
                    recommendDataList.Remove(item);
                    SaveCache(recommendDataList);
                    NotifiyUpdate(AppsType.RecommendDataUpdate);
                }
            }
        }

        internal void AddItem(AppsData item)
        {
            lock (recommendDataList)
            {
                FSLogger.DebugC();
                AppsData findObj = recommendDataList.Find(x => x.storeId == item.storeId);
                // An item whose storeId is already present is ignored entirely, so duplicates
                // never enter the list and nothing is saved or notified.
                if (findObj == null)
                {
                    recommendDataList.Add(item);
                    item.visible = true;
                    SaveCache(recommendDataList);
                    NotifiyUpdate(AppsType.RecommendDataUpdate);
                }
            }
        }

        /// <summary>
        /// Ids in othersDataList end up hidden and all others visible. Nothing here saves the cache
        /// or raises a notification.
        /// </summary>
        internal void UpdateCurrentItemList(List<string> othersDataList)
        {
            FSLogger.DebugC("init:%s1", (init ? "TRUE" : "FALSE"));
            lock (recommendDataList)
            {
                if (init)
                {
                    //restore backup
                    List<AppsData> cachedList;
                    LoadCache(out cachedList);
                    recommendDataList.Clear();
                    recommendDataList.AddRange(cachedList);

                    bool storeMode = AppsCommon.GetInstance().IsStoreMode();

                    var httpRecommendDatas = httpRequest.GetAppsAcceleratorList();
                    // With no HTTP data the list stays as loaded from the cache. init is cleared
                    // only in store mode, so outside store mode the next call retries the whole
                    // merge.
                    if (httpRecommendDatas.Count == 0)
                    {
                        if (storeMode)
                        {
                            init = false;
                        }
                        return;
                    }

                    bool canNextStep = true;

                    // Ids are gathered first and removed afterwards, because removing from
                    // recommendDataList inside the foreach over it would throw.
                    List<string> removeStorIdList = new List<string>();
                    foreach (var data in recommendDataList)
                    {
                        var result = httpRecommendDatas.Find(x => x.storeId == data.storeId);
                        if (result == null)
                        {
                            removeStorIdList.Add(data.storeId);
                        }
                    }

                    foreach (var storeId in removeStorIdList)
                    {
                        recommendDataList.RemoveAll(x => x.storeId == storeId);
                    }

                    // update
                    foreach (var httpData in httpRecommendDatas)
                    {
                        FSLogger.DebugC("focusedIcon:%s1", httpData.focusedIcon);
                        // A missing focused icon asks the HTTP manager to update the icon path and
                        // keeps init set, so the merge runs again on a later call.
                        if (string.IsNullOrEmpty(httpData.focusedIcon))
                        {
                            httpRequest.UpdateWasAppIconPath(httpData.storeId);
                            canNextStep = false;
                        }

                        AppsData findObj = recommendDataList.Find(x => x.storeId == httpData.storeId);
                        httpData.appsLayerType = AppsLayerType.Recommend;

                        // 캐쉬 데이타에 업데이트
                        int index = -1;
                        // The fresh HTTP entry replaces the cached one at the same index, taking
                        // over only visible and installedSourceType. For example, cached [a,b,c]
                        // with b in the HTTP data removes b at index 1 and inserts the new b at
                        // index 1. Ids that were not cached are appended at the end.
                        if (findObj != null)
                        {
                            //update
                            index = recommendDataList.IndexOf(findObj);
                            recommendDataList.Remove(findObj);

                            httpData.visible = findObj.visible;
                            httpData.installedSourceType = findObj.installedSourceType;                            
                        }

                        if (index != -1)
                        {
                            recommendDataList.Insert(index, httpData);
                        }
                        else
                        {
                            recommendDataList.Add(httpData);
                        }

                        FSLogger.DebugC("visible:%s1 / storeId:%s2 / title:%s3 / installedSourceType:%d1",
                            (httpData.visible ? "TRUE" : "FALSE"), httpData.storeId, httpData.title, httpData.installedSourceType);
                    }

                    // Outside store mode an empty othersDataList counts as not ready, so init
                    // stays set and the merge is repeated.
                    if (othersDataList.Count == 0 && storeMode == false)
                    {
                        canNextStep = false;
                    }

                    // show / hide
                    foreach (var data in recommendDataList)
                    {
                        // This overwrites the visible flag copied from the cache at the merge
                        // step: only membership in othersDataList decides it.
                        if (othersDataList.IndexOf(data.storeId) == -1)
                        {
                            data.visible = true;
                        }
                        else
                        {
                            data.visible = false;
                        }
                    }

                    // init is cleared only when every icon was present and the ids were usable, so
                    // one successful pass ends the reload-and-merge cycle until OnUpdate sets init
                    // again.
                    if (canNextStep)
                    {
                        init = false;
                    }
                }
                else
                {
                    // After the first successful merge, only visibility is recomputed; the list
                    // contents are neither reloaded nor merged.
                    foreach (var data in recommendDataList)
                    {
                        if (othersDataList.IndexOf(data.storeId) == -1)
                        {
                            data.visible = true;
                        }
                        else
                        {
                            data.visible = false;
                        }
                    }
                }
            }
        }
    }
}
