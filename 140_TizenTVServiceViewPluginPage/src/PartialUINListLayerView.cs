/*
 * A settings list layer whose only added behaviour is to keep the list's focus zoom in step with
 * its content. After view creation, layer setup, every tile or group insert, update or remove, and
 * every reset, the base handler runs first (including the inherited menu handling), then
 * SetListScale recomputes the scale. The result is 1.0 when the data is one group holding one tile
 * whose type contains "SetupPreview", and the style's focused scale in every other case.
 */
using System;
using System.Collections.Generic;
using Tizen.NUI;
using Tizen.TV.Service.CoBA.Common;

namespace Tizen.TV.Service.ViewPlugin.Page
{
    internal class PartialUINListLayerView : SettingNListLayerView
    {
        public static readonly string TYPE = "partialuilist";
        /// <summary>
        /// Overriding both focus states also changes which end event the inherited DestroyMenu
        /// sends, since it branches on MenuFocusState.Type.
        /// </summary>
        protected override FocusState FocusState => new FocusState(FocusType.SETTING_PARTIAL_UIN_FOCUS);
        protected override FocusState MenuFocusState => new FocusState(FocusType.SPECIAL_FOCUSED_ITEM_MENU_FOCUS);

        public PartialUINListLayerView(MultiLayerViewModel vm) : base(vm)
        {
            this.tag = "PartialUINListLayerView_" + this.Serial;
        }

        public static LayerView Alloc(MultiLayerViewModel vm, Description description)
        {
            FSLogger.DebugC("Alloc");
            return new PartialUINListLayerView(vm);
        }

        public override void CreateViews(object parent)
        {
            base.CreateViews(parent);

            SetListScale();
        }

        internal override string GetLayerType()
        {
            return TYPE;
        }

        public override void SetLayerProperty(Tile parentTile)
        {
            FSLogger.DebugC("{0}.SetBackground data={1}", this.tag, TileUtils.Describe(this.vm.GetDataList()));

            // A null tile returns before the base runs, so neither the base layer setup nor the
            // scale update happens.
            if (parentTile == null)
                return;

            {
                base.SetLayerProperty(parentTile);

                SetListScale();

                FSLogger.DebugC("{0}.SetBackground done", this.tag);
            }
        }

        protected override void OnInsertTile(int groupIndex, int itemIndex, TileViewModel tile, bool isPrecreation = false)
        {
            // The precreation flag is forwarded to the base.
            base.OnInsertTile(groupIndex, itemIndex, tile, isPrecreation);

            SetListScale();
        }

        protected override void OnUpdateItem(int groupIndex, int itemIndex, TileViewModel tile)
        {
            base.OnUpdateItem(groupIndex, itemIndex, tile);

            SetListScale();
        }

        protected override void OnInsertGroup(int groupIndex, TileViewModel tile)
        {
            base.OnInsertGroup(groupIndex, tile);

            SetListScale();
        }

        protected override void OnRemoveGroup(int groupIndex)
        {
            base.OnRemoveGroup(groupIndex);

            SetListScale();
        }

        protected override void OnUpdateGroup(int groupIndex, TileViewModel tile)
        {
            base.OnUpdateGroup(groupIndex, tile);

            SetListScale();
        }

        protected override void OnRemoveItem(int groupIndex, int itemIndex)
        {
            base.OnRemoveItem(groupIndex, itemIndex);

            SetListScale();
        }


        public override void ResetViews(bool needDefaultFocus = true, TileViewModel defaultFocus = null)
        {
            base.ResetViews(needDefaultFocus, defaultFocus);

            SetListScale();
        }

        /// <summary>
        /// Picks the item focus scale from the current data shape and writes it only when it
        /// differs from the list's value.
        /// </summary>
        private void SetListScale()
        {
            // baseList does not exist until the views are created, so data events that arrive
            // earlier do nothing here.
            if (baseList == null)
                return;

            var list = vm.GetDataList() as IReadOnlyList<IReadOnlyList<TileViewModel>>;
            var groups = vm.GetGroupList() as IReadOnlyList<TileViewModel>;

            // The null-conditionals make a failed cast or a missing tile or type fall through to
            // the else branch. Example: one group with a single tile of type "XSetupPreview" gives
            // 1.0, and a second tile in that group gives FocusedScale.
            if (groups?.Count == 1 && list?[0]?.Count == 1 && list[0][0]?.Type?.Contains("SetupPreview") == true)
            {
                // Comparing first skips a redundant property write and log when the scale is
                // already 1.0.
                if (baseList.ItemFocusScaleValue != 1.0f)
                {
                    FSLogger.InfoC("ItemFocusScaleValue = 1.0f");
                    baseList.ItemFocusScaleValue = 1.0f;
                }
            }
            else if (baseList.ItemFocusScaleValue != StyleData.FocusedScale)
            {
                // Restores the normal zoom, for instance after the lone preview tile gains a
                // sibling.
                baseList.ItemFocusScaleValue = StyleData.FocusedScale;
            }
        }
    }
}
