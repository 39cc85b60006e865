/*
 * Manages a full-screen home UI with three root layouts on the window's default layer: category
 * pages, a sidebar and a system area. HomeController fills the category and sidebar page layouts,
 * and SystemController fills the system page layout. ChangeMode moves between ShowMode.Partial,
 * where home content is shown, and ShowMode.System, switching AV mute, key registration and
 * auto-hide along the way. A shared spread animation slides the page layouts sideways when the
 * sidebar opens or folds. A one-shot hide timer delays hiding after OnHide in Partial mode, so a
 * quick OnShow can cancel it. CreateViews must run before any method that touches the layouts or
 * controllers, and OnDestroy releases all of them.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime;

using Tizen.TV.FLUX;
using Tizen.TV.FLUX.Component;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core;
using Tizen.TV.Service.CoBA.Core.Util;
using Tizen.TV.Service.ViewPlugin.Common;
using Tizen.TV.Service.ViewPlugin.Page;
using Tizen.NUI;
using BaseComponents = Tizen.NUI.BaseComponents;

using Newtonsoft.Json.Linq;

namespace Tizen.Tv.App.CoBA.Edenview.NUI
{
    class FullView: PageViewBase
    {
        /// <summary>
        /// Target of ChangeMode: Home leads to ShowMode.Partial with all root layouts shown, and
        /// System leads to ShowMode.System with the category and sidebar layouts hidden.
        /// </summary>
        internal enum Type
        {
            Home,
            System
        }

        /// <summary>
        /// Supplies tiles, focus lookups and preloading, and raises LowMemory, which is forwarded
        /// to the home controller.
        /// </summary>
        FullViewModel vm = null;
        /// <summary>
        /// Each root layout wraps one page layout (category, system, sidebar). The page layouts are
        /// what the controllers fill and what the spread animation moves.
        /// </summary>
        FSRootLayout categoryRootLayout = null;
        Layout categoryPageLayout = null;
        FSRootLayout systemRootLayout = null;
        Layout systemPageLayout = null;
        FSRootLayout sidebarRootLayout = null;
        Layout sidebarPageLayout = null;

        /// <summary>
        /// Both controllers are created in CreateViews and set to null in OnDestroy, so every
        /// method that calls them is valid only between those two calls.
        /// </summary>
        HomeController homeController = null;
        SystemController systemController = null;
        // From the other copy of this class (011's src/CoBA FullView), which stays out of the build:
        // the view controller shows and hides the on-select loading through it.
        OnSelectLoadingView onSelectLoadingView = null;

        /// <summary>
        /// Shared by ShowSideBar and HideSideBar. Each stops and clears a playing run before adding
        /// new targets, so an open and a fold never animate at the same time.
        /// </summary>
        FluxAnimation spreadAnimation = null;

        /// <summary>
        /// Delays HideRootLayout after OnHide in Partial mode. Almost every entry point stops it
        /// first, so any new interaction cancels a pending hide.
        /// </summary>
        Timer hideTimer = null;

        /// <summary>
        /// Allows the external launch in HandlePartialKey once per hide cycle. OnHide sets it to
        /// true, and OnShow or the launch itself clears it.
        /// </summary>
        bool appControlBySystemKey = true;

        /// <summary>
        /// Chip that was replaced the last time SetBGColor applied a new one. A later null chip
        /// restores it.
        /// </summary>
        string backupBGColor = null;

        public FullView(FullViewModel vm)
        {
            this.vm = vm;
            // Subscribed before CreateViews runs, so LowMemory reaches homeController only after
            // the controllers exist.
            vm.LowMemory += LowMemory;

            // The tick returns false, which stops the NUI timer after a single 100 ms tick, so
            // each Start causes exactly one HideRootLayout.
            hideTimer = new Timer(100);
            hideTimer.Tick += delegate
            {
                HideRootLayout();

                return false;
            };
        }

        /// <summary>
        /// Called when entering System mode, so the shown state no longer claims an external page
        /// is on screen.
        /// </summary>
        private void SetPartialMenuState()
        {
            CurrentState.ExternalPageDisplayed = false;
            CurrentState.CurrentShowState = "partial_menu";
        }

        /// <summary>
        /// Hides all three root layouts and tells both controllers. It then folds the sidebar
        /// without animation so the next show starts from unshifted positions.
        /// </summary>
        private void HideRootLayout()
        {
            sidebarRootLayout.Hide();
            categoryRootLayout.Hide();
            systemRootLayout.Hide();

            systemController.OnHide();
            homeController.OnHide();

            HideSideBar(false);
        }

        /// <summary>
        /// Only the three listed entry points are handled; any other value is ignored. A pending
        /// delayed hide is cancelled first so it cannot hide the layouts this call prepares.
        /// </summary>
        public void HandlePartialKey(string entryPoint)
        {
            FSLogger.Error("handle source key");

            if (entryPoint == "source_key" || entryPoint == "no_sign_popup" || entryPoint == "androidmenu_key")
            {
                hideTimer.Stop();

                // In System mode the category and sidebar layouts are already hidden by
                // ChangeMode, so only the other modes need them hidden here.
                if (CurrentState.CurrentMode != ShowMode.System)
                {
                    categoryRootLayout.Hide();
                    sidebarRootLayout.Hide();

                    HideSideBar(false);
                }

                homeController.DetachApp();

                // The window takes focus, moves to the front and receives keys again, because an
                // attached external page may have had input until now.
                CurrentState.ExternalPageDisplayed = false;
                Window.Instance.SetAcceptFocus(true);
                Window.Instance.Raise();
                Window.Instance.Activate();
                TVWindow.ReceiveKeyEvent(Window.Instance);

                // Launches the other application with the entry point as an argument. It runs once
                // until the next OnHide or OnShow clears the flag, so repeated source keys while
                // visible do not relaunch it.
                if (appControlBySystemKey)
                {
                    appControlBySystemKey = false;
                    using (CheckTime tm = new CheckTime("Launch for Exit BG State"))
                    {
                        Dictionary<string, string> bg = new Dictionary<string, string>()
                        {
                            { "entry_point", entryPoint }
                        };

                        Tizen.TV.Service.CoBA.Core.Util.AppLauncher.LaunchApp("com.quavilor.tv.csfs", bg, false);
                    }
                }
            }
        }

        /// <summary>
        /// Forwards view model item changes to the home controller by group and item index. Event
        /// types other than these four are ignored.
        /// </summary>
        public override void OnNotify(PageViewModelEventArgs args)
        {
            FSLogger.Debug("OnNotify " + args);

            switch (args.Type)
            {
                case PageEventArgs.PageEventType.ViewModelUpdateItem:
                    homeController.OnUpdateItem(args.GroupIndex, args.ItemIndex, args.Tile);
                    break;
                case PageEventArgs.PageEventType.ViewModelRemoveItem:
                    homeController.OnRemoveItem(args.GroupIndex, args.ItemIndex);
                    break;
                case PageEventArgs.PageEventType.ViewModelInsertItem:
                    homeController.OnInsertTile(args.GroupIndex, args.ItemIndex, args.Tile);
                    break;
                case PageEventArgs.PageEventType.ViewModelReset:
                    homeController.ResetViews();
                    break;
            }
        }

        /// <summary>
        /// A null extension changes nothing. Otherwise the sidebar extension JSON is deserialized,
        /// its colour table and system icon preset are registered before anything draws with them,
        /// the spread chip goes through SetBGColor, and the fold chip, selected icon and preset go
        /// to the home controller.
        /// </summary>
        internal void PageChanged(JObject uiExtension)
        {
            if (uiExtension != null)
            {
                var Item = uiExtension.ToObject<SideBarUtil.SideBarExtension>();

                PresetController.RegisterColorChipTable(Item.color_table);
                PresetController.RegisterSystemIconColorPreSet(
                    Item.sidebar_system_colorpreset,
                    Item.sidebar_system_color_normal, Item.sidebar_system_color_selected, Item.sidebar_system_color_disabled);

                // A null spread chip makes SetBGColor restore the chip saved before the last
                // override.
                SetBGColor(Item.sidebar_spread_colorchip);
                homeController.PageChanged(Item.sidebar_fold_colorchip, Item.selected_icon, Item.sidebar_system_colorpreset);
            }
        }

        /// <summary>
        /// Entering Home from Home or System switches to Partial. Entering System from Partial
        /// switches to System. Calling it again for the mode already in effect only re-shows or
        /// re-hides layouts. The force flag lets System hide the home layouts even when the mode is
        /// not Partial.
        /// </summary>
        public void ChangeMode(FullView.Type type, bool withAni = true, bool force = false)
        {
            FSLogger.Debug(string.Format("ChangeMode = {0}", type));

            if (type == FullView.Type.Home)
            {
                if (CurrentState.CurrentMode == ShowMode.Home || CurrentState.CurrentMode == ShowMode.System)
                {
                    FSAVMuteControl.GetInstance().TvsExclusiveAVSession(true);

                    // For example, with an external page displayed the state becomes "partial".
                    // With no external page and recent-app support other than SupportWithoutShow
                    // it becomes "full".
                    CurrentState.CurrentShowState = (CurrentState.ExternalPageDisplayed || CurrentState.ShownWithRecentApp == RecentAppSupportType.SupportWithoutShow) ? "partial" : "full";
                    CurrentState.CurrentMode = ShowMode.Partial;
                    // Home AV settings are applied only when the window has focus. Muting and key
                    // registration happen in either case.
                    if (CurrentState.WindowFocused)
                    {
                        FSAVMuteControl.AvocSettingForHome(1);
                    }

                    FSAVMuteControl.GetInstance().MuteAV(1);
                    KeyRegistrant.GetInstance().UnregisterExitKey();
                    KeyRegistrant.GetInstance().RegisterMultiViewKey();

                    GUIDef.SetAutoHide(false);

                    // Written only when the value differs, so an unchanged hint is not set again.
                    if (CurrentState.WindowHintTvsState != "1")
                    {
                        CurrentState.WindowHintTvsState = "1";
                    }
                }

                // All three root layouts are shown on every Home request, including when the mode
                // was already Partial.
                sidebarRootLayout.Show();
                categoryRootLayout.Show();
                systemRootLayout.Show();

                homeController.OnShow(withAni);
                Singleton.Resolve<WidgetManager>().HideImageToastPopup();
            }
            else
            {
                // With force from OnShow in Home or System mode, this block hides the home layouts
                // while the mode stays unchanged, because the next block requires Partial.
                if (force || CurrentState.CurrentMode == ShowMode.Partial)
                {
                    homeController.DetachApp();

                    categoryRootLayout.Hide();

                    sidebarRootLayout.Hide();

                    // The fold animates only when the view is already shown. Otherwise positions
                    // jump straight to zero.
                    HideSideBar(withAni && CurrentState.Shown);
                }

                if (CurrentState.CurrentMode == ShowMode.Partial)
                {
                    CurrentState.CurrentMode = ShowMode.System;
                    FSAVMuteControl.AvocSettingForHome(0);
                    KeyRegistrant.GetInstance().RegisterExitKey();
                    KeyRegistrant.GetInstance().UnregisterMultiViewKey();

                    FSAVMuteControl.GetInstance().DeactivateSource(false);

                    systemController.InitState();
                    GUIDef.SetAutoHide(true);

                    SetPartialMenuState();
                    FSAVMuteControl.GetInstance().TvsExclusiveAVSession(false);
                }

                // Called for every System request, whether or not the mode changed.
                systemController.SetPartialMode();
            }
        }

        public void LowMemory(bool lowMemory)
        {
            homeController.LowMemory(lowMemory);
        }

        /// <summary>
        /// The indices are not used. Only whether the view model reports focus on a system tile
        /// decides if the system controller is shown or hidden.
        /// </summary>
        void ListFocusChanged(int groupindex, int itemIndex)
        {
            if (vm.FocusOnSystemTile())
            {
                systemController.OnShow(true);
            }
            else
            {
                systemController.OnHide();
            }
        }

        /// <summary>
        /// A null chip restores the backup, if one exists. A non-empty chip that differs from the
        /// current one saves the current chip and applies the new one. An empty chip, or one equal
        /// to the current chip, changes nothing. For example, with current "B", chip "A" saves "B"
        /// and applies "A"; a later null puts "B" back. The backup is kept, so a second null
        /// restores "B" again.
        /// </summary>
        private void SetBGColor(string colorChip)
        {
            if (colorChip == null && !string.IsNullOrEmpty(backupBGColor))
            {
                categoryRootLayout.ThemeBackgroundColorChip = backupBGColor;
            }
            else if (!string.IsNullOrEmpty(colorChip) && categoryRootLayout.ThemeBackgroundColorChip != colorChip)
            {
                backupBGColor = categoryRootLayout.ThemeBackgroundColorChip;
                categoryRootLayout.ThemeBackgroundColorChip = colorChip;
            }
        }

        /// <summary>
        /// The parent argument is not used. All root layouts go on the window's default layer. The
        /// sidebar is raised first and the system layout afterwards, so the system layout ends up
        /// above the sidebar.
        /// </summary>
        public override void CreateViews(object parent)
        {
            onSelectLoadingView = new OnSelectLoadingView(Window.Instance.GetDefaultLayer());
            categoryRootLayout = new FSRootLayout(Window.Instance.GetDefaultLayer(), LayoutTypes.Page)
            {
                Name = "categoryRootLayout",
                UnitSize = new UnitSize(GUIDef.WINDOW_UNIT_WIDTH, GUIDef.WINDOW_UNIT_HEIGHT),
                ClippingMode = ClippingModeType.ClipToBoundingBox
            };
            // The category root has no side margins and no item gap, so the page layout can fill
            // the window unit width.
            categoryRootLayout.LayoutParam.Margin.LeftMargin = 0;
            categoryRootLayout.LayoutParam.Margin.RightMargin = 0;
            categoryRootLayout.LayoutParam.ItemGap = 0;

            categoryPageLayout = new Layout(LayoutTypes.Table) { Name = "categoryPageLayout" };
            categoryPageLayout.LayoutParam.Rearrange = RearrangeRules.Enable;
            categoryPageLayout.LayoutParam.WidthResizePolicy = ResizePolicyTypes.UseUnitSize;
            categoryPageLayout.LayoutParam.HeightResizePolicy = ResizePolicyTypes.UseUnitSize;
            categoryPageLayout.LayoutParam.ExpandWidthToUIArea = true;
            categoryPageLayout.LayoutParam.ItemGap = 0;

            categoryRootLayout.Add(categoryPageLayout);

            sidebarRootLayout = new FSRootLayout(Window.Instance.GetDefaultLayer(), LayoutTypes.Page)
            {
                Name = "SidebarRootLayout"
            };
            sidebarRootLayout.RaiseToTop();

            sidebarPageLayout = new Layout(LayoutTypes.Linear) { Name = "sidebarPageLayout" };
            sidebarPageLayout.LayoutParam.Rearrange = RearrangeRules.Enable;
            sidebarPageLayout.LayoutParam.WidthResizePolicy = ResizePolicyTypes.UseUnitSize;
            sidebarPageLayout.LayoutParam.HeightResizePolicy = ResizePolicyTypes.UseUnitSize;
            sidebarPageLayout.LayoutParam.ExpandWidthToUIArea = true;

            sidebarRootLayout.Add(sidebarPageLayout);
            sidebarRootLayout.UpdateLayout();

            systemRootLayout = new FSRootLayout(Window.Instance.GetDefaultLayer(), LayoutTypes.Page)
            {
                Name = "systemRootLayout",
                UnitSize = new UnitSize(GUIDef.WINDOW_UNIT_WIDTH, GUIDef.WINDOW_UNIT_HEIGHT),
                ClippingMode = ClippingModeType.ClipToBoundingBox
            };
            systemRootLayout.LayoutParam.Margin.LeftMargin = 0;
            systemRootLayout.LayoutParam.Margin.RightMargin = 0;
            systemRootLayout.LayoutParam.ItemGap = 0;
            systemRootLayout.UpdateLayout();
            systemRootLayout.RaiseToTop();

            systemPageLayout = new Layout(LayoutTypes.Linear) { Name = "systemPageLayout" };
            systemPageLayout.LayoutParam.Rearrange = RearrangeRules.Enable;
            systemPageLayout.LayoutParam.WidthResizePolicy = ResizePolicyTypes.UseUnitSize;
            systemPageLayout.LayoutParam.HeightResizePolicy = ResizePolicyTypes.UseUnitSize;
            systemPageLayout.LayoutParam.ExpandWidthToUIArea = true;
            systemPageLayout.LayoutParam.Align = Aligns.RightTop;
            systemPageLayout.LayoutParam.EnableRTL = false;
            systemPageLayout.LayoutParam.ItemGap = 0;

            systemRootLayout.Add(systemPageLayout);
            systemRootLayout.UpdateLayout();

            // Controllers are created only after the page layouts they fill exist. The home
            // controller's colour-chip and list-focus events feed SetBGColor and ListFocusChanged.
            homeController = new HomeController();
            homeController.CreateController(vm, categoryPageLayout, sidebarPageLayout);
            homeController.SetBGColorChip += SetBGColor;
            homeController.ListFocusChanged += ListFocusChanged;

            systemController = new SystemController();
            systemController.CreateController(vm, systemPageLayout);

            spreadAnimation = new FluxAnimation(500);
            spreadAnimation.Finished += new EventHandler(OnSpreadAniFinished);

            // The subscription uses a new delegate instance; OnDestroy removes it the same way,
            // and that works because delegate equality compares target and method.
            Singleton.Resolve<FocusMessageManager>().FocusMessageEvent += new EventHandler<FocuseMessageEventArgs>(OnFocusMessageRecieved);

            // Runs after the controllers exist, because HideSideBar reads
            // homeController.ShowTitle.
            HideSideBar(false);

            // Only the category root reports orientation changes. Both the category and system
            // roots report direction and layout updates, and the sidebar root reports neither.
            categoryRootLayout.UIDirectionChangedEvent += UIDirectionChangedEvent;
            categoryRootLayout.PortraitHandler += OnAngleChanged;
            categoryRootLayout.LandscapeHandler += OnAngleChanged;
            categoryRootLayout.UpdateLayoutEventHandler += UpdateRootLayout;

            systemRootLayout.UIDirectionChangedEvent += UIDirectionChangedEvent;
            systemRootLayout.UpdateLayoutEventHandler += UpdateRootLayout;

            systemRootLayout.UpdateLayout();
            categoryRootLayout.UpdateLayout();

            // The portrait flag is set from the current window units before anything is shown.
            CheckPortraitMode();

            // Every root layout starts hidden until OnShow or ChangeMode shows it.
            sidebarRootLayout.Hide();
            categoryRootLayout.Hide();
            systemRootLayout.Hide();
        }

        /// <summary>
        /// The window size is reset before the check, so CheckPortraitMode compares the new unit
        /// width.
        /// </summary>
        private void OnAngleChanged(object sender, EventArgs e)
        {
            GUIDef.ResetWindowSize();
            CheckPortraitMode();

            FSLogger.Info(string.Format("CurrentState.PortraitMode  = {0}, GUIDef.WINDOW_UNIT_WIDTH = {1} GUIDef.WINDOW_UNIT_HEIGHT = {2}"
                                                    ,CurrentState.PortraitMode, GUIDef.WINDOW_UNIT_WIDTH, GUIDef.WINDOW_UNIT_HEIGHT));

        }

        private void UIDirectionChangedEvent(object sender, FluxView.DirectionChangedEventArgs e)
        {
            UpdateLayoutPosition();
        }

        /// <summary>
        /// Uses the same offsets as ShowSideBar: positive in left-to-right and negative in
        /// right-to-left. With the sidebar folded, both page layouts sit at zero. This keeps
        /// positions right after a direction change or relayout.
        /// </summary>
        private void UpdateLayoutPosition()
        {
            if (SystemProperty.Instance.UIDirection == UIDirection.LTR)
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
                    categoryPageLayout.UnitPositionX = (-GUIDef.SIDEBAR_SPREAD_WIDTH);
                    systemPageLayout.UnitPositionX = (-GUIDef.SIDEBAR_EXTENDED_WIDTH);
                }
                else
                {
                    categoryPageLayout.UnitPositionX = 0;
                    systemPageLayout.UnitPositionX = 0;
                }
            }
        }

        /// <summary>
        /// Always returns null; this view reports no focused tile through the base API.
        /// </summary>
        public override Tile GetFocusedTile()
        {
            return null;
        }

        /// <summary>
        /// In Partial mode the hide is deferred by one timer tick so an immediate OnShow can cancel
        /// it. In any other mode the root layouts hide at once. The launch flag is re-armed for the
        /// next HandlePartialKey.
        /// </summary>
        public override void OnHide()
        {
            hideTimer.Stop();

            if (CurrentState.CurrentMode == ShowMode.Partial)
            {
                hideTimer.Start();
            }
            else
            {
                HideRootLayout();
            }

            Singleton.Resolve<WidgetManager>().HideImageToastPopup();
            appControlBySystemKey = true;
        }

        public void RequestPreloading(bool start, bool forced)
        {
            vm.RequestPreloading(start, forced);
        }

        /// <summary>
        /// A running hide timer means the previous hide never happened. That case sets restore,
        /// which keeps the current page positions instead of resetting them to zero.
        /// </summary>
        public override void OnShow(bool withAni = true)
        {
            bool restore = false;
            if (hideTimer.IsRunning())
            {
                FSLogger.Info("Cancel hiding the sidebar!");
                restore = true;
            }

            hideTimer.Stop();

            // Stops preloading through the view model.
            RequestPreloading(false, false);

            FSLogger.Info(string.Format("OnShow - CurrentState.CurrentMode -> {0}", CurrentState.CurrentMode));

            // For example, coming back with mode Home shows the system layout and forces the
            // System path, so the home layouts are hidden. Coming back with mode Partial takes the
            // Home path and shows all three layouts.
            if (CurrentState.CurrentMode == ShowMode.Home || CurrentState.CurrentMode == ShowMode.System)
            {
                systemRootLayout.Show();
                ChangeMode(FullView.Type.System, true, true);
            }
            else
            {
                ChangeMode(FullView.Type.Home);
            }

            if (!restore)
            {
                categoryPageLayout.UnitPositionX = 0;
                systemPageLayout.UnitPositionX = 0;
            }
            appControlBySystemKey = false;
        }

        /// <summary>
        /// Handles messages from the focus message manager. FocusToApp takes keys back and moves to
        /// the sidebar, and hands focus on to the named app when an external page is shown.
        /// FocusToAppReceived gives up keys and focus in Partial mode so the external app has
        /// input. KeyEvent turns forwarded keys into view events. OnStateChanged marks a finished
        /// attach as partial. Any other message is ignored.
        /// </summary>
        private void OnFocusMessageRecieved(object sender, FocuseMessageEventArgs e)
        {
            switch (e.Message)
            {
                case "FocusToApp":
                    {
                        TVWindow.ReceiveKeyEvent(Window.Instance);
                        CurrentState.WindowFocused = true;
                        ViewEventHandler.GetInstance().SendViewEvent(ViewEvent.GoToSideBar);
                        if (CurrentState.ExternalPageDisplayed)
                        {
                            if (!string.IsNullOrWhiteSpace(e.ApplicationId))
                            {
                                Singleton.Resolve<FocusMessageManager>().SendMessage(e.ApplicationId, FocusMessageManager.MessageType.FocusToApp);
                            }
                        }
                        break;
                    }
                case "FocusToAppReceived":
                    {
                        if (CurrentState.CurrentMode == ShowMode.Partial)
                        {
                            homeController.HideLoading();
                            TVWindow.IgnoreKeyEvent(Window.Instance);
                            Window.Instance.SetAcceptFocus(false);
                        }
                        break;
                    }
                case "KeyEvent":
                    {
                        TVWindow.ReceiveKeyEvent(Window.Instance);
                        CurrentState.WindowFocused = true;
                        // The multi-view and display keys become hot-key events with
                        // "multiview_key" and "source_key". Every other key becomes a hot-menu-key
                        // event.
                        switch (e.Param)
                        {
                            case "XF86MultiView":
                                {
                                    ViewEventHandler.GetInstance().SendViewEvent(ViewEvent.HotKeyEvent, new ViewEventArgs("multiview_key"));
                                    break;
                                }
                            case "XF86Display":
                                {
                                    ViewEventHandler.GetInstance().SendViewEvent(ViewEvent.HotKeyEvent, new ViewEventArgs("source_key"));
                                    break;
                                }
                            default:
                                {
                                    ViewEventHandler.GetInstance().SendViewEvent(ViewEvent.HotMenuKeyEvent);
                                    break;
                                }
                        }
                        break;
                    }
                case "OnStateChanged":
                    {
                        switch (e.Param)
                        {
                            case "AttachAppFinished":
                                {
                                    if (CurrentState.ExternalPageDisplayed)
                                    {
                                        CurrentState.CurrentShowState = "partial";
                                    }
                                    break;
                                }
                            default:
                                {
                                    break;
                                }
                        }
                        break;
                    }
                default:
                    {
                        break;
                    }
            }
        }

        /// <summary>
        /// Does nothing unless the window has focus or a tile to focus is given. Otherwise it
        /// enters Home mode, opens the sidebar and moves focus there.
        /// </summary>
        public void SetFocusToSideBar(string focusTile = null, bool withAni = true)
        {
            hideTimer.Stop();
            if (CurrentState.WindowFocused || focusTile != null)
            {
                ChangeMode(FullView.Type.Home, withAni);
                ShowSideBar(withAni && CurrentState.Shown);
                homeController.SetFocusToSideBar(focusTile);
            }
        }

        /// <summary>
        /// The category page is laid out again after every spread run, whether the sidebar opened
        /// or folded.
        /// </summary>
        private void OnSpreadAniFinished(object sender, EventArgs e)
        {
            categoryPageLayout.UpdateLayout();
        }

        /// <summary>
        /// Returns at once if titles are already shown, so repeat calls do not restart the
        /// animation. The preview source is stopped before the page layouts move aside.
        /// </summary>
        private void ShowSideBar(bool withAni = true)
        {
            FSLogger.Debug(string.Format("withAni={0} showTitle status={1}", withAni, homeController.ShowTitle));

            if (homeController.ShowTitle)
            {
                return;
            }

            FSAVMuteControl.GetInstance().StopPreviewSource();

            if (spreadAnimation.State == Animation.States.Playing)
            {
                spreadAnimation.Stop();
                spreadAnimation.Clear();
            }

            homeController.ShowTitle = true;
            // In left-to-right layouts the category page moves right by the spread width and the
            // system page by the extended width. In right-to-left layouts both offsets are
            // negated.
            int categoryOffsetX = SystemProperty.Instance.UIDirection == UIDirection.LTR ? GUIDef.SIDEBAR_SPREAD_WIDTH : -GUIDef.SIDEBAR_SPREAD_WIDTH;
            int systemOffsetX = SystemProperty.Instance.UIDirection == UIDirection.LTR ? GUIDef.SIDEBAR_EXTENDED_WIDTH : -GUIDef.SIDEBAR_EXTENDED_WIDTH;

            // The animation runs only when requested and the view is shown. Otherwise the offsets
            // are set directly, so a hidden view never plays a spread animation.
            if (withAni && CurrentState.Shown)
            {
                spreadAnimation.AnimateTo(categoryPageLayout, "UnitPositionX", categoryOffsetX, 0, 500, GUIDef.ALPHAFUNCTION_FLUX_BASIC);
                spreadAnimation.AnimateTo(systemPageLayout, "UnitPositionX", systemOffsetX, 0, 500, GUIDef.ALPHAFUNCTION_FLUX_BASIC);
                spreadAnimation.Play();
            }
            else
            {
                categoryPageLayout.UnitPositionX = categoryOffsetX;
                systemPageLayout.UnitPositionX = systemOffsetX;
            }

            homeController.ShowTitles(withAni && CurrentState.Shown);

            GUIDef.SendBpiEvent(BPIEvent.SideBarOpen);
        }

        /// <summary>
        /// The system controller is shown and the window accepts focus before FocusTo is tried. If
        /// FocusTo fails, a failed page-load event is sent and the mode is left unchanged. If it
        /// succeeds, the view switches to System mode.
        /// </summary>
        public void SetFocusToSystem(bool defaultFocus = false, Tile focusTile = null, bool withAni = true)
        {
            FSLogger.Debug(string.Format("SetFocusToSystem : defaultFocus {0}, focusTileID : {1}", defaultFocus, focusTile?.ID));
            hideTimer.Stop();
            Window.Instance.SetAcceptFocus(true);

            systemController.OnShow(true);

            // The shown state becomes "full" whenever an external page is displayed, even if the
            // focus attempt below fails.
            if (CurrentState.ExternalPageDisplayed)
            {
                CurrentState.CurrentShowState = "full";
            }

            if (!systemController.FocusTo(focusTile))
            {
                FSLogger.Info("Fail SetFocusToSystem");
                ViewEventHandler.GetInstance().SendViewEvent(ViewEvent.PageLoadFinished, false);
            }
            else
            {
                FSLogger.Info("Success SetFocusToSystem");
                ChangeMode(FullView.Type.System, withAni);
            }
        }

        /// <summary>
        /// Enters Home mode, hides the system area and folds the sidebar before focus moves. Focus
        /// goes either to an attached external app or to a local tile. The home controller is
        /// always told at the end whether a system page exists.
        /// </summary>
        public void SetFocusToPage(bool defaultFocus = false, string focusTileID = null, bool withAni = true)
        {
            hideTimer.Stop();
            homeController.UpdateSelectIndex();
            ChangeMode(FullView.Type.Home, withAni);
            systemController.OnHide();

            HideSideBar(withAni);

            FSLogger.Debug(string.Format("ExternalPageDisplayed - {0}", CurrentState.ExternalPageDisplayed));

            // External path: it needs a non-blank app ID and a successful ping. Then the app is
            // attached, local focus is cleared, and a focus transfer is sent with the tile ID, or
            // else "default" or an empty string. If the ping fails, nothing is attached or
            // focused.
            if (CurrentStateManager.SelectedPageTile != null && CurrentState.ExternalPageDisplayed)
            {
                string id = homeController.GetAppID();
                if (!string.IsNullOrWhiteSpace(id))
                {
                    if (Singleton.Resolve<FocusMessageManager>().CheckPing(id))
                    {
                        homeController.AttachApp();
                        FocusManager.Instance.ClearFocus();
                        CurrentState.FocusedTile = null;

                        if (!System.String.IsNullOrWhiteSpace(focusTileID))
                        {
                            Singleton.Resolve<FocusMessageManager>().SendMessage(id, FocusMessageManager.MessageType.FocusTransfer, focusTileID);
                        }
                        else
                        {
                            Singleton.Resolve<FocusMessageManager>().SendMessage(id, FocusMessageManager.MessageType.FocusTransfer, defaultFocus ? "default" : "");
                        }

                        ViewEventHandler.GetInstance().SendViewEvent(ViewEvent.SetFocusState, new FocusState(FocusType.FocusTransferring));
                    }
                }
            }
            else
            {
                homeController.HideLoading();

                Window.Instance.SetAcceptFocus(true);
                // Local path: the tile is looked up by ID. If none is found, the default focus
                // tile is used only when defaultFocus is set; otherwise null goes to AutoFocus.
                Tile tile = vm.GetTile(focusTileID);
                if (tile == null)
                {
                    tile = defaultFocus ? vm.DefaultFocusTile() : null;
                }

                FSLogger.Debug("found layer = " + tile?.ID);
                homeController.AutoFocus(tile, withAni);
            }
            homeController.SetFocusToPage(systemController.HasSystemPage());
        }

        /// <summary>
        /// Mirror of ShowSideBar: returns early when titles are already hidden and otherwise moves
        /// both page layouts back to zero, animated only when requested and the view is shown.
        /// </summary>
        public void HideSideBar(bool withAni = true)
        {
            FSLogger.Debug(string.Format("withAni={0} showTitle status={1}", withAni, homeController.ShowTitle));

            if (!homeController.ShowTitle)
            {
                return;
            }

            if (spreadAnimation.State == Animation.States.Playing)
            {
                spreadAnimation.Stop();
                spreadAnimation.Clear();
            }

            homeController.ShowTitle = false;

            if (withAni && CurrentState.Shown)
            {
                spreadAnimation.AnimateTo(categoryPageLayout, "UnitPositionX", 0, 0, 500, GUIDef.ALPHAFUNCTION_FLUX_BASIC);
                spreadAnimation.AnimateTo(systemPageLayout, "UnitPositionX", 0, 0, 500, GUIDef.ALPHAFUNCTION_FLUX_BASIC);
                spreadAnimation.Play();
            }
            else
            {
                categoryPageLayout.UnitPositionX = 0;
                systemPageLayout.UnitPositionX = 0;
            }

            homeController.HideTitles(withAni && CurrentState.Shown);

            GUIDef.SendBpiEvent(BPIEvent.SidebarClose);
        }

        /// <summary>
        /// Skipped when in Partial mode, the page is already the current tile and loading has
        /// completed. Then only the focused tile is synced, and the completion event is queued if a
        /// notify is requested. Otherwise it enters Home mode and switches to the page; an unknown
        /// pageID passes a null tile.
        /// </summary>
        internal void SwitchPage(string pageID, bool IsNeedNotify = false, bool callByResume = false)
        {
            hideTimer.Stop();
            if (CurrentState.CurrentMode == ShowMode.Partial && (pageID == vm.GetCurrentTile()?.ID) && homeController.LoadPageComplteted())
            {
                if (pageID != vm.GetFocusedTile()?.ID)
                {
                    FSLogger.Info("set focused tile " + pageID);
                    vm.SetFocusedTile(vm.GetCurrentTile());
                }
                FSLogger.Debug("Skip SwitchPage.");
                if (IsNeedNotify)
                {
                    FSEventManager.Send(o => { CurrentState.PageLoadingCompletedInvoke(); }, null, FSEventManager.Priority.Normal);
                }
            }
            else
            { 
                ChangeMode(FullView.Type.Home);

                // On resume the home controller is hidden first, so the switch below starts from a
                // hidden state.
                if (callByResume)
                {
                    homeController.OnHide();
                }

                TileViewModel tvm = vm.GetTileViewModel(pageID);

                FSLogger.Info(string.Format("extPage:{0} switchTVMType:{1}", CurrentState.ExternalPageDisplayed, tvm?.Type));
                // Leaving an external page for a page that is not an "ExtPageLayer" gives focus
                // back to this window, because the next page is drawn here.
                if (CurrentState.ExternalPageDisplayed && tvm?.Type != "ExtPageLayer")
                {
                    FSLogger.Debug("accept focus");
                    Window.Instance.SetAcceptFocus(true);
                }

                homeController.SwitchPage(tvm?.Tile);
            }
        }

        /// <summary>
        /// Works only for tiles whose page can be found through the view model; otherwise it logs
        /// and returns false. A successful move folds the sidebar without animation and hides the
        /// system page if there is one.
        /// </summary>
        public override bool RequestMove(Tile tile, bool timeout = false)
        {
            bool res = false;

            hideTimer.Stop();

            Tile parent = vm.GetPageByLeaf(tile);

            if (parent != null)
            {
                res = homeController.RequestMove(tile, timeout);
                if (res)
                {
                    HideSideBar(false);
                    if (systemController.HasSystemPage())
                    {
                        systemController.OnHide();
                    }
                }
            }
            else
            {
                FSLogger.Error("Cannot found " + tile?.ID + "'s Category Tile!!");
            }

            return res;
        }

        public override bool RequestMenu(Tile tile)
        {
            hideTimer.Stop();
            return homeController.RequestMenu(tile);
        }

        public override bool CancelMoveMode()
        {
            hideTimer.Stop();
            return homeController.CancelMoveMode();
        }

        public void OnDimStateChanged(bool isDim)
        {
            homeController.OnDimStateChanged(isDim);
        }

        public override void Start()
        {
        }

        /// <summary>
        /// The system controller receives the transition before the home controller.
        /// </summary>
        public override void OnFocusTransition(FocusState oldFocus, FocusState newFocus, bool animate)
        {
            systemController.OnFocusTransition(oldFocus, newFocus, animate);
            homeController.OnFocusTransition(oldFocus, newFocus, animate);
        }

        public override void Stop(bool keepVM)
        {
        }

        /// <summary>
        /// Tears down in order: the focus-message subscription, the controllers, the loading view,
        /// layout event handlers and the spread animation. The root layouts are removed from the
        /// default layer before being disposed, then the page layouts and the hide timer are
        /// disposed. No other method may be called afterwards, because the controllers and layouts
        /// are null.
        /// </summary>
        public override void OnDestroy()
        {
            Singleton.Resolve<FocusMessageManager>().FocusMessageEvent -= new EventHandler<FocuseMessageEventArgs>(OnFocusMessageRecieved);

            homeController.SetBGColorChip -= SetBGColor;
            homeController.OnDestroy();
            homeController = null;

            onSelectLoadingView.DestroyItems();
            onSelectLoadingView = null;

            systemController.OnDestroy();
            systemController = null;

            categoryRootLayout.UIDirectionChangedEvent -= UIDirectionChangedEvent;
            systemRootLayout.UIDirectionChangedEvent -= UIDirectionChangedEvent;
            categoryRootLayout.LandscapeHandler -= OnAngleChanged;
            categoryRootLayout.PortraitHandler -= OnAngleChanged;

            categoryRootLayout.UpdateLayoutEventHandler -= UpdateRootLayout;
            systemRootLayout.UpdateLayoutEventHandler -= UpdateRootLayout;

            spreadAnimation.Finished -= new EventHandler(OnSpreadAniFinished);
            EraseUtil.DisposeAndEraseAni(ref spreadAnimation);

            Window.Instance.GetDefaultLayer().Remove(categoryRootLayout);
            EraseUtil.DisposeAndEraseLayout(ref categoryRootLayout);

            Window.Instance.GetDefaultLayer().Remove(systemRootLayout);
            EraseUtil.DisposeAndEraseLayout(ref systemRootLayout);

            Window.Instance.GetDefaultLayer().Remove(sidebarRootLayout);
            EraseUtil.DisposeAndEraseLayout(ref sidebarRootLayout);

            EraseUtil.DisposeAndEraseLayout(ref systemPageLayout);
            EraseUtil.DisposeAndEraseLayout(ref sidebarPageLayout);
            EraseUtil.DisposeAndEraseLayout(ref categoryPageLayout);

            EraseUtil.DisposeAndEraseTimer(ref hideTimer);
        }

        public void ShowOnSelectLoading(Tile tile)
        {
            onSelectLoadingView.Show(tile);
        }

        public void HideOnSelectLoading()
        {
            onSelectLoadingView.Hide();
        }

        /// <summary>
        /// Waking from standby puts the home page back to its first state (the other copy's
        /// HomeController.InitState; this HomeController resets its views to the default focus).
        /// </summary>
        public void PageInitState()
        {
            homeController.ResetViews();
        }

        /// <summary>
        /// Always returns false without changing focus.
        /// </summary>
        public override bool SetFocus(bool defaultFocus, Tile curr, bool withAni)
        {
            return false;
        }

        public override void OnStateChanged(string state, object param1, object param2 = null)
        {
        }

        /// <summary>
        /// Both controllers are told, because each draws its own tiles.
        /// </summary>
        public void OnHighContrastChanged()
        {
            homeController.OnHighContrastChanged();
            systemController.OnHighContrastChanged();
        }

        public void OnMoveModeChanged(bool start)
        {
            homeController.OnMoveModeChanged(start);
        }

        public void OnEnlargeChanged()
        {
            homeController.OnEnlargeChanged();
            systemController.OnEnlargeChanged();
        }

        /// <summary>
        /// A window narrower than 136 units counts as portrait. For example, a width of 135 gives
        /// true and 136 gives false.
        /// </summary>
        private void CheckPortraitMode()
        {
            if (GUIDef.WINDOW_UNIT_WIDTH < 136)
                CurrentState.PortraitMode = true;
            else
                CurrentState.PortraitMode = false;

            FSLogger.Debug(string.Format("CurrentState.PortraitMode = {0}", CurrentState.PortraitMode));
        }

        /// <summary>
        /// Picks the controller by the Name set in CreateViews, so renaming either root layout
        /// stops its controller from being told. Page positions are recomputed for any FluxView
        /// sender.
        /// </summary>
        private void UpdateRootLayout(object sender, EventArgs e)
        {
            var layout = sender as FluxView;
            if (layout != null)
            {
                var name = layout.Name;
                FSLogger.Debug("UpdateRootLayout " + name);
                if (name == "categoryRootLayout")
                {
                    homeController.OnAngleChanged();
                }
                else if (name == "systemRootLayout")
                {
                    systemController.OnAngleChanged();
                }

                UpdateLayoutPosition();
            }
        }

    }
}
