/*
 * Builds a horizontal list layer whose width follows its item count. CreateViews places a
 * fixed-height background holding the list into the parent layout, then hooks the list's click and
 * list events and a visibility tracker. Inserting or removing a tile and resetting the views each
 * recompute the list's unit width from the bridge's item count for group 0, then relayout the
 * background.
 */
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.Applications;
using Tizen.TV.UIControls.Forms;
using Tizen.TV.FLUX.Component;
using Tizen.TV.FLUX;
using Tizen.TV.Service.ViewPlugin;
using Tizen.TV.Service.ViewPlugin.Common;
using Tizen.TV.Service.ViewPlugin.Service;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.FLUX.Controls.Forms;
using Tizen.TV.Service.CoBA.Service;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.BPI.Model;
using Tizen.TV.Service.ViewPlugin.Model;

namespace Tizen.TV.Service.ViewPlugin.Page
{
    internal class BottomListLayerView : ListBaseLayerView
    {
        public static readonly string TYPE = "bottomlist";
        /// <summary>
        /// Size of one item in units; its width is multiplied by the item count in
        /// UpdateListUnitWidht.
        /// </summary>
        private static UnitSize itemSize = new UnitSize(9, 9);

        /// <summary>
        /// Extra units added to the list width on top of the items and gaps.
        /// </summary>
        private readonly int defaultListWidth = 12;

        public BottomListLayerView(MultiLayerViewModel vm) : base(vm)
        {
        }
        public static LayerView Alloc(MultiLayerViewModel vm, Description description)
        {
            FSLogger.Debug();
            return new BottomListLayerView(vm);
        }

        public override void CreateViews(object parent)
        {
            base.CreateViews(parent);

            layerBg = new Layout();
            layerBg.Name = "layerBg";
            layerBg.LayoutParam.WidthResizePolicy = ResizePolicyTypes.FILL_TO_PARENT;
            layerBg.LayoutParam.HeightResizePolicy = ResizePolicyTypes.USE_UNIT_SIZE;
            layerBg.UnitSizeHeight = StyleData.LayerHeight;
            layerBg.LayoutParam.Align = Aligns.HORIZONTAL_CENTER;
            layerBg.LayoutParam.Padding.Left = 10;
            baseList = new ListH(false, "P_ListH_01");
            baseList.Name = "baseList";
            // Starting width before any item is counted: 9 + 12 = 21 units.
            baseList.UnitSize = new UnitSize(itemSize.Width + defaultListWidth, itemSize.Height);
            baseList.StateSelectEnabled = true;
            baseList.AutoFocusEnabled = false;
            baseList.BounceBackEnabled = false;
            baseList.ScrollBarEnable = false;
            baseList.PushedBackEnabled = false;
            baseList.LongPressMotionEnabled = false;
            baseList.GroupGap = 0;
            baseList.ColumnGap = StyleData.ItemGap;
            baseList.ExpandingClippingArea = new ListBase.ClippingArea()
            {
                ExpandingType = "Fixed",
                ClippingUnitArea = new Extents(0, 0, 8, 8),
            };
            baseList.ItemClickEvent += OnItemClickEvent;
            baseList.ListEvent += OnListEvent;

            baseList.SetBridge(bridge);
            baseList.UpdateLayout();

            layerBg.UpdateLayout();
            layerBg.Add(baseList);
            parentLayout.Add(layerBg);

            // The null check keeps a single tracker per view, so a repeated CreateViews does not
            // attach a second visibility handler.
            if (listVisibilityTracker == null)
            {
                listVisibilityTracker = new FluxListVisibilityTracker(baseList);
                listVisibilityTracker.ItemVisibilityChanged += TileVisibilityChanged;
            }
        }

        protected override void OnInsertTile(int groupIndex, int itemIndex, TileViewModel tile)
        {
            base.OnInsertTile(groupIndex, itemIndex, tile);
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

        /// <summary>
        /// Only group 0 is counted. Example with 3 items and an ItemGap of 1: 9 * 3 + 1 * (3 - 1) +
        /// 12 = 41 units wide. With zero items the width keeps its previous value, and only the
        /// background is relaid out.
        /// </summary>
        private void UpdateListUnitWidht()
        {
            int itemCount = bridge.GetItemCount(0);
            FSLogger.Info($"BottomLayer ItemCount : {itemCount}");
            if (itemCount > 0)
            {
                baseList.UnitSize = new UnitSize(itemSize.Width * itemCount + StyleData.ItemGap * (itemCount - 1) + defaultListWidth, itemSize.Height);
            }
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
