/*
 * Drives the Avoc new-home flag and the panel mute when the full-screen home view is shown or
 * left. ResigterEventForAvoc turns Avoc home on at once in two cases: this package already holds
 * the full-screen app id, or the device is in standby. Otherwise it subscribes to that config key
 * so OnChange can turn it on later. ExitFullHome turns the flag off, tries a panel mute and may
 * deactivate an HDMI-like source, all on a background task. ReapplyResolution polls
 * waitingCheckResolution until that task ends and then reapplies resolution if the mute asked for
 * it. The fields are shared between the caller's thread and these tasks.
 */
using System;
using System.Text;
using System.Threading.Tasks;
using Tizen.TV.Broadcast.TVService;
using Tizen.TV.Broadcast.TVService.API.Interface;
using Tizen.TV.Broadcast.TVService.Types;
using Tizen.TV.Service.CoBA.BusinessData;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.ViewPlugin.Common;
using Tizen.TV.Service.ViewPlugin.Page;

namespace Tizen.Tv.App.CoBA.Edenview.NUI
{
    /// <summary>
    /// One shared instance, registered as a string-config listener so OnChange can react to the
    /// full-screen app id.
    /// </summary>
    internal class FSAVMuteControl : Singleton<FSAVMuteControl>, IConfigStrListener
    {
        /// <summary>
        /// Created on first use by IgnoreAvocNewHomeOff.
        /// </summary>
        private FSPowerManager pm = null;
        /// <summary>
        /// True while subscribed to FULLSCREEN_APP_ID; it keeps register and unregister from
        /// running twice.
        /// </summary>
        private bool vconfCallbackRegistered = false;
        /// <summary>
        /// Copied at registration; when true, the next OnChange turns Avoc home on whatever the new
        /// app id is.
        /// </summary>
        private bool needUnmute = false;
        /// <summary>
        /// Source name as text, cached by the first AvocSettingForHome(1) that finds it null;
        /// ExitFullHome checks it for HDMI, USB_C or DisplayPort.
        /// </summary>
        internal string CurrentSource = null;
        /// <summary>
        /// Run through FSEventManager when an unpaused ExitFullHome reports that the panel was
        /// muted.
        /// </summary>
        internal Action PanelMute = null;

        public void OnChange(FSConfigAdapter.StrKey key, string changedValue)
        {
            // Other string keys are ignored.
            if (key != FSConfigAdapter.StrKey.FULLSCREEN_APP_ID) return;

            FSLogger.InfoC("fullscreen_app:%s1, needUnmute:%s2", changedValue, needUnmute ? "T" : "F");
            // Acts in two cases: passthrough mode is shown and the full-screen app becomes this
            // package, or registration asked for an unconditional unmute. Unsubscribing first
            // makes this a one-shot.
            if ((CurrentState.GetShowModeState(CurrentState.CurrentMode) == ShowModeState.PASSTHROUGH && changedValue == Globals.PACKAGE_ID) || needUnmute == true)
            {
                UnresigterEventForAvoc();
                AvocSettingForHome(1);
                needUnmute = false;
            }
        }

        /// <summary>
        /// If home is already full-screen or isStandby is true, Avoc home is set on without
        /// subscribing. Otherwise it subscribes once; a second call while subscribed leaves
        /// needUnmute as it was.
        /// </summary>
        internal void ResigterEventForAvoc(bool needUnmute = false, bool isStandby = false)
        {
            FSConfigAdapter.GetInstance().GetConfigStr(FSConfigAdapter.StrKey.FULLSCREEN_APP_ID, out string curr);

            if (curr == Globals.PACKAGE_ID || true == isStandby)
            {
                AvocSettingForHome(1);
                return;
            }

            if (vconfCallbackRegistered == false)
            {
                FSLogger.InfoC("register fullscreen_appid callback for Avoc");
                FSConfigAdapter.GetInstance().RegisterConfigStrChanged(FSConfigAdapter.StrKey.FULLSCREEN_APP_ID, this);
                vconfCallbackRegistered = true;
                this.needUnmute = needUnmute;
            }
        }
        /// <summary>
        /// Drops the subscription only when one is held, so repeated calls do nothing extra.
        /// </summary>
        private void UnresigterEventForAvoc()
        {
            if (vconfCallbackRegistered == true)
            {
                FSLogger.InfoC("unregister fullscreen_appid callback for Avoc");
                FSConfigAdapter.GetInstance().UnregisterConfigStrChanged(FSConfigAdapter.StrKey.FULLSCREEN_APP_ID, this);
                vconfCallbackRegistered = false;
            }
        }

        /// <summary>
        /// onoff 1 turns Avoc new home on and 0 turns it off; any other value only logs. force
        /// skips the passthrough check. Exceptions are logged, not rethrown.
        /// </summary>
        private void AvocSettingForHome(int onoff, bool force = false)
        {
            try
            {
                FSLogger.ErrorC("AvocSettingForHome - %d1, %s1, %s2", onoff, FSLogger.GetEnumName(CurrentState.CurrentMode), (force == true) ? "T" : "F");
                if (onoff == 1)
                {
                    // If the source query fails, CurrentSource stays null and the query is retried
                    // on the next call.
                    if (CurrentSource == null)
                    {
                        using (ISourceControl sc = TVServiceAPI.Instance().CreateSourceControl())
                        {
                            Source src = Source.Undefined;
                            if (sc.GetCurrentSourceInfo(ref src) == (int)API.TVAPIError.NONE)
                            {
                                CurrentSource = src.ToString();
                            }
                            FSLogger.InfoC("current_source : %s1", CurrentSource);
                        }
                    }

                    if (CurrentState.GetShowModeState(CurrentState.CurrentMode) == ShowModeState.PASSTHROUGH || force == true)
                    {
                        bool pass = false;
                        // The Avoc call runs on a worker task. The loop waits up to 10 polls of 10
                        // ms for pass, which the task sets just before calling, so it waits for
                        // the task to start, not to finish. The logged dt is the number of polls
                        // left.
                        global::System.Threading.Tasks.Task.Run(() =>
                        {
                            FSLogger.InfoC("call AvocSetNewHome(1)");
                            pass = true;
                            Tizen.TV.System.Avoc.Avocd.AvocSetNewHome(onoff);
                        });
                        int dt = 10;
                        while (pass == false && dt > 0)
                        {
                            global::System.Threading.Tasks.Task.Delay(10).Wait();
                            dt--;
                        }
                        FSLogger.InfoC("end (wait=%d1)", dt);
                    }
                }
                else if (onoff == 0)
                {
                    // Turning off always ends the subscription, even when the Avoc call below is
                    // skipped.
                    UnresigterEventForAvoc();
                    if (IgnoreAvocNewHomeOff() == false)
                    {
                        // In passthrough mode the flag stays on unless force is set.
                        if (CurrentState.GetShowModeState(CurrentState.CurrentMode) != ShowModeState.PASSTHROUGH || force == true)
                        {
                            FSLogger.InfoC("call AvocSetNewHome(0)");
                            Tizen.TV.System.Avoc.Avocd.AvocSetNewHome(onoff);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                FSLogger.Exception(e);
            }
        }
        /// <summary>
        /// Returns true only when power is ON, IS_ACTIVATED is 1, and either CURRENT_AC_POWER is 0
        /// or the vconf boot-app string is null or empty. For example, active=1, isAC=1 and an
        /// empty bootApp give true.
        /// </summary>
        private bool IgnoreAvocNewHomeOff()
        {
            if (pm == null) pm = new FSPowerManager();

            if (pm.PowerState() == FSPowerManager.State.ON)
            {
                FSConfigAdapter.GetInstance().GetConfigInt(FSConfigAdapter.IntKey.IS_ACTIVATED, out int active);
                FSConfigAdapter.GetInstance().GetConfigInt(FSConfigAdapter.IntKey.CURRENT_AC_POWER, out int isAC);
                string bootApp = Tizen.TV.System.Vconf.GetString("db/volt/last_service_app_booting");
                if (active == 1 && (isAC == 0 || String.IsNullOrEmpty(bootApp) == true))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Set before ExitFullHome starts its task and cleared when the task ends;
        /// ReapplyResolution polls it.
        /// </summary>
        bool waitingCheckResolution = false;
        /// <summary>
        /// Result of TrySetPanelMute; read and then cleared by ReapplyResolution.
        /// </summary>
        bool needCallResolution = false;
        /// <summary>
        /// Set when the cached source is HDMI-like; cleared after the paused exit task checks it.
        /// </summary>
        bool needDeactivateSource = false;

        /// <summary>
        /// With pause true, it first unsubscribes and turns Avoc on if still subscribed, then turns
        /// Avoc off with force in a task and may deactivate the source. With pause false, the task
        /// panel-mutes, fires PanelMute if muted, and turns Avoc off without force.
        /// </summary>
        internal void ExitFullHome(bool pause = true)
        {
            // unmute
            if (pause == true)
            {
                if (vconfCallbackRegistered == true)
                {
                    UnresigterEventForAvoc();
                    AvocSettingForHome(1);
                }

                if (String.IsNullOrEmpty(CurrentSource) == false)
                {
                    if (CurrentSource.StartsWith("HDMI") || CurrentSource.Equals("USB_C") || CurrentSource.Equals("DisplayPort"))
                    {
                        FSLogger.InfoC("pre_source : %s1 -> request DeactivateSource for avoc", CurrentSource);
                        needDeactivateSource = true;
                    }
                }
            }

            waitingCheckResolution = true;
            global::System.Threading.Tasks.Task.Run(() =>
            {
                if (pause == true)
                {
                    needCallResolution = Singleton<TVServiceController>.GetInstance().TrySetPanelMute(out bool run, false);
                    {
                        AvocSettingForHome(0, true);
                        // The source is deactivated only when no resolution reapply is pending and
                        // the viewer app is not in the foreground. A missing viewer app surfaces
                        // as InvalidOperationException and is only logged.
                        if (needCallResolution == false && needDeactivateSource == true) // Unmute issue for keep home (normal AV source and first boot pass)
                        {
                            try
                            {
                                using (var arc = new Tizen.Applications.ApplicationRunningContext("org.tizen.tv-viewer"))
                                {
                                    if (arc.State != Tizen.Applications.ApplicationRunningContext.AppState.Foreground)
                                    {
                                        Singleton<TVServiceController>.GetInstance().DeactivateSource();
                                    }
                                }
                            }
                            catch (InvalidOperationException) { FSLogger.ErrorC("InvalidOperation - tv-viewer is not exist!!"); }
                            catch (Exception e) { FSLogger.Exception(e); }
                        }
                        needDeactivateSource = false;
                    }
                }
                else
                {
                    needCallResolution = Singleton<TVServiceController>.GetInstance().TrySetPanelMute(out bool mute, true);
                    if (mute == true)
                    {
                        FSEventManager.Send<FSEventManager.Object>(o =>
                        {
                            PanelMute?.Invoke();
                        }, null);
                    }
                    AvocSettingForHome(0);
                }
                waitingCheckResolution = false;
            });
        }

        /// <summary>
        /// Poll limit for ReapplyResolution in steps of 100 ms: 500 polls (about 50 s) in debug
        /// mode, 100 polls (about 10 s) otherwise.
        /// </summary>
        private readonly int WaitCount = (FSSystemProperty.IsDebugMode) ? 500 : 100;
        internal void ReapplyResolution()
        {
            global::System.Threading.Tasks.Task.Run(() =>
            {
                int dt = 0;
                // dt <= WaitCount allows WaitCount+1 polls; dt passes WaitCount only on timeout,
                // which the check below logs.
                while (waitingCheckResolution == true && dt <= WaitCount)
                {
                    global::System.Threading.Tasks.Task.Delay(100).Wait();
                    dt++;
                }

                if (dt > WaitCount)
                {
                    FSLogger.ErrorC("[PanelMute Issue] System is too slow...");
                }
                FSLogger.ErrorC("needCallResolution = %s1 (wait:%d1)", needCallResolution?"T":"F", dt);
                if (needCallResolution)
                {
                    Singleton<TVServiceController>.GetInstance().ReapplyResolution();
                }
                // Cleared whether or not the reapply ran, so a later call without a new
                // ExitFullHome does nothing.
                needCallResolution = false;
            });
        }
    }
}
