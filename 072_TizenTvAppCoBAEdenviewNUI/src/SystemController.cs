/*
 * Runs the system menu area: a fixed-size linear layout placed in a background layout, holding at
 * most one PageView for the system tile. CreateController builds that layout and its key handler;
 * OnShow and LoadPage take the system tile from the view model, and ChangeSystemPage either hides
 * the area or creates, starts and shows the page, then raises the background to the top. isShown
 * gates autofocus, partial mode and accessibility forwarding, and a rotation that comes before the
 * page exists is remembered and replayed on the next show. The other overrides forward straight to
 * the page and do nothing when it is null.
 */
using System;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.TV.FLUX;
using Tizen.TV.FLUX.Component;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.ViewPlugin.Common;
using Tizen.TV.Service.ViewPlugin.Page;
using Tile = Tizen.TV.Service.ViewPlugin.Page.Tile;

namespace Tizen.Tv.App.CoBA.Edenview.NUI
{
    internal class SystemController : PageControllerBase
    {
        private FullViewModel parentVM = null;
        private PageView page = null;
        private Layout bgLayout = null;

        /// <summary>
        /// True from a ChangeSystemPage that keeps the view until the next OnHide.
        /// </summary>
        private bool isShown = false;
        private Layout menuLayout = null;
        /// <summary>
        /// Set by OnAngleChanged when no page exists yet; ChangeSystemPage applies the new size
        /// once and clears it.
        /// </summary>
        private bool skipAngleChanged = false;

        public SystemController() : base()
        {
        }

        internal override void CreateController(ListViewModel vm, object parent, object secendParent = null)
        {
            // A wrong type or null for either argument logs an exception and builds no menu
            // layout.
            parentVM = vm as FullViewModel;
            bgLayout = parent as Layout;

            if (parentVM == null || bgLayout == null)
            {
                FSLogger.Exception(new Exception("parentVM == null || bgLayout == null !!!!"));
            }
            else
            {
                menuLayout = new Layout(LayoutTypes.Linear)
                {
                    Name = "systemLayout",
                    UnitSize = GUIDef.MENU_UNIT_SIZE
                };
                menuLayout.LayoutParam.ItemGap = 0;
                menuLayout.LayoutParam.HeightResizePolicy = ResizePolicyTypes.Fixed;
                menuLayout.LayoutParam.EnableRTL = true;
                menuLayout.KeyEvent += OnKeyEvent;

                bgLayout.Add(menuLayout);
                bgLayout.UpdateLayout();
            }
        }

        /// <summary>
        /// On key-down: Home with menu focus clears focus, returns to the main page with the
        /// selected page tile's ID and reshows; Left and Right are consumed only with menu focus;
        /// Up and Down are always consumed; other keys and every key-up pass on.
        /// </summary>
        private bool OnKeyEvent(object sender, View.KeyEventArgs e)
        {
            if (e.Key.State == Key.StateType.Down)
            {
                FSLogger.Debug("OnKeyEvent.ContentView Key : " + e.Key.KeyPressedName);
                switch (e.Key.KeyPressedName)
                {
                    case "XF86Home":
                        if (CurrentState.IsFocused(FocusType.Menu))
                        {
                            FocusManager.Instance.ClearFocus();
                            ViewEventHandler.GetInstance().SendViewEvent(ViewEvent.BackToMainPage, CurrentStateManager.SelectedPageTile?.ID);
                            ViewEventHandler.GetInstance().SendViewEvent(ViewEvent.Show, true);
                            return true;
                        }
                        break;
                    case "Right":
                    case "Left":
                        if (CurrentState.IsFocused(FocusType.Menu))
                        {
                            return true;
                        }
                        break;
                    case "Up":
                    case "Down":
                        return true;
                    default:
                        break;
                }
            }
            return false;
        }

        internal void LoadPage(bool withAni = true)
        {
            // Same path as OnShow: the view model's system tile goes through ChangeSystemPage.
            ChangeSystemPage(parentVM.GetSystemTile());
        }

        private void RegisterSystemColorTable(Tile focusedTile)
        {
            var ext = focusedTile?.CurrentElement?.UiExtension?.ToObject<SideBarUtil.SideBarExtension>();
            if (!string.IsNullOrWhiteSpace(ext?.color_table))
            {
                FSLogger.Debug("Register System ColorTable : " + ext.color_table);
                PresetController.RegisterColorChipTable((ext.color_table));
            }
        }

        internal void ChangeSystemPage(Tile focusedTile)
        {
            // A null tile, or one whose element lacks KeepView true, hides the area instead of
            // showing a page.
            if (!(focusedTile?.CurrentElement?.KeepView ?? false))
            {
                OnHide();
            }
            else
            {

                FSLogger.Debug("Focus to " + focusedTile.CurrentElement?.Title 
                    + " id = " + focusedTile.ID + ", keep_view =" + focusedTile.CurrentElement?.KeepView);

                // The tile's color table, if any, is registered before the page is built or shown.
                RegisterSystemColorTable(focusedTile);

                // The PageView is created once and reused; a failed CreateView leaves page null,
                // so the calls below do nothing, yet isShown is still set.
                if (page == null)
                {
                    page = new PageView();
                    if (!page.CreateView(menuLayout, focusedTile))
                    {
                        page = null;
                    }
                }
                page?.Start();
                page?.OnShow();
                // The menu page (140's MenuView) lists its rows once told the system tile they are under, as 011's copy tells it.
                page?.CurrentFocusTile(NewPageModel.GetInstance().GetTile(focusedTile.ID));

                if (skipAngleChanged)
                {
                    // size already changed
                    page?.OnAngleChanged(GUIDef.MENU_UNIT_SIZE);
                    skipAngleChanged = false;
                }

                // Raising bgLayout keeps the menu area above its siblings once shown.
                bgLayout.RaiseToTop();
                isShown = true;
            }
        }

        internal bool FocusTo(Tile tile)
        {
            if (tile != null)
            {
                // Resets page state before the preview tile is sent.
                InitState(); 
                // The page previews the system tile the focused tile is under (its layer's parent), as 011's copy tells it.
                page?.CurrentFocusTile(NewPageModel.GetInstance().GetParent(tile, 2));
            }
            // defaultFocus is true exactly when Base holds focus; this focus move is animated.
            return page?.SetFocus(CurrentState.IsFocused(FocusType.Base) ? true : false, tile, true) ?? false;
        }

        internal bool HasSystemPage()
        {
            return isShown;
        }

        /// <summary>
        /// Only a shown page can take focus, and this move is never animated, whatever withAni is.
        /// </summary>
        internal override bool AutoFocus(Tile focusLayer = null, bool withAni = true)
        {
            if (page != null && isShown)
            {
                if (page.SetFocus(CurrentState.IsFocused(FocusType.Base) ? true : false, focusLayer, false))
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
            FSLogger.Debug($"withAni:{withAni}, init:{init}");
            ChangeSystemPage(parentVM.GetSystemTile());
        }

        internal override void OnHide()
        {
            // Partial mode is switched off on every hide, so SetPartialMode has to be called again
            // after the next show.
            page?.OnHide();
            page?.OnPartialChanged(false);
            isShown = false;
        }

        internal void SetPartialMode()
        {
            // Ignored while hidden.
            if (isShown)
            {
                page?.OnPartialChanged(true);
            }
        }

        internal override void OnHighContrastChanged()
        {
            // High contrast and enlarge changes that come while hidden are dropped, not queued as
            // rotation is.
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
            // The menu size is reset on every rotation; without a page the change is recorded for
            // ChangeSystemPage.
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
            // Teardown order is hide, stop with keepVM false, then destroy; a later
            // ChangeSystemPage builds a fresh PageView.
            if (page!=null)
            {
                page.OnHide();
                page.Stop(false);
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

    }
}
