/*
 * Collects and filters app information for the Apps home-screen components, as a singleton that
 * also receives IChangeApp callbacks. It resolves a store ID from a JSON change value and decides
 * whether uninstall or store mode applies, using config values and the Disclaimer singleton. It
 * also builds an AppsData entry for a downloadable app. That entry is built only after the app
 * passes the hidden, preview contentId and launcher-duplicate checks. Static helpers list launcher
 * web app and browser IDs, find an entry by storeId, and keep only visible entries in reversed
 * order. The class keeps no state of its own, so each call reads config and managers fresh.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Tizen;
using Tizen.TV.DownloadableApplications;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core;
using Tizen.TV.Service.CoBA.Core.Util;
using Newtonsoft.Json.Linq;

namespace Tizen.Tv.App.CoBA.Components.Apps
{
    /// <summary>
    /// Apps Common
    /// </summary>
    public class AppsCommon : Singleton<AppsCommon>, IChangeApp
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public AppsCommon()
        {
        }

        /// <summary>
        /// Destructor
        /// </summary>
        ~AppsCommon()
        {
        }

        /// <summary>
        /// Returns the StoreId of the app named by "app_id" in the JSON change value, for example
        /// {"app_id":"x"} gives the StoreId found for x. It returns "" during either setup wizard
        /// mode, on empty input, when app_id is missing, when no app info or StoreId is found, or
        /// when parsing fails.
        /// </summary>
        internal string GetStoreIdByAppsReentChanged(string changedValue)
        {
            FSConfigAdapter.GetInstance().GetConfigStr(FSConfigAdapter.StrKey.WizardMode, out string wizardMode);

            FSLogger.DebugC($"wizardMode:{wizardMode} / chagneValue:{changedValue}");

            // The wizard-mode check runs before the input is looked at, so during setup nothing is
            // resolved even for valid JSON.
            if (wizardMode.Equals("SMARTHUB_SETUP") || wizardMode.Equals("PNP_SETUP"))
            {
                return "";
            }

            if (string.IsNullOrEmpty(changedValue))
            {
                return "";
            }

            try
            {
                JObject obj = JObject.Parse(changedValue);

                // The null-conditional yields null for a missing key, which skips the block and
                // ends at the final return "".
                var applicationId = obj["app_id"]?.ToString();

                if (!string.IsNullOrEmpty(applicationId))
                {
                    FSLogger.DebugC($"obj[applicationId]:{applicationId}");

                    // The lookup accepts either a store ID or an app ID, so the app_id value may
                    // be in either form.
                    DownloadableApp appsInfo = FSWebApp.GetAppInfoByStoreIdOrAppId(applicationId);

                    if (string.IsNullOrEmpty(appsInfo?.StoreId))
                    {
                        FSLogger.DebugC($"wasAppInfo.storedId : null or empty");
                        return "";
                    }

                    FSLogger.DebugC($"wasAppInfo.storedId : {appsInfo.StoreId}");
                    return appsInfo.StoreId;
                }
            }
            catch (Newtonsoft.Json.JsonReaderException je)
            {
                FSLogger.DebugC($"Exception :{je.Message}");
            }
            catch (Exception e)
            {
                FSLogger.Exception(e);
            }
            return "";
        }

        /// <summary>
        /// Apps Uninstall 조건 상태 CHECK
        /// </summary>
        /// <returns>true : Uninstall </returns>
        internal bool CheckUninstallState()
        {
            // Disclaimer UI가 표시되지않은 상태: (Setup UI 를 Course)
            //                                  => Ticker UI, Uninstall Dialog를 표시하지않고 Return;
            if (!Singleton<Disclaimer>.GetInstance().IsDisclaimerAgreeDefault())
            {
                FSLogger.DebugC("This is setup page, return!");
                return false;
            }

            // Smart Hub에서 Apps Sync중 일때
            bool check = AppSyncManager.CheckAppsSyncState();          // TRUE: Apps.syncState = TRUE , Apps Sync 완료
            // These two config values only matter when sync is not complete. In that case the
            // method returns false if AppSyncState is 0 or IS_EMUL is false, so check false, state
            // 1 and IS_EMUL true gives true.
            FSConfigAdapter.GetInstance().GetConfigInt(FSConfigAdapter.IntKey.AppSyncState, out int appsSyncState);
            FSConfigAdapter.GetInstance().GetConfigBool(FSConfigAdapter.BoolKey.IS_EMUL, out bool isEmul);

            FSLogger.DebugC($"appsSyncState:{(check == true ? "TRUE" : "FALSE")} / isEmul:{appsSyncState} / isForCP:{(isEmul == true ? "TRUE" : "FALSE")}");

            // When AppSyncManager reports sync complete, both config values are ignored and the
            // result is true.
            if (check == false)
            {
                // Apps Sync 진행 중 (Factory Apps Manager.class)
                // This condition is for APPS sync
                if (appsSyncState == 0)
                {
                    FSLogger.DebugC("AppsSync ~ing, uninstall return!");
                    return false;
                }
                else if (isEmul == false)
                {
                    FSLogger.DebugC("Emulator, uninstall return");
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Apps HomeScreen Add 리스트에 추가된 app의 id
        /// ex)org.tizen.atsc-tuner
        /// </summary>
        /// <param name="id">The id of the added app</param>
        public void OnAddApp(string id)
        {
            // These IChangeApp callbacks only log the id and change no state.
            FSLogger.DebugC($"OnAddApp :{id}");
        }

        /// <summary>
        /// Apps HomeScreen Move 리스트에 변경된 app의 id
        /// ex)org.tizen.atsc-tuner
        /// </summary>
        /// <param name="id">The id of the moved app</param>
        public void OnMoveApp(string id)
        {
            FSLogger.DebugC($"OnMoveApp :{id}");
        }

        /// <summary>
        /// Apps HomeScreen Remove 리스트에 삭제된 app의 id
        /// ex)org.tizen.atsc-tuner
        /// </summary>
        /// <param name="id">The id to be deleted</param>
        public void OnRemoveApp(string id)
        {
            FSLogger.DebugC($"OnRemoveApp :{id}");
        }

        /// <summary>
        /// Get the uninstallable App List by StoreId
        /// </summary>
        public static void LauncherAppListByStoreId(out List<string> appsDataList)
        {
            // The out list is always non-null, and it stays empty when the launcher returns no
            // components. A fresh AppListManager is built on every call.
            appsDataList = new List<string>();
            AppListManager localAppList = new AppListManager(null);

            List<string> components = localAppList.Components();
            if (components == null)
            {
                FSLogger.DebugC("LauncherAppList is null");
                return;
            }

            foreach (var appsData in components)
            {
                string classId;
                string instanceId;
                Component.SeperateComponentID(appsData, out classId, out instanceId);
                FSLogger.DebugC($"appsData:{appsData} / classId:{classId} / instanceId:{instanceId}");

                // Only web app and browser components are collected, preferring the instance ID
                // and falling back to the class ID when it is empty. Repeated IDs are all kept in
                // launcher order.
                if (classId == "d/webapp" || classId == "org.tizen.browser")
                {
                    //If the storeId is multiple present in LauncherApp
                    //The first one shall be applied to AppUninstallMenuComponent
                    if (string.IsNullOrEmpty(instanceId))
                    {
                        appsDataList.Add(classId);
                    }
                    else
                    {
                        appsDataList.Add(instanceId);
                    }
                }
            }
        }

        /// <summary>
        /// Check the AppInfo.StoreID  in Appsdatalist.
        /// </summary>
        public static AppsData CheckDuplication(List<AppsData> appsDataList, string storeId)
        {
            // A linear scan that returns the first entry whose storeId equals the given one, or
            // null for no match or an empty list. Because string == is used, a null storeId
            // matches an entry with a null storeId.
            foreach (AppsData appsData in appsDataList)
            {
                if (storeId == appsData.storeId)
                {
                    return appsData;
                }
            }
            return null;
        }

        /// <summary>
        /// Change origin data order and remove unvisible app
        /// </summary>
        public static void ReverseShowCacheData(out List<AppsData> appsData, List<AppsData> original)
        {
            // A new list is built, so the original list is not reordered, though it holds the same
            // object references. Invisible entries are dropped before reversing, so [A visible, B
            // hidden, C visible] becomes [C, A].
            appsData = new List<AppsData>();
            foreach (AppsData data in original)
            {
                if (data.visible)
                {
                    appsData.Add(data);
                }
            }
            appsData.Reverse();
        }

        /// <summary>
        /// check Is StoreMode
        /// </summary>
        /// <returns>return true if it is StoreMode</returns>
        internal bool IsStoreMode()
        {
            FSLogger.DebugC("GetIsStoreMode");

            FSConfigAdapter.GetInstance().GetConfigInt(FSConfigAdapter.IntKey.TvModelType, out int StoreMode);
            bool disclaimerAgree = Singleton<Disclaimer>.GetInstance().IsDisclaimerAgreeDefault();
            FSLogger.DebugC($"disclaimerAgree:{(disclaimerAgree == true ? "TRUE" : "FALSE")} StoreMode :{StoreMode}");

            // Store mode means TvModelType is 1 and the default disclaimer is not agreed; any
            // other model type returns false.
            if (StoreMode == 1
                    && !disclaimerAgree)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Download된 apps의 Info 를 취득
        /// </summary>
        /// <param name="storeId">storeId</param>
        /// <returns>true : Get AppsInfo Data successed </returns>
        internal bool GetDownloadAppInfoByStoreId(string storeId, out AppsData appsData, out bool isRecommendedApp)
        {
            // appsData is null on every false return. isRecommendedApp can still be true when a
            // TOP_10 app is later rejected as hidden, as "QUAVILOR_SERVICE1" or as a launcher
            // duplicate.
            appsData = null;
            isRecommendedApp = false;

            if (string.IsNullOrEmpty(storeId))
            {
                return false;
            }

            try
            {
                // The sync state is only logged here, and the lookup goes ahead either way.
                if (AppSyncManager.CheckAppsSyncState() == false)
                {
                    FSLogger.DebugC("App Sync -ing... !");
                }

                // A null result from the lookup leads to the else branch, which returns false.
                DownloadableApp appsInfo = FSWebApp.GetAppInfoByStoreIdOrAppId(storeId);
                if (appsInfo != null)
                {
                    FSLogger.DebugC($"wasAppInfo.AppId:{appsInfo.AppId} / storedId:{storeId}");
                    FSLogger.DebugC($"IsHidden:{(appsInfo.IsHidden ? "TRUE" : "FALSE")}");
                    FSLogger.DebugC($"IsPremiumGame:{FSLogger.GetEnumName(appsInfo.IsPremiumGame)}");
                    FSLogger.DebugC($"Title:{appsInfo.Title}");
                    FSLogger.DebugC($"Type:{appsInfo.Type}");
                    FSLogger.DebugC($"FirstscreenIconDir:{appsInfo.FirstscreenIconDir}");
                    FSLogger.DebugC($"FirstscreenIconPath:{appsInfo.FirstscreenIconPath}");
                    FSLogger.DebugC($"AppsPreminumGame:{FSLogger.GetEnumName(appsInfo.IsPremiumGame)}");
                    FSLogger.DebugC($"InstalledSourceType:{appsInfo.InstalledSourceType}");
                    FSLogger.DebugC($"AppsFeature:{FSLogger.GetEnumName(appsInfo.Featured)}");
                    FSLogger.DebugC($"IsHidden:{(appsInfo.IsHidden ? "TRUE" : "FALSE")}");
                    FSLogger.DebugC($"IsLocked:{(appsInfo.IsLocked ? "TRUE" : "FALSE")}");

                    // TOP10 apps identification
                    if (appsInfo.Featured == DownloadableApp.AppsFeature.APP_INFO_FEATURED_RECOMMONDED)
                    {
                        isRecommendedApp = true;
                    }

                    // Check Hidden
                    if (appsInfo.IsHidden)
                    {
                        FSLogger.DebugC("hidden app, Return!");
                        return false;
                    }

                    // Check isBanner  :isBanner가 true면 return
                    PreviewManager previewmanager = new PreviewManager();
                    string value = "";

                    // An app whose preview "contentId" equals "QUAVILOR_SERVICE1" is excluded from
                    // the result.
                    previewmanager.Get(storeId, "contentId", ref value);
                    // If Get leaves value unset it stays empty and the contentId check is skipped.
                    if (!string.IsNullOrEmpty(value))
                    {
                        FSLogger.DebugC($"value:{value}");
                        if (string.Equals(value, "QUAVILOR_SERVICE1"))
                        {
                            FSLogger.DebugC("This is QUAVILOR_SERVICE1 App");
                            return false;
                        }
                    }

                    // Log apps installed from external USB
                    if (appsInfo.InstalledSourceType
                            == (int)ApplicationManagerMiddlewareBase.InstallSourceType.INSTALLED_FROM_USB)
                    {
                        FSLogger.DebugC("apps installed source type local from usb");
                    }

                    // Check Duplication
                    string packageName2 = "";
                    // An app is rejected as a duplicate only if it has a packageName2 and its
                    // storeId also appears in the launcher list. An app without packageName2
                    // passes even when it is in the launcher.
                    bool hasPackageName2 = Singleton<WebAppCommon>.GetInstance().GetPackageName2(storeId, ref packageName2);
                    FSLogger.DebugC($"packageName:{packageName2}");
                    if (hasPackageName2 && CheckLauncherDuplicate(storeId))
                    {
                        FSLogger.DebugC("CheckDuplicate:true");
                        return false;
                    }

                    // The entry is created only after every filter has passed. Setting visible
                    // true keeps it through ReverseShowCacheData.
                    appsData = new AppsData();
                    appsData.packageName2 = packageName2;
                    appsData.storeId = storeId;
                    appsData.title = appsInfo.Title;
                    appsData.normalIcon = FSWebApp.GetWasIcon(appsInfo, FSWebApp.WasIconType.WasLauncherNormalSize);
                    appsData.focusedIcon = FSWebApp.GetWasIcon(appsInfo, FSWebApp.WasIconType.WasLauncherFocusedSize);
                    appsData.acceleratorIcon = FSWebApp.GetWasIcon(appsInfo, FSWebApp.WasIconType.WasAcceleratorNormalSize);
                    appsData.installedSourceType = appsInfo.InstalledSourceType;
                    appsData.visible = true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception e)
            {
                // Any exception from the lookups clears appsData and reports failure.
                FSLogger.Exception(e);
                // Not Matched data
                appsData = null;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Rebuilds the launcher list on every call and compares by exact string equality against
        /// the instance or class IDs it contains.
        /// </summary>
        private bool CheckLauncherDuplicate(string storeId)
        {
            List<string> listStoreId = null;
            LauncherAppListByStoreId(out listStoreId);
            foreach (string appsId in listStoreId)
            {
                if (appsId == storeId)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Takes the first component registered under the id and reads its position index, position
        /// ID and count, which are only written to the log. Exceptions are logged with
        /// FSLogger.Error.
        /// </summary>
        internal void SendKPIAddToHome(string id)
        {
            try
            {
                FSLogger.DebugC("");
                Component comp = null;
                List<Component> components = new List<Component>();
                AppListManager.GetInstance().GetComponents(id, ref components);
                // FirstOrDefault gives null when no component matched, which skips the position
                // lookup.
                comp = components.FirstOrDefault();

                if (comp != null)
                {
                    // These defaults are what gets logged if PositionIndex leaves the values
                    // unchanged.
                    int positionIndex = -1;
                    string positionId = "";
                    int count = 0;

                    comp.PositionIndex(ref positionIndex, ref positionId, ref count);

                    FSLogger.DebugC($"comp:{comp.ID}, positionIndex:{positionIndex}, positionId:{positionId}, count:{count}");
                }
            }
            catch (Exception e)
            {
                FSLogger.Error(e);
            }
        }
    }
}
