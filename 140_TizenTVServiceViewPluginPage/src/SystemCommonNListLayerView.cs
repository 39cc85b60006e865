/*
 * A system list layer that keeps its recorded focus position in step with the list after inserts
 * and removals. It reports a horizontal anchor for the focused item and toggles the Selected state
 * of tile views. After each insert or remove, CheckFocusedIndex compares the list's live focus
 * with LastFocusGroupIndex and LastFocusItemIndex. When they differ, it records the new position
 * and raises ListFocusChange. GetSelectedItemPosition and OnSelected both work from that recorded
 * position, and flexHLayout is shown and hidden together with the layer.
 */
using Tizen.TV.FLUX;
using Tizen.TV.Service.CoBA.Common;

namespace Tizen.TV.Service.ViewPlugin.Page
{
    internal class SystemCommonNListLayerView : CommonNListLayerView
    {
        public static readonly string TYPE = "systemcommonlist";

        protected override FocusState FocusState => new FocusState(FocusType.SETTING_LIST_FOCUS);
        protected override FocusState MenuFocusState => new FocusState(FocusType.SETTING_LIST_ITEM_OPEN_MENU_FOCUS);

        public SystemCommonNListLayerView(MultiLayerViewModel vm) : base(vm, null)
        {
        }

        public override void CreateViews(object parent)
        {
            base.CreateViews(parent);
        }

        public static LayerView Alloc(MultiLayerViewModel vm, Description description)
        {
            FSLogger.DebugC("Alloc");
            return new SystemCommonNListLayerView(vm);
        }

        protected override void OnInsertTile(int groupIndex, int itemIndex, TileViewModel tile, bool isPrecreation = false)
        {
            base.OnInsertTile(groupIndex, itemIndex, tile, isPrecreation);

            CheckFocusedIndex();
        }

        /// <summary>
        /// A -1 index means the list has no focused item, and then nothing is recorded. The
        /// existing LastFocusOffset is kept. Example: recorded (0,2) and an insert at (0,0); if the
        /// list now reports (0,3), that position is stored and ListFocusChange(0,3) fires.
        /// </summary>
        private void CheckFocusedIndex()
        {
            baseList.GetFocusedItemIndex(out int curGroupIndex, out int curItemIndex);
            if (curGroupIndex != -1 && curItemIndex != -1 && (curGroupIndex != LastFocusGroupIndex || curItemIndex != LastFocusItemIndex))
            {
                SetLastFocusIndex(curGroupIndex, curItemIndex, LastFocusOffset);
                ListFocusChange(curGroupIndex, curItemIndex);
            }
        }

        internal override string GetLayerType()
        {
            return TYPE;
        }

        protected override void OnRemoveItem(int groupIndex, int itemIndex)
        {
            base.OnRemoveItem(groupIndex, itemIndex);

            CheckFocusedIndex();
        }

        internal override void ListFocusChange(int groupIndex, int itemIndex)
        {
            base.ListFocusChange(groupIndex, itemIndex);
        }

        protected override void ItemClick(int groupIndex, int itemIndex)
        {
            base.ItemClick(groupIndex, itemIndex);
        }

        public override UnitPosition GetSelectedItemPosition()
        {
            return CalculatePosition(LastFocusGroupIndex, LastFocusItemIndex, parentLayout);
        }

        /// <summary>
        /// Returns the item's horizontal centre relative to the parent with a fixed Y of 1, or null
        /// when the tile is not loaded or there is no parent.
        /// </summary>
        private UnitPosition CalculatePosition(int groupIndex, int itemIndex, FluxView parent)
        {
            if (this.baseList.GetLoadedItemView(groupIndex, itemIndex) is TileView tileView)
            {
                if (tileView == null || parent == null)
                    return null;

                UnitPosition position = tileView.GetRelativePosition(parent);
                // Example: X 300 and width 200 give 300 + 100 = 400. The cast truncates any
                // fractional part toward zero.
                int x = (int)(position.X + tileView.UnitSizeWidth / 2);
                position = null;
                FSLogger.DebugC("CalculateMenuPosition group index = {0}, item index = {1} class = {2} position = {3}",
                    groupIndex, itemIndex, tileView?.GetTypeName() ?? "NULL", x);

                return new UnitPosition(x, 1);
            }
            return null;
        }

        /// <summary>
        /// Marks the last focused tile as selected and then runs its unfocus handling, so the tile
        /// shows as selected rather than focused.
        /// </summary>
        public override void OnSelected()
        {
            if (this.baseList.GetLoadedItemView(LastFocusGroupIndex, LastFocusItemIndex) is TileView tileUI)
            {
                FSLogger.DebugC("OnSelected {0}", tileUI.ID);
                tileUI.Selected = true;
                tileUI.OnUnfocused(null);
            }
        }

        /// <summary>
        /// Every group and item index from the bridge is visited, but only loaded tile views that
        /// are currently selected are reset. Unloaded items are skipped.
        /// </summary>
        public override void UnSelected()
        {
            int groupCount = bridge.GetGroupCount();
            for (int i = 0; i < groupCount; ++i)
            {
                int itemCount = bridge.GetItemCount(i);
                for (int j = 0; j < itemCount; ++j)
                {
                    if (this.baseList.GetLoadedItemView(i, j) is TileView tileUI)
                    {
                        if (tileUI.Selected)
                        {
                            FSLogger.DebugC("UnSelected {0}", tileUI.ID);
                            tileUI.Selected = false;
                            tileUI.OnUnfocused(null, false);
                        }
                    }
                }
            }
        }

        public override void OnShow(bool withAni = false)
        {
            base.OnShow(withAni);

            // The extra horizontal layout follows the layer's visibility and is skipped when it
            // does not exist.
            this.flexHLayout?.Show();
        }

        public override void OnHide()
        {
            base.OnHide();

            this.flexHLayout?.Hide();
        }
    }
}
