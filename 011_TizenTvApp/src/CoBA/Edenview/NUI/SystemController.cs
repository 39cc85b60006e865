/*
 * Hosts the system menu page inside a background layout and passes page events on to a lazily
 * created PageView. CreateController must run first: it stores the view model, builds the box
 * layout that the page draws into, hooks key handling and decides whether to watch the
 * fullscreen_app config. OnShow and LoadPage read the system tile and go through ChangeSystemPage,
 * which shows the page, or hides it when the tile does not keep its view. Most overrides forward
 * to the page only when it exists, and some also require isShown. On light home, Back and Exit are
 * swallowed until a fullscreen app other than this package is reported; that finding is kept in a
 * marker file.
 */
namespace Tizen.Tv.App.CoBA.Edenview.NUI
{
    using Tizen.NUI;
    using Tizen.TV.FLUX;
    using Tizen.TV.FLUX.Component;
    using Tizen.TV.Service.CoBA.Common;
    using Tizen.TV.Service.ViewPlugin.Common;
    using Tizen.TV.Service.ViewPlugin.Page;
    using SideBarUtil;
    using System;
    using Tizen.TV.Application;
    using NUIView = Tizen.NUI.BaseComponents.View;
    using StrKey = Tizen.TV.Service.CoBA.Common.FSConfigAdapter.StrKey;
    using Newtonsoft.Json;
    using global::System.IO;
    internal class SystemController : PageControllerBase, IConfigStrListener
    {
        /// <summary>
        /// Supplies the system tile every time the page is shown. It is set only by
        /// CreateController, so OnShow, LoadPage and SetPartialMode depend on that call having
        /// succeeded.
        /// </summary>
        FullViewModel parentVM = null;
        /// <summary>
        /// Created on first show and reset to null if CreateView fails or OnDestroy runs; every
        /// forwarding method checks it before use.
        /// </summary>
        PageView page = null;
        Layout bgLayout = null;
        /// <summary>
        /// Set once ChangeSystemPage finishes and cleared by OnHide. It gates AutoFocus,
        /// SetPartialMode and the contrast and enlarge updates, and HasSystemPage returns it.
        /// </summary>
        bool isShown = false;
        Layout menuLayout = null;

        /// <summary>
        /// Save Focused Tile for restoring previous state.
        /// </summary>
        public Tile FocusedTile { get; set; } = null;
        /// <summary>
        /// Records an angle change that arrived while no page existed, so the next ChangeSystemPage
        /// can apply it.
        /// </summary>
        bool skipAngleChanged = false;
        /// <summary>
        /// While false on light home, Back and Exit keys are consumed. Only CreateController sets
        /// it back to false.
        /// </summary>
        private bool hasAnotherFullScreenApp = false;
        /// <summary>
        /// If this file exists when CreateController runs, an earlier CheckFullScreenApp already
        /// found another fullscreen app.
        /// </summary>
        private static readonly string FULLSCREEN_CEHCK_FILE_PATH = "/tmp/firstscreen_fullscreencheck";
        /// <summary>
        /// Records whether the config listener was registered, so OnDestroy unregisters only in
        /// that case.
        /// </summary>
        private bool regstConfigStrChanged = false;

        public SystemController() : base()
        { }

        internal override void CreateController(ListViewModel vm, object parent, object secendParent)
        {
            parentVM = vm as FullViewModel;
            bgLayout = parent as Layout;

            // Returning here leaves menuLayout null, and later calls such as OnAngleChanged then
            // use it unset.
            if (parentVM == null || bgLayout == null)
            {
                FSLogger.Exception(new Exception("parentVM == null || bgLayout == null !!!!"));
                return;
            }

            menuLayout = new Layout(LayoutTypes.Box)
            {
                Name = "systemLayout",
                UnitSize = GUIDef.MENU_UNIT_SIZE
            };
            menuLayout.LayoutParam.ItemGap = 0;
            menuLayout.LayoutParam.HeightResizePolicy = ResizePolicyTypes.FillToParent;
            menuLayout.LayoutParam.EnableRTL = true; // to enable RTL
            menuLayout.KeyEvent += OnKeyEvent;
            // The listener and the Back/Exit blocking are armed only on light home with no marker
            // file. In every other case the controller acts as if another fullscreen app already
            // exists, so Back and Exit pass through.
            if (FSSystemProperty.IsLightHome && (!System.IO.File.Exists(FULLSCREEN_CEHCK_FILE_PATH)))
            {
                FSConfigAdapter.GetInstance().RegisterConfigStrChanged(StrKey.fullscreen_app, this);
                regstConfigStrChanged = true;
                hasAnotherFullScreenApp = false;
            }
            else
            {
                hasAnotherFullScreenApp = true;
            }
            bgLayout.Add(menuLayout);
            bgLayout.UpdateLayout();
        }

        /// <summary>
        ///  Set focus to page, if focused to sidebar
        /// </summary>
        bool SetFocusToPage()
        {
            // Acts only while the page is shown and the system page has focus. It hides the toast,
            // clears NUI focus and asks for focus on the selected page tile (a null id if none).
            // Returning true consumes the Home key.
            if (CurrentState.Shown && CurrentState.IsFocused(FocusType.SystemPage))
            {
                Singleton.Resolve<WidgetManager>().HideImageToastPopup();

                // clear focus by external co nui
                FocusManager.Instance.ClearFocus();

                ViewEventHandler.GetInstance().SendViewEvent(ViewEvent.SetFocus, CurrentStateManager.SelectedPageTile?.ID);
                ViewEventHandler.GetInstance().SendViewEvent(ViewEvent.FocusChanged, true);
                return true;
            }

            return false;
        }

        bool OnKeyEvent(object sender, NUIView.KeyEventArgs e)
        {
            // Only key-down is handled; key-up and unlisted keys return false and propagate.
            if (e.Key.State == Key.StateType.Down)
            {
                FSLogger.DebugC("OnKeyEvent.ContentView Key : %s1", e.Key.KeyPressedName);

                switch (e.Key.KeyPressedName)
                {
                    case "XF86Back":
                    case "XF86Exit":
                        // Asks for the current fullscreen app id and consumes the key while
                        // CheckFullScreenApp returns false. Otherwise the break returns false and
                        // the key propagates.
                        if (FSSystemProperty.IsLightHome && !hasAnotherFullScreenApp)
                        {
                            if(!CheckFullScreenApp(AppContextExtension.GetFullscreenApplicationId()))
                            {
                                FSLogger.ErrorC("CheckFullScreenApp == false");
                                return true;
                            }
                        }
                        break;
                    case "XF86Home":
                        return SetFocusToPage();
                    case "Right":
                    case "Left":
                        FSLogger.InfoC("[%s1] : FocusType.SystemPage[%s2] FocusedTile[%s3]",
                            e.Key.KeyPressedName, CurrentState.IsFocused(FocusType.SystemPage) ? "true" : "false", FocusedTile?.ID);

                        // While the system page has focus and a page tile is selected, Left and
                        // Right are always consumed. Only the forward key closes the page: Right
                        // in LTR, Left in RTL. For example, in RTL, Left turns off partial mode
                        // and sends Closed for FocusedTile, while Right does nothing.
                        if (CurrentState.IsFocused(FocusType.SystemPage) && CurrentStateManager.SelectedPageTile != null)
                        {
                            // separate working from key direction and ui direction.
                            if ((SystemProperty.Instance.UIDirection == UIDirection.LTR && e.Key.KeyPressedName == "Right")
                                || (SystemProperty.Instance.UIDirection == UIDirection.RTL && e.Key.KeyPressedName == "Left"))
                            {
                                page?.OnPartialChanged(false);
                                CurrentState.ShownWithRecentApp = RecentAppSupportType.NoSupport;
                                ViewEventHandler.GetInstance().SendViewEvent(ViewEvent.Closed, new ViewEventArgs(FocusedTile?.ID, false));
                            }

                            return true;
                        }

                        break;
                    case "Up":
                    case "Down":
                        // Up and Down are always consumed, whatever the focus state.
                        return true;
                }
            }

            return false;
        }

        internal void LoadPage(bool withAni = true)
        {
            // Takes the same path as OnShow.
            ChangeSystemPage(parentVM.GetSystemTile());
        }

        void RegisterSystemColorTable(Tile focusedTile)
        {
            // A missing extension or a blank color_table leaves the preset colors untouched.
            var extension = focusedTile?.CurrentElement?.UiExtension?.ToObject<SideBarExtension>();
            if (!string.IsNullOrWhiteSpace(extension?.color_table))
            {
                FSLogger.DebugC("Register System ColorTable : %s1", extension.color_table);
                PresetController.RegisterColorChipTable(extension.color_table);
            }
        }

        internal void ChangeSystemPage(Tile rootTile)
        {
            // A null tile, a null element or KeepView being false all mean the page should be
            // hidden. After this check CurrentElement is non-null.
            if (rootTile?.CurrentElement?.KeepView != true)
            {
                // hide when closed
                OnHide();
                return;
            }

            if (rootTile.CurrentElement == null)
            {
                FSLogger.DebugC("Focus to %s1 id=%s2, keep_view= null",
                    rootTile.CurrentElement?.Title, rootTile.ID);
            }
            else
            {
                FSLogger.DebugC("Focus to %s1 id=%s2, keep_view=%s3",
                    rootTile.CurrentElement?.Title, rootTile.ID, rootTile.CurrentElement.KeepView ? "T" : "F");
            }

            // Registers the color table before the page is created or shown.
            RegisterSystemColorTable(rootTile);
            // crate page view.
            if (page == null)
            {
                page = new PageView();
                // If CreateView fails, page goes back to null. The page calls below then do
                // nothing, but isShown is still set to true and bgLayout is still raised.
                if (!page.CreateView(menuLayout, rootTile))
                {
                    page = null;
                }
            }

            page?.Start();
            page?.OnShow(true);
            // Gives the page the tile saved in FocusedTile, so the earlier focus comes back.
            page?.CurrentFocusTile(FocusedTile);

            if (FocusedTile?.ID == "s/source")
            {
                Singleton<PresentationData>.GetInstance().PrintEntityChildren(FocusedTile);
            }

            // Applies an angle change that OnAngleChanged deferred because no page existed yet.
            if (skipAngleChanged)
            {
                page?.OnAngleChanged(GUIDef.MENU_UNIT_SIZE);
                skipAngleChanged = false;
            }

            bgLayout.RaiseToTop();
            isShown = true;
        }

        Tile DefaultFocusTile(Tile tile)
        {
            var childList = NewPageModel.GetInstance().GetChildren(tile);
            if (childList.Count > 1)
            {
                FSLogger.DebugC(childList[1].ID);
                return childList[1];
            }

            return null;
        }

        internal bool FocusTo(Tile tile)
        {
            if (tile != null)
            {
                // A non-null target resets the page state before focusing. With no page this
                // returns false.
                InitState();
            }

            // Passes whether the Viewer has focus, and asks for animation.
            return page?.SetFocus(CurrentState.IsFocused(FocusType.Viewer), tile, true) ?? false;
        }

        internal bool HasSystemPage()
        {
            return isShown;
        }

        internal override bool AutoFocus(Tile focusLayer = null, bool withAni = true)
        {
            // Acts only when the page exists and is shown. It always focuses without animation,
            // whatever withAni says.
            if (page != null && isShown)
            {
                if (page.SetFocus(CurrentState.IsFocused(FocusType.Viewer), focusLayer, false))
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
            FSLogger.DebugC("withAni:%s1, init:%s2", withAni ? "T" : "F", init ? "T" : "F");
            // The parameters are only logged. The system tile is read again, so a tile that no
            // longer keeps its view gets hidden.
            ChangeSystemPage(parentVM.GetSystemTile());
        }

        internal override void OnHide()
        {
            // Hides the page without destroying it, so the next show reuses the same PageView.
            page?.OnHide(false);
            page?.OnPartialChanged(false);
            isShown = false;
        }

        internal void SetPartialMode()
        {
            // Acts only while shown. The IPC proxy is set up for the system tile's app before the
            // page switches to partial mode.
            if (isShown)
            {
                var appID = Singleton<PresentationData>.GetInstance().GetAppID(parentVM.GetSystemTile());
                Singleton<IPCManager>.GetInstance().ProxyInit(appID);
                page?.OnPartialChanged(true);
            }
        }

        internal override void OnHighContrastChanged()
        {
            if (isShown)
            {
                page?.OnHighContrastChanged();
            }
        }

        internal override void OnEnlargeChanged()
        {
            if (isShown)
            {
                page?.OnEnlargeChanged();
            }
        }

        internal override void OnAngleChanged()
        {
            // The layout always takes the new unit size. The page gets it now, or on its next show
            // if it does not exist yet.
            menuLayout.UnitSize = GUIDef.MENU_UNIT_SIZE;

            if (page != null)
            {
                page.OnAngleChanged(GUIDef.MENU_UNIT_SIZE);
            }
            else
            {
                skipAngleChanged = true;
            }
        }

        internal override void OnDestroy()
        {
            // Removes the config listener only if CreateController registered it.
            if (regstConfigStrChanged)
            {
                FSConfigAdapter.GetInstance().UnregisterConfigStrChanged(StrKey.fullscreen_app, this);
            }

            if (page != null)
            {
                // Hides the page without restoring the source, then stops it, destroys it and
                // drops the reference.
                page.OnHide(restoreSource: false);
                page.Stop(reciprocalCheck: false);
                page.DestroyView();
                page = null;
            }
        }

        internal override void LowMemory(bool lowMemory)
        {
            page?.LowMemory(lowMemory);
        }

        internal override void OnMoveModeChanged(bool start)
        {
            page?.OnMoveModeChanged(start);
        }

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
        /// check fullscreen apps
        /// </summary>
        private bool CheckFullScreenApp(string appID)
        {
            // A non-blank id that differs from Globals.PACKAGE_ID counts as another fullscreen
            // app: the flag is set, the marker file is written and the listener is removed. A
            // blank id or this package's own id leaves the flag as it was. For example, when this
            // package is the fullscreen app, the result stays false and Back stays swallowed.
            if ((!string.IsNullOrWhiteSpace(appID) && (appID != Globals.PACKAGE_ID)))
            {
                hasAnotherFullScreenApp = true;
                CreateCheckFullScreenFile(FULLSCREEN_CEHCK_FILE_PATH);
                // unregist fullscreen_app config listener when found other fullscreen app
                if (regstConfigStrChanged)
                {
                    FSConfigAdapter.GetInstance().UnregisterConfigStrChanged(StrKey.fullscreen_app, this);
                }
            }

            return hasAnotherFullScreenApp;
        }

        public void CreateCheckFullScreenFile(string filename)
        {
            try
            {
                // Only the first detection writes the file; an existing file is left untouched.
                if (File.Exists(filename))
                {
                    return;
                }

                FSLogger.CheckTimeC(filename);

                /* Create the file. */
                Stream fs = File.Open(filename, FileMode.Create);
                // Disposing the writer closes the stream and leaves an empty file; its existence
                // alone is the marker.
                using (BinaryWriter writer = new BinaryWriter(fs))
                {
                }

                FSLogger.InfoC("%s1 is generated", filename);
            }
            catch (Exception e) { FSLogger.Error(e); }
        }
        /// <summary>
        /// Callback function for [fullscreen_app] config value
        /// </summary>
        public void OnChange(StrKey key, string changedValue)
        {
            // Ignores other keys, and stops checking once another fullscreen app has been found.
            if (key == StrKey.fullscreen_app)
            {
                FSLogger.InfoC("fullscreen_app:%s1", changedValue);
                if(!hasAnotherFullScreenApp)
                {
                    CheckFullScreenApp(changedValue);
                }
            }
        }
    }
}
