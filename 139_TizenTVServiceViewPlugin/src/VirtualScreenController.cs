/*
 * Launches the app identified by a stored store id when the view is selected or when the auto-tune
 * timer fires after focus, and keeps the page show state and the TV window hint in step.
 * SetAppData must supply the ids before focus or selection, since LaunchApp does nothing without a
 * store id. Focus starts the timer, and both unfocus and selection stop it. Lock state combines
 * the stored app-lock flag with a cached instant-on result and the page's resume reason.
 */
using System;
using System.Collections.Generic;
using System.Resources;
using Newtonsoft.Json;
using Tizen.Applications;
using Tizen.NUI;
using Tizen.System;
using Tizen.TV.Application;
using Tizen.TV.Application.Window;
using Tizen.TV.Broadcast.Hybridcast;
using Tizen.TV.Broadcast.Pvr;
using Tizen.TV.Broadcast.TVService;
using Tizen.TV.Broadcast.TVWindowControl;
using Tizen.TV.FLUX;
using Tizen.TV.FLUX.Component;
using Tizen.TV.NUI.VideoWindowControl;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core;
using Tizen.TV.Service.CoBA.Core.Util;
using Tizen.TV.Service.ViewPlugin.Common;
using Tizen.TV.Service.ViewPlugin.Page;
using Tizen.TV.System.Mbr;
using Tizen.TV.UIFW.UIConfig;
using Tizen.TV.Service.ViewPlugin;

namespace Tizen.TV.Service.ViewPlugin
{
    public class VirtualScreenController : IDisposable
    {
        /// <summary>
        /// Shared by all instances: the instant-on answer is queried once and reused until
        /// InitInstantOn clears it. The rotation flag set by one launch stays set until some
        /// instance is disposed.
        /// </summary>
        private static bool? isInstantOn = null;
        private static bool isUpdateByRotation = false;

        private string id = "";
        private string bpID  = "";
        private string topmostAppStoreID = "";
        private bool isAppLocked = false;

        private AutoTuneTimer autoTuneTimer = null;

        private bool Focused = false;

        public VirtualScreenController()
        {
            autoTuneTimer = new AutoTuneTimer();
            autoTuneTimer.CreateTimer(AutoTune);
        }

        public void Dispose()
        {
            FSLogger.DebugC();
            // When the page is still shown and the app is locked, the two apps are reordered with
            // RelocateBelow. A failure there is logged, and Dispose goes on to stop the timer and
            // clear the fields.
            if (Page.CurrentState.Shown && IsLockState())
            {
                try
                {
                     AppManagerExtension.RelocateBelow("com.quavilor.tv.csfs", "org.tizen.tv-viewer");
                     FSLogger.InfoC("RelocateBelow Succeeded.");
                }
                catch(global::System.InvalidOperationException)
                {
                     FSLogger.ErrorC("RelocateBelow Failed.");
                }
            }

            autoTuneTimer.StopTimer();

            id = "";
            bpID = "";
            topmostAppStoreID = "";
            isAppLocked = false;
            isUpdateByRotation = false;
        }

        public void SetAppData(string id, string bpID, string appID, bool isApplocked)
        {
            this.id = id;
            this.bpID = bpID;
            this.topmostAppStoreID = appID;
            this.isAppLocked = isApplocked;
            FSLogger.DebugC("Id: %s1 AppId: (%s2)", id, this.topmostAppStoreID);
        }

        public bool IsInstantOn()
        {
            if (isInstantOn == null)
            {
                isInstantOn = Singleton<AutoTuneTimeManager>.GetInstance().IsFirstEntryByInstantOn();
                FSLogger.InfoC("isInstantOn: %s1", isInstantOn == true ? "T" : "F");
            }

            return (bool)isInstantOn;
        }

        public void InitInstantOn()
        {
            isInstantOn = null;
        }

        public void OnFocused()
        {
            Focused = true;

            autoTuneTimer.SetFocus(true);
            autoTuneTimer.StartTimer();

            UpdateWindowHintTvsState();
        }

        public void OnUnfocused()
        {
            Focused = false;
            autoTuneTimer.SetFocus(false);
            autoTuneTimer.StopTimer();
        }

        public void OnSelected()
        {
            autoTuneTimer.StopTimer();
            LaunchApp("click");
        }

        public bool AutoTune()
        {
            FSLogger.DebugC("Id: %s1 AppId: (%s2)", id, this.topmostAppStoreID);
            LaunchApp("autotune");
            return false;
        }

        public bool IsUpdateByRotation()
        {
            FSLogger.DebugC("%s1", isUpdateByRotation ? "T" : "F");
            return isUpdateByRotation;
        }

        public void UpdateCurrentShowState(bool autoPlay)
        {
            FSLogger.InfoC("autoPlay: %s1, Focused: %s2", autoPlay ? "T" : "F", Focused ? "T" : "F");

            if (autoPlay)
            {
                if (Page.CurrentState.CurrentShowState != "partial")
                {
                    Page.CurrentState.CurrentShowState = "partial";
                }
            }
            else
            {
                // Without auto-play the state becomes full, except in a mode whose show mode state
                // is PARTIAL_FIX, which keeps its current state.
                if (Page.CurrentState.GetShowModeState(Page.CurrentState.CurrentMode) != Page.ShowModeState.PARTIAL_FIX)
                {
                    Page.CurrentState.CurrentShowState = "full";
                }
            }

            if (Focused)
            {
                UpdateWindowHintTvsState();
            }
        }

        public bool IsLockState(bool? isAppLocked = null)
        {
            // A non-null argument overwrites the stored app-lock flag before the check. The result
            // is true only when the app is locked and the page was entered by instant-on or
            // resumed by return or exit.
            if (isAppLocked != null)
                this.isAppLocked = (bool)isAppLocked;
            return this.isAppLocked && (IsInstantOn() || Page.CurrentState.IsResumeByReturnOrExit);
        }

        private void LaunchApp(string selectType)
        {
            if (string.IsNullOrEmpty(topmostAppStoreID))
            {
                FSLogger.ErrorC("No appId");
                return;
            }

            CheckUpdateByRotationCase();

            Singleton<AutoTuneTimeManager>.GetInstance().SetToDefaultTime();

            Dictionary<string, string> launchParam = new Dictionary<string, string>();
            launchParam.Add("Entry", "recent");

            // A locked app is launched without SkipPIN, while an unlocked one adds SkipPIN=true;
            // both calls share the Entry=recent parameter.
            if (IsLockState())
            {
               AppLauncher.LaunchDownloadApps(topmostAppStoreID, launchParam);
            }
            else
            {
               launchParam.Add("SkipPIN", "true");
               AppLauncher.LaunchDownloadApps(topmostAppStoreID, launchParam);
            }

            // The KPI records the selection type, click or autotune, with the timer's last focus
            // time as a string.
            HomeVideoUtil.SendSelectKPI(this.bpID, this.id, selectType, autoTuneTimer.GetLastFocusTime().ToString());
        }

        private void UpdateWindowHintTvsState()
        {
            // Runs only when the hint is not already 0 and the page was shown with recent-app
            // support. AV is then muted with argument 1 and the hint reset to 0, so repeated calls
            // do nothing once it is reset.
            if (Page.CurrentState.WindowHintTvsState != "0" &&
                Page.CurrentState.ShownWithRecentApp != Page.RecentAppSupportType.None)
            {
                FSLogger.InfoC("Is not properly updated..!");
                Singleton<Common.TVServiceController>.GetInstance().MuteAV(1);
                Page.CurrentState.WindowHintTvsState = "0";
            }
        }

        private void CheckUpdateByRotationCase()
        {
            // Only portrait mode can need rotation. The flag is set when the installed app's
            // metadata for the orientation key equals rotate_screen_and_launch. It is never
            // cleared here, so a later launch of a different app leaves it true.
            if (Page.CurrentState.PortraitMode == false)
            {
                return;
            }

            ApplicationInfo appInfo = Singleton<WebAppCommon>.GetInstance().GetInstalledApplicationByStoreId(topmostAppStoreID);
            if (appInfo == null)
            {
                return;
            }

            string keyName = "http://quavilor.com/tv/metadata/application/launch.on.mismatched.orientation";
            bool bHasValue = appInfo.Metadata.ContainsKey(keyName);
            if (bHasValue == true)
            {
                string value = appInfo?.Metadata[keyName];
                if (value == "rotate_screen_and_launch")
                {
                     isUpdateByRotation = true;
                     FSLogger.DebugC("Will be rotate screen and launch app by appfw.");
                }
            }
        }
    }
}
