/*
 * Connects the view event bus, window focus and accessibility settings to one FullView, and keeps
 * the shared CurrentState focus record in step with them. Start registers this object with
 * ViewEventHandler, hooks window focus changes, builds the FullView, requests the first screen,
 * starts widgets and subscribes to the high contrast and enlarge settings. Stop undoes these, so
 * methods that use fullView only work between the two calls. OnViewEvent dispatches incoming
 * events, and while GUIDef.DUMMY_FOCUS is set it stores focus requests in initFocusViewEvent so
 * WindowFocusChanged can replay them later. Focus changes go through DoFocusTransition, and
 * PopFocus returns a temporary state to the state it recorded.
 */
using System;
using System.Linq;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.BusinessData;
using Tizen.TV.Service.ViewPlugin.Common;
using Tizen.TV.Service.ViewPlugin.Page;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.TV.Service.ViewPlugin;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using static Tizen.TV.Service.CoBA.Common.FSEventManager;
using Tizen.TV.Service.Settings;

namespace Tizen.Tv.App.CoBA.Edenview.NUI
{
    /// <summary>
    /// Implements both listener interfaces: OnChange receives the two int config keys registered in
    /// Start, and OnViewEvent receives the events that ViewEventHandler routes here after
    /// RegisterEvent(this).
    /// </summary>
    class ViewController : Tizen.TV.Service.CoBA.Common.IConfigIntListener, IViewListener
    {
        /// <summary>
        /// Null until CreateFullView runs in Start, and null again after Stop; most members below
        /// dereference it without a check, and only DoFocusTransition uses a null-conditional call.
        /// </summary>
        private FullView fullView = null;
        /// <summary>
        /// Holds only the latest focus request that arrived while GUIDef.DUMMY_FOCUS was set,
        /// because each deferring case overwrites it. WindowFocusChanged replays it once and clears
        /// it. The popup-visible case also reads it to detect a pending page focus at boot.
        /// </summary>
        private ViewEvent? initFocusViewEvent = null;
        /// <summary>
        /// Arguments of the deferred event above; set and cleared together with it.
        /// </summary>
        private ViewEventArgs initFocusViewEventArgs = null;
        /// <summary>
        /// Set by RequestMenu and read by the next LauncherMenu MenuState focus event, which sends
        /// ShowMenuByArrow only when the flag is false and then resets it either way.
        /// </summary>
        private bool menuRequested = false;
        /// <summary>
        /// Stored by SetCallByResume and passed to every FullView.SwitchPage call from the
        /// page-switch events.
        /// </summary>
        private bool callByResume = false;
        /// <summary>
        /// Fallback timer that hides the on-select loading indicator when no HideLoading event
        /// arrives in time; the ShowLoading case restarts it and HideLoading and Hide stop it.
        /// </summary>
        private Timer LoadingTimer = null;
        /// <summary>
        /// Lets a focus-gain event that arrives while the view is hidden be re-dispatched exactly
        /// once before it is applied.
        /// </summary>
        private bool preWindowFocusGained = false;

        public ViewController()
        {
            if (LoadingTimer == null)
            {
                // The NUI Timer interval is in milliseconds, so this is the same 10-second default
                // that the ShowLoading case falls back to.
                LoadingTimer = new Timer(10000);
                LoadingTimer.Tick += (source, e) =>
                {
                    // stop onselect loading
                    ViewEventHandler.GetInstance().SendViewEvent(ViewEvent.HideLoading, null);
                    // After the timeout, focus is sent again to the current focus type with
                    // defaultFocus false.
                    FocusTo(CurrentState.FocusedState.Type, false);
                    // Returning false stops the NUI timer after this tick, so each Start fires it
                    // at most once.
                    return false;
                };
            }
        }

        public void Start()
        {
            using (var chkTm = new CheckTime("Start"))
            {
                // Registration comes first so that events raised while the FullView is built and
                // the first screen is requested already reach OnViewEvent.
                ViewEventHandler.GetInstance().RegisterEvent(this);
                // To globally prevent flooded traversal (focus).
                try
                {
                    // CheckNotArrivedKeyEvent is installed as the global break check on
                    // FSEventManager (statically imported).
                    EventBreakHandler eventBreakHandler = new EventBreakHandler(CheckNotArrivedKeyEvent);
                    SetEventBreakHandler(eventBreakHandler);

                    // register focus changed to window for TTS working
                    Window.Instance.FocusChanged += WindowFocusChanged;

                    // set focus style
                    SetFocusStyle();
                    chkTm.Check("step0");

                    // Must run before any view event that touches fullView; RequestCreate below
                    // may lead to such events.
                    CreateFullView();
                    chkTm.Check("CreateFullView");

                    RequestManager.GetInstance().RequestCreate("s/firstscreen", null, true);

                    var wm = Singleton.Resolve<WidgetManager>();
                    wm.InitWidget();

                    // Both keys are removed again in Stop. OnChange handles only these two and
                    // throws on any other key.
                    FSConfigAdapter.GetInstance().RegisterConfigIntChanged(FSConfigAdapter.IntKey.HighContrast, this);
                    FSConfigAdapter.GetInstance().RegisterConfigIntChanged(FSConfigAdapter.IntKey.Enlarge, this);
                }
                catch (Exception ex)
                {
                    // Any exception is logged and swallowed. If it happens before CreateFullView
                    // finishes, fullView stays null and later calls that use it will fail.
                    FSLogger.Exception(ex);
                }
                chkTm.Check("step1");
            }
        }
        /// <summary>
        /// Returns true when the window is not focused, the KeyChecker result when it is, and false
        /// if that check throws.
        /// </summary>
        private bool CheckNotArrivedKeyEvent()
        {
            try
            {
                bool ret = true;
                if (CurrentState.WindowFocused)
                {
                    ret = KeyChecker.GetInstance().CheckNotArrivedKeyEvent();
                }
                return ret;
            }
            catch (Exception e)
            {
                FSLogger.Exception(new Exception($"{e}"));
            }
            return false;
        }

        /// <summary>
        /// Focus changes while the view is hidden only update CurrentState.WindowFocused, after one
        /// deferred re-run of a gain event. While shown, TTS follows window focus. A gain restores
        /// focus to the view once per unfocused period, and a loss hides loading, cancels move
        /// mode, pops popup or menu focus and clears NUI focus.
        /// </summary>
        private void WindowFocusChanged(object sender, Window.FocusChangedEventArgs focusChangedEventArgs)
        {
            using(var chkTm = new CheckTime("CT:WindowFocusChanged"))
            {
                FSLogger.InfoC($"FocusGained={(focusChangedEventArgs.FocusGained ? "T" : "F")}, shown={(CurrentState.Shown ? "T" : "F")}, preWindowFocusGained={(preWindowFocusGained? "T" : "F")}");
                if (!CurrentState.Shown) {
                    // Example: a gain arrives while hidden with the flag false, so the flag
                    // becomes true, the same handler is queued through FSEventManager.Send, and
                    // this call returns. On the re-run the flag is true, so WindowFocused becomes
                    // true and the flag resets to false.
                    if (focusChangedEventArgs.FocusGained && !preWindowFocusGained){
                        preWindowFocusGained = true;
                        FSEventManager.Send((o) => {
                            WindowFocusChanged(sender, focusChangedEventArgs);
                        });
                        return;
                    }
                    // A loss while hidden records the unfocused window and also hides the loading
                    // indicator.
                    CurrentState.WindowFocused = focusChangedEventArgs.FocusGained;
                    if (!CurrentState.WindowFocused)
                    {
                        ViewEventHandler.GetInstance().SendViewEvent(ViewEvent.HideLoading, null);
                    }
                    preWindowFocusGained = false;
                    return;
                }
                // While shown, TTS is enabled exactly when the window has focus.
                CurrentState.TtsEnabled = focusChangedEventArgs.FocusGained;
                if (focusChangedEventArgs.FocusGained)
                {
                    FSLogger.InfoC($"dummy:{(GUIDef.DUMMY_FOCUS ? "T" : "F" )} viewType:{FSLogger.GetEnumName(CurrentState.FocusedViewType())} window:{(CurrentState.WindowFocused ? "T" : "F")} init:{(initFocusViewEvent == null ? "" : FSLogger.GetEnumName(initFocusViewEvent))}");
                    // Only the first gain after an unfocused period restores focus; later gain
                    // events with WindowFocused already true only refresh TtsEnabled.
                    if (!CurrentState.WindowFocused)
                    {
                        CurrentState.WindowFocused = true;
                        // In audio mode, mute and connect decisions depend on the focused tile;
                        // see ControlAVMuteByFocused.
                        if (CurrentState.GetShowModeState(CurrentState.CurrentMode) == ShowModeState.AUDIO_MODE)
                        {   // handling avmute in mediaview
                            ControlAVMuteByFocused();
                        }
                        // With dummy focus still set and no popup focused, the request saved
                        // during boot is replayed through the event handler, or the page gets
                        // default focus if none was saved. Either way the dummy flag is cleared
                        // first so the replayed event is not deferred again.
                        if (GUIDef.DUMMY_FOCUS && CurrentState.FocusedViewType() != FocusType.Popup)
                        {
                            GUIDef.DUMMY_FOCUS = false;
                            if (initFocusViewEvent != null)
                            {
                                ViewEventHandler.GetInstance().SendViewEvent((ViewEvent)initFocusViewEvent, initFocusViewEventArgs);
                                initFocusViewEvent = null;
                                initFocusViewEventArgs = null;
                            } 
                            else
                            {
                                fullView.SetFocusToPage(true);
                            }
                        } else {
                            // Outside the dummy case, page focus with the default item is used
                            // only when power is On; in any other power state the current focus
                            // type is traversed again.
                            GUIDef.DUMMY_FOCUS = false;
                            var powerManager = new FSPowerManager();
                            if (powerManager.PowerState() == FSPowerManager.State.On)
                            {
                                fullView.SetFocusToPage(true);
                            }
                            else
                            {
                                // force focus traversal
                                FocusTo(CurrentState.FocusedViewType());
                            }
                        }
                        // With ANDROID_TV_FLAG set, IsColdBoot stays as it is; instant-on and
                        // paused-with-show are always cleared after the first gain.
                        if (!GUIDef.ANDROID_TV_FLAG)
                        {
                            CurrentState.IsColdBoot = false;
                        }
                        CurrentState.IsInstantOn = false;
                        CurrentState.PausedWithShow = false;
                    }
                } else {
                    ViewEventHandler.GetInstance().SendViewEvent(ViewEvent.HideLoading, null);
                    // Resetting here also clears a flag left set when a deferred gain was re-run
                    // after the view had become shown.
                    preWindowFocusGained = false;
                    if (CurrentState.MovingState)
                    {
                        fullView.CancelMoveMode();
                    }
                    // Popup focus is popped unless an external widget exists. Launcher, system or
                    // partial menu focus is popped in every mode except CEC.
                    if (CurrentState.IsFocused(FocusType.Popup))
                    {
                        // workaround the case when external widget opens in Mango app guide popup
                        bool externalWidgetExist = Singleton.Resolve<WidgetManager>().IsExternalMangoWidgetExist();
                        FSLogger.DebugC($"external mango widget {(externalWidgetExist ? "T" : "F")}");
                        if (!externalWidgetExist)
                        {
                            PopFocus();
                        }
                    } else if (CurrentState.CurrentMode != ShowMode.CEC && 
                        (CurrentState.IsFocused(FocusType.LauncherMenu) || CurrentState.IsFocused(FocusType.SystemMenu) || CurrentState.IsFocused(FocusType.PartialMenu)))
                    {
                        PopFocus();
                    }
                    chkTm.Check();
                    // Runs after PopFocus, so the NUI focus set while returning to the previous
                    // state is cleared before WindowFocused is set to false.
                    FocusManager.Instance.ClearFocus();
                    
                    CurrentState.WindowFocused = false;
                }
            }
        }

        /// <summary>
        /// Called only when the window regains focus in audio mode. It chooses between MuteAV(1),
        /// MuteVideo(1), skipping, or connecting video, based on the focused tile, the selected
        /// page tile and boot state.
        /// </summary>
        private void ControlAVMuteByFocused()
        {
            FSLogger.InfoC($"{CurrentState.FocusedTile?.ID} is focused tile");
            if (GUIDef.ANDROID_TV_FLAG)
            {   // GA-only model(always atdc)
                Singleton<TVServiceController>.GetInstance().MuteAV(1);
            }
            else if (CurrentState.FocusedTile == null)
            {   // comes here when list view is opened in all apps
                // With no focused tile: paused-with-show or a selected page tile other than the
                // media tile mutes AV. Instant-on or cold boot skips muting. Every remaining case
                // mutes only video.
                if (CurrentState.PausedWithShow)
                {   // tvapp is paused with tdtv
                    Singleton<TVServiceController>.GetInstance().MuteAV(1);
                }
                else if (!string.IsNullOrEmpty(CurrentStateManager.SelectedPageTile?.ID) && CurrentStateManager.SelectedPageTile?.ID != GUIDef.MEDIA_TILE_ID)
                {
                    // should cc mute in every layer except browser case (no d channel mute)
                    Singleton<TVServiceController>.GetInstance().MuteAV(1);
                }
                else if (CurrentState.IsInstantOn || CurrentState.IsColdBoot)
                {   // as is, skip mute (no d channel mute)
                    FSLogger.InfoC("Skip MuteVideo");
                }
                else
                {
                    Singleton<TVServiceController>.GetInstance().MuteVideo(1);
                }
            }
            else
            {
                // mute AV if current focused tile is not included in livetv current layer
                Tile curLayerTile = NewPageModel.GetInstance().GetParent(CurrentState.FocusedTile, 2);

                if (curLayerTile != null)
                {
                    FSLogger.InfoC($"{curLayerTile.ID} is current layer");
                    // Only these three layer ids count as live layers; a focused tile in any other
                    // layer mutes AV.
                    if (curLayerTile.ID == "s/livetv.row@OnNow" || curLayerTile.ID == "d/dhcategory@TerraCategory_GROUP_ID_ONNOW"
                        || curLayerTile.ID == "d/dhcategory@TerraCategory_GROUP_ID_LIVETV_SETUP")
                    {
                        // With a nonzero ShownWithRecentApp, only the hint "0" is set and video is
                        // not connected; otherwise the hint becomes "1" and video is connected.
                        if (CurrentState.ShownWithRecentApp != 0)
                        {   // must not come here, handle audio, video in MediaViewWrapper
                            CurrentState.WindowHintTvsState = "0";
                        }
                        else
                        {
                            CurrentState.WindowHintTvsState = "1";
                            Singleton<TVServiceController>.GetInstance().ConnectToVideo(true);
                        }
                    }
                    else
                    {
                        Singleton<TVServiceController>.GetInstance().MuteAV(1);
                    }
                }
            }
        }

        private void SetFocusStyle()
        {
            // Replaces the NUI focus manager's indicator with a transparent view, so the focus
            // manager draws no visible frame of its own.
            View focusIndicator = new View();
            focusIndicator.BackgroundColor = Color.Transparent;
            FocusManager.Instance.FocusIndicator = focusIndicator;
        }

        public void SetCallByResume(bool callByResume)
        {
            this.callByResume = callByResume;
        }

        private void CreateFullView()
        {
            // Reuses a FullViewModel already registered with Singleton. Otherwise it creates one
            // over PageModel, subscribes it to PageModel and registers it, so a later Start after
            // Stop reuses the same model.
            var viewModel = Singleton.Resolve<FullViewModel>();
            if (null == viewModel)
            {
                // The model the presentation (072's ImplNUI) fills and the built FullViewModel takes.
                viewModel = new FullViewModel(PageModel.GetInstance());
                PageModel.GetInstance().AddObserver(viewModel);
                Singleton.Register<FullViewModel>(viewModel);
            }

            if (null != viewModel)
            {
                // The view is built with CreateViews before it subscribes to the model.
                fullView = new FullView(viewModel);
                fullView.CreateViews(null);
                viewModel.AddObserver(fullView);
            }
            else
            {
                FSLogger.Exception(new Exception("FullViewModel is NULL"));
            }
        }

        /// <summary>
        /// Reverses Start, but the view is destroyed first and fullView is nulled. Any view event
        /// or public call that dereferences fullView before the next Start will throw.
        /// </summary>
        public void Stop()
        {
            fullView.OnDestroy();
            fullView = null;
            FSConfigAdapter.GetInstance().UnregisterConfigIntChanged(FSConfigAdapter.IntKey.HighContrast, this);
            FSConfigAdapter.GetInstance().UnregisterConfigIntChanged(FSConfigAdapter.IntKey.Enlarge, this);
            var wm = Singleton.Resolve<WidgetManager>();
            wm.DisposeWidget();
            wm.HideExternalWidget();
            // Unhooking the window handler and the event listener stops WindowFocusChanged and
            // OnViewEvent from reaching the destroyed view.
            Window.Instance.FocusChanged -= WindowFocusChanged;
            ViewEventHandler.GetInstance().UnregisterEvent(this);
        }

        public void OnAppControlReceived()
        {
            // Enables TTS on every app control, whatever the window focus state.
            CurrentState.TtsEnabled = true;
        }

        /// <summary>
        /// Resets per-resume state before the view shows. Only on cold boot does it ask
        /// WidgetManager to show the recovery popup.
        /// </summary>
        public void OnPreResume()
        {
            CurrentState.TtsEnabled = true;
            CurrentState.FirstFocus = true;
            if(CurrentState.IsColdBoot)
            {
                Singleton.Resolve<WidgetManager>().ShowPopupForAppRecorveryAtBoot();
            }
            CurrentState.LowMemory = false;
        }

        public void OnShow()
        {
            FSLogger.DebugC("ViewController.OnShow");
            // Shown acts as a guard, so repeated OnShow calls reach FullView.OnShow only once
            // until Hide clears it. The ViewEvent.Show case calls FullView.OnShow without this
            // guard.
            if (!CurrentState.Shown)
            {
                CurrentState.Shown = true;
                fullView.OnShow(true);
            }
            FSLogger.DebugC("ViewController.OnShow done");
        }

        public void HideMenu()
        {
            // Pops focus only for popup and menu types; PopFocus itself also requires the current
            // state to be a TemporaryState.
            if (CurrentState.IsFocused(FocusType.Popup) ||
                CurrentState.IsFocused(FocusType.LauncherMenu) ||
                CurrentState.IsFocused(FocusType.SystemMenu) ||
                CurrentState.IsFocused(FocusType.PartialMenu))
            {
                PopFocus();
            }
        }

        public void Hide()
        {
            // The loading fallback timer is stopped before the indicator is hidden, so it cannot
            // fire against the hidden view.
            LoadingTimer.Stop();
            ViewEventHandler.GetInstance().SendViewEvent(ViewEvent.HideLoading, null);
            // Move mode is cancelled before the view hides, so CurrentState.MovingState does not
            // remain set across a hide.
            if (CurrentState.MovingState)
            {
                fullView.CancelMoveMode();
            }
            Singleton.Resolve<WidgetManager>().HideAll();

            SetOpacity(0f);

            using (var chkTm = new CheckTime("fullView OnHide"))
            {
                fullView.OnHide();
            }
            // Menus and popups are popped after FullView.OnHide but while Shown is still true;
            // Shown and WindowFocused are cleared only afterwards.
            HideMenu();
            CurrentState.Shown = false;
            CurrentState.WindowFocused = false;
            // Starts preloading for the next show; OnMidResume stops it again before the view
            // returns.
            RequestPreloading(true);
            // Audio modes and PARTIAL_5 are reset to Home so the next show starts in home mode.
            if (CurrentState.GetShowModeState(CurrentState.CurrentMode) == ShowModeState.AUDIO_MODE ||
                    CurrentState.CurrentMode == ShowMode.PARTIAL_5)
            {
                // decision mode is unnecessary when defaultlauncher shows up
                CurrentState.CurrentMode = ShowMode.Home;
            }
            CurrentState.IsColdBoot = false;
        }

        public void SetFocus(Tile focusTile)
        {
            // A null tile is ignored. Otherwise the page is focused on the tile's id with default
            // focus off.
            if (null != focusTile)
            {
                fullView.SetFocusToPage(false, focusTile.ID, false);
            }
        }

        /// <summary>
        /// Maps a focus type to one FullView focus call; defaultFocus is passed through only for
        /// the page and system cases. The background and sidebar types go to the side bar, and
        /// types without a case only log an error without moving focus.
        /// </summary>
        public void FocusTo(FocusType focusType, bool defaultFocus = false)
        {
            using (var chkTm = new CheckTime("CT:FocusTo"))
            {
                FSLogger.InfoC($"FocusTo current type = {FSLogger.GetEnumName(CurrentState.FocusedState.Type)}, new type = {FSLogger.GetEnumName(focusType)} ");
                switch (focusType)
                {
                case FocusType.BackgroundFocused:
                case FocusType.SideBar:
                    fullView.SetFocusToSideBar();
                    break;

                case FocusType.RowFocused:
                case FocusType.LauncherMenu:
                case FocusType.Page:
                    fullView.SetFocusToPage(defaultFocus);
                    break;

                case FocusType.SystemPage:
                case FocusType.SystemMenu:
                    fullView.SetFocusToSystem(defaultFocus);
                    break;

                case FocusType.PartialPage:
                case FocusType.PartialMenu:
                    // In PARTIAL_5 or CEC mode the partial types go to the system page with the
                    // third argument true. In other modes they go to the page with default focus
                    // forced on, ignoring defaultFocus.
                    if (CurrentState.CurrentMode == ShowMode.PARTIAL_5 || CurrentState.CurrentMode == ShowMode.CEC)
                    {
                        // The FullView built (072's) has no partial UI layer: its system page stands for it.
                        fullView.SetFocusToSystem(defaultFocus, null, true);
                    }
                    else
                    {
                        fullView.SetFocusToPage(true);
                    }
                    break;

                case FocusType.Popup:
                    FocusToVisiblePopup();
                    break;

                default:
                    // unreachable
                    FSLogger.ErrorC($"Error focusing to {FSLogger.GetEnumName(focusType)}, return to launcher");
                    break;
                }
            }
        }

        private void FocusToVisiblePopup()
        {
            // Focuses the message box when it is visible. If it is not, focus falls back to the
            // page only when the current focus is not already a popup; with popup focus and no
            // visible box, nothing changes.
            if (MessageBoxView.Instance.IsVisible())
            {
                MessageBoxView.Instance.FocusToSelf();
            }
            else if (!CurrentState.IsFocused(FocusType.Popup))
            {
                FSLogger.ErrorC($"Tried to focus to popup, but no visible popup found");
                fullView.SetFocusToPage(false);
            }
        }

        /// <summary>
        /// Unless forceOnSame is set, a new state equal to the current one (by FocusState.Equals)
        /// is ignored. CurrentState.FocusedState is written before FullView and the popup handling
        /// are notified, so both see the new state in CurrentState. Animation is on only while the
        /// view is shown.
        /// </summary>
        private void DoFocusTransition(FocusState newFocus, bool forceOnSame = false)
        {
            if (!forceOnSame && newFocus.Equals(CurrentState.FocusedState))
            {
                FSLogger.InfoC("Focus transition: ignore, same focus type " + FSLogger.GetEnumName(newFocus.Type));
                return;
            }

            bool animate = CurrentState.Shown;
            FSLogger.InfoC($"Focus transition: [{FSLogger.GetEnumName(CurrentState.FocusedState.Type)}] -> [{FSLogger.GetEnumName(newFocus.Type)}], animate = " + (animate ? "T" : "F"));

            using (var chkTm = new CheckTime("DoFocusTransition"))
            {
                FocusState oldFocus = CurrentState.FocusedState;
                CurrentState.FocusedState = newFocus;
                ViewEventHandler.GetInstance().SendViewEvent(ViewEvent.HideLoading, null);
                fullView?.OnFocusTransition(oldFocus, newFocus, animate);
                OnFocusTransition(oldFocus, newFocus, animate);
            }
        }

        private void PopFocus()
        {
            // Only temporary states (popups and menus) can be popped; any other focus state leaves
            // focus unchanged.
            if (CurrentState.FocusedState is TemporaryState ts)
            {
                bool animate = false;
                // The local named animate is passed to FocusTo as its defaultFocus argument. A
                // popup created with ReturnToDefaultFocus therefore returns to the default item of
                // its return state.
                if (ts is PopupState popup && popup.ReturnToDefaultFocus)
                {
                    FSLogger.DebugC("popup return to default focus case ");
                    animate = true;
                }
                FocusTo(ts.ReturnToState, animate);
            }
        }

        /// <summary>
        /// For both keys, TTS is turned off while focus is popped and the view restyles, then
        /// restored. A forced transition to the same state re-applies focus to the restyled views,
        /// which a plain transition would skip as unchanged.
        /// </summary>
        public void OnChange(Tizen.TV.Service.CoBA.Common.FSConfigAdapter.IntKey key, int changedValue)
        {
            switch (key)
            {
            case FSConfigAdapter.IntKey.HighContrast:
                var currentTTSEnabled = CurrentState.TtsEnabled;
                CurrentState.TtsEnabled = false;
                PopFocus();
                fullView.OnHighContrastChanged();
                CurrentState.TtsEnabled = currentTTSEnabled;
                DoFocusTransition(CurrentState.FocusedState, true);
                break;

            case FSConfigAdapter.IntKey.Enlarge:
                currentTTSEnabled = CurrentState.TtsEnabled;
                CurrentState.TtsEnabled = false;
                PopFocus();
                fullView.OnEnlargeChanged();
                CurrentState.TtsEnabled = currentTTSEnabled;
                DoFocusTransition(CurrentState.FocusedState, true);
                break;

            default:
                 // Only the two keys registered in Start should arrive; any other key throws to
                 // the caller.
                 throw new Exception($"Unknown key:{key}");
            }
        }
        public void EnableUiUpdate()
        {
        }

        public void DisableUiUpdate()
        {
        }

        public void PageInitState()
        {
            fullView.PageInitState();
        }

        private void SetOpacity(float opacity)
        {
            FSLogger.DebugC($"set opacity value = {opacity}f");
        }

        /// <summary>
        /// Leaving popup focus hides all widgets, sends HidePopup and restores opacity if shown.
        /// Entering popup focus sends ShowPopup and picks opacity by dim type: No_Dim gives 0,
        /// every other dim type and non-PopupState popups give 1. Popup-to-popup and non-popup
        /// transitions do nothing here.
        /// </summary>
        private void OnFocusTransition(FocusState oldFocus, FocusState newFocus, bool animate)
        {
            if (oldFocus.Type == FocusType.Popup && newFocus.Type != FocusType.Popup)
            {
                // from popup to normal focus
                Singleton.Resolve<WidgetManager>().HideAll();
                
                GUIDef.SendBpiEvent(BPIEvent.HidePopup);
                if (CurrentState.Shown)
                {
                    SetOpacity(1.0f);
                }
            }

            if (oldFocus.Type != FocusType.Popup && newFocus.Type == FocusType.Popup)
            {
                GUIDef.SendBpiEvent(BPIEvent.ShowPopup);
                if (newFocus is PopupState ps)
                {
                    switch (ps.DimType)
                    {
                        case DimType.No_Dim:
                            SetOpacity(0f);
                            break;
                        case DimType.Dim:
                            SetOpacity(1f);
                            break;
                        case DimType.Long_Dim:
                        default:
                            SetOpacity(1f);
                            break;
                    }
                } else
                {
                    SetOpacity(1f);
                }
            }
        }

        /// <summary>
        /// With directFocus, the tile is looked up from focusSystem and SYSTEM_TILE_ID and sent at
        /// once. Otherwise a blank focusSystemTile means the first visible tile in the layer's
        /// focus-priority list is used, while a given id is looked up in the layer. Returns false
        /// when no tile is found.
        /// </summary>
        private bool SetFocusToSystem(bool directFocus, string focusSystem, string focusSystemLayer = null, string focusSystemTile = null)
        {
            using (var chkTm = new CheckTime("SetFocusToSystem"))
            {
                if (directFocus)
                {
                    var directTile = NewPageModel.GetInstance().GetTile(focusSystem, GUIDef.SYSTEM_TILE_ID);
                    ViewEventHandler.GetInstance().SendViewEvent(ViewEvent.FocusToSystem,
                        new ViewEventArgs(false, directTile));
                    return true;
                }

                Tile focusTile = null;
                if (string.IsNullOrWhiteSpace(focusSystemTile))
                {
                    // Example: the settings key with no tile id gives GetTile("s/setting.layer",
                    // SETTING_TILE_ID), and its first visible priority child becomes the target.
                    Tile target = NewPageModel.GetInstance().GetTile(focusSystemLayer, focusSystem);
                    if (target != null)
                    {
                        var focusPriorityChildren = NewPageModel.GetInstance().FindFocusPriorityChildList(target);
                        if (focusPriorityChildren != null && focusPriorityChildren.Count > 0)
                        {
                            foreach (var priorityChild in focusPriorityChildren)
                            {
                                // Null or invisible priority children are logged and skipped; if
                                // every child is skipped, focusTile stays null and the method
                                // returns false.
                                if (priorityChild == null || !priorityChild.IsVisible())
                                {
                                    FSLogger.ErrorC($"skip invalid tile {priorityChild?.ID}");
                                    continue;
                                }
                                focusTile = priorityChild;
                                break;
                            }
                        }
                    }
                }
                else {
                    focusTile = NewPageModel.GetInstance().GetTile(focusSystemTile, focusSystemLayer);
                }

                if (focusTile != null)
                {
                    FSLogger.DebugC($"SetFocusToSystem focusTile = {focusTile.ID}");
                    ViewEventHandler.GetInstance().SendViewEvent(ViewEvent.FocusToSystem,
                        new ViewEventArgs(false, focusTile));

                    FSLogger.DebugC("SetFocusToSystem !!!");
                    return true;
                }
                else
                {
                    FSLogger.ErrorC("focusTile is null");
                    return false;
                }
            }
        }

        /// <summary>
        /// Unknown keys return false, which OnViewEvent logs as a failed event.
        /// </summary>
        private bool OnKeyEvent(string key, string focusTile = null)
        {
            switch (key)
            {
                case "source_key":
                case "no_sign_popup":
                    // The source key and the no-signal popup both open the source list; the focus
                    // tile is only honoured for these, multiview and settings, while the android menu and
                    // quick setting keys always use the priority order.
                    return SetFocusToSystem(false, "s/source", "s/source.layer", focusTile);
                case "multiview_key":
                    // The handler takes the tile itself: the one of the given id, or none (the default focus).
                    return ViewEventHandler.GetInstance().SendViewEvent(ViewEvent.FocusToPartialUI, new ViewEventArgs(false,
                        string.IsNullOrWhiteSpace(focusTile) ? null : NewPageModel.GetInstance().GetTile(focusTile)));
                case "settings":
                    return SetFocusToSystem(false, GUIDef.SETTING_TILE_ID, "s/setting.layer", focusTile);
                case "androidmenu_key": // fall-through
                case "quicksetting_key":
                    return SetFocusToSystem(false, GUIDef.SETTING_TILE_ID, "s/setting.layer", null);
            }
            return false;
        }

        public void RequestPreloading(bool start, bool forced = false)
        {
            FSLogger.DebugC($"RequestPreloading = {(start?"T":"F")}, {(forced?"T":"F")}");
            fullView.RequestPreloading(start, forced);
        }

        public bool RequestMove(Tizen.TV.Service.CoBA.BPI.Entity entity, bool timeout = false)
        {
            // The entity is converted to its tile before FullView tries the move. Success hides
            // loading. Failure while shown sends page focus instead, and false is returned either
            // way on failure.
            if (fullView.RequestMove(NewPageModel.GetInstance().GetTile(entity), timeout))
            {
                ViewEventHandler.GetInstance().SendViewEvent(ViewEvent.HideLoading, null);
                return true;
            }
            else
            {
                if (CurrentState.Shown)
                {
                    ViewEventHandler.GetInstance().SendViewEvent(ViewEvent.FocusToPage, true);
                }
                return false;
            }
        }

        public bool RequestMenu(Tizen.TV.Service.CoBA.BPI.Entity entity)
        {
            // The flag is set before the menu opens, so the LauncherMenu focus event that follows
            // does not also send ShowMenuByArrow.
            menuRequested = true;
            return fullView.RequestMenu(NewPageModel.GetInstance().GetTile(entity));
        }

        private void MoveModeUpdated(MoveMode moveMode)
        {
            FSLogger.DebugC($"{FSLogger.GetEnumName(moveMode)}");
            // Move sets MovingState and tells the view. Cancel and Finish clear it, reset the
            // focus direction to UP and tell the view. Other values are ignored.
            switch (moveMode)
            {
                case MoveMode.Move:
                    CurrentState.MovingState = true;
                    fullView.OnMoveModeChanged(true);
                    break;

                case MoveMode.Cancel:
                case MoveMode.Finish:
                    CurrentState.CurrentFocusDirection = FocusMoveDirection.UP;
                    CurrentState.MovingState = false;
                    fullView.OnMoveModeChanged(false);
                    break;

                default:
                    return;
            }
        }

        public void HandlePartialKey(string entryPoint)
        {
            // Forwards the entry point to FullView unchanged.
            fullView.HandlePartialKey(entryPoint);
        }

        /// <summary>
        /// NUIApp calls this between the apps' resume and Show: the preloading that Hide started
        /// stops before the view shows again.
        /// </summary>
        public void OnMidResume()
        {
            RequestPreloading(false);
        }

        /// <summary>
        /// NUIApp tells when a pause is awaited (vconf wait_pause) and when it has come; UI
        /// updates wait in between.
        /// </summary>
        public void WaitPause(bool wait)
        {
            if (wait)
            {
                DisableUiUpdate();
            }
            else
            {
                EnableUiUpdate();
            }
        }

        /// <summary>
        /// Returns true for every handled event, except that the key event case returns
        /// OnKeyEvent's result. Unknown events return false. Any false result is logged as a
        /// failure.
        /// </summary>
        public bool OnViewEvent(ViewEvent e, ViewEventArgs args)
        {
            FSLogger.InfoC($"event={FSLogger.GetEnumName(e)}");
            bool ret = true;
            switch (e)
            {
            case ViewEvent.Show:
                fullView.OnShow(true);
                break;

            case ViewEvent.Hide:
                // When shown, Hide runs the full hide, which already requests preloading. When
                // hidden, only FullView.OnHide runs. Preloading is requested again in both cases.
                if (CurrentState.Shown)
                {
                    Hide();
                }
                else
                {
                    fullView.OnHide();
                }
                RequestPreloading(true);
                break;

            // 072's pages ask for the side bar's tile (MOVE_TO_TILE, its args may be null) and, once a page is loaded, for the page (CHANGE_VIEW);
            // its side bar asks for itself (FOCUS_SIDEBAR, whose arg is a bool, no tile).
            case ViewEvent.MOVE_TO_TILE:
            case ViewEvent.FOCUS_SIDEBAR:
            case ViewEvent.FocusToSideBar:
                // All three events are stored as FocusToSideBar, so a replay runs this same case
                // with the original args.
                if (GUIDef.DUMMY_FOCUS)
                {
                    initFocusViewEvent = ViewEvent.FocusToSideBar;
                    initFocusViewEventArgs = args;
                }
                else
                {
                    // param1 becomes the tile id only if it is a string, and param2 defaults to
                    // true. Example: MOVE_TO_TILE with null args calls SetFocusToSideBar(null,
                    // true).
                    fullView.SetFocusToSideBar(args?.param1 as string, (bool)(args?.param2 ?? true));
                }
                break;

            case ViewEvent.CHANGE_VIEW:
            case ViewEvent.FocusToPage:
                //do not start page focus by bpiEventHandler
                if (GUIDef.DUMMY_FOCUS)
                {
                    initFocusViewEvent = ViewEvent.FocusToPage;
                    initFocusViewEventArgs = args;
                }
                else
                {
                    // param1 is the default-focus flag (false when null) and param2 the tile id; a
                    // blank id makes the third argument true. Example: args (null, "x") gives
                    // SetFocusToPage(false, "x", false).
                    fullView.SetFocusToPage((bool?)args.param1 ?? false, (string)args.param2, string.IsNullOrWhiteSpace((string)args.param2));
                }
                break;

            // 140's launcher row pushes its menu's focus (RequestPushFocus, a MenuState) and pops it (RequestPopFocus), its
            // system list as SPECIAL_FOCUSED_MENU_START_REQUEST / SPECIAL_FOCUSED_MENU_END_REQUEST.
            case ViewEvent.RequestPopFocus:
            case ViewEvent.SPECIAL_FOCUSED_MENU_END_REQUEST:
            case ViewEvent.PopFocus:
                PopFocus();
                break;

            // 140's rows and page tell their focus state as FocusChanged / SideToContent (its older rows: FocusGained).
            case ViewEvent.FocusChanged:
            case ViewEvent.SideToContent:
            case ViewEvent.RequestPushFocus:
            case ViewEvent.SPECIAL_FOCUSED_MENU_START_REQUEST:
            case ViewEvent.FocusGained:
                // A launcher menu state sends ShowMenuByArrow only when RequestMenu did not open
                // it; any of these events then transitions to param1, which must be a FocusState.
                if (args.param1 is MenuState ms && ms.Type == FocusType.LauncherMenu)
                {
                    //cancel dim and move popup
                    if (!menuRequested)
                    {
                        GUIDef.SendBpiEvent(BPIEvent.ShowMenuByArrow);
                    }
                    menuRequested = false;
                }
                DoFocusTransition((FocusState)args.param1);
                break;

            case ViewEvent.UpdateMoveMode:
                MoveModeUpdated((MoveMode)args.param1);
                break;

            case ViewEvent.ShowLoading:
                CurrentState.ShowLoading = true;
                // Stopping before Start restarts the countdown, so a newer loading request gets
                // its full timeout.
                LoadingTimer.Stop();
                Tile tile = (Tile)(args.param1);
                fullView.ShowOnSelectLoading(tile);
                // param2 is a timeout in seconds and must be a boxed int. Example: 10 becomes an
                // interval of 10000 ms, and null or any value of 0 or less falls back to 10000.
                if (args.param2 != null && (int)args.param2 > 0)
                {
                    LoadingTimer.Interval = (uint)((int)args.param2 * 1000);
                }
                else
                {
                    LoadingTimer.Interval = 10000;
                }
                LoadingTimer.Start();
                break;

            case ViewEvent.HideLoading:
                CurrentState.ShowLoading = false;
                LoadingTimer.Stop();
                fullView.HideOnSelectLoading();
                break;

            case ViewEvent.PageChanged:
                fullView.PageChanged((JObject)args.param1);
                break;

            // 072's side bar opens its menu tile's system page (SHOW_SIDEBAR, args null) once the tile is selected.
            case ViewEvent.SHOW_SIDEBAR:
            case ViewEvent.FocusToSystem:
                if (GUIDef.DUMMY_FOCUS)
                {
                    initFocusViewEvent = ViewEvent.FocusToSystem;
                    initFocusViewEventArgs = args;
                }
                else
                {
                    // The system view model is synced before the system page is focused. With null
                    // args (SHOW_SIDEBAR), the call becomes SetFocusToSystem(false, null, true).
                    Singleton<PresentationData>.GetInstance().SyncSystemViewModel();
                    fullView.SetFocusToSystem((bool?)args?.param1 ?? false, (Tile)args?.param2 ?? null, args?.param2 == null);
                }
                break;

            /// show 3-section UI
            case ViewEvent.FocusToPartialUI:
                if (GUIDef.DUMMY_FOCUS)
                {
                    initFocusViewEvent = ViewEvent.FocusToPartialUI;
                    initFocusViewEventArgs = args;
                }
                else
                {
                    Singleton<PresentationData>.GetInstance().SyncSystemViewModel();
                    // The FullView built (072's) has no partial UI layer: its system page stands for it.
                    fullView.SetFocusToSystem((bool?)args.param1 ?? false, (Tile)args.param2 ?? null, args.param2 == null);
                }
                break;

            // The WidgetManager tells its popups' visibility (visible, dim type) as WidgetView.
            case ViewEvent.WidgetView:
            case ViewEvent.PopupVisibleChange:
                FSLogger.ErrorC($"visible = {((bool)args.param1 ? "T" : "F")} {(GUIDef.DUMMY_FOCUS ? "T" : "F")}");

                // param1 is the popup's visibility and param2 its DimType. Showing a popup pushes
                // a PopupState, and hiding one pops focus.
                if ((bool)args.param1)
                {
                    // During boot with a deferred page focus, the popup returns to RowFocused with
                    // the deferred default-focus flag. The deferred event itself is kept here and
                    // is not replayed or cleared.
                    if (GUIDef.DUMMY_FOCUS && this.initFocusViewEvent == ViewEvent.FocusToPage)
                    {
                        bool defaultFocus = (bool)(initFocusViewEventArgs.param1 ?? false);
                        FSLogger.DebugC($"boot popup case default:{(defaultFocus ? "T" : "F")}");
                        // must create popupstate include default focus item
                        DoFocusTransition(new PopupState(FocusType.RowFocused, (DimType)args.param2, defaultFocus));
                    }
                    else
                    {
                        // In other cases the popup returns to the type
                        // CurrentState.ReturnFocusType() gives, with its default return behaviour.
                        DoFocusTransition(new PopupState(CurrentState.ReturnFocusType(), (DimType)args.param2));
                    }
                }
                else
                {
                    PopFocus();
                }
                break;

            // The database half (PresentationData) and the presentation (ImplNUI.RequestLoadPage) ask for a page as
            // LAUNCH_TILE / REQUEST_LOADPAGE, with the same args (page id, request the page).
            case ViewEvent.LAUNCH_TILE:
            case ViewEvent.REQUEST_LOADPAGE:
            case ViewEvent.SwitchPage:
                string target = (string)args.param1;
                // param1 is the page id and param2 whether to request the page, false when null.
                bool doRequestPage = (bool?)args.param2 ?? false;

                fullView.SwitchPage(target, doRequestPage, this.callByResume);
                // When a page is requested, a 10-second loading indicator with no tile and a side
                // bar hide are sent. When delivered to this listener they reach the ShowLoading
                // case and the HideSideBar branch below.
                if (doRequestPage)
                {
                    ViewEventHandler.GetInstance().SendViewEvent(ViewEvent.ShowLoading, new ViewEventArgs(null, 10));

                    ViewEventHandler.GetInstance().SendViewEvent(ViewEvent.OnStateChanged, new ViewEventArgs("HideSideBar", null));
                }
                break;

            case ViewEvent.OnKeyEvent:
                // The system view model is synced before any key is mapped to a focus target, and
                // the key handler's result becomes this event's result.
                Singleton<PresentationData>.GetInstance().SyncSystemViewModel();
                ret = OnKeyEvent((string)args.param1, (string)args.param2);
                break;

            /// Block UI
            case ViewEvent.OnStateChanged:
                switch ((string)args.param1)
                {
                // Dim is turned on only when param2 is exactly "On"; any other value turns it off.
                // Unknown state names are ignored but still count as handled.
                case "Dim":
                    fullView.OnDimStateChanged((string)args.param2 == "On");
                        break;

                case "HideSideBar":
                    fullView.HideSideBar(true);
                    break;

                default:
                    break;
                }
                break;

            case ViewEvent.Preloading:
                // Both args must be boxed bools: start, then forced.
                RequestPreloading((bool)args.param1, (bool)args.param2);
                break;

            default:
                ret = false;
                break;
            }

            if (!ret)
            {
                FSLogger.ErrorC($"event={FSLogger.GetEnumName(e)} is failed.");
            }
            else
            {
                FSLogger.DebugC($"ret={(ret ? "TRUE" : "FALSE")}");
            }

            return ret;
        }

    }
}
