/*
 * Builds a single-group, vertically focused option list. Each row is a single-line text tile, and
 * at most one row carries a selection mark. Public properties are bindable: each change callback
 * forwards the value into a matching private member, which pushes it into the preset's list view
 * or into the nested ListBridge. That bridge owns the ItemData list. The list view asks the bridge
 * for item counts and sizes, to create views and to bind them. The Add, Remove and Reset calls
 * change the bridge's list and fire its notifications. When MaxWrapItemNum is positive, those
 * calls also resize the component so that its height fits up to that many rows.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Tizen.NUI;
using Tizen.NUI.Binding;
using Tizen.NUI.BaseComponents;


namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// Provides the ListOption component.
    /// </summary>
    public class ListOption : Component
    {
        /// <summary>
        /// Preset that supplies the root and main layouts, the list view ListV and the background
        /// elements. InitializeComponent sets it, and an explicit Dispose sets it back to null.
        /// </summary>
        private PListOption01 listOptionPreset;
        /// <summary>
        /// Data source that the list view reads from. Every public data call returns early while
        /// this is null, which includes the time after an explicit Dispose.
        /// </summary>
        private ListBridge listBridge;
        /// <summary>
        /// The backing values for TextMarkupEnabled and MaxWrapItemNum are kept only here. No list
        /// view member receives them; they are read back through the bindable properties' default
        /// value creators.
        /// </summary>
        private bool privateTextMarkupEnabled { get; set; } = false;
        private int privateMaxWrapItemNum { get; set; } = 0;

        /// <summary>
        /// Index of the row that currently shows the selection mark, or -1 when no row is selected.
        /// RemoveData keeps it in step with removals.
        /// </summary>
        private int selectItemIndex = -1;

        /// <summary>
        /// Initializes a new instance of the ListOption class.
        /// </summary>
        /// <param name="preset">preset of component</param>
        public ListOption(string preset = "P_ListOption_01") : base(preset, null)
        {
            // This step needs listOptionPreset and listBridge, so InitializeComponent must already
            // have run before the constructor body.
            Initialize();
        }

        /// <summary>
        /// Add data in ListOption.
        /// </summary>
        /// <param name="data">data is ListOption.ItemData instance.</param>
        /// <since_tizen> 6 </since_tizen>
        public void AddData(ItemData data)
        {
            // A null item is ignored. Nothing is added after the bridge has been cleared by
            // Dispose.
            if (data == null || listBridge == null)
            {
                return;
            }

            // The current ItemHeight and TextMarkupEnabled are stamped onto the item when it is
            // added. Changing these properties later does not alter items already in the list,
            // because GetItemSize and OnBindItemView read the stamped copies.
            data.ItemHeight = ItemHeight;
            data.TextMarkupEnabled = TextMarkupEnabled;
            listBridge.AddData(data);

            // The height is refitted only in wrap mode. Otherwise the size set by the caller is
            // kept.
            if (MaxWrapItemNum > 0)
            {
                UpdateLayout();
            }
        }

        /// <summary>
        /// Add data in ListOption.
        /// </summary>
        /// <param name="datas">datas is List of ListOption.ItemData.</param>
        /// <since_tizen> 6 </since_tizen>
        public void AddData(List<ItemData> datas)
        {
            // A null list is ignored. An empty list still reaches the bridge and raises an add
            // notification with a count of zero.
            if (datas == null || listBridge == null)
            {
                return;
            }

            // Each item is stamped the same way as in the single-item overload before the items
            // are handed over.
            foreach (var data in datas)
            {
                data.ItemHeight = ItemHeight;
                data.TextMarkupEnabled = TextMarkupEnabled;
            }
            // The bridge copies the references into its own list with AddRange, so the caller's
            // list object is not adopted here, unlike in ResetData.
            listBridge.AddData(datas);

            if (MaxWrapItemNum > 0)
            {
                UpdateLayout();
            }
        }

        /// <summary>
        /// Remove data in ListOption.
        /// </summary>
        /// <param name="fromIndex">index of removing start position.</param>
        /// <param name="removeNum">number of item to remove</param>
        /// <since_tizen> 6 </since_tizen>
        public void RemoveData(int fromIndex, int removeNum = 1)
        {
            if (listBridge == null)
            {
                return;
            }

            // The count is taken before and after the removal because the bridge silently ignores
            // a range that is out of bounds. A changed count is the only sign that rows were
            // really removed.
            int prevCount = NumOfItem;
            listBridge.RemoveData(fromIndex, removeNum);
            // The selection is adjusted only when rows were removed and the selected row was at or
            // after the start of the removed range. A selection before fromIndex keeps its index.
            if (NumOfItem != prevCount && selectItemIndex >= fromIndex)
            {
                // A selected row inside the removed range clears the selection, and a row after it
                // moves up. Example: removing two rows from index 2 turns a selection of 5 into 3,
                // while a selection of 3 (inside 2..3) becomes -1.
                selectItemIndex = selectItemIndex < fromIndex + removeNum ? -1 : selectItemIndex - removeNum;
            }

            if (MaxWrapItemNum > 0)
            {
                UpdateLayout();
            }
        }

        /// <summary>
        /// Update data in ListOption.
        /// </summary>
        /// <param name="index">index of index to update.</param>
        /// <param name="data">data of new data.</param>
        /// <since_tizen> 6 </since_tizen>
        public void UpdateData(int index, ItemData data)
        {
            // Only the text and the main image fields are copied into the existing item, by the
            // bridge. The overlay color, height, selection and disabled state of the stored item
            // stay unchanged.
            if (data == null || listBridge == null)
            {
                return;
            }
            // The bridge ignores an index outside 0..count-1.
            listBridge.UpdateData(index, data);
        }

        /// <summary>
        /// Reset data in ListOption.
        /// </summary>
        /// <param name="datas">datas is List of ListOption.ItemData.</param>
        /// <since_tizen> 6 </since_tizen>
        public void ResetData(List<ItemData> datas)
        {
            if (datas == null || listBridge == null)
            {
                return;
            }
            // Unlike AddData, a reset adopts the caller's list object itself as the bridge's
            // storage. That list is emptied later, by the next reset with a different list or by
            // an explicit Dispose.
            foreach (var data in datas)
            {
                data.ItemHeight = ItemHeight;
                data.TextMarkupEnabled = TextMarkupEnabled;
            }
            listBridge.ResetData(datas);

            if (MaxWrapItemNum > 0)
            {
                UpdateLayout();
            }
        }

        /// <summary>
        /// Disable item in ListOption.
        /// </summary>
        /// <param name="index">index of item to be disable.</param>
        /// <param name="disable">flag for disable.</param>
        /// <since_tizen> 6 </since_tizen>
        public void DisableItem(int index, bool disable = true)
        {
            // The range check uses NumOfItem, which is 0 after Dispose, so every index is rejected
            // then.
            if (index < 0 || index >= NumOfItem)
            {
                return;
            }
            // The flag is stored on the data first, so that OnBindItemView applies it again
            // whenever a view is bound to this row later.
            ItemData item = listBridge?.GetData(index);
            if (item != null)
            {
                item.Disabled = disable;
            }
            // When a view for the row is currently loaded, it is updated at once. When
            // GetLoadedItemView returns none, only the stored flag applies.
            Component view = (listOptionPreset.ListV?.GetLoadedItemView(0, index));
            if (view != null)
            {
                view.Disabled = disable;
            }
        }

        /// <summary>
        /// Sets an item index to focus in ListOption.
        /// </summary>
        /// <param name="itemIndex">item index to be set as focused.</param>
        /// <since_tizen> 6 </since_tizen>
        public void SetFocusTo(int itemIndex)
        {
            // The row is addressed within group 0, the only group the bridge reports. Nothing
            // happens while the preset has no list view.
            listOptionPreset.ListV?.SetFocusTo(0, itemIndex);
        }

        protected override void Dispose(DisposeTypes type)
        {
            // The guard makes a repeated Dispose a no-op.
            if (disposed)
            {
                return;
            }

            // The base class is disposed first. The bridge and the preset are released only on
            // explicit disposal, and ListBridge.Clear also empties the list that ResetData
            // adopted.
            base.Dispose(type);

            if (type == DisposeTypes.Explicit)
            {
                listBridge?.Clear();
                listBridge = null;
                listOptionPreset = null;
            }
        }

        /// <summary>
        /// Updates the layout. If MaxWrapItemNum is set, the height is fitted to the visible items.
        /// </summary>
        /// <since_tizen> 6 </since_tizen>
        public override void UpdateLayout()
        {
            FluxLogger.FatalP("--------------, name = %s1, w = %d1, h = %d2", (int)SizeWidth, (int)SizeHeight, 9999999L, 9999999L, 9999999L, Name);

            // Wrap mode computes the height from the rows. Without it, the base layout runs
            // unchanged.
            if (MaxWrapItemNum > 0)
            {
                // All four preset parts read below must exist, and the bridge must not have been
                // cleared. Otherwise the layout is skipped and the current size is kept.
                if (!IsValidPreset() || listBridge == null)
                {
                    return;
                }

                // The number of rows to fit is the item count capped at MaxWrapItemNum. For
                // example, 8 items with a cap of 5 gives 5, and 3 items with a cap of 5 gives 3.
                int itemCount = listBridge.GetItemCount(0) < MaxWrapItemNum ? listBridge.GetItemCount(0) : MaxWrapItemNum;
                // Extra room for the enlarged focused row is derived from how far
                // Constant.SCALE_FOCUS_IN exceeds 1, times ItemHeight, rounded by adding 0.5
                // before truncating. It is 0 when PushedBackEnabled is off.
                int pushedBackSize = PushedBackEnabled ? (int)((Constant.SCALE_FOCUS_IN - 1f) * ItemHeight + 0.5f) : 0;
                // With dividers on, each gap between rows grows by the list view's divider gap
                // plus RowGap once more. RowGap is therefore counted twice per gap in that case.
                int dividerGap = ItemDividerEnabled ? listOptionPreset.ListV.ItemDividerGap + RowGap : 0;
                Extents listPadding = listOptionPreset.ListV?.Padding;
                DisplayMetrics metrics = DisplayMetrics.Instance;
                // The vertical padding adds the top and bottom padding of the main layout and the
                // top and bottom padding of the list view. The list padding counts as 0 if it is
                // null.
                int verticalPadding = listOptionPreset.MainLayout.LayoutParam.Padding.Top + listOptionPreset.MainLayout.LayoutParam.Padding.Bottom
                    + (listPadding == null ? 0 : listPadding.Top)
                    + (listPadding == null ? 0 : listPadding.Bottom);

                // The unit height is padding plus rows plus gaps, then converted to pixels, and
                // the push-back extra is added after the conversion. Example: padding 20,
                // ItemHeight 80, 5 rows, RowGap 10, no dividers gives 20 + 400 + 40 = 460 units
                // before UnitToPixel.
                float height = metrics.UnitToPixel(verticalPadding + ItemHeight * itemCount + (RowGap + dividerGap) * (itemCount - 1)) + pushedBackSize;
                SizeHeight = height;
                // The root layout is given this component's width and its new height, then laid
                // out directly instead of through base.UpdateLayout.
                listOptionPreset.RootLayout.SizeWidth = SizeWidth;
                listOptionPreset.RootLayout.SizeHeight = SizeHeight;
                listOptionPreset.RootLayout.UpdateLayout();
            }
            else
            {
                // The base layout is used only when MaxWrapItemNum is 0 or negative.
                base.UpdateLayout();
            }
        }

        /// <summary>
        /// Enable or disable to display ItemDivider
        /// </summary>
        /// <since_tizen> 6 </since_tizen>
        public bool ItemDividerEnabled
        {
            // Each public property reads and writes through its BindableProperty. The property's
            // change callback forwards the new value into the private member of the same name, and
            // its default value creator reads the value back from that member.
            get { return (bool)GetValue(ItemDividerEnabledProperty); }
            set { SetValue(ItemDividerEnabledProperty, value); }
        }

        /// <summary>
        /// Padding to apply Key index and item size calculation.
        /// This only affects direction with focusing, not affect of List class itself.
        /// If multi axis list, the orientation of focus actions is horizontal. 
        /// And if uni axis list, the orientation of focus actions is vertical.
        /// </summary>
        /// <since_tizen> 6 </since_tizen>
        public Extents Padding
        {
            get { return (Extents)GetValue(PaddingProperty); }
            set { SetValue(PaddingProperty, value); }
        }

        /// <summary>
        /// Rows Gap
        /// </summary>
        /// <since_tizen> 6 </since_tizen>
        public int RowGap
        {
            get { return (int)GetValue(RowGapProperty); }
            set { SetValue(RowGapProperty, value); }
        }

        /// <summary>
        /// index of selected item.
        /// </summary>
        /// <since_tizen> 6 </since_tizen>
        public int SelectItemIndex
        {
            get { return (int)GetValue(SelectItemIndexProperty); }
            set { SetValue(SelectItemIndexProperty, value); }
        }

        /// <summary>
        /// Height of ListOption Item.
        /// If item is not added yet, ItemHeight value is only saved for ItemSize.
        /// </summary>
        /// <since_tizen> 6 </since_tizen>
        public int ItemHeight
        {
            get { return (int)GetValue(ItemHeightProperty); }
            set { SetValue(ItemHeightProperty, value); }
        }

        /// <summary>
        /// Animation to decrease the size of all items excluding the focused item is applied and then disappears when the item enters.
        /// </summary>
        /// <since_tizen> 6 </since_tizen>
        public bool PushedBackEnabled
        {
            get { return (bool)GetValue(PushedBackEnabledProperty); }
            set { SetValue(PushedBackEnabledProperty, value); }
        }

        /// <summary>
        /// Determines to interpret markup on text.
        /// </summary>
        /// <since_tizen> 6 </since_tizen>
        public bool TextMarkupEnabled
        {
            get { return (bool)GetValue(TextMarkupEnabledProperty); }
            set { SetValue(TextMarkupEnabledProperty, value); }
        }

        /// <summary>
        /// Maximum number of items that can wrap
        /// </summary>
        /// <since_tizen> 6 </since_tizen>
        public int MaxWrapItemNum
        {
            get { return (int)GetValue(MaxWrapItemNumProperty); }
            set { SetValue(MaxWrapItemNumProperty, value); }
        }
        /// <summary>
        /// ThemeBackgroundPlaneColorChip of Background ThemeImageView Element.
        /// </summary>
        /// <since_tizen> 6 </since_tizen>
        public string ThemeBackgroundPlaneColorChip
        {
            get { return (string)GetValue(ThemeBackgroundPlaneColorChipProperty); }
            set { SetValue(ThemeBackgroundPlaneColorChipProperty, value); }
        }

        /// <summary>
        /// ResourceUrl of Background ThemeImageView Element.
        /// </summary>
        /// <since_tizen> 6 </since_tizen>
        public string BackgroundImageURL
        {
            get { return (string)GetValue(BackgroundImageURLProperty); }
            set { SetValue(BackgroundImageURLProperty, value); }
        }

        /// <summary>
        /// Datas of ListOption.
        /// ResetData() of ListOption can be used instead two property. Its property works RESET data like ResetData().
        /// </summary>
        /// <since_tizen> 6 </since_tizen>
        public List<ItemData> DataList
        {
            // The property has only a setter. Assigning a list performs the same reset as
            // ResetData, and null is ignored.
            set { SetValue(DataListProperty, value); }
        }

        /// <summary>
        /// TextTilePropertyMap of TextTilePropertyMap.
        /// If this property is inserted the TextTile will be set new properties.
        /// For available property name and value.
        /// Please refer to the [Layout Guideline/Preset based development/Component/(Preset)TextTile.1line].
        /// </summary>
        /// <since_tizen> 6 </since_tizen>
        public Dictionary<string, object> TextTilePropertyMap
        {
            // The property has only a setter. The map is stored on the bridge and applied to each
            // text tile as it is bound. Views already on screen keep their properties until they
            // are bound again.
            set { SetValue(TextTilePropertyMapProperty, value); }
        }

        /// <summary>
        /// Number of items in ListOption.
        /// </summary>
        /// <since_tizen> 6 </since_tizen>
        public int NumOfItem
        {
            get
            {
                if (listBridge != null)
                {
                    // The bridge holds a single group, so the count of group 0 is the total number
                    // of rows.
                    return listBridge.GetItemCount(0);
                }
                return 0;
            }
        }

        /// <summary>
        /// ItemClickEvent of ItemClickEvent.
        /// This event is triggered with clim, motion and enter key press.
        /// If you want to check this event project, please attach callback functions.
        /// </summary>
        /// <since_tizen> 6 </since_tizen>
        public event EventHandler<ListBase.ItemClickEventArgs> ItemClickEvent
        {
            add
            {
                // Handlers are attached directly to the list view. A handler added while the
                // preset has no list view is dropped without notice, and removal is likewise
                // skipped in that case.
                if (listOptionPreset.ListV != null)
                {
                    listOptionPreset.ListV.ItemClickEvent += value;
                }
            }
            remove
            {
                if (listOptionPreset.ListV != null)
                {
                    listOptionPreset.ListV.ItemClickEvent -= value;
                }
            }
        }

        /// <summary>
        /// ListEvent of ItemClickEvent.
        /// This event is triggered when List onScrolled, onKeyEvent, onItemAdded, onItemRemoved and onItemLayoutCanceled.
        /// </summary>
        /// <since_tizen> 6 </since_tizen>
        public event EventHandler<ListBase.ListEventArgs> ListEvent
        {
            add
            {
                if (listOptionPreset.ListV != null)
                {
                    listOptionPreset.ListV.ListEvent += value;
                }
            }
            remove
            {
                if (listOptionPreset.ListV != null)
                {
                    listOptionPreset.ListV.ListEvent -= value;
                }
            }
        }

        /// <summary>
        /// Provides option to display the ItemDivider of the List.
        /// This interface controls the display of ItemDivider if Preset supports the ItemDivider.
        /// </summary>
        /// <since_tizen> 6 </since_tizen>
        private bool privateItemDividerEnabled
        {
            // The divider flag is held by the bridge, whose IsNeedItemDivider returns it for every
            // row.
            get { return listBridge.ItemDividerEnabled; }
            set { listBridge.ItemDividerEnabled = value; }
        }

        private Extents privatePadding
        {
            get
            {
                // Without a list view, the getter returns a new, empty Extents, and the setter
                // does nothing.
                Extents ret = new Extents();
                if (listOptionPreset.ListV != null)
                {
                    ret = listOptionPreset.ListV.Padding;
                }
                return ret;
            }
            set
            {
                if (listOptionPreset.ListV != null)
                {
                    listOptionPreset.ListV.Padding = value;
                }
            }
        }

        private int privateRowGap
        {
            // RowGap and PushedBackEnabled read 0 and false while there is no list view, and
            // writing them then has no effect.
            get { return listOptionPreset.ListV != null ? listOptionPreset.ListV.RowGap : 0; }
            set
            {
                if (listOptionPreset.ListV != null)
                {
                    listOptionPreset.ListV.RowGap = value;
                }
            }
        }

        private int privateSelectItemIndex
        {
            // This is the index the component tracks, which RemoveData also adjusts. The setter
            // below changes it.
            get { return selectItemIndex; }
            set
            {
                FluxLogger.FatalP("value: %d1", value);
                // An index outside 0..NumOfItem-1 leaves the current selection untouched. For this
                // reason, -1 cannot be used to clear the selection.
                if (value < 0 || value >= NumOfItem)
                {
                    return;
                }

                TextTileSingleLine textTile = null;
                // The previous selection is cleared both in its data and, if the row has a loaded
                // view, on that view. Rows bound later then show no mark, because OnBindItemView
                // follows the Selected flag.
                if (selectItemIndex != -1)
                {
                    ItemData data = listBridge.GetData(selectItemIndex);
                    if (data != null)
                    {
                        data.Selected = false;
                    }
                    // Only loaded views that are TextTileSingleLine are touched. Other view types,
                    // and rows without a loaded view, rely on the data flag alone.
                    textTile = (listOptionPreset.ListV?.GetLoadedItemView(0, selectItemIndex)) as TextTileSingleLine;
                    FluxLogger.FatalP("textTile: %s1", 9999999L, 9999999L, 9999999L, 9999999L, 9999999L, textTile?.GetTypeName());
                    if (textTile != null)
                    {
                        // On the old row, Checked is cleared, its ComponentArea element is hidden,
                        // and the tile is laid out again so that the change shows.
                        textTile.Checked = false;
                        (textTile.GetElement("ComponentArea"))?.Hide();
                        textTile.UpdateLayout();
                    }
                }

                // The new index is stored before its data is marked. GetData returns null for an
                // invalid index, and the range check above has already excluded that case here.
                selectItemIndex = value;
                ItemData checkedItem = listBridge.GetData(selectItemIndex);
                if (checkedItem != null)
                {
                    checkedItem.Selected = true;
                }
                // The loaded view of the new row gets its ComponentArea shown and is laid out
                // again. The same area is shown by OnBindItemView whenever a row with Selected set
                // is bound.
                TextTileSingleLine nextTextTile = (listOptionPreset.ListV?.GetLoadedItemView(0, selectItemIndex)) as TextTileSingleLine;
                if (nextTextTile != null)
                {
                    (nextTextTile.GetElement("ComponentArea"))?.Show();
                    nextTextTile.UpdateLayout();
                }
            }
        }

        /// <summary>
        /// The height is only stored here. It reaches items when they are stamped in AddData or
        /// ResetData.
        /// </summary>
        private int privateItemHeight { get; set; }

        private bool privatePushedBackEnabled
        {
            // Without a list view, the getter reads false and the setter has no effect.
            get { return listOptionPreset.ListV != null ? listOptionPreset.ListV.PushedBackEnabled : false; }
            set
            {
                if (listOptionPreset.ListV != null)
                {
                    listOptionPreset.ListV.PushedBackEnabled = value;
                }
            }
        }

        private string privateThemeBackgroundPlaneColorChip
        {
            get { return listOptionPreset.UIPlate != null ? listOptionPreset.UIPlate.ThemeBackgroundPlaneColorChip : ""; }
            set
            {
                // ActiveUIPlate is called before UIPlate is checked, so the plate element is
                // activated before the chip is written. Reading the chip while there is no plate
                // returns an empty string.
                listOptionPreset.ActiveUIPlate();
                if (listOptionPreset.UIPlate != null)
                {
                    listOptionPreset.UIPlate.ThemeBackgroundPlaneColorChip = value;
                }
            }
        }

        private string privateBackgroundImageURL
        {
            get { return listOptionPreset.BackgroundImage != null ? listOptionPreset.BackgroundImage.ResourceUrl : ""; }
            set
            {
                // ActiveBackgroundImage is called before BackgroundImage is checked, in the same
                // way as the plate setter. Reading the URL while there is no image returns an
                // empty string.
                listOptionPreset.ActiveBackgroundImage();
                if (listOptionPreset.BackgroundImage != null)
                {
                    listOptionPreset.BackgroundImage.ResourceUrl = value;
                }
            }
        }

        private List<ItemData> privateDataList
        {
            set
            {
                // A null list is ignored here, and a non-null list goes through ResetData,
                // including the height refit in wrap mode.
                if (value == null)
                {
                    return;
                }
                ResetData(value);
            }
        }

        private Dictionary<string, object> privateTextTilePropertyMap
        {
            set
            {
                // Once the bridge has been cleared, the map is ignored.
                if (listBridge != null)
                {
                    listBridge.TextTilePropertyMap = value;
                }
            }
        }

        /// <summary>
        /// The layout height calculation in UpdateLayout reads all of these parts. Returning false
        /// makes wrap mode skip the layout instead of reading a null part.
        /// </summary>
        private bool IsValidPreset()
        {
            return listOptionPreset.RootLayout != null
                && listOptionPreset.MainLayout != null
                && listOptionPreset.ListV != null
                && listOptionPreset.ListV.Padding != null;
        }

        /// <summary>
        /// Casts the supplied preset to PListOption01 and throws if it is another type or null. It
        /// then creates the bridge over a new, empty item list, so both fields are set before
        /// Initialize runs.
        /// </summary>
        internal override void InitializeComponent(PresetBase preset)
        {
            listOptionPreset = preset as PListOption01;
            if (listOptionPreset == null)
                throw new ArgumentNullException($"preset was wrong : {preset}");

            listBridge = new ListBridge(this, listOptionPreset, new List<ItemData>());
        }

        /// <summary>
        /// Connects the list view to the bridge, so that the list view pulls counts, sizes and
        /// views from it. If the preset has no list view, nothing is connected.
        /// </summary>
        private void Initialize()
        {
            if (listOptionPreset.ListV != null)
            {
                listOptionPreset.ListV.SetBridge(listBridge);
            }
        }

        /// <summary>
        /// ItemDividerEnabled of ListOption.
        /// Provides option to display the ItemDivider of the List.
        /// This interface controls the display of ItemDivider if Preset supports the ItemDivider.
        /// </summary>
        /// <since_tizen> 6 </since_tizen>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty ItemDividerEnabledProperty = BindableProperty.Create(nameof(ItemDividerEnabled), typeof(bool), typeof(ListOption), typeof(bool).IsValueType ? Activator.CreateInstance(typeof(bool)) : null, propertyChanged: (bindable, oldValue, newValue) =>
        {
            // The same pattern is used in every change callback in this file: the bindable object
            // is cast back to ListOption, and the new value is forwarded to the private member.
            var listoption = (ListOption)bindable;
            listoption.privateItemDividerEnabled = (bool)newValue;
        }, defaultValueCreator: (bindable) =>
        {
            // The default value is read from the current state, which here is the bridge's divider
            // flag. The default value creators for Padding, RowGap and PushedBackEnabled read the
            // list view in the same way.
            var listoption = (ListOption)bindable;
            return listoption.privateItemDividerEnabled;
        }
        );

        /// <summary>
        /// Padding of ListOption.
        /// </summary>
        /// <since_tizen> 6 </since_tizen>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty PaddingProperty = BindableProperty.Create(nameof(Padding), typeof(Extents), typeof(ListOption), typeof(Extents).IsValueType ? Activator.CreateInstance(typeof(Extents)) : null, propertyChanged: (bindable, oldValue, newValue) =>
        {
            var listoption = (ListOption)bindable;
            listoption.privatePadding = (Extents)newValue;
        }, defaultValueCreator: (bindable) =>
        {
            var listoption = (ListOption)bindable;
            return listoption.privatePadding;
        }
        );

        /// <summary>
        /// RowGap of ListOption.
        /// </summary>
        /// <since_tizen> 6 </since_tizen>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty RowGapProperty = BindableProperty.Create(nameof(RowGap), typeof(int), typeof(ListOption), typeof(int).IsValueType ? Activator.CreateInstance(typeof(int)) : null, propertyChanged: (bindable, oldValue, newValue) =>
        {
            var listoption = (ListOption)bindable;
            listoption.privateRowGap = (int)newValue;
        }, defaultValueCreator: (bindable) =>
        {
            var listoption = (ListOption)bindable;
            return listoption.privateRowGap;
        }
        );

        /// <summary>
        /// SelectItemIndex of ListOption.
        /// </summary>
        /// <since_tizen> 6 </since_tizen>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty SelectItemIndexProperty = BindableProperty.Create(nameof(SelectItemIndex), typeof(int), typeof(ListOption), typeof(int).IsValueType ? Activator.CreateInstance(typeof(int)) : null, propertyChanged: (bindable, oldValue, newValue) =>
        {
            var listoption = (ListOption)bindable;
            // The value goes through the range-checked private setter, so indexes that are out of
            // range never change the visible selection.
            listoption.privateSelectItemIndex = (int)newValue;
        }, defaultValueCreator: (bindable) =>
        {
            var listoption = (ListOption)bindable;
            return listoption.privateSelectItemIndex;
        }
        );

        /// <summary>
        /// ItemHeight of ListOption.
        /// </summary>
        /// <since_tizen> 6 </since_tizen>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty ItemHeightProperty = BindableProperty.Create(nameof(ItemHeight), typeof(int), typeof(ListOption), typeof(int).IsValueType ? Activator.CreateInstance(typeof(int)) : null, propertyChanged: (bindable, oldValue, newValue) =>
        {
            var listoption = (ListOption)bindable;
            // Only the stored height changes. Rows already added keep the height they were stamped
            // with.
            listoption.privateItemHeight = (int)newValue;
        }, defaultValueCreator: (bindable) =>
        {
            var listoption = (ListOption)bindable;
            return listoption.privateItemHeight;
        }
        );

        /// <summary>
        /// PushedBackEnabled of ListOption.
        /// </summary>
        /// <since_tizen> 6 </since_tizen>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty PushedBackEnabledProperty = BindableProperty.Create(nameof(PushedBackEnabled), typeof(bool), typeof(ListOption), typeof(bool).IsValueType ? Activator.CreateInstance(typeof(bool)) : null, propertyChanged: (bindable, oldValue, newValue) =>
        {
            var listoption = (ListOption)bindable;
            listoption.privatePushedBackEnabled = (bool)newValue;
        }, defaultValueCreator: (bindable) =>
        {
            var listoption = (ListOption)bindable;
            return listoption.privatePushedBackEnabled;
        }
        );

        /// <summary>
        /// TextMarkupEnabled of ListOption.
        /// Determines to interpret markup on text.
        /// </summary>
        /// <since_tizen> 6 </since_tizen>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty TextMarkupEnabledProperty = BindableProperty.Create(nameof(TextMarkupEnabled), typeof(bool), typeof(ListOption), typeof(bool).IsValueType ? Activator.CreateInstance(typeof(bool)) : null, propertyChanged: (bindable, oldValue, newValue) =>
        {
            var listoption = (ListOption)bindable;
            listoption.privateTextMarkupEnabled = (bool)newValue;
        }, defaultValueCreator: (bindable) =>
        {
            var listoption = (ListOption)bindable;
            return listoption.privateTextMarkupEnabled;
        }
        );

        /// <summary>
        /// MaxWrapItemNum of ListOption.
        /// </summary>
        /// <since_tizen> 6 </since_tizen>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty MaxWrapItemNumProperty = BindableProperty.Create(nameof(MaxWrapItemNum), typeof(int), typeof(ListOption), typeof(int).IsValueType ? Activator.CreateInstance(typeof(int)) : null, propertyChanged: (bindable, oldValue, newValue) =>
        {
            var listoption = (ListOption)bindable;
            listoption.privateMaxWrapItemNum = (int)newValue;
        }, defaultValueCreator: (bindable) =>
        {
            var listoption = (ListOption)bindable;
            return listoption.privateMaxWrapItemNum;
        }
        );

        /// <summary>
        /// ThemeBackgroundPlaneColorChip of ListOption.
        /// ThemeBackgroundPlaneColorChip of Background ThemeImageView Element.
        /// </summary>
        /// <since_tizen> 6 </since_tizen>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty ThemeBackgroundPlaneColorChipProperty = BindableProperty.Create(nameof(ThemeBackgroundPlaneColorChip), typeof(string), typeof(ListOption), typeof(string).IsValueType ? Activator.CreateInstance(typeof(string)) : null, propertyChanged: (bindable, oldValue, newValue) =>
        {
            var listoption = (ListOption)bindable;
            listoption.privateThemeBackgroundPlaneColorChip = (string)newValue;
        }, defaultValueCreator: (bindable) =>
        {
            var listoption = (ListOption)bindable;
            return listoption.privateThemeBackgroundPlaneColorChip;
        }
        );

        /// <summary>
        /// BackgroundImageURL of ListOption.
        /// ResourceUrl of Background ThemeImageView Element.
        /// </summary>
        /// <since_tizen> 6 </since_tizen>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty BackgroundImageURLProperty = BindableProperty.Create(nameof(BackgroundImageURL), typeof(string), typeof(ListOption), typeof(string).IsValueType ? Activator.CreateInstance(typeof(string)) : null, propertyChanged: (bindable, oldValue, newValue) =>
        {
            var listoption = (ListOption)bindable;
            listoption.privateBackgroundImageURL = (string)newValue;
        }, defaultValueCreator: (bindable) =>
        {
            var listoption = (ListOption)bindable;
            return listoption.privateBackgroundImageURL;
        }
        );

        /// <summary>
        /// DataList of ListOption.
        /// Datas of ListOption.
        /// ResetData() of ListOption can be used instead two property. Its property works RESET data like ResetData().
        /// </summary>
        /// <since_tizen> 6 </since_tizen>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty DataListProperty = BindableProperty.Create(nameof(DataList), typeof(List<ItemData>), typeof(ListOption), typeof(List<ItemData>).IsValueType ? Activator.CreateInstance(typeof(List<ItemData>)) : null, propertyChanged: (bindable, oldValue, newValue) =>
        {
            var listoption = (ListOption)bindable;
            // The list is forwarded to the private setter, which skips null and otherwise resets
            // the data.
            listoption.privateDataList = (List<ItemData>) newValue;
        }
        );

        /// <summary>
        /// TextTilePropertyMap of ListOption.
        /// TextTilePropertyMap of TextTilePropertyMap.
        /// If this property is inserted the TextTile will be set new properties.
        /// For available property name and value.
        /// Please refer to the [Layout Guideline/Preset based development/Component/(Preset)TextTile.1line].
        /// </summary>
        /// <since_tizen> 6 </since_tizen>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty TextTilePropertyMapProperty = BindableProperty.Create(nameof(TextTilePropertyMap), typeof(Dictionary<string, object>), typeof(ListOption), typeof(Dictionary<string, object>).IsValueType ? Activator.CreateInstance(typeof(Dictionary<string, object>)) : null, propertyChanged: (bindable, oldValue, newValue) =>
        {
            var listoption = (ListOption)bindable;
            listoption.privateTextTilePropertyMap = (Dictionary<string, object>) newValue;
        }
        );

        /// <summary>
        /// Describes the content of one row. The public fields come from the caller. The internal
        /// fields are set by ListOption and read by the bridge when it binds a view.
        /// </summary>
        public class ItemData
        {
            public string ThemeOverlayColorPreset { get; set; }
            public string ThemeOverlayColorChip { get; set; }
            public string MainImageURL { get; set; }
            public UnitSize MainImageSize { get; set; }
            public string MainText { get; set; }
            public string SubText { get; set; }
            /// <summary>
            /// ItemHeight and TextMarkupEnabled are overwritten by AddData and ResetData. Selected
            /// is maintained by the SelectItemIndex setter, and Disabled by DisableItem.
            /// </summary>
            internal int ItemHeight { get; set; }
            internal bool Selected { get; set; } = false;
            internal bool Disabled { get; set; } = false;
            internal bool TextMarkupEnabled { get; set; } = false;
        }

        /// <summary>
        /// Data source that the list view reads from. It reports exactly one group, keeps the rows
        /// in listDatas, and raises the base Bridge notifications after each change.
        /// </summary>
        private class ListBridge : Bridge
        {
            private PListOption01 preset;
            private List<ItemData> listDatas;
            /// <summary>
            /// The owning component. Only its UIDirection is copied onto each new item view.
            /// </summary>
            Component owner;
            /// <summary>
            /// The map is applied with SetProperty to every text tile at bind time, after the other
            /// row fields have been set, so the map's values take effect last.
            /// </summary>
            internal Dictionary<string, object> TextTilePropertyMap { get; set; } = null;

            public ListBridge(Component owner, PListOption01 preset, List<ItemData> datas)
            {
                this.owner = owner;
                this.preset = preset;
                listDatas = datas;
            }

            /// <summary>
            /// Clears and drops the item list, together with the owner and the preset. After this
            /// call, OnDestroyItemView falls back to disposing tiles directly.
            /// </summary>
            public void Clear()
            {
                owner = null;
                preset = null;
                listDatas.Clear();
                listDatas = null;
            }

            public void AddData(ItemData data)
            {
                // The notification always reports group 0, the only group this bridge has.
                listDatas.Add(data);
                NotifyDataAdded(0, 1);
            }

            public void AddData(List<ItemData> datas)
            {
                // The count reported is the number of items in the list passed in, which is 0 for
                // an empty list.
                listDatas.AddRange(datas);
                NotifyDataAdded(0, datas.Count);
            }

            public void RemoveData(int fromIndex, int removeNum)
            {
                // The whole range must lie inside the list. For example, with 4 items, (2, 2) is
                // accepted and (3, 2) is ignored without any notification.
                if (fromIndex < 0 || fromIndex + removeNum > GetItemCount(0))
                {
                    return;
                }

                listDatas.RemoveRange(fromIndex, removeNum);
                NotifyDataRemoved(0, fromIndex, removeNum);
            }

            public void UpdateData(int index, ItemData data)
            {
                if (index < 0 || index >= GetItemCount(0))
                {
                    return;
                }
                // Only these four fields are copied, so the stored ItemData instance is kept, with
                // its selection and disabled state, and only one row is reported as changed.
                listDatas[index].MainText = data.MainText;
                listDatas[index].SubText = data.SubText;
                listDatas[index].MainImageURL = data.MainImageURL;
                listDatas[index].MainImageSize = data.MainImageSize;
                NotifyDataChanged(0, index, 1);
            }

            public void ResetData(List<ItemData> datas)
            {
                // The old list is cleared only when the new list is a different object. Resetting
                // with the current list must not empty the data it is about to keep.
                if (!ReferenceEquals(listDatas, datas))
                {
                    listDatas.Clear();
                }
                // From here on, the caller's list is the storage, and any later change the caller
                // makes to it is seen by the list view.
                listDatas = datas;
                NotifyDataReset();
            }

            public ItemData GetData(int itemIndex)
            {
                // An index outside the list returns null instead of throwing. DisableItem and the
                // selection setter rely on this.
                if (itemIndex < 0 || itemIndex >= listDatas.Count)
                {
                    return null;
                }
                return listDatas[itemIndex];
            }

            public override Component OnCreateItemView(string viewType)
            {
                // The list item comes from the preset. While the preset is null after Clear, no
                // view is created, and null is returned.
                Component item = preset?.CreateListItem();
                if (item != null)
                {
                    item.UIDirection = owner.UIDirection;
                }
                return item;
            }

            public override void OnBindItemView(Component itemView, int groupIndex, int itemIndex)
            {
                if (itemView is TextTileSingleLine textTile)
                {
                    // The row is looked up by index without a range check, so it relies on the
                    // list view passing only indexes below GetItemCount. A null entry leaves the
                    // view as it was.
                    ItemData data = listDatas[itemIndex];
                    if(data == null)
                    {
                        return;
                    }
                    // The view is named after its group and row, for example "Item0-3" for the
                    // fourth row.
                    textTile.Name = "Item" + groupIndex.ToString() + "-" + itemIndex.ToString();
                    textTile.Focusable = true;
                    textTile.UnitSizeHeight = data.ItemHeight;
                    textTile.LayoutParam.WidthResizePolicy = ResizePolicyTypes.MatchParent;
                    textTile.LayoutParam.HeightResizePolicy = ResizePolicyTypes.Fixed;
                    textTile.MainText = data.MainText;
                    textTile.SubText1 = data.SubText;
                    textTile.MainImageResourceURL = data.MainImageURL;
                    textTile.MainTextMarkupEnabled = data.TextMarkupEnabled;

                    if (textTile.preset is TextTileSingleLinePresetBase presetBase)
                    { 
                        if (presetBase.MainImage != null)
                        {
                            // An empty or null image URL hides the main image element.
                            if (string.IsNullOrEmpty(data.MainImageURL))
                            {
                                presetBase.MainImage.Hide();
                            }
                            else
                            {
                                // A non-null overlay preset takes priority, and the chip is
                                // applied only when no preset is given.
                                if(data.ThemeOverlayColorPreset != null)
                                {
                                    presetBase.MainImage.ThemeOverlayColorPreset = data.ThemeOverlayColorPreset;
                                }
                                else if (data.ThemeOverlayColorChip != null)
                                {
                                    presetBase.MainImage.ThemeOverlayColorChip = data.ThemeOverlayColorChip;
                                }
                                presetBase.MainImage.Show();
                            }
                        }
                        if (presetBase.SubText1 != null)
                        {
                            if (string.IsNullOrEmpty(data.SubText))
                            {
                                presetBase.SubText1.Hide();
                            }
                            else
                            {
                                presetBase.SubText1.Show();
                            }
                        }

                        // The selection mark follows the Selected flag on the data, so reused
                        // views show the correct state for the row they are bound to.
                        if (data.Selected)
                        {
                            presetBase.ComponentArea?.Show();
                        }
                        else
                        {
                            presetBase.ComponentArea?.Hide();
                        }
                    }

                    // The disabled state is applied on every bind, so a value set by DisableItem
                    // survives when the view is recycled.
                    textTile.Disabled = data.Disabled;

                    // Entries from the map can override the values bound above.
                    if (TextTilePropertyMap != null)
                    {
                        textTile.SetProperty(TextTilePropertyMap);
                    }
                }
            }

            public override void OnDestroyItemView(Component tile)
            {
                // Item disposal is left to the preset while it exists. After Clear, the tile is
                // disposed here instead.
                if (preset != null)
                {
                    preset.OnDestroyListItem(tile);
                }
                else
                {
                    tile?.Dispose();
                }
            }

            public override int GetGroupCount()
            {
                // Always one group. Every group index passed in from the list view is therefore 0.
                return 1;
            }

            public override int GetItemCount(int groupIndex = 0)
            {
                return listDatas.Count;
            }

            public override UnitSize GetItemSize(int groupIndex, int itemIndex, string state)
            {
                // The height comes from the value stamped on the item at add time. The width is
                // returned as -1, and the row's width comes from the MatchParent policy set in
                // OnBindItemView.
                ItemData data = listDatas[itemIndex];
                return new UnitSize(-1, data.ItemHeight);
            }

            public override bool IsNeedItemDivider(int groupIndex, int itemIndex)
            {
                // The flag is the same for every row, so dividers are either on for all rows or
                // off for all rows.
                return ItemDividerEnabled;
            }
        }
    }
}
