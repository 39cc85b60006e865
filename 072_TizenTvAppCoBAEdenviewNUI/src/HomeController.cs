/*
 * Runs the sidebar of a home screen and starts page switches from it. CreateController builds the
 * sidebar views and a SideBarListV whose data comes through a SideBarListBridge. ResetViews and
 * the OnUpdateItem, OnInsertTile and OnRemoveItem handlers fill that bridge from a FullViewModel.
 * A click is routed by the tile's Type, and page tiles are handed to a CategoryController. For
 * external app pages, the selected tile's app window is attached below or detached from the home
 * window, based on CheckPing results and app state events. The remembered focus position
 * (lastFocusGroupIndex/lastFocusItemIndex), isInitialized and the shared CurrentState flags,
 * chiefly ExternalPageDisplayed, tie these paths together, and CreateController must succeed
 * before the other members are used.
 */
using System;
using System.Collections.Generic;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.TV.Application;
using Tizen.TV.FLUX;
using Tizen.TV.FLUX.Component;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.ViewPlugin;
using Tizen.TV.Service.ViewPlugin.Common;
using Tizen.TV.Service.ViewPlugin.Page;
using Tizen.TV.System.SysEvent;

namespace Tizen.Tv.App.CoBA.Edenview.NUI
{
    internal class HomeController : PageControllerBase
    {
        /// <summary>
        /// Target height for group 0 of the list. UpdateGroupGap subtracts the summed heights of
        /// the loaded group 0 views from this value and uses the result as the gap between groups,
        /// but only when the result is positive.
        /// </summary>
        private static readonly int DEFAULT_LIST_HEIGHT = 65;

        /// <summary>
        /// Chooses the visuals applied after ResetViews and OnInsertTile: true applies ShowTitles
        /// (focused visuals) to every loaded item view, false applies HideTitles (normal visuals).
        /// </summary>
        internal bool ShowTitle { get; set; } = false;

        /// <summary>
        /// Data source for baseList. It starts empty, is reloaded from parentVM in ResetViews and
        /// is changed one item at a time by the update, insert and remove handlers. Its group and
        /// item counts bound every loop over loaded views in this class.
        /// </summary>
        private SideBarListBridge bridge = null;
        private SideBarListV baseList = null;
        private Layout sideBarLayout = null;
        private Layout sidebarBGLayout = null;
        private Layout contentBGLayout = null;
        private Layout dimLayout = null;
        private Layout categoryLayout = null;
        private Layout vendorImageLayout = null;
        private TileView vendorTileView = null;
        private FullViewModel parentVM = null;
        private CategoryController categoryController = null;
        /// <summary>
        /// Remembered sidebar focus position, restored by FocusTimerTick. Inserts and removes
        /// before it in the same group shift it so that it keeps pointing at the same item.
        /// </summary>
        private int lastFocusGroupIndex = 0;
        private int lastFocusItemIndex = 0;
        /// <summary>
        /// Zero-size focusable component that holds key focus right after SetFocusToSideBar, until
        /// the timer moves focus onto a real list item.
        /// </summary>
        private Component dummyComponent = null;
        private Timer dummyFocusTimer = null;
        private FluxAnimation hideAnimation = null;
        /// <summary>
        /// Mirrors whether the list holds focus; set by ListFocusGained and cleared by
        /// ListFocusLost. OnListEvent and SetFocusToSideBar(string) check it.
        /// </summary>
        private bool focused = false;
        /// <summary>
        /// Set on the first termination of the shown external app and cleared when that app reports
        /// FOREGROUND. While it is set, a further termination switches to the media tile instead of
        /// reselecting the current tile.
        /// </summary>
        private bool requestLaunch = false;
        /// <summary>
        /// Becomes true once the first page has been chosen, either in SwitchPage(null) or when the
        /// init timer finds that the default tile is the media tile. Before that, OnShow forces
        /// SwitchPage(null), and the default click branch loads the page with different arguments.
        /// </summary>
        private bool isInitialized = false;
        private Timer initTimer = null;
        /// <summary>
        /// Preset from the latest PageChanged call, null included. OnInsertTile reapplies it to
        /// system tile views inserted later.
        /// </summary>
        private string lastSystemColorPreset = null;

        /// <summary>
        /// Raised with "CC_BG200" when an external app page is in front, and with null from
        /// DetachApp when the app is detached.
        /// </summary>
        internal event Action<string> SetBGColorChip;
        /// <summary>
        /// Raised with the group and item index each time a sidebar item gets focus and its tile
        /// view model is found.
        /// </summary>
        internal event Action<int, int> ListFocusChanged;


        // Constructor: HomeController
        public HomeController() { }

        /// <summary>
        /// Builds the view tree inside secendParent: sideBarLayout holds categoryLayout (the list
        /// and the vendor logo slot) and the dummy focus component, and parent becomes the content
        /// area given to the CategoryController. Most other members dereference the fields set here
        /// without checks.
        /// </summary>
        internal override void CreateController(ListViewModel vm, object parent, object secendParent)
        {
            parentVM = vm as FullViewModel;
            contentBGLayout = parent as Layout;
            sidebarBGLayout = secendParent as Layout;

            // If vm is not a FullViewModel or either parent is not a Layout, the method logs and
            // returns, and every view field stays null.
            if (parentVM == null || sidebarBGLayout == null || contentBGLayout == null)
            {
                FSLogger.Exception(new Exception("parentVM == null || sidebarBGLayout == null || contentBGLayout == null !!!!"));
                return;
            }

            // The sidebar starts at the folded width. Its height fills the parent and there is no
            // gap between its children.
            sideBarLayout = new Layout(LayoutTypes.Linear)
            {
                Name = "sideBarLayout",
                UnitSize = new UnitSize(GUIDef.SIDEBAR_FOLDED_WIDTH, GUIDef.WINDOW_HEIGHT),
            };
            sideBarLayout.LayoutParam.ItemGap = 0;
            sideBarLayout.LayoutParam.WidthResizePolicy = ResizePolicyTypes.FIXED;
            sideBarLayout.LayoutParam.HeightResizePolicy = ResizePolicyTypes.FILL_TO_PARENT;
            sidebarBGLayout.Add(sideBarLayout);
            // Keeps the sidebar drawn above any other children of sidebarBGLayout.
            sideBarLayout.RaiseToTop();

            // CATEGORY
            categoryLayout = new Layout(LayoutTypes.Linear)
            {
                UnitSize = new UnitSize(GUIDef.SIDEBAR_EXTENDED_WIDTH, GUIDef.WINDOW_UNIT_HEIGHT),
                LayoutParam = {
                    HeightResizePolicy = ResizePolicyTypes.FILL_TO_PARENT,
                    WidthResizePolicy = ResizePolicyTypes.FIXED,
                    Padding = { Top = CurrentState.PortraitMode ? 24 : 2},
                    ItemGap = 0
                }
            };
            sideBarLayout.Add(categoryLayout);

            // Dummy component to get focus.
            dummyComponent = new Tizen.TV.FLUX.Component.Component()
            {
                Focusable = true,
                UnitSize = new UnitSize(0, 0),
                BackgroundColor = Tizen.NUI.Color.Transparent
            };
            // The dummy is a zero-size child of the sidebar, so it can take focus without showing
            // anything.
            sideBarLayout.Add(dummyComponent);
            dummyComponent.KeyEvent += OnDummyKeyEvent;
            // SetFocusToSideBar starts this 500 ms timer. FocusTimerTick returns false, so each
            // Start gives a single tick that moves focus from the dummy to the remembered item.
            dummyFocusTimer = new Timer(500);
            dummyFocusTimer.Tick += FocusTimerTick;

            // Vertical list named "Category" at the extended sidebar width. Its height follows the
            // parent.
            baseList = new SideBarListV("Category")
            {
                UnitSize = new UnitSize(GUIDef.SIDEBAR_EXTENDED_WIDTH, GUIDef.WINDOW_UNIT_HEIGHT),
                LayoutParam = {
                    HeightResizePolicy = ResizePolicyTypes.PARENT,
                    WidthResizePolicy = ResizePolicyTypes.FIXED,
                }
            };
            // List clicks, key presses and focus events all come back into this controller through
            // the handlers below.
            baseList.ItemClickEvent += OnItemClickEvent;
            baseList.KeyEvent += OnKeyEvent;
            baseList.ListEvent += OnListEvent;
            categoryLayout.Add(baseList);
            // The bridge starts with no groups and no items, and ResetViews supplies the data. The
            // two delegates let the bridge resolve a component's view model and the total item
            // count through parentVM.
            bridge = new SideBarListBridge(new List<List<TileViewModel>>(), new List<TileViewModel>())
            {
                GetTileViewModelByComponent = GetTileViewModelByComponent,
                GetTotalItemCount = GetTotalItemCount,
            };

            baseList.SetBridge(bridge);

            // Square slot at the folded sidebar width below the list. ShowVendorLogo adds the logo
            // tile into it the first time a logo exists.
            vendorImageLayout = new Layout()
            {
                UnitSize = new UnitSize(GUIDef.SIDEBAR_FOLDED_WIDTH, GUIDef.SIDEBAR_FOLDED_WIDTH),
                Focusable = false
            };
            vendorImageLayout.LayoutParam.HeightResizePolicy = ResizePolicyTypes.FIXED;
            vendorImageLayout.LayoutParam.WidthResizePolicy = ResizePolicyTypes.FIXED;

            categoryLayout.Add(vendorImageLayout);

            // The CategoryController receives the content layout. Page switching, loading and most
            // page-level overrides in this class are forwarded to it.
            categoryController = new CategoryController();
            categoryController.CreateController(parentVM, contentBGLayout, null);

            // App state and termination events are subscribed inside an FSParallelThread task
            // instead of directly. OnDestroy removes both subscriptions.
            FSParallelThread.Task((object o) =>
            {
                AppManagerExtension.appStateChanged += OnAppStateChanged;
                Applications.ApplicationManager.ApplicationTerminated += ApplicationTerminated;
                return null;
            }, null, false, 5000);

            // Lays out the sidebar first so that loaded views have sizes before the group gap is
            // computed. UpdateGroupGap returns early while the bridge has no groups.
            sidebarBGLayout.UpdateLayout();
            UpdateGroupGap();

            // Logo changes from the view model refresh or remove the vendor logo through
            // UpdateVendorLogo.
            parentVM.VendorLogoChangedEventHandler += OnVendorLogoChangedEventHandler;
        }

        /// <summary>
        /// Only loaded views in group 0 are summed. A category tile adds its height, a system tile
        /// adds its height plus the list's divider gap, and an unloaded item adds nothing. Example:
        /// two category tiles of height 20 give 40, so the gap is 65 - 40 = 25. When the sum is 65
        /// or more, the current GroupGap is kept. The list is laid out again only when the gap
        /// actually changes.
        /// </summary>
        private void UpdateGroupGap()
        {
            if (bridge.GetGroupCount() < 1)
            {
                return;
            }
            int groupHeight = 0;
            for (int i = 0; i < bridge.GetItemCount(0); i++)
            {
                var tileView = baseList.GetLoadedItemView(0, i) as CategoryTileView;
                if (tileView != null)
                {
                    groupHeight += tileView.UnitSizeHeight;
                }
                else
                {
                    var systemTileView = baseList.GetLoadedItemView(0, i) as SystemTileView;
                    if (systemTileView != null)
                    {
                        groupHeight += systemTileView.UnitSizeHeight + baseList.ItemDividerGap;
                    }
                }
            }

            int groupGap = DEFAULT_LIST_HEIGHT - groupHeight;
            FSLogger.Debug($"GroupHeight = {groupHeight}, groupGap = {groupGap}");
            if (groupGap > 0 && baseList.GroupGap != groupGap)
            {
                baseList.GroupGap = groupGap;
                baseList.UpdateLayout();
            }
        }

        /// <summary>
        /// Acts only while an external page is shown and the terminated app is the selected tile's
        /// app. The first termination sets requestLaunch and asks to select the current tile again.
        /// A termination while requestLaunch is still set switches to the media tile. Either way,
        /// focus is then sent to the sidebar.
        /// </summary>
        private void ApplicationTerminated(object sender, Applications.ApplicationTerminatedEventArgs e)
        {
            if (CurrentState.ExternalPageDisplayed && GetAppID() != null && GetAppID() == e?.ApplicationRunningContext?.ApplicationId)
            {
                FSLogger.Info($"TerminatedApp[{e?.ApplicationRunningContext?.ApplicationId}], requestLaunch = {requestLaunch}");
                if (!requestLaunch)
                {
                    requestLaunch = true;
                    // send message to my self to go previous page
                    ViewEventHandler.GetInstance().SendViewEvent(ViewEvent.CHANGE_SIDEBAR_TILE, CurrentStateManager.SelectedPageTile.ID);
                }
                else
                {
                    ViewEventHandler.GetInstance().SendViewEvent(ViewEvent.CHANGE_SIDEBAR_TILE, GUIDef.MEDIA_TILE_ID);
                }
                ViewEventHandler.GetInstance().SendViewEvent(ViewEvent.FOCUS_SIDEBAR, true);
            }
        }

        /// <summary>
        /// Runs only while the sidebar has focus and the window is focused. If the remembered
        /// item's view is loaded, focus goes to it. Otherwise the position is taken from parentVM's
        /// focused tile, or falls back to (0, 0) when that tile has no position. Returning false
        /// stops the timer after this one tick.
        /// </summary>
        private bool FocusTimerTick(object o, Timer.TickEventArgs args)
        {
            if (CurrentState.IsFocused(FocusType.SideBar) && CurrentState.WindowFocused)
            {
                FSLogger.Debug($"lastFocusGroupIndex = {lastFocusGroupIndex}, lastFocusItemIndex = {lastFocusItemIndex}");

                var tileView = baseList.GetLoadedItemView(lastFocusGroupIndex, lastFocusItemIndex) as SideBarItemTileView;
                if (tileView != null)
                {
                    baseList.SetFocusTo(lastFocusGroupIndex, lastFocusItemIndex);
                }
                else
                {
                    ListViewModel.Position position = parentVM.GetPosition(parentVM.GetFocusedTile());
                    if (position != null)
                    {
                        lastFocusGroupIndex = position.Group;
                        lastFocusItemIndex = position.Item;
                    }
                    else
                    {
                        lastFocusGroupIndex = 0;
                        lastFocusItemIndex = 0;
                    }
                    baseList.SetFocusTo(lastFocusGroupIndex, lastFocusItemIndex);
                    FSLogger.Debug($"new - lastFocusGroupIndex = {lastFocusGroupIndex}, lastFocusItemIndex = {lastFocusItemIndex}");
                }
            }
            return false;
        }

        /// <summary>
        /// For a non-blank id, the app first gets an "AttachWindow" command message, and then its
        /// window is placed below the NEXTHOME_APP_ID window. Exceptions are logged and swallowed,
        /// so callers go on with their next steps.
        /// </summary>
        private void AttachWindowBelow(string appID)
        {
            try
            {
                if (!string.IsNullOrWhiteSpace(appID))
                {
                    FSLogger.Info("Attach window " + appID);
                    Singleton.Resolve<FocusMessageManager>().SendMessage(appID, FocusMessageManager.MessageType.COMMAND, "AttachWindow");
                    Applications.ApplicationManager.AttachWindowBelow(GUIDef.NEXTHOME_APP_ID, appID);
                }
            }
            catch (Exception e)
            {
                FSLogger.Error(e.Message + " " + e.StackTrace);
            }
        }

        /// <summary>
        /// Same pattern as AttachWindowBelow: blank ids are ignored, and exceptions are logged and
        /// swallowed.
        /// </summary>
        private void DetachWindow(string appID)
        {
            try
            {
                if (!string.IsNullOrWhiteSpace(appID))
                {
                    FSLogger.Info("Detach window " + appID);
                    Applications.ApplicationManager.DetachWindow(appID);
                }
            }
            catch (Exception e)
            {
                FSLogger.Error(e.Message + " " + e.StackTrace);
            }
        }

        /// <summary>
        /// Only stops a pending dummy focus timer, so a queued restore of the remembered item
        /// cannot override the selection made by the caller.
        /// </summary>
        internal void UpdateSelectIndex()
        {
            dummyFocusTimer.Stop();
        }
        /// <summary>
        /// The updated tile can change a view's height, so the group gap is computed again after
        /// the bridge update.
        /// </summary>
        public void OnUpdateItem(int groupIndex, int itemIndex, TileViewModel tile)
        {
            FSLogger.Debug($"Update item groupIndex={groupIndex} itemIndex={itemIndex}");
            bridge.Update(groupIndex, itemIndex, tile, true);
            FSLogger.Debug($"Update item done");
            UpdateGroupGap();
        }
        /// <summary>
        /// After the insert, the title visuals are reapplied to all loaded items, the gap is
        /// recomputed, and the last preset is pushed to the new item if it is a system tile.
        /// Example: with focus at item 3 of group 0, an insert at 1 moves the remembered item to 4.
        /// An insert at 3 leaves it at 3, because the check is strictly greater.
        /// </summary>
        public void OnInsertTile(int groupIndex, int itemIndex, TileViewModel tile)
        {
            FSLogger.Debug($"Insert item groupIndex={groupIndex} itemIndex={itemIndex}");
            bridge.InsertItem(groupIndex, itemIndex, tile, true);
            if (ShowTitle)
            {
                ShowTitles(false);
            }
            else
            {
                HideTitles(false);
            }
            UpdateGroupGap();
            SetSystemColorPreset(groupIndex, itemIndex);
            if (lastFocusGroupIndex == groupIndex && lastFocusItemIndex > itemIndex)
            {
                FSLogger.Info($"move focus {lastFocusItemIndex} ->{lastFocusItemIndex + 1}");
                lastFocusItemIndex++; // move focus
            }
        }
        /// <summary>
        /// Example: with focus at item 3 of group 0, removing item 1 gives 2. Removing item 3
        /// itself keeps 3, which now points at the item that followed it.
        /// </summary>
        public void OnRemoveItem(int groupIndex, int itemIndex)
        {
            FSLogger.Debug($"Remove item groupIndex={groupIndex} itemIndex={itemIndex}");
            bridge.Remove(groupIndex, itemIndex, true, true);
            UpdateGroupGap();
            if (lastFocusGroupIndex == groupIndex && lastFocusItemIndex > itemIndex)
            {
                FSLogger.Info($"move focus {lastFocusItemIndex} ->{lastFocusItemIndex - 1}");
                lastFocusItemIndex--; // move focus
            }
        }

        private void OnItemClickEvent(object sender, Tizen.TV.FLUX.Component.ListBase.ItemClickEventArgs e)
        {
            FSLogger.Debug($"OnItemClickEvent Group = {e.GroupIndex}, item = {e.ItemIndex}");
            OnItemClick(e.GroupIndex, e.ItemIndex);
        }

        internal override void OnMoveModeChanged(bool start)
        {
            categoryController.OnMoveModeChanged(start);
        }

        /// <summary>
        /// Dimming creates the overlay once. The overlay uses the "CC_Dim50" chip, fills the
        /// sidebar and is raised above its content. A repeated dim call finds dimLayout set and
        /// adds nothing. Undimming disposes the overlay and nulls the field. The CategoryController
        /// is told in both cases.
        /// </summary>
        internal override void OnDimStateChanged(bool isDim)
        {
            if (isDim)
            {
                if (dimLayout == null && sideBarLayout != null)
                {
                    dimLayout = new Layout(LayoutTypes.Free)
                    {
                        ThemeBackgroundColorChip = "CC_Dim50",
                        UnitSize = sideBarLayout.UnitSize,
                        PositionUsesPivotPoint = true,
                        ParentOrigin = ParentOrigin.Center,
                        PivotPoint = PivotPoint.Center,
                    };

                    dimLayout.LayoutParam.WidthResizePolicy = ResizePolicyTypes.FILL_TO_PARENT;
                    dimLayout.LayoutParam.HeightResizePolicy = ResizePolicyTypes.FILL_TO_PARENT;
                    sideBarLayout.Add(dimLayout);
                    dimLayout.RaiseToTop();
                    dimLayout.UpdateLayout();
                }
            }
            else
            {
                EraseUtil.DisposeAndErase(ref dimLayout);
            }

            categoryController.OnDimStateChanged(isDim);
        }

        /// <summary>
        /// The bridge is reloaded from parentVM's full data and group lists, and the title visuals
        /// are reapplied. The init timer is created only once and only before initialization.
        /// </summary>
        public void ResetViews(bool needDefaultFocus = true, TileViewModel defaultFocus = null)
        {
            FSLogger.Debug($"ResetViews data={TileUtils.Describe(parentVM.GetDataList())}");
            IReadOnlyList<IReadOnlyList<TileViewModel>> dataLists = parentVM.GetDataList();
            IReadOnlyList<TileViewModel> groups = parentVM.GetGroupList();
            bridge.Reset(dataLists, groups);
            if (ShowTitle)
            {
                ShowTitles(false);
            }
            else
            {
                HideTitles(false);
            }
            if (!isInitialized)
            {
                if (initTimer == null)
                {
                    // 100 ms when ANDROID_TV_FLAG is set, otherwise 10000 ms. The tick picks the
                    // default focus tile and syncs system children. Only when that default is the
                    // media tile does it switch to it and mark the controller initialized. It
                    // returns false, so it ticks once.
                    initTimer = new Timer(GUIDef.ANDROID_TV_FLAG ? 100u : 10000u);
                    initTimer.Tick += (object source, Timer.TickEventArgs e) =>
                    {
                        Tile defaultTile = parentVM.DefaultFocusTile(true);
                        parentVM.SyncSystemChild();
                        if (defaultTile?.ID == GUIDef.MEDIA_TILE_ID)
                        {
                            SwitchPage(defaultTile);
                            isInitialized = true;
                        }
                        return false;
                    };
                    initTimer.Start();
                }
            }
            // The gap and the vendor logo are refreshed on every reset, whether or not
            // initialization happened.
            UpdateGroupGap();

            UpdateVendorLogo();
        }
        /// <summary>
        /// On the first show before initialization, SwitchPage(null) picks the default tile and
        /// completes initialization. The CategoryController always receives false for init.
        /// </summary>
        internal override void OnShow(bool withAni = true, bool init = false)
        {
            if (!isInitialized)
            {
                SwitchPage(null);
            }
            categoryController.OnShow(withAni, false);
        }
        internal override void LowMemory(bool lowMemory)
        {
            categoryController.LowMemory(lowMemory);
        }
        internal override void OnHide()
        {
            categoryController.OnHide();
        }

        /// <summary>
        /// Ignored unless an external page is shown and the event's process belongs to the selected
        /// tile's app.
        /// </summary>
        private void OnAppStateChanged(object sender, AppStateChangeEventArgs e)
        {
            if (!CurrentState.ExternalPageDisplayed)
            {
                return;
            }
            string packageName = null;
            try
            {
                packageName = Applications.ApplicationManager.GetAppId(e.Pid);
            }
            catch (Exception)
            {
                // An id lookup failure maps to "", which never matches the non-blank appID checked
                // below.
                packageName = "";
            }

            string appID = GetAppID();
            if (!string.IsNullOrWhiteSpace(appID) && appID.Equals(packageName))
            {
                FSLogger.Debug($"e.State {e.State}");
                switch ((AppStateExtension)e.State)
                {
                    case AppStateExtension.VISIBLE:
                        {
                            // For fast NI purpose
                            if (CurrentState.CurrentMode != ShowMode.ShowNextHome && CurrentState.CurrentMode != ShowMode.PreviewFocused && CurrentState.Shown)
                            {
                                // While home is shown in a mode other than ShowNextHome or
                                // PreviewFocused, the app window is detached and then attached
                                // below home again, so it goes back beneath the home window.
                                DetachWindow(appID);
                                AttachWindowBelow(appID);
                            }
                            break;
                        }
                    case AppStateExtension.FOREGROUND:
                        {
                            CurrentState.CurrentShowState = "partial";
                            SetBGColorChip?.Invoke("CC_BG200");

                            // FOREGROUND marks the app as running again, so a later termination is
                            // treated as a first termination.
                            requestLaunch = false;

                            // Change current state
                            CurrentState.PageLoadingCompletedInvoke();

                            break;
                        }
                    case AppStateExtension.BACKGROUND:
                        categoryController.DestroySwapPage();
                        // When the app goes to the background, the CategoryController's swap page
                        // is destroyed.
                        break;
                }
            }
        }
        /// <summary>
        /// Dispatches on the tile's Type. A missing view model or a blank Type is logged, and
        /// nothing else happens.
        /// </summary>
        public void OnItemClick(int groupIndex, int itemIndex)
        {
            TileViewModel tileViewModel = parentVM.GetTileViewModel(groupIndex, itemIndex);
            if (string.IsNullOrWhiteSpace(tileViewModel?.Type))
            {
                FSLogger.Error("Type is null");
                return;
            }
            FSLogger.Debug("Type = " + tileViewModel.Type);
            switch (tileViewModel.Type)
            {
                // Function tiles only reset the TVS window hint and forward the click to the view
                // model; no page is switched.
                case "SysGlobalFunc":
                case "MediaFunc":
                case "GlobalFunc":
                    // Run global function
                    CurrentState.WindowHintTvsState = "0";
                    parentVM.OnItemClick(groupIndex, itemIndex);
                    break;

                case "ExtPageLayer":
                    {
                        // Waits for the system D-Bus, with 10000 as the limit passed in. It then
                        // starts the focus message manager, reads the app id from the tile's
                        // UiExtension JSON, marks an external page as displayed and deactivates
                        // the AV source.
                        int ret = SysEvent.WaitDbusReady(SysEvent.BusType.SYSTEM_BUS, 10000);
                        FSLogger.Info($"Dbus Ready = {ret}, {SysEvent.IsDbusReady(SysEvent.BusType.SYSTEM_BUS)}");
                        Singleton.Resolve<FocusMessageManager>().Start();
                        var uiExtJson = tileViewModel.Tile?.CurrentElement?.UiExtension;
                        ExternalExtension extInfo = uiExtJson?.ToObject<ExternalExtension>();
                        CurrentState.ExternalPageDisplayed = true;
                        FSLogger.Debug("ExternalPageDisplayed = true");

                        FSAVMuteControl.GetInstance().DeactivateSource(true);

                        // The app answers the ping, so it is already running.
                        if (ExternalAppLaunchCompleted(extInfo?.app_id))
                        {
                            // For a tile other than the selected one, DetachApp runs before Switch
                            // and resolves the app to detach from SelectedPageTile at that moment.
                            // The new app is then sent FOCUSED, attached below home, and its page
                            // is loaded.
                            if (tileViewModel.Tile != CurrentStateManager.SelectedPageTile)
                            {
                                CurrentState.CurrentShowState = "full";
                                // Change current state
                                DetachApp();
                                categoryController.Switch(tileViewModel.Tile);

                                Singleton.Resolve<FocusMessageManager>().SendMessage(extInfo.app_id, FocusMessageManager.MessageType.FOCUSED, "");
                                AttachWindowBelow(extInfo.app_id);
                                categoryController.LoadPage(true, false);
                            }
                            else
                            {
                                // Selecting the same tile again only attaches the running app's
                                // window again.
                                AttachLaunchedApp();
                            }

                            CurrentState.WindowHintTvsState = "0";
                            parentVM.OnItemClick(groupIndex, itemIndex);
                            CurrentState.CurrentShowState = "partial";
                            SetBGColorChip?.Invoke("CC_BG200");
                        }
                        else
                        {
                            // The app is not answering yet. The window accepts focus, the
                            // currently selected app is detached if it answers, and the page is
                            // switched and loaded through the CategoryController.
                            parentVM.OnItemClick(groupIndex, itemIndex);
                            Window.Instance.SetAcceptFocus(true);
                            PrepareDetachPage();
                            if (tileViewModel.Tile?.ID != GUIDef.MEDIA_TILE_ID)
                            {
                                CurrentState.WindowHintTvsState = "0";
                            }
                            categoryController.Switch(tileViewModel.Tile);
                            categoryController.LoadPage(true, false);
                        }
                        break;
                    }

                case "SysMultiLayer":
                    parentVM.OnItemClick(groupIndex, itemIndex);
                    // System multi-layer tiles forward the click and show the sidebar; no page
                    // switch happens here.
                    ViewEventHandler.GetInstance().SendViewEvent(ViewEvent.SHOW_SIDEBAR, null);
                    break;

                default:
                    CurrentState.CurrentShowState = "full";
                    // DetachApp does work only while ExternalPageDisplayed is true, so it must run
                    // before the flag is cleared on the next line.
                    DetachApp();
                    CurrentState.ExternalPageDisplayed = false;
                    parentVM.OnItemClick(groupIndex, itemIndex);

                    if (tileViewModel.Tile?.ID != GUIDef.MEDIA_TILE_ID)
                    {
                        CurrentState.WindowHintTvsState = "0";
                    }
                    categoryController.Switch(tileViewModel.Tile);

                    // After initialization, the page loads with its first argument true unless the
                    // power state is STANDBY. The first load before initialization uses (false,
                    // true).
                    if (isInitialized)
                    {
                        var powerManager = new Tizen.TV.Service.CoBA.Common.FSPowerManager();
                        categoryController.LoadPage(powerManager.PowerState() != FSPowerManager.State.STANDBY, false);
                    }
                    else
                    {
                        categoryController.LoadPage(false, true);
                    }
                    break;
            }
        }

        /// <summary>
        /// Only an app that answers the ping is detached, and it is then sent FOCUSOUT followed by
        /// NOTFOCUSED.
        /// </summary>
        private void PrepareDetachPage()
        {
            var appID = GetAppID();
            if (ExternalAppLaunchCompleted(appID))
            {
                DetachWindow(appID);
                Singleton.Resolve<FocusMessageManager>().SendMessage(appID, FocusMessageManager.MessageType.FOCUSOUT, "");
                Singleton.Resolve<FocusMessageManager>().SendMessage(appID, FocusMessageManager.MessageType.NOTFOCUSED, "");
            }
        }

        internal override bool AutoFocus(Tile tile, bool withAni)
        {
            return categoryController.AutoFocus(tile, withAni);
        }

        /// <summary>
        /// Attaches the selected app's window again if it answers, marks the external page as
        /// displayed, focuses the sidebar and signals that page loading is complete.
        /// </summary>
        private void AttachLaunchedApp()
        {
            var appID = GetAppID();
            if(ExternalAppLaunchCompleted(appID))
            {
                AttachWindowBelow(appID);
                CurrentState.ExternalPageDisplayed = true;
                ViewEventHandler.GetInstance().SendViewEvent(ViewEvent.FOCUS_SIDEBAR, true);

                // Change current state
                CurrentState.PageLoadingCompletedInvoke();
            }
        }

        /// <summary>
        /// A native page always counts as loaded. An external page counts as loaded only once its
        /// app answers the ping.
        /// </summary>
        internal bool LoadPageComplteted()
        {
            if(CurrentState.ExternalPageDisplayed)
            {
                return ExternalAppLaunchCompleted(GetAppID());
            }
            return true;
        }

        /// <summary>
        /// A blank id returns false without pinging. Otherwise the result is the
        /// FocusMessageManager ping check for that app.
        /// </summary>
        private bool ExternalAppLaunchCompleted(string appID)
        {
            return !string.IsNullOrWhiteSpace(appID) && Singleton.Resolve<FocusMessageManager>().CheckPing(appID);
        }

        /// <summary>
        /// Parses the selected page tile's UiExtension JSON again on every call. Returns null when
        /// the tile, its element, the JSON or app_id is missing.
        /// </summary>
        internal string GetAppID()
        {
            var uiExtJson = CurrentStateManager.SelectedPageTile?.CurrentElement?.UiExtension;
            ExternalExtension extInfo = uiExtJson?.ToObject<ExternalExtension>();
            return extInfo?.app_id;
        }

        /// <summary>
        /// Consumes key-down events while the dummy holds focus, so key presses during the 500 ms
        /// wait are not handled elsewhere. Key-up events are not consumed.
        /// </summary>
        private bool OnDummyKeyEvent(object sender, Component.KeyEventArgs e)
        {
            FSLogger.Debug("OnDummyKeyEvent");
            return (e.Key.State == Key.StateType.Down);
        }

        /// <summary>
        /// Only key-down events are handled, and anything not consumed below returns false.
        /// </summary>
        private bool OnKeyEvent(object sender, View.KeyEventArgs args)
        {
            FSLogger.Debug($" OnKeyEvent");
            if (args.Key.State == Key.StateType.Down)
            {
                string key = args.Key.KeyPressedName;
                switch (key)
                {
                    case "Up":
                    case "Donw":
                        return true;
                    // Non-wheel Left and Right keys are always consumed, because FocusToPage
                    // returns true. Wheel events fall through to false.
                    case "Left":
                    case "Right":
                        if (!TVKeyExtension.IsWheelEvent(args.Key))
                        {
                            return FocusToPage(key);
                        }
                        break;
                    case "XF86Back":
                        if (CurrentState.IsFocused(FocusType.SideBar))
                        {
                            // While the shown external app does not answer, Back is swallowed with
                            // no action. Otherwise Back sends FOCUS_SIDEBAR with null, and the
                            // Home case below sends it with true.
                            if (CurrentState.ExternalPageDisplayed && !ExternalAppLaunchCompleted(GetAppID()))
                            {
                                // Do nothing Returns nothing when the application is terminate
                                return true;
                            }
                            ViewEventHandler.GetInstance().SendViewEvent(ViewEvent.FOCUS_SIDEBAR, null);
                            return true;
                        }
                        break;
                    case "XF86Home":
                        if (CurrentState.IsFocused(FocusType.SideBar))
                        {
                            if (CurrentState.ExternalPageDisplayed && !ExternalAppLaunchCompleted(GetAppID()))
                            {
                                // Do nothing Returns nothing when the application is terminate
                                return true;
                            }
                            ViewEventHandler.GetInstance().SendViewEvent(ViewEvent.FOCUS_SIDEBAR, true);
                            return true;
                        }
                        break;
                    case "XF86AndroidMenu":
                        if (CurrentState.IsFocused(FocusType.SideBar))
                        {
                            // The Android menu key, pressed while the sidebar has focus, opens the
                            // "more" view for the system tile.
                            ViewEventHandler.GetInstance().SendViewEvent(ViewEvent.SHOW_MORE, GUIDef.SYSTEM_TILE_ID);
                            return true;
                        }
                        break;
                }
            }

            return false;
        }

        internal override bool RequestMove(Tile tile, bool timeout)
        {
            return categoryController.RequestMove(tile, timeout);
        }
        internal override bool CancelMoveMode()
        {
            return categoryController.CancelMoveMode();
        }

        internal override bool RequestMenu(Tile tile)
        {
            return categoryController.RequestMenu(tile);
        }

        /// <summary>
        /// Only the key pointing toward the page acts: Left in LTR layouts, Right in RTL layouts.
        /// The other direction, and every path here, returns true, so the key is always consumed.
        /// </summary>
        private bool FocusToPage(string key)
        {
            if ((SystemProperty.Instance.UIDirection == UIDirection.LTR && key == "Left") || (SystemProperty.Instance.UIDirection == UIDirection.RTL && key == "Right"))
            {
                // Do nothing when the application is terminate
                if (CurrentState.ExternalPageDisplayed && !ExternalAppLaunchCompleted(GetAppID()))
                {
                    return true;
                }

                // When the focused tile is the system tile, the focused list item (if any; -1
                // means none) is clicked and the sidebar is shown. Otherwise FOCUS_SIDEBAR is sent
                // with null.
                if (parentVM.FocusOnSystemTile())
                {
                    baseList.GetFocusedItemIndex(out int groupIndex, out int itemIndex);
                    if (groupIndex != -1 && itemIndex != -1)
                    {
                        parentVM.OnItemClick(groupIndex, itemIndex);
                    }
                    ViewEventHandler.GetInstance().SendViewEvent(ViewEvent.SHOW_SIDEBAR, null);
                }
                else
                {
                    ViewEventHandler.GetInstance().SendViewEvent(ViewEvent.FOCUS_SIDEBAR, null);
                }
            }

            return true;
        }

        /// <summary>
        /// Acts only while an external page is shown. It clears the background chip and detaches
        /// the app. If home is shown, the home window is also raised, activated and set to receive
        /// key events, so input stays with home once the app window is gone.
        /// </summary>
        internal void DetachApp()
        {
            if (CurrentState.ExternalPageDisplayed)
            {
                SetBGColorChip?.Invoke(null);
                PrepareDetachPage();
                if (CurrentState.Shown)
                {
                    // Keep keyevent focus
                    Window.Instance.Raise();
                    Window.Instance.Activate();
                    TVWindow.ReceiveKeyEvent(Window.Instance);
                }
            }
        }

        /// <summary>
        /// Attaches the selected app's window below home only while an external page is shown and
        /// the app answers the ping.
        /// </summary>
        internal void AttachApp()
        {
            if (CurrentState.ExternalPageDisplayed)
            {
                var appID = GetAppID();
                if(ExternalAppLaunchCompleted(appID))
                {
                    AttachWindowBelow(appID);
                }
            }
        }

        internal override void OnFocusTransition(FocusState oldFocus, FocusState newFocus, bool animate)
        {
            categoryController.OnFocusTransition(oldFocus, newFocus, animate);
        }

        /// <summary>
        /// Stops any pending restore and sends FOCUSIN to an external app that answers. It then
        /// lets the window accept focus, announces sidebar focus and parks focus on the dummy. The
        /// restarted timer moves focus to the remembered item after 500 ms.
        /// </summary>
        public void SetFocusToSideBar()
        {
            dummyFocusTimer.Stop();

            if (CurrentState.ExternalPageDisplayed)
            {
                string tileAppID = GetAppID();
                if (ExternalAppLaunchCompleted(tileAppID))
                {
                    // Activate & Focus to home
                    Singleton.Resolve<FocusMessageManager>().SendMessage(tileAppID, FocusMessageManager.MessageType.FOCUSIN, "");
                }
            }

            Window.Instance.SetAcceptFocus(true);
            ViewEventHandler.GetInstance().SendViewEvent(ViewEvent.FocusGained, new FocusState(FocusType.SideBar));
            FocusManager.Instance.SetCurrentFocusView(dummyComponent);
            dummyFocusTimer.Start();

            // A TVS window hint of "1" is reset to "0" whenever the sidebar takes focus.
            if(CurrentState.WindowHintTvsState == "1")
            {
                CurrentState.WindowHintTvsState = "0";
            }
        }

        /// <summary>
        /// Focuses the named tile directly when its view is loaded. It records the position, sets
        /// the focused tile and raises ListFocusChanged, and FocusGained is sent even if the tile
        /// is not found later. When the name is empty, the tile has no position or its view is not
        /// loaded, the method falls back to the parameterless overload, but only while the list is
        /// not focused.
        /// </summary>
        public void SetFocusToSideBar(string focusTile)
        {
            FSLogger.Debug("focusTile = " + focusTile);
            if (!string.IsNullOrEmpty(focusTile))
            {
                ViewEventHandler.GetInstance().SendViewEvent(ViewEvent.FocusGained, new FocusState(FocusType.SideBar));

                ListViewModel.Position position = parentVM.GetPosition(parentVM.GetTile(focusTile));
                var view = position != null ? baseList.GetLoadedItemView(position.Group, position.Item) : null;
                if (view != null)
                {
                    lastFocusGroupIndex = position.Group;
                    lastFocusItemIndex = position.Item;
                    FSLogger.Debug($"lastFocusGroupIndex = {lastFocusGroupIndex}, lastFocusItemIndex = {lastFocusItemIndex}");

                    baseList.SetFocusTo(lastFocusGroupIndex, lastFocusItemIndex);
                    TileViewModel tileViewModel = parentVM.GetTileViewModel(lastFocusGroupIndex, lastFocusItemIndex);
                    if (tileViewModel == null || tileViewModel.Tile == null)
                    {
                        FSLogger.Error($"Not found ViewModel by index (group={lastFocusGroupIndex}, item={lastFocusItemIndex})");
                        return;
                    }
                    FSLogger.Debug("Focused Tile = " + tileViewModel.Tile.ID);

                    parentVM.SetFocusedTile(tileViewModel.Tile);
                    ListFocusChanged.Invoke(lastFocusGroupIndex, lastFocusItemIndex);
                    return;
                }
            }

            FSLogger.Debug($"focused = {focused}");
            if (!focused)
            {
                SetFocusToSideBar();
            }
        }

        /// <summary>
        /// Stops any pending restore. When focus goes to the page instead of the menu, the selected
        /// page tile's position is recorded, so the next sidebar focus returns to that tile.
        /// </summary>
        public void SetFocusToPage(bool focusToMenu)
        {
            dummyFocusTimer.Stop();
            // Set position to be focused when sidebar gains focus after record back index
            if (!focusToMenu && CurrentStateManager.SelectedPageTile != null)
            {
                ListViewModel.Position position = parentVM.GetPosition(CurrentStateManager.SelectedPageTile);
                if (position != null)
                {
                    lastFocusGroupIndex = position.Group;
                    lastFocusItemIndex = position.Item;
                }
            }
        }

        internal override void OnHighContrastChanged()
        {
            categoryController.OnHighContrastChanged();
        }

        /// <summary>
        /// A null tile picks the default focus tile the first time: the controller is marked
        /// initialized and the init timer is stopped and dropped, so the timer cannot switch pages
        /// later. Afterwards a null tile is logged and ignored. A tile is acted on only when it has
        /// a position and its view is loaded; it then gets list focus and the same handling as a
        /// click.
        /// </summary>
        public void SwitchPage(Tile tile)
        {
            if (tile == null)
            {
                if (!isInitialized)
                {
                    isInitialized = true;
                    initTimer?.Stop();
                    initTimer = null;
                    tile = parentVM.DefaultFocusTile(true);
                    parentVM.SyncSystemChild();
                }

                if(tile == null)
                {
                    FSLogger.Error("tile is null");
                    return;
                }
            }
            FSLogger.Debug("tile = " + tile.ID);

            ListViewModel.Position position = parentVM.GetPosition(tile);
            if (position != null && baseList.GetLoadedItemView(position.Group, position.Item) != null)
            {
                FSLogger.Debug($"{position}");
                ListFocusChange(position.Group, position.Item);
                OnItemClick(position.Group, position.Item);
            }
            FSLogger.Debug("end...");
        }

        /// <summary>
        /// Applies the orientation padding rule from CreateController again and lays out the
        /// category layout before telling the CategoryController.
        /// </summary>
        internal override void OnAngleChanged()
        {
            categoryLayout.LayoutParam.Padding.Top = CurrentState.PortraitMode ? 24 : 2;
            categoryLayout.UpdateLayout();
            categoryController.OnAngleChanged();
        }

        internal override void OnEnlargeChanged()
        {
            categoryController.OnEnlargeChanged();
        }

        /// <summary>
        /// Used by the bridge. It maps a list child back to its group and item index and fetches
        /// the matching view model.
        /// </summary>
        internal TileViewModel GetTileViewModelByComponent(Component component)
        {
            baseList.GetChildIndex(component, out int group, out int item);
            return parentVM.GetTileViewModel(group, item);
        }

        internal int GetTotalItemCount()
        {
            return parentVM.GetTotalCount();
        }

        /// <summary>
        /// Applies the focused visual to every loaded item view and then lays out the list again;
        /// items not yet loaded are skipped.
        /// </summary>
        internal void ShowTitles(bool withAni)
        {
            FSLogger.Debug("ShowTitles");
            for (int group = 0; group < bridge.GetGroupCount(); group++)
            {
                for (int item = 0; item < bridge.GetItemCount(group); item++)
                {
                    if (baseList.GetLoadedItemView(group, item) is SideBarItemTileView view)
                    {
                        view.UpdateFocsuedVisual(withAni);
                    }
                }
            }
            baseList.UpdateLayout();
        }
        /// <summary>
        /// Applies the normal visual to every loaded item view. Unlike ShowTitles, it does not lay
        /// out the list again.
        /// </summary>
        internal void HideTitles(bool withAni)
        {
            FSLogger.Debug("HideTitles");
            for (int group = 0; group < bridge.GetGroupCount(); group++)
            {
                for (int item = 0; item < bridge.GetItemCount(group); item++)
                {
                    if (baseList.GetLoadedItemView(group, item) is SideBarItemTileView view)
                    {
                        view.UpdateNormalVisual(withAni);
                    }
                }
            }
        }

        /// <summary>
        /// One 500 ms animation is reused. A running fade is stopped and cleared first, so the new
        /// fade of sidebarBGLayout's opacity to 0 starts from the current value.
        /// </summary>
        internal void Hide()
        {
            FSLogger.Debug("");
            if (hideAnimation == null)
            {
                hideAnimation = new FluxAnimation(500);
            }
            if (hideAnimation.State == Animation.States.Playing)
            {
                hideAnimation.Stop();
                hideAnimation.Clear();
            }
            hideAnimation.AnimateTo(sidebarBGLayout, "Opacity", 0, 0, 500, GUIDef.ALPHAFUNCTION_FLUX_BASIC);
            hideAnimation.Play();
        }

        //////////////////////////////////////////////////////////////
        // Linear Event
        //////////////////////////////////////////////////////////////
        
        protected virtual void OnListEvent(object sender, ListBase.ListEventArgs e)
        {
            // e.data is read as an object array with the target component at index 1. e.param
            // holds the previous group and item, then the current group and item.
            FSLogger.Debug($"OnLinearEvent EventType = {e.EventType}");
            Component target = ((object[])e.data)[1] as Component;

            int preFocusGroup = e.param[0];
            int preFocusItem = e.param[1];
            int currentFocusGroup = e.param[2];
            int currentFocusItem = e.param[3];

            switch (e.EventType)
            {
                case ListBase.ListEventType.FOCUS_CHANGED:
                    FSLogger.Debug($"from: {preFocusGroup}, {preFocusItem} -> to: {currentFocusGroup}, {currentFocusItem}");
                    // A change to a valid index with a target records the new focus. A change to
                    // -1 or to no target is treated as a focus loss, but only while the list is
                    // marked focused.
                    if (currentFocusGroup != -1 && currentFocusItem != -1 && target != null)
                    {
                        ListFocusChange(currentFocusGroup, currentFocusItem);
                    }
                    else
                    {
                        if (focused)
                        {
                            ListFocusLost();
                        }
                    }
                    break;
                case ListBase.ListEventType.FOCUS_LOST:
                    if (focused)
                    {
                        ListFocusLost();
                    }
                    break;

                case ListBase.ListEventType.FOCUS_GAINED:
                    if (!focused)
                    {
                        ListFocusGained();
                    }
                    break;
            }
        }

        /// <summary>
        /// Clears the focus flag and sets the bridge's FirstFocus.
        /// </summary>
        internal void ListFocusLost()
        {
            focused = false;
            bridge.FirstFocus = true;
        }

        internal void ListFocusGained()
        {
            focused = true;
        }

        /// <summary>
        /// Announces sidebar focus and records the position before the view model lookup, so the
        /// position is kept even when no tile is found there.
        /// </summary>
        internal void ListFocusChange(int groupIndex, int itemIndex)
        {
            ViewEventHandler.GetInstance().SendViewEvent(ViewEvent.FocusGained, new FocusState(FocusType.SideBar));
            lastFocusGroupIndex = groupIndex;
            lastFocusItemIndex = itemIndex;

            TileViewModel tileViewModel = parentVM.GetTileViewModel(groupIndex, itemIndex);
            if (tileViewModel == null || tileViewModel.Tile == null)
            {
                FSLogger.Error($"Not found ViewModel by index (group={groupIndex}, item={itemIndex})");
                return;
            }
            FSLogger.Debug("Focused Tile = " + tileViewModel.Tile.ID);

            parentVM.SetFocusedTile(tileViewModel.Tile);
            ListFocusChanged.Invoke(groupIndex, itemIndex);
        }

        /// <summary>
        /// Event subscriptions are removed first, so no handler runs against disposed views. The
        /// vendor logo is disposed before its layout, and the timer's tick handler is detached
        /// before the timer is disposed.
        /// </summary>
        internal override void OnDestroy()
        {
            AppManagerExtension.appStateChanged -= OnAppStateChanged;
            Applications.ApplicationManager.ApplicationTerminated -= ApplicationTerminated;
            parentVM.VendorLogoChangedEventHandler -= OnVendorLogoChangedEventHandler;

            EraseUtil.DisposeAndErase(ref dimLayout);

            EraseUtil.DisposeAndErase(ref dummyComponent);

            DestroyVendorLogo();
            EraseUtil.DisposeAndErase(ref vendorImageLayout);

            if (dummyFocusTimer != null)
            {
                dummyFocusTimer.Tick -= FocusTimerTick;
            }
            EraseUtil.DisposeAndEraseTimer(ref dummyFocusTimer);
            EraseUtil.DisposeAndEraseAni(ref hideAnimation);
        }

        /// <summary>
        /// The sidebar background changes only for a non-empty chip that differs from the current
        /// one. The selected icon and the color preset go to every loaded item view. The preset,
        /// null included, is stored for items inserted later.
        /// </summary>
        internal void PageChanged(string colorChip, string selectedIcon = null, string systemColorPreset = null)
        {
            // Change background color
            if (!string.IsNullOrEmpty(colorChip) && sideBarLayout.ThemeBackgroundColorChip != colorChip)
            {
                sideBarLayout.ThemeBackgroundColorChip = colorChip;
            }

            // Change title selected icon
            for (int groupIndex = 0; groupIndex < bridge.GetGroupCount(); groupIndex++)
            {
                for (int itemIndex = 0; itemIndex < bridge.GetItemCount(groupIndex); itemIndex++)
                {
                    var itemView = baseList.GetLoadedItemView(groupIndex, itemIndex) as SideBarItemTileView;
                    if (itemView != null)
                    {
                        itemView.PageChanged(selectedIcon, systemColorPreset);
                    }
                }
            }

            lastSystemColorPreset = systemColorPreset;
        }

        internal void HideLoading()
        {
            categoryController.HideLoading();
        }

        /// <summary>
        /// Negative indexes are ignored. Only a loaded system tile view receives the stored preset.
        /// </summary>
        private void SetSystemColorPreset(int groupIndex, int itemIndex)
        {
            if (groupIndex < 0 || itemIndex < 0)
            {
                return;
            }

            SystemTileView systemTileView = baseList.GetLoadedItemView(groupIndex, itemIndex) as SystemTileView;
            if (systemTileView != null)
            {
                systemTileView.PageChanged(null, lastSystemColorPreset);
            }
        }

        /// <summary>
        /// The logo tile view is created and added to its slot once; later calls only rebind the
        /// data.
        /// </summary>
        private void ShowVendorLogo(TileViewModel data)
        {
            if (vendorTileView == null)
            {
                vendorTileView = new VendorLogoTileView("VendorLogoTileViewPreset");
                vendorImageLayout.Add(vendorTileView);
            }

            vendorTileView.BindData(data);
        }

        /// <summary>
        /// Disposes the logo tile view and clears the field, so ShowVendorLogo creates a new one
        /// next time.
        /// </summary>
        private void DestroyVendorLogo()
        {
            if (vendorTileView != null)
            {
                vendorTileView.DisposeItem();
                vendorTileView = null;
            }
        }

        /// <summary>
        /// A null logo from the view model removes the logo view; otherwise the logo is shown or
        /// rebound with the new data.
        /// </summary>
        private void UpdateVendorLogo()
        {
            TileViewModel data = parentVM.GetVendorLogo();

            if (data == null)
            {
                DestroyVendorLogo();
            }
            else
            {
                ShowVendorLogo(data);
            }
        }

        private void OnVendorLogoChangedEventHandler(object sender, FullViewModel.VendorLogoChangedEventArgs e)
        {
            FSLogger.Debug($"logo changed event {e.EventType}");
            UpdateVendorLogo();
        }
    }
}
