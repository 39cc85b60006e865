/*
 * Builds a full-width list layer with a description area beneath it, both styled from StyleData.
 * CreateLayerView nests a list background and a hidden description area inside layerBg;
 * CheckListStatus creates the list, or rebuilds it when the fixed-focus style has changed. A focus
 * move stops and restarts a 300 ms timer whose tick fills the description from the focused tile's
 * content detail. Gaining focus moves the description's root layout into this layer and shows it,
 * and losing focus hides it. While unfocused in portrait mode, the list's top padding and height
 * shrink.
 */
using System;
using Tizen.TV.Service.ViewPlugin;
using Tizen.TV.Service.ViewPlugin.Model;
using Tizen.TV.Service.ViewPlugin.Common;
using Tizen.Applications;
using Tizen.NUI;
using Tizen.NUI.Components;
using Tizen.TV.UIControls.Forms;
using Tizen.TV.FLUX.Component;
using Tizen.TV.FLUX;
using Tizen.TV.FLUX.Controls.Forms;
using Tizen.TV.Service.ViewPlugin.Service;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.BPI.Model;
using Tizen.TV.Service.CoBA.Service;
using Tizen.TV.FLUX.Controls.Forms.DynamicLayout;

namespace Tizen.TV.Service.ViewPlugin.Page
{
    internal class CommonListLayerView : ListBaseLayerView
    {
        public static readonly string TYPE = "list";

        /// <summary>
        /// Set by the constructor and possibly null; every description step below is skipped when
        /// it is null.
        /// </summary>
        protected Description listDescription;
        protected Layout layerListBackground = null;
        protected Layout descriptionLayout = null;

        /// <summary>
        /// Holds the StyleData.FixedFocus value the current list was built with, so CheckListStatus
        /// can tell when the list must be rebuilt.
        /// </summary>
        private bool fixedFocus = false;
        private Timer updateTimer = null;

        public CommonListLayerView(MultiLayerViewModel vm, Description description) : base(vm)
        {
            listDescription = description;
        }
        public static LayerView Alloc(MultiLayerViewModel vm, Description description)
        {
            FSLogger.Debug();
            return new CommonListLayerView(vm, description);
        }

        protected override void CreateLayerView()
        {
            using (new CheckTime("CreateLayerView"))
            {
                base.CreateLayerView();
                layerBg = new Layout();
                layerBg.Name = "LayerBg";
                layerBg.LayoutParam.WidthResizePolicy = ResizePolicyTypes.FILL_TO_PARENT;
                layerBg.LayoutParam.HeightResizePolicy = ResizePolicyTypes.FIT_TO_CHILDREN;

                // Not expand background
                layerBg.LayoutParam.Padding.Left = 0;
                layerBg.LayoutParam.Padding.Right = 0;
                layerBg.LayoutParam.Padding.Top = 0;
                layerBg.LayoutParam.Padding.Bottom = 0;
                // A one-unit gap between the list background and the description area below it.
                layerBg.LayoutParam.ItemGap = 1;

                layerListBackground = new Layout();
                layerListBackground.Name = "LayerListBackground";
                layerListBackground.LayoutParam.WidthResizePolicy = ResizePolicyTypes.FILL_TO_PARENT;
                layerListBackground.UnitSizeHeight = StyleData.LayerHeight;

                layerListBackground.LayoutParam.Padding.Left = 0;
                layerListBackground.LayoutParam.Padding.Right = 0;
                layerListBackground.LayoutParam.Padding.Top = 0;
                layerListBackground.LayoutParam.Padding.Bottom = 0;

                layerListBackground.LayoutParam.ItemGap = 0;
                layerBg.Add(layerListBackground);

                // This must come after layerListBackground is created, because CreateList adds the
                // list to it.
                CheckListStatus();

                // The height comes from GetDescriptionSize, so the area takes no height when the
                // description type has no size.
                descriptionLayout = new Layout
                {
                    UnitSizeHeight = GetDescriptionSize(),
                    Name = "DescriptionArea"
                };
                descriptionLayout.LayoutParam.WidthResizePolicy = ResizePolicyTypes.FILL_TO_PARENT;
                descriptionLayout.LayoutParam.Padding.Top = 0;
                descriptionLayout.LayoutParam.Padding.Bottom = 5;
                descriptionLayout.LayoutParam.Padding.Left = StyleData.ListLeftPadding;
                layerBg.Add(descriptionLayout);
                // The area stays hidden until the list gains focus.
                descriptionLayout.Hide();

                parentLayout.Add(layerBg);

                updateTimer = new Timer(300);
                updateTimer.Tick += DescriptionUpdateTimerTick;

                if (listVisibilityTracker == null)
                {
                    listVisibilityTracker = new FluxListVisibilityTracker(baseList);
                    listVisibilityTracker.ItemVisibilityChanged += TileVisibilityChanged;
                }

                layerBg.UpdateLayout();
            }
        }

        /// <summary>
        /// Returning false stops the timer after a single tick, so each Start produces one update.
        /// If any link in the tile-to-detail chain is null, UpdateDescription receives a null
        /// detail.
        /// </summary>
        private bool DescriptionUpdateTimerTick(object source, Timer.TickEventArgs e)
        {
            if (listDescription != null)
            {
                if (StyleData.DescriptionType != "off")
                {
                    var focusTile = GetTileViewModel(lastFocusGroupIndex, lastFocusItemIndex);
                    ContentDetail detail = focusTile?.Tile?.CurrentElement?.ContentDetail?.ToObject<ContentDetail>();
                    listDescription.UpdateDescription(detail, StyleData.DescriptionType);
                    descriptionLayout.UpdateLayout();
                }
            }
            return false;
        }

        /// <summary>
        /// Unit heights: 21 for "full", 13 for "onlytitle", and 0 for any other value, including
        /// "off".
        /// </summary>
        private int GetDescriptionSize()
        {
            switch (StyleData.DescriptionType)
            {
                case "full":
                    return 21;
                case "onlytitle":
                    return 13;
                default:
                    return 0;
            }
        }

        internal override void OnRelayout()
        {
            base.OnRelayout();
        }

        internal override void ReloadView()
        {
        }

        public override void PaddingChanged()
        {
            base.PaddingChanged();
            UpdateListPadding(Focused);
        }

        /// <summary>
        /// Padding is rewritten only when the top value differs. Left and right both use
        /// ListLeftPadding, and bottom is 0.
        /// </summary>
        private void UpdateListPadding(bool focused)
        {
            ushort topPadding = GetTopPadding(focused);
            if (baseList.Padding.Top != topPadding)
            {
                baseList.Padding = new Extents((ushort)StyleData.ListLeftPadding, (ushort)StyleData.ListLeftPadding, topPadding, 0);
                baseList.UpdateLayout();
                layerBg.UpdateLayout();
            }
        }

        /// <summary>
        /// The special layer case takes priority, then portrait while unfocused, then the style
        /// value. Example: with a ListTopPadding of 10 and a PortraitReduceGap of 4 the result is
        /// 6; with a gap of 12 it is clamped to 0 so the ushort cast cannot wrap.
        /// </summary>
        private ushort GetTopPadding(bool focused)
        {
            if (CheckPaddingChangedLayer())
            {
                return 3;
            }
            else if (CurrentState.PortraitMode && !focused)
            {
                var top = StyleData.ListTopPadding - StyleData.PortraitReduceGap;
                return (ushort)(top > 0 ? top : 0);
            }
            else
            {
                return (ushort)StyleData.ListTopPadding;
            }
        }

        private bool CheckPaddingChangedLayer()
        {
            // True only when layerCount is 3, the scroll type is single-layer, the selected page
            // tile ID is "d/media.category", and the screen is not in portrait mode.
            return layerCount == 3
                    && CurrentState.CurrentScrollType == Tizen.TV.FLUX.Component.ScrollView.ScrollItemLayout.ScrollTypes.SINGLE_LAYER_SCROLL
                    && (!string.IsNullOrEmpty(CurrentStateManager.SelectedPageTile?.ID) && CurrentStateManager.SelectedPageTile.ID.Equals("d/media.category"))
                    && !CurrentState.PortraitMode;
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
            // Base cleanup runs first; the timer and both layouts are then disposed and their
            // references cleared.
            EraseUtil.DisposeAndEraseTimer(ref updateTimer);
            EraseUtil.DisposeAndEraseLayout(ref descriptionLayout);
            EraseUtil.DisposeAndEraseLayout(ref layerListBackground);
        }

        public override void SetLayerProperty(Tile parentTile)
        {
            FSLogger.Debug($"{tag}.SetBackground data={TileUtils.Describe(vm.GetDataList())}");
            // A null parent tile returns before the base call, leaving every property as it was.
            if (parentTile == null)
            {
                return;
            }

            base.SetLayerProperty(parentTile);
            UpdateProperty(parentTile);

            FSLogger.Debug($"{tag}.SetBackground done");
        }

        private void UpdateProperty(Tile parentTile)
        {
            // This runs first because a FixedFocus change replaces baseList, and the comparisons
            // below must apply to the new list.
            CheckListStatus();
            if (baseList.GroupGap != StyleData.GroupGap)
            {
                baseList.GroupGap = StyleData.GroupGap;
                // The group layout gap is 2 when groups have no gap between them, and 1 otherwise.
                baseList.GroupLayoutGap = StyleData.GroupGap == 0 ? 2 : 1;
            }

            if (baseList.ColumnGap != StyleData.ItemGap)
            {
                baseList.ColumnGap = StyleData.ItemGap;
            }

            if (baseList.TitleGap != StyleData.TitleGap)
            {
                baseList.TitleGap = StyleData.TitleGap;
            }

            if (baseList.SubtitleMotionType != StyleData.SubtitleMotion)
            {
                baseList.SubtitleMotionType = StyleData.SubtitleMotion;
            }

            if (baseList.RemindEnabled != StyleData.RemindEnabled)
            {
                baseList.RemindEnabled = StyleData.RemindEnabled;
            }

            if (descriptionLayout.UnitSizeHeight != GetDescriptionSize())
            {
                descriptionLayout.UnitSizeHeight = GetDescriptionSize();
            }

            UpdateRotationSize(Focused);
            layerBg.UpdateLayout();
        }


        /// <summary>
        /// The list and its background always get the same height. Only baseList's height is
        /// compared, so the background follows whenever the list changes.
        /// </summary>
        private void UpdateRotationSize(bool focused)
        {
            UpdateListPadding(focused);

            int layerHeight = GetLayerHeight(focused);

            if (this.baseList.UnitSizeHeight != layerHeight)
            {
                this.layerListBackground.UnitSizeHeight = layerHeight;
                this.baseList.UnitSizeHeight = layerHeight;

                this.baseList.UpdateLayout();
                this.layerListBackground.UpdateLayout();
                this.layerBg.UpdateLayout();
            }
        }

        /// <summary>
        /// The portrait reduction is applied twice here but only once to the top padding. Example:
        /// a LayerHeight of 30 and a PortraitReduceGap of 4 give 30 - 8 = 22; a negative result is
        /// clamped to 0.
        /// </summary>
        private int GetLayerHeight(bool focused)
        {
            if (CurrentState.PortraitMode && !focused)
            {
                var layerHeight = StyleData.LayerHeight - StyleData.PortraitReduceGap * 2;
                return layerHeight > 0 ? layerHeight : 0;
            }
            else
            {
                return StyleData.LayerHeight;
            }
        }

        public override void ResetViews(bool needDefaultFocus = true, TileViewModel defaultFocus = null)
        {
            base.ResetViews(needDefaultFocus, defaultFocus);
        }

        private void CheckListStatus()
        {
            if (baseList == null)
            {
                CreateList();
            }
            else
            {
                // The tracker is bound to one list instance, so it is hidden, unsubscribed and
                // disposed before the old list is erased, and a new one is attached to the rebuilt
                // list.
                if (StyleData.FixedFocus != fixedFocus)
                {
                    FSLogger.Error($"baseList FocusType : {fixedFocus} => {StyleData.FixedFocus}");
                    if (listVisibilityTracker != null)
                    {
                        listVisibilityTracker.SetListVisibilityWithoutTimer(false);
                        listVisibilityTracker.ItemVisibilityChanged -= TileVisibilityChanged;
                        listVisibilityTracker.Dispose();
                        listVisibilityTracker = null;
                    }
                    // The handlers are detached before disposal so the old list no longer calls
                    // into this view.
                    baseList.ItemClickEvent -= OnItemClickEvent;
                    baseList.ListEvent -= OnListEvent;
                    EraseUtil.DisposeAndErase(ref baseList);
                    CreateList();
                    if (listVisibilityTracker == null)
                    {
                        listVisibilityTracker = new FluxListVisibilityTracker(baseList);
                        listVisibilityTracker.ItemVisibilityChanged += TileVisibilityChanged;
                    }
                }
            }
        }

        internal override string GetLayerType()
        {
            return TYPE;
        }

        internal override void ListFocusGained()
        {
            // Stopping the timer drops any pending description update from an earlier focus move.
            updateTimer.Stop();

            if (StyleData.DescriptionType != "off")
            {
                if (listDescription != null)
                {
                    listDescription.HideDescription();
                    // The root layout is unparented before it is added here, since a view has only
                    // one parent.
                    listDescription.GetRootLayout().Unparent();
                    descriptionLayout.Add(listDescription.GetRootLayout());
                    descriptionLayout.UpdateLayout();
                    descriptionLayout.Show();
                    // The background chip is CC_BG220 while the list is focused and CC_BG200 after
                    // focus is lost.
                    layerBg.ThemeBackgroundColorChip = "CC_BG220";
                }
            }
            // Full height and padding are restored before the base focus handling runs.
            UpdateRotationSize(true);
            base.ListFocusGained();
        }

        internal override void ListFocusLost(bool byHide = false)
        {
            updateTimer.Stop();
            if (StyleData.DescriptionType != "off")
            {
                if (listDescription != null)
                {
                    listDescription.HideDescription();
                    descriptionLayout?.Hide();
                    layerBg.ThemeBackgroundColorChip = "CC_BG200";
                }
            }
            // With focused set to false, portrait mode gets the reduced height and padding again.
            UpdateRotationSize(false);
            base.ListFocusLost(byHide);
        }

        internal override void ListFocusChange(int groupIndex, int itemIndex)
        {
            // Each move hides the description and restarts the 300 ms countdown. Moving again
            // before it fires cancels it, so only a settled focus updates the description.
            updateTimer.Stop();

            if (listDescription != null)
            {
                listDescription.HideDescription();
            }
            updateTimer.Start();
            TileViewModel itemData = bridge.GetDataItem(groupIndex, itemIndex) as TileViewModel;
            if (itemData != null)
            {
                // The list effect is turned off when the focused tile's plugin sets either
                // NoListEffect or NoScale.
                if ((itemData.ViewPlugObj as ViewPluginBase)?.NoListEffect == true || (itemData.ViewPlugObj as ViewPluginBase)?.NoScale == true)
                {
                    ListEffectEnable(false);
                }
                else
                {
                    ListEffectEnable(true);
                }
            }
            base.ListFocusChange(groupIndex, itemIndex);
        }

        private void ListEffectEnable(bool enable)
        {
            // Disabling forces remind off. Enabling restores the style's value rather than a
            // blanket true.
            baseList.RemindEnabled = enable ? StyleData.RemindEnabled : false;
        }

        private void CreateList()
        {
            // The fixed-focus style selects "P_ListH_02", otherwise "P_ListH_01".
            baseList = new ListH(false, StyleData.FixedFocus ? "P_ListH_02" : "P_ListH_01");
            baseList.Name = "baseList";
            baseList.UnitSizeHeight = StyleData.LayerHeight;

            baseList.GroupGap = StyleData.GroupGap;
            baseList.GroupLayoutGap = StyleData.GroupGap == 0 ? 2 : 1;
            baseList.ColumnGap = StyleData.ItemGap;
            baseList.StateSelectEnabled = false;
            baseList.AutoFocusEnabled = false;
            baseList.BounceBackEnabled = false;
            baseList.RemindEnabled = StyleData.RemindEnabled;
            baseList.TitleGap = StyleData.TitleGap;
            baseList.SubtitleMotionType = StyleData.SubtitleMotion;
            baseList.ExpandingClippingArea = new ListBase.ClippingArea()
            {
                ExpandingType = "Fixed",
                ClippingUnitArea = new Extents(0, 0, 37, 37),
            };

            // This uses the current focus state, so a list rebuilt while unfocused in portrait
            // mode starts with the reduced padding.
            UpdateListPadding(Focused);
            baseList.SetBridge(bridge);
            baseList.LayoutParam.ExpandWidthToUIArea = true;
            baseList.LayoutParam.WidthResizePolicy = ResizePolicyTypes.FILL_TO_PARENT;
            baseList.ItemClickEvent += OnItemClickEvent;
            baseList.ListEvent += OnListEvent;

            baseList.UpdateLayout();
            layerListBackground.UnitSizeHeight = StyleData.LayerHeight;
            layerListBackground.Add(baseList);
            layerListBackground.UpdateLayout();
            fixedFocus = StyleData.FixedFocus;

            // Resetting to the first item means the description timer reads tile 0 of group 0
            // until focus moves on the new list.
            lastFocusGroupIndex = 0;
            lastFocusItemIndex = 0;
        }
    }
}
