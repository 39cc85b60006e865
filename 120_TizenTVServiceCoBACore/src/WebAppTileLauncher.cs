/*
 * Launches the app behind a web tile from its launch data. Launch first lets the Disclaimer
 * singleton take over unless action_play_url carries force_launch set to 1. It then dispatches on
 * action_type to a helper that builds launch arguments and calls AppLauncher. Store-based cases
 * look up an app id through WebAppCommon from stored_id, while the extra-app cases use
 * extra_app_id directly. Each helper returns true once a launch call is made, and false where no
 * app id is found or a lookup throws.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using Tizen.Applications;
using Tizen.TV.Dotnet.ReflectionEliminator;
using Tizen.TV.DownloadableApplications;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core.Util;

namespace Tizen.TV.Service.CoBA.Core
{
    public class WebAppTileLauncher
    {
        WebAppTileLaunchData launchData = null;
        Component component = null;

        /// <summary>
        /// Privileges are checked before anything else; comp is optional and only picks the caller
        /// id in the NETFLIX_LAUNCH case.
        /// </summary>
        public WebAppTileLauncher(WebAppTileLaunchData data, Component comp = null)
        {
            FSPrivilegeUtil.PrivilegeChecker();
            launchData = data;
            component = comp;
        }

        ~WebAppTileLauncher()
        {
            launchData = null;
        }

        /// <summary>
        /// Sends the command to the app named by extra_app_id together with action_play_url, and
        /// always reports true.
        /// </summary>
        public bool LaunchCommand(string command)
        {
            FSLogger.DebugC("Extra App Id: %s1", launchData?.extra_app_id);
            AppLauncher.LaunchCommand(launchData.extra_app_id, launchData.action_play_url, command);
            return true;
        }

        public bool Launch()
        {
            FSLogger.DebugC("Launch Type: %s1", launchData?.action_type);
            // When the disclaimer launches, the tile launch is skipped but true is still returned.
            if (!GetForceLaunch() && Singleton<Disclaimer>.GetInstance().Launch(Disclaimer.LaunchType.SmartHubSetup))
            {
                FSLogger.DebugC("Launch Disclaimer");
                return true;
            }

            switch (launchData?.action_type)
            {
                case "NETFLIX_LAUNCH": {
                        string callerId = "com.quavilor.tv.csfs";
                        // A component three levels up whose ID is "s/terra.layer" switches to the
                        // alternate caller id.
                        if (component?.Parent?.Parent?.Parent.ID == "s/terra.layer")
                        {
                            callerId = "com.quavilor.tv.UniversalBrowse";
                        }
                        return LaunchNetflix(callerId);
                    }

                case "AMAZON_LAUNCH":
                    return LaunchAmazon();

                case "WAS_LAUNCH":
                case "APP_LAUNCH":
                    return LaunchApps();

                case "EXTRA_APP_LAUNCH":
                    return LaunchExtraApps();

                case "EXTRA_APP_CONTENTID":
                    return LaunchContent();

                case "APP_CONTROL":
                    return LaunchAppViaAppControl();

                // Unknown or null action types fall through and return false.
                default:
                    break;
            }

            return false;
        }

        /// <summary>
        /// Treats action_play_url as JSON and returns true only when force_launch renders as "1",
        /// so both {"force_launch":"1"} and {"force_launch":1} qualify. An empty value returns
        /// false, and text that isn't JSON throws, is logged and also returns false.
        /// </summary>
        bool GetForceLaunch()
        {
            try
            {
                FSLogger.DebugC("action_play_url : %s1", launchData?.action_play_url);
                string data = launchData?.action_play_url;
                if (string.IsNullOrEmpty(data))
                {
                    return false;
                }

                JObject json = JObject.Parse(data);
                if (json["force_launch"]?.ToString() == "1")
                {
                    return true;
                }
            }
            catch (Exception e)
            {
                FSLogger.Error(e);
            }

            return false;
        }

        bool LaunchNetflix(string callerId)
        {
            // Dictionary.Add throws on a repeated key, so each argument name may appear only once.
            Dictionary<string, string> args = new Dictionary<string, string>();
            args.Add("--root", "app");
            args.Add("--app-js", "netflix");
            args.Add("callerid", callerId);
            args.Add("action_play_url", launchData.action_play_url);
            args.Add("__K_SPLASH_SCREEN", "LA_UI_DEFAULT");
            args.Add("__LEGACY_LAUNCH__", "true");
            args.Add("__K_EX_FORCE_BOOST", "enable");
            args.Add("__K_RELOCATE_BELOW", DB.PACKAGE_NAME);
            AppLauncher.LaunchApp("org.tizen.netflix-app", "preview", args);
            return true;
        }

        bool LaunchAmazon()
        {
            // A true lock status takes the preview path by stored_id; otherwise the app is
            // launched directly with explicit arguments.
            if (Singleton<WebAppCommon>.GetInstance().LockStatus(launchData.stored_id))
            {
                AppLauncher.LaunchAmazonePreview(launchData.stored_id, launchData.action_play_url);
            }
            else
            {
                Dictionary<string, string> args = new Dictionary<string, string>();
                args.Add("--root", "app");
                args.Add("--app-js", "amazon");
                args.Add("callerid", DB.PACKAGE_NAME);
                args.Add("action_play_url", launchData.action_play_url);
                args.Add("__K_EX_FORCE_BOOST", "enable");
                args.Add("__K_SPLASH_SCREEN", "LA_UI_DEFAULT");
                args.Add("__K_RELOCATE_BELOW", DB.PACKAGE_NAME);

                string appId = "";
                // GetApplicationId is tried first. GetAppId is only a fallback, and any exception
                // from it ends the launch with false.
                Singleton<WebAppCommon>.GetInstance().GetApplicationId(launchData.stored_id, ref appId);
                if (string.IsNullOrEmpty(appId))
                {
                    try
                    {
                        Singleton<WebAppCommon>.GetInstance().GetAppId(launchData.stored_id, ref appId);
                    }
                    catch
                    {
                        return false;
                    }
                }

                AppLauncher.LaunchApp(appId, "preview", args);
            }
            return true;
        }

        bool LaunchApps()
        {
            FSLogger.DebugC("storedId:%s1", launchData?.stored_id);
            // This one stored id goes through the dedicated preview launcher; every other id uses
            // the common one.
            if (launchData.stored_id == "111299001912")
            {
                AppLauncher.LaunchYoutubePreview(launchData.stored_id, launchData.action_play_url);
            }
            else
            {
                AppLauncher.LaunchCommonPreview(launchData.stored_id, launchData.action_play_url);
            }
            return true;
        }

        bool LaunchExtraApps()
        {
            FSLogger.DebugC("Extra App Id: %s1", launchData?.extra_app_id);
            AppLauncher.LaunchCommonPreview(launchData.extra_app_id, launchData.action_play_url);
            return true;
        }

        bool LaunchContent()
        {
            AppLauncher.LaunchContentPreview(launchData.extra_app_id, launchData.action_play_url);
            return true;
        }

        bool LaunchAppViaAppControl()
        {
            try
            {
                var appDB = new AppDB();
                FSLogger.DebugC("storedId [%s1]", launchData?.stored_id);
                // The sync state is read only for logging and does not affect the launch.
                appDB.GetDBSyncStatus(out WASDBSyncState state);
                FSLogger.DebugC("AppDB.WASDBSyncState [%s1]", FSLogger.GetEnumName(state));

                string appId = "";
                if (launchData != null)
                {
                    Singleton<WebAppCommon>.GetInstance().GetAppId(launchData.stored_id, ref appId);
                }

                // Also reached when launchData is null, because appId then stays empty.
                if (string.IsNullOrEmpty(appId))
                {
                    FSLogger.ErrorC("[%s1 is NULL", launchData?.stored_id);
                    return false;
                }

                Dictionary<string, string> appControlData = new Dictionary<string, string>() {
                    { "callerid", DB.PACKAGE_NAME },
                    { "action_play_url", launchData.action_play_url },
                    { "__NO_LOADING_LAUNCH", "enable" }
                };

                // Any exception from the database, the id lookup or the launch is caught below and
                // reported as false.
                AppLauncher.LaunchApp(appId, "preview", appControlData);

                return true;
            }
            catch (Exception e)
            {
                FSLogger.ErrorC("DownloadableApplications got exception: %s1", e.Message);
                return false;
            }
        }
    }
}
