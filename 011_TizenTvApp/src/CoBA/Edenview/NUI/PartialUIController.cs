/*
 * Shows the partial-screen UI as a single PageView inside its own custom layout, which is placed
 * on a background layout. The tile tree comes from a FullViewModel. CreateController must run
 * first: it builds the layout, hooks key handling, and subscribes to the view model's partial-UI
 * change event and to the PartialscreenAppId config key; OnDestroy undoes these. OnShow creates or
 * restarts the page and, while shown, listens for app state changes, and OnHide stops listening.
 * Most other overrides forward to the page when one exists. In Dim mode, a new partial-screen app
 * id or the virtual remote app coming to the foreground raises HidePartialUIEvent.
 */
using System;
using Tizen.TV.FLUX;
using Tizen.TV.FLUX.Component;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.ViewPlugin.Common;
using Tizen.TV.Service.ViewPlugin.Page;

namespace Tizen.Tv.App.CoBA.Edenview.NUI
{
    internal class PartialUIController : PageControllerBase, IConfigStrListener
    {
        /// <summary>
        /// Supplies the partial-UI tile through GetPartialUITVM; it stays null if CreateController
        /// got a different view model type.
        /// </summary>
        private FullViewModel parentVM = null;
        /// <summary>
        /// Stays null until LoadPage creates the view successfully, and is set back to null by a
        /// Deleted event or OnDestroy; callers check for null before using it.
        /// </summary>
        private PageView page = null;
        private Layout bgLayout = null;
        /// <summary>
        /// Set by OnShow and cleared by OnHide. It makes sure appStateChanged is subscribed only
        /// once, and HasSystemPage returns it.
        /// </summary>
        private bool isShown = false;
        public Tile FocusedTile { get; set; } = null;

        private Layout partialUILayout = null;
        /// <summary>
        /// Set when an angle change arrives before any page exists, so that LoadPage applies
        /// MENU_UNIT_SIZE once, right after it creates the page.
        /// </summary>
        private bool skipAngleChanged = false;

        /// <summary>
        /// Raised only from HidePartialUI.
        /// </summary>
        internal event Action HidePartialUIEvent = null;

        public PartialUIController() { }

        /// <summary>
        /// If either argument fails its cast, the method logs and returns without building the
        /// layout or registering anything.
        /// </summary>
        internal override void CreateController(ListViewModel vm, object parent, object secendParent)
        {
            parentVM = vm as FullViewModel;
            bgLayout = parent as Layout;
            if (parentVM == null || bgLayout == null)
            {
                FSLogger.Exception(new Exception("parentVM == null || bgLayout == null !!!!"));
                return;
            }

            // Starts at window size; OnAngleChanged later replaces this with MENU_UNIT_SIZE.
            partialUILayout = new Layout(LayoutTypes.Custom) { Name = "partialUILayout", UnitSize = new UnitSize(GUIDef.WINDOW_UNIT_WIDTH, GUIDef.WINDOW_UNIT_HEIGHT) };
            partialUILayout.LayoutParam.ItemGap = 0;
            partialUILayout.LayoutParam.HeightResizePolicy = ResizePolicyTypes.None;
            partialUILayout.LayoutParam.WidthResizePolicy = ResizePolicyTypes.None;
            partialUILayout.LayoutParam.EnableRTL = true;
            partialUILayout.KeyEvent += OnKeyEvent;

            // OnChange below receives changes to this key until OnDestroy unregisters it.
            FSConfigAdapter.GetInstance().RegisterConfigStrChanged(FSConfigAdapter.StrKey.PartialscreenAppId, this);
            parentVM.PartialUIChangedEventHandler += PartialUIChangedEventHandler;

            bgLayout.Add(partialUILayout);
            bgLayout.UpdateLayout();
        }

        private void PartialUIChangedEventHandler(object sender, FullViewModel.SpecialTVMChangedEventArgs e)
        {
            switch (e.EventType)
            {
                // Nothing is done on Added; the page is created lazily by LoadPage when the
                // controller is shown.
                case FullViewModel.ChangedEventType.Added:
                    break;
                case FullViewModel.ChangedEventType.Changed:
                    // Passes the new tile to an existing page; if no page exists yet, the change
                    // is dropped.
                    page?.Update(parentVM.GetPartialUITVM()?.Tile);
                    break;
                // Uses the same teardown as OnDestroy, so the next LoadPage builds a fresh page.
                case FullViewModel.ChangedEventType.Deleted:
                    if (page != null)
                    {
                        page.OnHide(false);
                        page.Stop(false);
                        page.DestroyView();
                        page = null;
                    }
                    break;
            }
        }

        /// <summary>
        /// Handles key-down only and returns true to consume the key. Home/Exit, when shown with
        /// partial focus: Edit mode sends EDIT_DONE with the selected tile's ID and then WAS_EDIT
        /// true, and Dim mode sends WAS_EDIT false. Back: Dim mode sends WAS_EDIT false, and Edit
        /// mode sends CHANGE_PARTIALUI_ZONE only when the caller is the sidebar process. Every
        /// other combination returns false.
        /// </summary>
        private bool OnKeyEvent(object sender, Tizen.NUI.BaseComponents.View.KeyEventArgs e)
        {
            if (e.Key.State == Tizen.NUI.Key.StateType.Down)
            {
                FSLogger.DebugC("OnKeyEvent.partialLauncherLayout Key : %s1", s1: e.Key.KeyPressedName);

                switch (e.Key.KeyPressedName)
                {
                    case "XF86Home":
                    case "XF86Exit":
                        if (CurrentState.Shown && CurrentState.IsFocused(FocusType.Partial))
                        {
                            if (CurrentState.CurrentMode == ShowMode.Edit)
                            {
                                ViewEventHandler.GetInstance().SendViewEvent(ViewEvent.EDIT_DONE,
                                    CurrentStateManager.SelectedPageTile?.ID);

                                ViewEventHandler.GetInstance().SendViewEvent(ViewEvent.WAS_EDIT, true);
                                return true;
                            }
                            else if (CurrentState.CurrentMode == ShowMode.Dim)
                            {
                                ViewEventHandler.GetInstance().SendViewEvent(ViewEvent.WAS_EDIT, false);
                                return true;
                            }
                        }
                        break;
                    case "XF86Back":
                        if (CurrentState.Shown && CurrentState.IsFocused(FocusType.Partial))
                        {
                            if (CurrentState.CurrentMode == ShowMode.Dim)
                            {
                                ViewEventHandler.GetInstance().SendViewEvent(ViewEvent.WAS_EDIT, false);
                                return true;
                            }
                            else if (CurrentState.CurrentMode == ShowMode.Edit)
                            {
                                if(AppControlConverter.CallerApplicationId == GUIDef.SIDEBAR_PROCESS)
                                {
                                    ViewEventHandler.GetInstance().SendViewEvent(ViewEvent.CHANGE_PARTIALUI_ZONE, false);
                                    return true;
                                }
                            }
                        }
                        break;
                    // Arrow keys are always consumed on key-down, whatever the state, so
                    // directional presses stop at this layout.
                    case "Right":
                    case "Left":
                    case "Up":
                    case "Down":
                        return true;
                    default:
                        break;
                }
            }

            return false;
        }

        /// <summary>
        /// Does nothing for a null tile. When a page already exists, rootTile is not applied to it;
        /// content updates arrive through the Changed event instead.
        /// </summary>
        internal void LoadPage(Tile rootTile)
        {
            if (rootTile == null)
            {
                return;
            }

            if (page == null)
            {
                page = new PageView();
                // If CreateView fails, page is reset to null, so Start, OnShow and the deferred
                // angle change below are all skipped.
                if (!page.CreateView(partialUILayout, rootTile))
                {
                    page = null;
                }
            }
            page?.Start();
            page?.OnShow(true);
            // Applies an angle change that OnAngleChanged could not deliver because no page
            // existed yet.
            if (skipAngleChanged)
            {
                page?.OnAngleChanged(GUIDef.MENU_UNIT_SIZE);
                skipAngleChanged = false;
            }
        }

        /// <summary>
        /// Returns the second child (index 1) of the tile. If the tile has one child or none, it
        /// returns null.
        /// </summary>
        private Tile DefaultFocusTile(Tile tile)
        {
            var partialUIHeaderTile = NewPageModel.GetInstance().GetChildren(tile);
            if (partialUIHeaderTile.Count > 1)
            {
                FSLogger.DebugC(partialUIHeaderTile[1].ID);
                return partialUIHeaderTile[1];
            }
            else
                return null;
        }

        /// <summary>
        /// A non-null target tile first resets the page state. The method returns false when there
        /// is no page.
        /// </summary>
        internal bool FocusTo(bool defaultFocus, Tile tile)
        {
            if (tile != null)
            {
                InitState();
            }
            return page?.SetFocus(defaultFocus, tile, true) ?? false;
        }

        /// <summary>
        /// Reports whether the controller is shown, not whether a page has been created.
        /// </summary>
        internal bool HasSystemPage()
        {
            return isShown;
        }

        /// <summary>
        /// Succeeds only when a page exists and the controller is shown. Main-focus state is passed
        /// as the defaultFocus argument.
        /// </summary>
        internal override bool AutoFocus(Tile focusLayer = null, bool withAni = true)
        {
            if (page != null && isShown)
            {
                if (page.SetFocus(CurrentState.IsFocused(FocusType.Main), focusLayer, false))
                {
                    return true;
                }
            }
            return false;
        }

        internal void InitState()
        {
            page?.InitState();
        }

        internal override void OnFocusTransition(FocusState oldFocus, FocusState newFocus, bool animate)
        {
            page?.OnFocusTransition(oldFocus, newFocus, animate);
        }

        internal override void OnShow(bool withAni = true, bool init = false)
        {
            FSLogger.InfoC("withAni:%s1, init:%s2", s1: withAni ? "T" : "F", s2: init ? "T" : "F");
            // A null view model entry gives a null tile, which LoadPage ignores.
            LoadPage(parentVM.GetPartialUITVM()?.Tile);
            bgLayout.RaiseToTop();

            if(CurrentState.CurrentMode == ShowMode.Dim)
            {
                // The virtual remote app is paused in Dim mode; if it comes back to the
                // foreground, OnAppStateChanged hides the partial UI.
                Tizen.TV.Application.AppManagerExtension.PauseApp(GUIDef.VIRTUAL_REMOTE_APPID);
            }

            // Repeated OnShow calls do not add the handler a second time.
            if (!isShown)
            {
                Tizen.TV.Application.AppManagerExtension.appStateChanged += OnAppStateChanged;
                isShown = true;
            }
        }

        /// <summary>
        /// Returns true and shows the popup only on MLED models while the FTE value is 0. Choosing
        /// Close hides the widget and writes 1, so later calls return false until the value is 0
        /// again.
        /// </summary>
        public bool HandlePopUpCase()
        {
            if (GUIDef.IsMLEDModel == false)
            {
                FSLogger.InfoC("Not MLED model");
                return false;
            }

            if (IsFTEStatus() == false)
            {
                FSLogger.InfoC("Not FTE Status");
                return false;
            }
            else
            {
                FSLogger.InfoC("Show Toast popup.");
                var popup = new Tizen.TV.Service.CoBA.BPI.MessageBox(ResourceGUI.ResourceTts.Text(ResourceGUI.ResourceTts.TextType.Title_partial_FTE_Popup),
                    ResourceGUI.ResourceTts.Text(ResourceGUI.ResourceTts.TextType.Description_partial_FTE_Popup),
                    new System.Collections.Generic.List<Tizen.TV.Service.CoBA.BPI.MessageBox.Button>() {
                        new Tizen.TV.Service.CoBA.BPI.MessageBox.Button(ResourceGUI.ResourceTts.Text(ResourceGUI.ResourceTts.TextType.NotMeGUI_Close), () =>
                        {
                            FSLogger.InfoC("Close is selected. Set FTE Status to 1");
                            Singleton.Resolve<WidgetManager>().HideWidget();
                            Tizen.TV.System.Vconf.SetInt(GUIDef.FTE_KEY, 1);
                        })
                    }, 0, Tizen.TV.Service.CoBA.BPI.DimType.Dim);

                popup.SetImage(Tizen.TV.UIFW.UIConfig.ResourceUtility.GetResourcePath("com.quavilor.tv.csfs", "popup_img.png"));

                Singleton.Resolve<WidgetManager>().ShowMessageBox(popup);
                return true;
            }
        }

        /// <summary>
        /// True when the stored FTE value is 0. Example: 0 gives true, 1 gives false.
        /// </summary>
        private bool IsFTEStatus()
        {
            int isChecked;
            Tizen.TV.System.Vconf.GetInt(GUIDef.FTE_KEY, out isChecked);
            return isChecked == 0;
        }

        /// <summary>
        /// Reacts only when the virtual remote app enters the foreground. Errors from resolving the
        /// pid are swallowed so the handler never throws.
        /// </summary>
        private void OnAppStateChanged(object sender, Tizen.TV.Application.AppStateChangeEventArgs e)
        {
            if (e == null) return;

            try
            {
                var appId = Tizen.Applications.ApplicationManager.GetAppId(e.Pid);

                if (appId == GUIDef.VIRTUAL_REMOTE_APPID)
                {
                    FSLogger.InfoC("AppStateChanged %d1", (long)e.State);
                    switch ((Tizen.TV.Application.AppStateExtension)e.State)
                    {
                        case Tizen.TV.Application.AppStateExtension.Foreground:
                            HidePartialUI();
                            break;
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Hides the page but does not stop or destroy it, so the next OnShow reuses the same page.
        /// </summary>
        internal override void OnHide()
        {
            page?.OnHide(false);
            page?.OnPartialChanged(false);

            if (isShown)
            {
                Tizen.TV.Application.AppManagerExtension.appStateChanged -= OnAppStateChanged;
                isShown = false;
            }
        }

        /// <summary>
        /// Forwarded only while shown.
        /// </summary>
        internal override void OnHighContrastChanged()
        {
            if (isShown)
            {
                page?.OnHighContrastChanged();
            }
        }

        /// <summary>
        /// Forwarded only while shown.
        /// </summary>
        internal override void OnEnlargeChanged()
        {
            if (isShown)
            {
                page?.OnEnlargeChanged();
            }
        }

        /// <summary>
        /// The layout is always resized here. The page gets the new size now, or later in LoadPage
        /// through skipAngleChanged.
        /// </summary>
        internal override void OnAngleChanged()
        {
            partialUILayout.UnitSize = GUIDef.MENU_UNIT_SIZE;

            if (page != null)
            {
                page.OnAngleChanged(GUIDef.MENU_UNIT_SIZE);
            }
            else
            {
                skipAngleChanged = true;
            }
        }

        /// <summary>
        /// Order matters: the page is hidden, stopped and destroyed before its parent layout is
        /// disposed, and subscriptions are removed afterwards.
        /// </summary>
        internal override void OnDestroy()
        {
            if (page != null)
            {
                page.OnHide(false);
                page.Stop(false);
                page.DestroyView();
                page = null;
            }
            EraseUtil.DisposeAndEraseLayout(ref partialUILayout);

            if (parentVM != null)
            {
                parentVM.PartialUIChangedEventHandler -= PartialUIChangedEventHandler;
            }

            FSConfigAdapter.GetInstance().UnregisterConfigStrChanged(FSConfigAdapter.StrKey.PartialscreenAppId, this);
        }

        internal override void LowMemory(bool lowMemory)
        {
            page?.LowMemory(lowMemory);
        }

        internal override void OnMoveModeChanged(bool start)
        {
            page?.OnMoveModeChanged(start);
        }

        /// <summary>
        /// This forwarder and the next two return false when there is no page.
        /// </summary>
        internal override bool RequestMove(Tile focusTile = null, bool timeout = false)
        {
            return page?.RequestMove(focusTile, timeout) ?? false;
        }

        internal override bool RequestMenu(Tile tile)
        {
            return page?.RequestMenu(tile) ?? false;
        }

        internal override bool CancelMoveMode()
        {
            return page?.CancelMoveMode() ?? false;
        }

        internal override void OnDimStateChanged(bool isDim)
        {
            page?.OnDimStateChanged(isDim);
        }

        /// <summary>
        /// Any non-blank new partial-screen app id requests a hide; null or blank values are
        /// ignored.
        /// </summary>
        public void OnChange(FSConfigAdapter.StrKey key, string changedValue)
        {
            switch (key)
            {
                case FSConfigAdapter.StrKey.PartialscreenAppId:
                    FSLogger.InfoC("PartialscreenAppId:%s1", s1: changedValue);
                    if (!string.IsNullOrWhiteSpace(changedValue))
                    {
                        HidePartialUI();
                    }
                    break;
            }
        }

        /// <summary>
        /// Fires only when all three conditions hold: this controller is shown, the global state is
        /// shown, and the mode is Dim.
        /// </summary>
        private void HidePartialUI()
        {
            if (isShown
                && CurrentState.CurrentMode == ShowMode.Dim
                && CurrentState.Shown)
            {
                HidePartialUIEvent?.Invoke();
            }
        }
    }
}
