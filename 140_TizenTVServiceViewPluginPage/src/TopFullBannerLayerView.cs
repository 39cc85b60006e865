/*
 * Shows one layer's tiles as a single full-width banner and keeps the banner's items in step with
 * a multi-layer view model. CreateLayerView builds a background layout that holds the banner. The
 * view model's insert, update and remove callbacks, plus ResetViews, create, rebind or dispose
 * tile views at the positions that GetBannerListCount computes. Each tile view is stored in
 * tileViewList in the same order as in the banner, so a banner item index picks its list entry
 * and, through it, the view model's group and item indexes. Banner focus changes drive focus,
 * unfocus, show and hide calls on the tiles, and the Return key or a wrapper's button opens the
 * focused item.
 */
namespace Tizen.TV.Service.ViewPlugin.Page
{
    using global::System.Collections.Generic;
    using TV.FLUX.Component;
    using UIFW.UIConfig;
    using CoBA.Common;
    using Common;
    using NUI;

    /// <summary>
    /// Layer for top banner.
    /// </summary>
    internal class TopFullBannerLayerView : LayerView
    {
        /// <summary>
        /// Layer TYPE string.
        /// </summary>
        public static readonly string TYPE = "topfullbanner";

        /// <summary>
        /// The banner component that holds every tile view. It is created in CreateLayerView and
        /// passed by reference to EraseUtil in OnDestroy; HasFocus and TrySetFocus both allow it to
        /// be null.
        /// </summary>
        private FullBanner banner = null;

        /// <summary>
        /// One entry per banner item, in banner order. Each entry pairs a tile view with its group
        /// and item indexes in the view model and with its TileViewModel. Every insert into or
        /// removal from the banner is mirrored here at the same position.
        /// </summary>
        private List<BannerTileViewData> tileViewList = new List<BannerTileViewData>();

        /// <summary>
        /// True until a tile gains focus after entering the banner. It is reset on banner focus
        /// loss and on SwapOut, so the next focused tile is announced in ENTER mode with the item
        /// count.
        /// </summary>
        private bool isFirst = true;

        /// <summary>
        /// A single attribute object is passed to every tile view. Its ViewHeight is set from the
        /// style data in CreateLayerView and OnRelayout, and OnRelayout reassigns it to existing
        /// tile views so they pick up the new height.
        /// </summary>
        private TileViewAttribute tileViewAttribute = new TileViewAttribute(1.0F, 1.0F, TileViewAttribute.FocusType.ZOOM_UP);

        /// <summary>
        /// Initializes a new instance of the <see cref="TopFullBannerLayerView" /> class.
        /// </summary>
        /// <param name="viewModel">The view model.</param>
        public TopFullBannerLayerView(MultiLayerViewModel viewModel)
            : base(viewModel)
        {
            // Used as the prefix in this class's log lines.
            this.tag = "TopFullBannerLayerView";
        }

        /// <summary>
        /// Allocates a new instance of TopFullBannerLayerView.
        /// </summary>
        /// <param name="viewModel">A MultiLayerViewModel instance.</param>
        /// <param name="description">A Description instance.</param>
        /// <returns>A allocated TopFullBannerLayerView object.</returns>
        public static LayerView Alloc(MultiLayerViewModel viewModel, Description description)
        {
            FSLogger.DebugC();
            // The description argument is not used; each call returns a fresh view bound to the
            // given view model.
            return new TopFullBannerLayerView(viewModel);
        }

        /// <summary>
        /// CreateLayerView
        /// </summary>
        protected override void CreateLayerView()
        {
            using (new CheckTime("Create ContentLayerBannerView"))
            {
                // parentLayout is used below but is not set in this class, so the base setup has
                // to run first.
                base.CreateLayerView();

                this.layerBg = new Layout();
                this.layerBg.Name = "layerBg";
                // The background spans the parent's width and takes its height from its children,
                // so the layer is as tall as the banner. Zero padding and gap keep the banner
                // flush with the layer edges.
                this.layerBg.LayoutParam.WidthResizePolicy = ResizePolicyTypes.FillToParent;
                this.layerBg.LayoutParam.HeightResizePolicy = ResizePolicyTypes.FitToChildren;
                this.layerBg.LayoutParam.Padding.Left = 0;
                this.layerBg.LayoutParam.Padding.Right = 0;
                this.layerBg.LayoutParam.Padding.Top = 0;
                this.layerBg.LayoutParam.Padding.Bottom = 0;
                this.layerBg.LayoutParam.ItemGap = 0;

                this.parentLayout.Add(this.layerBg);

                /*
                 * Content Full Banner
                 */
                this.banner = new FullBanner(false, "P_FullBanner_01")
                {
                    Name = "BannerComponent",
                    Focusable = true,
                };
                this.banner.LayoutParam.WidthResizePolicy = ResizePolicyTypes.FillToParent;

                this.layerBg.Add(this.banner);

                // These four handlers are removed as the same set in OnDestroy; any new
                // subscription needs a matching removal there.
                this.banner.KeyEvent += this.OnKeyEvent;
                this.banner.FocusChangedEvent += this.OnBannerFocusChangedEvent;
                this.banner.FocusGained += this.OnBannerFocusGained;
                this.banner.FocusLost += this.OnBannerFocusLost;
                this.banner.ArrowEnabled = false;

                // Style data is refreshed before its ContentHeight and LayerHeight are read below
                // for the tile height and the banner unit height.
                this.UpdateLayerStyleData();

                this.tileViewAttribute.ViewHeight = this.StyleData.ContentHeight;
                this.banner.UnitSizeHeight = this.StyleData.LayerHeight;

                this.banner.UpdateLayout();
                this.layerBg.UpdateLayout();
                this.parentLayout.UpdateLayout();
            }
        }

        /// <summary>
        /// On banner focus, the layer is told it has focus and the tile at the stored item index
        /// receives focus. If that index is not below the list count, for example when the list is
        /// empty, neither call is made.
        /// </summary>
        private void OnBannerFocusGained(object sender, global::System.EventArgs eventArgs)
        {
            if (this.LastFocusItemIndex < this.tileViewList.Count)
            {
                this.LayerFocusGained();
                this.Tile_FocusGained(this.tileViewList[this.LastFocusItemIndex]);
            }
        }

        /// <summary>
        /// The stored tile is unfocused when its index is in range. isFirst is reset either way, so
        /// the next entry into the banner is announced in ENTER mode.
        /// </summary>
        private void OnBannerFocusLost(object sender, global::System.EventArgs eventArgs)
        {
            if (this.LastFocusItemIndex < this.tileViewList.Count)
            {
                this.Tile_FocusLost(this.tileViewList[this.LastFocusItemIndex]);
            }

            this.isFirst = true;
        }

        /// <summary>
        /// Returns false for every key, so the event is never marked as consumed and other handlers
        /// still receive it.
        /// </summary>
        private bool OnKeyEvent(object sender, Tizen.NUI.BaseComponents.View.KeyEventArgs e)
        {
            FSLogger.DebugC(" OnKeyEvent");
            if (e.Key.State == Tizen.NUI.Key.StateType.Down)     // To release key focus to the banner, don't allow key release event
            {
                switch (e.Key.KeyPressedName)
                {
                    case "Return":
                        // Return acts on the banner's own focused index rather than
                        // LastFocusItemIndex. A FocusedItemIndex above int.MaxValue casts to a
                        // negative int, which the >= 0 check rejects; such an index is logged and
                        // nothing is opened.
                        int currentIndex = (int)this.banner.FocusedItemIndex;
                        if (this.tileViewList.Count > currentIndex && currentIndex >= 0)
                        {
                            this.ItemClick(this.tileViewList[currentIndex]);
                        }
                        else
                        {
                            FSLogger.ErrorC("Index Error. tileViewList.Count : %d1, index : %d2 ", this.tileViewList.Count, currentIndex);
                        }

                        break;
                    default:
                        break;
                }
            }

            return false;
        }

        /// <summary>
        /// The tile view gets the first chance at the selection. When OnSelected returns true, the
        /// click is passed on to the view model; otherwise the tile view is taken to have handled
        /// it. Either way, a positive OnSelectLoadingTime on the tile's current element then sends
        /// a launching event carrying the tile and that time.
        /// </summary>
        private void ItemClick(BannerTileViewData data)
        {
            TileViewModel targetTile = this.vm.GetTileViewModel(data.GroupIndex, data.ItemIndex);
            // A null tile view ends the click before any selection or launching event is sent.
            if (data.TileView == null)
            {
                FSLogger.DebugC("Tile view is null, maybe out of screen!");
                return;
            }

            if (data.TileView.OnSelected(targetTile))
            {
                FSLogger.DebugC("Invoke OnSelected event here");
                this.vm.OnItemClick(data.GroupIndex, data.ItemIndex);
            }
            else
            {
                FSLogger.DebugC("Invoke OnSelected event in tileview");
            }

            int? onSelectLoadingTime = targetTile?.CurrentElement?.OnSelectLoadingTime;
            // A null model or element gives a null time, and null > 0 is false in C#, so no event
            // is sent then; zero or negative times also send nothing.
            if (onSelectLoadingTime > 0)
            {
                ViewEventHandler.GetInstance().SendViewEvent((ViewEvent)ViewEvent.ContentProviderOnSelectLaunching, new ViewEventArgs(targetTile.Tile, onSelectLoadingTime));
            }
        }

        /// <summary>
        /// Moves focus and visibility from the stored item to the new one. The old tile is
        /// unfocused only while the banner holds focus and hidden only while the layer is
        /// displayed. The index is then stored, and the new tile is focused and shown under the
        /// same conditions. For example, moving from item 2 to item 3 while focused and displayed
        /// gives unfocus 2, hide 2, focus 3, show 3.
        /// </summary>
        private void OnBannerFocusChangedEvent(object sender, int focusItemIndex)
        {
            FSLogger.DebugC(" focusItemIndex = %d1", focusItemIndex);
            // A repeat notification for the same index returns here, so the tile is not unfocused
            // and refocused.
            if (this.LastFocusItemIndex == focusItemIndex)
            {
                FSLogger.DebugC("Same focus index");
                return;
            }

            // A stored index at or past the list's end, such as one left over after items were
            // removed, skips the calls for the old tile.
            if (this.LastFocusItemIndex < this.tileViewList.Count)
            {
                if (this.banner.HasFocus())
                {
                    this.Tile_FocusLost(this.tileViewList[this.LastFocusItemIndex]);
                }

                if (this.DisplayedOnScreen)
                {
                    TileViewModel viewModel = this.vm.GetTileViewModel(this.tileViewList[this.LastFocusItemIndex].GroupIndex, this.tileViewList[this.LastFocusItemIndex].ItemIndex);
                    this.TileVisibilityChanged(viewModel?.Tile, false);
                }
            }

            // Only the item index changes; the stored group index and offset are kept.
            this.SetLastFocusIndex(this.LastFocusGroupIndex, focusItemIndex, this.LastFocusOffset);

            if (this.LastFocusItemIndex < this.tileViewList.Count)
            {
                if (this.banner.HasFocus() == true)
                {
                    this.Tile_FocusGained(this.tileViewList[this.LastFocusItemIndex]);
                }

                if (this.DisplayedOnScreen)
                {
                    TileViewModel viewModel = this.vm.GetTileViewModel(this.tileViewList[this.LastFocusItemIndex].GroupIndex, this.tileViewList[this.LastFocusItemIndex].ItemIndex);
                    this.TileVisibilityChanged(viewModel?.Tile, true);
                }
            }
        }

        private void TileVisibilityChanged(Tile tile, bool tileVisible)
        {
            // The tile may be null; in that case only the log line runs and no show or hide is
            // sent.
            if (tileVisible)
            {
                FSLogger.DebugC("Content Tile.Show: %s1 (%s2)", tile?.ID, tile?.CurrentElement?.Title);
                tile?.InvokeShow();
            }
            else
            {
                FSLogger.DebugC("Content Tile.Hide: %s1 (%s2)", tile?.ID, tile?.CurrentElement?.Title);
                tile?.InvokeHide();
            }
        }

        /// <summary>
        /// Reprerform relayout.
        /// </summary>
        internal override void OnRelayout()
        {
            base.OnRelayout();
            // After the base relayout, heights are read again from the style data. Each existing
            // tile view is given the shared attribute again and rebound to its model so it lays
            // out with the new height; entries whose view is null are skipped.
            this.tileViewAttribute.ViewHeight = this.StyleData.ContentHeight;
            this.banner.UnitSizeHeight = this.StyleData.LayerHeight;

            // Reset Layout for bg component
            foreach (var item in this.tileViewList)
            {
                TileView tileView = item.TileView;
                if (tileView != null)
                {
                    tileView.Attribute = this.tileViewAttribute;
                    tileView.BindData(item.TileViewModel);
                }
            }

            this.banner.UpdateLayout();
        }

        /// <summary>
        /// Get tile view model
        /// </summary>
        /// <param name="groupIndex">Group index.</param>
        /// <param name="itemIndex">Item index.</param>
        /// <returns>Matching TileViewModel</returns>
        internal TileViewModel GetTileViewModel(int groupIndex, int itemIndex)
        {
            // Returns the view model's entry for the indexes, not the TileViewModel stored in
            // tileViewList.
            return this.vm.GetTileViewModel(groupIndex, itemIndex);
        }

        /// <summary>
        /// On destroy view.
        /// </summary>
        public override void OnDestroy()
        {
            FSLogger.DebugC();
            // Removing the observer first stops further notifications from the view model from
            // reaching this view during teardown.
            this.vm.RemoveObserver(this);

            this.banner.KeyEvent -= this.OnKeyEvent;
            this.banner.FocusChangedEvent -= this.OnBannerFocusChangedEvent;
            this.banner.FocusGained -= this.OnBannerFocusGained;
            this.banner.FocusLost -= this.OnBannerFocusLost;

            // Items are disposed while the banner still exists, because DisposeItems removes each
            // tile view from the banner before the banner itself is disposed below.
            this.DisposeItems();

            EraseUtil.DisposeAndEraseComponent(ref this.banner);

            base.OnDestroy();
        }

        private void DisposeItems()
        {
            // Each tile view is removed from the banner and disposed, and then the list is emptied
            // in one step.
            foreach (BannerTileViewData bannerData in this.tileViewList)
            {
                this.banner.RemoveItem(bannerData.TileView);
                bannerData.TileView.DisposeItem();
            }

            this.tileViewList.Clear();
        }

        private void UpdateBannerList(int groupIndex, int itemIndex, TileViewModel tile)
        {
            // An entry already at the mapped position is updated, which may recreate it if it does
            // not match. When no entry is there, a new tile view is inserted at that position.
            BannerTileViewData bannerData = this.GetBannerTileViewData(groupIndex, itemIndex);
            if (bannerData != null)
            {
                FSLogger.DebugC("Update BannerView");
                this.UpdateBannerTile(groupIndex, itemIndex, tile);
            }
            else
            {
                FSLogger.DebugC("Create BannerView");
                this.CreateBannerTile(groupIndex, itemIndex, tile);
            }
        }

        internal override void ResetLayerList()
        {
            base.ResetLayerList();

            // After the base reset, the stored focus goes back to group 0, item 0 and offset 0,
            // and the banner's focused item is set to its first item to match.
            this.SetLastFocusIndex(0, 0, 0);
            FSLogger.DebugC("%s1.ScrollTo", this.tag);
            this.banner.FocusedItemIndex = 0;
        }

        /// <summary>
        /// ResetViews
        /// </summary>
        public override void ResetViews(bool needDefaultFocus = true, TileViewModel defaultFocus = null)
        {
            FSLogger.DebugC("%s1.ResetViews data=%s2", this.tag, TileUtils.Describe(this.vm.GetDataList()));
            base.ResetViews(needDefaultFocus, defaultFocus);

            IReadOnlyList<IReadOnlyList<TileViewModel>> dataList = this.vm.GetDataList();
            IReadOnlyList<TileViewModel> groupList = this.vm.GetGroupList();

            // The stored item focus is reset to 0 before rebuilding. Groups and items are then
            // walked in order, so earlier positions are settled before later ones are computed.
            // Null entries take no banner slot.
            this.SetLastFocusIndex(this.LastFocusGroupIndex, 0, this.LastFocusOffset);
            for (int i = 0; i < groupList.Count; i++)
            {
                for (int j = 0; j < dataList[i].Count; j++)
                {
                    TileViewModel tile = dataList[i][j];
                    if (tile != null)
                    {
                        this.UpdateBannerList(i, j, tile);
                    }
                }
            }

            // Tiles past the new data's last entry are taken out of the banner and disposed.
            int keepCount = this.GetBannerListCount(groupList.Count, 0);
            // keepCount is the number of non-null entries across all groups. For example, with
            // groups of 3 and 2 items it is 5, so a list of 7 entries loses its last 2.
            while (this.tileViewList.Count > keepCount)
            {
                BannerTileViewData surplus = this.tileViewList[this.tileViewList.Count - 1];
                this.banner.RemoveItem(surplus.TileView);
                surplus.TileView.DisposeItem();
                this.tileViewList.RemoveAt(this.tileViewList.Count - 1);
            }

            // Layer properties are applied from the root tile after the list is rebuilt, and the
            // banner is then laid out once for the whole reset.
            this.SetLayerProperty(this.vm.GetRoot());
            this.banner.UpdateLayout();
            FSLogger.DebugC("%s1.ResetViews done lastFocusGroupIndex %d1 lastFocusItemIndex %d2", this.tag, this.LastFocusGroupIndex, this.LastFocusItemIndex);
        }

        /// <summary>
        /// Removes the entry at the mapped position from both the banner and the list. The button
        /// handler is detached under the same condition CreateBannerTile used to attach it. Later
        /// entries of the same group then have their item index lowered by one: removing (0,1) from
        /// items 0, 1 and 2 leaves the old item 2 recorded as item 1.
        /// </summary>
        private void DestroyBannerTile(int groupindex, int itemIndex)
        {
            var data = this.GetBannerTileViewData(groupindex, itemIndex);
            if (data != null)
            {
                this.banner.RemoveItem(data.TileView);
                if (data.TileView is ViewPluginWrapper viewPluginWrapper && viewPluginWrapper.GetButton() != null)
                {
                    viewPluginWrapper.Execute -= this.ButtonExecute;
                }

                data.TileView.Dispose();
                data.TileView = null;
                int bannerCount = this.GetBannerListCount(groupindex, itemIndex);
                this.tileViewList.RemoveAt(bannerCount);
                this.ShiftItemIndex(bannerCount, groupindex, -1);
            }
        }

        /// <summary>
        /// Converts a (group, item) pair into a position in tileViewList and in the banner by
        /// counting the non-null entries before it in the view model's current data. For example,
        /// with groups of 3 and 2 items, (1, 1) maps to 3 + 1 = 4. Both lists must follow this same
        /// order for lookups, inserts and removals to land on the right entry.
        /// </summary>
        private int GetBannerListCount(int groupindex, int itemIndex)
        {
            var groupList = this.vm.GetGroupList();
            var dataList = this.vm.GetDataList();

            int count = 0;

            // Group indexes past the end of the group list add nothing, so the result is the item
            // index plus the non-null entries of every existing group.
            for (int i = 0; i < groupindex && i < groupList.Count; i++)
            {
                foreach (TileViewModel entry in dataList[i])
                {
                    if (entry != null)
                    {
                        count++;
                    }
                }
            }

            count += itemIndex;

            if (groupindex < groupList.Count)
            {
                for (int j = 0; j < itemIndex && j < dataList[groupindex].Count; j++)
                {
                    if (dataList[groupindex][j] == null)
                    {
                        count--;
                    }
                }
            }

            return count;
        }

        /// <summary>
        /// Types that ViewPluginManager verifies get a ViewPluginWrapper, and any other type gets
        /// an EmptyTileView, so every model passed in takes a banner slot.
        /// </summary>
        private void CreateBannerTile(int groupIndex, int itemIndex, TileViewModel tile)
        {
            TileView tileView = null;

            if (Singleton<ViewPluginManager>.GetInstance().Verification(tile.Type))
            {
                FSLogger.DebugC("Create View");
                tileView = new ViewPluginWrapper(this.tileViewAttribute);
            }
            else
            {
                tileView = new EmptyTileView(this.tileViewAttribute);
            }

            tileView.Attribute = this.tileViewAttribute;
            tileView.TileType = tile.Type;
            tileView.BindData(tile);

            if (tileView is ViewPluginWrapper viewPluginWrapper && viewPluginWrapper.GetButton() != null)
            {
                viewPluginWrapper.Execute += this.ButtonExecute;
            }

            // The view is inserted into the banner and the list at the same position, which keeps
            // the two in step. ShiftItemIndex, started at the next position, then raises the item
            // index of later entries in the same group: inserting (0,1) before entries recorded as
            // items 1 and 2 makes them items 2 and 3.
            int bannerCount = this.GetBannerListCount(groupIndex, itemIndex);

            this.banner.InsertItem(bannerCount, tileView);

            BannerTileViewData newBannerTileViewData = new BannerTileViewData(groupIndex, itemIndex, tileView, tile);
            this.tileViewList.Insert(bannerCount, newBannerTileViewData);
            this.ShiftItemIndex(bannerCount + 1, groupIndex, 1);

            FSLogger.DebugC("CreateBannerTile groupIndex = %d1, itemIndex = %d2, tile = %s1, InsertCount = %d3", groupIndex, itemIndex, tile.Tile?.ID, bannerCount);
        }

        /// <summary>
        /// Walks the entries from startIndex to the end. For entries in groupIndex only, it stores
        /// a new entry with the same group, view and model and with the item index moved by delta;
        /// entries of other groups keep their indexes.
        /// </summary>
        private void ShiftItemIndex(int startIndex, int groupIndex, int delta)
        {
            for (int k = startIndex; k < this.tileViewList.Count; k++)
            {
                BannerTileViewData entry = this.tileViewList[k];
                if (entry.GroupIndex == groupIndex)
                {
                    this.tileViewList[k] = new BannerTileViewData(entry.GroupIndex, entry.ItemIndex + delta, entry.TileView, entry.TileViewModel);
                }
            }
        }

        private void ButtonExecute(object sender, Component.ExecuteEventArgs e)
        {
            // A wrapper's button opens the banner's focused item, using the same index check and
            // ItemClick path as the Return key.
            int currentIndex = (int)this.banner.FocusedItemIndex;
            if (this.tileViewList.Count > currentIndex && currentIndex >= 0)
            {
                this.ItemClick(this.tileViewList[currentIndex]);
            }
            else
            {
                FSLogger.ErrorC("Index Error. tileViewList.Count : %d1, index : %d2 ", this.tileViewList.Count, currentIndex);
            }
        }

        internal override void SwapOut()
        {
            using (new CheckTime("ContentLayerView SwapOut"))
            {
                base.SwapOut();

                // Clearing isFirst on the way out makes the next focus after swapping back in be
                // announced as an entry; the background is also detached from its parent.
                this.isFirst = true;
                this.layerBg.Unparent();
            }
        }

        internal override bool NotifyVisibilityChange(Tile tile, bool visible)
        {
            bool ret = base.NotifyVisibilityChange(tile, visible);
            // When the base reports a change, only the tile at the stored focus index is shown or
            // hidden, and this follows DisplayedOnScreen rather than the visible argument.
            if (ret && this.tileViewList.Count > this.LastFocusItemIndex)
            {
                TileViewModel viewModel = this.vm.GetTileViewModel(this.tileViewList[this.LastFocusItemIndex].GroupIndex, this.tileViewList[this.LastFocusItemIndex].ItemIndex);
                this.TileVisibilityChanged(viewModel?.Tile, this.DisplayedOnScreen);
            }

            return ret;
        }

        internal override void SwapIn()
        {
            using (new CheckTime("ContentLayerView SwapIn"))
            {
                base.SwapIn();
                // The banner's focus is restored to the stored item if that item still exists.
                // Otherwise the stored item index falls back to 0, and the banner's own focused
                // index is left as it is.
                if (this.tileViewList.Count > this.LastFocusItemIndex)
                {
                    this.banner.FocusedItemIndex = (uint)this.LastFocusItemIndex;
                }
                else
                {
                    this.SetLastFocusIndex(this.LastFocusGroupIndex, 0, this.LastFocusOffset);
                }
            }
        }

        public override ListViewModel.Position GetListPosition()
        {
            // The position comes from the stored focus, so it reflects the last index the banner
            // reported rather than a live query.
            return new ListViewModel.Position(this.LastFocusGroupIndex, this.LastFocusItemIndex, this.LastFocusOffset);
        }

        protected override void OnInsertTile(int groupIndex, int itemIndex, TileViewModel tile, bool isPrecreation = false)
        {
            FSLogger.DebugC("%s1.OnInsertTile %d1, %d2", this.tag, groupIndex, itemIndex);
            base.OnInsertTile(groupIndex, itemIndex, tile);

            // The new view is placed at the position that GetBannerListCount gives for the view
            // model's current data, and the banner is then laid out again.
            this.CreateBannerTile(groupIndex, itemIndex, tile);

            this.banner.UpdateLayout();
        }

        public override void SetLayerProperty(Tile parentTile)
        {
            // Adds nothing to the base behaviour.
            base.SetLayerProperty(parentTile);
        }

        private BannerTileViewData GetBannerTileViewData(int groupIndex, int itemIndex)
        {
            // Returns whatever entry sits at the mapped position, which may carry different
            // indexes or a different type than asked for; UpdateBannerTile checks for this. Null
            // is returned when the position is at or past the list's end.
            int bannerCount = this.GetBannerListCount(groupIndex, itemIndex);
            FSLogger.DebugC("BannerCount = %d1, tileViewList.Count = %d2", bannerCount, this.tileViewList.Count);

            if (bannerCount < this.tileViewList.Count)
            {
                return this.tileViewList[bannerCount];
            }

            return null;
        }

        private void UpdateBannerTile(int groupIndex, int itemIndex, TileViewModel tile)
        {
            BannerTileViewData bannerData = this.GetBannerTileViewData(groupIndex, itemIndex);
            if (bannerData == null)
            {
                return;
            }

            // A mismatch in the recorded indexes or in the tile type leads to destroying the view
            // at this slot and creating a new one at the same position. Otherwise the existing
            // view is rebound to the new model and laid out again.
            if (!(bannerData.GroupIndex == groupIndex && bannerData.ItemIndex == itemIndex) || bannerData.TileViewModel?.Type != tile.Type)
            {
                FSLogger.DebugC("Re-create BannerView");

                this.DestroyBannerTile(groupIndex, itemIndex);
                this.CreateBannerTile(groupIndex, itemIndex, tile);
                this.banner.UpdateLayout();
            }
            else
            {
                FSLogger.DebugC("Update BannerView");
                if (bannerData.TileView != null)
                {
                    bannerData.TileView.BindData(tile);
                    bannerData.TileView.UpdateLayout();
                }
            }
        }

        protected override void OnUpdateItem(int groupIndex, int itemIndex, TileViewModel tile)
        {
            FSLogger.DebugC("%s1.OnUpdateItem %d1, %d2", this.tag, groupIndex, itemIndex);
            base.OnUpdateItem(groupIndex, itemIndex, tile);
            this.UpdateBannerTile(groupIndex, itemIndex, tile);
        }

        protected override void OnRemoveItem(int groupIndex, int itemIndex)
        {
            FSLogger.DebugC("%s1.OnRemoveItem %d1, %d2", this.tag, groupIndex, itemIndex);
            base.OnRemoveItem(groupIndex, itemIndex);

            // The base handles the removal first; the tile view at the mapped position is then
            // destroyed and the banner laid out again.
            this.DestroyBannerTile(groupIndex, itemIndex);
            this.banner.UpdateLayout();
        }

        internal override bool TrySetFocus(SetFocusType focusType, int preFocusPositionX = -1)
        {
            FSLogger.DebugC(" TrySetFocus");
            // Returns false when there is no banner or no items, and true when the banner already
            // has focus. Otherwise it moves NUI focus to the banner, sends a SetFocue view event
            // and returns true. The focusType and preFocusPositionX arguments are not used.
            if (this.banner == null)
            {
                return false;
            }

            if (this.banner.HasFocus() == true)
            {
                return true;
            }

            if (this.tileViewList.Count > 0)
            {
                Tizen.NUI.FocusManager.Instance.SetCurrentFocusView(this.banner);
                ViewEventHandler.GetInstance().SendViewEvent((ViewEvent)ViewEvent.SetFocue, new FocusState(FocusType.SetCurrentFocusView));
                return true;
            }

            return false;
        }

        internal override string GetLayerType()
        {
            return TYPE;
        }

        internal override int GetFocusedItemPositionX()
        {
            // Returns -1 on every call.
            return -1;
        }

        public override Component BaseComponent()
        {
            return this.banner;
        }

        internal override bool HasFocus()
        {
            // Reports false once the banner is null.
            return this.banner?.HasFocus() ?? false;
        }

        public override Tile GetFocusedTile()
        {
            // Null when the stored indexes have no model or the model has no tile.
            return (this.vm.GetTileViewModel(this.LastFocusGroupIndex, this.LastFocusItemIndex))?.Tile;
        }

        private void Tile_FocusLost(BannerTileViewData data)
        {
            // Both the tile view and the tile itself are notified. Nothing is sent when the view
            // model has no entry for the recorded indexes.
            TileViewModel tileVM = this.vm.GetTileViewModel(data.GroupIndex, data.ItemIndex);

            if (tileVM != null)
            {
                FSLogger.InfoC("tile=%s1", tileVM.Tile?.ID);
                data.TileView.OnUnfocused(tileVM, false);
                tileVM.Tile?.InvokeUnfocused();
            }
        }

        private void Tile_FocusGained(BannerTileViewData data)
        {
            TileViewModel tileVM = this.vm.GetTileViewModel(data.GroupIndex, data.ItemIndex);

            if (tileVM != null)
            {
                FSLogger.InfoC("tile=%s1", tileVM.Tile?.ID);

                // On the first focus since entry, a single-item layer speaks in NORMAL mode, while
                // a layer with more items speaks in ENTER mode with the total count in the TTS
                // position. Every later focus speaks in NORMAL mode, and isFirst is cleared either
                // way.
                if (this.isFirst)
                {
                    var count = this.vm.GetTotalCount();
                    if (count == 1)
                    {
                        data.TileView.OnFocused(tileVM, MakeTTS.MakeTtsString(tileVM, TtsPlayer.Mode.NORMAL));
                    }
                    else
                    {
                        TTSItemPosition pos = new TTSItemPosition(false, count, 0, 0, 0);

                        data.TileView.OnFocused(tileVM, MakeTTS.MakeTtsString(tileVM, TtsPlayer.Mode.ENTER, pos));
                    }

                    this.isFirst = false;
                }
                else
                {
                    data.TileView.OnFocused(tileVM, MakeTTS.MakeTtsString(tileVM, TtsPlayer.Mode.NORMAL));
                }

                tileVM.Tile?.InvokeFocused();
            }
        }
    }
}
