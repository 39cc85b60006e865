/*
 * Decides whether the home screen may return to a given app and records the chosen app ID in the
 * vconf key "memory/eden/recent_app_id". GetRecentAppInfo checks, in order, a device-wide policy
 * that is read once and cached, a fixed mapping from denied apps to substitute apps, a keep list
 * that reuses the already stored ID, and per-app fields from the downloadable app database JSON.
 * Every return path of GetRecentAppInfo writes the stored ID through SetRecentAppID, which blanks
 * blocked IDs. The remaining methods are standalone checks on the hotel home app, auto-run of the
 * last app and Smart Hub auto start.
 */
using System;
using System.Collections.Generic;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.System;
using Tizen.TV.Service.ViewPlugin.Page;
using Tizen.TV.UIFW.UIConfig;
using Vconf = Tizen.TV.System.Vconf;
using Tizen.TV.DownloadableApplications;
using Tizen.TV.System.Config;
using Tizen.TV.Service.ViewPlugin.Common;
using Tizen.TV.Service.CoBA.BusinessData;
using Newtonsoft.Json.Linq;
namespace Tizen.Tv.App.CoBA.Edenview.NUI
{
    /// <summary>
    /// A lazily created single instance reached through GetInstance, so the cached policy and the
    /// app lists live once per process.
    /// </summary>
    public class RecentAppManager
    {
        private static RecentAppManager instance;

        internal static RecentAppManager GetInstance()
        {
            if (instance == null)
            {
                instance = new RecentAppManager();
            }
            return instance;
        }
        /// <summary>
        /// Example: with policy Allow, is_hidden "0", home_recent_policy "allow", is_lock "1" and
        /// isReturnOrExitKey true, the result is canNotBackToNextApp instead of canBackToApp, and
        /// appId is still stored.
        /// </summary>
        public RecentAppSupportType GetRecentAppInfo(string appId, bool isReturnOrExitKey = false)
        {           
            Policy policy = GetPolicy();
            // Na turns the feature off completely, so no app lookup happens and the stored ID is
            // cleared.
            if (policy == Policy.Na)
            {
                SetRecentAppID("");
                return RecentAppSupportType.cannotBackToApp;
            }

            // An ".emanual" app maps to itself and the other listed app maps to a different one;
            // if the mapped app is installed, it becomes the stored ID and the result is
            // canNotBackToNextApp.
            string nextApp = GetDeniedApp(appId);
            if (!string.IsNullOrEmpty(nextApp))
            {
                bool isInstalled = CommonApp.IsInstalled(nextApp);
                SetRecentAppID(isInstalled == true ? nextApp : "");
                return isInstalled == true ? RecentAppSupportType.canNotBackToNextApp :RecentAppSupportType.cannotBackToApp;
            }
                
            // keep the recent app in some cases.
            if (IsKeepRecentApp(appId))
            {
                // For apps on the keep list, the stored ID replaces appId, so both the database
                // lookup and the ID written later refer to the earlier app; if nothing is stored,
                // appId is used as is.
                string vconfIdentifier = Vconf.GetString("memory/eden/recent_app_id");
                if (!string.IsNullOrEmpty(vconfIdentifier))
                {
                    appId = vconfIdentifier; 
                }
            }

            try
            {
                AppDB appDb = new AppDB();
                string jsonString = appDb.GetDownloadableAppJson(appId);

                if (!string.IsNullOrEmpty(jsonString))
                {
                    JObject json = JObject.Parse(jsonString);
                    FSLogger.Debug(json ==  null ? null : json.ToString());
                    if (json != null && json["app_info"] != null)
                    {
                        // The "app_info" value is parsed again as an array, and only its first
                        // element is read.
                        JArray jsonArray = JArray.Parse(json["app_info"].ToString());

                        string isHidden = jsonArray[0]["is_hidden"]?.ToString();
                        string isLock = jsonArray[0]["is_lock"]?.ToString();
                        // The ID is stored before the hidden and policy checks, so the hidden and
                        // "deny" results keep it; only the unknown-policy branch clears it again.
                        SetRecentAppID(appId);
                        if (isHidden == "0")
                        {
                            // A missing field becomes "na", which matches neither "allow" nor
                            // "deny" and falls to the rejecting branch.
                            string home_recent_policy = jsonArray[0]["home_recent_policy"]?.ToString() ?? "na";                  
                            if (home_recent_policy == "allow")
                            {
                                if (policy == Policy.Allow && !(isLock=="1" && isReturnOrExitKey))
                                    return RecentAppSupportType.canBackToApp;
                                else
                                    return RecentAppSupportType.canNotBackToNextApp;
                            }
                            else if (home_recent_policy == "deny")
                            {
                                return RecentAppSupportType.canNotBackToNextApp;
                            }
                            else
                            {
                                FSLogger.Error(appId + " is not allowed. home_recent_policy: " + (jsonArray[0]["home_recent_policy"]?.ToString() ?? "null"));
                                SetRecentAppID("");
                                return RecentAppSupportType.cannotBackToApp;
                            }
                        }
                        else
                        {
                            FSLogger.Error(appId + " is hidden. is_hidden: " + (isHidden ?? "null"));
                            return RecentAppSupportType.cannotBackToApp;
                        }
                    }
                    else
                    {
                        FSLogger.Error("There is no app info");
                    }
                }
                else
                {
                    FSLogger.Error("GetDownloadableAppJson is error");
                }
            }
            catch (DownLoadableAppException ex)
            {
                FSLogger.Error(ex.Message);
            }

            // Reached when the database returns no JSON, when "app_info" is absent, or when
            // DownLoadableAppException is thrown.
            SetRecentAppID("");
            return RecentAppSupportType.cannotBackToApp;
        }
                
        /// <summary>
        /// The custom int is cast straight to Policy (0 Allow, 1 Deny, 2 Na) and cached, so system
        /// info is read once. If the read throws, Allow is returned without caching, and the next
        /// call tries again.
        /// </summary>
        public Policy GetPolicy()
        {
            if (recentAppPolicy.HasValue == false)
            {
                try
                {
                    int customInt = system_info.GetCustomInt("com.quavilor/featureconf/eden.recent_app_default_policy");
                    recentAppPolicy = (Policy)customInt;
                    FSLogger.Info("Policy: " + customInt);
                }
                catch(Exception E)
                {
                    FSLogger.Error("Exception: " + E.Message);
                    return Policy.Allow;
                }
            }
            return recentAppPolicy.Value;
        }

        /// <summary>
        /// Returns true only when the hotel TV flag is set and the configured home app differs from
        /// the default home app ID.
        /// </summary>
        public bool IsHotelHome()
        {
            string homeAppId = "";
            if (GUIDef.HOTEL_TV_FLAG )
            {
                homeAppId = Vconf.GetString("db/appfw/home_appid");
                if (!homeAppId.Equals("com.quavilor.tv.csfs"))
                {
                    FSLogger.Info("Default Home : " + homeAppId);
                    return true;            
                }
            }
            return false;
        }

        /// <summary>
        /// Blocked IDs are written as an empty string, so they are never kept as the recent app.
        /// </summary>
        public void SetRecentAppID(string id)
        {
            if (IsBlockedApp(id))
            {
                Vconf.SetString("memory/eden/recent_app_id", "");
            }
            else
                Vconf.SetString("memory/eden/recent_app_id", id);
        }

        public bool IsBlockedApp(string appId)
        {
            return blockedAppList.Contains(appId);
        }

        /// <summary>
        /// Both the product feature flag and the config value 1 are required; either one alone
        /// gives false.
        /// </summary>
        public bool IsAutoRunLastAppOn()
        {
            bool customBoolean = system_info.GetCustomBoolean("com.quavilor/featureconf/product.app_booting_support");
            int value;
            FSConfigAdapter.GetInstance().GetConfigInt(FSConfigAdapter.IntKey.SET_AUTORUN_LASTAPP, out value);
            bool isValid = customBoolean
                && value == 1;
            FSLogger.Info("AutoRunLastApp On: " + (isValid ? "T" : "F"));
            return isValid;
        }

        public bool IsSmartHubAutoStart()
        {
            int value;
            FSConfigAdapter.GetInstance().GetConfigInt(FSConfigAdapter.IntKey.SMART_HUB_AUTO_START, out value);
            FSLogger.Debug("SmartHubAutoStart On: " + value);
            return value == 1;
        }

        /// <summary>
        /// An empty string means the app is not denied; otherwise the result is the app to record
        /// in its place.
        /// </summary>
        private string GetDeniedApp(string appId )
        {
            if (appId.EndsWith(".emanual"))
            {
                return appId;
            }
          
            if (appId == "com.quavilor.tv.mybixby")
            {
                return "com.quavilor.tv.bixby-promotion";
            }
            return "";
        }

        private bool IsKeepRecentApp(string appId)
        {
            return keepRecentAppList.Contains(appId);
        }
        public enum Policy : int { Allow, Deny, Na }
        private List<string> blockedAppList = new List<string>() {  "com.quavilor.tv.TGApp" };
        private List<string> keepRecentAppList = new List<string>() { "com.quavilor.tv.store", "com.quavilor.tv.ContentsBrowserDetail" };
        /// <summary>
        /// Null until the first successful read in GetPolicy.
        /// </summary>
        private Policy? recentAppPolicy = null;
    }
}
