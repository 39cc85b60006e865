/*
 * Builds the list view model for a full page by splitting the root's visible children into a
 * category group and a menu group, and by pulling out two special tiles. GenerateGroupsAndItems
 * sorts the children by type. SysMultiLayer tiles and their composition-item children go to the
 * menu group, VendorIcon and SysSingleLayer tiles are held aside and reported through the two
 * change events, and every other child goes to the category group. The current and focused tiles
 * are kept here and mirrored into CurrentStateManager. The lookup and default-focus methods search
 * either the generated groups or the underlying NewPageModel.
 */
using System;
using System.Collections.Generic;
using Tizen.NUI;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.BusinessData;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.ViewPlugin.Page;
using Tizen.TV.Service.CoBA.Core;

namespace Tizen.Tv.App.CoBA.Edenview.NUI
{
    public class FullViewModel : ListViewModel
    {
        private readonly NewPageModel edenModel;
        private Tile currentTile = null;
        private Tile focusedTile = null;

        /// <summary>
        /// Last SysMultiLayer tile found by GenerateGroupsAndItems; it keeps its previous value
        /// when a later pass finds none.
        /// </summary>
        private Tile systemTile = null;
        /// <summary>
        /// The two group headers are built once in the constructor from dummy tiles, so every
        /// regeneration returns the same instances, category group first, then menu group.
        /// </summary>
        private TileViewModel categoryGroup = null;
        private TileViewModel menuGroup = null;

        /// <summary>
        /// Last reported vendor logo model, compared by reference on each regeneration to choose
        /// the event type.
        /// </summary>
        private TileViewModel vendorLogo = null;
        public event EventHandler<SpecialTVMChangedEventArgs> VendorLogoChangedEventHandler;

        /// <summary>
        /// Last reported partial UI model, tracked the same way as the vendor logo.
        /// </summary>
        private TileViewModel partialUITVM = null;
        public event EventHandler<SpecialTVMChangedEventArgs> PartialUIChangedEventHandler;

        public enum ChangedEventType
        {
            Added,
            Changed,
            Deleted
        }

        public class SpecialTVMChangedEventArgs : EventArgs
        {
            public ChangedEventType EventType;
            /// <summary>
            /// Carries the model for both the vendor logo and the partial UI events, despite its
            /// name; it is null for Deleted.
            /// </summary>
            public TileViewModel VendorLogoTileViewModel;

            public SpecialTVMChangedEventArgs(ChangedEventType eventType, TileViewModel model)
            {
                EventType = eventType;
                VendorLogoTileViewModel = model;
            }
        }

        /// <summary>
        /// Keeps the page model typed as NewPageModel for the focus and tile lookups, besides
        /// handing it to the base list model.
        /// </summary>
        public FullViewModel(NewPageModel model) : base(model)
		{
            edenModel = model;

            categoryGroup = new TileViewModel(CreateDummyTile("categoryGroup"));
            menuGroup = new TileViewModel(CreateDummyTile("menuGroup"));
        }

        ~FullViewModel()
        {
        }

        /// <summary>
        /// Makes a placeholder tile for a group header with no backing data and the Dummy flag set.
        /// It gets an empty TileElement so CurrentElement is not null, and its ID serves as the
        /// group key passed to GenerateItems.
        /// </summary>
        private Tile CreateDummyTile(string id)
        {
            var tile = new Tile(null)
            {
                Visible = true,
                LoadError = false,
                NoImage = false,
                ID = id,
                Dummy = true,
            };
            tile.CurrentElement = new TileElement(null, null);
            return tile;
        }

        /** =================================================================================
         * [Common] about currentTile and focusedTile
         * =================================================================================== */
        public Tile GetCurrentTile()
        {
            return currentTile;
        }

        public void SetCurrentTile(Tile tile)
        {
            // A null tile is logged and ignored, so the previous current tile stays selected.
            if (tile == null)
            {
                FSLogger.ErrorC("parent tile is null");
                return;
            }
            currentTile = tile;
            // Mirrors the selection into shared state so other components read the same page tile.
            CurrentStateManager.SelectedPageTile = currentTile;
            FSLogger.DebugC(tile.ID);
        }

        public Tile GetFocusedTile()
        {
            return focusedTile;
        }

        public void RequestPreloading(bool start, bool forced)
        {
        }

        public void SetFocusedTile(Tile tile)
        {
            focusedTile = tile;
            // Mirrors focus into shared state alongside the local field.
            CurrentStateManager.FocusedPageTile = focusedTile;
            FSLogger.DebugC(focusedTile.ID);
        }

        public bool FocusOnSystemTile()
        {
            return IsCompositionItem(focusedTile);
        }

        private bool IsCompositionItem(Tile tile)
        {
            // Reads the tile's UI extension as a CategoryRootExtension; a null tile, element,
            // extension or flag at any step yields false.
            var ext = tile?.CurrentElement?.UiExtension?.ToObject<CategoryRootExtension>();
            return ext?.composition_item ?? false;
        }

        protected override (List<TileViewModel> groups, List<List<TileViewModel>> items) GenerateGroupsAndItems()
        {
            var tmSection = GetVisibleChildren(root, true);

            var groupLasts = new List<List<TileViewModel>>();
            var menuGroups = new List<TileViewModel>();
            var firstGroupChildren = new List<TileViewModel>();
            var secondGroupChildren = new List<TileViewModel>();
            TileViewModel vendorLogoTileViewModel = null;
            TileViewModel partialUITileViewModel = null;
            for (int i = 0; i < tmSection.Count; ++i)
            {
                // Example: root children [A, L of type VendorIcon, S of type SysMultiLayer with
                // children X (a composition item) and Y] give the groups [categoryGroup,
                // menuGroup] built from [A] and [S, X]. Y is dropped, and L reaches only the
                // vendor logo event.
                if (tmSection[i].Type == "SysMultiLayer")
                {
                    systemTile = tmSection[i].Tile;
                    secondGroupChildren.Add(tmSection[i]);

                    var childrens = GetVisibleChildren(tmSection[i].Tile, true);
                    foreach (var child in childrens)
                    {
                        if (IsCompositionItem(child?.Tile))
                        {
                            secondGroupChildren.Add(child);
                        }
                    }
                }
                else if (tmSection[i].Type == "VendorIcon")
                {
                    vendorLogoTileViewModel = tmSection[i];
                }
                else if (tmSection[i].Type == "SysSingleLayer")
                {
                    partialUITileViewModel = tmSection[i];
                }
                else
                {
                    firstGroupChildren.Add(tmSection[i]);
                }
            }
            // Both updates run on every pass, even with null, so a special tile that has
            // disappeared produces a Deleted event.
            UpdateVendorLogo(vendorLogoTileViewModel);
            UpdateMultiScreenLauncher(partialUITileViewModel);

            // A group is added only when it has children, so the result holds zero, one or two
            // groups. groupLasts is filled by GenerateItems through the ref argument in the same
            // order as the groups.
            if (firstGroupChildren?.Count > 0)
            {
                GenerateItems(categoryGroup.Tile.ID, firstGroupChildren, ref groupLasts);
                menuGroups.Add(categoryGroup);
            }

            if (secondGroupChildren?.Count > 0)
            {
                GenerateItems(menuGroup.Tile.ID, secondGroupChildren, ref groupLasts);
                menuGroups.Add(menuGroup);
            }

            FSLogger.DebugC(LogTag + ".after = " + TileUtils.Describe(menuGroups) + ", " + TileUtils.Describe(groupLasts));

            return (menuGroups, groupLasts);
        }

        private void UpdateVendorLogo(TileViewModel tileViewmodel)
        {
            // Reference comparison: the same instance raises nothing, null to non-null is Added,
            // one non-null to another is Changed, and non-null to null is Deleted.
            if (vendorLogo == tileViewmodel)
            {
                // No updated
            }
            else if (vendorLogo == null)
            {
                // ADD
                vendorLogo = tileViewmodel;
                VendorLogoChangedEventHandler(this, new SpecialTVMChangedEventArgs(ChangedEventType.Added, tileViewmodel));
            }
            else if (tileViewmodel != null)
            {
                // Change
                vendorLogo = tileViewmodel;
                VendorLogoChangedEventHandler(this, new SpecialTVMChangedEventArgs(ChangedEventType.Changed, tileViewmodel));
            }
            else
            {
                // DELETE
                vendorLogo = null;
                VendorLogoChangedEventHandler(this, new SpecialTVMChangedEventArgs(ChangedEventType.Deleted, null));
            }
        }

        private void UpdateMultiScreenLauncher(TileViewModel tileViewmodel)
        {
            // Same transitions as UpdateVendorLogo, but handlers are invoked only when one is
            // subscribed.
            if (partialUITVM == tileViewmodel)
            {
                // No updated
            }
            else if (partialUITVM == null)
            {
                // ADD
                partialUITVM = tileViewmodel;
                this.PartialUIChangedEventHandler?.Invoke(this, new SpecialTVMChangedEventArgs(ChangedEventType.Added, tileViewmodel));
            }
            else if (tileViewmodel != null)
            {
                // Change
                partialUITVM = tileViewmodel;
                this.PartialUIChangedEventHandler?.Invoke(this, new SpecialTVMChangedEventArgs(ChangedEventType.Changed, tileViewmodel));
            }
            else
            {
                // DELETE
                partialUITVM = null;
                this.PartialUIChangedEventHandler?.Invoke(this, new SpecialTVMChangedEventArgs(ChangedEventType.Deleted, null));
            }
        }

        internal TileViewModel GetTileViewModel(string id)
        {
            if (string.IsNullOrWhiteSpace(id))
            {
                return null;
            }
            // Linear search of the items by group index, returning the first tile whose ID
            // matches; null when none matches or the id is blank.
            for (int i = 0; i < groups.Count; ++i)
            {
                for (int j = 0; j < items[i].Count; ++j)
                {
                    if (items[i][j].Tile.ID == id)
                    {
                        return items[i][j];
                    }
                }
            }
            return null;
        }

        internal Tile GetSystemTile()
        {
            return systemTile;
        }

        internal string GetTileIdByType(string type)
        {
            for (int i = 0; i < groups.Count; ++i)
            {
                for (int j = 0; j < items[i].Count; ++j)
                {
                    // Matches on the type of each item's current element and returns the first
                    // match's tile ID; items without a current element never match.
                    if (items[i][j].CurrentElement?.Type == type)
                    {
                        return items[i][j].Tile.ID;
                    }
                }
            }
            return null;
        }

        internal Tile DefaultFocusTile(bool sidebar = false)
        {
            // Sidebar mode refreshes the presentation root, then takes the focus-priority child of
            // the current tile, falling back to the media tile when there is none.
            if (sidebar)
            {
                Singleton<PresentationData>.GetInstance().UpdateRoot();
                var childTmLast = this.edenModel.FindFocusPriorityChild(currentTile);
                return childTmLast ?? this.edenModel.GetTile(GUIDef.MEDIA_TILE_ID);
            }

            using (var sync = new CheckTime("SyncData", "DefaultFocusTile"))
            {
                // Otherwise walks the priority list in order and returns the first candidate that
                // is visible and has a visible group holding at least one visible tile. Example:
                // with candidates [P1 hidden, P2 whose groups are all hidden, P3 with a visible
                // group holding one visible tile], P3 is returned. Null when no candidate
                // qualifies.
                var childTmLastList = this.edenModel.FindFocusPriorityChildList(currentTile);

                if (childTmLastList != null && childTmLastList.Count > 0)
                {
                    foreach (var childTmLast in childTmLastList)
                    {
                        FSPowerManager powerManager = new FSPowerManager();
                        // Logs each candidate with the current power state; the log does not
                        // affect the choice.
                        FSLogger.DebugC("-" + childTmLast?.ID + ", power=" + FSLogger.GetEnumName(powerManager.PowerState()));

                        if (childTmLast == null || !childTmLast.IsVisible())
                        {
                            continue;
                        }

                        // The list is oder by drm.v_order, so get first child of firstly visible tilegroup parent.
                        var groupTiles = edenModel.GetChildren(childTmLast);
                        if (groupTiles == null)
                        {
                            continue;
                        }

                        foreach (var groupTile in groupTiles)
                        {
                            FSLogger.DebugC("--" + groupTile.ID);
                            if (!groupTile.IsVisible())
                            {
                                continue;
                            }

                            // The list is oder by drm.v_order, so get first child of firstly visible tile.
                            var validTiles = edenModel.GetChildren(groupTile);
                            if (validTiles == null)
                            {
                                continue;
                            }
                            foreach (var validTile in validTiles)
                            {
                                FSLogger.DebugC("---" + validTile.ID);
                                if (validTile.IsVisible())
                                {
                                    // Returns the candidate itself, not the visible tile found
                                    // under it.
                                    return childTmLast;
                                }
                            }
                        }
                    }
                }
                FSLogger.ErrorC("Entity is null");
                return null;
            }
        }

        internal Tile GetTile(string ID)
        {
            // Blank IDs return null without querying the page model.
            if (string.IsNullOrWhiteSpace(ID))
            {
                return null;
            }
            return edenModel.GetTile(ID);
        }

        internal Tile GetPageByLeaf(Tile tile)
        {
            // page/group/tile/element
            return edenModel.GetParent(tile, 3);
        }

        internal TileViewModel GetVendorLogo()
        {
            return vendorLogo;
        }

        internal TileViewModel GetPartialUITVM()
        {
            return partialUITVM;
        }
    }
}
