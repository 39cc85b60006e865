/*
 * Runs a full-screen TV home page made of four root layouts on the window's default layer:
 * sidebar, category, system and partial UI. Each root holds a page layout that is handed to a
 * controller: HomeController gets the category and sidebar layouts, SystemController gets the
 * system layout and PartialUIController gets the partial UI layout. ChangeMode moves
 * CurrentState.CurrentMode between home, system, partial UI and partial UI with home, and
 * ShowModeStateChange adjusts AV session, exit key and auto-hide when the mode enters or leaves
 * the home state. Two one-shot timers defer work: one delays hiding when the view leaves home, and
 * one delays entering the partial-menu state. CreateViews must run before the other methods,
 * because nearly all of them dereference the layouts and controllers it builds.
 */
using System;
using System.Collections.Generic;
using System.Runtime;

using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.NUI.Components;
using Tizen.NUI.Binding;

using Newtonsoft.Json.Linq;

using Tizen.TV.Service.ViewPlugin.Page;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core.Storage;
using Tizen.TV.FLUX;
using FLUX = Tizen.TV.FLUX;
using FLUXComponent = Tizen.TV.FLUX.Component;
using Tizen.Applications.CoreBackendManager.NetworkDetector;
using Tizen.TV.Service.ViewPlugin.Common;
using Tizen.TV.Service.CoBA.Core.Util;
using Tizen.Applications;
using Tizen.TV.Service.CoBA.Edenview.NUI.View.Layout;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.ViewPlugin;

namespace Tizen.Tv.App.CoBA.Edenview.NUI
{
    /// <summary>
    /// Receives resolution-change notifications through IConfigStrListener.OnChange, but only while
    /// SetPartialMenuState has registered it.
    /// </summary>
    class FullView : Tizen.TV.Service.ViewPlugin.Page.PageViewBase, IConfigStrListener
    {
        /// <summary>
        /// View model that supplies tiles, pages and focus. CreateViews passes it to all three
        /// controllers, and several methods here query it directly.
        /// </summary>
        private FullViewModel vm = null;

        /// <summary>
        /// Root for the category pages. CreateViews raises it first, so the system and partial UI
        /// roots, raised after it, are stacked above it.
        /// </summary>
        private FSRootLayout categoryRootLayout = null;
        /// <summary>
        /// Category page layout drawn by the home controller. ShowSideBar and HideSideBar slide it
        /// horizontally through UnitPositionX.
        /// </summary>
        private FLUXComponent.Layout categoryPageLayout = null;


        /// <summary>
        /// Root for the system page. Its layout events route to SystemController through
        /// UpdateRootLayout.
        /// </summary>
        private FSRootLayout systemRootLayout = null;
        /// <summary>
        /// Slides in step with the category layout, but by the extended sidebar width instead of
        /// the spread width.
        /// </summary>
        private FLUXComponent.Layout systemPageLayout = null;

        /// <summary>
        /// Sidebar root. It is the only root wired to the portrait and landscape handlers, so
        /// orientation changes reach OnAngleChanged through it alone.
        /// </summary>
        private FSRootLayout sidebarRootLayout = null;
        private FLUXComponent.Layout sidebarPageLayout = null;

        /// <summary>
        /// Root for the partial UI. It is raised last in CreateViews, which puts it on top of the
        /// system and category roots.
        /// </summary>
        private FSRootLayout partialUIRootLayout = null;
        private FLUXComponent.Layout partialUILayout = null;

        /// <summary>
        /// All three controllers are created in CreateViews and set to null in OnDestroy, so any
        /// call after OnDestroy fails on them.
        /// </summary>
        private HomeController homeController = null;
        private SystemController systemController = null;
        private PartialUIController partialUIController = null;

        /// <summary>
        /// Loading overlay shown for a selected tile. It is driven only by ShowOnSelectLoading and
        /// HideOnSelectLoading.
        /// </summary>
        private OnSelectLoadingView onSelectLoadingView = null;

        /// <summary>
        /// Single animation shared by ShowSideBar and HideSideBar. Each stops and clears it before
        /// adding targets, so a fold started mid-spread replaces the spread instead of stacking on
        /// it.
        /// </summary>
        private FluxAnimation spreadAnimation = null;

        /// <summary>
        /// Started, or restarted, when the mode leaves the home state. When it fires,
        /// SetPartialMenuState runs unless OnShow, ChangeMode to home or a panel mute event gets
        /// there first.
        /// </summary>
        private Tizen.NUI.Timer partialMenuStateTimer = null;

        /// <summary>
        /// Delays HideRootLayout by 100 ms after OnHide in home, so a show or focus request
        /// arriving in that window can cancel the hide.
        /// </summary>
        private Tizen.NUI.Timer hideTimer = null;

        /// <summary>
        /// True while the view is hidden. HandlePartialKey launches the helper app only while this
        /// is set and then clears it, so at most one launch happens per hidden period; OnHide sets
        /// it again.
        /// </summary>
        private bool appControlBySystemKey = true;

        /// <summary>
        /// Sidebar background chip saved before a new chip is applied, so a later null chip from
        /// PageChanged can restore it.
        /// </summary>
        private string backupBGColor = null;

        //Contructor
        public FullView(FullViewModel vm)
        {
            // The timer handlers below use controllers and layouts that CreateViews builds, so
            // these timers must not run before CreateViews.
            this.vm = vm;

            // Interval is 700 ms on low- or mid-performance models and 600 ms otherwise.
            partialMenuStateTimer = new Tizen.NUI.Timer(GUIDef.LOW_PERF_MODEL || GUIDef.MID_PERF_MODEL ? 700u : 600u);
            // Returning false from a Tick handler stops the timer after one tick, so both timers
            // act as one-shot delays.
            partialMenuStateTimer.Tick += delegate
            {
                SetPartialMenuState();
                return false;
            };
            hideTimer = new Tizen.NUI.Timer(100);
            hideTimer.Tick += delegate
            {
                HideRootLayout();
                return false;
            };

            // Lets a panel mute finish a pending partial-menu transition early. OnDestroy removes
            // this subscription.
            Singleton<FSAVMuteControl>.GetInstance().PanelMute += PanelMuteInvoked;
        }

        /// <summary>
        /// Moves the device into the partial-menu state: it disconnects video, releases the
        /// exclusive AV session, reapplies the resolution and puts the system page into partial
        /// mode. It runs from partialMenuStateTimer or early from PanelMuteInvoked.
        /// </summary>
        private void SetPartialMenuState()
        {
            CurrentState.CurrentShowState = "partial_menu";
            Singleton<TVServiceController>.GetInstance().ConnectToVideo(false);
            Singleton<TVServiceController>.GetInstance().TvsExclusiveAVSession(false);
            Singleton<FSAVMuteControl>.GetInstance().ReapplyResolution();

            //To consider resolution change event during PM state.
            FSConfigAdapter.GetInstance().RegisterConfigStrChanged(FSConfigAdapter.StrKey.ResolutionChange, this);

            // Relies on systemController, which is created in CreateViews.
            systemController.SetPartialMode();
            
            // The TVS window hint is reset to "0" unless the previous full-screen app is the one
            // id compared here, in which case the hint is left as it is.
            if (Singleton<TVServiceController>.GetInstance().PreviousFullScreenApp != "org.tizen.tv-viewer")
            {
                CurrentState.WindowHintTvsState = "0";
            }
        }

        /// <summary>
        /// Acts only while the partial-menu delay is pending. It then cancels the delay, snaps any
        /// sidebar animation to its end values and applies the partial-menu state at once. If the
        /// timer is idle it does nothing.
        /// </summary>
        private void PanelMuteInvoked()
        {
            if (partialMenuStateTimer.IsRunning())
            {
                partialMenuStateTimer.Stop();
                // StopFinal jumps the animated UnitPositionX values to their targets, so the
                // layouts do not freeze between the spread and folded positions.
                spreadAnimation.Stop(Animation.EndActions.StopFinal);
                spreadAnimation.Clear();
                SetPartialMenuState();
            }
        }

        /// <summary>
        /// Hides all four roots, tells each controller, then folds the sidebar without animation,
        /// so the next show starts folded. OnHide calls it directly or through hideTimer.
        /// </summary>
        private void HideRootLayout()
        {
            sidebarRootLayout.Hide();
            categoryRootLayout.Hide();
            systemRootLayout.Hide();
            partialUIRootLayout.Hide();

            systemController.OnHide();
            homeController.OnHide();
            partialUIController.OnHide();
            HideSideBar(false);
        }

        // handle partial key : Partial menu or toast
        public void HandlePartialKey(string entryPoint, ShowMode mode)
        {
            // Logged at error level so the event shows up in filtered logs.
            FSLogger.ErrorC("handle partial key");
            // Stops a pending delayed hide, which would otherwise hide the layouts right after
            // this partial request is handled.
            hideTimer.Stop();

            // When the previous mode is in the recent-apps state, the category and sidebar layouts
            // are left untouched; in any other state they are hidden and the sidebar is folded.
            if (CurrentState.GetShowModeState(CurrentState.CurrentMode) != ShowModeState.RECENT_APPS)
            {
                categoryRootLayout.Hide();
                sidebarRootLayout.Hide();
                HideSideBar(false);
            }
            CurrentState.CurrentMode = mode;
            CurrentState.CurrentShowState = "partial_menu";

            // To manipulate regardless of the current focus statue
            Window.Instance.SetAcceptFocus(true);

            //To avoid disappearing at front visibility after launching
            Window.Instance.Raise();
            // Activate and ReceiveKeyEvent follow Raise, so the raised window also takes input.
            Window.Instance.Activate();
            TVWindow.ReceiveKeyEvent(Window.Instance);

            // Launch happens once per hidden period (see appControlBySystemKey). Later partial
            // keys only update the mode and the window.
            if (appControlBySystemKey == true)
            {
                appControlBySystemKey = false;

                // CheckTime wraps the launch so its duration is measured under the given label
                // when the using block ends.
                using (new CheckTime("Launch for Exit BG State"))
                {
                    // entryPoint is forwarded to the launched app as the "entry_point" bundle
                    // value.
                    var bundle = new Dictionary<string, string>
                    {
                        {"entry_point", entryPoint }
                    };
                    AppLauncher.LaunchApp("com.quavilor.tv.csfs", bundle);
                }
            }
        }

        /// <summary>
        /// Forwards tile changes from the view model to the home controller by group and item
        /// index. Event types not listed here are ignored.
        /// </summary>
        public override void OnNotify(PageViewModelEventArgs args)
        {
            FSLogger.DebugC("OnNotify %s1", args.ToString());
            switch (args.Type)
            {
                case PageEventArgs.PageEventType.UPDATE_TILE:
                    homeController.OnUpdateItem(args.GroupIndex, args.ItemIndex, args.Tile);
                    break;
                case PageEventArgs.PageEventType.REMOVE_TILE:
                    homeController.OnRemoveItem(args.GroupIndex, args.ItemIndex);
                    break;
                case PageEventArgs.PageEventType.INSERT_TILE:
                    homeController.OnInsertTile(args.GroupIndex, args.ItemIndex, args.Tile);
                    break;
                case PageEventArgs.PageEventType.RESET:
                    homeController.ResetViews();
                    break;
            }
        }

        /// <summary>
        /// A null extension changes nothing. Otherwise the color tables are registered first,
        /// because the chips applied next are looked up in them.
        /// </summary>
        internal void PageChanged(JObject uiExtension)
        {
            if (uiExtension != null)
            {
                SideBarUtil.SideBarExtension extension = uiExtension.ToObject<SideBarUtil.SideBarExtension>();
                PresetController.RegisterColorChipTable(extension.color_table);
                PresetController.RegisterSystemIconColorPreSet(extension.sidebar_system_colorpreset, extension.sidebar_system_color_normal,
                                                               extension.sidebar_system_color_selected, extension.sidebar_system_color_disabled);
                // The spread chip becomes the sidebar background; a null chip restores the
                // backed-up color (see SetBGColor).
                SetBGColor(extension.sidebar_spread_colorchip);
                homeController.PageChanged(extension.sidebar_fold_colorchip, extension.selected_icon, extension.sidebar_system_colorpreset);
            }
        }

        public void ChangeMode(Type type, bool withAni = true, bool force = false)
        {
            // The previous mode is captured first, because the state checks below and
            // ShowModeStateChange compare against it after CurrentMode has been overwritten.
            ShowMode preMode = CurrentState.CurrentMode;
            FSLogger.DebugC("ChangeMode = %s1 -> %s2", FSLogger.GetEnumName(preMode), FSLogger.GetEnumName(type));
            switch (type)
            {
                case Type.Home:
                    // Returning to home cancels a pending partial-menu transition.
                    partialMenuStateTimer.Stop();
                    // Must run before CurrentMode changes, because HidePartialUI only notifies the
                    // controller while the mode is still a partial UI mode.
                    HidePartialUI();
                    ShowModeStateChange(ShowMode.HOME, preMode);
                    CurrentState.CurrentMode = ShowMode.HOME;

                    // Home has no exit key; ShowModeStateChange registers it again when the mode
                    // leaves the home state.
                    KeyRegistrant.GetInstance().UnregisterExitKey();

                    sidebarRootLayout.Show();
                    categoryRootLayout.Show();
                    systemRootLayout.Show();
                    homeController.OnShow(withAni);
                    break;
                case Type.System:
                    // The system and partial UI branches re-enable automatic video geometry
                    // updates that other code may have disabled.
                    CurrentState.DisableAutoUpdateVideoGeometry = false;

                    // The sidebar is folded only when leaving a home-state mode, or when force is
                    // set as OnShow does. HideSideBar animates only if the view is already shown.
                    if (force || CurrentState.GetShowModeState(preMode) == ShowModeState.HOME)
                    {
                        categoryRootLayout.Hide();
                        sidebarRootLayout.Hide();
                        HideSideBar(withAni && CurrentState.Shown);
                    }
                    HidePartialUI();
                    systemRootLayout.Show();
                    ShowModeStateChange(ShowMode.SYSTEM, preMode);
                    CurrentState.CurrentMode = ShowMode.SYSTEM;

                    // Set Focus to default focus in system page
                    if (CurrentState.GetShowModeState(preMode) == ShowModeState.HOME)
                    {
                        systemController.InitState();
                    }

                    //In Full > TP mode
                    if (CurrentState.GetShowModeState(preMode) == ShowModeState.RECENT_APPS) systemController.SetPartialMode();

                    break;
                // Clears the system page and shows partial UI alone. The home layouts are hidden
                // under the same condition as in the System case.
                case Type.PartialUI:
                    CurrentState.DisableAutoUpdateVideoGeometry = false;
                    CurrentState.FirstFocus = true;

                    if (force || CurrentState.GetShowModeState(preMode) == ShowModeState.HOME)
                    {
                        categoryRootLayout.Hide();
                        sidebarRootLayout.Hide();
                        HideSideBar(withAni && CurrentState.Shown);
                    }
                    ShowModeStateChange(ShowMode.PARTIALUI, preMode);

                    Singleton.Resolve<WidgetManager>().HideImageToastPopup();
                    CurrentState.CurrentMode = ShowMode.PARTIALUI;
                    systemRootLayout.Hide();
                    partialUIRootLayout.Show();
                    partialUIController.OnShow(true);
                    break;
                // Shows partial UI over home without calling ShowModeStateChange, so the home
                // layouts and the AV state set for home stay as they are. The exit key is
                // registered so it can close the partial UI.
                case Type.PartialUIWithHome:
                    CurrentState.DisableAutoUpdateVideoGeometry = false;
                    CurrentState.FirstFocus = true;
                    KeyRegistrant.GetInstance().RegisterExitKey();
                    CurrentState.CurrentMode = ShowMode.PARTIAL_UI_WITH_HOME;
                    partialUIRootLayout.Show();
                    partialUIController.OnShow(true);
                    break;
            }
        }

        /// <summary>
        /// The root is hidden unconditionally, but the controller gets OnHide only while
        /// CurrentMode is still a partial UI mode, so callers must run this before changing the
        /// mode.
        /// </summary>
        private void HidePartialUI()
        {
            partialUIRootLayout.Hide();
            if (CurrentState.CurrentMode == ShowMode.PARTIALUI || CurrentState.CurrentMode == ShowMode.PARTIAL_UI_WITH_HOME)
            {
                partialUIController.OnHide();
            }
        }
        /// <summary>
        /// Handles two transitions only. Entering a home-state mode from a recent-apps-state mode
        /// restores full-home AV and settings. Leaving a home-state mode for any other state starts
        /// the delayed partial-menu transition. Home to home, and moves between non-home states,
        /// change nothing here.
        /// </summary>
        private void ShowModeStateChange(ShowMode postMode, ShowMode currentMode) {
            if (CurrentState.GetShowModeState(postMode) == ShowModeState.HOME) {
                if (CurrentState.GetShowModeState(currentMode) == ShowModeState.RECENT_APPS) {
                    // The window hint becomes "1" only when home was launched together with recent
                    // apps.
                    if (CurrentState.WindowHintTvsState != "1" && CurrentState.ShownWithRecentApp == RecentAppSupportType.LAUNCHING)
                    {
                        CurrentState.WindowHintTvsState = "1";
                    }

                    Singleton<TVServiceController>.GetInstance().TvsExclusiveAVSession(true); // 15.4.10: This should be recovered before app state changed
                    // Settings items disabled here are enabled again by OnChange after a
                    // resolution change outside full state.
                    ManageSettings.DisableItems();

                    if (CurrentState.WindowFocused) {
                        Singleton<TVServiceController>.GetInstance().TrySetPanelMuteOnResume();
                    }

                    // Example: ShownWithRecentApp SUPPORTING gives show state "partial"; LAUNCHING
                    // or any other value gives "full".
                    CurrentState.CurrentShowState = CurrentState.ShownWithRecentApp == RecentAppSupportType.SUPPORTING ? "partial" : "full";

                    // The mode is set here already, before the AV calls below; callers then set it
                    // again, which is harmless.
                    CurrentState.CurrentMode = postMode;
                    //If we have filed for video playback resumption request while in RA
                    // This case should be left as it is because focus event does not occu r when in MM tile and finished launching full-home.
                    if (CurrentState.WindowFocused) {
                        Singleton<FSAVMuteControl>.GetInstance().ResigterEventForAvoc(false);
                    }

                    // Mutes AV, turns off auto-hide and turns off PIP for full-home display.
                    Singleton<TVServiceController>.GetInstance().MuteAV(1);
                    GUIDef.SetAutoHide(false);
                    FSVconfSetting.TurnOffPIP();
                }
            } else {
                if (CurrentState.GetShowModeState(currentMode) == ShowModeState.HOME) {
                    //To process to rember current sourceid and resolution when the new home opens.
                    Singleton<FSAVMuteControl>.GetInstance().ExitFullHome();
                    // Stop then Start restarts the full interval. Example: HOME to SYSTEM starts a
                    // 600 ms wait (700 ms on low or mid models), after which SetPartialMenuState
                    // runs unless OnShow or ChangeMode to home stops the timer first.
                    partialMenuStateTimer.Stop();
                    partialMenuStateTimer.Start();
                    CurrentState.CurrentMode = postMode;
                    KeyRegistrant.GetInstance().RegisterExitKey();
                    GUIDef.SetAutoHide(true);
                }
            }
        }

        public void LowMemory(bool lowMemory)
        {            
            homeController.LowMemory(lowMemory);
        }

        /// <summary>
        /// Handler for the home controller's ListFocusChanged event. The system page is shown with
        /// the view model's focused tile when focus is on a system tile, and hidden otherwise. The
        /// indices are not used.
        /// </summary>
        private void ListFocusChanged(int groupindex, int itemIndex)
        {
            if (vm.FocusOnSystemTile())
            {
                FSLogger.DebugC("FocusOnSystemTile");
                systemController.FocusedTile = vm.GetFocusedTile();
                systemController.OnShow(true);
            }
            else
            {
                systemController.OnHide();
            }
        }

        /// <summary>
        /// Three cases. A null chip with a saved backup restores the backup. A non-empty chip that
        /// differs from the current one saves the current chip as the backup, then applies the new
        /// one. Anything else (same chip, empty string, or null with no backup) leaves the color
        /// alone. Unknown chips fall back to a fixed chip.
        /// </summary>
        private void SetBGColor(string colorChip)
        {
            FSLogger.InfoC("bgColor = %s1", colorChip);

            if (colorChip == null && !string.IsNullOrEmpty(backupBGColor))
            {
                sidebarRootLayout.ThemeBackgroundColorChip = Tizen.TV.UIFW.UIConfig.ColorChipTable.Instance.ExistColorChip(backupBGColor) ? backupBGColor : "CC_BG1298";
            }
            else if (!string.IsNullOrEmpty(colorChip) && sidebarRootLayout.ThemeBackgroundColorChip != colorChip)
            {
                // Example: background "A", then chip "B" gives backup "A" and background "B"; a
                // later null chip gives background "A" again. The backup itself is not cleared.
                backupBGColor = sidebarRootLayout.ThemeBackgroundColorChip;
                sidebarRootLayout.ThemeBackgroundColorChip = Tizen.TV.UIFW.UIConfig.ColorChipTable.Instance.ExistColorChip(colorChip) ? colorChip : "CC_BG1298";
            }
        }

        public override void CreateViews(object parent)
        {
            // The sidebar root fills the window unit size and clips to its bounds, so the spread
            // sidebar does not draw outside it.
            sidebarRootLayout = new FSRootLayout(Tizen.NUI.Window.Instance.GetDefaultLayer(), FLUXComponent.LayoutTypes.LinearLayoutVertical)
            {
                Name = "sidebarRootLayout",
                UnitSize = new UnitSize(GUIDef.WINDOW_UNIT_WIDTH, GUIDef.WINDOW_UNIT_HEIGHT),
                ClippingMode = ClippingModeType.ClipToBoundingBox,
            };
            sidebarRootLayout.LayoutParam.Margin.LeftMargin = 0;
            sidebarRootLayout.LayoutParam.Margin.RightMargin = 0;
            sidebarRootLayout.LayoutParam.ItemGap = 0;

            // Horizontal page layout with reversed arrangement that stretches to the UI area.
            sidebarPageLayout = new FLUXComponent.Layout(FLUXComponent.LayoutTypes.LinearLayoutHorizon)
            {
                Name = "sidebarPageLayout",
            };
            sidebarPageLayout.LayoutParam.Rearrange = FLUXComponent.RearrangeRules.Reverse;
            sidebarPageLayout.LayoutParam.WidthResizePolicy = FLUXComponent.ResizePolicyTypes.UnitPercentage;
            sidebarPageLayout.LayoutParam.HeightResizePolicy = FLUXComponent.ResizePolicyTypes.UnitPercentage;
            sidebarPageLayout.LayoutParam.ExpandWidthToUIArea = true;
            sidebarRootLayout.Add(sidebarPageLayout);

            // Has no UnitSize of its own, unlike the other three roots.
            categoryRootLayout = new FSRootLayout(Tizen.NUI.Window.Instance.GetDefaultLayer(), FLUXComponent.LayoutTypes.LinearLayoutVertical)
            {
                Name = "categoryRootLayout",
            };
            // below lower indication message.
            categoryRootLayout.RaiseToTop();

            // Stack layout, so category pages overlap in one area instead of being laid out side
            // by side.
            categoryPageLayout = new FLUXComponent.Layout(FLUXComponent.LayoutTypes.LinearLayoutStack)
            {
                Name = "categoryPageLayout",
            };
            categoryPageLayout.LayoutParam.Rearrange = FLUXComponent.RearrangeRules.Reverse;
            categoryPageLayout.LayoutParam.WidthResizePolicy = FLUXComponent.ResizePolicyTypes.UnitPercentage;
            categoryPageLayout.LayoutParam.HeightResizePolicy = FLUXComponent.ResizePolicyTypes.UnitPercentage;
            categoryPageLayout.LayoutParam.ExpandWidthToUIArea = true;
            categoryPageLayout.LayoutParam.ItemGap = 0;
            categoryRootLayout.Add(categoryPageLayout);


            systemRootLayout = new FSRootLayout(Tizen.NUI.Window.Instance.GetDefaultLayer(), FLUXComponent.LayoutTypes.LinearLayoutVertical)
            {
                Name = "systemRootLayout",
                UnitSize = new UnitSize(GUIDef.WINDOW_UNIT_WIDTH, GUIDef.WINDOW_UNIT_HEIGHT),
            };
            systemRootLayout.LayoutParam.Margin.LeftMargin = 0;
            systemRootLayout.LayoutParam.Margin.RightMargin = 0;
            systemRootLayout.LayoutParam.ItemGap = 0;
            // UpdateLayout is called on this root both before and after its page layout is added,
            // so its final layout includes the child.
            systemRootLayout.UpdateLayout();

            // below lower indication message.
            systemRootLayout.RaiseToTop();
            systemPageLayout = new FLUXComponent.Layout(FLUXComponent.LayoutTypes.LinearLayoutHorizon)
            {
                Name = "systemPageLayout",
                ClippingMode = ClippingModeType.ClipToBoundingBox,
            };

            systemPageLayout.LayoutParam.Rearrange = FLUXComponent.RearrangeRules.Reverse;
            systemPageLayout.LayoutParam.WidthResizePolicy = FLUXComponent.ResizePolicyTypes.UnitPercentage;
            systemPageLayout.LayoutParam.HeightResizePolicy = FLUXComponent.ResizePolicyTypes.UnitPercentage;
            systemPageLayout.LayoutParam.ExpandWidthToUIArea = true;
            // RTL mirroring is turned off for this layout, so the system page keeps one order in
            // either UI direction. Horizontal offsets for RTL come from UpdateLayoutPosition
            // instead.
            systemPageLayout.LayoutParam.Align = FLUXComponent.Aligns.CenterVertical;
            systemPageLayout.LayoutParam.EnableRTL = false;
            systemPageLayout.LayoutParam.ItemGap = 0;
            systemRootLayout.Add(systemPageLayout);
            systemRootLayout.UpdateLayout();


            // The home controller draws into both the category and sidebar layouts and reports
            // background chip and focus changes back through the two events.
            homeController = new HomeController();
            homeController.CreateController(vm, categoryPageLayout, sidebarPageLayout);
            homeController.SetBGColorChip += SetBGColor;
            homeController.ListFocusChanged += ListFocusChanged;

            systemController = new SystemController();
            systemController.CreateController(vm, systemPageLayout);

            // 500 ms animation used for both spreading and folding the sidebar.
            // OnSpreadAniFinished relayouts the category page when it finishes.
            spreadAnimation = new FluxAnimation(500);
            spreadAnimation.DefaultAlphaFunction = GUIDef.ALPHAFUNCTION_FLUX_BASIC;
            spreadAnimation.Finished += OnSpreadAniFinished;

            // Folds the sidebar without animation if the home controller starts with titles shown;
            // otherwise this returns at once.
            HideSideBar(false);

            // Both the sidebar and system roots report UI direction changes. Only the sidebar
            // reports portrait and landscape, so OnAngleChanged runs once per rotation.
            sidebarRootLayout.UIDirectionChangedEvent += UIDirectionChangedEvent;

            sidebarRootLayout.PortraitHandler += OnAngleChanged;
            sidebarRootLayout.LandscapeHandler += OnAngleChanged;
            sidebarRootLayout.UpdateLayoutEventHandler += UpdateRootLayout;

            systemRootLayout.UIDirectionChangedEvent += UIDirectionChangedEvent;

            systemRootLayout.UpdateLayoutEventHandler += UpdateRootLayout;

            // Built after the controllers above, so its layout event can reach partialUIController
            // once that controller is created below.
            partialUIRootLayout = new FSRootLayout(Tizen.NUI.Window.Instance.GetDefaultLayer(), FLUXComponent.LayoutTypes.LinearLayoutVertical)
            {
                Name = "partialUIRootLayout",
                UnitSize = new UnitSize(GUIDef.WINDOW_UNIT_WIDTH, GUIDef.WINDOW_UNIT_HEIGHT),
            };
            partialUIRootLayout.LayoutParam.Margin.LeftMargin = 0;
            partialUIRootLayout.LayoutParam.Margin.RightMargin = 0;
            partialUIRootLayout.LayoutParam.ItemGap = 0;
            partialUIRootLayout.UpdateLayout();
            partialUIRootLayout.UpdateLayoutEventHandler += UpdateRootLayout;
            // Raised last, so the partial UI draws above the system and category roots.
            partialUIRootLayout.RaiseToTop();

            partialUILayout = new FLUXComponent.Layout(FLUXComponent.LayoutTypes.LinearLayoutHorizon)
            {
                Name = "partialUILayout",
                ClippingMode = ClippingModeType.ClipToBoundingBox,
            };
            partialUILayout.LayoutParam.Rearrange = FLUXComponent.RearrangeRules.Reverse;
            partialUILayout.LayoutParam.WidthResizePolicy = FLUXComponent.ResizePolicyTypes.UnitPercentage;
            partialUILayout.LayoutParam.HeightResizePolicy = FLUXComponent.ResizePolicyTypes.UnitPercentage;
            partialUILayout.LayoutParam.ExpandWidthToUIArea = true;
            partialUILayout.LayoutParam.Align = FLUXComponent.Aligns.CenterVertical;
            partialUILayout.LayoutParam.EnableRTL = false;
            partialUILayout.LayoutParam.ItemGap = 0;
            partialUIRootLayout.Add(partialUILayout);
            partialUILayout.UpdateLayout();

            // Closing the partial UI from inside the controller returns the view to home through
            // HidePartialUIEvent.
            partialUIController = new PartialUIController();
            partialUIController.CreateController(vm, partialUILayout);
            partialUIController.HidePartialUIEvent += HidePartialUIEvent;

            onSelectLoadingView = new OnSelectLoadingView(Tizen.NUI.Window.Instance.GetDefaultLayer());

            // Final layout pass for every root, then the portrait flag is set from the current
            // window width.
            systemRootLayout.UpdateLayout();
            partialUIRootLayout.UpdateLayout();
            sidebarRootLayout.UpdateLayout();
            categoryRootLayout.UpdateLayout();
            CheckPortraitMode();

            // Everything starts hidden; OnShow or ChangeMode makes the needed roots visible.
            sidebarRootLayout.Hide();
            categoryRootLayout.Hide();
            systemRootLayout.Hide();
            partialUIRootLayout.Hide();
        }
        /// <summary>
        /// Raised by the partial UI controller. It returns to home with animation and without
        /// force.
        /// </summary>
        private void HidePartialUIEvent()
        {
            ChangeMode(Type.Home, true /*Apps came from home, We should return to useful screen*/, false);
        }

        /// <summary>
        /// On rotation the window size is recomputed before CheckPortraitMode reads
        /// GUIDef.WINDOW_UNIT_WIDTH. Views are then asked to refresh the selected item.
        /// </summary>
        private void OnAngleChanged(object sender, Window.ResizedEventArgs e)
        {
            CurrentState.DisableAutoUpdateVideoGeometry = false;
            GUIDef.ResetWindowSize();
            CheckPortraitMode();
            ViewEventHandler.GetInstance().SendViewEvent(ViewEvent.UPDATE_SELECT_ITEM, null);
            FSLogger.InfoC("CurrentState.PortraitMode  = %s1, GUIDef.WINDOW_UNIT_WIDTH = %d1 GUIDef.WINDOW_UNIT_HEIGHT = %d2", GUIDef.WINDOW_UNIT_WIDTH, GUIDef.WINDOW_UNIT_HEIGHT, CurrentState.PortraitMode ? "T" : "F");
        }

        /// <summary>
        /// Re-enables automatic video geometry updates and re-places the page layouts for the new
        /// direction.
        /// </summary>
        private void UIDirectionChangedEvent(object sender, FluxView.DirectionChangedEventArgs e)
        {
            CurrentState.DisableAutoUpdateVideoGeometry = false;
            UpdateLayoutPosition();
        }

        /// <summary>
        /// Sets the page offsets from the sidebar state. A spread sidebar shifts the pages by the
        /// sidebar widths, positive in RTL and negative in LTR, and a folded one puts both at 0.
        /// Example: LTR with titles shown puts the category layout at -SIDEBAR_SPREAD_WIDTH.
        /// </summary>
        private void UpdateLayoutPosition()
        {
            if (SystemProperty.Instance.UIDirection == UIDirection.RTL)
            {
                if (homeController.ShowTitle)
                {
                    categoryPageLayout.UnitPositionX = GUIDef.SIDEBAR_SPREAD_WIDTH;
                    systemPageLayout.UnitPositionX = GUIDef.SIDEBAR_EXTENDED_WIDTH;
                }
                else
                {
                    categoryPageLayout.UnitPositionX = 0;
                    systemPageLayout.UnitPositionX = 0;
                }
            }
            else
            {
                if (homeController.ShowTitle)
                {
                    categoryPageLayout.UnitPositionX = -GUIDef.SIDEBAR_SPREAD_WIDTH;
                    systemPageLayout.UnitPositionX = -GUIDef.SIDEBAR_EXTENDED_WIDTH;
                }
                else
                {
                    categoryPageLayout.UnitPositionX = 0;
                    systemPageLayout.UnitPositionX = 0;
                }
            }
        }

        /// <summary>
        /// Returns no tile; focus here is tracked through the view model and the controllers.
        /// </summary>
        public override Tile GetFocusedTile()
        {
            return null;
        }

        /// <summary>
        /// Stops both timers first, so a pending partial-menu transition cannot fire after the view
        /// hides.
        /// </summary>
        public override void OnHide()
        {
            partialMenuStateTimer.Stop();
            hideTimer.Stop();

            // In a home-state mode the hide waits 100 ms, so an OnShow or focus request arriving
            // within that window cancels it and the layouts stay on screen. Other modes hide at
            // once.
            if (CurrentState.GetShowModeState(CurrentState.CurrentMode) == ShowModeState.HOME) {
                hideTimer.Start();
            } else {
                HideRootLayout();
            }

            Singleton.Resolve<WidgetManager>().HideImageToastPopup();

            // The next partial key after this hide may launch the helper app again.
            appControlBySystemKey = true;
        }

        public void RequestPreloading(bool start, bool forced)
        {
            vm.RequestPreloading(start, forced);
        }

        public override void OnShow(bool withAni=true)
        {
            // Records whether this show cancelled a pending hide, because the layouts then keep
            // their current offsets.
            bool returnFromHideTimer = false;
            if (hideTimer.IsRunning())
            {
                FSLogger.InfoC("Cancel hiding the sidebar!");
                returnFromHideTimer = true;
            }
            partialMenuStateTimer.Stop();
            hideTimer.Stop();

            // Stops view-model preloading while the page is visible.
            RequestPreloading(false, false);

            FSLogger.InfoC("OnShow - CurrentState.CurrentMode -> %s1", FSLogger.GetEnumName(CurrentState.CurrentMode));
            // Re-enters the current mode with force, so non-home modes hide the home layouts even
            // if the previous mode was not a home state. PARTIAL and SYSTEM both map to the system
            // page; unknown modes fall back to home.
            switch (CurrentState.CurrentMode)
            {
                case ShowMode.PARTIAL:
                case ShowMode.SYSTEM:
                    systemRootLayout.Show();
                    ChangeMode(Type.System, true, true);
                    break;
                case ShowMode.PARTIALUI:
                    partialUILayout.Show();
                    ChangeMode(Type.PartialUI, true, true);
                    break;
                case ShowMode.PARTIAL_UI_WITH_HOME:
                    partialUILayout.Show();
                    ChangeMode(Type.PartialUIWithHome, true, true);
                    break;
                default:
                    ChangeMode(Type.Home, true);
                    break;
            }
            // The offsets are reset to 0 only on a fresh show. After a cancelled hide the layouts
            // keep their spread or folded positions.
            if (!returnFromHideTimer)
            {
                categoryPageLayout.UnitPositionX = 0;
                systemPageLayout.UnitPositionX = 0;
            }
            // Marks the view as shown, so HandlePartialKey will not launch the helper app.
            appControlBySystemKey = false;
        }

        /// <summary>
        /// Acts only when the window is focused or an explicit tile is given; otherwise nothing
        /// changes. It switches to home, spreads the sidebar, then hands the tile to the home
        /// controller.
        /// </summary>
        public void SetFocusToSideBar(string focusTile = null, bool withAni = true)
        {
            hideTimer.Stop();
            if (CurrentState.WindowFocused || focusTile != null)
            {
                ChangeMode(Type.Home, withAni);
                ShowSideBar(withAni && CurrentState.Shown);
                homeController.SetFocusToSideBar(focusTile);
            }
        }

        /// <summary>
        /// Relayouts the category page once the slide ends, so its layout matches the final offset.
        /// </summary>
        private void OnSpreadAniFinished(object sender, EventArgs e)
        {
            categoryPageLayout.UpdateLayout();
        }

        /// <summary>
        /// Returns early if the sidebar is already spread. ShowTitle is set before the animation
        /// starts, so repeated calls during the animation return early too.
        /// </summary>
        private void ShowSideBar(bool withAni = true)
        {
            FSLogger.DebugC("withAni=%s1 showTitle status=%s2", withAni ? "T" : "F", homeController.ShowTitle ? "T" : "F");
            if (homeController.ShowTitle)
            {
                return;
            }
            // A home launched together with recent apps stops its preview source when the sidebar
            // opens.
            if (CurrentState.ShownWithRecentApp == RecentAppSupportType.LAUNCHING)
            {
                Singleton<TVServiceController>.GetInstance().StopPreviewSource();
            }

            spreadAnimation.Stop();
            spreadAnimation.Clear();
            homeController.ShowTitle = true;
            // Offsets are mirrored by UI direction: RTL moves the pages right by the sidebar
            // width, LTR moves them left. This matches UpdateLayoutPosition.
            int categoryMargin = SystemProperty.Instance.UIDirection == UIDirection.RTL ? GUIDef.SIDEBAR_SPREAD_WIDTH : -GUIDef.SIDEBAR_SPREAD_WIDTH;
            int systemMargin = SystemProperty.Instance.UIDirection == UIDirection.RTL ? GUIDef.SIDEBAR_EXTENDED_WIDTH : -GUIDef.SIDEBAR_EXTENDED_WIDTH;
            // Animates only when the view is already shown; otherwise the offsets are set
            // directly, so a hidden view does not animate.
            if (withAni && CurrentState.Shown)
            {
                spreadAnimation.AnimateTo(categoryPageLayout, "UnitPositionX", categoryMargin);
                spreadAnimation.AnimateTo(systemPageLayout, "UnitPositionX", systemMargin);
                spreadAnimation.Play();
            }
            else
            {
                categoryPageLayout.UnitPositionX = categoryMargin;
                systemPageLayout.UnitPositionX = systemMargin;
            }
            homeController.ShowTitles(withAni && CurrentState.Shown);

            // A spread sidebar sets autoplay to full-screen and sends a preview-play event;
            // HideSideBar sends the matching stop event.
            CurrentState.AutoPlayTimeForTV = CurrentState.AutoPlayType.ON_FULL_SCREEN;
            GUIDef.SendBpiEvent(BPIEvent.PREVIEW_ANI_PLAY);
        }

        /// <summary>
        /// Shows the system page first, then tries to focus the tile. The mode changes to System
        /// only if FocusTo succeeds. On failure the mode stays as it was and a RETURN_FOCUS_POINT
        /// event is sent.
        /// </summary>
        public void SetFocusToSystem(bool defaultFocus = false, Tile focusTile = null, bool withAni = true)
        {
            hideTimer.Stop();

            Window.Instance.SetAcceptFocus(true);

            // The tile's ancestor two levels up, if there is one, becomes the system controller's
            // focused tile before the page is shown.
            Tile parentTile = NewPageModel.GetInstance().GetParent(focusTile, 2);
            FSLogger.InfoC("SetFocusToSystem: defaultFocus %s1, focusTileID: %s2, parentTileId: %s3", defaultFocus ? "T" : "F", focusTile?.ID, parentTile?.ID);
            if (parentTile != null)
            {
                systemController.FocusedTile = parentTile;
            }
            systemController.OnShow(true);

            if (!systemController.FocusTo(focusTile))
            {
                FSLogger.InfoC("Fail SetFocusToSystem");
                ViewEventHandler.GetInstance().SendViewEvent(ViewEvent.RETURN_FOCUS_POINT, false);
            }
            else
            {
                FSLogger.InfoC("Success SetFocusToSystem");
                ChangeMode(Type.System, withAni);
            }
        }

        /// <summary>
        /// Shows the partial UI and tries to focus the requested or default tile. On failure the
        /// mode is left unchanged and a return-focus event is sent, chosen by the view type that
        /// had focus before this call.
        /// </summary>
        public void SetFocusToPartialUI(bool defaultFocus = false, Tile focusTile = null, bool withAni = true)
        {
            hideTimer.Stop();
            Window.Instance.SetAcceptFocus(true);

            partialUIController.OnShow(true);

            // Captured before the UPDATE_SELECT_ITEM event, so the choice of return event below
            // uses the focus as it was before the update.
            FocusType returnFocus = CurrentState.FocusedViewType();
            ViewEventHandler.GetInstance().SendViewEvent(ViewEvent.UPDATE_SELECT_ITEM, null);
            if (!partialUIController.FocusTo(defaultFocus, focusTile))
            {
                FSLogger.InfoC("Fail SetFocusToPartialUI [ReturnFocus:%s1]", FSLogger.GetEnumName(returnFocus));
                switch (returnFocus)
                {
                    case FocusType.GROUP:
                    case FocusType.PARTIAL_UI:
                        // for back to PartialUI; TYPE 1 then change to TYPE 2 and some item has no focus
                        ViewEventHandler.GetInstance().SendViewEvent(ViewEvent.RETURN_FOCUS, false);
                        break;
                    default:
                        ViewEventHandler.GetInstance().SendViewEvent(ViewEvent.RETURN_FOCUS_POINT, false);
                        break;
                }
            }
            else
            {
                FSLogger.InfoC("Success SetFocusToPartialUI");
                // When the partial UI is entered from home, home stays visible
                // (PartialUIWithHome); otherwise the partial UI replaces the system page.
                if (CurrentState.CurrentMode == ShowMode.HOME || CurrentState.CurrentMode == ShowMode.PARTIAL_UI_WITH_HOME)
                {
                    ChangeMode(Type.PartialUIWithHome, withAni);
                }
                else
                {
                    ChangeMode(Type.PartialUI, withAni);
                }
                // Queued through FSEventManager so the popup handling runs after the mode change
                // above.
                FSEventManager.Send(delegate
                {
                    partialUIController.HandlePopUpCase();
                });
            }
        }

        /// <summary>
        /// Returns to the home page with the sidebar folded and the system page hidden, then
        /// focuses the requested tile.
        /// </summary>
        public void SetFocusToPage(bool defaultFocus = false, string focusTileID = null, bool withAni = true)
        {
            FSLogger.InfoC("defaultFocus[%s1] focusTileID[%s2]", defaultFocus ? "T" : "F", focusTileID);
            hideTimer.Stop();
            ChangeMode(Type.Home, withAni);
            systemController.OnHide();
            HideSideBar(withAni);
            homeController.HidePageLoading();
            ViewEventHandler.GetInstance().SendViewEvent(ViewEvent.UPDATE_SELECT_ITEM, null);

            Window.Instance.SetAcceptFocus(true);

            // An unknown or null id falls back to the default tile only when defaultFocus is set;
            // otherwise AutoFocus gets null.
            Tile focusTile = vm.GetTile(focusTileID);
            if (focusTile == null)
            {
                focusTile = defaultFocus == true ? vm.DefaultFocusTile() : null;
            }

            FSLogger.InfoC("found layer=%s1", focusTile?.ID);

            // In any case except for Recall setting operation in Media Player
            if (!string.IsNullOrEmpty(CurrentStateManager.SelectedPageTile?.ID) && CurrentStateManager.SelectedPageTile.ID != GUIDef.MEDIA_TILE_ID )
            {
                // Video is connected for every selected page except the media tile.
                Singleton<TVServiceController>.GetInstance().ConnectToVideo(false, true);
            }

            if (defaultFocus == true)
            {
                // InitState runs before AutoFocus, so a default-focus request starts from a reset
                // home state.
                homeController.InitState();
            }
            // The home controller is told whether a system page exists.
            homeController.AutoFocus(focusTile, withAni);
            homeController.SetFocusToPage(systemController.HasSystemPage());
        }

        /// <summary>
        /// Mirror of ShowSideBar. It returns early when already folded, otherwise slides both page
        /// layouts back to offset 0, with animation only while the view is shown.
        /// </summary>
        public void HideSideBar(bool withAni=true)
        {
            FSLogger.DebugC("withAni=%s1 showTitle status=%s2", withAni ? "T" : "F", homeController.ShowTitle ? "T" : "F");
            if (!homeController.ShowTitle)
            {
                return;
            }

            spreadAnimation.Stop();
            spreadAnimation.Clear();
            homeController.ShowTitle = false;
            if (withAni && CurrentState.Shown)
            {
                spreadAnimation.AnimateTo(categoryPageLayout, "UnitPositionX", 0);
                spreadAnimation.AnimateTo(systemPageLayout, "UnitPositionX", 0);
                spreadAnimation.Play();
            }
            else
            {
                categoryPageLayout.UnitPositionX = 0;
                systemPageLayout.UnitPositionX = 0;
            }
           homeController.HideTitles(withAni && CurrentState.Shown);

            GUIDef.SendBpiEvent(BPIEvent.PREVIEW_ANI_STOP);
        }

        /// <summary>
        /// If home is already showing the requested page, no page load happens; the focused tile is
        /// re-synced and, for edit requests, the completion event is still raised so waiting code
        /// continues.
        /// </summary>
        internal void SwitchPage(string pageID, bool requestLoadPageforEdit = false, bool callByResume = false)
        {
            hideTimer.Stop();

            if (CurrentState.CurrentMode == ShowMode.HOME && pageID == vm.GetCurrentTile()?.ID)
            {
                if (pageID != vm.GetFocusedTile()?.ID)
                {
                    FSLogger.InfoC("set focused tile %s1", pageID);
                    vm.SetFocusedTile(vm.GetCurrentTile());
                }
                FSLogger.DebugC("Skip SwitchPage.");
                // Queued through FSEventManager so the page-loading-completed handlers run after
                // this call returns.
                if(requestLoadPageforEdit)
                    FSEventManager.Send(delegate
                    {
                        CurrentState.PageLoadingCompletedInvoke();
                    });
            }
            else
            {
                // Otherwise the view switches to home and loads the page. When called on resume,
                // the home controller is hidden first. An unknown pageID leads to a null tile
                // passed to the controller.
                ChangeMode(Type.Home, true);
                if (callByResume == true)
                {
                    homeController.OnHide();
                }

                TileViewModel tileViewModel = vm.GetTileViewModel(pageID);
                homeController.SwitchPage(tileViewModel?.Tile, requestLoadPageforEdit);
            }
        }

        public void ShowOnSelectLoading(Tile tile)
        {
            onSelectLoadingView.Show(tile);
        }

        public void HideOnSelectLoading()
        {
            onSelectLoadingView.Hide();
        }

        public void PageInitState()
        {
            homeController.InitState();
        }

        /// <summary>
        /// Starts tile move mode only when the view model can find the tile's page; otherwise it
        /// logs and returns false.
        /// </summary>
        public override bool RequestMove(Tile tile, bool timeout = false)
        {
            hideTimer.Stop();
            Tile parentTile = vm.GetPageByLeaf(tile);
            if (parentTile != null)
            {
                return homeController.RequestMove(tile, timeout);
            }
            else
            {
                FSLogger.ErrorC("Cannot found %s1's Category Tile!!", tile?.ID);
                return false;
            }
        }

        /// <summary>
        /// Routes the menu request by mode: system and partial go to the system controller, home to
        /// the home controller. Partial UI modes return false.
        /// </summary>
        public override bool RequestMenu(Tile tile)
        {
            hideTimer.Stop();
            FSLogger.DebugC("ID = %s1", tile?.ID);
            if (CurrentState.CurrentMode == ShowMode.SYSTEM ||
                CurrentState.CurrentMode == ShowMode.PARTIAL)
            {
                return systemController.RequestMenu(tile);
            }
            else if (CurrentState.CurrentMode == ShowMode.HOME)
            {
                return homeController.RequestMenu(tile);
            }
            return false;
        }

        /// <summary>
        /// The || short-circuits, so the system controller is asked only when the home controller
        /// had no move mode to cancel.
        /// </summary>
        public override bool CancelMoveMode()
        {
            hideTimer.Stop();
            return homeController.CancelMoveMode() || systemController.CancelMoveMode();
        }

        public void OnDimStateChanged(bool isDim)
        {
            homeController.OnDimStateChanged(isDim);
        }

        public override void Start()
        {
        }

        /// <summary>
        /// Forwarded to all three controllers in a fixed order: partial UI, system, then home.
        /// </summary>
        public override void OnFocusTransition(FocusState oldFocus, FocusState newFocus, bool animate)
        {
            partialUIController.OnFocusTransition(oldFocus, newFocus, animate);
            systemController.OnFocusTransition(oldFocus, newFocus, animate);
            homeController.OnFocusTransition(oldFocus, newFocus, animate);
        }

        public override void Stop(bool keepVM)
        {
        }

        /// <summary>
        /// Unsubscribes from the panel mute event and stops the partial-menu timer before the
        /// controllers are destroyed, so neither can reach a destroyed controller.
        /// </summary>
        public override void OnDestroy()
        {
            Singleton<FSAVMuteControl>.GetInstance().PanelMute -= PanelMuteInvoked;
            partialMenuStateTimer.Stop();
            homeController.SetBGColorChip -= SetBGColor;
            homeController.OnDestroy();
            homeController = null;

            onSelectLoadingView.DestroyItems();
            onSelectLoadingView = null;

            systemController.OnDestroy();
            systemController = null;

            partialUIController.OnDestroy();
            partialUIController = null;

            // Unhooks the layout and direction handlers before the roots are disposed.
            sidebarRootLayout.UIDirectionChangedEvent -= UIDirectionChangedEvent;
            systemRootLayout.UIDirectionChangedEvent -= UIDirectionChangedEvent;

            sidebarRootLayout.LandscapeHandler -= OnAngleChanged;
            sidebarRootLayout.PortraitHandler -= OnAngleChanged;
            sidebarRootLayout.UpdateLayoutEventHandler -= UpdateRootLayout;
            systemRootLayout.UpdateLayoutEventHandler -= UpdateRootLayout;
            partialUIRootLayout.UpdateLayoutEventHandler -= UpdateRootLayout;
            spreadAnimation.Finished -= OnSpreadAniFinished;
            EraseUtil.DisposeAndEraseAni(ref spreadAnimation);

            // Each root is removed from the default layer before it is disposed. The page layouts
            // are disposed after their roots, and the timers last.
            Window.Instance.GetDefaultLayer().Remove(categoryRootLayout);
            EraseUtil.DisposeAndEraseLayout(ref categoryRootLayout);

            Window.Instance.GetDefaultLayer().Remove(partialUIRootLayout);
            EraseUtil.DisposeAndEraseLayout(ref partialUIRootLayout);

            Window.Instance.GetDefaultLayer().Remove(systemRootLayout);
            EraseUtil.DisposeAndEraseLayout(ref systemRootLayout);

            Window.Instance.GetDefaultLayer().Remove(sidebarRootLayout);
            EraseUtil.DisposeAndEraseLayout(ref sidebarRootLayout);

            EraseUtil.DisposeAndEraseLayout(ref systemPageLayout);
            EraseUtil.DisposeAndEraseLayout(ref sidebarPageLayout);
            EraseUtil.DisposeAndEraseLayout(ref partialUILayout);
            EraseUtil.DisposeAndEraseLayout(ref categoryPageLayout);

            EraseUtil.DisposeAndEraseTimer(ref hideTimer);
            EraseUtil.DisposeAndEraseTimer(ref partialMenuStateTimer);
        }
        /// <summary>
        /// Always returns false; focus is set through the SetFocusTo... methods instead.
        /// </summary>
        public override bool SetFocus(bool defaultFocus, Tile curr, bool withAni)
        {
            return false;
        }

        public override void OnStateChanged(string state, object param1, object param2 = null)
        {
        }

        /// <summary>
        /// The high-contrast change is forwarded to all three controllers.
        /// </summary>
        public void OnHighContrastChanged()
        {
            homeController.OnHighContrastChanged();
            systemController.OnHighContrastChanged();
            partialUIController.OnHighContrastChanged();
        }

        /// <summary>
        /// The sidebar is folded with animation before the home controller enters or leaves move
        /// mode.
        /// </summary>
        public void OnMoveModeChanged(bool start)
        {
            HideSideBar(true);
            homeController.OnMoveModeChanged(start);
        }

        /// <summary>
        /// The enlarge change is forwarded to all three controllers.
        /// </summary>
        public void OnEnlargeChanged()
        {
            homeController.OnEnlargeChanged();
            systemController.OnEnlargeChanged();
            partialUIController.OnEnlargeChanged();
        }

        /// <summary>
        /// A window narrower than 136 units counts as portrait. Example: width 135 gives true,
        /// width 136 gives false.
        /// </summary>
        private void CheckPortraitMode()
        {
            if (GUIDef.WINDOW_UNIT_WIDTH < 136)
            {
                CurrentState.PortraitMode = true;
            }
            else
            {
                CurrentState.PortraitMode = false;
            }
            FSLogger.DebugC("CurrentState.PortraitMode = %s1", CurrentState.PortraitMode ? "T" : "F");
        }

        /// <summary>
        /// Routes a root's layout update to its controller by the Name set in CreateViews, so
        /// renaming a root stops its controller from being updated. Senders that are not FluxView
        /// are ignored.
        /// </summary>
        private void UpdateRootLayout(object sender, EventArgs e)
        {
            FluxView rootLayout = sender as FluxView;
            
            if(rootLayout!=null)
            {
                var name = rootLayout.Name;
                FSLogger.InfoC("UpdateRootLayout %s1", name);

                if (name == "sidebarRootLayout")
                {
                    // 1. Update Left Layout
                    homeController.OnAngleChanged();
                }
                else if (name == "systemRootLayout")
                {
                    // 2. Update Right Layout
                    systemController.OnAngleChanged();
                }
                else if (name == "partialUIRootLayout")
                {
                    // N. Update partialUI Layout
                    partialUIController.OnAngleChanged();
                }
               // Runs for any named root, so the page offsets are recomputed after every root
               // relayout.
               UpdateLayoutPosition();
            }
        }

        /// <summary>
        /// Registered by SetPartialMenuState. The first resolution change whose value differs from
        /// this app's package id unregisters the listener, so it fires at most once per
        /// registration.
        /// </summary>
        public void OnChange(FSConfigAdapter.StrKey key, string changedValue)
        {
            if (FSConfigAdapter.StrKey.ResolutionChange == key && Globals.PACKAGE_ID != changedValue)
            {
                FSConfigAdapter.GetInstance().UnregisterConfigStrChanged(FSConfigAdapter.StrKey.ResolutionChange, this);
                // Settings items disabled when full home was entered are enabled again unless the
                // show state is "full".
                if (CurrentState.CurrentShowState != "full")
                {
                    FSLogger.InfoC("");
                    ManageSettings.EnableItems();
                }
            }
        }

        /// <summary>
        /// Target of ChangeMode. PartialUIWithHome keeps the home layouts visible, while PartialUI
        /// hides the system page.
        /// </summary>
        internal enum Type
        {
            Home,
            System,
            PartialUI,
            PartialUIWithHome
        }
    }
}
