/*
 * Wraps TV service calls that mute audio and video, stop or deactivate the preview source, attach
 * the app window's video plane and open or close an exclusive AV session, and it also decides when
 * to set panel mute. Most public operations are queued as FSParallelThread worker tasks, so
 * callers return before the TV service is reached. The mute methods and the session toggle share
 * _autolock and the static session flag, so a mute reaches the service only while an exclusive
 * session is open. PreviousFullScreenApp, assigned by callers, drives several skips for the
 * tv-viewer app, and while it names the multiscreen app, OnChange watches the multiview config
 * string and may rewrite it.
 */
using System;
using Tizen.NUI;
using Tizen.Applications;
using Tizen.TV.System;
using Tizen.TV.System.Config;
using Tizen.TV.System.Mbr;
using Tizen.TV.Broadcast.TVService;
using Tizen.TV.Broadcast.TVService.API.Interface;
using Tizen.TV.Broadcast.TVService.Types;
using Tizen.TV.FLUX;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core.Manager;
using Newtonsoft.Json.Linq;

namespace Tizen.TV.Service.ViewPlugin.Common
{
    /// <summary>
    /// Implements IConfigStrListener so the PreviousFullScreenApp setter can subscribe this
    /// instance to TV_MULTIVIEW changes, which arrive through OnChange.
    /// </summary>
    public class TVServiceController : Singleton<TVServiceController>, IConfigStrListener
    {
        /// <summary>
        /// App ids compared against PreviousFullScreenApp, the current full-screen app id and the
        /// multiview focused app.
        /// </summary>
        readonly string MULTISCREEN_APPID = "com.quavilor.tv.multiscreen";
        readonly string TVVIEWER_APPID = "org.tizen.tv-viewer";
        readonly string CBDETAIL_APPID = "com.quavilor.tv.ContentsBrowserDetail";
        /// <summary>
        /// Static cache of the PIG autoplay feature flag: null until first read, then fixed for the
        /// process.
        /// </summary>
        static bool? pigAutoplaySupport = null;
        private object _autolock = new object();
        /// <summary>
        /// Static nullable flag for the exclusive AV session; an unset value reads as false.
        /// </summary>
        static bool? _tvsSession = null;
        /// <summary>
        /// Starts empty, so no app id comparison matches until a caller assigns a value.
        /// </summary>
        string _previousFullScreenApp = "";
        /// <summary>
        /// Window resource id handed to SetXWindow on connect; refreshed on each ConnectToVideo
        /// call.
        /// </summary>
        int resourceID = 0;
        /// <summary>
        /// AV control that stays open from StartExclusiveAVSession to EndExclusiveAVSession, so
        /// both calls use the same instance; disposed and cleared when the session ends.
        /// </summary>
        IAVControl avControl = null;
        /// <summary>
        /// Id of the aspect-ratio auxiliary hint; null until the first IgnoreRegularAspectRatio
        /// call adds the hint.
        /// </summary>
        uint? hintIdIgnoreRegular = null;

        public string PreviousFullScreenApp
        {
            get
            {
                string val = null;
                lock (_previousFullScreenApp)
                {
                    val = _previousFullScreenApp;
                }
                return val;
            }
            set
            {
                // Assigning the multiscreen id subscribes to multiview config changes; OnChange
                // unsubscribes once multiview turns off or the previous app is no longer
                // multiscreen.
                if (value == MULTISCREEN_APPID)
                {
                    FSConfigAdapter.GetInstance().RegisterConfigStrChanged(FSConfigAdapter.StrKey.TV_MULTIVIEW, this);
                }
                lock (_previousFullScreenApp)
                {
                    _previousFullScreenApp = value;
                }
            }
        }

        private bool PIGAutoplaySupport
        {
            get
            {
                if (pigAutoplaySupport == null)
                {
                    // Only the first read queries system info; later reads, from any instance,
                    // return the cached value.
                    pigAutoplaySupport = system_info.GetCustomBoolean("com.quavilor/featureconf/eden.pig_autoplay_support");
                }
                return pigAutoplaySupport.Value;
            }
        }

        private static bool TvsSession
        {
            get
            {
                if (_tvsSession == null)
                {
                    // An unset flag is turned into false on first read, so Value never throws.
                    _tvsSession = false;
                }
                return _tvsSession.Value;
            }
            set
            {
                _tvsSession = value;
            }
        }

        /// <summary>
        /// Queues a worker task that sends the same onoff value to both MuteVideo and MuteAudio;
        /// per the inline note 1 mutes and 0 unmutes. Nothing happens without PIG autoplay support
        /// or outside an exclusive session, and all failures are only logged.
        /// </summary>
        public void MuteAV(int onoff)
        {
            FSParallelThread.Task(new WorkerTask((o) =>
            {
                try
                {
                    if (PIGAutoplaySupport)
                    {
                        lock (_autolock)
                        {
                            FSLogger.InfoC("onoff=%d1, tvsSession=%s1", onoff, 9999999L, 9999999L, 9999999L, 9999999L, TvsSession ? "T" : "F");

                            // The session flag is read inside _autolock, which
                            // TvsExclusiveAVSession also holds while it changes the flag, so a
                            // mute never runs halfway through a session start or end.
                            if (!TvsSession)
                            {
                                return null; // opt. 2020.10.20, prevent the exception after CreateAVControl
                            }
                            // Creates its own short-lived AV control, disposed by the using block,
                            // separate from the session's avControl field.
                            using (IAVControl iAVControl = TVServiceAPI.Instance().CreateAVControl(Profile.Profile0, 0)) //status=1(MUTE) or 0(UNMUTE)
                            {
                                // opt. 2020.10.20, prevent the exception after CreateAVControl
                                if (iAVControl.MuteVideo(onoff) == -1)
                                {
                                    // A -1 video result is logged, and the audio mute is still
                                    // attempted.
                                    FSLogger.ErrorC("Fail - Video mute control - %d1", onoff);
                                }
                                if (iAVControl.MuteAudio(onoff) == -1)
                                {
                                    FSLogger.ErrorC("Fail - Audio mute control - %d1", onoff);
                                }
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    FSLogger.Exception(e);
                }
                return null;
            }), null, false, 5000);
        }

        /// <summary>
        /// Same gating and threading as MuteAV, but only the audio mute is sent.
        /// </summary>
        public void MuteAudio(int onoff)
        {
            FSParallelThread.Task(new WorkerTask((o) =>
            { 
                try
                {
                    if (PIGAutoplaySupport)
                    {
                        lock (_autolock)
                        {
                            FSLogger.InfoC("onoff=%d1, tvsSession=%s1", onoff, 9999999L, 9999999L, 9999999L, 9999999L, TvsSession ? "T" : "F");

                            if (!TvsSession)
                            {
                                return null; // opt. 2020.10.20, prevent the exception after CreateAVControl
                            }
                            using (IAVControl iAVControl = TVServiceAPI.Instance().CreateAVControl(Profile.Profile0, 0)) //status=1(MUTE) or 0(UNMUTE)
                            {
                                if (iAVControl.MuteAudio(onoff) == -1)
                                {
                                    FSLogger.ErrorC("Fail - Audio mute control - %d1", onoff);
                                }
                            }
                        }
                    }
                } 
                catch (Exception e)
                {
                    FSLogger.Exception(e);
                }
                return null;
            }), null, false, 5000);
        }

        /// <summary>
        /// Same gating and threading as MuteAV, but only the video mute is sent.
        /// </summary>
        public void MuteVideo(int onoff)
        {
            FSParallelThread.Task(new WorkerTask((o) =>
            {
                try
                {
                    if (PIGAutoplaySupport)
                    {
                        lock (_autolock)
                        {
                            FSLogger.InfoC("onoff=%d1, tvsSession=%s1", onoff, 9999999L, 9999999L, 9999999L, 9999999L, TvsSession ? "T" : "F");

                            if (!TvsSession)
                            {
                                return null; // opt. 2020.10.20, prevent the exception after CreateAVControl
                            }
                            using (IAVControl iAVControl = TVServiceAPI.Instance().CreateAVControl(Profile.Profile0, 0)) //status=1(MUTE) or 0(UNMUTE)
                            {
                                if (iAVControl.MuteVideo(onoff) == -1)
                                {
                                    FSLogger.ErrorC("Fail - Video mute control - %d1", onoff);
                                }
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    FSLogger.Exception(e);
                }
                return null;
            }), null, false, 5000);
        }

        /// <summary>
        /// Queues a stop of the preview source unless the previous full-screen app is tv-viewer.
        /// The service reports success as 1; any other result is logged as a failure.
        /// </summary>
        public void StopPreviewSource()
        {
            FSParallelThread.Task(new WorkerTask((o) =>
            {
                try
                {
                    FSLogger.DebugC("PreviousFullScreenApp: %s1", 9999999L, 9999999L, 9999999L, 9999999L, 9999999L, PreviousFullScreenApp);
                    if (PreviousFullScreenApp != TVVIEWER_APPID)
                    {
                        using (ISourceControl iSourceControl = TVServiceAPI.Instance().CreateSourceControl(Profile.Profile0, 0))
                        {
                            if (iSourceControl.StopPreviewSource() == 1)
                            {
                                FSLogger.InfoC("stop preview source - success");
                            }
                            else
                            {
                                FSLogger.InfoC("stop preview source - fail");
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    FSLogger.Exception(e);
                }
                return null;
            }), null, false, 5000);
        }

        /// <summary>
        /// Connects the window's video plane to the TV service (connect true) or detaches it
        /// (false). The resource id field is refreshed on the caller's thread, and the queued task
        /// reads that field when it runs.
        /// </summary>
        public void ConnectToVideo(bool connect, bool force = false)
        {
            // Compares against the window's current resource id, so the field follows the window
            // once its handle becomes available.
            if (resourceID != TVWindow.GetResourceID(global::Tizen.NUI.Window.Instance)) //not yet ready window handle
            {
                resourceID = TVWindow.GetResourceID(global::Tizen.NUI.Window.Instance);
            }

            FSParallelThread.Task(new WorkerTask((o) =>
            {
                try
                {
                    // The logged value matches what SetXWindow receives: the resource id on
                    // connect, 0 on disconnect.
                    FSLogger.InfoC("Request SetXWindow(%d1)", connect ? resourceID : 0);

                    // VXTVDEVSW-35349 
                    // Don't currently perform IPTV related jobs if tizen.tv-viewer is backgrounded.
                    if (!force && connect == false && PreviousFullScreenApp == TVVIEWER_APPID)
                    {
                        FSLogger.InfoC("skip by tv-viewer show");
                        return null;
                    }
                    using (var iVideoControl = TVServiceAPI.Instance()
                            .CreateVideoControl(Profile.Profile0, 0))
                    {
                        // Passing 0 detaches the video from the window.
                        iVideoControl.SetXWindow((uint)(connect == true ? resourceID : 0));
                    }
                }
                catch (Exception e)
                {
                    FSLogger.Exception(e);
                }
                return null;
            }), null, false, 5000);
        }

        /// <summary>
        /// Opens (start true) or closes (start false) the exclusive AV session on a worker task.
        /// Opening only happens while no session is open and closing only while one is, so repeated
        /// calls with the same value do nothing after the first.
        /// </summary>
        public void TvsExclusiveAVSession(bool start)
        {
            FSParallelThread.Task(new WorkerTask((o) =>
            {
                try
                {
                    if (start)
                    {
                        if (TvsSession == false)
                        {
                            lock (_autolock)
                            {
                                // OLED006DTV-14314, Smart Mux is not operated - by smart mux timing in RCU dimming context.(Changed start-end spec)
                                FSLogger.InfoC("StartExclusiveAVSession");

                                // The flag is set before the control is created, so mute tasks
                                // waiting on _autolock find the session open once this block
                                // releases the lock.
                                TvsSession = true;
                                // Kept in the field instead of a using block, because
                                // EndExclusiveAVSession must be called on this same instance
                                // later.
                                avControl = TVServiceAPI.Instance().CreateAVControl(Profile.Profile0, 0); //status=1(MUTE) or 0(UNMUTE)
                                if (avControl.StartExclusiveAVSession() == -1)
                                {
                                    FSLogger.ErrorC("Fail - StartExclusiveAVSession");
                                }
                                // While the session is open, the window carries the
                                // ignore-regular-aspect-ratio hint with value "1".
                                IgnoreRegularAspectRatio("1");
                            }
                        }
                    }
                    else
                    {
                        if (TvsSession == true)
                        {
                            lock (_autolock)
                            {
                                // OLED006DTV-14314, Smart Mux is not operated - by smart mux timing in RCU dimming context.(Changed mute-unmute to start-end spec)
                                FSLogger.InfoC("EndExclusiveAVSession");

                                // The flag is cleared first, so mutes stop even when avControl
                                // turns out to be null below.
                                TvsSession = false;
                                if (avControl == null)
                                {
                                    FSLogger.ErrorC("avControl is null -> Can't EndExclusiveAVSession");
                                    return null;
                                }
                                if (avControl.EndExclusiveAVSession() == -1)
                                {
                                    FSLogger.ErrorC("Fail - EndExclusiveAVSession");
                                }
                                // The hint goes back to "0" before the control is disposed and the
                                // field cleared, so the next start creates a fresh control.
                                IgnoreRegularAspectRatio("0");
                                avControl.Dispose();
                                avControl = null;
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    FSLogger.Exception(e);
                }
                return null;
            }), null, false, 5000);
        }

        /// <summary>
        /// The first call adds the auxiliary hint with the given value and stores the returned id;
        /// later calls only change the value of that stored hint.
        /// </summary>
        private void IgnoreRegularAspectRatio(string value)
        {
            if (hintIdIgnoreRegular == null)
            {
                hintIdIgnoreRegular = global::Tizen.NUI.Window.Instance.AddAuxiliaryHint("wm.video.ignore.regular.aspect.ratio", value);
                FSLogger.InfoC("wm.video.ignore.regular.aspect.ratio -> %s1, hintId = %d1", hintIdIgnoreRegular.Value, 9999999L, 9999999L, 9999999L, 9999999L, value);
            }
            else global::Tizen.NUI.Window.Instance.SetAuxiliaryHintValue(hintIdIgnoreRegular.Value, value);
        }

        /// <summary>
        /// Returns true only when AVOC reports that the panel-mute case is ON and panel mute was
        /// then set. Returning from the contents browser detail app is skipped, and exceptions are
        /// logged and give false.
        /// </summary>
        public bool TrySetPanelMuteOnResume()
        {
            try
            {
                if (PreviousFullScreenApp == CBDETAIL_APPID)
                {
                    FSLogger.ErrorC("skip - return scenario from UG Detail");
                    return false;
                }

                Tizen.TV.System.Avoc.LibavocEnum.AvocSettingOnOffe onOff;
                // The status is used only when the AVOC call itself reports TRUE; otherwise onOff
                // is ignored.
                if (Tizen.TV.System.Avoc.Avocd.AvocGetPanelMuteCaseStatus(out onOff) == Tizen.TV.System.Avoc.LibavocEnum.AvocErrore.TRUE)
                {
                    if (onOff == Tizen.TV.System.Avoc.LibavocEnum.AvocSettingOnOffe.ON)
                    {
                        FSLogger.ErrorC("Need to panel mute on resume.");
                        Tizen.TV.System.Avoc.Avocd.AvocSetPanelMute(Tizen.TV.System.Avoc.LibavocEnum.AvocSettingOnOffe.ON);
                        return true;
                    }
                }
            }
            catch (Exception e)
            {
                FSLogger.Exception(e);
            }
            return false;
        }

        /// <summary>
        /// The return value says whether the current source is an HDMI, USB_C or DisplayPort input,
        /// which the inline note ties to reapplying the resolution. realPanelMute says whether
        /// panel mute was actually set. Both stay false unless toSystem is true or tv-viewer is in
        /// the foreground.
        /// </summary>
        public bool TrySetPanelMute(out bool realPanelMute, bool toSystem = false)
        {
            // check current source and i/f -> reapply resolution : do not change order
            bool fromViewer = false;
            bool resolution = false;
            if (toSystem)
            {
                FSLogger.InfoC("Go to system");
                fromViewer = true;
            }
            else if (GetAppState(TVVIEWER_APPID) == ApplicationRunningContext.AppState.Foreground)
            {
                fromViewer = true;
            }
            // Cleared before any branch, so every path leaves the out value defined.
            realPanelMute = false;
            if (fromViewer)
            {
                try
                {
                    // lock(this) serializes concurrent TrySetPanelMute calls around the source
                    // query and the panel-mute step.
                    lock (this)
                    {
                        Source curSource = Source.INVALID_SOURCE;
                        using (ISourceControl iSourceControl = TVServiceAPI.Instance().CreateSourceControl(Profile.Profile0, 0))
                        {
                            // The service returns 1 on success; otherwise curSource stays
                            // INVALID_SOURCE and resolution stays false.
                            if (iSourceControl.GetCurrentSourceInfo(ref curSource) == 1)
                            {
                                string curSourceStr = curSource.ToString();
                                // Matches on the enum's name: any name starting with HDMI counts,
                                // and USB_C and DisplayPort must match exactly.
                                if (curSourceStr.StartsWith("HDMI") ||
                                    curSourceStr.Equals("USB_C") ||
                                    curSourceStr.Equals("DisplayPort"))
                                {
                                    resolution = true;
                                }
                            }
                        }
                        FSLogger.ErrorC("curSource=%s1 -> %s2", 9999999L, 9999999L, 9999999L, 9999999L, 9999999L, curSource.ToString(), resolution ? "need ReapplyResolution" : "skip");

                        if (resolution)
                        {
                            // When leaving to the system, panel mute is set only for PC or
                            // game-console sources; when tv-viewer is in the foreground, any
                            // matched source is muted.
                            if (toSystem)
                            {
                                MbrActivityIndex mbrIndex = Tizen.TV.System.Mbr.Mbr.GetActivityIndex();
                                Source sourceId = curSource;
                                // The source name gets a slash and the MBR activity index appended
                                // only when the index is 0 to 4. Example: index 2 gives the name
                                // followed by "/2", while a negative index or one of 5 or more
                                // leaves the bare name.
                                string realSourceStr = (0 <= (int)mbrIndex && (int)mbrIndex < 5) ? String.Format("{0}/{1}", sourceId, (int)mbrIndex) : String.Format("{0}", sourceId);

                                FSLogger.InfoC("mbrIndex : %s1, sourceId: %s2", 9999999L, 9999999L, 9999999L, 9999999L, 9999999L, FSLogger.GetEnumName(mbrIndex), realSourceStr);

                                SourceInfo realSource;
                                SourceManager.GetInstance().GetSourceInfo(realSourceStr, out realSource);
                                // If the source manager finds no entry for that key, panel mute is
                                // not set, but the method still returns true.
                                if (realSource != null)
                                {
                                    FSLogger.ErrorC("RealSource = %s1 (%s2) -> PanelMute if PC or GameConsole", 9999999L, 9999999L, 9999999L, 9999999L, 9999999L, FSLogger.GetEnumName(realSource.SourceCategory), realSourceStr);
                                    if (realSource.SourceCategory == SourceCategory.PC ||
                                        realSource.SourceCategory == SourceCategory.GAME_CONSOLE)
                                    {
                                        Tizen.TV.System.Avoc.Avocd.AvocSetPanelMute(Tizen.TV.System.Avoc.LibavocEnum.AvocSettingOnOffe.ON);
                                        realPanelMute = true;
                                    }
                                }
                            }
                            else
                            {
                                Tizen.TV.System.Avoc.Avocd.AvocSetPanelMute(Tizen.TV.System.Avoc.LibavocEnum.AvocSettingOnOffe.ON);
                                realPanelMute = true;
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    FSLogger.Exception(e);
                }
            }
            return resolution;
        }

        /// <summary>
        /// Runs synchronously on the caller's thread, unlike the queued operations, using a
        /// short-lived AV control; a -1 result or an exception is only logged.
        /// </summary>
        public void ReapplyResolution()
        {
            try
            {
                FSLogger.ErrorC("call ReapplyResolution");
                using (IAVControl iAVControl = TVServiceAPI.Instance().CreateAVControl(Profile.Profile0, 0))
                {
                    if (iAVControl.ReapplyResolution() == -1)
                    {
                        FSLogger.ErrorC("Fail - ReapplyResolution");
                    }
                }
            }
            catch (Exception e)
            {
                FSLogger.Exception(e);
            }
        }

        /// <summary>
        /// Returns the app's running state, or Undefined when the context cannot be created or
        /// read. InvalidOperationException is logged as the tv-viewer app not existing, whatever
        /// appId was passed.
        /// </summary>
        ApplicationRunningContext.AppState GetAppState(string appId)
        {
            try
            {
                using (ApplicationRunningContext appRunningContext = new ApplicationRunningContext(appId))
                {
                    FSLogger.InfoC("%s1 status = %s2", 9999999L, 9999999L, 9999999L, 9999999L, 9999999L, appId, appRunningContext.State.ToString());
                    // The state is read before the using block disposes the context.
                    return appRunningContext.State;
                }
            }
            catch (InvalidOperationException)
            {
                FSLogger.ErrorC("InvalidOperation - tv-viewer is not exist!!");
            }
            catch (Exception e)
            {
                FSLogger.Exception(e);
            }
            return ApplicationRunningContext.AppState.Undefined;
        }

        /// <summary>
        /// Queues a source deactivation. The skip checks the current full-screen app id read from
        /// vconf when the task runs, not PreviousFullScreenApp.
        /// </summary>
        public void DeactivateSource()
        {
            FSParallelThread.Task(new WorkerTask((o) =>
            {
                string curFullAppId = Vconf.GetString("memory/appfw/current_fullscreen_appid");
                if(curFullAppId == TVVIEWER_APPID)
                {
                    FSLogger.InfoC("deactivate source - skip");
                    return null;
                }
                using (ISourceControl iSourceControl = TVServiceAPI.Instance().CreateSourceControl(Profile.Profile0, 0))
                {
                    // As with the other source calls, 1 means success and anything else is logged
                    // as a failure.
                    if (iSourceControl.DeactivateSource() == 1)
                    {
                        FSLogger.InfoC("deactivate source - success");
                    }
                    else
                    {
                        FSLogger.InfoC("deactivate source - fail");
                    }
                }
                return null;
            }), null, false, 5000);
        }

        /// <summary>
        /// Handles TV_MULTIVIEW changes while subscribed; null or empty values are ignored. When
        /// the JSON mode is "off", a previous multiscreen app becomes tv-viewer if the focused app
        /// id starts with the tv-viewer id, and the subscription ends. Example: mode "off" with a
        /// focused id beginning with the tv-viewer id turns multiscreen into tv-viewer.
        /// </summary>
        public void OnChange(FSConfigAdapter.StrKey key, string changedValue)
        {
            if (key == FSConfigAdapter.StrKey.TV_MULTIVIEW && !String.IsNullOrEmpty(changedValue))
            {
                JObject tvMultiview = JObject.Parse(changedValue);

                FSLogger.InfoC("Multiview Info: %s1", 9999999L, 9999999L, 9999999L, 9999999L, 9999999L, changedValue);

                if (tvMultiview["mode"]?.ToString() == "off")
                {
                    if (tvMultiview["focused_appid"] != null)
                    {
                        string multiViewFocusedApp = tvMultiview["focused_appid"].ToString();
                        // StartsWith accepts focused ids that extend the tv-viewer id. Assigning
                        // tv-viewer here does not subscribe again, since only the multiscreen id
                        // does.
                        if (PreviousFullScreenApp == MULTISCREEN_APPID && multiViewFocusedApp.StartsWith(TVVIEWER_APPID))
                        {
                            PreviousFullScreenApp = TVVIEWER_APPID;
                        }
                    }
                    FSConfigAdapter.GetInstance().UnregisterConfigStrChanged(FSConfigAdapter.StrKey.TV_MULTIVIEW, this);
                }
                else if(PreviousFullScreenApp != MULTISCREEN_APPID)
                {
                    FSConfigAdapter.GetInstance().UnregisterConfigStrChanged(FSConfigAdapter.StrKey.TV_MULTIVIEW, this);
                }
            }
        }
    }
}
