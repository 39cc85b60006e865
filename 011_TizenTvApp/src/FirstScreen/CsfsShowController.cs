/*
 * Decides whether the first-screen window is raised, hidden, shown without raising or left as is,
 * driven by app-control requests, BPI events, power-state changes and a timer. CheckShowStatus
 * turns app-control keys and boot conditions (a ready marker file, entry point, foreground apps,
 * setup wizard, fast USB booting, wakeup reason, auto start) into a ShowStatus, and
 * OnAppControlReceived or OnTimer acts on it through SetWindowVisible. In standby, a Show request
 * is deferred: a worker task sleeps, then posts ForceToShow through FSEventManager, which shows
 * only if the device is still in standby. The marker files /tmp/firstscreen_ready and, about 4 s
 * later, /tmp/firstscreen_done are written on the BPI Show event or when a cold boot suppresses
 * the window. The fields isStanbyMode, waitingStandByShow, isFirstAppControl and timer carry state
 * between these calls.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using Tizen.Applications;
using Tizen.NUI;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.BPI.Library;
using ITimer = Tizen.TV.Service.CoBA.BPI.Library.ITimer;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core.Util;
using Tizen.TV.Service.CoBA2.BPI;
using Tizen.TV.System;
using Tizen.TV.System.Manager;

namespace Tizen.Tv.App.FirstScreen
{
    /// <summary>
    /// Singleton with a private constructor; it is the timer handler (OnTimer), the power listener
    /// (OnPowerChange) and the BPI listener (OnBPIEvent) at once.
    /// </summary>
    public class CsfsShowController : Singleton<CsfsShowController>, ITimer,
                                      FSPowerManager.IListener, OnBPIListener
    {
        /// <summary>
        /// Milliseconds between writing the ready marker and the done marker.
        /// </summary>
        private static readonly int CSFS_DONE_DELAY = 4000;
        /// <summary>
        /// Interval of the recheck timer started by RegisterDelayedShow.
        /// </summary>
        private static readonly uint TIMER_DELAY = 200;  // ms
        /// <summary>
        /// Milliseconds a standby Show waits before ForceToShow is posted.
        /// </summary>
        private static readonly int STANDBY_SHOW_DELAY = 1000; // 1s

        BPIBase2 bpi;
        CSTimer timer = null;
        /// <summary>
        /// True until the first OnAppControlReceived completes; together with a missing ready
        /// marker it marks a cold boot.
        /// </summary>
        bool isFirstAppControl = true;
        /// <summary>
        /// Set by OnPowerChange; while true, a Show is deferred instead of applied at once.
        /// </summary>
        private bool isStanbyMode = false;
        /// <summary>
        /// Keeps more than one deferred standby show from being scheduled; ShowAfterInterval clears
        /// it after posting.
        /// </summary>
        private bool waitingStandByShow = false;
        FSPowerManager powerManager = null;

        /// <summary>
        /// None means the window state is left untouched; OnAppControlReceived has no case for it.
        /// </summary>
        public enum ShowStatus
        {
            Hide = 0,
            Show,
            ShowOnly,
            DelayedShow,
            None
        };

        /// <summary>
        /// Registers with BPI and the power manager; the finalizer undoes both registrations.
        /// </summary>
        private CsfsShowController()
        {
            bpi = BPIFactory2.GetInstance();
            bpi.RegisterEvent(this);
            powerManager = new FSPowerManager();
            powerManager.SetListener(this);
        }

        ~CsfsShowController()
        {
            powerManager.RemoveListener(this);
            powerManager = null;
            timer = null;
            bpi.UnregisterEvent(this);
            bpi = null;
        }

        /// <summary>
        /// Only STANDBY and POWER_ON change state; on power-on caused by the Bluetooth ambient key
        /// the window is hidden instead of shown.
        /// </summary>
        public void OnPowerChange(FSPowerManager.State curState, FSPowerManager.State prevState)
        {
            switch (curState)
            {
                case FSPowerManager.State.STANDBY:
                    FSLogger.Error(string.Format("CurState : {0}", curState));
                    isStanbyMode = true;
                    break;

                case FSPowerManager.State.POWER_ON:
                    isStanbyMode = false;

                    PowerWakeupReason wakeupReason = Deviced.DevicePowerGetWakeupReason();

                    FSLogger.Error(string.Format("CurState : {0} / WakeupReason : {1}", curState,
                                wakeupReason));
                    if (wakeupReason == PowerWakeupReason.KEY_BT_AMBIENT)
                    {
                        SetWindowVisible(false);
                    }
                    break;
            }
        }

        /// <summary>
        /// Runs on a worker thread, so the blocking sleep does not stall the caller; userdata holds
        /// the delay in ms and param the show arguments, which are passed on unchanged.
        /// </summary>
        void ShowAfterInterval(object param)
        {
            FSLogger.Error("ShowAfterInterval");

            var obj = (FSEventManager.Object)param;
            var sleeptime = (int)obj.userdata;

            Thread.Sleep(sleeptime);

            FSEventManager.Send((FSEventManager.Object objparam) =>
            {
                ForceToShow(objparam);
            }, obj);

            waitingStandByShow = false;
        }

        /// <summary>
        /// Skips the show if the device left standby during the delay; args is {visible,
        /// keepVisible}, both true when scheduled from OnAppControlReceived.
        /// </summary>
        void ForceToShow(FSEventManager.Object obj)
        {
            if (!isStanbyMode)
            {
                return;
            }

            var args = (object[])obj.param;

            var visible = (bool)args[0];
            var keepVisible = (bool)args[1];

            FSLogger.Error(string.Format("ForceToShow {0}, {1}", visible, keepVisible));

            SetWindowVisible(visible, keepVisible);
        }

        /// <summary>
        /// Only the Show event is acted on: the disclaimer revision is checked, then the marker
        /// files are written.
        /// </summary>
        public void OnBPIEvent(BPIEvent e)
        {
            FSLogger.Debug(string.Format("[Event Received] {0}", e));
            switch (e)
            {
                default:
                    break;
                case BPIEvent.Show:
                    Singleton<Disclaimer>.GetInstance().CheckDisclaimerRevised();
                    TriggerFirstScreenReady();
                    break;
            }
        }

        /// <summary>
        /// Creates an empty file only if it does not yet exist; any exception is logged and
        /// swallowed, so callers never see a failure.
        /// </summary>
        public void CreateFirstscreenFile(string filename)
        {
            try
            {
                if (File.Exists(filename))
                {
                    return;
                }
                FSLogger.CheckTime(filename);
                // Disposing the writer also closes this stream, leaving a zero-length file.
                Stream stream = File.Open(filename, FileMode.Create);
                using (var writer = new BinaryWriter(stream))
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
        /// Writes the ready marker, then schedules the done marker unless it already exists.
        /// </summary>
        void TriggerFirstScreenReady()
        {
            CreateFirstscreenFile("/tmp/firstscreen_ready");

            if (File.Exists("/tmp/firstscreen_done"))
            {
                return;
            }
            // A separate thread sleeps 4000 ms so the caller returns immediately and the done
            // marker appears about 4 s after the ready marker.
            var t = new Thread((unused) =>
            {
                FSThread.SetName("TriggerFSDone");

                FSLogger.Info(string.Format("Wait for CSFS Done {0}", CSFS_DONE_DELAY));
                Thread.Sleep(CSFS_DONE_DELAY);
                CreateFirstscreenFile("/tmp/firstscreen_done");
            });
            t.Start();
        }

        /// <summary>
        /// Returns true only for Show, including a deferred standby show; the portrait/landscape
        /// rejection returns early and leaves isFirstAppControl unchanged.
        /// </summary>
        public bool OnAppControlReceived(AppControlEventArgs e)
        {
            var showStatus = CheckShowStatus(e);
            bool ret = false;
            switch (showStatus)
            {
                case ShowStatus.Show:
                    if (isStanbyMode)
                    {
                        // "current" skips the orientation check; "portrait" needs rotationState 2
                        // and "landscape" needs 1, e.g. portrait with rotationState 1 suppresses
                        // the window and returns false; any other value passes.
                        var powerOffMode = Vconf.GetString("db/portland/poweroffmode");

                        if (!powerOffMode.Equals("current"))
                        {
                            int rotationState;
                            FSConfigAdapter.GetInstance().GetConfigInt(FSConfigAdapter.IntKey.RotationState,
                                                                       out rotationState);
                            FSLogger.Info(string.Format("powerOffMode={0}, rotationState(2:portrait,1:landscape)={1}",
                                          powerOffMode, rotationState));

                            if ((powerOffMode.Equals("portrait") && rotationState != 2) ||
                                (powerOffMode.Equals("landscape") && rotationState != 1))
                            {
                                FSLogger.Error("Don't show CSFS by StandbyMode");
                                return ret;
                            }
                        }
                        FSLogger.Error("Show CSFS by StandbyMode");

                        // A Show arriving while a deferred show is pending schedules nothing new
                        // but still returns true.
                        if (!waitingStandByShow)
                        {
                            waitingStandByShow = true;
                            FSParallelThread.Task(new WorkerTask((object param) =>
                            {
                                // Deferred show: wait STANDBY_SHOW_DELAY (1000 ms), then
                                // ForceToShow with visible=true and keepVisible=true.
                                ShowAfterInterval(new FSEventManager.Object(STANDBY_SHOW_DELAY,
                                    new object[] { true, true }));
                                return null;
                            }), null, false, 5000);
                        }
                    }
                    else
                    {
                        SetWindowVisible(true);
                    }
                    ret = true;
                    break;
                // Raises the NUI window directly instead of going through BPI, and ret stays
                // false.
                case ShowStatus.ShowOnly:
                    Window.Instance.Show();
                    break;
                case ShowStatus.Hide:
                    SetWindowVisible(false);
                    break;
                case ShowStatus.DelayedShow:
                    RegisterDelayedShow();
                    break;
            }
            isFirstAppControl = false;
            FSLogger.Error(string.Format("CSFS Show Status {0}, ret {1}", showStatus, ret));
            return ret;
        }

        /// <summary>
        /// The timer is created on the first call with a 200 ms interval and this as handler; later
        /// calls stop and restart it, so repeated registration restarts the countdown. Creation
        /// errors are logged only.
        /// </summary>
        public void RegisterDelayedShow()
        {
            FSLogger.Info(string.Format("Register timer: interval [{0} ms]", TIMER_DELAY));
            try
            {
                if (timer == null)
                {
                    timer = BPIFactory2.GetInstance().GetLibrary().GetTimer(TIMER_DELAY);
                    timer.SetHandler(this);
                }
                else
                {
                    timer.Stop();
                }
                timer.Start("RegisterDelayedShow");
            }
            catch (Exception e)
            {
                FSLogger.Error("Can't create timer " + e.Message);
            }
        }

        /// <summary>
        /// Rechecks without app-control data; once the status is Show the window is shown and false
        /// is returned, every other status returns true.
        /// </summary>
        public bool OnTimer()
        {
            // recheck
            var showStatus = CheckShowStatus();
            FSLogger.Error(string.Format("CSFS Show Status {0}", showStatus));

            switch (showStatus)
            {
                case ShowStatus.Show:
                    SetWindowVisible(true);
                    return false;
                case ShowStatus.Hide:
                    break;
                case ShowStatus.ShowOnly:
                    break;
                case ShowStatus.DelayedShow:
                    break;
            }
            return true;
        }

        /// <summary>
        /// keepVisible defaults to false; both flags are passed to BPI as given.
        /// </summary>
        void SetWindowVisible(bool visible, bool keepVisible = false)
        {
            bpi.SetWindowVisible(visible, keepVisible);
            FSLogger.Error(string.Format("SetWindowVisible {0}, {1}", visible, keepVisible));
        }

        /// <summary>
        /// App-control keys are checked first and the first match wins: __NO_RAISE_WINDOW=enable
        /// gives ShowOnly, reset_cache gives Hide, entry_point is only recorded. Then __K_RPC_PORT,
        /// icon_updated=1 or disable/enable_comp give None, __K_EX_LOWER_SHOW_BELOW gives ShowOnly,
        /// and a non-blank pause gives Hide.
        /// </summary>
        public ShowStatus CheckShowStatus(AppControlEventArgs appControl = null)
        {
            using (new CheckTime("CheckShowStatus"))
            {
                // Check event
                string entryPoint = null;

                if (appControl != null)
                {
                    // __NO_RAISE_WINDOW with any value other than "enable" falls through to the
                    // next checks.
                    if (appControl.control?.ContainsKey("__NO_RAISE_WINDOW") == true &&
                        appControl.control["__NO_RAISE_WINDOW"] == "enable")
                    {
                        FSLogger.Info("[Keep State] __NO_RAISE_WINDOW : " +
                                      appControl.control["__NO_RAISE_WINDOW"]);
                        return ShowStatus.ShowOnly;
                    }
                    else if (appControl.control?.ContainsKey("reset_cache") == true)
                    {
                        FSLogger.Debug("reset_cache do not show first screen value: " +
                                       appControl.control["reset_cache"]);
                        return ShowStatus.Hide;
                    }
                    else if (appControl.control?.ContainsKey("entry_point") == true)
                    {
                        entryPoint = appControl.control["entry_point"];
                        FSLogger.Debug("entry_point : " + entryPoint);
                    }

                    if (appControl.control?.ContainsKey("__K_RPC_PORT") == true)
                    {
                        FSLogger.Debug("[Keep State] Connecting requested by :" +
                                       appControl.control["__K_RPC_PORT"]);
                        return ShowStatus.None;
                    }
                    else if (appControl.control?.ContainsKey("icon_updated") == true &&
                             appControl.control["icon_updated"] == "1")
                    {
                        FSLogger.Error("[Keep State] Receive icon_updated from WAS.");
                        return ShowStatus.None;
                    }
                    else if (appControl.control?.ContainsKey("disable_comp") == true ||
                             appControl.control?.ContainsKey("enable_comp") == true)
                    {
                        FSLogger.Error("[Keep State] Receive disable/enable_comp");
                        return ShowStatus.None;
                    }
                    else if (appControl.control?.ContainsKey("__K_EX_LOWER_SHOW_BELOW") == true)
                    {
                        FSLogger.Error("[ShowOnly] Lower show below " +
                                       appControl.control["__K_EX_LOWER_SHOW_BELOW"]);
                        return ShowStatus.ShowOnly;
                    }
                    else if (appControl.control?.ContainsKey("pause") == true)
                    {
                        FSLogger.Error("[Hide] by " + appControl.control["pause"]);
                        // A blank pause value is not a hide request and falls through to the boot
                        // checks.
                        if (!String.IsNullOrWhiteSpace(appControl.control["pause"]))
                        {
                            return ShowStatus.Hide;
                        }
                    }
                }
                // The ready marker lives in /tmp and is written by TriggerFirstScreenReady, so its
                // absence means the first screen has not been readied since /tmp was last emptied.
                bool isFirstExcution = !File.Exists("/tmp/firstscreen_ready");

                FSLogger.Debug(string.Format("entryPoint : {0}, isFirstExcution : {1}, isFirstAppControl : {2}",
                               entryPoint,
                               isFirstExcution,
                               isFirstAppControl));

                bool isLaunchByBootManager = entryPoint != null && entryPoint == "booting";
                // Cold boot is the first app control before any ready marker, or an explicit
                // cold_booting entry point; "booting" marks instant on. Example:
                // entry_point=booting with the marker present gives isColdboot false, isInstantOn
                // true, so only the auto-start check applies.
                bool isColdboot = (isFirstExcution && isFirstAppControl) ||
                                  (entryPoint != null && entryPoint == "cold_booting");
                bool isInstantOn = isLaunchByBootManager;

                if (isColdboot)
                {
                    try
                    {
                        // On cold boot, a foreground app whose ID contains this name hides the
                        // window; a failure for one app is logged and the loop goes on.
                        var apps = ApplicationManager.GetRecentApplications();
                        if (apps != null)
                        {
                            foreach (var app in apps)
                            {
                                if (app.ApplicationId.Contains("org.tizen.webappservice-commui"))
                                {
                                    ApplicationRunningContext ctx = null;
                                    try
                                    {
                                        using (ctx = new ApplicationRunningContext(app.ApplicationId))
                                        {
                                            if (ctx.State == ApplicationRunningContext.AppState.Foreground)
                                            {
                                                return ShowStatus.Hide;
                                            }
                                        }
                                    }
                                    catch (Exception e)
                                    {
                                        FSLogger.Error(e);
                                    }
                                    // ctx is null here if its constructor threw.
                                    FSLogger.Debug(string.Format("==> {0} / {1}", app.ApplicationId, ctx?.State));
                                }
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        FSLogger.Error(e);
                    }
                }

                FSLogger.Error(string.Format("isLaunchByBootManager {0}, isColdboot {1}, isInstantOn {2}",
                               isLaunchByBootManager, isColdboot, isInstantOn));
                // Cold-boot vetoes, checked in this order; each writes the marker files itself
                // before returning. Fast USB booting returns None rather than Hide, leaving the
                // window as is.
                if (isColdboot)
                {
                    int needWizard;
                    FSConfigAdapter.GetInstance().GetConfigInt(FSConfigAdapter.IntKey.NeedSetupWizard, out needWizard);
                    if (needWizard != 0)
                    {
                        FSLogger.Error("Don't show CSFS window because of needWizard");
                        TriggerFirstScreenReady();
                        return ShowStatus.Hide;
                    }

                    int faseUsbBooting = Tizen.TV.System.Config.system_info.GetInt(Tizen.TV.System.Config.SystemInfoKeye.FACT_OPTION_FAST_USB_BOOTING);
                    if (faseUsbBooting == 1)
                    {
                        FSLogger.Error("Don't show CSFS window because of enabled faseUsbBooting");
                        TriggerFirstScreenReady();
                        return ShowStatus.None;
                    }

                    if (Deviced.DevicePowerGetWakeupReason() == PowerWakeupReason.KEY_BT_AMBIENT)
                    {
                        FSLogger.Error("Don't show CSFS window because of WakeupReason(KeyBTAmbient)");
                        TriggerFirstScreenReady();
                        return ShowStatus.Hide;
                    }
                }

                // With auto start disabled (0), neither cold boot nor instant on shows the window;
                // a plain resume skips this check.
                if (isColdboot || isInstantOn)
                {
                    int autoStart;
                    FSConfigAdapter.GetInstance().GetConfigInt(FSConfigAdapter.IntKey.SmartHubAutoStart, out autoStart);
                    FSLogger.Error(string.Format("auto_start = {0}", autoStart));

                    if ((isColdboot || isInstantOn) && autoStart == 0)
                    {
                        FSLogger.Error("Don't show CSFS window because of disabled autoStart");
                        TriggerFirstScreenReady();
                        return ShowStatus.None;
                    }
                }

                // Anything not vetoed above is shown.
                return ShowStatus.Show;
            }
        }
    }
}
