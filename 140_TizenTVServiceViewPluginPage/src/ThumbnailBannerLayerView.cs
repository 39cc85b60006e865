/*
 * Shows one page layer as a titled banner: a text title over two side-by-side table layouts. The
 * first group's tiles fill the left table and every later group's tiles fill the right one. Each
 * tile is placed by a fixed cell table chosen by its group's type string. All tiles live in one
 * flat list, tileViewList, where the index for (group, item) is the item counts of earlier groups
 * plus the item index; the view model's insert, update, remove and reset callbacks all reach tiles
 * through that index. Key focus sits on the banner root layout, while a tracked item index from
 * the base class picks the tile that shows focus; arrow keys move it by geometry, touch moves it
 * directly, and Return or a tap selects.
 */
using System;
using System.Collections.Generic;
using Tizen.NUI;

using Tizen.NUI.BaseComponents;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.ViewPlugin;
using Tizen.TV.Service.ViewPlugin.Common;
using Tizen.TV.FLUX;
using Tizen.TV.FLUX.Component;
using Tizen.TV.FLUX.Component.Extension;



namespace Tizen.TV.Service.ViewPlugin.Page
{
    internal class ThumbnailBannerLayerView : LayerView
    {
        /// <summary>
        /// Layer type string returned by GetLayerType.
        /// </summary>
        public static readonly string TYPE = "thumbnailbanner";

        /// <summary>
        /// Focusable grid that takes key focus and key events for the whole banner; its height
        /// follows StyleData.LayerHeight.
        /// </summary>
        private Layout bannerRootLayout = null;
        private Layout layout1_1 = null;
        /// <summary>
        /// Table of 52 rows by 51 columns holding the tiles of group 0; rightLayout uses the same
        /// grid for every other group.
        /// </summary>
        private Layout leftLayout;
        private Layout layout1_1_1 = null;
        private TextBox bannerNameText = null;
        private Layout rightLayout = null;

        /// <summary>
        /// Group type strings captured in ResetViews in group order; read only for logging in
        /// OnUpdateItem.
        /// </summary>
        private List<string> groupLayoutTypes = new List<string>();

        /// <summary>
        /// Flat list of created tiles in the order given by GetBannerListCount; LastFocusItemIndex
        /// is an index into this list.
        /// </summary>
        private List<BannerTileViewData> tileViewList = new List<BannerTileViewData>();
        /// <summary>
        /// One tap detector shared by every plugin tile, created with the first such tile and
        /// disposed in DisposeItems.
        /// </summary>
        private TapGestureDetector tapGestureDetector;

        /// <summary>
        /// True until a tile gains focus after the banner gets focus; that first tile speaks the
        /// positional TTS string with the banner title. Set back to true on focus loss, SwapOut and
        /// ResetLayerList.
        /// </summary>
        private bool isFirst = true;
        /// <summary>
        /// Attribute object shared by every tile this layer creates.
        /// </summary>
        TileViewAttribute tileViewAttribute = new TileViewAttribute(1.08f, 1.08f, 120);

        /// <summary>
        /// Factory that returns a new banner layer bound to the given view model.
        /// </summary>
        public static LayerView Alloc(MultiLayerViewModel vm, Description description)
        {
            FSLogger.DebugC("Alloc");
            return new ThumbnailBannerLayerView(vm);
        }

        /// <summary>
        /// Sets the tag used in this class's log messages.
        /// </summary>
        public ThumbnailBannerLayerView(MultiLayerViewModel vm) : base(vm)
        {
            tag = "ThumbnailBannerLayerView";
        }

        /// <summary>
        /// Builds layerBg &gt; bannerRootLayout &gt; (title text, layout1_1_1 &gt; (leftLayout,
        /// rightLayout)), hooks the root's focus and key events, then sizes layerBg and the root to
        /// StyleData.LayerHeight.
        /// </summary>
        protected override void CreateLayerView()
        {
            using (new CheckTime("Create ContentLayerBannerView"))
            {
                base.CreateLayerView();

                // Reuses layerBg when the base class already made one; otherwise makes a
                // zero-padding grid that fills the parent's width.
                if (layerBg == null)
                {
                    layerBg = new Layout(LayoutTypes.LAYOUT_GRID) { Name = "layerBg" };
                    layerBg.LayoutParam.WidthResizePolicy = ResizePolicyTypes.FillToParent;
                    layerBg.LayoutParam.HeightResizePolicy = ResizePolicyTypes.UseNaturalSize;
                    layerBg.LayoutParam.Padding.Left = 0;
                    layerBg.LayoutParam.Padding.Right = 0;
                    layerBg.LayoutParam.Padding.Top = 0;
                    layerBg.LayoutParam.Padding.Bottom = 0;
                    layerBg.LayoutParam.ItemGap = 0;
                }
                parentLayout.Add(layerBg);

                bannerRootLayout = new Layout(LayoutTypes.LAYOUT_GRID) { Name = "BannerComponent", Focusable = true };
                bannerRootLayout.LayoutParam.WidthResizePolicy = ResizePolicyTypes.FillToParent;
                bannerRootLayout.LayoutParam.ItemGap = 0;
                bannerRootLayout.LayoutParam.Padding.Top = 5;
                bannerRootLayout.LayoutParam.Padding.Left = 10;
                bannerRootLayout.LayoutParam.Padding.Right = 10;

                bannerNameText = new TextBox("C_TextBoxSingleLine_01") { Name = "bannerNameText", UnitSize = new UnitSize(102, 6), HorizontalAlign = HorizontalAlignment.Begin, VerticalAlign = VerticalAlignment.Center, TextWeight = "QuavilorOneUI_500", PointSize = Constant.T28, OverflowOption = TextBox.Overflow.EllipsisEnd };
                bannerRootLayout.Add(bannerNameText);

                layout1_1_1 = new Layout(LayoutTypes.LAYOUT_ALIGN) { Name = "layout1_1_1" };
                layout1_1_1.LayoutParam.WidthResizePolicy = ResizePolicyTypes.FillToParent;
                layout1_1_1.LayoutParam.HeightResizePolicy = ResizePolicyTypes.FitToChildren;
                layout1_1_1.LayoutParam.ItemGap = 4;
                layout1_1_1.LayoutParam.Padding.Top = 3;
                bannerRootLayout.Add(layout1_1_1);

                // Each table is 102 by 104 units split into 51 columns by 52 rows, so one cell is
                // 2 by 2 units; CreateBannerTile relies on this when it sizes a tile as twice its
                // span.
                leftLayout = new Layout(LayoutTypes.LAYOUT_TABLE) { Name = "leftLayout", UnitSize = new UnitSize(102, 104) };
                leftLayout.LayoutParam.ItemGap = 0;
                layout1_1_1.Add(leftLayout);
                leftLayout.LayoutParam.TableLayoutInfo.RowCount = 52;
                leftLayout.LayoutParam.TableLayoutInfo.ColumnCount = 51;

                rightLayout = new Layout(LayoutTypes.LAYOUT_TABLE) { Name = "rightLayout", UnitSize = new UnitSize(102, 104) };
                rightLayout.LayoutParam.ItemGap = 0;
                layout1_1_1.Add(rightLayout);
                rightLayout.LayoutParam.TableLayoutInfo.RowCount = 52;
                rightLayout.LayoutParam.TableLayoutInfo.ColumnCount = 51;

                layerBg.Add(bannerRootLayout);

                // Key focus stays on this root, not on the tiles; these handlers pass focus
                // changes and keys on to the tracked tile.
                bannerRootLayout.FocusGained += OnBannerFocusGained;
                bannerRootLayout.FocusLost += OnBannerFocusLost;
                bannerRootLayout.KeyEvent += OnBannerKeyEvent;

                // Style data must be refreshed before LayerHeight is read below, and UpdateTitle
                // takes its text from the same style data.
                UpdateLayerStyleData();
                UpdateTitle();
                FSLogger.DebugC(" StyleData.LayerHeight  : %d1 bannerNameText.Text : $s1", StyleData.LayerHeight, bannerNameText.Text);

                int layerHeight = StyleData.LayerHeight;
                layerBg.UnitSizeHeight = layerHeight;
                bannerRootLayout.UnitSizeHeight = layerHeight;

                // Relays out from the root out to the page's parent layout so the new height
                // reaches every level.
                bannerRootLayout.UpdateLayout();
                layerBg.UpdateLayout();
                parentLayout.UpdateLayout();
            }
        }

        /// <summary>
        /// Handles a tap on a plugin tile by finding its entry by view reference and selecting it
        /// through ItemClick; taps on views that are not a ViewPluginWrapper, or not in the list,
        /// do nothing.
        /// </summary>
        void TapGestureDetectorDetected(object source, TapGestureDetector.DetectedEventArgs e)
        {
            var view = e.View as ViewPluginWrapper;
            if (view != null)
            {
                var tileView = tileViewList.Find(x => x.TileView == view);
                if (tileView != null)
                {
                    ItemClick(tileView);
                }
            }
        }


        /// <summary>
        /// Picks the tile to focus when an arrow key moves from tileViewList[LastFocusItemIndex],
        /// or returns -1 when none lies that way. Positions are taken relative to parentLayout, so
        /// tiles in both tables share one coordinate space.
        /// </summary>
        private int GetNextFocusIndex(string direction)
        {
            var focusPos = tileViewList[LastFocusItemIndex].TileView.GetRelativePosition(parentLayout);
            var unitSize = tileViewList[LastFocusItemIndex].TileView.UnitSize;
            // Starts from the focused tile's centre, then pushes the point past its edge by half
            // the size plus 5 units. Example: a tile at X 0, Y 0 with size 68 by 68 has centre
            // (34, 34); Right gives X 34 + 34 + 5 = 73, and another tile whose X range strictly
            // contains 73 and whose Y range contains 34 wins at once.
            int checkPointX = focusPos.X + unitSize.Width / 2;
            int checkPointY = focusPos.Y + unitSize.Height / 2;
            switch (direction)
            {
                case "Right":
                    checkPointX += unitSize.Width / 2 + 5; /* move more 5unit */
                    break;
                case "Left":
                    checkPointX -= unitSize.Width / 2 + 5; /* move more 5unit */
                    break;
                case "Up":
                    checkPointY -= unitSize.Height / 2 + 5; /* move more 5unit */
                    break;
                case "Down":
                    checkPointY += unitSize.Height / 2 + 5; /* move more 5unit */
                    break;
                // Any other direction string leaves the point at the centre; no list is then
                // sorted, so the result is -1 unless another tile contains the centre.
                default:
                    break;
            }
            FSLogger.DebugC("Direction :[%s1] >> CheckPoint X :%d1, Y :%d2", direction, checkPointX, checkPointY);

            List<FocusCheckItem> foundItems = new List<FocusCheckItem>();
            // The focused tile itself goes into the candidates so its place in the sorted order
            // can be found later.
            foundItems.Add(new FocusCheckItem(LastFocusItemIndex, focusPos.X, focusPos.Y));
            for (int i = 0; i < tileViewList.Count; i++)
            {
                if (i == LastFocusItemIndex) continue; /* Skip myself */

                var nextPos = tileViewList[i].TileView.GetRelativePosition(parentLayout);
                var unitSizeNext = tileViewList[i].TileView.UnitSize;
                FSLogger.DebugC("Item[%d1], UnitPosition X: %d2  Y: %d3  W: %d4 H: %d5", i, nextPos.X, nextPos.Y, unitSizeNext.Width, unitSizeNext.Height);

                /* Check destination include point in Width & Height */
                if (checkPointX > nextPos.X && checkPointX < (nextPos.X + unitSizeNext.Width) &&
                    checkPointY > nextPos.Y && checkPointY < (nextPos.Y + unitSizeNext.Height))
                {
                    // The bounds checks are strict, so a point exactly on a tile's edge does not
                    // match; the first tile in list order that contains the point is returned.
                    foundItems.Clear(); /* Perfectly match, Return it! */
                    return i;
                }


                /* UP/DOWN ONLY! :: Save items which is same starting Position in X or Ending position in x */
                if ((direction == "Down" || direction == "Up") && (focusPos.X == nextPos.X || (focusPos.X + unitSize.Width) == (nextPos.X + unitSizeNext.Width)))
                {
                    // Up/Down fallback candidate: a tile sharing the focused tile's left edge or
                    // right edge, so it lies in the same column band.
                    FSLogger.DebugC("Item[%d1]  Up/Down condition!", i);
                    foundItems.Add(new FocusCheckItem(i, nextPos.X, nextPos.Y));
                }

                /* LEFT/RIGHT ONLY! :: Save items which is same ending Position in Y or Ending position in Y */
                if ((direction == "Left" || direction == "Right") && (focusPos.Y == nextPos.Y || (focusPos.Y + unitSize.Height) == (nextPos.Y + unitSizeNext.Height)))
                {
                    // Left/Right fallback candidate: a tile sharing the focused tile's top edge or
                    // bottom edge, so it lies in the same row band.
                    FSLogger.DebugC("Item[%d1]  Left/Right condition!", i);
                    foundItems.Add(new FocusCheckItem(i, nextPos.X, nextPos.Y));
                }
            }

            /* Match Up or Down item */
            int destItemIndex = -1;
            if (direction == "Down" || direction == "Up")
            {
                // Candidates, the focused tile included, are ordered by Y, and the one a step
                // after (Down) or before (Up) is chosen; stepping off either end leaves -1.
                // Example: candidates at Y 0, 36 and 72 with focus at 36: Down picks 72 and Up
                // picks 0.
                foundItems.Sort((data1, data2) => (data1.ItemPostionY.CompareTo(data2.ItemPostionY)));
                int index = foundItems.FindIndex((o) => o.ItemIndex == LastFocusItemIndex);
                if (direction == "Down")
                    index++;
                else
                    index--;

                if (index >= 0 && index < foundItems.Count)
                {
                    destItemIndex = foundItems[index].ItemIndex;
                }
            }

            /* Match Left or Right item */
            if (direction == "Left" || direction == "Right")
            {
                // The same one-step walk, on X order, for Left and Right.
                foundItems.Sort((data1, data2) => (data1.ItemPostionX.CompareTo(data2.ItemPostionX)));
                int index = foundItems.FindIndex((o) => o.ItemIndex == LastFocusItemIndex);
                if (direction == "Right")
                    index++;
                else
                    index--;

                if (index >= 0 && index < foundItems.Count)
                {
                    destItemIndex = foundItems[index].ItemIndex;
                }
            }
            foundItems.Clear();
            return destItemIndex;
        }

        /// <summary>
        /// Acts on key-down only. Arrows move the tracked focus between tiles and return true; with
        /// no tile that way it returns false, leaving the key unhandled. Return selects the focused
        /// tile but still returns false, as do key-up and every other key.
        /// </summary>
        private bool OnBannerKeyEvent(object sender, View.KeyEventArgs e)
        {
            FSLogger.DebugC(" OnKeyEvent");
            if (e.Key.State == Key.StateType.Down)
            {
                switch (e.Key.KeyPressedName)
                {
                    case "Right":
                    case "Left":
                    case "Up":
                    case "Down":
                        {
                            int nextFocusItemIndex = GetNextFocusIndex(e.Key.KeyPressedName);
                            if (nextFocusItemIndex == -1)
                            {
                                return false;
                            }

                            // The old tile is unfocused while LastFocusItemIndex still points at
                            // it; only then does the index move and the new tile gain focus.
                            Tile_FocusLost(tileViewList[LastFocusItemIndex]);
                            SetLastFocusIndex(LastFocusGroupIndex, nextFocusItemIndex, LastFocusOffset);
                            Tile_FocusGained(tileViewList[LastFocusItemIndex]);
                        }
                        return true;
                    case "Return":
                        ItemClick(tileViewList[LastFocusItemIndex]);
                        break;
                    default:
                        break;
                }
            }
            return false;
        }

        /// <summary>
        /// When the root gains key focus, shows focus on the tracked tile if its index is still
        /// inside the list.
        /// </summary>
        private void OnBannerFocusGained(object sender, EventArgs eventArgs)
        {
            FSLogger.ErrorC("ThumbnailBannerLayerView  OnFocusGained");
            if (LastFocusItemIndex < tileViewList.Count)
            {
                Tile_FocusGained(tileViewList[LastFocusItemIndex]);
            }
        }
        /// <summary>
        /// Clears the tracked tile's focus look and re-arms isFirst so the next focus entry
        /// announces position and title again.
        /// </summary>
        private void OnBannerFocusLost(object sender, EventArgs eventArgs)
        {
            FSLogger.ErrorC("ThumbnailBannerLayerView  OnFocusLost");
            if (LastFocusItemIndex < tileViewList.Count)
            {
                Tile_FocusLost(tileViewList[LastFocusItemIndex]);
            }
            isFirst = true;
        }

        /// <summary>
        /// After the base relayout, reapplies StyleData.LayerHeight to layerBg and the root, then
        /// lays out the parent.
        /// </summary>
        internal override void OnRelayout()
        {
            base.OnRelayout();
            FSLogger.DebugC("++ StyleData.LayerHeight  : %d1", StyleData.LayerHeight);
            int layerHeight = StyleData.LayerHeight;

            layerBg.UnitSizeHeight = layerHeight;
            bannerRootLayout.UnitSizeHeight = layerHeight;
            parentLayout.UpdateLayout();
            FSLogger.DebugC("++ parentLayout Height  : %d1", parentLayout.UnitSizeHeight);

        }

        /// <summary>
        /// Stops observing the view model and unhooks the root's handlers before disposing the
        /// tiles, then disposes the text and layouts from the innermost outward, calling the base
        /// last.
        /// </summary>
        public override void OnDestroy()
        {
            FSLogger.DebugC("OnDestroy");
            vm.RemoveObserver(this);
            bannerRootLayout.FocusGained -= OnBannerFocusGained;
            bannerRootLayout.FocusLost -= OnBannerFocusLost;
            bannerRootLayout.KeyEvent -= OnBannerKeyEvent;

            DisposeItems();

            EraseUtil.DisposeAndEraseComponent(ref bannerNameText);
            EraseUtil.DisposeAndEraseLayout(ref rightLayout);
            EraseUtil.DisposeAndEraseLayout(ref leftLayout);
            EraseUtil.DisposeAndEraseLayout(ref layout1_1_1);
            EraseUtil.DisposeAndEraseLayout(ref layout1_1);
            EraseUtil.DisposeAndEraseLayout(ref bannerRootLayout);
            base.OnDestroy();
        }

        /// <summary>
        /// Unhooks and disposes every tile, drops the shared tap detector so the next plugin tile
        /// makes a new one, and empties the list; the tracked focus index is left unchanged.
        /// </summary>
        private void DisposeItems()
        {
            foreach (var item in tileViewList)
            {
                item.TileView.TouchEvent -= ItemTouchEvent;
                item.TileView.DisposeItem();
            }
            tapGestureDetector?.Dispose();
            tapGestureDetector = null;

            tileViewList.Clear();
        }

        /// <summary>
        /// Updates the tile at the (group, item) flat index when one exists, else creates one.
        /// Creation appends, so the caller must visit items in flat order for new tiles to land at
        /// their index, as ResetViews does.
        /// </summary>
        private void UpdateBannerList(int groupIndex, int itemIndex, TileViewModel tile)
        {
            FSLogger.DebugC("UpdateBannerList groupIndex = %d1, itemIndex = %d2 tile Type : %s1", groupIndex, itemIndex, tile.Type);
            var tileViewData = GetBannerTileViewData(groupIndex, itemIndex);
            if (tileViewData != null)
            {
                FSLogger.DebugC("Update BannerView");
                UpdateBannerTile(groupIndex, itemIndex, tile);
            }
            else
            {
                FSLogger.DebugC("Create BannerView");
                CreateBannerTile(groupIndex, itemIndex, tile);
            }

            bannerRootLayout.UpdateLayout();
            layerBg.UpdateLayout();
            parentLayout.UpdateLayout();
        }

        /// <summary>
        /// Moves the tracked focus back to the first tile. It indexes tileViewList directly, so the
        /// list needs entries at the old focus index and at 0. If the root holds focus, isFirst is
        /// set so the first tile announces position and title.
        /// </summary>
        internal override void ResetLayerList()
        {
            base.ResetLayerList();

            Tile_FocusLost(tileViewList[LastFocusItemIndex]);
            SetLastFocusIndex(0, 0, 0);
            if (bannerRootLayout.HasFocus())
            {
                isFirst = true;
                Tile_FocusGained(tileViewList[LastFocusItemIndex]);
            }

            FSLogger.DebugC("%s1.ResetLayerList >>>> ScrollTo", tag);
        }

        /// <summary>
        /// Rebuilds the tiles from the view model's group and data lists. Each non-null item is
        /// updated or created at its flat index, then entries past the total item count are
        /// disposed from the end. The focus item goes back to 0 while the focus group and offset
        /// are kept.
        /// </summary>
        public override void ResetViews(bool needDefaultFocus = true, TileViewModel defaultFocus = null)
        {
            FSLogger.DebugC("%s1.ResetViews data = %s2", tag, TileUtils.Describe(vm.GetDataList()));
            base.ResetViews(needDefaultFocus, defaultFocus);

            var dataList = vm.GetDataList();
            var groupList = vm.GetGroupList();

            groupLayoutTypes.Clear();

            // All tiles are thrown away when there are no groups or no data. Otherwise the tiles
            // that already exist are reused and updated in place by UpdateBannerList, and those
            // past the new data are disposed below.
            if (groupList.Count == 0 || dataList.Count == 0)
            {
                FSLogger.ErrorC("%s1.ResetViews Reset PRE ITEMS", tag);
                DisposeItems();
            }

            SetLastFocusIndex(LastFocusGroupIndex, 0, LastFocusOffset);

            //Create banner tiles
            int keepCount = 0;
            for (int groupIndex = 0; groupIndex < groupList.Count; groupIndex++)
            {
                groupLayoutTypes.Add(groupList[groupIndex].Type);
                // keepCount counts every data item, including null items and items
                // CreateBannerTile skips, so it can exceed the number of tiles made; the trim
                // below then removes nothing for them. Example: groups of 4 and 5 items give 9.
                keepCount += dataList[groupIndex].Count;
                for (int itemIndex = 0; itemIndex < dataList[groupIndex].Count; itemIndex++)
                {
                    var tile = dataList[groupIndex][itemIndex];
                    if (tile != null)
                    {
                        UpdateBannerList(groupIndex, itemIndex, tile);
                    }
                }
            }

            // Trims from the end so earlier flat indices stay valid while removing.
            while (tileViewList.Count > keepCount)
            {
                var surplus = tileViewList[tileViewList.Count - 1];
                surplus.TileView.TouchEvent -= ItemTouchEvent;
                surplus.TileView.DisposeItem();
                tileViewList.RemoveAt(tileViewList.Count - 1);
            }

            // Refreshes layer properties from the root tile, which also refreshes the title
            // through this class's SetLayerProperty override.
            SetLayerProperty(vm.GetRoot());
            bannerRootLayout.UpdateLayout();

            FSLogger.DebugC("%s1.ResetViews done lastFocusGroupIndex %d1 lastFocusItemIndex %d2",
                              tag, LastFocusGroupIndex, LastFocusItemIndex);
        }

        /// <summary>
        /// Disposes the tile at the (group, item) flat index and removes its entry, shifting later
        /// entries down by one. Returns the freed index for reinsertion, or -1 when no entry is
        /// there.
        /// </summary>
        private int DestroyBannerTile(int groupindex, int itemIndex)
        {
            var item = GetBannerTileViewData(groupindex, itemIndex);

            if (item != null)
            {
                item.TileView.Dispose();
                item.TileView = null;
                // The same flat index GetBannerTileViewData used, recomputed from the view model's
                // current lists.
                var index = GetBannerListCount(groupindex, itemIndex);

                FSLogger.DebugC("%s1.DestroyBannerTile  Remove AT : %d1", tag, index);
                tileViewList.RemoveAt(index);
                return index;
            }
            return -1;
        }

        /// <summary>
        /// Maps (group, item) to a flat tileViewList index: the item counts of the groups before
        /// groupindex plus itemIndex. Example: with groups of 4 and 3 items, group 1 item 2 maps to
        /// 4 + 2 = 6. The loop stops before the last group, so a group index at or past the last
        /// one adds at most the counts before it.
        /// </summary>
        private int GetBannerListCount(int groupindex, int itemIndex)
        {
            var groupList = vm.GetGroupList();
            var dataList = vm.GetDataList();

            int index = 0;
            for (int i = 0; i < groupindex && i < (groupList.Count - 1); i++)
            {
                index += dataList[i].Count;
            }
            index += itemIndex;
            return index;
        }

        /// <summary>
        /// Four-tile cell table in the 52 by 51 grid: a 34 by 34 tile at top left, a 34-row by
        /// 15-column tile from column 36, and two 16-row tiles from row 36. Gaps are two cells,
        /// e.g. rows 0 to 33, gap 34 to 35, then 36 to 51. Item indices above 3 return false and
        /// leave the outputs alone.
        /// </summary>
        private bool GetLayoutA_A_Params(int itemIndex, ref int rowIndex, ref int columnIndex, ref int rowSpan, ref int columnSpan)
        {
            bool ret = true;
            switch (itemIndex)
            {
                case 0:
                    rowIndex = 0;
                    columnIndex = 0;
                    rowSpan = 34;
                    columnSpan = 34;
                    break;
                case 1:
                    rowIndex = 0;
                    columnIndex = 36;
                    rowSpan = 34;
                    columnSpan = 15;
                    break;
                case 2:
                    rowIndex = 36;
                    columnIndex = 0;
                    rowSpan = 16;
                    columnSpan = 16;
                    break;
                case 3:
                    rowIndex = 36;
                    columnIndex = 18;
                    rowSpan = 16;
                    columnSpan = 33;
                    break;
                default:
                    ret = false;
                    break;
            }
            return ret;
        }

        /// <summary>
        /// Three-tile table: a full-height 52-row by 33-column tile on the left, and from column 35
        /// a 16 by 16 tile at the top with a 34-row by 16-column tile under it from row 18,
        /// reaching row 51. Item indices above 2 return false.
        /// </summary>
        private bool GetLayoutA_B_Params(int itemIndex, ref int rowIndex, ref int columnIndex, ref int rowSpan, ref int columnSpan)
        {
            bool ret = true;
            switch (itemIndex)
            {
                case 0:
                    /* Large */
                    rowIndex = 0;
                    columnIndex = 0;
                    rowSpan = 52;
                    columnSpan = 33;
                    break;
                case 1:
                    /* Small */
                    rowIndex = 0;
                    columnIndex = 35;
                    rowSpan = 16;
                    columnSpan = 16;
                    break;
                case 2:
                    rowIndex = 18;
                    columnIndex = 35;
                    rowSpan = 34;
                    columnSpan = 16;
                    break;
                default:
                    ret = false;
                    break;
            }
            return ret;
        }

        /// <summary>
        /// Four-tile table: the same full-height left tile, plus three 16 by 16 tiles stacked at
        /// rows 0, 18 and 36 from column 35; 36 + 16 reaches the 52-row limit exactly.
        /// </summary>
        private bool GetLayoutB_A_Params(int itemIndex, ref int rowIndex, ref int columnIndex, ref int rowSpan, ref int columnSpan)
        {
            bool ret = true;
            switch (itemIndex)
            {
                case 0:
                    /* Large */
                    rowIndex = 0;
                    columnIndex = 0;
                    rowSpan = 52;
                    columnSpan = 33;
                    break;
                case 1:
                    /* Small */
                    rowIndex = 0;
                    columnIndex = 35;
                    rowSpan = 16;
                    columnSpan = 16;
                    break;
                case 2:
                    /* Small */
                    rowIndex = 18;
                    columnIndex = 35;
                    rowSpan = 16;
                    columnSpan = 16;
                    break;
                case 3:
                    /* Small */
                    rowIndex = 36;
                    columnIndex = 35;
                    rowSpan = 16;
                    columnSpan = 16;
                    break;
                default:
                    ret = false;
                    break;
            }
            return ret;
        }

        /// <summary>
        /// Three-tile table: a 34-row tile across all 51 columns on top, and from row 36 a
        /// 33-column tile with a 16-column tile at column 35 beside it.
        /// </summary>
        private bool GetLayoutB_B_Params(int itemIndex, ref int rowIndex, ref int columnIndex, ref int rowSpan, ref int columnSpan)
        {
            bool ret = true;
            switch (itemIndex)
            {
                case 0:
                    /* Large */
                    rowIndex = 0;
                    columnIndex = 0;
                    rowSpan = 34;
                    columnSpan = 51;
                    break;
                case 1:
                    /* Small */
                    rowIndex = 36;
                    columnIndex = 0;
                    rowSpan = 16;
                    columnSpan = 33;
                    break;
                case 2:
                    /* Small */
                    rowIndex = 36;
                    columnIndex = 35;
                    rowSpan = 16;
                    columnSpan = 16;
                    break;
                default:
                    ret = false;
                    break;
            }
            return ret;
        }

        /// <summary>
        /// Same cells as GetLayoutB_B_Params.
        /// </summary>
        private bool GetLayoutC_A_Params(int itemIndex, ref int rowIndex, ref int columnIndex, ref int rowSpan, ref int columnSpan)
        {
            bool ret = true;
            switch (itemIndex)
            {
                case 0:
                    /* Large */
                    rowIndex = 0;
                    columnIndex = 0;
                    rowSpan = 34;
                    columnSpan = 51;
                    break;
                case 1:
                    /* Small */
                    rowIndex = 36;
                    columnIndex = 0;
                    rowSpan = 16;
                    columnSpan = 33;
                    break;
                case 2:
                    /* Small */
                    rowIndex = 36;
                    columnIndex = 35;
                    rowSpan = 16;
                    columnSpan = 16;
                    break;
                default:
                    ret = false;
                    break;
            }
            return ret;
        }

        /// <summary>
        /// Three-tile table turned upside down from B_B: two 16-row tiles on top, 16 and 33 columns
        /// wide, and a 34-row full-width tile from row 18 below them.
        /// </summary>
        private bool GetLayoutC_B_Params(int itemIndex, ref int rowIndex, ref int columnIndex, ref int rowSpan, ref int columnSpan)
        {
            bool ret = true;
            switch (itemIndex)
            {
                case 0:
                    /* Small */
                    rowIndex = 0;
                    columnIndex = 0;
                    rowSpan = 16;
                    columnSpan = 16;
                    break;
                case 1:
                    /* Small */
                    rowIndex = 0;
                    columnIndex = 18;
                    rowSpan = 16;
                    columnSpan = 33;
                    break;
                case 2:
                    /* Large */
                    rowIndex = 18;
                    columnIndex = 0;
                    rowSpan = 34;
                    columnSpan = 51;
                    break;
                default:
                    ret = false;
                    break;
            }
            return ret;
        }

        /// <summary>
        /// Chooses the cell table by the type string of group groupIndex in the view model. An
        /// unknown type, or an item index past that table, returns false, and CreateBannerTile then
        /// makes no tile; the defaults set first are what the outputs hold in that case.
        /// </summary>
        private bool GetTableLayoutParams(int groupIndex, int itemIndex, out int rowIndex, out int columnIndex, out int rowSpan, out int columnSpan)
        {
            rowIndex = 0;
            columnIndex = itemIndex;
            rowSpan = 1;
            columnSpan = 1;

            bool ret = true;

            var groupList = vm.GetGroupList();
            string type = groupList[groupIndex].Type;
            switch (type)
            {
                case "TypeA_A":
                    ret = GetLayoutA_A_Params(itemIndex, ref rowIndex, ref columnIndex, ref rowSpan, ref columnSpan);
                    break;
                case "TypeA_B":
                    ret = GetLayoutA_B_Params(itemIndex, ref rowIndex, ref columnIndex, ref rowSpan, ref columnSpan);
                    break;
                case "TypeB_A":
                    ret = GetLayoutB_A_Params(itemIndex, ref rowIndex, ref columnIndex, ref rowSpan, ref columnSpan);
                    break;
                case "TypeB_B":
                    ret = GetLayoutB_B_Params(itemIndex, ref rowIndex, ref columnIndex, ref rowSpan, ref columnSpan);
                    break;
                case "TypeC_A":
                    ret = GetLayoutC_A_Params(itemIndex, ref rowIndex, ref columnIndex, ref rowSpan, ref columnSpan);
                    break;
                case "TypeC_B":
                    ret = GetLayoutC_B_Params(itemIndex, ref rowIndex, ref columnIndex, ref rowSpan, ref columnSpan);
                    break;
                default:
                    ret = false;
                    break;
            }
            return ret;
        }

        /// <summary>
        /// Builds one tile, places it in its table cell, and adds its entry to tileViewList at
        /// insertIndex, or at the end when insertIndex is -1. No tile is made for a later group's
        /// item past index 2, or when the group type has no cell for the item.
        /// </summary>
        private void CreateBannerTile(int groupIndex, int itemIndex, TileViewModel tile, int insertIndex = -1)
        {
            FSLogger.DebugC("CreateBannerTile groupIndex = %d1, itemIndex = %d2 tile %s1", groupIndex, itemIndex, tile.Tile?.ID);

            // Groups after the first keep at most three tiles, item indices 0 to 2, even under
            // four-tile layout types.
            if (groupIndex > 0 && itemIndex > 2)
            {
                return;
            }

            int rowIndex, columnIndex, rowSpan, columnSpan;

            var ret = GetTableLayoutParams(groupIndex, itemIndex, out rowIndex, out columnIndex, out rowSpan, out columnSpan);

            if (!ret)
            {
                FSLogger.ErrorC("CreateBannerTile groupIndex = %d1, itemIndex = %d2 DATA NOT MATCHED!", groupIndex, itemIndex);
                return;
            }

            TileView tileView = null;

            // Types the plugin manager verifies get a plugin tile with tap and touch handling; any
            // other type gets an EmptyTileView with no input handlers.
            if (Singleton<ViewPluginManager>.GetInstance().Verification(tile.Type))
            {
                FSLogger.DebugC("Create ViewType  %s1", tile.Type);
                tileView = new ViewPluginWrapper(tileViewAttribute);
                // The tap detector is made once and shared; each new plugin tile is attached to
                // it.
                if (tapGestureDetector == null)
                {
                    tapGestureDetector = new TapGestureDetector();
                    tapGestureDetector.Detected += TapGestureDetectorDetected;
                }
                tapGestureDetector?.Attach(tileView);

                tileView.TouchEvent += ItemTouchEvent;
            }
            else
            {
                FSLogger.DebugC("Create ViewType  EMPTY");
                tileView = new EmptyTileView(tileViewAttribute);
            }
            tileView.Attribute = tileViewAttribute;
            tileView.TileType = tile.Type;
            tileView.BindData(tile);

            tileView.LayoutParam.TableLayoutItemInfo.RowIndex = rowIndex;
            tileView.LayoutParam.TableLayoutItemInfo.ColumnIndex = columnIndex;
            tileView.LayoutParam.TableLayoutItemInfo.RowSpan = rowSpan;
            tileView.LayoutParam.TableLayoutItemInfo.ColumnSpan = columnSpan;

            // Only group 0 goes to the left table; any other group index goes to the right one.
            if (groupIndex == 0)
            {
                leftLayout.Add(tileView);
            }
            else
            {
                rightLayout.Add(tileView);
            }

            // Unit size is twice the span, matching the 2-unit cells. Example: TypeA_A item 0
            // spans 34 rows by 34 columns and becomes 68 by 68; TypeA_B item 0 spans 52 rows by 33
            // columns and becomes 66 wide by 104 high.
            UnitSize unitSize = new UnitSize(2 * columnSpan, 2 * rowSpan);

            // Only the first child that is an ImageTileBase or a Layout takes the same size; the
            // loop stops there.
            foreach (View child in tileView.Children)
            {
                if (child is ImageTileBase baseView)
                {
                    baseView.UnitSize = unitSize;
                    baseView.UpdateLayout();
                    break;
                }
                else if (child is Layout layout)
                {
                    layout.UnitSize = unitSize;
                    layout.UpdateLayout();
                    break;
                }
            }
            tileView.UnitSize = unitSize;

            var bannerView = new BannerTileViewData(groupIndex, itemIndex, tileView, tile);
            // An insert index of -1 appends the tile. Otherwise the tile goes into that slot: the
            // one freed by DestroyBannerTile, or an inserted tile's.
            if (insertIndex != -1)
            {
                FSLogger.DebugC("%s1.CreateBannerTile G: %d1 I: %d2 Add AT : %d3", tag, groupIndex, itemIndex, insertIndex);
                tileViewList.Insert(insertIndex, bannerView);
            }
            else
            {
                FSLogger.DebugC("%s1.CreateBannerTile G: %d1 I: %d2 Add AT : %d3", tag, groupIndex, itemIndex, tileViewList.Count);
                tileViewList.Insert(tileViewList.Count, bannerView);
            }
        }

        /// <summary>
        /// On a primary-button press on a listed plugin tile, moves the tracked focus to it: the
        /// old tile loses focus, the index becomes the tile's list position, and the tile gains
        /// focus. Always returns false, so the touch is not consumed here.
        /// </summary>
        private bool ItemTouchEvent(object source, View.TouchEventArgs e)
        {
            if (e.Touch.GetMouseButton(0) == MouseButton.Primary)
            {
                if (e.Touch.GetState(0) == PointStateType.Down)
                {
                    var view = source as ViewPluginWrapper;
                    if (view != null)
                    {
                        var tileView = tileViewList.Find(x => x.TileView == view);
                        if (tileView != null)
                        {
                            var newIndex = tileViewList.IndexOf(tileView);
                            Tile_FocusLost(tileViewList[LastFocusItemIndex]);
                            SetLastFocusIndex(LastFocusGroupIndex, newIndex, LastFocusOffset);
                            Tile_FocusGained(tileView);
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Detaches layerBg from its parent and re-arms isFirst, so the first focus after swap-in
        /// announces position again.
        /// </summary>
        internal override void SwapOut()
        {
            using (new CheckTime("ContentLayerView SwapOut"))
            {
                base.SwapOut();
                isFirst = true;
                layerBg.Unparent();
            }
        }

        /// <summary>
        /// Keeps the tracked item when it is still inside the list; otherwise focus falls back to
        /// item 0.
        /// </summary>
        internal override void SwapIn()
        {
            using (new CheckTime("ContentLayerView SwapIn"))
            {
                base.SwapIn();
                if (tileViewList.Count > LastFocusItemIndex)
                {
                }
                else
                {
                    SetLastFocusIndex(LastFocusGroupIndex, 0, LastFocusOffset);
                }
            }
        }

        public override ListViewModel.Position GetListPosition()
        {
            return new ListViewModel.Position(LastFocusGroupIndex, LastFocusItemIndex, LastFocusOffset);
        }

        /// <summary>
        /// Inserts the new tile at its flat index, or appends it when that index is at or past the
        /// end of the list. The base call always gets false for isPrecreation.
        /// </summary>
        protected override void OnInsertTile(int groupIndex, int itemIndex, TileViewModel tile, bool isPrecreation = false)
        {
            FSLogger.DebugC("%s1.OnInsertTile %d1, %d2", tag, groupIndex, itemIndex);
            base.OnInsertTile(groupIndex, itemIndex, tile, false);
            var insertIndex = GetBannerListCount(groupIndex, itemIndex);
            CreateBannerTile(groupIndex, itemIndex, tile, insertIndex < tileViewList.Count ? insertIndex : -1);

            bannerRootLayout.UpdateLayout();
        }

        public override void SetLayerProperty(Tile parentTile)
        {
            base.SetLayerProperty(parentTile);
            UpdateTitle();
        }

        /// <summary>
        /// Shows the style title, or the fixed fallback text when the title is null, empty or
        /// whitespace, and writes Text only when it would change.
        /// </summary>
        private void UpdateTitle()
        {
            if (bannerNameText != null &&
                bannerNameText.Text != (string.IsNullOrWhiteSpace(StyleData.TitleData.Title) ? "Recommended Content" : StyleData.TitleData.Title))
            {
                bannerNameText.Text = string.IsNullOrWhiteSpace(StyleData.TitleData.Title) ? "Recommended Content" : StyleData.TitleData.Title;
            }
        }

        /// <summary>
        /// Returns the entry at the (group, item) flat index, or null when the index is past the
        /// end of the list; it does not check that the entry's own group and item match.
        /// </summary>
        private BannerTileViewData GetBannerTileViewData(int groupIndex, int itemIndex)
        {
            var offset = GetBannerListCount(groupIndex, itemIndex);
            FSLogger.DebugC("BannerCount = %d1, tileViewList.Count = %d2", offset, tileViewList.Count);
            if (offset < tileViewList.Count)
            {
                return tileViewList[offset];
            }
            return null;
        }

        /// <summary>
        /// Refreshes the tile at the flat index. When the entry there belongs to another (group,
        /// item) or its type differs, the tile is destroyed and rebuilt into the same slot;
        /// otherwise the data is rebound in place.
        /// </summary>
        private void UpdateBannerTile(int groupIndex, int itemIndex, TileViewModel tile)
        {
            var tileViewData = GetBannerTileViewData(groupIndex, itemIndex);
            if (tileViewData == null)
            {
                return;
            }

            if (tileViewData.GroupIndex != groupIndex || tileViewData.ItemIndex != itemIndex || tileViewData.TileViewModel?.Type != tile.Type)
            {
                FSLogger.DebugC("Re-create BannerView  PreType : %s1  CurType : %s2", tileViewData.TileViewModel?.Type, tile.Type);
                // The rebuilt tile goes into the slot DestroyBannerTile frees, keeping the list
                // order.
                var index = DestroyBannerTile(groupIndex, itemIndex);
                CreateBannerTile(groupIndex, itemIndex, tile, index);
                bannerRootLayout.UpdateLayout();
            }
            else
            {
                FSLogger.DebugC("Update BannerView");
                var view = tileViewData.TileView;
                if (view != null)
                {
                    // The size is read before BindData and applied again after, so a rebind keeps
                    // the tile at its table-cell size.
                    var unitSize = view.UnitSize;
                    view.BindData(tile);
                    foreach (View child in view.Children)
                    {
                        if (child is ImageTileBase baseView)
                        {
                            baseView.UnitSize = unitSize;
                            baseView.UpdateLayout();
                            break;
                        }
                    }

                    view.UnitSize = unitSize;
                    view.UpdateLayout();
                }
            }
        }

        /// <summary>
        /// After refreshing the tile, reapplies focus to the tracked tile when the root holds
        /// focus, so a rebuilt view shows focus too. groupLayoutTypes needs an entry for
        /// groupIndex, since the log line indexes it.
        /// </summary>
        protected override void OnUpdateItem(int groupIndex, int itemIndex, TileViewModel tile)
        {
            FSLogger.DebugC("%s1.OnUpdateItem %d1, %d2", tag, groupIndex, itemIndex);
            base.OnUpdateItem(groupIndex, itemIndex, tile);
            var groupList = vm.GetGroupList();
            FSLogger.DebugC("%s1.OnUpdateItem GroupType %s2 / %s3", tag, groupList[groupIndex].Type, groupLayoutTypes[groupIndex]);

            UpdateBannerTile(groupIndex, itemIndex, tile);
            if (bannerRootLayout.HasFocus())
            {
                Tile_FocusGained(tileViewList[LastFocusItemIndex]);
            }
        }

        /// <summary>
        /// Removes the tile at the flat index; later entries shift down by one, and
        /// LastFocusItemIndex is not adjusted here.
        /// </summary>
        protected override void OnRemoveItem(int groupIndex, int itemIndex)
        {
            FSLogger.DebugC("%s1.OnRemoveItem %d1, %d2", tag, groupIndex, itemIndex);
            base.OnRemoveItem(groupIndex, itemIndex);
            DestroyBannerTile(groupIndex, itemIndex);
            bannerRootLayout.UpdateLayout();
        }

        /// <summary>
        /// Returns true when the root already has focus. Otherwise the root takes key focus only
        /// when at least one tile exists, and a SetFocus view event with FocusType.BOTTOM is sent.
        /// A null root or an empty list returns false.
        /// </summary>
        internal override bool TrySetFocus(SetFocusType focusType, int preFocusPositionX = -1)
        {
            FSLogger.DebugC(" TrySetFocus");
            if (bannerRootLayout == null) return false;

            if (bannerRootLayout.HasFocus())
            {
                return true;
            }

            if (tileViewList.Count > 0)
            {
                FocusManager.Instance.SetCurrentFocusView(bannerRootLayout);
                ViewEventHandler.GetInstance().SendViewEvent(ViewEvent.SetFocus, new FocusState(FocusType.BOTTOM));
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
            return -1;
        }

        public override Component BaseComponent()
        {
            return null;
        }

        /// <summary>
        /// False when the root has not been built or has been erased.
        /// </summary>
        internal override bool HasFocus()
        {
            return bannerRootLayout?.HasFocus() ?? false;
        }

        /// <summary>
        /// Looks up the view model with the tracked group and item indices and returns its tile, or
        /// null.
        /// </summary>
        public override Tile GetFocusedTile()
        {
            return vm.GetTileViewModel(LastFocusGroupIndex, LastFocusItemIndex)?.Tile;
        }

        /// <summary>
        /// Clears focus on the tile view and notifies its tile model, both only when the view model
        /// still has an item at the entry's group and item indices.
        /// </summary>
        private void Tile_FocusLost(BannerTileViewData data)
        {
            var tileViewModel = vm.GetTileViewModel(data.GroupIndex, data.ItemIndex);
            if (tileViewModel != null)
            {
                FSLogger.InfoC("tile=%s1", tileViewModel.Tile?.ID);
                data.TileView.OnUnfocused(tileViewModel, false);
                tileViewModel.Tile?.InvokeUnfocused();
            }
        }

        /// <summary>
        /// Shows focus on the tile and speaks its TTS string. The first time after isFirst is set,
        /// it uses position mode with the total count and the banner title; after that, only view
        /// info. It then raises the table holding the tile and notifies the tile model.
        /// </summary>
        private void Tile_FocusGained(BannerTileViewData data)
        {
            var tileViewModel = vm.GetTileViewModel(data.GroupIndex, data.ItemIndex);

            if (tileViewModel != null)
            {
                FSLogger.InfoC("tile=%s1", tileViewModel.Tile?.ID);

                if (isFirst)
                {
                    int totalCount = vm.GetTotalCount();
                    var ttsItemPosition = new TTSItemPosition(false, totalCount);
                    data.TileView.OnFocused(tileViewModel, MakeTTS.MakeTtsString(tileViewModel, TtsPlayer.Mode.VIEW_INFO_WITH_POSITION, ttsItemPosition, bannerNameText?.Text));
                    isFirst = false;
                }
                else
                {
                    data.TileView.OnFocused(tileViewModel, MakeTTS.MakeTtsString(tileViewModel, TtsPlayer.Mode.VIEW_INFO));
                }

                // Group 0 tiles live in leftLayout and the rest in rightLayout, so the table
                // holding this tile is drawn above the other.
                if (data.GroupIndex == 0) leftLayout?.RaiseToTop(); else rightLayout?.RaiseToTop();

                tileViewModel.Tile?.InvokeFocused();
            }
        }

        /// <summary>
        /// Selects a tile, returning early when the view model has no item at the entry's indices
        /// or the view is gone.
        /// </summary>
        private void ItemClick(BannerTileViewData data)
        {
            var tileModel = vm.GetTileViewModel(data.GroupIndex, data.ItemIndex);

            if (tileModel == null || data.TileView == null)
            {
                FSLogger.DebugC("Tile view is null, maybe out of screen!");
                return;
            }

            // OnSelected from TileView is legit, you can return true to invoke OnItemClick(). 
            // Views which do not implement OnSelected() interface function or OnSelected() returns false should manually call OnItemClick()
            if (data.TileView.OnSelected(tileModel))
            {   //selected.result = true
                FSLogger.DebugC("Invoke OnSelected event here");
                vm.OnItemClick(data.GroupIndex, data.ItemIndex);
            }
            else
            {   //selected.result = false
                FSLogger.DebugC("Invoke OnSelected event in tileview");
            }

            // A positive OnSelectLoadingTime on the current element also sends a ShowLoading event
            // with the tile and that wait time.
            if (tileModel?.CurrentElement?.OnSelectLoadingTime is int waitTime && waitTime > 0)
            {
                ViewEventHandler.GetInstance().SendViewEvent(ViewEvent.ShowLoading, new ViewEventArgs(tileModel.Tile, waitTime));
            }
        }
    }
}
