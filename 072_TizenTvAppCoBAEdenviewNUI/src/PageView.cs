/*
 * Hosts one view-plugin page inside its own linear layout under a background layout and forwards
 * page-level calls to it. CreateView builds the layout and asks the page manager for a page bound
 * to the model's tile with the given tile's ID, falling back to the given tile, and tears
 * everything down if no page comes back. Later calls go through currentPage with null checks, so
 * after a failed create or DestroyView they do nothing and bool requests return false. Most state
 * changes reach the page as OnStateChanged with a string key, and a relayout asked for while
 * hidden is held until the next OnShow.
 */
using System;
using Tizen.TV.FLUX;
using Tizen.TV.FLUX.Component;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.ViewPlugin.Common;
using Tizen.TV.Service.ViewPlugin.Page;
using Tile = Tizen.TV.Service.ViewPlugin.Page.Tile;

namespace Tizen.Tv.App.CoBA.Edenview.NUI
{
    internal class PageView
    {
        /// <summary>
        /// Shared manager fetched in the constructor; it creates, updates and destroys currentPage.
        /// </summary>
        protected ViewPluginPageManager vpPageManager = null;
        protected ViewPluginPageBase currentPage = null;
        private Layout bgLayout = null;
        private Layout pageLayout = null;
        private Tile parentTile = null;
        private bool onShow = false;
        /// <summary>
        /// Set when a rotation arrives while hidden; OnShow then relayouts bgLayout once and clears
        /// it.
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

            // The layout name carries the tile ID, e.g. a tile with ID 7 gives bgFrame_7.
            pageLayout = new Layout(LayoutTypes.Linear)
            {
                Name = "bgFrame_" + parentTile.ID
            };
            pageLayout.LayoutParam.ItemGap = 0;
            pageLayout.LayoutParam.WidthResizePolicy = ResizePolicyTypes.Fixed;
            pageLayout.LayoutParam.HeightResizePolicy = ResizePolicyTypes.Fixed;
            pageLayout.LayoutParam.Align = Aligns.Center;
            // The layout is attached and laid out before the page is created on it.
            bgLayout.Add(pageLayout);
            bgLayout.UpdateLayout();

            // The page shows the tile of the same category in the model the services' databases fill.
            currentPage = vpPageManager.Create(pageLayout, NewPageModel.GetInstance().GetTile(parentTile.ID) ?? parentTile);
            if (currentPage == null)
            {
                // Disposes the layout just added, so a failed create does not keep it, and the
                // caller gets false.
                DestroyView();
                return false;
            }

            return true;
        }

        internal void DestroyView()
        {
            // Disposal of the layout and the page is handed to FSEventManager.Send as a callback
            // rather than done inline.
            FSEventManager.Send<FSEventManager.Object>(o =>
            {
                EraseUtil.DisposeAndEraseLayout(ref pageLayout);
                if (currentPage != null)
                {
                    FSLogger.Debug("Destory, " + currentPage.RootTile?.ID);
                    vpPageManager.Destroy(currentPage);
                    currentPage = null;
                }
            });
        }

        internal void Start()
        {
            currentPage?.Start();
        }

        internal void Stop(bool keepVM = false)
        {
            var ext = currentPage?.RootTile?.CurrentElement?.UiExtension?.ToObject<PageViewExtension>();
            if (ext?.preloading ?? false)
            {
            }

            currentPage?.Stop(keepVM);
        }

        internal void Update(Tile tile)
        {
            // parentTile is replaced even when no page exists, so GetParentTile reports the latest
            // tile.
            parentTile = tile;
            if (currentPage != null)
            {
                // Same lookup as CreateView: the model's tile for this ID wins, the passed tile is
                // the fallback.
                vpPageManager.Update(currentPage, NewPageModel.GetInstance().GetTile(tile.ID) ?? tile);
            }
        }

        internal bool SetFocus(bool defaultFocus, Tile currentTile, bool withAni)
        {
            return currentPage?.SetFocus(defaultFocus, currentTile, withAni) ?? false;
        }

        internal bool RequestMove(Tile tile, bool timeout = false)
        {
            return currentPage?.RequestMove(tile, timeout) ?? false;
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
            // Tells the page memory is not low before showing it.
            LowMemory(false);
            pageLayout?.Show();
            currentPage?.Show(withAni);

            onShow = true;
            // Applies a background relayout that OnAngleChanged held back while hidden.
            if (skipUpdateLayout)
            {
                bgLayout?.UpdateLayout();
                skipUpdateLayout = false;
            }
        }

        /// <summary>
        /// skipHide hides only the layout and leaves the page's own Hide uncalled; onShow is
        /// cleared either way.
        /// </summary>
        internal void OnHide(bool skipHide = false)
        {
            pageLayout?.Hide();
            if (!skipHide)
            {
                currentPage?.Hide();
            }
            onShow = false;
        }

        internal void LowMemory(bool lowMemory)
        {
            currentPage?.OnStateChanged("LowMemory", lowMemory);
        }

        internal void OnHighContrastChanged()
        {
            currentPage?.OnStateChanged("OnHighcontrastChanged");
        }

        internal void OnEnlargeChanged()
        {
            currentPage?.OnStateChanged("OnEnlargeChanged");
        }

        /// <summary>
        /// The page always hears the new size; the background relayout runs now only if shown,
        /// otherwise it waits for OnShow.
        /// </summary>
        internal void OnAngleChanged(UnitSize windowSize)
        {
            currentPage?.OnStateChanged("OnAngleChanged", windowSize);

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

        /// <summary>
        /// Target type for ToObject on a root tile's UiExtension; preloading stays false when the
        /// extension lacks it.
        /// </summary>
        public class PageViewExtension
        {
            public bool preloading { get; set; } = false;
        }
    }
}
