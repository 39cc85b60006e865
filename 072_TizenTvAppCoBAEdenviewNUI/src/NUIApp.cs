/*
 * Runs the lifecycle of a transparent-window FLUX application and passes each callback (create,
 * resume, pause, terminate, low memory, locale, app control) on to the registered BPIMain list and
 * to the resolved ViewController. Resume work runs in pre, mid and post phases that end in Show,
 * and Hide and _OnPause undo it. The needResume and onResumeFromCreate flags make sure a resume
 * done early, from OnCreate or from SetWindowVisible in deep standby, is not repeated by the next
 * framework OnResume. Show sets GUIDef.DUMMY_FOCUS from window focus, power state and the
 * entry_point in the stored app-control JSON. Leaving deep standby marks instant-on, and the first
 * frame rendered after that turns the boost signal off.
 */
using System;
using System.Diagnostics;
using System.Collections.Generic;
using Newtonsoft.Json;
using Tizen.Applications;
using Tizen.NUI;
using Tizen.TV.FLUX;
using Tizen.TV.Application.Window;
using Tizen.TV.Broadcast;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core;
using Tizen.TV.Service.ViewPlugin.Page;

namespace Tizen.Tv.App.CoBA.Edenview.NUI
{
    /// <summary>
    /// Gets "wait_pause" changes through IChangeValue and power-state transitions through
    /// FSPowerManager.IListener.
    /// </summary>
    class NUIApp : FluxApplication, IChangeValue, FSPowerManager.IListener
    {
        /// <summary>
        /// Starts true, so nothing counts as shown until Show runs; _OnPause and SetWindowVisible
        /// call Hide only while this is false.
        /// </summary>
        public bool Hidden { get; private set; } = true;
        /// <summary>
        /// When true, _OnResume only forwards OnResume to the apps and skips the pre/mid/post
        /// phases, so no Show happens.
        /// </summary>
        internal bool keepHideState = false;
        /// <summary>
        /// Set after the first OnPostResume, even on non-Eden profiles, so the window resource id
        /// is read and stored at most once.
        /// </summary>
        private bool writeWindowId = false;
        /// <summary>
        /// Recorded by Hide(bySelf) and cleared on every OnResume; OnPause sets PausedWithShow only
        /// when the hide did not come from the app itself.
        /// </summary>
        private bool hideBySelf = false;
        private List<BPIMain> apps;
        private WindowHider windowHider;
        private CheckShowStatusHandler ShowStatusHandler;
        private FSPowerManager pm = null;
        /// <summary>
        /// Created on the first Show and then reused; each Show restarts it.
        /// </summary>
        private Timer showFinishedTimer = null;
        /// <summary>
        /// Armed only when OnCreate does not resume at once; _OnResume stops it.
        /// </summary>
        private Timer preloadingStartTimer = null;
        /// <summary>
        /// False means _OnResume has already run for the current show, so the next OnResume
        /// consumes the flag (sets it back to true) instead of resuming again.
        /// </summary>
        private bool needResume = true;
        /// <summary>
        /// True only while the resume that came from OnCreate is current; Hide and OnPause clear
        /// it. Show uses it to send the OnRoot view event instead of restoring focus.
        /// </summary>
        private bool onResumeFromCreate = true;

        /// <summary>
        /// The list is built here so RegisterApp can be called before OnCreate.
        /// </summary>
        public NUIApp() : base(NUIApplication.WindowMode.Transparent)
        {
            apps = new List<BPIMain>();
        }

        /// <summary>
        /// Apps get every callback in registration order; nothing checks for duplicates, so an app
        /// added twice is called twice.
        /// </summary>
        public void RegisterApp(BPIMain app)
        {
            apps.Add(app);
        }

        protected override void OnCreate()
        {
            FSLogger.Error("NUIApp.OnCreate");
            FSLogger.CheckTime("NUIApp.OnCreate - START");

            using (var checkTime = new CheckTime("CT:NUI RegisterPreset"))
            {
                Tizen.TV.FLUX.Component.ComponentEntry.Initialize();

                // The popup default is changed before the presets are registered and before
                // base.OnCreate.
                Tizen.TV.FLUX.Component.PopupDefaultValues.NormalPortraitScale = 0.75f;

                checkTime.Check();
                PresetController.RegisterPresets();
                VirtualScreenLinker.Instance().EnableAutoRemoveByRestack();
            }

            base.OnCreate();

            using (new CheckTime("CT:NUI On Create"))
            {
                windowHider = new WindowHider(Window.Instance, this);

                // GUIDef's AutoHide hook is bound to the hider created just above, so it must be
                // assigned after windowHider exists.
                GUIDef.AutoHide = windowHider.SetAutoHideEnabled;

                // Apps are created after the window hider exists and before the aux hint and key
                // registration.
                apps.ForEach((s) => s.OnCreate());

                windowHider.SetAuxHint();

                KeyRegistrant.GetInstance().Start(Window.Instance);
                TVWindow.IgnoreKeyEvent(Window.Instance);

                // Changes to "wait_pause" arrive in OnChangeValue(string, object); OnTerminate
                // removes this listener.
                Singleton<Vdb>.GetInstance().RegisterListener("wait_pause", this);

                pm = new FSPowerManager();
                pm.SetListener(this);

                // Voice interaction is set up on a parallel task so OnCreate does not wait for it;
                // the task's result is not used.
                FSParallelThread.Task((o) => {
                    FSVoiceInteraction.Instance();
                    return null;
                }, null);
            }

            FSLogger.CheckTime("NUIApp.OnCreate - END");

            if (FSSystemProperty.IsEdenProfile)
            {
                // On the Eden profile, a missing marker file is what marks this start as a cold
                // boot.
                if (!System.IO.File.Exists("/tmp/firstscreen_ready"))
                {
                    FSLogger.Debug("File not created!");
                    CurrentState.IsColdBoot = true;
                    CurrentState.ColdbootMode = true;
                }
            }

            // A null handler counts as false. When the handler says show, the resume runs here and
            // needResume is cleared so the framework's following OnResume skips _OnResume.
            // Otherwise a one-shot preload is scheduled.
            if (ShowStatusHandler?.Invoke() ?? false)
            {
                onResumeFromCreate = true;
                _OnResume();
                needResume = false;
            }
            else
            {
                needResume = true;
                onResumeFromCreate = false;

                if (preloadingStartTimer == null)
                {
                    // 30000 ms one-shot timer: the tick returns false, so preloading is requested
                    // once unless _OnResume stops the timer first.
                    preloadingStartTimer = new Timer(30000);
                    preloadingStartTimer.Tick += (object source, Timer.TickEventArgs e) =>
                    {
                        Singleton.Resolve<ViewController>()?.RequestPreloading(true, false);
                        return false;
                    };
                }
                preloadingStartTimer.Start();
            }
        }

        protected override void OnTerminate()
        {
            using (new CheckDeadlock("NUIApp.OnTerminate"))
            {
                FSLogger.Error("NUIApp.OnTerminate");

                KeyRegistrant.GetInstance().UnregisterKey();
                apps.ForEach((s) => s.OnTerminate());

                Singleton<Vdb>.GetInstance().UnregisterListener("wait_pause", this);
                Tizen.TV.FLUX.Component.ComponentEntry.CleanUp();

                // The listener is removed before the manager reference is dropped.
                pm.RemoveListener(this);
                pm = null;

                // The page tiles' focus sound thread (started by the first focus move) ends, as 011's NUIApp ends it.
                Singleton<Tizen.TV.Service.ViewPlugin.Page.AudioFeedback>.GetInstance().Finish();
                base.OnTerminate();
            }
        }

        /// <summary>
        /// Shared resume body, called from OnResume, OnCreate and the deep-standby path of
        /// SetWindowVisible.
        /// </summary>
        private void _OnResume()
        {
            FSLogger.CheckTime("NUIApp.OnResume - START");
            FSLogger.Error("NUIApp.OnResume");

            // Stops the deferred preload so it cannot fire after the UI has resumed.
            preloadingStartTimer?.Stop();

            base.OnResume();

            // SmartHub and ExternalApp modes are kept. Any other mode becomes MainUI, with show
            // state "partial" if an external page is shown or the recent-app mode is BACKGROUND,
            // otherwise "full".
            if (CurrentState.CurrentMode != ShowMode.SmartHub && CurrentState.CurrentMode != ShowMode.ExternalApp)
            {
                FSLogger.Debug($"CurrentState.CurrentMode -> {CurrentState.CurrentMode}");

                CurrentState.CurrentShowState = (CurrentState.ExternalPageDisplayed || CurrentState.ShownWithRecentApp == RecentAppSupportType.BACKGROUND) ? "partial" : "full";
                CurrentState.CurrentMode = ShowMode.MainUI;

                FSAVMuteControl.GetInstance().TvsExclusiveAVSession(true);
            }

            if (!GUIDef.ANDROID_TV_FLAG)
            {
                // The TVS hint goes to "1" only for MainUI with the media tile selected and no
                // pause-with-show pending; _OnPause sets it back to "0".
                if (CurrentState.CurrentMode == ShowMode.MainUI && CurrentStateManager.SelectedPageTile?.ID == GUIDef.MEDIA_TILE_ID && !CurrentState.PausedWithShow)
                {
                    CurrentState.WindowHintTvsState = "1";
                }
            }

            using (new CheckDeadlock("NUIApp.ReceiveKeyEvent"))
            {
                // Key events are taken by the window only while some focus type other than None is
                // current.
                if (!CurrentState.IsFocused(FocusType.None))
                {
                    TVWindow.ReceiveKeyEvent(Window.Instance);
                }
            }

            if (keepHideState)
            {
                FSLogger.Debug("needHideRootView true, Change status to Resume and Don't show view");
                apps.ForEach((s) => s.OnResume());
            }
            else
            {
                using (new CheckTime("NUIApp.OnResume"))
                {
                    OnPreResume();
                    OnMidResume();
                    OnPostResume();

                    // On Android TV the cold-boot flag is cleared in OnResume instead, where the
                    // relocation step depends on it.
                    if (!GUIDef.ANDROID_TV_FLAG)
                    {
                        CurrentState.IsColdBoot = false;
                    }
                }
                FSLogger.CheckTime("NUIApp.OnResume - END 1");
            }
        }

        /// <summary>
        /// Framework resume entry; runs _OnResume unless an earlier path already did and left
        /// needResume false.
        /// </summary>
        protected override void OnResume()
        {
            FSLogger.CheckTime("NUIApp.OnResume - START");

            if (CurrentState.IsInstantOn)
            {
                // The boost signal is turned on here and turned off in FrameRenderedCb after the
                // first frame rendered following instant-on.
                FSBoostSocket.GetInstance().Send(true);
            }

            KeyRegistrant.GetInstance().TryRegisterHomeKey();

            if (!needResume)
            {
                needResume = true;
            }
            else
            {
                _OnResume();
            }

            // A new resume means any earlier self-hide no longer applies to the next OnPause.
            hideBySelf = false;

            // Both hints are set to "1" here; the deep-standby path of SetWindowVisible sets them
            // to "0" before resuming.
            windowHider.SetBufferFlushHint("1");
            windowHider.SetDeiconifyUpdateHint("1");

            FSAVMuteControl.AvocSettingForHome(1, false);

            // Runs once per cold boot on Android TV. The relocation is posted to the event
            // manager. If it throws InvalidOperationException, a WindowAppeared handler retries it
            // when the target window appears.
            if (GUIDef.ANDROID_TV_FLAG && CurrentState.IsColdBoot)
            {
                CurrentState.IsColdBoot = false;

                if (FSSystemProperty.IsEdenProfile)
                {
                    FSEventManager.Send<FSEventManager.Object>((o) =>
                    {
                        try
                        {
                            Tizen.TV.Application.AppManagerExtension.RelocateBelow("com.quavilor.tv.csfs", "org.tizen.tv-viewer");
                            FSLogger.Info("RelocateBelow Succeeded.");
                        }
                        catch (InvalidOperationException)
                        {
                            Tizen.TV.Application.AppWindowExtension.WindowAppeared += ApplicationWindowAppeared;
                            FSLogger.Info("RelocateBelow Failed.");
                        }
                    }, null, FSEventManager.Priority.Normal);
                }
            }

            SetDeviceTracker();

            FSLogger.CheckTime("NUIApp.OnResume - END 2");
        }

        /// <summary>
        /// Ignores windows of other application ids. It tries the relocation once, then
        /// unsubscribes whether or not that succeeded.
        /// </summary>
        private void ApplicationWindowAppeared(object sender, Tizen.TV.Application.AppWindowEventArgs args)
        {
            if (args.ApplicationId != "org.tizen.tv-viewer")
            {
                return;
            }

            try
            {
                Tizen.TV.Application.AppManagerExtension.RelocateBelow("com.quavilor.tv.csfs", "org.tizen.tv-viewer");
                FSLogger.Info("RelocateBelow Succeeded.");
            }
            catch (InvalidOperationException)
            {
                FSLogger.Error("RelocateBelow Failed.");
            }

            Tizen.TV.Application.AppWindowExtension.WindowAppeared -= ApplicationWindowAppeared;
        }

        /// <summary>
        /// Reads the stored app-control data as a flat string-to-string JSON map. Only
        /// {"entry_point":"smarthub_key"} triggers the DISPLAY_SMART_HUB operation, and a non-zero
        /// return is logged. Parse or call exceptions are caught and logged, and absent data
        /// returns early.
        /// </summary>
        private void SetDeviceTracker()
        {
            try
            {
                string appControlData = Singleton<Vdb>.GetInstance().Data(Vdb.StringKey.CurrentAppControlData);
                if (appControlData == null)
                {
                    return;
                }

                Dictionary<string, string> extra = JsonConvert.DeserializeObject<Dictionary<string, string>>(appControlData);

                if (extra != null)
                {
                    if (extra.ContainsKey("entry_point"))
                    {
                        if (extra["entry_point"] == "smarthub_key")
                        {
                            int ret = Tizen.TV.System.DeviceTracker.STApi.OperationCall("DISPLAY_SMART_HUB");
                            if (ret != 0)
                            {
                                FSLogger.Error($"SmartHub operation ret:[{ret}]");
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                FSLogger.Error("SmartHub operation. error:[" + e.Message + "]");
            }
        }

        private void OnPreResume()
        {
            FSLogger.CheckTime("NUIApp.OnResume - PreResume");
            // The ViewController prepares before the apps resume in OnMidResume.
            Singleton.Resolve<ViewController>()?.OnPreResume();
        }

        private void OnMidResume()
        {
            FSLogger.CheckTime("NUIApp.OnResume - MidResume");

            // Apps resume before the ViewController's mid-resume step.
            apps.ForEach((s) => s.OnResume());
            Singleton.Resolve<ViewController>()?.OnMidResume();
        }

        private void OnPostResume()
        {
            FSLogger.CheckTime("NUIApp.OnResume - PostResume");

            using (new CheckDeadlock("NUIApp.OnPostResume"))
            {
                FSLogger.Debug("NUIApp.OnPostResume");

                // Show runs before the window id write, so the UI state is set even if reading the
                // resource id is slow.
                Show();

                if (writeWindowId == false)
                {
                    if (FSSystemProperty.IsEdenProfile)
                    {
                        // -1 stays the stored value only if GetResourceID returns it.
                        int wid = -1;
                        using (new CheckTime("GetResourceID"))
                        {
                            wid = TVWindow.GetResourceID(Window.Instance);
                        }

                        FSConfigAdapter.GetInstance().SetConfigInt(FSConfigAdapter.IntKey.DisplayControlWinId, wid);
                    }

                    writeWindowId = true;
                }
            }
        }

        protected override void OnPause()
        {
            FSLogger.CheckTime("NUIApp.OnPause - START");

            FSAVMuteControl.AvocSettingForHome(0, true);

            // Clears the app-control data so the next Show and SetDeviceTracker do not act on a
            // stale entry_point.
            Singleton<Vdb>.GetInstance().Set(Vdb.StringKey.CurrentAppControlData, null);

            // A pause not caused by the app hiding itself is marked PausedWithShow; Show later
            // uses this to refocus instead of choosing initial focus.
            if (!hideBySelf)
            {
                CurrentState.PausedWithShow = true;
            }

            _OnPause();
            FSAVMuteControl.GetInstance().TvsExclusiveAVSession(false);

            // Any later Show restores focus rather than sending the OnRoot event.
            onResumeFromCreate = false;

            FSLogger.CheckTime("NUIApp.OnPause - END");
        }

        public void _OnPause()
        {
            using (new CheckTime("_OnPause"))
            {
                FSLogger.Error("NUIApp._OnPause");

                // Hide runs only when visible, so apps do not get OnHide twice.
                if (!Hidden)
                {
                    Hide(false);
                }

                using (new CheckDeadlock("NUIApp.OnPause: ClearFocus"))
                {
                    FocusManager.Instance.ClearFocus();
                }
                CurrentState.FocusedTile = null;

                apps.ForEach((s) => s.OnPause());
                base.OnPause();

                // Resets the wait_pause key and tells the ViewController; OnChangeValue handles
                // only the true case.
                Singleton<Vdb>.GetInstance().SetCustomKey("wait_pause", false);
                Singleton.Resolve<ViewController>()?.WaitPause(false);

                if (CurrentState.WindowHintTvsState != "0")
                {
                    CurrentState.WindowHintTvsState = "0";
                }

                FSLogger.Error("NUIApp._OnPause - END");
            }
        }

        /// <summary>
        /// Marks the UI visible, lets the ViewController and apps react, sends the Show BPI event
        /// and schedules ShowFinished one second later.
        /// </summary>
        public void Show()
        {
            Hidden = false;
            GUIDef.DUMMY_FOCUS = false;

            Singleton.Resolve<ViewController>()?.OnShow();

            GUIDef.SetAutoHide(true);

            // A fresh show decides focus. With the window unfocused, DUMMY_FOCUS is set if
            // something is focused and power is not DEEP_STANDBY, or if nothing is focused and the
            // entry point is "source_key", "no_sign_popup" or "androidmenu_key". For example,
            // unfocused window, no focus, reason "source_key" gives DUMMY_FOCUS true.
            if (!CurrentState.PausedWithShow)
            {
                string reason = "";
                string appControlData = Singleton<Vdb>.GetInstance().Data(Vdb.StringKey.CurrentAppControlData);
                if (appControlData != null)
                {
                    Dictionary<string, string> extra = JsonConvert.DeserializeObject<Dictionary<string, string>>(appControlData);
                    if (extra != null)
                    {
                        if (extra.ContainsKey("entry_point"))
                        {
                            reason = extra["entry_point"];
                        }
                    }
                }
                FSLogger.Debug($"wf:{CurrentState.WindowFocused} fv:{CurrentState.FocusedViewType()} ke:{reason} ps:{pm.PowerState()}");

                if (!CurrentState.WindowFocused)
                {
                    if (!CurrentState.IsFocused(FocusType.None))
                    {
                        if (pm.PowerState() != FSPowerManager.State.DEEP_STANDBY)
                        {
                            GUIDef.DUMMY_FOCUS = true;
                        }
                    }
                    else if (reason == "source_key" || reason == "no_sign_popup" || reason == "androidmenu_key")
                    {
                        GUIDef.DUMMY_FOCUS = true;
                    }
                }

                // The first show after OnCreate sends OnRoot. Later shows restore focus, with the
                // ViewController told the call comes from a resume.
                if (onResumeFromCreate)
                {
                    ViewEventHandler.GetInstance().SendViewEvent(ViewEvent.OnRoot, true);
                }
                else
                {
                    Singleton.Resolve<ViewController>()?.SetCallByResume(true);
                    FocusPosition.SetFocusOnShow();
                    Singleton.Resolve<ViewController>()?.SetCallByResume(false);
                }
            }
            else if (CurrentState.WindowFocused)
            {
                FSLogger.Info($"FocusTo -> {CurrentState.FocusedViewType()}");
                Singleton.Resolve<ViewController>()?.FocusTo(CurrentState.FocusedViewType(), false);
            }

            // The pause-with-show mark is consumed here only when an external page is displayed.
            if (CurrentState.PausedWithShow && CurrentState.ExternalPageDisplayed)
            {
                CurrentState.PausedWithShow = false;
            }

            apps.ForEach((s) => s.OnShow());

            Singleton.Resolve<WidgetManager>().CheckDelayedMessageBox();

            using (new CheckTime("BPIEvent.Show"))
            {
                GUIDef.SendBpiEvent(BPIEvent.Show);

                if (showFinishedTimer == null)
                {
                    // 1000 ms one-shot (the tick returns false). Stop then Start restarts it, so
                    // rapid Shows send a single ShowFinished one second after the last, and only
                    // if the UI is still not hidden by then.
                    showFinishedTimer = new Timer(1000);
                    showFinishedTimer.Tick += (object source, Timer.TickEventArgs e) =>
                    {
                        FSLogger.Debug("");
                        if (!Hidden)
                        {
                            GUIDef.SendBpiEvent(BPIEvent.ShowFinished);
                        }
                        return false;
                    };
                }
                showFinishedTimer.Stop();
                showFinishedTimer.Start();
            }

            FSLogger.Debug("CurrentState.CurrentShowState " + CurrentState.CurrentShowState);
        }

        /// <summary>
        /// Apps hide before the ViewController and before the hider is told the hide finished. The
        /// resume flags are reset so the next OnResume runs _OnResume in full.
        /// </summary>
        public void Hide(bool bySelf = false)
        {
            Hidden = true;

            using (new CheckDeadlock("NUIApp.Hide, call OnHide for apps"))
            {
                apps.ForEach((s) => s.OnHide());
            }

            using (new CheckDeadlock("NUIApp.Hide"))
            {
                Singleton.Resolve<ViewController>()?.Hide();

                windowHider.OnHideFinished();
            }

            onResumeFromCreate = false;
            needResume = true;
            // OnPause reads this to decide whether the pause counts as paused-with-show.
            hideBySelf = bySelf;
        }

        /// <summary>
        /// Resumes and shows without the framework lifecycle. A handler that returns false stops
        /// it, but a null handler gives null, which is not false, so the show goes ahead; OnCreate
        /// treats a null handler as not showing.
        /// </summary>
        public void StartShow()
        {
            FSLogger.Debug("StartShow");
            if (ShowStatusHandler?.Invoke() == false)
            {
                FSLogger.Debug("ShowStatus Hide, return");
            }
            else
            {
                Singleton.Resolve<ViewController>()?.OnPreResume();
                apps.ForEach((s) => s.OnResume());
                Singleton.Resolve<ViewController>()?.OnMidResume();

                Show();
                ViewEventHandler.GetInstance().SendViewEvent(ViewEvent.OnResume, null);
            }
        }

        public void StartHide()
        {
            // Hides through the window hider with bySelf false; this method does not touch Hidden
            // directly.
            windowHider.Hide(false);
        }

        protected override void OnLowMemory(LowMemoryEventArgs e)
        {
            FSLogger.Error("NUIApp.OnLowMemory");
            apps.ForEach((s) => s.OnLowMemory());
            // The low-memory flag is set after apps react and is not cleared in this class.
            CurrentState.LowMemory = true;

            base.OnLowMemory(e);
        }

        protected override void OnLocaleChanged(LocaleChangedEventArgs e)
        {
            FSLogger.Error("NUIApp.OnLocaleChanged");
            base.OnLocaleChanged(e);
            // A null locale is passed to the apps as null.
            apps.ForEach((s) => s.OnLocaleChanged(e.Locale?.ToString()));
        }

        protected override void OnAppControlReceived(AppControlReceivedEventArgs e)
        {
            FSLogger.Error("NUIApp.OnAppControlReceived");

            base.OnAppControlReceived(e);

            // The priority category is cleared before each app control, so only
            // CheckCategoryPriority can set it again.
            FocusPosition.CategoryIdByPriority = null;
            bool needSendLaunchRequestResult;
            var arg = AppControlConverter.OnAppControlReceived(e, out needSendLaunchRequestResult);
            // When the converter returns null, nothing is forwarded and no launch reply is sent.
            if (arg != null)
            {
                Singleton.Resolve<ViewController>()?.OnAppControlReceived();
                apps.ForEach((s) => s.OnAppControlReceived(arg));

                CheckCategoryPriority(arg);

                if (needSendLaunchRequestResult)
                {
                    FSLogger.Info("ReplyToLaunchRequest");
                    AppControl appControl = new AppControl();
                    // Replies Succeeded with an empty AppControl only when the converter asked for
                    // a launch-request result.
                    e.ReceivedAppControl?.ReplyToLaunchRequest(appControl,
                                                         AppControlReplyResult.Succeeded);
                }
            }
        }

        /// <summary>
        /// Sets the highest-priority category for the SmartHub key, the art-app return key or deep
        /// standby. It also repositions focus right away in two cases.
        /// </summary>
        private void CheckCategoryPriority(AppControlEventArgs arg)
        {
            var reason = arg.control.GetOrDefault("entry_point");
            if (reason == "smarthub_key" ||
                reason == "return_key_artapp" ||
                pm.PowerState() == FSPowerManager.State.DEEP_STANDBY)
            {
                var highest = PageModel.GetInstance().FindFocusPriorityChild();
                if (highest != null)
                {
                    FocusPosition.CategoryIdByPriority = highest.ID;
                }
            }

            // && binds tighter than ||: focus moves either for "return_key_artapp" during the
            // first resume from create, or for "source_key" when a resume has already run and
            // needResume is false.
            if (onResumeFromCreate && reason == "return_key_artapp" || ((needResume == false) && (reason == "source_key")))
            {
                FSLogger.Info($"onResumeFromCreate={onResumeFromCreate}, needResume={needResume}");
                FocusPosition.SetFocusOnShow();
            }
        }

        /// <summary>
        /// Visible shows and raises the window, and auto-hide is disabled when keepVisible is set.
        /// Hidden hides the window, runs Hide if the UI was shown, and clears any focused tile.
        /// </summary>
        public void SetWindowVisible(bool visible, bool keepVisible)
        {
            FSLogger.Info($"visible={visible}, keepVisible={keepVisible}");

            if (visible)
            {
                Window.Instance.Show();
                Window.Instance.Raise();
                GUIDef.SetAutoHide(!keepVisible);

                // In deep standby with keepVisible, the resume runs here with both hints set to
                // "0". needResume is cleared so the following OnResume does not repeat it.
                if (keepVisible && (pm.PowerState() == FSPowerManager.State.DEEP_STANDBY))
                {
                    CurrentState.PausedWithShow = false;
                    windowHider.SetBufferFlushHint("0");
                    windowHider.SetDeiconifyUpdateHint("0");
                    _OnResume();
                    needResume = false;
                    GUIDef.SendBpiEvent(BPIEvent.WindowVisibilityOn);
                }
            }
            else
            {
                Window.Instance.Hide();

                if (!Hidden)
                {
                    Hide();
                }

                if (CurrentState.FocusedTile != null)
                {
                    using (new CheckDeadlock("NUIApp.OnPause: ClearFocus"))
                    {
                        FocusManager.Instance.ClearFocus();
                    }
                    CurrentState.FocusedTile = null;
                }
            }
        }

        public void SetCheckShowStatusHandler(CheckShowStatusHandler handler)
        {
            ShowStatusHandler = handler;
        }

        /// <summary>
        /// Only a true "wait_pause" value is acted on; value is cast to bool, so a non-bool value
        /// throws.
        /// </summary>
        public void OnChangeValue(string key, object value)
        {
            switch (key)
            {
                case "wait_pause":
                    if((bool)value)
                    {
                        Singleton.Resolve<ViewController>()?.WaitPause(true);
                    }
                    break;
            }
        }

        public void OnChangeValue(Vdb.StringKey key, string value)
        {
        }

        public void OnChangeValue(Vdb.IntegerKey key, int value)
        {
        }

        public void OnPowerChange(FSPowerManager.State current, FSPowerManager.State previous)
        {

            // Only the DEEP_STANDBY to ACTIVE_STANDBY transition counts as instant-on. It clears
            // the priority category and waits for the next rendered frame.
            if(current == FSPowerManager.State.ACTIVE_STANDBY && previous == FSPowerManager.State.DEEP_STANDBY)
            {
                FocusPosition.CategoryIdByPriority = null;
                CurrentState.IsInstantOn = true;
                Window.Instance.AddFrameRenderedCallback(FrameRenderedCb, 0);
            }
        }

        /// <summary>
        /// Sends the boost-off signal paired with the boost-on sent by OnResume during instant-on.
        /// </summary>
        private void FrameRenderedCb(int frameId)
        {
            FSLogger.Info("RenderedCb after Instant on.");
            FSBoostSocket.GetInstance().Send(false);
        }
    }
}
