/*
 * Decides, for each incoming app control, whether the app window should be shown, hidden, raised
 * without a visibility event, or left as it is, and reports the decision through the WindowVisible
 * event. OnAppControlReceived gets a ShowStatus from CheckShowStatus and acts on it. In standby, a
 * Show may be deferred to a background wait, and DelayedShow polls CheckShowStatus on a NUI timer
 * until it yields Show. The power listener keeps isStanbyMode current, and both the app-control
 * path and the deferred standby show read it. A marker file under /tmp records that the first
 * screen is done; while it is missing, the first app control counts as a cold boot, and
 * TriggerFirstScreenReady writes the file after a fixed delay on its own thread.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using Tizen.Applications;
using Tizen.NUI;
using Tizen.TV.Application;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core.Util;
using Tizen.TV.System;
using Tizen.TV.System.Config;
using Tizen.TV.System.Manager;
using Tizen.TV.UIFW;

namespace Tizen.Tv.App.CoBA.Edenview.NUI
{
    public class CsfsShowController : FSPowerManager.IListener
    {
        /// <summary>
        /// Result of CheckShowStatus as handled by OnAppControlReceived. Hide and Show go through
        /// SetWindowVisible, ShowOnly raises the NUI window directly without firing WindowVisible,
        /// DelayedShow starts the polling timer, and None leaves the window unchanged.
        /// </summary>
        public enum ShowStatus
        {
            Hide = 0,
            Show = 1,
            ShowOnly = 2,
            DelayedShow = 3,
            None = 4,
        }

        /// <summary>
        /// Milliseconds the TriggerFSDone thread sleeps before it writes the first-screen-done
        /// marker file.
        /// </summary>
        static readonly int CSFS_DONE_DELAY = 4000;

        /// <summary>
        /// Fired by SetWindowVisible with (visible, keepVisible); the subscriber performs the
        /// actual show or hide.
        /// </summary>
        internal event Action<bool, bool> WindowVisible;

        /// <summary>
        /// Tick interval in milliseconds of the delayed-show timer; each tick re-runs
        /// CheckShowStatus.
        /// </summary>
        static readonly uint TIMER_DELAY = 200;
        private Tizen.NUI.Timer delayedShowTimer = null;
        
        /// <summary>
        /// Milliseconds a standby show waits in ShowAfterInterval before ForceToShow is posted.
        /// </summary>
        static readonly int STANDBY_SHOW_DELAY = 1 * 1000;
        /// <summary>
        /// Stays true until the first OnAppControlReceived reaches its end; while the marker file
        /// is also missing, CheckShowStatus treats the request as a cold boot.
        /// </summary>
        bool isFirstAppControl = true;
        /// <summary>
        /// Written only by OnPowerChange; OnAppControlReceived and ForceToShow branch on it.
        /// </summary>
        bool isStanbyMode = false;
        /// <summary>
        /// Set when a deferred standby show is queued and cleared by ShowAfterInterval after it
        /// posts, so at most one deferred show waits at a time.
        /// </summary>
        bool waitingStandByShow = false;

        /// <summary>
        /// Written by CheckAmbientMode on a background thread; CheckShowStatus reads it only after
        /// joining that thread.
        /// </summary>
        AmbientMode ambientMode = AmbientMode.Off;
        Thread checkAmbientModeThread = null;

        /// <summary>
        /// Lets only the first smarthub_key request that carries __NO_RAISE_WINDOW relaunch the
        /// app; later ones return Show.
        /// </summary>
        bool appControlByHomeKey = true;

        public CsfsShowController()
        {
            // Queries ambient mode in parallel with startup; the background cold-boot check joins
            // this thread before it reads the result.
            checkAmbientModeThread = new Thread(CheckAmbientMode);
            checkAmbientModeThread.Start();
        }

        ~CsfsShowController()
        {
            // Stops any pending delayed-show timer when the instance is finalized.
            delayedShowTimer?.Stop();
            delayedShowTimer = null;
        }

        private void CheckAmbientMode()
        {
            ambientMode = Deviced.GetAmbientMode();
        }

        #region FSPowerManager Listener
        /// <summary>
        /// Standby sets the flag. Active clears it and hides the window when the wakeup reason is
        /// KeyBTAmbient. Other states leave the flag as it was.
        /// </summary>
        public void OnPowerChange(FSPowerManager.State curState, FSPowerManager.State prevState)
        {
            switch (curState)
            {
                case FSPowerManager.State.Standby:
                    FSLogger.Error($"CurState: {FSLogger.GetEnumName(curState)}");
                    this.isStanbyMode = true;
                    break;
                case FSPowerManager.State.Active:
                    this.isStanbyMode = false;
                    PowerWakeupReason reson = Deviced.DevicePowerGetWakeupReason();
                    FSLogger.Error($"CurState: {FSLogger.GetEnumName(curState)} / WakeupReason: {FSLogger.GetEnumName(reson)}");
                    if (reson == PowerWakeupReason.KeyBTAmbient)
                    {
                        SetWindowVisible(visible: false);
                    }
                    break;
            }
        }

        /// <summary>
        /// Runs on a parallel task. It sleeps for userdata milliseconds (which must be a boxed
        /// int), posts ForceToShow with the same object through FSEventManager, and then clears
        /// waitingStandByShow so a later standby Show can queue again.
        /// </summary>
        private void ShowAfterInterval(object param)
        {
            FSLogger.Error($"ShowAfterInterval");
            var obj = (FSEventManager.Object)param;
            int interval = (int)obj.userdata;
            Thread.Sleep(interval);
            FSEventManager.Send<FSEventManager.Object>(ForceToShow, obj);
            waitingStandByShow = false;
        }

        /// <summary>
        /// Acts only while the TV is still in standby by this class's flag and the device power
        /// state is not Active, so a wakeup during the wait cancels the show. The param must be the
        /// object[] {visible, keepVisible} built in OnAppControlReceived.
        /// </summary>
        private void ForceToShow(FSEventManager.Object obj)
        {
            if (!this.isStanbyMode)
            {
                return;
            }
            PowerState state = Deviced.DevicePowerGetState();
            if (state == PowerState.Active)
            {
                FSLogger.Info($"Power is already {FSLogger.GetEnumName(state)} -> Skip ForceToShow");
                return;
            }

            bool visible = (bool)((object[])(obj.param))[0];
            bool keepVisible = (bool)((object[])(obj.param))[1];
            FSLogger.Error($"ForceToShow {visible}, {keepVisible}");
            SetWindowVisible(visible, keepVisible);
        }
        #endregion

        /// <summary>
        /// Checks whether the disclaimer was revised, then starts the delayed write of the
        /// first-screen-done marker.
        /// </summary>
        public void ShowFinished()
        {
            Singleton<Disclaimer>.GetInstance().CheckDisclaimerRevised();
            TriggerFirstScreenReady();
        }

        #region firstscreen 

        /// <summary>
        /// Returns at once if the file already exists. Otherwise it sets the shared vconf flag to
        /// 1, where a failure is only logged and the file is still written, and then creates the
        /// file. Any exception is logged, not thrown.
        /// </summary>
        public void CreateFirstscreenFile(string filename)
        {
            try
            {
                if (File.Exists(filename))
                {
                    FSLogger.Error($"File.Exists[{filename}]");
                    return;
                }

                try
                {
                    FSLogger.Error("set share_firstscreen_done");
                    Vconf.SetInt("memory/eden/share_firstscreen_done", 1);
                }
                catch(Exception e)
                {
                    FSLogger.Error(e.Message);
                }

                FSLogger.CheckTime(filename);

                Stream stream = File.Open(filename, FileMode.Create);

                // The empty using block disposes the writer, which closes the stream and leaves a
                // zero-length file.
                using (BinaryWriter writer = new BinaryWriter(stream))
                {
                }
                FSLogger.Info(filename + " is generated");
            }
            catch (Exception e)
            {
                FSLogger.Error(e);
            }
        }

        /// <summary>
        /// Once the marker exists, further calls start no thread. Calls made before it appears each
        /// start their own thread, and the existence check in CreateFirstscreenFile turns the later
        /// writes into no-ops.
        /// </summary>
        private void TriggerFirstScreenReady()
        {
            if (File.Exists("/tmp/firstscreen_done"))
            {
                FSLogger.Error($"File.Exists[/tmp/firstscreen_done]");
                return;
            }

            Thread fsDoneThread = new Thread(new ParameterizedThreadStart((unused) =>
            {
                FSThread.SetName("TriggerFSDone");
                FSLogger.Info($"Wait for CSFS Done {CSFS_DONE_DELAY}");
                Thread.Sleep(CSFS_DONE_DELAY);  // Give Delay Time to wait
                CreateFirstscreenFile("/tmp/firstscreen_done");
            }));
            fsDoneThread.Start();
        }
        #endregion

        /// <summary>
        /// Returns true only for a Show that is actually carried out or queued. In standby it
        /// returns false early when the power-off orientation does not match. Every other status
        /// returns false.
        /// </summary>
        public bool OnAppControlReceived(AppControlEventArgs e)
        {
            var showStatus = CheckShowStatus(e);
            bool autorelaunch = false;
            switch (showStatus)
            {
                case ShowStatus.Show:
                    if (isStanbyMode)
                    {
                        // A mode of "current" shows regardless of orientation. "portrait" needs
                        // orientation 0 or 2, and "landscape" needs 1 or 3. For example, portrait
                        // with orientation 1 returns without showing. Any other mode string falls
                        // through to the show.
                        string mode = Vconf.GetString("db/portland/poweroffmode");
                        if (!mode.Equals("current"))
                        {
                            int orientationVal;
                            FSConfigAdapter.GetInstance().GetConfigInt(FSConfigAdapter.IntKey.LAUNCH_ORIENTATION, out orientationVal);

                            FSLogger.Info($"powerOffMode={mode}, rotationState(0or2:portrait,1or3:landscape)={orientationVal}");

                            if ((mode.Equals("portrait") && (orientationVal != 0 && orientationVal != 2)) ||
                                (mode.Equals("landscape") && (orientationVal != 1 && orientationVal != 3)))
                            {
                                FSLogger.Error("Don't show CSFS by StandbyMode");
                                return autorelaunch;
                            }
                        }

                        FSLogger.Error("Show CSFS by StandbyMode");
                        // This caller is shown at once with keepVisible set. Every other caller
                        // gets one deferred show, and repeats are ignored while it waits.
                        if (e.CallerAppId == "com.quavilor.tv.aov-service")
                        {
                            FSLogger.Error("aov launch");
                            SetWindowVisible(true, true);
                        }
                        else
                        {
                            if (!waitingStandByShow)
                            {
                                waitingStandByShow = true;

                                FSParallelThread.Task(o =>
                                {
                                    // Passes 1000 ms as userdata and {visible=true,
                                    // keepVisible=true} as params for ForceToShow.
                                    ShowAfterInterval(new FSEventManager.Object(STANDBY_SHOW_DELAY, new object[] { true, true }));
                                    return null;
                                }, null, false, 5000);
                            }
                        }
                    }
                    else
                    {
                        SetWindowVisible(true);
                    }
                    autorelaunch = true;
                    break;

                case ShowStatus.ShowOnly:
                    // Raises the window directly, so no WindowVisible event is fired.
                    Tizen.NUI.Window.Instance.Show();
                    break;

                case ShowStatus.Hide:
                    SetWindowVisible(false);
                    break;

                case ShowStatus.DelayedShow:
                    RegisterDelayedShow();
                    break;
            }
            // After any control that gets this far, later requests no longer count as the first.
            isFirstAppControl = false;

            FSLogger.Error($"CSFS Show Status {FSLogger.GetEnumName(showStatus)}, ret {autorelaunch}");
            return autorelaunch;
        }

        /// <summary>
        /// Creates the timer once and reuses it. Stop followed by Start restarts the interval, so
        /// repeated DelayedShow requests do not stack. A failure to create the timer is only
        /// logged.
        /// </summary>
        private void RegisterDelayedShow()
        {
            FSLogger.Info("");

            try
            {
                if (delayedShowTimer == null)
                {
                    delayedShowTimer = new Tizen.NUI.Timer(TIMER_DELAY);
                    delayedShowTimer.Tick += (object source, Tizen.NUI.Timer.TickEventArgs args) =>
                    {
                        // Called with no app control, so only the boot and marker checks apply.
                        // The tick returns false to stop the timer once the result is Show, and
                        // true to keep polling.
                        ShowStatus newShowStatus = CheckShowStatus();

                        FSLogger.Error($"CSFS Show Status {FSLogger.GetEnumName(newShowStatus)}");

                        if (newShowStatus == ShowStatus.Show)
                        {
                            SetWindowVisible(true);
                            return false;
                        }
                        return true;
                    };
                }
                delayedShowTimer.Stop();
                delayedShowTimer.Start();
            }
            catch (Exception e)
            {
                FSLogger.Error($"Can't create timer {e.Message}");
            }
        }

        private void SetWindowVisible(bool visible, bool keepVisible = false)
        {
            WindowVisible(visible, keepVisible);
            FSLogger.Error($"SetWindowVisible {visible}, {keepVisible}");
        }

        /// <summary>
        /// Checks run in order and the first match wins. A null appControl skips all control-key
        /// checks and goes straight to the boot logic, which returns Show when nothing suppresses
        /// it.
        /// </summary>
        public ShowStatus CheckShowStatus(AppControlEventArgs appControl = null)
        {
            using (new CheckTime())
            {
                string entryPoint = null;
                if (appControl != null)
                {
                    if(appControl.control?.ContainsKey("entry_point") == true)
                    {
                        entryPoint = appControl.control["entry_point"];
                        // A multiview_key entry on a device without multiview support hides the
                        // window.
                        if (entryPoint == "multiview_key" && !GUIDef.IsMultiViewSupport)
                        {
                            return ShowStatus.Hide;
                        }
                    }

                    // The __NO_RAISE_WINDOW=enable branch decides on its own and never reaches the
                    // boot checks. A non-blank pause hides the window, livetv_enable keeps the
                    // current state, and smarthub_key relaunches the app once with ShowOnly and
                    // returns Show after that. Anything else returns ShowOnly.
                    if (appControl.control?.ContainsKey("__NO_RAISE_WINDOW") == true &&
                        appControl.control["__NO_RAISE_WINDOW"] == "enable")
                    {
                        // Keep Window Hidden/Shown State
                        FSLogger.Info($"[Keep State] __NO_RAISE_WINDOW : {appControl.control["__NO_RAISE_WINDOW"]}");

                        if (appControl.control?.ContainsKey("pause") == true)
                        {
                            FSLogger.Error($"[Hide] by {appControl.control["pause"]}");
                            // A blank pause value does not hide and falls through to the checks
                            // below.
                            if (!string.IsNullOrWhiteSpace(appControl.control["pause"]))
                            {
                                // Hide
                                return ShowStatus.Hide;
                            }
                        }

                        if (appControl.control?.ContainsKey("livetv_enable") == true)
                        {
                            FSLogger.Error($"[Keep State] by livetv_enable:{appControl.control["livetv_enable"]}");
                            return ShowStatus.None;
                        }

                        if (appControl.control?.ContainsKey("entry_point") == true &&
                            appControl.control["entry_point"] == "smarthub_key")
                        {
                            FSLogger.Debug($"appControlByHomeKey: {((appControlByHomeKey == true)? "T" : "F")}");
                            if (appControlByHomeKey)
                            {
                                appControlByHomeKey = false;

                                using (new CheckTime("Launch for Exit BG State"))
                                {
                                    var control = new Dictionary<string, string>()
                                    {
                                        { "entry_point", "smarthub_key" },
                                    };
                                    // Relaunches this package with the same smarthub_key entry
                                    // point.
                                    AppLauncher.LaunchApp(Globals.PACKAGE_ID, control, false);
                                }
                                return ShowStatus.ShowOnly;
                            }

                            return ShowStatus.Show;
                        }
                        return ShowStatus.ShowOnly;
                    } // end of if (appControl.control?.ContainsKey("__NO_RAISE_WINDOW") == true && appControl.control["__NO_RAISE_WINDOW"] == "enable")

                    // reset_cache
                    if (appControl.control?.ContainsKey("reset_cache") == true)
                    {
                        // reset_cache hides the window whatever its value.
                        FSLogger.Debug($"reset_cache do not show first screen value: {appControl.control["reset_cache"]}");
                        return ShowStatus.Hide;
                    }

                    // Control
                    if (appControl.control?.ContainsKey("entry_point") == true)
                    {
                        entryPoint = appControl.control["entry_point"];
                        FSLogger.Debug($"entry_point : {entryPoint}");
                    }


                    // An RPC-port connection request keeps the current state.
                    if (appControl.control?.ContainsKey("__K_RPC_PORT") == true)
                    {
                        // Response of Started_RPC
                        FSLogger.Debug($"[Keep State] Connecting requested by : {appControl.control["__K_RPC_PORT"]}");
                        return ShowStatus.None;
                    }

                    // Only the string value "1" counts; other values fall through.
                    if (appControl.control?.ContainsKey("icon_updated") == true &&
                        appControl.control["icon_updated"] == 1.ToString())
                    {
                        FSLogger.Error("[Keep State] Receive icon_updated from WAS.");
                        return ShowStatus.None;
                    }

                    // Either key on its own is enough to keep the current state.
                    if (appControl.control?.ContainsKey("disable_comp") == true ||
                        appControl.control?.ContainsKey("enable_comp") == true)
                    {
                        FSLogger.Error("[Keep State] Receive disable/enable_comp");
                        return ShowStatus.None;
                    }

                    if (appControl.control?.ContainsKey("no_show") == true)
                    {
                        // Only the exact string "true" keeps the state; any other value continues.
                        if (appControl.control["no_show"] == "true")
                        {
                            FSLogger.Error("[Keep State] no_show : true");
                            return ShowStatus.None;
                        }
                    }

                    if(appControl.control?.ContainsKey("__K_EX_LOWER_SHOW_BELOW") == true)
                    {
                        FSLogger.Error($"[ShowOnly] Lower show below {appControl.control["__K_EX_LOWER_SHOW_BELOW"]}");
                        return ShowStatus.ShowOnly;
                    }

                    if(appControl.control?.ContainsKey("pause") == true)
                    {
                        FSLogger.Error($"[Hide] by {appControl.control["pause"]}");
                        if (!string.IsNullOrWhiteSpace(appControl.control["pause"]))
                        {
                            // Hide
                            return ShowStatus.Hide;
                        }
                    }

                    // resume keeps the state when auto start is off or the value is blank.
                    // Otherwise it falls through to the boot checks, which usually end in Show.
                    if(appControl.control?.ContainsKey("resume") == true)
                    {
                        FSLogger.Error($"[Show] by {appControl.control["resume"]}");
                        FSConfigAdapter.GetInstance().GetConfigInt(FSConfigAdapter.IntKey.AUTOSTART, out int autoStart);
                        FSLogger.Error("auto_start = " + autoStart);
                        // Show - Do not change auto-start setting
                        if (autoStart == 0 || string.IsNullOrWhiteSpace(appControl.control["resume"]))
                        {
                            // Keep hidden status
                            return ShowStatus.None;
                        }
                    }
                }

                // The marker is missing until TriggerFirstScreenReady has written it during this
                // boot.
                var isFirstExcution = !File.Exists("/tmp/firstscreen_done");

                FSLogger.Debug($"entryPoint :  {entryPoint}, isFirstExcution : {isFirstExcution}, isFirstAppControl : {isFirstAppControl}");

                // This child proc is started by booting manager
                bool isLaunchByBootManager = (entryPoint != null) && (entryPoint == "booting");
                // && binds tighter than ||, so this is (no marker and first control) or an entry
                // point of cold_booting. For example, with the marker present, a cold_booting
                // entry still makes isColdboot true.
                bool isColdboot = isFirstExcution && isFirstAppControl || entryPoint != null && entryPoint == "cold_booting";
                // An instant-on is the same as a launch by the boot manager, which is entry point
                // "booting".
                bool isInstantOn = isLaunchByBootManager;

                if (isColdboot)
                {
                    try
                    {
                        // On cold boot, if a recent app whose id contains the substring is in the
                        // foreground, the window is hidden. Errors while reading an app's state
                        // are logged and the scan goes on.
                        IEnumerable<RecentApplicationInfo> recentlyUsedApps = ApplicationManager.GetRecentApplications();
                        if (recentlyUsedApps != null)
                        {
                            foreach (var appInfo in recentlyUsedApps)
                            {
                                if (appInfo.ApplicationId.Contains("org.tizen.webappservice-commui"))
                                {
                                    ApplicationRunningContext appCtx = null;

                                    try
                                    {
                                        using (appCtx = new ApplicationRunningContext(appInfo.ApplicationId))
                                        {
                                            if (appCtx.State == ApplicationRunningContext.AppState.Foreground)
                                            {
                                                return ShowStatus.Hide;
                                            }
                                        }
                                    }
                                    catch (Exception e)
                                    {
                                        FSLogger.Error(e);
                                    }

                                    if (appCtx == null)
                                    {
                                        FSLogger.Debug($"\"==> {appInfo.ApplicationId} / ctx is null ");
                                    }
                                    else
                                    {
                                        FSLogger.Debug($"\"==> {appInfo.ApplicationId} / {FSLogger.GetEnumName(appCtx.State)}");
                                    }

                                } // end of if (appInfo.ApplicationId.Contains("org.tizen.webappservice-commui"))
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        FSLogger.Error(e);
                    }
                }

                FSLogger.Error($"isLaunchByBootManager {(isLaunchByBootManager ? "T" : "F")}, " +
                    $"isColdboot {(isColdboot ? "T" : "F")}, " +
                    $"isInstantOn {(isInstantOn ? "T" : "F")}");

                // Cold-boot suppressions, checked in order: wizard pending (Hide), quick USB
                // booting (None), ambient-key wakeup (Hide), background launch in ambient mode on
                // a non-projector (Hide), and another main app already current (Hide). Each path
                // still calls TriggerFirstScreenReady, so the marker is written even though
                // nothing is shown.
                if (isColdboot)
                {
                    FSConfigAdapter.GetInstance().GetConfigInt(FSConfigAdapter.IntKey.ACTIVATE_WIZARD_SYS, out int needWizard);
                    // Wizard is On : Don't show CSFS window by wizard 
                    if (needWizard != 0)
                    {
                        FSLogger.Error("Don't show CSFS window because of needWizard");

                        TriggerFirstScreenReady();
                        return ShowStatus.Hide;
                    }

                    // faseUsbBooting is Enabled : Don't show CSFS window for quick usb booting. 
                    int faseUsbBooting = system_info.GetInt(SystemInfoKeye.QUICK_USB_BOOTING);
                    if (faseUsbBooting == 1)
                    {
                        FSLogger.Error("Don't show CSFS window because of enabled faseUsbBooting");

                        TriggerFirstScreenReady();
                        return ShowStatus.None;
                    }

                    var wakeupReason = Deviced.DevicePowerGetWakeupReason();
                    if (wakeupReason == PowerWakeupReason.KeyBTAmbient)
                    {
                        FSLogger.Error("Don't show CSFS window because of WakeupReason(KeyBTAmbient)");
                        TriggerFirstScreenReady();
                        return ShowStatus.Hide;
                    }

                    if (appControl?.control?.ContainsKey("__K_BG_LAUNCH") == true &&
                        appControl.control["__K_BG_LAUNCH"] == "enable")
                    {
                        // The join waits until the constructor's thread has stored ambientMode.
                        // Setting the field to null makes later calls skip the join.
                        checkAmbientModeThread?.Join();
                        checkAmbientModeThread = null;
                        FSLogger.Error($"ambientMode : {FSLogger.GetEnumName(ambientMode)}");
                        if (ambientMode == AmbientMode.On && !FSSystemProperty.IsProjector)
                        {
                            TriggerFirstScreenReady();
                            return ShowStatus.Hide;
                        }
                    }

                    // Check already running main
                    string mainAppId = AppOperation.GetCurrentApp(AppControlOperations.Main);
                    FSLogger.Debug($"mainAppId = {mainAppId}");
                    // An empty id, or this app's own id, means no other main app is in front.
                    if (!string.IsNullOrEmpty(mainAppId) && mainAppId != "com.quavilor.tv.csfs")
                    {
                        TriggerFirstScreenReady();
                        return ShowStatus.Hide;
                    }
                }

                // On a cold boot or instant-on with auto start off, the current state is kept and
                // the marker is still written.
                if (isColdboot || isInstantOn)
                {
                    FSConfigAdapter.GetInstance().GetConfigInt(FSConfigAdapter.IntKey.AUTOSTART, out int autoStart);
                    FSLogger.Error("auto_start = " + autoStart);
                    if ((isColdboot || isInstantOn) && autoStart == 0)
                    {
                        // AUTO START Off : Don't show CSFS window by Auto Start Off
                        FSLogger.Error("Don't show CSFS window because of disabled autoStart");

                        TriggerFirstScreenReady();
                        return ShowStatus.None;
                    }
                }

                // Anything not suppressed above shows the window.
                return ShowStatus.Show;
            }
        }
    }
}
