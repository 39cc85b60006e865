/*
 * Builds Tizen AppControl launch requests for installed apps, operations, downloaded apps and
 * deep-link previews, and sends them either through AppControl.SendLaunchRequest or through an
 * AppLaunch request. Most public entry points run a privilege check first, may stop when a Message
 * or Disclaimer prompt is shown, then fill ExtraData with the caller's payload before AddExtraData
 * appends requestor and Entry keys. On the Eden profile each send through LaunchByAppControl and
 * each downloaded-app launch first issues a boost request, which uses the Boost instance and
 * process id cached in static fields. A failed downloaded-app or preview launch falls back to a
 * deep-link AppControl or to the store's detail page for the stored id. The default reply callback
 * records the launched app id and the reply's extra data, as JSON, in Vdb.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Tizen.Applications;
using Tizen.Applications.Exceptions;
using Tizen.TV.Application;
using Tizen.TV.DownloadableApplications;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;

namespace Tizen.TV.Service.CoBA.Core.Util
{
    /// <summary>
    /// This class is used to launch applications.
    /// </summary>
    public sealed class AppLauncher
    {
        /// <summary>
        /// Default reply handler, used whenever a caller gives no callback of its own, so reply
        /// data from those launches ends up in Vdb.
        /// </summary>
        static Tizen.Applications.AppControlReplyCallback replyCallback = new Tizen.Applications.AppControlReplyCallback(DelegateAppControlReplyCallback);
        /// <summary>
        /// Created on the first boost request and reused by every later one.
        /// </summary>
        static Tizen.TV.System.Boost.Boost boost = null;
        /// <summary>
        /// Process id of this service, null until CheckPid's background task or BoostRequestByAppId
        /// fills it in; once set it is reused.
        /// </summary>
        static int? pid = null;
        /// <summary>
        /// Launches the application.
        /// </summary>
        /// <param name="appName">ID of the application to launch.</param>
        /// <param name="payLoad">Extra data to pass during launch.</param>
        /// <param name="preloading">Whether the app should be preloaded.</param>
        /// <privilege>http://tizen.org/privilege/appmanager.launch</privilege>
        public static void LaunchApp(string appName, Dictionary<string, string> payLoad = null, bool preloading = false)
        {
            // Uses the default reply callback, so the launched app id and reply extra data are
            // written to Vdb.
            LaunchAppHandler(appName, payLoad, preloading, replyCallback);
        }

        /// <summary>
        /// Launches the application.
        /// </summary>
        /// <param name="appName">ID of the application to launch.</param>
        /// <param name="payLoad">Extra data to pass during launch.</param>
        /// <param name="preloading">Whether the app should be preloaded.</param>
        /// <param name="appControlReplyCallback">AppControl reply callback.</param>
        /// <privilege>http://tizen.org/privilege/appmanager.launch</privilege>
        public static void LaunchApp(string appName, Dictionary<string, string> payLoad, bool preloading, Tizen.Applications.AppControlReplyCallback appControlReplyCallback)
        {
            // A null callback is replaced by the default one, so a reply is always handled.
            LaunchAppHandler(appName, payLoad, preloading, appControlReplyCallback ?? replyCallback);
        }

        /// <summary>
        /// Launches the application and wait for app result.
        /// </summary>
        /// <param name="appName">ID of the application to launch.</param>
        /// <param name="payLoad">Extra data to pass during launch.</param>
        /// <param name="preloading">Whether the app should be preloaded.</param>
        /// <param name="appControlReplyCallback">AppControl reply callback.</param>
        /// <privilege>http://tizen.org/privilege/appmanager.launch</privilege>
        public static bool LaunchAppWithResult(string appName, Dictionary<string, string> payLoad, bool preloading = false, Tizen.Applications.AppControlReplyCallback appControlReplyCallback = null)
        {
            // False only when LaunchByAppControl reports a rejected or timed-out launch; a launch
            // stopped by a prompt, or one that threw, still yields true.
            return LaunchAppHandler(appName, payLoad, preloading, appControlReplyCallback ?? replyCallback);
        }

        /// <summary>
        /// Launches the application with a entry point Id mentioned
        /// </summary>
        /// <param name="appName">ID of the application to launch.</param>
        /// <param name="entry">Entry id to use to launch the application</param>
        /// <param name="payLoad">Extra data to pass during launch.</param>
        /// <param name="preloading">Whether the app should be preloaded.</param>
        /// <privilege>http://tizen.org/privilege/appmanager.launch</privilege>
        internal static void LaunchApp(string appName, string entry, Dictionary<string, string> payLoad = null, bool preloading = false)
        {
            // The explicit entry makes AddExtraData write it as "Entry" instead of deriving it
            // from the last focused component.
            LaunchAppHandler(appName, payLoad, preloading, replyCallback, entry);
        }

        /// <summary>
        /// Shared path for the LaunchApp overloads: checks privilege, shows blocking prompts,
        /// builds the AppControl from the name and payload, then sends it through
        /// LaunchByAppControl and returns its result.
        /// </summary>
        static bool LaunchAppHandler(string appName, Dictionary<string, string> payLoad, bool preloading, Tizen.Applications.AppControlReplyCallback appControlReplyCallback, string entry = null)
        {
            FSPrivilegeUtil.PrivilegeChecker();

            FSLogger.DebugC("LaunchApp: %s1", appName);
            // Message.Show returning true means the prompt was shown and the launch is abandoned;
            // the method then reports true, the same value as a successful launch.
            if(Message.Show(Message.Type.DisclaimerWarning, appName))
            {
                FSLogger.DebugC("DisclaimerWarning return");
                return true;
            }

            if (Message.Show(Message.Type.NetworkDisable, appName))
            {
                FSLogger.DebugC("NetworkDisable return");
                return true;
            }
            // Only the store app goes through the extra DRM warning check.
            if (appName == "com.quavilor.tv.store")
            {
                if(Message.Show(Message.Type.DrmWarning))
                {
                    FSLogger.DebugC("DrmWarning return");
                    return true;
                }
            }
            AppControl appControl = new AppControl();
            try
            {
                // One string serves both kinds of target: if it is a valid operation name it
                // becomes the Operation and no ApplicationId is set, otherwise it is used as the
                // ApplicationId.
                if (AppOperation.IsValidOperation(appName))
                    appControl.Operation = appName;
                else
                    appControl.ApplicationId = appName;

                // A null payload just means no caller keys; the fixed keys from AddExtraData are
                // still added.
                if (payLoad != null)
                {
                    foreach (var item in payLoad)
                    {
                        FSLogger.DebugC("Extra Data key: %s1 data: %s2", item.Key, item.Value);
                        appControl.ExtraData.Add(item.Key, item.Value);
                    }
                }
                // Runs after the caller's keys are copied, so the requestor and Entry keys are
                // appended last.
                AddExtraData(ref appControl, entry);
                bool launched_by_appcontrol = LaunchByAppControl(appControl, appControlReplyCallback);
                FSLogger.DebugC("%s1 launched!", appName);
                return launched_by_appcontrol;
            }
            catch (Exception e)
            {
                FSLogger.Exception(e);
            }
            // Reached only when building or sending the request threw; the exception is logged,
            // not rethrown.
            return true;
        }

        /// <summary>
        /// Launched the application through Application Operation.
        /// </summary>
        /// <param name="operation">Operation id of the application to launch.</param>
        /// <param name="payLoad">Extra data to pass during launch.</param>
        /// <param name="preloading">Whether the app should be preloaded.</param>
        /// <privilege>http://tizen.org/privilege/appmanager.launch</privilege>
        public static void LaunchAppOperation(string operation, Dictionary<string, string> payLoad = null, bool preloading = false)
        {
            // Same as the four-argument overload with the default reply callback.
            LaunchAppOperation(operation, payLoad, preloading, replyCallback);
        }

        /// <summary>
        /// Launched the application through Application Operation.
        /// </summary>
        /// <param name="operation">Operation id of the application to launch.</param>
        /// <param name="payLoad">Extra data to pass during launch.</param>
        /// <param name="preloading">Whether the app should be preloaded.</param>
        /// <param name="appControlReplyCallback">AppControl reply callback.</param>
        /// <privilege>http://tizen.org/privilege/appmanager.launch</privilege>
        public static void LaunchAppOperation(string operation, Dictionary<string, string> payLoad, bool preloading, Tizen.Applications.AppControlReplyCallback appControlReplyCallback)
        {
            // Unlike LaunchAppHandler, no disclaimer, network or DRM prompt is shown here, and the
            // result of LaunchByAppControl is discarded.
            FSPrivilegeUtil.PrivilegeChecker();

            FSLogger.DebugC("LaunchApp: %s1", operation);
            AppControl appControl = new AppControl();
            try
            {
                // The value is always used as an operation; no ApplicationId is set, so the
                // platform picks the target.
                appControl.Operation = operation;
                if (payLoad != null)
                {
                    foreach (var item in payLoad)
                    {
                        FSLogger.DebugC("Extra Data key: %s1 data: %s2", item.Key, item.Value);
                        appControl.ExtraData.Add(item.Key, item.Value);
                    }
                }
                // With a null entry, the Entry key comes from the last focused component, if any.
                AddExtraData(ref appControl, null);
                LaunchByAppControl(appControl, appControlReplyCallback);
                FSLogger.DebugC("%s1 launched!", operation);
            }
            catch (Exception e)
            {
                FSLogger.Exception(e);
            }
        }

        /// <summary>
        /// Launches the web browser.
        /// </summary>
        /// <param name="url">URL.</param>
        /// <privilege>http://tizen.org/privilege/appmanager.launch</privilege>
        [Obsolete("LaunchWebBrowser is deprecated")]
        public static void LaunchWebBrowser(string url)
        {
            FSPrivilegeUtil.PrivilegeChecker();

            // If the network-disabled prompt is shown, nothing is launched.
            if (Message.Show(Message.Type.NetworkDisable, "org.tizen.browser"))
            {
                return;
            }

            FSLogger.DebugC("url: %s1", url);
            try
            {
                AppControl appControl = new AppControl();
                appControl.ApplicationId = "org.tizen.browser";
                // The URL travels as the AppControl Uri rather than as extra data.
                appControl.Uri = url;
                appControl.ExtraData.Add("BookmarkLaunch", "true");
                appControl.ExtraData.Add("SignalUseType", "No");
                appControl.ExtraData.Add("__K_SPLASH_SCREEN", "LA_UI_DEFAULT");
                appControl.ExtraData.Add("__K_RELOCATE_BELOW", DB.PACKAGE_NAME);
                // No entry is given, so Entry is taken from the focused component when one is
                // found.
                AddExtraData(ref appControl);
                // Sent without a reply callback, so no reply data is stored in Vdb.
                LaunchByAppControl(appControl);
            }
            catch (Exception e)
            {
                FSLogger.Exception(e);
            }
        }

        /// <summary>
        /// Launches the downloaded apps.
        /// </summary>
        /// <param name="storedId">Downloaded ID.</param>
        public static void LaunchDownloadApps(string storedId)
        {
            // Default extra data marks the launch with Entry "launcher"; callers needing other
            // keys use the two-argument overload.
            Dictionary<string, string> extradata = new Dictionary<string, string>();
            extradata.Add("Entry", "launcher");
            LaunchDownloadApps(storedId, extradata);
        }

        /// <summary>
        /// Launches the downloaded apps.
        /// </summary>
        /// <param name="storedId">Downloaded ID.</param>
        /// <param name="extraData">Extra data to pass to app</param>
        /// <privilege>http://tizen.org/privilege/appmanager.launch</privilege>
		/// <privilege>http://tizen.org/privilege/application.kill</privilege>
		/// <privilege>http://developer.quavilor.com/privilege/launchdapp</privilege>
        public static void LaunchDownloadApps(string storedId, Dictionary<string, string> extraData)
        {
            // Starts the background process-id lookup early so the boost request later in this
            // method is more likely to find pid already set.
            CheckPid();
            FSPrivilegeUtil.PrivilegeChecker();

            int useMode;
            // A USE_MODE of 0 goes through the Smart Hub disclaimer and DRM prompt; any other
            // value only checks the CIS block, and each of these can end the launch.
            FSConfigAdapter.GetInstance().GetConfigInt(FSConfigAdapter.IntKey.USE_MODE, out useMode);
            FSLogger.DebugC("useMode :%d1", useMode);

            if (useMode == 0)
            {
                if (Singleton<Disclaimer>.GetInstance().Launch(Disclaimer.LaunchType.SmartHubSetup))
                {
                    return;
                }

                if(Message.Show(Message.Type.DrmWarning))
                {
                    return;
                }
            }
            else
            {
                if (Singleton<Disclaimer>.GetInstance().ShowCISBlock())
                {
                    return;
                }
            }
            try
            {
                // The CheckDeadlock object is disposed when the block ends, whether the lookup and
                // send succeed or throw.
                using(var checkDeadlock = new CheckDeadlock("LaunchDownloadApps"))
                {
                    FSLogger.DebugC("storedId [%s1]", storedId);
                    String appId = "";
                    // Resolves the platform app id for the stored id; any DownLoadableAppException
                    // raised in this block sends the user to the store detail page instead.
                    Singleton<WebAppCommon>.GetInstance().GetAppId(storedId, ref appId);
                    FSLogger.DebugC("storedId: %s1 /appId: %s2", storedId, appId);

                    var appLaunch = new AppLaunch();
                    var appControl = new AppControl();
                    // These fixed keys are added before the caller's extra data.
                    appControl.ExtraData.Add("CallerId", DB.PACKAGE_NAME);
                    appControl.ExtraData.Add("__K_EX_FORCE_BOOST", "enable");
                    if (FSSystemProperty.IsEdenProfile)
                    {
                        appControl.ExtraData.Add("LaunchFromHome", "1");
                    }

                    // extraData must not be null: a null dictionary throws here, and the general
                    // catch below only logs it, so nothing is launched.
                    foreach (var item in extraData)
                    {
                        appControl.ExtraData.Add(item.Key, item.Value);
                    }

                    appControl.ApplicationId = appId;

                    // The id that is boosted can differ from the one launched: an HbbTV stored id
                    // boosts "org.tizen.hbbtv", otherwise a non-empty native id is used, and
                    // failing both the resolved appId is boosted.
                    if (FSSystemProperty.IsEdenProfile)
                    {
                        String _appId = appId;
                        string _nativeId = "";
                        if(Singleton<WebAppCommon>.GetInstance().IsHbbTV(storedId))
                        {
                            _appId = "org.tizen.hbbtv";
                        }
                        else
                        {
                            Singleton<WebAppCommon>.GetInstance().GetNativeId(storedId, ref _nativeId);
                            if(!string.IsNullOrEmpty(_nativeId))
                            {
                                _appId = _nativeId;
                            }
                        }
                        BoostRequestByAppId(_appId);
                    }

                    // Sent through AppLaunch rather than LaunchByAppControl, so AddExtraData and
                    // the reply callback are not applied to this request.
                    appLaunch.SendLaunchRequest(appControl);
                }
            }
            catch (DownLoadableAppException exc)
            {
                FSLogger.Error(exc);
                // Falls back to the store's detail page for this stored id.
                LaunchIntallApp(storedId);
            }
            catch (Exception e)
            {
                FSLogger.Exception(e);
            }
        }

        /// <summary>
        /// Launches the app corresponding with the specific menu(contained in action JSON object)
        /// </summary>
        /// <param name="storedId">Stored Id. e.g: 10AnVaGs8d.epg (Value of epgClient.stored_id)</param>
        /// <param name="actionUrl">"template.auxiliaryData.attributes.action" e.g: {"id":"128", "menu":"live_menu", "extra_info":{"label":"Channel", "category":"HDTV"}}</param>
        /// <param name="command">Command. e.g: P1</param>
        public static void LaunchCommand(string storedId, string actionUrl, string command)
        {
            FSPrivilegeUtil.PrivilegeChecker();

            FSLogger.DebugC("storedId: %s1", storedId);
            FSLogger.DebugC("actionUrl: %s1", actionUrl);

            // Escapes double quotes so the action JSON can sit inside a JSON string value; e.g.
            // {"id":"128"} becomes {\"id\":\"128\"} and the payload {"values":"{\"id\":\"128\"}"}.
            string convertedUrl = actionUrl.Replace("\"", "\\\"");
            string payLoad = "{\"values\":\"" + convertedUrl + "\"}";
            // Goes straight to the deep-link AppControl path with the command attached, without
            // the DRM prompt that LaunchPreview shows.
            LaunchPreviewViaAppControl(storedId, payLoad, command);
        }

        /// <summary>
        /// Launches the app corresponding with the specific menu(contained in action JSON object)
        /// </summary>
        /// <param name="storedId">Stored Id. e.g: 10AnVaGs8d.epg (Value of epgClient.stored_id)</param>
        /// <param name="actionUrl">"template.auxiliaryData.attributes.action" e.g: {"id":"128", "menu":"live_menu", "extra_info":{"label":"Channel", "category":"HDTV"}}</param>
        public static void LaunchCommonPreview(string storedId, string actionUrl)
        {
            FSPrivilegeUtil.PrivilegeChecker();

            FSLogger.DebugC("storedId: %s1", storedId);
            FSLogger.DebugC("actionUrl: %s1", actionUrl);

            string convertedUrl = "";
            // A null or empty action is logged and still launched, with the payload {"values":""}.
            if(string.IsNullOrEmpty(actionUrl))
            {
                FSLogger.ErrorC("actionUrl is empty for %s1", storedId);
            }
            else
            {
                convertedUrl = actionUrl.Replace("\"", "\\\"");
            }
            string payLoad = "{\"values\":\"" + convertedUrl + "\"}";
            // Unlike LaunchCommand, this goes through LaunchPreview, which shows the DRM prompt
            // and tries AppLaunch first.
            LaunchPreview(storedId, payLoad);
        }

        /// <summary>
        /// Launches the Played Youtube.
        /// </summary>
        /// <param name="storedId">Stored ID.</param>
        /// <param name="actionUrl">Action URL.</param>
        /// <privilege>http://tizen.org/privilege/application.kill</privilege>
		/// <privilege>http://developer.quavilor.com/privilege/launchdapp</privilege>
        public static void LaunchYoutubePreview(string storedId, string actionUrl)
        {
            FSLogger.DebugC("storedId: %s1", storedId);
            FSLogger.DebugC("actionUrl: %s1", actionUrl);

            string prefixStr;
            // The prefix comes from configuration; the middle part comes from the metadata of the
            // installed app read below.
            FSConfigAdapter.GetInstance().GetConfigStr(FSConfigAdapter.StrKey.LAUNCH_YOUTUBE_PREFIX_URL, out prefixStr);
            string suffixStr = actionUrl;

            var appInfo = ApplicationManager.GetInstalledApplication("9Ur5IzDKqV");
            string compareStr = null;
            // If the app or the metadata key is missing, compareStr stays null and string
            // concatenation treats it as empty.
            appInfo?.Metadata.TryGetValue("http://quavilor.com/tv/metadata/launch_social_v.link", out compareStr);
            string[] separator = { "v=" };
            // Takes the text after the first "v="; e.g. "watch?v=abc" splits into "watch?" and
            // "abc", giving prefix + metadata + "abc". Input such as "v=abc" yields a single entry
            // because the empty part is removed, so the whole actionUrl is used.
            string[] suffixArr = suffixStr.Split(separator, StringSplitOptions.RemoveEmptyEntries);
            string payLoad;
            if (suffixArr.Length >= 2)
            {
                payLoad = prefixStr + compareStr + suffixArr[1];
            }
            else
            {
                payLoad = prefixStr + compareStr + actionUrl;
            }
            FSLogger.DebugC("prefix: %s1", prefixStr);
            FSLogger.DebugC("suffix: %s1", suffixStr);
            FSLogger.DebugC("constant: %s1", compareStr);
            LaunchPreview(storedId, payLoad);
            // Disposed only after the launch call, since appInfo is not needed again.
            appInfo?.Dispose();
        }

        /// <summary>
        /// Launches the Amazone VOD.
        /// </summary>
        /// <param name="storedId">Stored ID.</param>
        /// <param name="actionUrl">Action URL.</param>
        /// <privilege>http://tizen.org/privilege/appmanager.launch</privilege>
        public static void LaunchAmazonePreview(string storedId, string actionUrl)
        {
            FSPrivilegeUtil.PrivilegeChecker();

            FSLogger.DebugC("storedId: %s1", storedId);
            FSLogger.DebugC("actionUrl: %s1", actionUrl);

            // The action URL is passed unchanged as the payload.
            LaunchPreview(storedId, actionUrl);
        }

        /// <summary>
        /// Launches the Netflix VOD.
        /// </summary>
        /// <param name="storedId">Stored ID.</param>
        /// <param name="actionUrl">Actio URL.</param>
        /// <param name="callerId">Serivice's application ID</param>
        /// <privilege>http://tizen.org/privilege/appmanager.launch</privilege>
		/// <privilege>http://developer.quavilor.com/privilege/launchdapp</privilege>
        public static void LaunchNetflixPreview(string storedId, string actionUrl, string callerId)
        {
            FSPrivilegeUtil.PrivilegeChecker();

            FSLogger.DebugC("storedId: %s1", storedId);
            FSLogger.DebugC("actionUrl: %s1", actionUrl);

            // The payload is the fixed marker followed by the URL, e.g. "action_play_url&" + "xyz"
            // gives "action_play_url&xyz"; callerId replaces the default CallerId when it is
            // non-empty.
            string payLoad = "action_play_url&" + actionUrl;
            LaunchPreview(storedId, payLoad, callerId);
        }

        /// <summary>
        /// Launches the content preview.
        /// </summary>
        /// <param name="storedId">Stored ID.</param>
        /// <param name="contentId">Content ID.</param>
        public static void LaunchContentPreview(string storedId, string contentId)
        {
            FSPrivilegeUtil.PrivilegeChecker();

            FSLogger.DebugC("contentId: %s1", contentId);

            // The content id is inserted without quotes, e.g. 42 gives { "values":42}.
            string payLoad = "{ \"values\":" + contentId + "}";

            string appId = "";
            Singleton<WebAppCommon>.GetInstance().GetAppId(storedId, ref appId);
            FSLogger.DebugC("storedId: %s1 /appId: %s2", storedId, appId);

            var appInfo = ApplicationManager.GetInstalledApplication(appId);
            string compareStr = null;
            appInfo?.Metadata.TryGetValue("http://quavilor.com/tv/metadata/launch_social_v.link", out compareStr);
            FSLogger.DebugC("medatData: %s1", compareStr);
            // Fills the placeholder in the app's metadata template; e.g. "play/%% CONTENT_ID %%"
            // with content id 42 becomes "play/42", which contains "42" and so replaces the JSON
            // payload, while a template with no placeholder is used only if it already contains
            // the id.
            compareStr = compareStr?.Replace("%% CONTENT_ID %%", contentId);
            FSLogger.DebugC("compareStr: %s1", compareStr);
            if (compareStr != null && compareStr.Contains(contentId))
            {
                payLoad = compareStr;
            }
            LaunchPreview(storedId, payLoad);
            // Disposed after the launch, whether or not the metadata was used.
            appInfo?.Dispose();
        }

        /// <summary>
        /// Common deep-link launch for the preview methods: after the DRM prompt check, sends the
        /// payload through AppLaunch with Entry "preview", and retries through
        /// LaunchPreviewViaAppControl on a DownLoadableAppException.
        /// </summary>
        static void LaunchPreview(string storedId, string payLoad, String callerId = null)
        {
            if (Message.Show(Message.Type.DrmWarning))
            {
                return;
            }
            FSLogger.ErrorC(" %s1, %s2", storedId, payLoad);
            try
            {
                string _callerId = DB.PACKAGE_NAME;
                // A caller-supplied id overrides this package's name as CallerId only when it is
                // non-empty.
                if (!string.IsNullOrEmpty(callerId))
                {
                    _callerId = callerId;
                }
                String appId = "";
                Singleton<WebAppCommon>.GetInstance().GetAppId(storedId, ref appId);
                FSLogger.DebugC("storedId: %s1 /appId: %s2 /callerId:%s3", storedId, appId, _callerId);

                var appLaunch = new AppLaunch();
                AppControl appControl = new AppControl();
                appControl.ApplicationId = appId;
                appControl.ExtraData.Add("CallerId", _callerId);
                appControl.ExtraData.Add("PayLoad", payLoad);
                appControl.ExtraData.Add("Operation", "DeepLink");
                appControl.ExtraData.Add("__K_EX_FORCE_BOOST", "enable");
                // Entry is fixed to "preview", so the focused-component lookup in AddExtraData is
                // skipped.
                AddExtraData(ref appControl, "preview");

                FSLogger.CheckTimeC("LaunchPreview %s1", storedId);
                // No reply callback is attached on this path.
                appLaunch.SendLaunchRequest(appControl);
            }
            catch (DownLoadableAppException exc)
            {
                FSLogger.Error(exc);
                // Retries with the same payload through AppControl; any command is not carried
                // over.
                LaunchPreviewViaAppControl(storedId, payLoad);
            }
            catch (Exception e)
            {
                FSLogger.Exception(e);
            }
        }

        /// <summary>
        /// Deep-link launch through AppControl; if the stored id cannot be resolved to an app id,
        /// the stored id itself is used as the app id, and any failure while building or sending
        /// opens the store detail page.
        /// </summary>
        static void LaunchPreviewViaAppControl(string storedId, string payLoad, string command = null)
        {
            FSLogger.InfoC("LaunchPreviewViaAppControl %s1, %s2, %s3", storedId, payLoad, command);
            string appId = null;
            try
            {
                Singleton<WebAppCommon>.GetInstance().GetAppId(storedId, ref appId);
                FSLogger.DebugC("storedId: %s1 /appId: %s2", storedId, appId);
            }
            catch (Exception)
            {
                appId = storedId;
            }
            FSLogger.InfoC("appId : %s1", appId);
            try
            {
                AppControl appControl = new AppControl();
                appControl.ApplicationId = appId;
                appControl.ExtraData.Add("CallerId", DB.PACKAGE_NAME);
                appControl.ExtraData.Add("PayLoad", payLoad);
                appControl.ExtraData.Add("Operation", "DeepLink");
                // Adds the current remote type, as text, from the BPI factory.
                appControl.ExtraData.Add("KeyDeviceType", BPIFactory.GetInstance().RemoteType().ToString());
                appControl.ExtraData.Add("__K_EX_FORCE_BOOST", "enable");
                appControl.ExtraData.Add("__NO_LOADING_LAUNCH", "enable");
                appControl.ExtraData.Add("__NO_RAISE_WINDOW", "enable");
                // The Command key is added only for a non-empty command, as passed by
                // LaunchCommand.
                if(!string.IsNullOrEmpty(command))
                {
                    appControl.ExtraData.Add("Command", command);
                }
                AddExtraData(ref appControl, "preview");
                // LaunchByAppControl handles its own listed exceptions and returns a value that is
                // ignored here, so only other exceptions reach the catch below and open the store
                // page.
                LaunchByAppControl(appControl);
            }
            catch (Exception e)
            {
                FSLogger.Error(e);
                LaunchIntallApp(storedId);
            }
        }

        /// <summary>
        /// Opens the store's detail page for the given stored id; AddExtraData is not called, so no
        /// requestor or Entry key is added.
        /// </summary>
        static void LaunchIntallApp(string storedId)
        {
            FSLogger.DebugC("storedId: %s1", storedId);
            try
            {
                AppControl appControl = new AppControl();
                appControl.ApplicationId = "com.quavilor.tv.store";
                // The value lists the names of the two keys added next.
                appControl.ExtraData.Add("Key_List", "Sub_Menu widget_id");
                appControl.ExtraData.Add("Sub_Menu", "detail");
                appControl.ExtraData.Add("widget_id", storedId);
                appControl.ExtraData.Add("__K_EX_FORCE_BOOST", "enable");
                appControl.ExtraData.Add("__K_RELOCATE_BELOW", DB.PACKAGE_NAME);
                LaunchByAppControl(appControl);
            }
            catch (Exception e)
            {
                FSLogger.Exception(e);
            }
        }

        /// <summary>
        /// Runs when a launched app replies: stores the launched app id under CallerAppId, then
        /// copies every reply extra-data key into a dictionary and stores it as JSON; e.g. a reply
        /// with key "result" and value "ok" is stored as {"result":"ok"}. The result value is only
        /// logged.
        /// </summary>
        static void DelegateAppControlReplyCallback(AppControl launchRequest, AppControl replyRequest, AppControlReplyResult result)
        {
            FSLogger.DebugC("Reqest:[%s1] reply result: [%s2]", launchRequest.ApplicationId, FSLogger.GetEnumName(result));
            // Written before the extra data is read, so it is stored even if copying the reply
            // data fails.
            Singleton<Vdb>.GetInstance().Set(Vdb.StringKey.CallerAppId, launchRequest.ApplicationId);

            try
            {
                Dictionary<string, string> extraDataDic = new Dictionary<string, string>();
                foreach (var key in replyRequest.ExtraData.GetKeys())
                {
                    string _value;
                    replyRequest.ExtraData.TryGet(key, out _value);
                    extraDataDic.Add(key, _value);
                }
                string jsonString = JsonConvert.SerializeObject(extraDataDic);
                Singleton<Vdb>.GetInstance().Set(Vdb.StringKey.AppControlReplyData, jsonString);
                FSLogger.DebugC("ExtraData: [%s1]", jsonString);
            }
            catch (Exception e)
            {
                FSLogger.Error(e);
            }
        }

        /// <summary>
        /// On the Eden profile adds the "user" requestor key unless the target is this package or
        /// the multiscreen app, then sets Entry from the argument or, failing that, from the
        /// focused component.
        /// </summary>
        static void AddExtraData(ref AppControl appControl, string entry = null)
        {
            try
            {
                FSLogger.DebugC("AddExtraData");
                if (FSSystemProperty.IsEdenProfile)
                {
                    // When only an Operation was set, ApplicationId does not equal either id, so
                    // the requestor key is added.
                    if (appControl.ApplicationId != DB.PACKAGE_NAME && appControl.ApplicationId != "com.quavilor.tv.multiscreen")
                    {
                        appControl.ExtraData.Add("__K_EX_LAUNCH_REQUESTOR", "user");
                    }
                }

                if (!string.IsNullOrEmpty(entry))
                {
                    FSLogger.DebugC("Entry:%s1", entry);
                    appControl.ExtraData.Add("Entry", entry);
                }
                else
                {
                    // Entry is the ID of the focused component's grandparent; a null link in that
                    // chain or an empty ID leaves Entry unset.
                    Component component = Singleton<ComponentObserver>.GetInstance().LastFocusedComponent();
                    if(component != null && component.Parent != null && component.Parent.Parent != null)
                    {
                        string focusId = component.Parent.Parent.ID;
                        if(!string.IsNullOrEmpty(focusId))
                        {
                            FSLogger.DebugC("Entry:%s1", focusId);
                            appControl.ExtraData.Add("Entry", focusId);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Errors are logged and swallowed, so the launch goes ahead with whatever keys
                // were already added.
                FSLogger.Error(e);
            }
        }


        /// <summary>
        /// Sends the request, boosting first on the Eden profile; returns false only for a rejected
        /// or timed-out launch, while permission-denied and app-not-found are logged and still
        /// return true, and any other exception passes up to the caller.
        /// </summary>
        static bool LaunchByAppControl(AppControl appControl, AppControlReplyCallback appControlReplyCallback = null)
        {
            try
            {
                FSLogger.CheckTimeC("SendLaunchRequest: %s1", appControl.ApplicationId);
                if (FSSystemProperty.IsEdenProfile)
                {
                    // The boost request is made before sending the request.
                    BoostRequestByAppId(appControl.ApplicationId);
                }
                AppControl.SendLaunchRequest(appControl, appControlReplyCallback);
            }
            catch (LaunchRejectedException e)
            {
                FSLogger.InfoC("Launch rejected will be launched by AppControl!: %s1", e.Message);
                return false;
            }
            catch (PermissionDeniedException e)
            {
                FSLogger.InfoC("AppControl permission denied: %s1", e.Message);
            }
            catch (AppNotFoundException e)
            {
                FSLogger.InfoC("AppControl AppNotFoundException: %s1", e.Message);
            }
            catch (TimeoutException e)
            {
                FSLogger.InfoC("AppControl TimeoutException: %s1", e.Message);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns at once; if pid is still null, a background task reads the current process id
        /// and stores it. BoostRequestByAppId fills pid on its own if this task has not finished.
        /// </summary>
        static void CheckPid()
        {
            if (pid == null)
            {
                Task.Run(() =>
                {
                    using (Process currentProcess = Process.GetCurrentProcess())
                    {
                        pid = currentProcess.Id;
                        FSLogger.DebugC("PID: %d1", pid.Value);
                    }
                });
            }
        }

        /// <summary>
        /// Asks the platform boost service to boost the given app, creating the Boost object and
        /// reading the process id on first use; any exception is logged so a boost failure never
        /// stops the launch.
        /// </summary>
        static void BoostRequestByAppId(string appId)
        {
            try
            {
                FSLogger.InfoC("BoostRequestByAppId: %s1", appId);

                if (boost == null)
                    boost = new Tizen.TV.System.Boost.Boost();

                // Reads the id inline when CheckPid has not yet set it, so pid.Value below has a
                // value.
                if(pid == null)
                {
                    using (Process currentProcess = Process.GetCurrentProcess())
                    {
                        pid = currentProcess.Id;
                        FSLogger.DebugC("PID: %d1", pid.Value);
                    }
                }

                Tizen.TV.System.Boost.BoostCsfsInfo boostCsfsInfo;
                boostCsfsInfo.parent.frameworkType = Tizen.TV.System.Boost.BoostTypeFramework.Csfs;
                boostCsfsInfo.csfsEvent = Tizen.TV.System.Boost.BoostCsfsEvent.OpenApp;
                boostCsfsInfo.boostingTimeMs = 0;
                boost.BoostRequestByAppId(appId, pid.Value, out boostCsfsInfo);
            }
            catch (Exception e)
            {
                FSLogger.Exception(e);
            }
        }
    }
}
