using Tizen.TV.FLUX.Component;
using static Tizen.TV.FLUX.Component.Extension.NList;
using Tizen.TV.Service.ViewPlugin;
using Tizen.TV.Service.CoBA.Common;

namespace Tizen.TV.Service.ViewPlugin.Page
{
    /// <summary>
    /// TopBannerLayerView
    /// 2019. 09. 16 #.2 TVSPEC-9278 fix portrait mode banner ui
    /// </summary>
    /// <seealso cref="NListBaseLayerView" />
    internal class TopNBannerLayerView : NListBaseLayerView
    {
        /// <summary>
        /// The type
        /// </summary>
        public static readonly string TYPE = "topbanner";
        /// <summary>
        /// Updates the items by rotation.
        /// </summary>
        /// <value>
        /// <c>true</c> if [update view by rotation]; otherwise, <c>false</c>.
        /// </value>
        protected override bool UpdateItemsByRotation {
            // Returning true asks the base layer view to refresh its items when the screen
            // rotates, so the full-width banner list is laid out again for the new orientation.
            get { return true; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TopNBannerLayerView" /> class.
        /// </summary>
        /// <param name="vm">The vm.</param>
        public TopNBannerLayerView(MultiLayerViewModel vm) : base(vm)
        {
            // The serial number makes the tag unique per instance, so log lines from two banner
            // layers on the same page can be told apart.
            tag = "TopNBannerLayerView_" + this.Serial.ToString();
        }

        /// <summary>
        /// Allocs the specified vm.
        /// </summary>
        /// <param name="vm">The vm.</param>
        /// <param name="description">The description.</param>
        /// <returns></returns>
        public static LayerView Alloc(MultiLayerViewModel vm, Description description)
        {
            // This is the factory used when a layer of this type is built; the description
            // argument is not used, and every call returns a fresh view.
            FSLogger.DebugC("Alloc");
            return new TopNBannerLayerView(vm);
        }

        /// <summary>
        /// Creates the layer view.
        /// </summary>
        protected override void CreateLayerView()
        {
            using (new CheckTime("Create TopBannerLayerView"))
            {
                // The base class has to run first, because the code below uses parentLayout,
                // bridge and StyleData, which are expected to exist once it returns.
                base.CreateLayerView();
                // The background takes its width from the container and its height from the list,
                // with no padding or gap, so the banner reaches edge to edge.
                layerBg = new Layout(LayoutTypes.Linear)
                {
                    Name = "layerBg"
                };
                layerBg.LayoutParam.WidthResizePolicy = ResizePolicyTypes.AsContainer;
                layerBg.LayoutParam.HeightResizePolicy = ResizePolicyTypes.AsChild;
                layerBg.LayoutParam.Padding.Left = 0;
                layerBg.LayoutParam.Padding.Right = 0;
                layerBg.LayoutParam.Padding.Top = 0;
                layerBg.LayoutParam.Padding.Bottom = 0;
                layerBg.LayoutParam.ItemGap = 0;

                // The list's unit height starts out from the style's layer height;
                // SetLayerProperty corrects it later if the style changes.
                baseList = new FSNList(this.bridge) { Name = LogTag + ".bannerlist", UnitSizeHeight = this.StyleData.LayerHeight };
                baseList.ItemClickEvent += OnItemClickEvent;
                baseList.ListEvent += OnListEvent;
                baseList.KeyEvent += OnKeyEvent;
                baseList.GroupUnitGap = 0;
                baseList.ColumnUnitGap = 0;
                baseList.TitleUnitGap = 0;
                // A focus scale of 1 keeps the focused banner at its normal size, so a full-width
                // item never grows past the screen edges.
                baseList.IsItemForFastScroll = true;
                baseList.ItemFocusScaleValue = 1f;
                baseList.Padding = new Tizen.NUI.Extents(0, 0, 0, 0);
                baseList.LayoutParam.WidthResizePolicy = ResizePolicyTypes.AsContainer;
                // The list lays itself out once it has its gaps and padding, before it is added,
                // so the first measurement already sees zero spacing.
                baseList.UpdateLayout();

                layerBg.Add(baseList);
                // The visibility tracker is created after the list is added to layerBg, so it can
                // work from the list's place in the tree.
                baseList.CreateListVisibilityTracker();
                // Lay out the parent again so the new background and list are measured before the
                // first frame.
                this.parentLayout.UpdateLayout();
            }
        }

        /// <summary>
        /// Sets the layer property.
        /// 2019. 08. 21 #.1.2 ARCSRM-19756 banner layer header padding
        /// </summary>
        /// <param name="parentTile">The parent tile.</param>
        public override void SetLayerProperty(Tile parentTile)
        {
            base.SetLayerProperty(parentTile);

            // Re-layout happens only when the height really changed, which avoids a costly
            // UpdateLayout on every property pass.
            if (!(baseList.UnitSizeHeight == this.StyleData.LayerHeight))
            {
                baseList.UnitSizeHeight = this.StyleData.LayerHeight;
                baseList.UpdateLayout();
            }
        }

        /// <summary>
        /// Gets the type of the layer.
        /// </summary>
        /// <returns>LayerView type is topBanner</returns>
        internal override string GetLayerType()
        {
            return TYPE;
        }

        #region Method about TileView
        /// <summary>
        /// Resets the views.
        /// </summary>
        /// <param name="needDefaultFocus">if set to <c>true</c> [need default focus].</param>
        /// <param name="defaultFocus">The default focus.</param>
        public override void ResetViews(bool needDefaultFocus = true, TileViewModel defaultFocus = null)
        {
            base.ResetViews(needDefaultFocus, defaultFocus);
        }

        /// <summary>
        /// Inserts the item to GroupedList by GroupIndex.
        /// 2019. 08. 21 #.1.2 ARCSRM-19756 banner layer header padding
        /// </summary>
        /// <param name="groupIndex">Index of the group.</param>
        /// <param name="itemIndex">Index of the item.</param>
        /// <param name="tile">The tile.</param>
        /// <param name="isPrecreation">if set to <c>true</c> [is precreation].</param>
        protected override void OnInsertTile(int groupIndex, int itemIndex, TileViewModel tile, bool isPrecreation = false)
        {
            // isPrecreation is always passed to the base as false, so banner tiles are created
            // right away whatever the caller asked.
            base.OnInsertTile(groupIndex, itemIndex, tile, false);
        }

        /// <summary>
        /// Called when [remove item].
        /// </summary>
        /// <param name="groupIndex">Index of the group.</param>
        /// <param name="itemIndex">Index of the item.</param>
        protected override void OnRemoveItem(int groupIndex, int itemIndex)
        {
            base.OnRemoveItem(groupIndex, itemIndex);
        }
        #endregion

        /// <summary>
        /// OnDestroy
        /// </summary>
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
