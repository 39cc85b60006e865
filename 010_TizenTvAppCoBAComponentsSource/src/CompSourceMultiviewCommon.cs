/*
 * Decides whether the device supports and is currently using a split-screen multiview mode, and
 * launches a chosen input source into it. Capability flags come from custom system-info booleans
 * and are cached in nullable fields after the first successful read. On/off state is read from
 * string configuration values on every access. A source launch flows from
 * LaunchMultiScreenForSero, which turns a source ID into a string dictionary, into
 * LaunchMultiScreenForSourceChange. That method either allocates a screen position and launches an
 * app directly when running inside the multiscreen package, or hands the data to the multiview
 * launcher, where an "unsupported" result parks the data in SourceData so a yes/no dialog can
 * force the launch through OnLaunch.
 */
using Core = Tizen.TV.Service.CoBA.Core;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using Tizen.TV.ScreenOnScreen;
using Tizen.TV.ScreenOnScreen.Common.MVInfo;
using Tizen.TV.ScreenOnScreen.MVLaunchData;
using Tizen.TV.Service.CoBA.BPI;
using static Tizen.TV.Service.CoBA.BPI.MessageBox;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core.Manager;
using Tizen.TV.Service.CoBA.Core.Util;
using Tizen.TV.System.Config;

namespace Tizen.Tv.App.CoBA.Components.Source
{
    /// <summary>
    /// CompSourceMultiviewCommon
    /// </summary>
    public static class CompSourceMultiviewCommon
    {
        /// <summary>
        /// RequestToSetFocusedVSID
        /// </summary>
        /// <param name="appID"></param>
        public static void RequestToSetFocusedVSID(string appID)
        {
            // Nothing happens on devices without multiview support. Otherwise the app is allocated
            // to whichever screen position currently has focus, inside a CheckTime scope labelled
            // with the app ID.
            if (CompSourceMultiviewCommon.IsSupportMultiView)
            {
                using (new CheckTime("RequestToSetFocusedVSID : [" + appID + "]"))
                {
                    MVInfo.MVScreenPosition focusedposition = Singleton<AppAllocator>.GetInstance().GetFocusedScreenPosition();
                    Singleton<AppAllocator>.GetInstance().AllocRequest(focusedposition, appID);
                    FSLogger.InfoC(string.Format("AllocRequest APPID : {0}, MVScreenPosition : {1}",
                        appID, FSLogger.GetEnumName(focusedposition)));
                }
            }
        }

        /// <summary>
        /// HasSupportFeature
        /// </summary>
        /// <param name="instanceID"></param>
        /// <param name="feature"></param>
        /// <returns></returns>
        public static bool HasSupportFeature(string instanceID, string feature)
        {
            // Returns false for a null or empty ID or feature, and the outcome is logged at error
            // level in every case, including false.
            bool result = false;
            if (!string.IsNullOrEmpty(instanceID)
                && !string.IsNullOrEmpty(feature))
            {
                try
                {
                    // The instance ID is treated as '+'-separated tokens, and the feature must
                    // equal one token exactly and case-sensitively: "a+mv+b" with "mv" gives true,
                    // while "a+mvx" with "mv" gives false.
                    string[] passableAppIDs = instanceID.Split('+');
                    result = Array.Exists(passableAppIDs, item => item == feature);
                }
                catch (Exception e)
                {
                    FSLogger.ErrorC("[MVP] Exception: " + e.Message);
                }
            }
            FSLogger.ErrorC("[" + instanceID + "] => Support [" + feature + "]? [" + (result ? "T" : "F") + "]");
            return result;
        }

        /// <summary>
        /// System-info key for the general multiview capability, read by IsSupportMultiView.
        /// </summary>
        private static readonly string FMS_MULTIVIEW_SUPPORT = "com.quavilor/featureconf/multiview.support";

        private static bool? isSupportMultiView = null;
        /// <summary>
        /// IsSupportMultiView
        /// </summary>
        public static bool IsSupportMultiView
        {
            get
            {
                // Nullable cache in which null means not yet read. A failed read returns false
                // without storing anything, so the next access retries the system-info lookup
                // instead of remembering the failure.
                if (!isSupportMultiView.HasValue)
                {
                    try
                    {
                        isSupportMultiView = system_info.GetCustomBoolean(FMS_MULTIVIEW_SUPPORT);
                        FSLogger.DebugC(string.Format("[{0}|{1}]", FMS_MULTIVIEW_SUPPORT, (isSupportMultiView.Value ? "T" : "F")));
                    }
                    catch (Exception ex)
                    {
                        FSLogger.ErrorC(string.Format("Exception:[{0}] - {1}", FMS_MULTIVIEW_SUPPORT, ex.Message));
                        return false;
                    }
                }
                return isSupportMultiView.Value;
            }
        }

        /// <summary>
        /// IsMultiViewOn
        /// </summary>
        public static bool IsMultiViewOn
        {
            get
            {
                // True only when the capability exists and the multi-view info config holds JSON
                // whose "mode" member is exactly "on", e.g. {"mode":"on"}. "On", a missing member,
                // an empty string or malformed JSON (caught below) all give false.
                if (IsSupportMultiView)
                {
                    try
                    {
                        string multiScreenInfo;
                        FSConfigAdapter.GetInstance().GetConfigStr(FSConfigAdapter.StrKey.STR_MULTI_VIEW_INFO, out multiScreenInfo);
                        if (!string.IsNullOrEmpty(multiScreenInfo))
                        {
                            FSLogger.DebugC("multiscreenInfo:"+multiScreenInfo);
                            JObject mView = JObject.Parse(multiScreenInfo);
                            if(mView["mode"] != null && mView["mode"].ToString() == "on")
                            {
                                FSLogger.InfoC("multiscreen type is on");
                                return true;
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        FSLogger.ErrorC(string.Format("Exception: {0}", e.Message));
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// IsMultiViewSetupOn
        /// </summary>
        public static bool IsMultiViewSetupOn
        {
            get
            {
                // The side-by-side source-select setting must be exactly "ON", case-sensitively.
                // Any other value, a null or empty string, or a read error yields false, and the
                // config is re-read on every access, unlike the cached capability flag.
                if (IsSupportMultiView)
                {
                    try
                    {
                        string mViewSetupStatus;
                        FSConfigAdapter.GetInstance().GetConfigStr(FSConfigAdapter.StrKey.STR_SIDE_BY_SIDE_SOURCE_SELECT, out mViewSetupStatus);
                        FSLogger.DebugC("multiViewSetupStatus : " + mViewSetupStatus);
                        if (!string.IsNullOrEmpty(mViewSetupStatus) && mViewSetupStatus.Equals("ON"))
                        {
                            return true;
                        }
                    }
                    catch (Exception ex)
                    {
                        FSLogger.ErrorC(string.Format("Exception: {0}", ex.Message));
                    }
                }
                return false;
            }
        }

        // 4HDMI multiview support feature check
        private static readonly string FMS_4HDMI_MULTIVIEW_SUPPORT = "com.quavilor/featureconf/4hdmi_multiview.support";

        /// <summary>
        /// Same caching rule as isSupportMultiView: filled on the first successful read, and left
        /// null after a failure so that a later call retries.
        /// </summary>
        private static bool? isSupport4HdmiMultiView = null;
        /// <summary>
        /// isSupport4HdmiMultiView
        /// </summary>
        public static bool IsSupport4HdmiMultiView
        {
            get
            {
                if (!isSupport4HdmiMultiView.HasValue)
                {
                    try
                    {
                        isSupport4HdmiMultiView = system_info.GetCustomBoolean(FMS_4HDMI_MULTIVIEW_SUPPORT);
                        FSLogger.DebugC(string.Format("[{0}|{1}]", FMS_4HDMI_MULTIVIEW_SUPPORT, (isSupport4HdmiMultiView.Value ? "T" : "F")));
                    }
                    catch (Exception ex)
                    {
                        FSLogger.ErrorC(string.Format("Exception:[{0}] - {1}", FMS_4HDMI_MULTIVIEW_SUPPORT, ex.Message));
                        return false;
                    }
                }
                return isSupport4HdmiMultiView.Value;
            }
        }
        /// <summary>
        /// IsMultiHdmiOn
        /// </summary>
        public static bool IsMultiHdmiOn
        {
            get
            {
                // Gated on the 4-HDMI capability rather than the general multiview flag. It then
                // reads the multi-HDMI PIP setting and accepts only the exact string "ON".
                if (IsSupport4HdmiMultiView)
                {
                    try
                    {
                        string mViewSetupStatus;
                        FSConfigAdapter.GetInstance().GetConfigStr(FSConfigAdapter.StrKey.STR_MULTI_HDMI_PIP, out mViewSetupStatus);
                        FSLogger.DebugC("mledMultiViewStatus : " + mViewSetupStatus);
                        if (!string.IsNullOrEmpty(mViewSetupStatus) && mViewSetupStatus.Equals("ON"))
                        {
                            return true;
                        }
                    }
                    catch (Exception ex)
                    {
                        FSLogger.ErrorC(string.Format("Exception: {0}", ex.Message));
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// LaunchMultiScreenForSero
        /// </summary>
        /// <param name="sourceID"></param>
        /// <returns></returns>
        public static bool LaunchMultiScreenForSero(string sourceID)
        {
            SourceInfo sourceinfo;
            // A missing source leaves sourceinfo null, so the method returns false without
            // launching anything.
            SourceManager.GetInstance().GetSourceInfo(sourceID, out sourceinfo);
            if (sourceinfo != null)
            {
                Dictionary<string, string> launchdata = null;

                // These keys are what LaunchMultiScreenForSourceChange reads ("change_source",
                // "sourceName") and what goes into the JSON launch data. Enum values are sent as
                // their integer text, and the display name falls back to the detected name when no
                // edited name exists.
                launchdata = new Dictionary<string, string>
                {
                    {"change_source", ((int)sourceinfo.SourceType).ToString() },
                    {"sourceName", sourceinfo.EditName ?? sourceinfo.DetectedName},
                    {"sourceIcon", sourceinfo.IconPath},
                    {"mbrIndex", ((int)sourceinfo.MbrActivityIndex).ToString() },
                    {"uniqueKey", sourceinfo.UniqueKey }
                };

                CompSourceMultiviewCommon.LaunchMultiScreenForSourceChange(launchdata);
                // True means a launch was attempted, not that it succeeded: the called method
                // returns nothing and handles its own failures internally.
                return true;
            }
            else
            {
                FSLogger.ErrorC("[" + sourceID + "] source info is null");
                return false;
            }
        }

        /// <summary>
        /// The launch path compares against these two IDs to choose between the TV viewer source
        /// launch and the USB camera app.
        /// </summary>
        private static readonly string DefaultTVViewerAppID = "org.tizen.tv-viewer";
        private static readonly string UsbCamAppID = "com.quavilor.tv.UsbCameraApp";
        /// <summary>
        /// LaunchMultiScreenForSourceChange
        /// </summary>
        /// <param name="launchData"></param>
        public static void LaunchMultiScreenForSourceChange(Dictionary<string, string> launchData)
        {
            FSLogger.ErrorC("[MVP] Launch Start");

            // A missing "change_source" key or a non-numeric value throws inside this try and ends
            // the method with only a log entry. The same catch covers every later step, so no
            // failure reaches the caller.
            try
            {
                // source type for checking
                int sourceType = Convert.ToInt32(launchData["change_source"]);

                // A missing USB camera app aborts with a try-again message before any allocation
                // or launch takes place.
                string launchAppID = GetLaunchAppIDbySourceType(sourceType);

                if (launchAppID.Equals(UsbCamAppID) && !CommonApp.IsInstalled(UsbCamAppID))
                {
                    FSLogger.ErrorC("[MVP] UsbCamApp was not installed!");
                    Globals.ShowUpdatingTryAgainMessage();
                    return;
                }


                // unnecessary member for source change
                launchData.Remove("__K_RELOCATE_BELOW");
                // The removal above modifies the caller's own dictionary, so the caller also sees
                // that key gone after this method returns.
                foreach (KeyValuePair<string, string> kv in launchData)
                {
                    FSLogger.ErrorC("[MVP] " + kv.Key + "|" + kv.Value);
                }

                // One JSON string feeds three consumers: the MVLaunchSourceInfo object for the TV
                // viewer launch, the "LaunchData" entry of extraData, and the multiview launcher.
                // The string keeps every key, whatever MVLaunchSourceInfo picks up from it.
                string launchDataString = JsonConvert.SerializeObject(launchData);
                MVLaunchSourceInfo sourceinfo =
                    JsonConvert.DeserializeObject<MVLaunchSourceInfo>(launchDataString);

                Dictionary<string, string> extraData = new Dictionary<string, string>();
                extraData.Add("LaunchBy", "SourcesPreview");
                extraData.Add("LaunchData", launchDataString);

                string targetAppID = Globals.APP_ID_MULTISCREEN;
                // When running inside the multiscreen package itself, the target becomes the
                // source's own app instead of the multiscreen app.
                if (DB.PACKAGE_NAME == Globals.APP_ID_MULTISCREEN)
                {
                    // legacy way to launch
                    targetAppID = launchAppID;

                    // convert to multiview launchdata for change source
                    if (sourceType == (int)Core.Manager.SourceType.USBCAM)
                    {
                        FSLogger.ErrorC("[MVP] Launch UsbCam");
                    }
                    else
                    {
                        // The mode is the lower-cased enum member name, so an undefined number
                        // stays as its digits. For TV the display name decides: exactly "TV" gives
                        // "rf", while any other name, such as an edited "Living Room", gives
                        // "tvplus".
                        string launchMode = ((Core.Manager.SourceType)sourceType).ToString().ToLowerInvariant();
                        if (launchMode == "tv")
                        {
                            launchMode = launchData["sourceName"] != "TV" ? "tvplus" : "rf";
                        }

                        extraData.Add("multiview_mode", launchMode);
                        extraData.Add("called_app", "multiview");
                    }

                    //allocator request
                    MVInfo.MVScreenPosition focusedposition = Singleton<AppAllocator>.GetInstance().GetFocusedScreenPosition();
                    FSLogger.InfoC(string.Format("[MVP] AllocRequest APPID : {0}, MVScreenPosition : {1}",
                        targetAppID, FSLogger.GetEnumName(focusedposition)));

                    foreach (KeyValuePair<string, string> kv in extraData)
                    {
                        FSLogger.ErrorC(string.Format("[MVP] converted data : {0}|{1}", kv.Key, kv.Value));
                    }
                }

                // Same condition as above, so targetAppID here is always launchAppID. The TV
                // viewer is started with the deserialized source info at the focused position. The
                // only other possible app, the USB camera app, is first allocated to that position
                // and then launched with extraData.
                if (DB.PACKAGE_NAME == Globals.APP_ID_MULTISCREEN)
                {
                    MVInfo.MVScreenPosition focusedposition = Singleton<AppAllocator>.GetInstance().GetFocusedScreenPosition();

                    if (targetAppID.Equals(DefaultTVViewerAppID))
                    {
                        MVLauncher.LaunchTVViewerAppWithSourceInfo(focusedposition, sourceinfo);
                    }
                    else
                    {
                        Singleton<AppAllocator>.GetInstance().AllocRequest(focusedposition, targetAppID);
                        AppLauncher.LaunchApp(targetAppID, extraData);
                    }
                }
                else
                {
                    // Outside the multiscreen package, the whole decision is delegated to the
                    // multiview launcher using the raw JSON string. Only three results get
                    // handling, and any other result is just logged.
                    MVLaunchResult launchResult = MVLauncher.LaunchMultiView(MVLaunchBy.SourcesMediaSection, launchDataString);
                    FSLogger.InfoC(string.Format("[MVP] LaunchResult : {0}", FSLogger.GetEnumName(launchResult)));
                    FSLogger.InfoC(string.Format("[MVP] LaunchData : {0}", launchDataString));

                    switch (launchResult)
                    {
                        // The toast text is built by inserting the multiview title and the
                        // "already used" text into the cannot-split-screen format string.
                        case MVLaunchResult.NotSupport4HDMIMultiView:
                            string toastStr = string.Format(
                                    ResourceSource.GetText(ResourceSource.TextType.STR_MSG_CANNOT_SPLIT_SCREEN),
                                    ResourceSource.GetText(ResourceSource.TextType.STR_MULTIVIEW),
                                    ResourceSource.GetText(ResourceSource.TextType.TITLE_ALREADY_USED));

                            new ToastPopup(toastStr).Show();
                            break;
                        case MVLaunchResult.NotSupportMultiView:
                            // The JSON is stored before the dialog opens because OnLaunch reads it
                            // back from SourceData when the user confirms.
                            SourceData.GetInstance().LaunchData = launchDataString;
                            ShowMsgMultiViewNotSupported();
                            break;
                        case MVLaunchResult.Succeed:
                            // Only a successful launch sets IsSelectedMSLayer and calls
                            // MultiViewLaunchStartCall.
                            SourceData.GetInstance().IsSelectedMSLayer = true;
                            ScenarioTracker.MultiViewLaunchStartCall();
                            break;
                        default:
                            break;
                    }
                }

                // Reached only when no exception occurred and the USB camera check did not return
                // early.
                FSLogger.CheckTimeC("[MVP] Launch END");
            }
            catch (Exception e)
            {
                FSLogger.ErrorC("[MVP] Exception: " + e.Message);
            }
        }

        /// <summary>
        /// Yes runs OnLaunch and No runs OnCancel. The sub-message variant depends on
        /// CompSourceCommon.IsSupportAoT, and in both variants the multiview title is substituted
        /// into the format string.
        /// </summary>
        private static void ShowMsgMultiViewNotSupported()
        {
            FSLogger.DebugC("[MVP] ShowMsgMultiViewNotSupported");

            List<Button> btn = new List<Button>();
            btn.Add(new Button(ResourceSource.GetText(ResourceSource.TextType.TITLE_YES),
                new Button.ButtonSelectHandler(OnLaunch)));
            btn.Add(new Button(ResourceSource.GetText(ResourceSource.TextType.TITLE_NO),
                 new Button.ButtonSelectHandler(OnCancel)));

            String title = ResourceSource.GetText(ResourceSource.TextType.STR_MULTIVIEW);

            String mainMsg = ResourceSource.GetText(ResourceSource.TextType.STR_MSG_SWITCH_MULTIVIEW_MODE);

            String subMsg = CompSourceCommon.IsSupportAoT ?
                string.Format(
                ResourceSource.GetText(ResourceSource.TextType.STR_MSG_SWITCH_MULTIVIEW_MODE_SUB_AOT), title)
                : string.Format(
                ResourceSource.GetText(ResourceSource.TextType.STR_MSG_SWITCH_MULTIVIEW_MODE_SUB), title);

            MessageBox messageBox = new MessageBox(mainMsg, subMsg, btn, 0, DimType.Black);
            messageBox.Show();
        }

        private static void OnLaunch()
        {
            // With empty stored launch data, Yes does nothing. The data is not cleared afterwards,
            // so a later confirmation reuses the most recently stored string.
            if (!string.IsNullOrEmpty(SourceData.GetInstance().LaunchData))
            {
                FSLogger.DebugC("[MVP] Launch Multiview");

                try
                {
                    MVLauncher.ForceToLaunchMultiView(MVLaunchBy.SourcesMediaSection, SourceData.GetInstance().LaunchData);
                }
                catch (Exception e)
                {
                    FSLogger.ErrorC("[MVP] Exception: " + e.Message);
                }

                // This is set even when the forced launch threw, because it sits after the catch.
                SourceData.GetInstance().IsSelectedMSLayer = true;
            }
        }

        /// <summary>
        /// Nothing is cleaned up here, so the stored launch data stays in SourceData until it is
        /// overwritten.
        /// </summary>
        private static void OnCancel()
        {
            FSLogger.DebugC("[MVP] Cancel Multiview");
        }

        /// <summary>
        /// Maps the numeric source type to an app ID: USBCAM goes to the USB camera app, and
        /// anything else, including values not defined in the enum, goes to the default TV viewer.
        /// </summary>
        private static string GetLaunchAppIDbySourceType(int sourceType)
        {
            string appID = DefaultTVViewerAppID;
            if(sourceType == (int)Core.Manager.SourceType.USBCAM)
            {
                appID = UsbCamAppID;
            }
            return appID;
        }

        private static readonly string VDFMS_TV_HDMI_SEPARATION_SUPPORT = "com.quavilor/featureconf/multiview.tv_hdmi_seperation_support";
        private static bool? isTvHdmiSeparationSupport = null;
        /// <summary>
        /// IsTvHdmiSeparationSupport
        /// </summary>
        public static bool IsTvHdmiSeparationSupport
        {
            get
            {
                // Uses the same retry-on-failure caching as the other capability flags. Unlike
                // them, the value is logged on every successful access, not just on the first
                // read.
                if (!isTvHdmiSeparationSupport.HasValue)
                {
                    try
                    {
                        isTvHdmiSeparationSupport = system_info.GetCustomBoolean(VDFMS_TV_HDMI_SEPARATION_SUPPORT);
                    }
                    catch (Exception ex)
                    {
                        FSLogger.ErrorC("[MVP] Fail to get '" + VDFMS_TV_HDMI_SEPARATION_SUPPORT + "'. error " + ex.Message);
                        return false;
                    }
                }
                FSLogger.ErrorC("[MVP] " + VDFMS_TV_HDMI_SEPARATION_SUPPORT + " is " + (isTvHdmiSeparationSupport.Value ? "T" : "F"));
                return isTvHdmiSeparationSupport.Value;
            }
        }
    }
}
