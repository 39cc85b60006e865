/*
 * A list layer view that tracks which tile holds focus, re-reports focus after tiles are inserted
 * or removed, and passes focus and click notifications to subscribers through two events. The last
 * focused group and item indices are shared state: they drive both the horizontal centre position
 * reported for the selected tile and which tile gets its Selected flag set. UnSelected clears that
 * flag on every loaded tile, and showing or hiding the layer also shows or hides its list
 * background.
 */
using System;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.TV.Service.ViewPlugin.Common;
using Tizen.TV.FLUX;
using Tizen.TV.FLUX.Component;
using Tizen.TV.Service.CoBA.Common;
namespace Tizen.TV.Service.ViewPlugin.Page
{
    /// <summary>
    /// Common list
    /// </summary>
    internal class SystemCommonListLayerView : CommonListLayerView
    {
        public static readonly string TYPE = "systemcommonlist";

        public event Action<int, int> FocusChanged;
        public event Action<int, int> OnItemClicked;
        /// <summary>
        /// A new Home focus state is built on every read of this property.
        /// </summary>
        protected override FocusState FocusState => new FocusState(FocusType.Home);

        public SystemCommonListLayerView(MultiLayerViewModel vm) : base(vm)
        {
        }

        public override void CreateViews(object parent)
        {
            base.CreateViews(parent);
            if (baseList != null)
            {
                // Long-press motion is turned off only when the base call has created the list.
                baseList.LongPressMotionEnabled = false;
            }
        }

        public static LayerView Alloc(MultiLayerViewModel vm, Description description)
        {
            FSLogger.Debug(
               nameof(Alloc), nameof(Alloc));
            return new SystemCommonListLayerView(vm);
        }

        protected override void OnInsertTile(int groupIndex, int itemIndex, TileViewModel tile)
        {
            base.OnInsertTile(groupIndex, itemIndex, tile);
            CheckFocusedIndex();
        }

        /// <summary>
        /// An insert or remove can move the focused tile to new indices. The stored indices and
        /// subscribers are updated only when the list reports a real pair (-1 means none) that
        /// differs from the stored one. For example, with (0,3) stored, if the list then reports
        /// (0,4), both fields change and FocusChanged fires with (0,4).
        /// </summary>
        private void CheckFocusedIndex()
        {
            baseList.GetFocusedItemIndex(out int gIndex, out int iIndex);
            if (gIndex != -1 && iIndex != -1 &&
                (gIndex != lastFocusGroupIndex || iIndex != lastFocusItemIndex))
            {
                lastFocusGroupIndex = gIndex;
                lastFocusItemIndex = iIndex;
                ListFocusChange(gIndex, iIndex);
            }
        }

        protected override void OnRemoveItem(int groupIndex, int itemIndex)
        {
            base.OnRemoveItem(groupIndex, itemIndex);
            CheckFocusedIndex();
        }

        internal override void ListFocusChange(int groupIndex, int itemIndex)
        {
            base.ListFocusChange(groupIndex, itemIndex);
            // Subscribers are notified only after the base class has handled the change.
            FocusChanged?.Invoke(groupIndex, itemIndex);
        }

        protected override void ItemClick(int groupIndex, int itemIndex)
        {
            base.ItemClick(groupIndex, itemIndex);
            OnItemClicked?.Invoke(groupIndex, itemIndex);
        }

        public UnitPosition GetSelectedItemPosition()
        {
            // Uses the stored indices rather than asking the list again, so this is null when that
            // tile is no longer loaded.
            return CalculatePosition(lastFocusGroupIndex, lastFocusItemIndex, this.parentLayout);
        }

        private UnitPosition CalculatePosition(int groupIndex, int itemIndex, FluxView parent)
        {
            if (baseList.GetLoadedItemView(groupIndex, itemIndex) is TileView tileView)
            {
                if (tileView == null || parent == null)
                {
                    return null;
                }

                var localPos = tileView.GetRelativePosition(parent);
                // Horizontal centre of the tile relative to the parent, truncated to an int: an X
                // of 100 with a UnitSizeWidth of 300 gives 250.
                int position = (int)(localPos.X + tileView.UnitSizeWidth / 2f);
                localPos = null;
                FSLogger.Debug(
                    $"CalculateMenuPosition group index = {groupIndex}, item index = {itemIndex} class = {tileView?.GetTypeName() ?? "NULL"} position = {position}",
                    nameof(CalculatePosition));

                return new UnitPosition(position, 1);
            }
            return null;
        }

        public void OnSelected()
        {
            if (baseList.GetLoadedItemView(lastFocusGroupIndex, lastFocusItemIndex) is TileView view)
            {
                FSLogger.Debug($"OnSelected {view.ID}", nameof(OnSelected));
                view.Selected = true;
                // Passes true here, while UnSelected passes false when it clears the flag.
                view.OnUnfocused(null, true);
            }
        }

        public void UnSelected()
        {
            // Group and item counts come from the bridge, and tiles that are not loaded are
            // skipped.
            for (int i = 0; i < bridge.GetGroupCount(); i++)
            {
                for (int j = 0; j < bridge.GetItemCount(i); j++)
                {
                    var view = baseList.GetLoadedItemView(i, j) as TileView;
                    if (view != null)
                    {
                        if (view.Selected)
                        {
                            FSLogger.Debug($"UnSelected {view.ID}", nameof(UnSelected));
                            view.Selected = false;
                            view.OnUnfocused(null, false);
                        }
                    }
                }
            }
        }

        public override void OnShow(bool withAni = false)
        {
            base.OnShow(withAni);
            // The background may be absent, so it is shown only if it exists.
            layerListBackground?.Show();
        }

        public override void OnHide()
        {
            base.OnHide();
            layerListBackground?.Hide();
        }
    }

}
