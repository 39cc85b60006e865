/*
 * Hosts the content area beside a folded sidebar and swaps category pages in it when the selected
 * tile changes. CreateController builds the layout tree once and subscribes to focus and
 * page-loading events. LoadPage moves the shown page into swapPage, creates or reuses a page for
 * the new tile, and either shows it at once or hides it until a loading-complete signal or a tick
 * timeout ends the transition. The outgoing page is kept until focus settles in the main area, or
 * until a one-shot timer fires, and then destroyed. Most other overrides just forward to the
 * current page.
 */
using System;
using Tizen.TV.Service.ViewPlugin.Page;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.EDB;
using Tizen.TV.Service.CoBA.Core.Interface;
using Tizen.TV.Service.CoBA.Core;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.BPI.HomePanel.FullView;
using Tizen.TV.FLUX;
using Tizen.TV.Service.CoBA.BPI.CategoryView;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.TV.FLUX.Component;
using Tizen.TV.Service.ViewPlugin.Common;
using Tizen.TV.System.Boost;
using Tizen.Applications;
using System.Diagnostics;

namespace Tizen.Tv.App.CoBA.Edenview.NUI
{
    /*MAIN, TOP, HOME*/
    // For Category Page
    internal class CategoryController : PageControllerBase
    {
        /// <summary>
        /// View model that supplies the selected tile; CreateController stops early if the passed
        /// model is not a FullViewModel.
        /// </summary>
        private FullViewModel parentVM = null;
        /// <summary>
        /// Page being shown, or being loaded to be shown; null before the first LoadPage.
        /// </summary>
        private PageView currentPage = null;
        /// <summary>
        /// Outgoing page kept alive during a transition so it can be restored if loading times out,
        /// and destroyed later by DestroySwapPage.
        /// </summary>
        private PageView swapPage = null;
        private Layout bgLayout = null;
        private PageLoadingView loadingView = null;
        private Layout pageBGFlexH = null;
        private Layout touchBgLayout = null;
        private Layout touchLayout = null;
        private Layout pageSidebarDummyLayout = null;
        private Layout pageLayout = null;

        /// <summary>
        /// Polls every 100 ms while an animated page load is pending; OnLoadCurrentPage returns
        /// true to keep polling and false to stop.
        /// </summary>
        private Timer pageLoadingTimer = new Timer(100);
        private Timer destroySwapPageTimer = null;

        /// <summary>
        /// True from InitFlag until PageLoadingCompleted fires; while true the loading timer keeps
        /// waiting for the new page.
        /// </summary>
        private bool unLoadedCurrentPage = false;

        /// <summary>
        /// Set once the new page is visible, so the next focus change or the delayed timer destroys
        /// the swap page.
        /// </summary>
        private bool needToDestroy = false;
        /// <summary>
        /// Ticks counted since the loading timer started, compared with GUIDef.LAUNCH_TIMEOUT_TICK;
        /// ShowCurrentPage and InitFlag reset it to 0.
        /// </summary>
        private int tickCount = 0;
        /// <summary>
        /// Created on first boost request and reused by both boost methods.
        /// </summary>
        private Boost boost = null;

        public CategoryController() : base()
        {
            if (destroySwapPageTimer == null)
            {
                // Delay of 2000 ms before destroying the swap page when focus is not yet in the
                // main area; returning false makes each Start fire only once.
                destroySwapPageTimer = new Timer(2000);
                destroySwapPageTimer.Tick += (source, e) =>
                {
                    DestroySwapPage();
                    return false;
                };
            }
        }

        // View Function
        internal override void CreateController(ListViewModel vm, object parent, object secendParent)
        {
            // Subscribed before the null checks, so this handler is attached even when creation
            // stops early.
            CurrentState.pageLoadingCompleted += PageLoadingCompleted;

            parentVM = vm as FullViewModel;
            bgLayout = parent as Layout;
            if (parentVM == null || bgLayout == null)
            {
                FSLogger.Exception(new Exception("parentVM == null || bgLayout == null !!!!"));
                return;
            }

            // Horizontal row filling the background layout: a fixed-width placeholder for the
            // sidebar, then the content column.
            pageBGFlexH = new Layout(LayoutTypes.TYPE_FLEX)
            {
                Name = "pagebgFlexH"
            };
            pageBGFlexH.LayoutParam.Rearrange = RearrangeRules.FORCE_HORIZONTAL;
            pageBGFlexH.LayoutParam.WidthResizePolicy = ResizePolicyTypes.FILL_TO_PARENT;
            pageBGFlexH.LayoutParam.HeightResizePolicy = ResizePolicyTypes.FILL_TO_PARENT;
            pageBGFlexH.LayoutParam.ItemGap = 0;
            bgLayout.Add(pageBGFlexH);

            pageSidebarDummyLayout = new Layout(LayoutTypes.TYPE_FLEX) { Name = "mainPageDummyLayout" };
            pageSidebarDummyLayout.LayoutParam.WidthResizePolicy = ResizePolicyTypes.FIXED;
            pageSidebarDummyLayout.LayoutParam.HeightResizePolicy = ResizePolicyTypes.FILL_TO_PARENT;
            // Keeps the content clear of the folded sidebar by taking its width without drawing
            // anything.
            pageSidebarDummyLayout.UnitSizeWidth = GUIDef.SIDEBAR_FOLDED_WIDTH;
            pageBGFlexH.Add(pageSidebarDummyLayout);

            pageLayout = new Layout(LayoutTypes.TYPE_LINEAR)
            {
                Name = "contentLayout",
                UnitSize = GUIDef.DEFAULT_CONTENT_VIEW_UNITSIZE
            };
            pageLayout.LayoutParam.ItemGap = 0;
            pageLayout.LayoutParam.WidthResizePolicy = ResizePolicyTypes.COMBINE_TO_OWN;
            pageLayout.LayoutParam.HeightResizePolicy = ResizePolicyTypes.FILL_TO_PARENT;
            pageLayout.LayoutParam.Align = Aligns.MID_CENTER;
            // Touch and gesture dispatch is turned off here; touches are handled through
            // touchLayout, whose handler is registered below.
            pageLayout.DispatchTouchEvents = false;
            pageLayout.DispatchGestureEvents = false;
            // Key presses reaching the content column are routed through OnKeyEvent, which
            // consumes arrow keys so they do not escape the page.
            pageLayout.KeyEvent += OnKeyEvent;
            pageBGFlexH.Add(pageLayout);

            // Handler attached once here; LoadPage only starts and stops the timer.
            pageLoadingTimer.Tick += OnLoadCurrentPage;
            loadingView = new PageLoadingView(pageLayout);

            CurrentState.FocusChanged += FocusChanged;

            // Frame stacked over the page content; OnFocusTransition shows and raises it only
            // while focus is in the main area.
            touchBgLayout = new Layout(LayoutTypes.TYPE_FRAME)
            {
                Name = "touchBgLayout",
                UnitSize = GUIDef.DEFAULT_CONTENT_VIEW_UNITSIZE
            };
            touchBgLayout.LayoutParam.ItemGap = 0;
            touchBgLayout.DispatchTouchEvents = false;
            touchBgLayout.DispatchGestureEvents = false;
            touchBgLayout.LayoutParam.WidthResizePolicy = ResizePolicyTypes.FILL_TO_PARENT;
            touchBgLayout.LayoutParam.HeightResizePolicy = ResizePolicyTypes.FILL_TO_PARENT;
            touchBgLayout.LayoutParam.Align = Aligns.MID_CENTER;
            touchBgLayout.UpdateLayout();
            pageLayout.Add(touchBgLayout);

            touchLayout = new Layout(LayoutTypes.TYPE_FRAME)
            {
                Name = "touchLayout",
                UnitSize = GUIDef.DEFAULT_CONTENT_VIEW_UNITSIZE
            };
            touchLayout.LayoutParam.ItemGap = 0;
            touchLayout.LayoutParam.WidthResizePolicy = ResizePolicyTypes.FILL_TO_PARENT;
            touchLayout.LayoutParam.HeightResizePolicy = ResizePolicyTypes.FILL_TO_PARENT;
            touchLayout.LayoutParam.Align = Aligns.MID_CENTER;
            touchLayout.TouchEvent += TouchLayoutTouchEvent;
            touchLayout.UpdateLayout();
            touchBgLayout.Add(touchLayout);
        }

        private bool TouchLayoutTouchEvent(object source, View.TouchEventArgs e)
        {
            // Only a primary-button press that begins while main focus is active is consumed; it
            // re-sends focus to the main area.
            if (e.Touch.GetMouseButton(0) == MouseButton.Primary)
            {
                if (e.Touch.GetState(0) == PointStateType.Down)
                {
                    if (CurrentState.IsFocused(FocusType.MAIN))
                    {
                        ViewEventHandler.GetInstance().SendViewEvent(ViewEvent.SENDING_FOCUS_TO_MAIN, null);
                        return true;
                    }
                }
            }
            return false;
        }

        private void FocusChanged()
        {
            // Requests a key-event CPU boost whenever a tile holds focus after the change.
            if (CurrentState.FocusedTile != null)
            {
                BoostRequestByKey();
            }

            // Only after a completed transition; the swap page is destroyed at once if focus
            // already sits in the main area, otherwise the timer is restarted so the delay counts
            // from this change.
            if (needToDestroy)
            {
                FSLogger.DebugC("Destroy SwapPage");
                if (CurrentState.IsFocused(FocusType.MAIN))
                {
                    DestroySwapPage();
                }
                else
                {
                    // SidebarPanel::OnFocusTransition() is excuted later than this, So IsFocusd(MAIN) always false.
                    destroySwapPageTimer.Stop();
                    destroySwapPageTimer.Start();
                }
            }
        }

        private bool OnKeyEvent(object sender, View.KeyEventArgs e)
        {
            // Acts only on key-down; unmatched keys and key-up return false and are left to other
            // handlers.
            if (e.Key.State == Key.StateType.Down)
            {
                FSLogger.DebugC("OnKeyEvent.ContentView Key : %s1", e.Key.KeyPressedName);

                switch (e.Key.KeyPressedName)
                {
                    case "XF86Home":
                        ViewEventHandler.GetInstance().SendViewEvent(ViewEvent.SENDING_FOCUS_TO_MAIN, true);
                        return true;
                    case "XF86AndroidMenu":
                        ViewEventHandler.GetInstance().SendViewEvent(ViewEvent.FOCUS_TO_SIDEBAR, GUIDef.SETTING_TILE_ID);
                        return true;
                    case "XF86KeyQuickSetting":
                        ViewEventHandler.GetInstance().SendViewEvent(ViewEvent.DIRECT_EXECUTE, new ViewEventArgs("quicksetting_key"));
                        return true;
                    // Horizontal keys go through FocustoSideBar, which consumes them whether or
                    // not focus moves.
                    case "Right":
                    case "Left":
                        return FocustoSideBar(e.Key.KeyPressedName);
                    // Vertical keys are consumed here without action.
                    case "Up":
                    case "Down":
                        return true;
                    default:
                        break;
                }
            }
            return false;
        }

        private bool FocustoSideBar(string key)
        {
            // The sidebar side follows text direction: Right moves to it in right-to-left layouts,
            // Left in left-to-right ones; the opposite key is swallowed.
            if (SystemProperty.Instance.UIDirection == UIDirection.RTL && key == "Right"
                || SystemProperty.Instance.UIDirection == UIDirection.LTR && key == "Left")
            {
                ViewEventHandler.GetInstance().SendViewEvent(ViewEvent.FOCUS_TO_SIDEBAR);
            }
            return true;
        }

        private void PageLoadingCompleted()
        {
            FSLogger.DebugC("PageLoadingCompleted");
            // Clearing this flag is what lets the next OnLoadCurrentPage tick finish the
            // transition.
            if (unLoadedCurrentPage)
            {
                unLoadedCurrentPage = false;
            }
        }

        public void UpdateCategory(Tile updateTile)
        {
            // Compares tile references, not IDs, so only the exact tile object that built the
            // current page triggers an update.
            if (currentPage != null && currentPage.GetParentTile() == updateTile)
            {
                currentPage.Update(updateTile);
            }
        }

        /// <summary>
        /// Loading-timer tick. When the page reports completion it reveals the new page; otherwise
        /// it waits until tickCount exceeds GUIDef.LAUNCH_TIMEOUT_TICK, so with a limit of N the
        /// fallback runs on tick N+1, about (N+1)×100 ms after start.
        /// </summary>
        private bool OnLoadCurrentPage(object o, Timer.TickEventArgs args)
        {
            tickCount++;
            FSLogger.DebugC("OnLoadCurrentPage tickCount : %d1", tickCount);

            if (!unLoadedCurrentPage)
            {
                FSLogger.InfoC("Success OnLoadCurrentPage. Show next page.");

                // The outgoing page is hidden only now, so it stays visible while the new page
                // loads at zero opacity.
                swapPage?.OnHide();
                ShowCurrentPage();

                bool defaultFocus = true;
                // App-control launch arguments naming an appId turn off default focus for the new
                // page.
                if (GUIDef.ArgsAppControl?.control?.ContainsKey("appId") == true)
                {
                    defaultFocus = false;
                }
                FSLogger.InfoC("default focus: %s1", defaultFocus ? "T" : "F");

                // The swap page is not destroyed here; FocusChanged or the delayed timer does it
                // once focus moves.
                needToDestroy = true;

                ViewEventHandler.GetInstance().SendViewEvent(ViewEvent.SENDING_FOCUS_TO_MAIN, defaultFocus);
                return false;
            }
            else if (tickCount > GUIDef.LAUNCH_TIMEOUT_TICK)
            {
                FSLogger.ErrorC("Fail OnLoadCurrentPage.");

                // Loading timed out: the old page is put back in place of the one that did not
                // finish.
                unLoadedCurrentPage = false;

                // When both fields hold the same page, destroying it would also destroy the page
                // being restored.
                if (currentPage != swapPage)
                {
                    currentPage?.DestroyView();
                }
                currentPage = swapPage;
                swapPage = null;
                ShowCurrentPage();
                currentPage?.Start();

                // If the restored page has a parent tile ID, selection and focus go back to it;
                // otherwise focus goes to the sidebar.
                if (currentPage?.GetParentTile()?.ID != null)
                {
                    ViewEventHandler.GetInstance().SendViewEvent(ViewEvent.FOCUS_SELECTION_TEMP, currentPage?.GetParentTile()?.ID);
                    ViewEventHandler.GetInstance().SendViewEvent(ViewEvent.SENDING_FOCUS_TO_MAIN, true);
                }
                else
                {
                    ViewEventHandler.GetInstance().SendViewEvent(ViewEvent.FOCUS_TO_SIDEBAR);
                }

                return false;
            }
            return true;
        }

        public void DestroySwapPage()
        {
            if (swapPage != null)
            {
                // Parent tile is read before DestroyView so its pre-loaded category items can be
                // released afterwards.
                Tile tile = swapPage.GetParentTile();
                swapPage.DestroyView();
                swapPage = null;

                PresentationData.GetInstance().DestroyPreCateogryItems(tile);
            }
            // Cleared even when there was no swap page, so a later focus change does nothing.
            needToDestroy = false;
        }

        private void ShowCurrentPage()
        {
            if (currentPage != null)
            {
                FSLogger.DebugC("Page: %s1, ShownWithRecentApp: %s2", currentPage.GetParentTile()?.ID ?? "null", FSLogger.GetEnumName(CurrentState.ShownWithRecentApp));
                // Every page shown here marks the state "full"; the recent-app mode is kept only
                // for the media tile and reset to NONE for the others.
                CurrentState.CurrentShowState = "full";
                if (currentPage.GetParentTile()?.ID != GUIDef.MEDIA_TILE_ID)
                {
                    CurrentState.ShownWithRecentApp = RecentAppSupportType.NONE;
                }

                if (currentPage.GetPageLayout() != null)
                {
                    // Reverses the zero opacity that LoadPage sets on a page loaded with
                    // animation.
                    currentPage.GetPageLayout().Opacity = 1.0f;
                }
            }
            FSLogger.InfoC("ShowCurrentPage");

            // Resets the tick counter so a new load starts counting from zero.
            tickCount = 0;
        }

        internal void LoadPage(bool withAni = true, bool withoutfocus = false)
        {
            // Stops a pending delayed destroy, which would otherwise destroy whatever page is in
            // swapPage when it fires, including the page this call is about to move there.
            destroySwapPageTimer.Stop();

            Tile tile = parentVM.GetCurrentTile();
            if (tile == null)
            {
                FSLogger.DebugC("ViewModel is null");
                return;
            }
            FSLogger.DebugC("LoadPage withAni = %s1, parentTile = %s2", withAni ? "T" : "F", tile.ID);

            // Same tile ID as the current page: update it in place, no swap or loading animation.
            if (currentPage != null
                && currentPage.GetParentTile()?.ID == tile.ID)
            {
                FSLogger.DebugC("Already %s1 page was loaded. Update", tile.ID);
                currentPage.Update(tile);
                // Raises the loading-completed event directly, as the page is already shown.
                CurrentState.PageLoadingCompletedInvoke();

                // for Home ..
                if (withAni || !withoutfocus)
                {
                    ViewEventHandler.GetInstance().SendViewEvent(ViewEvent.SENDING_FOCUS_TO_MAIN);
                }
                return;
            }

            PresentationData.GetInstance().WaitLoadViewPlugin();

            if (tile.CurrentElement == null)
            {
                FSLogger.DebugC("Switch to %s1 id = %s2, keep_view = null", tile.CurrentElement?.Title, tile.ID);
            }
            else
            {
                FSLogger.DebugC("Switch to %s1 id = %s2, keep_view =%s3", tile.CurrentElement?.Title, tile.ID, tile.CurrentElement.KeepView ? "T" : "F");
            }

            // With no current page there is nothing to fade from, so the first load always takes
            // the immediate path.
            if (currentPage == null)
            {
                withAni = false;
            }
            // At most one outgoing page is kept; an earlier one still waiting is destroyed before
            // the current page takes its place.
            if (swapPage != null)
            {
                DestroySwapPage();
            }
            swapPage = currentPage;
            currentPage = null;

            // Clears any earlier transition so a stale timer tick cannot act on the new page.
            unLoadedCurrentPage = false;
            pageLoadingTimer.Stop();

            string appId = PresentationData.GetInstance().GetAppID(tile);
            string path = PresentationData.GetInstance().CheckDBPath(appId);

            BoostRequestByAppId(appId);

            PresentationData.GetInstance().DBChanged(appId, PresentationData.GetInstance().GetRootID(tile), 0);
            Tile tmpTile = swapPage?.GetParentTile();

            // An outgoing page whose parent tile has the same ID is reused and updated rather than
            // created again.
            if (!string.IsNullOrWhiteSpace(tmpTile?.ID)
                && tmpTile.ID == tile.ID)
            {
                currentPage = swapPage;
                currentPage.Update(tile);
            }
            else
            {
                currentPage = new PageView();

                currentPage.CreateView(pageLayout, tile);
            }

            // Animated path: the new page starts hidden at zero opacity with the loading view
            // shown, and the timer waits for PageLoadingCompleted or the timeout.
            if (withAni && !GUIDef.DUMMY_FOCUS)
            {
                loadingView.Show(tile);
                // Sets the waiting flag and zeroes tickCount before the timer starts.
                InitFlag();

                swapPage?.Stop(false);

                if (currentPage != null)
                {
                    if (currentPage.GetPageLayout() == null)
                    {
                        FSLogger.ErrorC("currentPage.GetPageLayout() is null");
                    }
                    else
                    {
                        currentPage.GetPageLayout().Opacity = 0;
                    }
                    currentPage.Start();
                    currentPage.OnShow();
                }
                pageLoadingTimer.Start();
            }
            else
            {
                // Immediate path: the old page is hidden and stopped now, and the new page is
                // shown at once.
                swapPage?.OnHide();
                swapPage?.Stop(false);

                // Marks the old page for destruction on the next focus change.
                needToDestroy = true;
                if (currentPage != null)
                {
                    currentPage.Start();
                    currentPage.OnShow();
                    ShowCurrentPage();

                    if (!withoutfocus)
                    {
                        ViewEventHandler.GetInstance().SendViewEvent(ViewEvent.SENDING_FOCUS_TO_MAIN, true);
                    }
                }
            }
        }

        private void BoostRequestByAppId(string appId)
        {
            // Any failure while requesting the app-start boost is logged and ignored, so page
            // loading continues.
            try
            {
                FSLogger.InfoC("BoostRequestByAppId: %s1", appId);
                if (boost == null)
                {
                    boost = new Boost();
                }
                using (Process proc = Process.GetCurrentProcess())
                {
                    int pid = proc.Id;

                    BoostCsfsInfo info = new BoostCsfsInfo
                    {
                        parent = new BoostFrameworkInfo()
                        {
                            frameworkType = BoostTypeFramework.TIZEN_CSFS_CORE
                        },
                        csfsEvent = BoostCsfsEvent.CSFS_APP_START,
                        boostingTimeMs = 0
                    };
                    // Boost tied to the new page's app ID and this process ID, tagged as an
                    // app-start event.
                    boost.BoostRequestByAppId(appId, pid, out info);
                }
            }
            catch (Exception e)
            {
                FSLogger.Exception(e);
            }
        }

        public void BoostRequestByKey()
        {
            // Same pattern as BoostRequestByAppId, but keyed by process ID only and tagged as
            // key-event processing; errors are logged and ignored.
            try
            {
                if (boost == null)
                {
                    boost = new Boost();
                }
                using (Process proc = Process.GetCurrentProcess())
                {
                    int pid = proc.Id;
                    FSLogger.InfoC("Request boosting for Pid(%d1)", pid);

                    BoostCsfsInfo info = new BoostCsfsInfo
                    {
                        parent = new BoostFrameworkInfo()
                        {
                            frameworkType = BoostTypeFramework.TIZEN_CSFS_CORE
                        },
                        csfsEvent = BoostCsfsEvent.CSFS_KEYEVENT_PROCESSING,
                        boostingTimeMs = 0
                    };
                    boost.BoostRequestByPid(pid, out info);
                }
            }
            catch (Exception e)
            {
                FSLogger.Exception(e);
            }
        }

        /// <summary>
        /// Only records the selection in the view model; a null tile is logged and ignored.
        /// </summary>
        internal void Switch(Tile selected)
        {
            if (selected == null)
            {
                FSLogger.Exception(new Exception("Can't switch accelerator to null parent"));
                return;
            }
            FSLogger.DebugC("Select Tile = %s1", selected.ID);
            parentVM.SetCurrentTile(selected);
        }

        /// <summary>
        /// Records the focused tile in the view model; a null tile is logged and ignored.
        /// </summary>
        internal void SwitchFocus(Tile focused)
        {
            if (focused == null)
            {
                FSLogger.Exception(new Exception("Can't switch accelerator to null parent"));
                return;
            }
            FSLogger.DebugC("Focused Tile = %s1", focused.ID);
            parentVM.SetFocusedTile(focused);
        }
        /// <summary>
        /// Arms the loading wait that OnLoadCurrentPage polls.
        /// </summary>
        private void InitFlag()
        {
            unLoadedCurrentPage = true;
            tickCount = 0;
        }

        internal override bool AutoFocus(Tile focusLayer = null, bool withAni = true)
        {
            // A null focusLayer asks the page for its default focus; if there is no page or it
            // cannot take focus, focus goes to the sidebar and false is returned.
            if (currentPage?.SetFocus(focusLayer == null, focusLayer, withAni) != true)
            {
                ViewEventHandler.GetInstance().SendViewEvent(ViewEvent.FOCUS_TO_SIDEBAR);
                return false;
            }
            return true;
        }

        // Interface Function
        internal override bool RequestMove(Tile tile, bool timeout = false)
        {
            // Prints the selected page tile's children through PresentationData before the move;
            // the move itself goes to the current page, and false is returned when there is none.
            if (CurrentStateManager.SelectedPageTile != null)
            {
                PresentationData.GetInstance().PrintCategoryChildren(CurrentStateManager.SelectedPageTile.ID);
            }
            return currentPage?.RequestMove(tile, timeout) == true;
        }

        internal override bool RequestMenu(Tile tile)
        {
            return currentPage?.RequestMenu(tile) == true;
        }

        internal override bool CancelMoveMode()
        {
            return currentPage?.CancelMoveMode() == true;
        }

        internal override void OnFocusTransition(FocusState oldFocus, FocusState newFocus, bool animate)
        {
            currentPage?.OnFocusTransition(oldFocus, newFocus, animate);

            // The touch overlay is visible and on top only while the main area has focus, so a tap
            // there is caught by TouchLayoutTouchEvent.
            if (newFocus.Type == FocusType.MAIN)
            {
                touchBgLayout.Show();
                touchBgLayout.UpdateLayout();
                touchBgLayout.RaiseToTop();
            }
            else
            {
                touchBgLayout.Hide();
            }
        }

        internal override void OnShow(bool withAni = true, bool init = false)
        {
            FSLogger.DebugC("withAni:%s1, init:%s2", withAni ? "T" : "F", init ? "T" : "F");
            // The IPC proxy is set up from the selected page tile's app ID only when a page exists
            // to show.
            if (currentPage != null)
            {
                IPCManager.GetInstance().ProxyInit(PresentationData.GetInstance().GetAppID(CurrentStateManager.SelectedPageTile));
                currentPage.OnShow(withAni);
            }
        }

        internal override void LowMemory(bool lowMemory)
        {
            FSLogger.InfoC("LowMemory !!! = %s1", lowMemory ? "T" : "F");
            currentPage?.LowMemory(lowMemory);
        }
        internal override void OnHide()
        {
            currentPage?.OnHide(false);
        }

        internal override void OnHighContrastChanged()
        {
            currentPage?.OnHighContrastChanged();
        }

        internal override void OnEnlargeChanged()
        {
            currentPage?.OnEnlargeChanged();
        }
        internal override void OnAngleChanged()
        {
            // Passes the default content unit size so the page lays out again for the new angle.
            currentPage?.OnAngleChanged(GUIDef.DEFAULT_CONTENT_VIEW_UNITSIZE);
        }

        internal override void OnMoveModeChanged(bool start)
        {
            currentPage?.OnMoveModeChanged(start);
        }

        internal override void OnDimStateChanged(bool isDim)
        {
            currentPage?.OnDimStateChanged(isDim);
        }
        /// <summary>
        /// Detaches handlers first so no events reach pages that are being destroyed, then destroys
        /// both pages, the timers and the touch layouts.
        /// </summary>
        internal override void OnDestroy()
        {
            pageLayout.KeyEvent -= OnKeyEvent;
            CurrentState.FocusChanged -= FocusChanged;
            CurrentState.pageLoadingCompleted -= PageLoadingCompleted;

            currentPage?.DestroyView();

            swapPage?.DestroyView();
            // Tick handler removed before disposal so a queued tick cannot run OnLoadCurrentPage
            // afterwards.
            if (pageLoadingTimer != null)
            {
                pageLoadingTimer.Tick -= OnLoadCurrentPage;
                EraseUtil.DisposeAndEraseTimer(ref pageLoadingTimer);
            }
            EraseUtil.DisposeAndEraseTimer(ref destroySwapPageTimer);
            EraseUtil.DisposeAndErase(ref touchBgLayout);

            touchLayout.TouchEvent -= TouchLayoutTouchEvent;
            EraseUtil.DisposeAndErase(ref touchLayout);

            loadingView?.DestroyItems();
            loadingView = null;
        }
        /// <summary>
        /// Lets other code hide the loading view, which LoadPage shows on its animated path.
        /// </summary>
        internal void HideLoading()
        {
            FSLogger.InfoC("");
            loadingView?.Hide();
        }

        internal void ShowLoading(Tile tile)
        {
            FSLogger.InfoC("");
            loadingView?.Show(tile);
        }

        internal void InitState()
        {
            FSLogger.InfoC("");
            currentPage?.InitState();
        }
    }
}
