/*
 * Shows one bottom-aligned horizontal list of tiles whose width follows its tile count.
 * CreateViews builds a fixed-height background layout, puts an FSNList in it with click, list and
 * key handlers, and adds it to the parent layout. After each tile insert, item removal or reset,
 * UpdateListUnitWidht recounts the tiles in group 0, resizes the list and lays the background out
 * again. CreateViews must run before those overrides, because they use baseList and layerBg.
 */
using Tizen.TV.FLUX;
using Tizen.TV.FLUX.Component;
using Tizen.TV.Service.CoBA.Common;

namespace Tizen.TV.Service.ViewPlugin.Page
{
    /// <summary>
    /// LAYER_BOTTOM NList only
    /// NList
    /// </summary>
    internal class BottomNListLayerView : NListBaseLayerView
    {
        public static readonly string TYPE = "bottomlist";

        /// <summary>
        /// Width and height in units of one tile, shared by every instance.
        /// </summary>
        private static UnitSize itemSize = new UnitSize(9, 9);

        /// <summary>
        /// Extra units added to the list width on top of the tiles and gaps.
        /// </summary>
        private readonly int defaultListWidth = 12;

        public BottomNListLayerView(MultiLayerViewModel vm) : base(vm)
        {
            tag = "BottomNList_" + Serial.ToString();
        }

        /// <summary>
        /// The description argument is not used; every call returns a new view.
        /// </summary>
        public static LayerView Alloc(MultiLayerViewModel vm, Description description)
        {
            FSLogger.DebugC("Alloc");
            return new BottomNListLayerView(vm);
        }

        public override void CreateViews(object parent)
        {
            base.CreateViews(parent);

            layerBg = new Layout(LayoutTypes.LINEAR_HORIZONTAL)
            {
                Name = "layerBg",
            };
            layerBg.LayoutParam.WidthResizePolicy = ResizePolicyTypes.FILL_TO_PARENT;
            layerBg.LayoutParam.HeightResizePolicy = ResizePolicyTypes.FIXED;
            layerBg.UnitSizeHeight = StyleData.LayerHeight;
            layerBg.LayoutParam.Align = Aligns.BOTTOM;

            layerBg.LayoutParam.Padding.Left = 10;

            // The starting width is one tile plus the extra, 9 + 12 = 21 units, until the first
            // resize.
            baseList = new FSNList(bridge)
            {
                Name = LogTag + ".bottomlist",
                UnitSize = new UnitSize(itemSize.Width + defaultListWidth, itemSize.Height),
                IsItemForFastScroll = true,
                GroupUnitGap = 0,
                ColumnUnitGap = StyleData.ItemGap,
            };

            bridge.ListInfo.FixedFocus = false;

            baseList.ItemFocusScaleValue = StyleData.FocusedScale;
            baseList.ExpandingClippingArea = new Tizen.TV.FLUX.Component.Extension.ClippingArea() { ExpandingType = "Fixed", ClippingUnitArea = new Tizen.NUI.Extents(0, 0, 8, 8) };
            baseList.ItemClickEvent += OnItemClickEvent;
            baseList.ListEvent += OnListEvent;
            baseList.KeyEvent += OnKeyEvent;

            layerBg.UpdateLayout();
            layerBg.Add(baseList);

            parentLayout.Add(layerBg);
            baseList.CreateListVisibilityTracker();
        }

        protected override void OnInsertTile(int groupIndex, int itemIndex, TileViewModel tile, bool isPrecreation = false)
        {
            // Always passes false for isPrecreation, whatever the caller gave.
            base.OnInsertTile(groupIndex, itemIndex, tile, false);
            UpdateListUnitWidht();
        }

        protected override void OnRemoveItem(int groupIndex, int itemIndex)
        {
            base.OnRemoveItem(groupIndex, itemIndex);
            UpdateListUnitWidht();
        }

        public override void ResetViews(bool needDefaultFocus = true, TileViewModel defaultFocus = null)
        {
            base.ResetViews(needDefaultFocus, defaultFocus);
            UpdateListUnitWidht();
        }

        ///<summary>
        /// Update the list size according to the tile number of the list
        ///</summary>
        private void UpdateListUnitWidht()
        {
            // Only group 0 is counted, so tiles in other groups do not change the width.
            int tileItemCount = bridge.GetItemCount(0);
            FSLogger.InfoC("BottomLayer ItemCount : %d1", tileItemCount);
            // With zero tiles the width keeps its last value.
            if (tileItemCount > 0)
            {
                // For 3 tiles and an ItemGap of g, the width is 27 + 2g + 12 units and the height
                // stays 9.
                baseList.UnitSize = new UnitSize(itemSize.Width * tileItemCount
                    + StyleData.ItemGap * (tileItemCount - 1)
                    + defaultListWidth, itemSize.Height);
            }
            // Runs even when the count is zero.
            layerBg.UpdateLayout();
        }

        internal override string GetLayerType()
        {
            return TYPE;
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
        }
    }
}
