/*
 * Hosts one view-plugin page inside its own layer layout on a background layout and passes
 * lifecycle, focus, move-mode and state notifications to that page. CreateView builds the layer,
 * asks the page manager to create the page for the tile, and undoes itself through DestroyView
 * when creation returns null. When no page exists, the forwarding methods do nothing and the
 * boolean ones return false. A layout refresh after an angle change is deferred while the view is
 * hidden; the onShow and skipUpdateLayout fields record this so that OnShow can perform the
 * refresh.
 */
using System;
using Newtonsoft.Json;

using Tizen.TV.FLUX;
using Tizen.TV.FLUX.Component;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.ViewPlugin.Common;
using Tizen.TV.Service.ViewPlugin.Page;

using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.NUI.Binding;

#pragma warning disable 1591
namespace Tizen.Tv.App.CoBA.Edenview.NUI
{
    class PageView
    {
        protected ViewPluginPageManager vpPageManager = null;
        protected ViewPluginPageBase currentPage = null;
        private Layout bgLayout = null;
        private Layout pageLayout = null;
        private Tile parentTile = null;
        /// <summary>
        /// True between OnShow and OnHide; OnAngleChanged uses it to decide whether the refresh can
        /// run now.
        /// </summary>
        private bool onShow = false;
        /// <summary>
        /// Set when an angle change arrives while hidden; OnShow consumes it once and clears it.
        /// </summary>
        private bool skipUpdateLayout = false;

        public PageView()
        {
            vpPageManager = Singleton<ViewPluginPageManager>.GetInstance();
        }

        internal Layout GetPageLayout()
        {
            return pageLayout;
        }

        internal Tile GetParentTile()
        {
            return parentTile;
        }

        internal bool CreateView(Layout bgLayout, Tile parentTile)
        {
            this.bgLayout = bgLayout;
            this.parentTile = parentTile;
            // The layer is named after the tile, for example tile ID "A1" gives "bgFrame_A1".
            pageLayout = new Layout(LayoutTypes.Layer)
            {
                Name = "bgFrame_" + parentTile.ID
            };
            pageLayout.LayoutParam.ItemGap = 0;
            pageLayout.LayoutParam.WidthResizePolicy = ResizePolicyTypes.Fixed;
            pageLayout.LayoutParam.HeightResizePolicy = ResizePolicyTypes.Fixed;
            pageLayout.LayoutParam.Align = Aligns.Center;
            // The layer is added and laid out before the page manager creates the page inside it.
            bgLayout.Add(pageLayout);
            bgLayout.UpdateLayout();

            currentPage = vpPageManager.Create(pageLayout, parentTile);
            if (currentPage == null)
            {
                // Removes the empty layer again so a failed creation leaves nothing on bgLayout.
                DestroyView();
                return false;
            }

            return true;
        }

        internal void DestroyView()
        {
            // The cleanup runs inside a callback passed to FSEventManager.Send; the layout is
            // disposed first, then the page is destroyed and cleared so later calls become no-ops.
            FSEventManager.Send<FSEventManager.Object>(o =>
            {
                EraseUtil.DisposeAndEraseLayout(ref pageLayout);

                if (currentPage != null)
                {
                    if (currentPage.RootTile == null)
                    {
                        FSLogger.DebugC("Destory, RootTile is null");
                    }
                    else
                    {
                        FSLogger.DebugC("Destory, %s1", currentPage.RootTile.ID);
                    }
                    vpPageManager.Destroy(currentPage);
                    currentPage = null;
                }
            },null);
        }

        internal void Start()
        {
            currentPage?.Start();
        }

        internal void Stop(bool keepVM)
        {
            currentPage?.Stop(keepVM);
        }

        internal void Update(Tile tile)
        {
            // The tile is stored even without a page, so GetParentTile reflects the latest update.
            parentTile = tile;
            if (currentPage != null)
            {
                vpPageManager.Update(currentPage, tile);
            }
        }

        internal bool SetFocus(bool defaultFocus, Tile currentTile, bool withAni)
        {
            return currentPage?.SetFocus(defaultFocus, currentTile, withAni) ?? false;
        }

        internal bool RequestMove(Tile tile, bool timeout = false)
        {
            // A null page or a refused move both give false.
            if (currentPage?.RequestMove(tile, timeout) ?? false)
            {
                return true;
            }
            return false;
        }

        internal bool RequestMenu(Tile tile)
        {
            return currentPage?.RequestMenu(tile) ?? false;
        }

        internal bool CancelMoveMode()
        {
            return currentPage?.CancelMoveMode() ?? false;
        }

        internal void OnFocusTransition(FocusState oldFocus, FocusState newFocus, bool animate)
        {
            currentPage?.OnFocusTransition(oldFocus, newFocus, animate);
        }

        internal void OnShow(bool withAni = true)
        {
            // Clears the low-memory state before the page is shown again.
            LowMemory(false);
            pageLayout?.Show();
            currentPage?.Show(withAni);
            onShow = true;
            if (skipUpdateLayout)
            {
                bgLayout?.UpdateLayout();
                skipUpdateLayout = false;
            }
        }

        internal void OnHide(bool skipHide = false)
        {
            pageLayout?.Hide();
            // With skipHide only the layer is hidden and the page's own Hide is skipped; onShow is
            // cleared either way.
            if(!skipHide)
            {
                currentPage?.Hide();
            }
            onShow = false;
        }

        internal void LowMemory(bool lowMemory)
        {
            // The state names are passed as plain strings, so the page must match these exact
            // spellings.
            currentPage?.OnStateChanged("LowMemory", lowMemory, null);
        }

        internal void OnHighContrastChanged()
        {
            currentPage?.OnStateChanged("OnHighcontrastChanged");
        }

        internal void OnEnlargeChanged()
        {
            currentPage?.OnStateChanged("OnEnlargeChanged");
        }

        internal void OnAngleChanged(UnitSize windowSize)
        {
            currentPage?.OnStateChanged("OnAngleChanged", windowSize);
            // Example: an angle change while hidden sets skipUpdateLayout, and the next OnShow
            // refreshes bgLayout once and resets the flag.
            if (onShow)
            {
                bgLayout?.UpdateLayout();
            }
            else
            {
                skipUpdateLayout = true;
            }
        }

        internal void OnMoveModeChanged(bool start)
        {
            currentPage?.OnStateChanged("OnMoveModeChanged", start);
        }

        internal void OnDimStateChanged(bool isDim)
        {
            currentPage?.OnStateChanged("OnDimStateChanged", isDim);
        }

        internal void OnPartialChanged(bool enable)
        {
            // In portrait mode the image toast popup is also updated before the page is notified.
            if (CurrentState.PortraitMode)
            {
                Singleton.Resolve<WidgetManager>().UpdateImageToastPopup(enable);
            }
            currentPage?.OnStateChanged("OnPartialChanged", enable);
        }

        internal void InitState()
        {
            currentPage?.OnStateChanged("InitState");
        }

        internal void CurrentFocusTile(Tile tile)
        {
            currentPage?.OnStateChanged("CurrentFocusTile", tile);
        }

        
        public class PageViewExtension
        {
            public bool preloading { get; set; } = false;
        }
    }
}
