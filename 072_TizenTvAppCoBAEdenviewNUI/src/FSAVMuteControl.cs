/*
 * Wraps TV service source, audio/video and window calls for the app behind one shared instance,
 * logging failures instead of throwing. Mute and video-mute requests act only when PIG autoplay is
 * supported, and each call opens a short-lived control that is disposed at once. DeactivateSource
 * either deactivates at once or polls the fullscreen app id on a 300 ms timer, retrying while the
 * old app still holds the screen and resetting WindowHintTvsState to "0" when it gives up. The
 * exclusive AV session call keeps a flag so that only real start/end transitions reach the
 * service, and AvocSettingForHome switches the home setting according to the current show mode.
 */
using FLUX = Tizen.TV.FLUX;
using Tizen.TV.Service.ViewPlugin.Page;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.FLUX;
using Tizen.TV.Broadcast.TVService;
using Tizen.TV.System;
using Tizen.TV.Broadcast.TVService.Types;
using Tizen.NUI;
using System.Threading.Tasks;
using Page = Tizen.TV.Service.ViewPlugin.Page;

#pragma warning disable CS0649

namespace Tizen.Tv.App.CoBA.Edenview.NUI
{
    internal class FSAVMuteControl
    {
        private static FSAVMuteControl instance;

        /// <summary>
        /// Creates the instance on the first call and returns that same object on every later call.
        /// </summary>
        internal static FSAVMuteControl GetInstance()
        {
            if (instance == null)
            {
                instance = new FSAVMuteControl();
            }
            return instance;
        }
        internal void MuteAV(int onoff)
        {
            try
            {
                // When PIG autoplay is not supported the call does nothing, so the onoff value is
                // ignored.
                if (Page.CurrentState.PIGAutoplaySupport)
                {
                    FSLogger.Info($"onoff - {onoff}");
                    using (var avControl = TVServiceAPI.Instance().CreateAVControl(Profile.Render, 0))
                    {
                        if (avControl.MuteAudio(onoff) == -1)
                        {
                            FSLogger.Error($"Fail - Audio mute control - {onoff}");
                        }
                        // Video is muted even when the audio call returned -1; each failure is
                        // only logged.
                        if (avControl.MuteVideo(onoff) == -1)
                        {
                            FSLogger.Error($"Fail - Video mute control - {onoff}");
                        }
                    }
                }
            }
            catch (System.Exception e)
            {
                FSLogger.Exception(e);
            }
        }

        internal void MuteVideo(int onoff)
        {
            try
            {
                if (Page.CurrentState.PIGAutoplaySupport)
                {
                    FSLogger.Info($"onoff - {onoff}");
                    using (var avControl = TVServiceAPI.Instance().CreateAVControl(Profile.Render, 0))
                    {
                        if (avControl.MuteVideo(onoff) == -1)
                        {
                            FSLogger.Error($"Fail - Video mute control - {onoff}");
                        }
                    }
                }
            }
            catch (System.Exception e)
            {
                FSLogger.Exception(e);
            }
        }

        /// <summary>
        /// Holds the single pending deactivation poll; a new DeactivateSource call stops and
        /// disposes the earlier timer so only the latest request is acted on.
        /// </summary>
        Timer deactivateTimer = null;
        internal void DeactivateSource(bool force = false)
        {
            // A forced call skips the app id polling and deactivates at once, without starting the
            // timer.
            if(force)
            {
                TvsDeactivateSource();
                return;
            }

            // Number of extra 300 ms ticks allowed while the old app is still fullscreen: two when
            // ANDROID_TV_FLAG is set, otherwise one.
            int retryCount = GUIDef.ANDROID_TV_FLAG ? 2 : 1;
            string lastExternalPageAppId = null;

            // Remembers the current fullscreen app only when an external page is shown and it is
            // one of the two listed ids, so the timer can tell whether that app is still on
            // screen.
            if(Page.CurrentState.ExternalPageDisplayed)
            {
                string appId = Vconf.GetString("memory/appfw/current_fullscreen_appid");
                FSLogger.Info("appId = " + appId);
                if (appId.Equals("com.quavilor.tv.coba.pconscreen") || appId.Equals("com.quavilor.tv.gamehome"))
                {
                    lastExternalPageAppId = appId;
                }
            }


            if (deactivateTimer != null)
            {
                deactivateTimer.Stop();
                deactivateTimer.Dispose();
                deactivateTimer = null;
            }
            deactivateTimer = new Timer(300);
            // Returning true keeps the timer ticking and false stops it; retryCount and
            // lastExternalPageAppId are captured and shared across ticks.
            deactivateTimer.Tick += (object source, Timer.TickEventArgs e) =>
            {
                string appId = Vconf.GetString("memory/appfw/current_fullscreen_appid");
                FSLogger.Info("appId = " + appId + ", lastExternalPageAppId=" + lastExternalPageAppId);
                if (IsNeedDeactivate(appId))
                {
                    // Example with retryCount 1: on the first tick the app id still matches,
                    // retryCount drops to 0 and the timer ticks again 300 ms later; if it still
                    // matches, the state hint is reset and polling stops without deactivating.
                    if (appId.Equals("com.quavilor.tv.csfs") || lastExternalPageAppId == appId 
                            || (GUIDef.ANDROID_TV_FLAG && appId.Equals("com.quavilor.tv.android-launcher")))
                    {
                        if (retryCount > 0)
                        {
                            FSLogger.Info("not yet change to other process. retry - " + retryCount);
                            retryCount--;
                            return true;
                        }
                        else
                        {
                            if (Page.CurrentState.WindowHintTvsState != "0")
                            {
                                Page.CurrentState.WindowHintTvsState = "0";
                            }
                            return false;
                        }
                    }
                    else
                    {
                        // Another app has taken the screen, so the source is deactivated; the
                        // timer then stops through the final return.
                        TvsDeactivateSource();
                    }
                }
                else
                {
                    // The app id is empty or one of the viewer apps, so the source stays active
                    // and only the state hint is cleared.
                    if (Page.CurrentState.WindowHintTvsState != "0")
                    {
                        Page.CurrentState.WindowHintTvsState = "0";
                    }
                }
                return false;
            };
            deactivateTimer.Start();
        }
        private void TvsDeactivateSource()
        {
            try
            {
                using (var sourceControl = TVServiceAPI.Instance().CreateSourceControl(Profile.Render, 0))
                {
                    // Only a return value of 1 counts as success, and only then is
                    // WindowHintTvsState set to "0".
                    if (sourceControl.DeactivateSource() == 1)
                    {
                        FSLogger.Info("deactivate source - success");
                        Page.CurrentState.WindowHintTvsState = "0";
                    }
                    else
                    {
                        FSLogger.Info("deactivate source - fail");
                    }
                }
            }
            catch (System.Exception e)
            {
                FSLogger.Exception(e);
            }
        }

        internal void StopPreviewSource()
        {
            try
            {
                using (var sourceControl = TVServiceAPI.Instance().CreateSourceControl(Profile.Render, 0))
                {
                    if (sourceControl.StopPreviewSource() == 1)
                    {
                        FSLogger.Info("stop preview source - success");
                    }
                    else
                    {
                        FSLogger.Info("stop preview source - fail");
                    }
                }
            }
            catch (System.Exception  e)
            {
                FSLogger.Exception(e);
            }
        }

        internal void SetXWindow()
        {
            try
            {
                // The NUI window's resource id is logged and then passed to the video control as a
                // uint.
                FSLogger.Info(string.Format("Request SetXWindow({0})", TVWindow.GetResourceID(Window.Instance)));
                using (var videoControl = TVServiceAPI.Instance().CreateVideoControl(Profile.Render, 0))
                {
                    videoControl.SetXWindow((uint)TVWindow.GetResourceID(Window.Instance));
                }
            }
            catch (System.Exception e)
            {
                FSLogger.Exception(e);
            }
        }

        /// <summary>
        /// Tracks whether this instance last started an exclusive AV session, so repeated start or
        /// end requests are ignored.
        /// </summary>
        bool curExclusiveAVSession = false;
        internal void TvsExclusiveAVSession(bool start)
        {
            try
            {
                using (var avControl = TVServiceAPI.Instance().CreateAVControl(Profile.Render, 0))
                {
                    if (start && !curExclusiveAVSession)
                    {
                        FSLogger.Info("StartExclusiveAVSession");
                        // The flag changes before the service call, so it stays set even if the
                        // call returns -1.
                        curExclusiveAVSession = true;
                        if (avControl.StartExclusiveAVSession() == -1)
                        {
                            FSLogger.Error("Fail - StartExclusiveAVSession");
                        }

                    }
                    else if (!start && curExclusiveAVSession)
                    {
                        FSLogger.Info("EndExclusiveAVSession");
                        curExclusiveAVSession = false;
                        if (avControl.EndExclusiveAVSession() == -1)
                        {
                            FSLogger.Error("Fail - EndExclusiveAVSession");
                        }
                    }
                }
            }
            catch (System.Exception e)
            {
                FSLogger.Exception(e);
            }
        }

        private bool IsNeedDeactivate(string appId)
        {
            // Returns false for a null or empty id and for the three listed ids; any other app
            // counts as having replaced the viewer.
            if (string.IsNullOrEmpty(appId) || appId.Equals("org.tizen.tv-viewer") || appId.Equals("org.tizen.mycontent-video-player-tv") || appId.Equals("org.tizen.epg"))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// onoff 1 applies only in Passive mode and onoff 0 only outside it, unless force is set;
        /// other onoff values do nothing.
        /// </summary>
        internal static void AvocSettingForHome(int onoff, bool force = false)
        {
            try
            {
                FSLogger.Info($"AvocSettingForHome - {onoff}, {Page.CurrentState.CurrentMode}, {force}");
                if (onoff == 1)
                {
                    if (Page.CurrentState.CurrentMode == ShowMode.Passive || force)
                    {
                        var pass = false;
                        // The setting is applied on a worker task, and the flag is raised as soon
                        // as the task starts, before AvocSetNewHome returns.
                        Task.Run(() =>
                        {
                            FSLogger.Info("task start");
                            pass = true;
                            Tizen.TV.System.Avoc.Avocd.AvocSetNewHome(onoff);
                        });
                        // Waits for the task to start in at most ten 10 ms steps, about 100 ms;
                        // the logged count is the number of steps left, so 0 means the wait ran
                        // out.
                        var count = 10;
                        while (pass != true)
                        {
                            if (count <= 0)
                            {
                                break;
                            }
                            Task.Delay(10).Wait();
                            count--;
                        }
                        FSLogger.Info($"end (wait={count})");
                        
                    }
                }
                else if (onoff == 0)
                {
                    if (Page.CurrentState.CurrentMode != ShowMode.Passive || force)
                    {
                        // The off path runs on the calling thread and then asks the AV control to
                        // reapply the resolution.
                        Tizen.TV.System.Avoc.Avocd.AvocSetNewHome(onoff);
                        using (var avControl = TVServiceAPI.Instance().CreateAVControl(Profile.Render, 0))
                        {
                            if (avControl.ReapplyResolution() == -1)
                            {
                                FSLogger.Error("Fail - ReapplyResolution");
                            }
                        }
                    }
                }
            }
            catch (System.Exception e)
            {
                FSLogger.Exception(e);
            }
        }
    }


}
