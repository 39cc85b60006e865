/*
 * A layer view of type "topbanner" built on ListBaseLayerView. CreateLayerView wraps a full-width
 * horizontal list in a full-width, wrap-content layout, with every gap and padding set to zero and
 * most list effects turned off. The list is bound to the inherited bridge, and its tile visibility
 * changes reach TileVisibilityChanged through a FluxListVisibilityTracker. SetLayerProperty keeps
 * the list height in line with StyleData.LayerHeight. The remaining overrides pass straight
 * through to the base class.
 */
using Tizen.NUI;
using Tizen.TV.FLUX.Component;
using Tizen.TV.Service.CoBA.Bean;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.ViewPlugin.Common;

namespace Tizen.TV.Service.ViewPlugin.Page
{
    internal class TopBannerLayerView : ListBaseLayerView
    {
        public static readonly string TYPE = "topbanner";
        protected override bool UpdateItemsByRotation => true;

        public TopBannerLayerView(MultiLayerViewModel vm) : base(vm)
        {
            tag = "TopBannerLayerView";
        }

        /// <summary>
        /// The description argument is not used; every call returns a new view for the given model.
        /// </summary>
        public static LayerView Alloc(MultiLayerViewModel vm, Description description)
        {
            FSLogger.Debug("Alloc");
            return new TopBannerLayerView(vm);
        }

        protected override void CreateLayerView()
        {
            using (new CoBA.Common.CheckTime("Create TopBannerLayerView"))
            {
                // The base setup runs inside the same CheckTime scope, before the local layout and
                // list are built.
                base.CreateLayerView();

                this.layerBg = new Layout(LayoutTypes.CustomLayout) {Name = "layerBg"};

                layerBg.LayoutParam.WidthResizePolicy = ResizePolicyTypes.ResizeFillParent;
                layerBg.LayoutParam.HeightResizePolicy = ResizePolicyTypes.ResizeWrapContent;
                layerBg.LayoutParam.Padding.Left = 0;
                layerBg.LayoutParam.Padding.Right = 0;
                layerBg.LayoutParam.Padding.Top = 0;
                layerBg.LayoutParam.Padding.Bottom = 0;
                layerBg.LayoutParam.ItemGap = 0;
                
                // One unit tall at StyleData.LayerHeight; SetLayerProperty applies the value again
                // if it has changed since.
                baseList = new ListH(false, "P_ListH_01")
                {
                    Name = "baseList",
                    LayoutParam = {WidthResizePolicy = ResizePolicyTypes.ResizeFillParent},
                    UnitSizeHeight = StyleData.LayerHeight
                };

                baseList.ItemClickEvent += OnItemClickEvent;
                baseList.ListEvent += OnListEvent;
                baseList.GroupGap = 0;
                baseList.ColumnGap = 0;
                baseList.ScrollbarGap = 0;
                baseList.TitleGap = 0;
                baseList.RowGap = 0;

                // The list takes its items from the bridge field inherited from the base class.
                baseList.SetBridge(bridge);
                // Selection state stays on, while auto focus, bounce-back, scrollbar, push-back,
                // remind and long-press motion are all turned off.
                baseList.StateSelectEnabled = true;
                baseList.AutoFocusEnabled = false;
                baseList.BounceBackEnabled = false;
                baseList.ScrollBarEnable = false;
                baseList.PushedBackEnabled = false;
                baseList.RemindEnabled = false;
                baseList.LongPressMotionEnabled = false;
                baseList.Padding = new Extents(0, 0, 0, 0);
                baseList.UpdateLayout();
                layerBg.Add(baseList);
                // The tracker is created only once, so a later CreateLayerView keeps the first
                // tracker and its subscription to TileVisibilityChanged.
                if (listVisibilityTracker == null)
                {
                    // Only baseList is passed, so the tracker runs without a second list.
                    listVisibilityTracker = new FluxListVisibilityTracker(baseList);
                    listVisibilityTracker.ItemVisibilityChanged += TileVisibilityChanged;
                }

                // The parent is laid out again after layerBg has received the new list.
                parentLayout.UpdateLayout();
            }
        }

        public override void SetLayerProperty(Tile parentTile)
        {
            base.SetLayerProperty(parentTile);
            // Relayout happens only when the height differs, so repeated calls with the same style
            // cost no layout pass.
            if (baseList.UnitSizeHeight != StyleData.LayerHeight)
            {
                baseList.UnitSizeHeight = StyleData.LayerHeight;
                baseList.UpdateLayout();
            }
        }

        internal override string GetLayerType()
        {
            return TYPE;
        }

        /// <summary>
        /// This override and the ones below only delegate to the base class with the same
        /// arguments.
        /// </summary>
        public override void ResetViews(bool needDefaultFocus = true, TileViewModel defaultFocus = null)
        {
            base.ResetViews(needDefaultFocus, defaultFocus);
        }

        protected override void OnInsertTile(int groupIndex, int itemIndex, TileViewModel tile)
        {
            base.OnInsertTile(groupIndex, itemIndex, tile);
        }

        protected override void OnRemoveItem(int groupIndex, int itemIndex)
        {
            base.OnRemoveItem(groupIndex, itemIndex);
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
        }

        internal override void ListFocusChange(int groupIndex, int itemIndex)
        {
            base.ListFocusChange(groupIndex, itemIndex);
        }
    }
}
