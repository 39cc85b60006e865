/*
 * Implements a navigation tab bar on top of the horizontal or vertical list that its preset
 * supplies. Tab keeps a flat list of TabItemData and shares that same list object with a private
 * ListBridge. The list asks the bridge for item count, size, divider properties and views, and
 * every add, insert or remove in Tab is followed by a matching notification so the list re-reads
 * the data. Selection is tracked by selectedIndex and written into both the data entry and the
 * loaded view, and a single underline view is attached to the selected tile. List focus, click and
 * key events become TabEvent callbacks, and optional focus-out index keeping restores the last
 * focused item when focus returns.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.NUI.Binding;
using Tizen.TV.UIFW.UIConfig;

namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// Tab component is designed to navigation tab menus, e.g., book marks tab.
    /// </summary>
    public class Tab : Component
    {
        /// <summary>
        /// Per-tab data that ListBridge reads when it binds a view; SetItemState keeps Disabled and
        /// Selected in step with the loaded view, so a re-bound view shows the same state.
        /// </summary>
        public class TabItemData
        {
            private string _MainTextString = "";
            public string MainTextString {
                get{
                    return _MainTextString;
                }
                set {
                    _MainTextString = value;
                }
            }

            private string _ResourceURL="";
            public string ResourceURL {
                get{
                    return _ResourceURL;
                }
                set {
                    _ResourceURL = value;
                }
            }

            private bool _Disabled = false;
            public  bool Disabled {
                get{
                    return _Disabled;
                }
                set {
                    _Disabled = value;
                }
            }

            private bool _Selected = false;
            public bool Selected {
                get{
                    return _Selected;
                }
                set {
                    _Selected = value;
                }
            }

            private int _Index = -1;
            public int Index {
                get{
                    return _Index;
                }
                set {
                    _Index = value;
                }
            }

            /// <summary>
            /// Only values above zero override the preset's main text point size in OnBindItemView;
            /// the default 0 keeps the preset size.
            /// </summary>
            private int _PointSize = 0;
            public int PointSize
            {
                get { return _PointSize; }
                set
                {
                    _PointSize = value;
                }
            }

            /// <summary>
            /// Both are overwritten with the Tab's TabItemSize and TextMarkupEnabled whenever the
            /// item is added through AddTabItem or DataList, so values set beforehand are replaced,
            /// and the item keeps the size captured at that moment even if TabItemSize changes
            /// later.
            /// </summary>
            internal UnitSize UnitSize { get; set; } = new UnitSize(0, 0);
            internal bool TextMarkupEnabled { get; set; } = false;

            /// <summary>
            /// Constructor
            /// </summary>
            /// <param name="tabItemData"></param>
            public TabItemData(TabItemData tabItemData)
            {
                // Copies only the text, resource URL, unit size and point size; Disabled, Selected
                // and the theme and overlay settings start from their defaults in the new
                // instance.
                this.MainTextString = tabItemData.MainTextString;
                this.ResourceURL = tabItemData.ResourceURL;
                this.UnitSize = tabItemData.UnitSize;
                this.PointSize = tabItemData.PointSize;
            }

            /// <summary>
            /// Constructor
            /// </summary>
            /// <param name="text"></param>
            /// <param name="iconURL"></param>
            public TabItemData(string text = null, string iconURL = "", string preset = "C_TextTileSingleLine_01")
            {
                // A null text is stored as is, replacing the empty default of the backing field.
                this.MainTextString = text;
                this.ResourceURL = iconURL;
            }

            /// <summary>
            /// To set preset for data item.
            /// This preset will overwrite preset.
            /// If set null, preset will be used. Its default value is null.
            /// </summary>
            public string Preset { get; set; }

            /// <summary>
            /// TextTile Main Text Theme color preset.
            /// </summary>
            public string ThemeTextColorPreset { get; set; }

            /// <summary>
            /// If set true, MainImage will use overlay color, else not use.
            /// </summary>
            public bool? IconUseOverlayColor { get; set; }

            /// <summary>
            /// Overlay color chip name of MainImage
            /// </summary>
            public string ThemeIconOverlayColorChip { get; set; }

            /// <summary>
            /// Overlay color preset of MainImage
            /// </summary>
            public string ThemeIconOverlayColorPreset { get; set; }
        }

        /// <summary>
        /// TabItemSelectionChangedEvent is 0, so a TabEventArgs whose EventType is never assigned
        /// reports this value.
        /// </summary>
        public enum EventTypes
        {
            TabItemSelectionChangedEvent = 0,
            TabItemClicked
        }

        /// <summary>
        /// Carries one event; clickItem and clickItemIndex are filled for both clicks and focus
        /// changes, while data and index are used only for focus changes.
        /// </summary>
        public class TabEventArgs : EventArgs
        {
            public EventTypes EventType;         //< The callback type to notify with this data
            public object clickItem; //Selected item
            public int clickItemIndex;
            /// <summary>
            /// For a focus change, slot 0 and slot 1 are filled from the list event's two entries
            /// (data[0] with param[1], data[1] with param[3]); click events leave them at their
            /// defaults.
            /// </summary>
            public object[] data = new object[2];
            public int[] index = new int[2];
        }

        /// <summary>
        /// Tab event that conveys the action on each event
        /// </summary>
        public event EventHandler<TabEventArgs> TabEvent
        {
            add
            {
                // All subscribers are combined into one delegate field, which AddTabEvent invokes.
                tabEventHandler += value;
            }
            remove
            {
                tabEventHandler -= value;
            }
        }

        private TabPresetBase tabPreset;
        /// <summary>
        /// Created only when the preset has a list and stays null otherwise, which is why most
        /// calls on it use the null-conditional operator.
        /// </summary>
        private ListBridge bridge;
        private bool privateTextMarkupEnabled { get; set; } = false;
        /// <summary>
        /// Defaults to true, so boundary navigation keys are consumed unless the property is set to
        /// false.
        /// </summary>
        private bool privateNavigationKeyConsumeEnabled { get; set; } = true;
        /// <summary>
        /// The same List instance that the bridge reads as mDatas, so the list sees changes made
        /// here only after the matching Notify call.
        /// </summary>
        private List<TabItemData> dataList = new List<TabItemData>();
        private EventHandler<TabEventArgs> tabEventHandler = null;
        /// <summary>
        /// Last item index recorded when focus left the list, or the index passed to
        /// EnableFocusOutIndexKeeping; -1 means none.
        /// </summary>
        private int focusOutIndex = -1;
        private bool focusOutIndexKeepingEnabled = false;
        private Enabler<string> propertyEnabler = null;
        /// <summary>
        /// Index of the one selected tab, or -1; AddTabItem and RemoveTabItemAt shift it so it
        /// keeps pointing at the same item.
        /// </summary>
        private int selectedIndex = -1;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="preset"></param>
        /// <since_tizen> 3 </since_tizen>
        public Tab(string preset = "P_TabH_01") : base(preset)
        {
            // Uses the default single-line text tile preset; UpdateTextTilePresetForTabH03 changes
            // anything only for a PTabH03 preset.
            Initialize("C_TextTileSingleLine_01");
        }

        /// <summary>
        /// Constructor for P_TabH_03 preset with textTilePreset option.
        /// </summary>
        /// <param name="preset">Preset name for the tab. Should be a P_TabH_03 preset.</param>
        /// <param name="textTilePreset">TextTile preset to use. Supported: C_TextTileSingleLine_01 (default) or C_TextTileSingleLine_04.</param>
        /// <since_tizen> 11.0 </since_tizen>
        public Tab(string preset = "P_TabH_03", string textTilePreset = "C_TextTileSingleLine_01") : base(preset)
        {
            // An unsupported textTilePreset is ignored, and the preset's own TextTile preset stays
            // in effect.
            Initialize(textTilePreset);
        }

        /// <summary>
        /// Padding of page ScrollableBase
        /// </summary>
        /// <since_tizen> 3 </since_tizen>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty PaddingProperty = BindableProperty.Create(nameof(Padding), typeof(Extents), typeof(Tab), (typeof(Extents).IsValueType ? Activator.CreateInstance(typeof(Extents)) : null), BindingMode.OneWay,
           propertyChanged: (bindable, oldValue, newValue) => {
               // Writes through to the preset list's padding, and the defaultValueCreator reads it
               // back, so Padding reports the list's current padding before any value is set, or
               // an empty Extents when there is no list.
               var ctrl = (Tab)bindable;
               ctrl.privatePadding = (Extents)newValue;
           }, defaultValueCreator: (bindable) => {
               var ctrl = (Tab)bindable;
               return ctrl.privatePadding;
           });

        /// <summary>
        /// Padding of page ScrollableBase
        /// </summary>
        /// <since_tizen> 3 </since_tizen>
        public Extents Padding
        {
            get { return (Extents)GetValue(PaddingProperty); }
            set { SetValue(PaddingProperty, value); }
        }

        /// <summary>
        /// TabItemSize
        /// </summary>
        /// <since_tizen> 3 </since_tizen>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty TabItemSizeProperty = BindableProperty.Create(nameof(TabItemSize), typeof(UnitSize), typeof(Tab), (typeof(UnitSize).IsValueType ? Activator.CreateInstance(typeof(UnitSize)) : null), BindingMode.OneWay,
           propertyChanged: (bindable, oldValue, newValue) => {
               var ctrl = (Tab)bindable;
               // Only stored here; it takes effect for items added afterwards and on the next
               // UpdateLayout.
               ctrl.privateTabItemSize = (UnitSize)newValue;
           }, defaultValueCreator: (bindable) => {
               var ctrl = (Tab)bindable;
               return ctrl.privateTabItemSize;
           });

        /// <summary>
        /// TabItemSize
        /// </summary>
        /// <since_tizen> 3 </since_tizen>
        public UnitSize TabItemSize
        {
            get { return (UnitSize)GetValue(TabItemSizeProperty); }
            set { SetValue(TabItemSizeProperty, value); }
        }

        /// <summary>
        /// Text markup enabled property
        /// </summary>
        /// <since_tizen> 8.5.0 </since_tizen>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty TextMarkupEnabledProperty = BindableProperty.Create(nameof(TextMarkupEnabled), typeof(bool), typeof(Tab), (typeof(bool).IsValueType ? Activator.CreateInstance(typeof(bool)) : null), BindingMode.OneWay,
           propertyChanged: (bindable, oldValue, newValue) => {
               var ctrl = (Tab)bindable;
               // Like TabItemSize, it is copied into each TabItemData when the item is added, so a
               // change does not reach items already in the list.
               ctrl.privateTextMarkupEnabled = (bool)newValue;
           }, defaultValueCreator: (bindable) => {
               var ctrl = (Tab)bindable;
               return ctrl.privateTextMarkupEnabled;
           });

        /// <summary>
        /// Text markup enabled property
        /// </summary>
        /// <since_tizen> 8.5.0 </since_tizen>
        public bool TextMarkupEnabled
        {
            get { return (bool)GetValue(TextMarkupEnabledProperty); }
            set { SetValue(TextMarkupEnabledProperty, value); }
        }

        /// <summary>
        /// Key event consume property
        /// </summary>
        /// <since_tizen> 7.0 </since_tizen>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty NavigationKeyConsumeEnabledProperty = BindableProperty.Create(nameof(NavigationKeyConsumeEnabled), typeof(bool), typeof(Tab), (typeof(bool).IsValueType ? Activator.CreateInstance(typeof(bool)) : null), BindingMode.OneWay,
           propertyChanged: (bindable, oldValue, newValue) => {
               var ctrl = (Tab)bindable;
               // OnTabListKeyEvent reads this on every key press; false makes it return false at
               // once.
               ctrl.privateNavigationKeyConsumeEnabled = (bool)newValue;
           }, defaultValueCreator: (bindable) => {
               var ctrl = (Tab)bindable;
               return ctrl.privateNavigationKeyConsumeEnabled;
           });

        /// <summary>
        /// Key event consume property
        /// </summary>
        /// <since_tizen> 7.0 </since_tizen>
        public bool NavigationKeyConsumeEnabled
        {
            get { return (bool)GetValue(NavigationKeyConsumeEnabledProperty); }
            set { SetValue(NavigationKeyConsumeEnabledProperty, value); }
        }

        /// <summary>
        /// item divider property map
        /// </summary>
        /// <since_tizen> 6.0 </since_tizen>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty ItemDividerPropertyMapProperty = BindableProperty.Create(nameof(ItemDividerPropertyMap), typeof(Dictionary<string, object>), typeof(Tab), (typeof(Dictionary<string, object>).IsValueType ? Activator.CreateInstance(typeof(Dictionary<string, object>)) : null), BindingMode.OneWay,
           propertyChanged: (bindable, oldValue, newValue) => {
               var ctrl = (Tab)bindable;
               // The private setter ignores null, so the bridge keeps its previous map.
               ctrl.privateItemDividerPropertyMap = (Dictionary<string, object>)newValue;
           }, defaultValueCreator: (bindable) => {
               var ctrl = (Tab)bindable;
               return ctrl.privateItemDividerPropertyMap;
           });

        /// <summary>
        /// item divider property map
        /// </summary>
        /// <since_tizen> 6.0 </since_tizen>
        public Dictionary<string, object> ItemDividerPropertyMap
        {
            get { return (Dictionary<string, object>)GetValue(ItemDividerPropertyMapProperty); }
            set { SetValue(ItemDividerPropertyMapProperty, value); }
        }

        /// <summary>
        /// DataList
        /// </summary>
        /// <since_tizen> 9.5 </since_tizen>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty DataListProperty = BindableProperty.Create(nameof(DataList), typeof(List<TabItemData>), typeof(Tab), (typeof(List<TabItemData>).IsValueType ? Activator.CreateInstance(typeof(List<TabItemData>)) : null), BindingMode.OneWay,
        propertyChanged: (bindable, oldValue, newValue) => {
            var ctrl = (Tab)bindable;
            // Appends the given items rather than replacing the existing ones; null does nothing.
            ctrl.privateDataList = (List<TabItemData>)newValue;
        });

        /// <summary>
        /// DataList
        /// </summary>
        /// <since_tizen> 9.5 </since_tizen>
        public List<TabItemData> DataList
        {
            set { SetValue(DataListProperty, value); }
        }

        /// <summary>
        /// Enabler of Property
        /// Value List: {"ItemShadow"}
        /// </summary>
        /// <since_tizen> 9.5 </since_tizen>
        public Enabler<string> PropertyEnabler
        {
            get
            {
                // Created on first access, registering the ItemShadow key with the callbacks that
                // toggle the bridge's shadow flag.
                if (propertyEnabler == null)
                {
                    InitialPropertyEnabler();
                }
                return propertyEnabler;
            }
        }

        /// <summary>
        /// Count of tab items.
        /// </summary>
        /// <since_tizen> 9.5 </since_tizen>
        public int TabItemCount { get => dataList.Count; }

        /// <summary>
        /// Geter for FocusOutIndexKeepingEnabled
        /// </summary>
        /// <since_tizen> 9.5 </since_tizen>
        public bool FocusOutIndexKeepingEnabled { get => focusOutIndexKeepingEnabled; }

        private Extents privatePadding
        {
            get
            {
                Extents paddingExtents = new Extents();
                if (tabPreset.List != null)
                {
                    paddingExtents = tabPreset.List.Padding;
                }
                return paddingExtents;
            }
            set
            {
                // Without a list the value is dropped.
                if (tabPreset.List != null)
                {
                    tabPreset.List.Padding = value;
                }
            }
        }

        /// <summary>
        /// Backing store for TabItemSize, first taken from the preset in Initialize.
        /// </summary>
        private UnitSize privateTabItemSize { get; set; }

        private Dictionary<string, object> privateItemDividerPropertyMap
        {
            get
            {
                // Returns null when no bridge exists.
                return bridge?.ItemDividerPropertyMap;
            }
            set
            {
                if (value == null)
                {
                }
                else
                {
                    if (bridge != null)
                    {
                        bridge.ItemDividerPropertyMap = value;
                    }
                }
            }
        }

        private List<TabItemData> privateDataList
        {
            set
            {
                if (value == null)
                {
                }
                else
                {
                    // Each item gets the current TabItemSize and TextMarkupEnabled before it is
                    // appended, matching AddTabItem.
                    foreach (TabItemData data in value)
                    {
                        data.UnitSize = TabItemSize;
                        data.TextMarkupEnabled = TextMarkupEnabled;
                        dataList.Add(data);
                    }
                    // The bridge is told about value.Count new items in group 0, after the
                    // existing ones.
                    bridge?.NotifyDataAdded(0, value.Count);
                    // Keeps Focusable in step with the item count while focus-out index keeping is
                    // on.
                    updateFocusable();
                }
            }
        }

        /// <summary>
        /// Add this member just to fix Android Fast Menu UI issue.
        /// APPS_UIGUIDETOOL-46381
        /// </summary>
        internal bool BackgroundEnabled
        {
            // Reports false when the preset has no background view, and setting it then does
            // nothing.
            get => (tabPreset.Background != null) ? tabPreset.Background.Visibility : false;
            set
            {
                if (value)
                {
                    tabPreset.Background?.Show();
                }
                else
                {
                    tabPreset.Background?.Hide();
                }
            }
        }

        /// <summary>
        /// Set firstFocusInIndex for specific purpose - focus out and focus back in Tab will keep focused item index.
        /// Conflicts with SetFocusTo and ResetPosition.
        /// </summary>
        /// <param name="firstFocusInIndex">The index which would like to keep while focus out and back in Tab.
        /// firstFocusInIndex = -1 means no focused item index to keep.
        /// </param>
        /// <since_tizen> 9.5 </since_tizen>
        public void EnableFocusOutIndexKeeping(int firstFocusInIndex = 0)
        {
            // Focusable becomes true only if items already exist; otherwise it turns true once an
            // item is added. The index is checked only later, in getLastFocusOutIndex.
            focusOutIndex = firstFocusInIndex;
            focusOutIndexKeepingEnabled = true;
            updateFocusable();
        }

        /// <summary>
        /// Set firstFocusInIndex for specific purpose - restoring focusability of Tab.
        /// </summary>
        /// <since_tizen> 9.5 </since_tizen>
        public void DisableFocusOutIndexKeeping()
        {
            if (focusOutIndexKeepingEnabled)
            {
                focusOutIndexKeepingEnabled = false;
                // Focusable is cleared only if keeping was on; calling this while keeping is off
                // changes nothing.
                Focusable = false;
            }
        }

        /// <summary>
        /// Add a tab item after the last item or insert it at a specified index
        /// </summary>
        /// <since_tizen> 6.0 </since_tizen>
        public void AddTabItem(TabItemData tabItem, int index = -1)
        {
            tabItem.UnitSize = TabItemSize;
            tabItem.TextMarkupEnabled = TextMarkupEnabled;
            // An index of -1, or any index outside 0..TabItemCount-1, appends. Example: with 3
            // items, index 3 appends and index 1 inserts before the old second item.
            if (IsValidIndex(index) == true)
            {
                dataList.Insert(index, tabItem);
                // An insert at or before the selected item shifts the selection one place right.
                // Example: selected 2, insert at 2, so selectedIndex becomes 3 and still names the
                // same item.
                if (selectedIndex != -1 && index <= selectedIndex)
                {
                    selectedIndex++;
                }
                bridge?.NotifyDataInserted(0, index, 1);
            }
            else
            {
                dataList.Add(tabItem);
                bridge?.NotifyDataAdded(0, 1);
            }
            updateFocusable();
        }

        /// <summary>
        /// Remove a tab item at a specified index
        /// </summary>
        /// <since_tizen> 6.0 </since_tizen>
        public void RemoveTabItemAt(int index)
        {
            // Out-of-range indices are ignored, and the bridge is not notified.
            if (IsValidIndex(index) == false)
                return;

            dataList.RemoveAt(index);
            // Removing the selected item clears the selection, and removing an earlier item shifts
            // it left. Example: selected 3, remove 1, so selectedIndex becomes 2.
            if (index == selectedIndex)
            {
                selectedIndex = -1;
            }
            else if (index < selectedIndex)
            {
                selectedIndex--;
            }
            bridge?.NotifyDataRemoved(0, index, 1);
            updateFocusable();
        }

        /// <summary>
        /// Set focus to a tab item
        /// </summary>
        /// <since_tizen> 6.0 </since_tizen>
        public void SetFocusTo(int itemIndex)
        {
            // The group index is 0 because the bridge reports a single group; nothing happens when
            // the preset has no list.
            tabPreset.List?.SetFocusTo(0, itemIndex);
        }

        /// <summary>
        /// Set state of a tab item, Tab only has "Disabled" and "Selected" state
        /// </summary>
        /// <since_tizen> 6.0 </since_tizen>
        public void SetItemState(int itemIndex, string state, bool enabled)
        {
            // Out-of-range indices are ignored.
            if (itemIndex < 0 || itemIndex >= dataList.Count)
                return;

            // Only a loaded view is changed. For an item whose view is not loaded, neither the
            // data nor the view is updated.
            var item = tabPreset.List.GetLoadedItemView(0, itemIndex);
            if (item != null)
            {
                if (state == "Disabled")
                {
                    // enabled is the Disabled flag itself, so true disables the item.
                    dataList[itemIndex].Disabled = enabled;
                    item.Disabled = enabled;
                }
                else if (state == "Selected")
                {
                    // Compared with the view's state rather than selectedIndex, so repeating the
                    // same request does nothing.
                    if (enabled == item.Selected)
                    {
                        return;
                    }
                    if (enabled == true)
                    {
                        // Only one tab can be selected, so the previous selection is cleared and
                        // the single underline view is detached from it first. If the previous
                        // item is not loaded, only its data entry is cleared.
                        if (selectedIndex != -1)
                        {
                            dataList[selectedIndex].Selected = false;
                            var selectedItem = tabPreset.List.GetLoadedItemView(0, selectedIndex);
                            if (selectedItem != null)
                            {
                                selectedItem.Selected = false;
                                tabPreset.Underline?.Unparent();
                            }
                        }
                        selectedIndex = itemIndex;
                    }
                    else
                    {
                        // Deselecting detaches the underline from wherever it is and leaves no tab
                        // selected.
                        tabPreset.Underline?.Unparent();
                        selectedIndex = -1;
                    }

                    // Data and view are updated together so that a later re-bind in OnBindItemView
                    // shows the same selection; the underline is then attached or removed
                    // according to focus and pointing mode.
                    dataList[itemIndex].Selected = enabled;
                    item.Selected = enabled;
                    UpdateUnderlineVisibility(item);
                }
            }
        }

        /// <summary>
        /// Gets state of a tab item, Tab only has "Disabled" and "Selected" state
        /// </summary>
        /// <since_tizen> 9.5 </since_tizen>
        public bool GetItemState(int itemIndex, string state)
        {
            bool enabled = false;
            if (state == "Disabled")
            {
                // Reads only the data entry. There is no range check here, so itemIndex must be
                // within 0..TabItemCount-1 or the list indexer throws, and any state other than
                // the two names returns false.
                enabled = dataList[itemIndex].Disabled;
            }
            else if (state == "Selected")
            {
                enabled = dataList[itemIndex].Selected;
            }
            return enabled;
        }

        /// <summary>
        /// Update geometry
        /// </summary>
        /// <since_tizen> 6.0 </since_tizen>
        public override void UpdateLayout()
        {
            // Also, tab can call 'UpdateLayout' with tab's size resetting.
            if (tabPreset.List is ListH tabListH)
            {
                if (tabPreset.Background != null)
                {
                    // The background spans the full UI area width and the tab's own height.
                    tabPreset.Background.UnitSizeWidth = PolicyManager.Instance.UIAreaUnitSize.Width;
                    tabPreset.Background.UnitSizeHeight = this.UnitSizeHeight;
                }

                // All items but one take their normal width, and one takes its focus-scaled width,
                // rounded to the nearest unit by adding 0.5, so the focused item fits. Example: 3
                // items of width 10 give 20 plus the scaled width of one item.
                tabListH.UnitSize.Width = (TabItemCount - 1) * TabItemSize.Width
                    + (int)(Constant.SCALE_FOCUS_IN * TabItemSize.Width + 0.5f);

                if (tabPreset.EnableItemDivider == true)
                {
                    // Each gap between items adds 2 units for its divider, so 3 items add 4 units.
                    int unitWidth = 2;
                    tabListH.UnitSize.Width += (TabItemCount - 1) * unitWidth;
                }

                // When the items do not fit in the tab, the list is clamped to the tab width and
                // scroll shadows are turned on.
                if (tabListH.UnitSize.Width > this.UnitSize.Width)
                {
                    tabListH.ScrollShadowEnabled = true;
                    tabListH.UnitSize.Width = this.UnitSize.Width;
                }
                else
                {
                    tabListH.ScrollShadowEnabled = false;
                }

                tabListH.UnitSizeHeight = TabItemSize.Height;
                FluxLogger.DebugP("TabItemCount : %d1, TabItemSize:%d2x%d3", TabItemCount, TabItemSize.Width, TabItemSize.Height);
                FluxLogger.DebugP("List:%d1x%d2, Tab:%d3x%d4", tabPreset.List.UnitSizeWidth, tabPreset.List.UnitSizeHeight, this.UnitSizeWidth, this.UnitSizeHeight);
                // Recomputed here because the tab height and the item height may both have
                // changed.
                UpdateFocusScaleRatio();
            }

            // Runs for every list type, horizontal or not.
            UpdateDividerGeometry();
            base.UpdateLayout();
        }

        /// <summary>
        /// An overridable method that is invoked when Component gains focus
        /// </summary>
        /// <since_tizen> 6.0 </since_tizen>
        public override void OnFocusGained()
        {
            if (focusOutIndexKeepingEnabled)
            {
                // Moves focus to the stored or fallback index only while keeping is on; otherwise
                // the list handles focus entry itself.
                SetFocusTo(getLastFocusOutIndex());
            }
        }

        /// <summary>
        /// An overridable method that is invoked when Component lost focus
        /// </summary>
        /// <since_tizen> 6.0 </since_tizen>
        public override void OnFocusLost()
        {
            base.OnFocusLost();
        }

        protected override void Dispose(DisposeTypes type)
        {
            if (disposed)
            {
                return;
            }

            // The handlers are removed before the list is disposed, so no list event reaches this
            // Tab during teardown. The bridge is reset before the shared data list is cleared.
            if (type == DisposeTypes.Explicit)
            {
                //Called by User
                //Release your own managed resources here.
                //You should release all of your own disposable objects here.
                if (tabPreset.List != null)
                {
                    tabPreset.List.ListEvent -= OnTabListEvent;
                    tabPreset.List.ItemClickEvent -= OnItemClickEvent;
                    tabPreset.List.KeyEvent -= OnTabListKeyEvent;
                    tabPreset.List.Dispose();
                    bridge?.Clear();
                    bridge = null;
                    dataList.Clear();
                    dataList = null;
                }

                propertyEnabler?.Clear();
                propertyEnabler = null;
                ItemDividerPropertyMap = null;
            }

            //You must call base.Dispose(type) just before returning making sure it is
            //called for all instances.
            base.Dispose(type);
            tabPreset = null;
        }

        private bool IsValidIndex(int index)
        {
            // Valid means 0 through TabItemCount-1, so both -1 and TabItemCount are invalid.
            if (index >= 0 && index < TabItemCount)
            {
                return true;
            }
            return false;
        }

        private void AddTabEvent(EventTypes eventType, TabEventArgs e)
        {
            // The handler receives e unchanged, so subscribers see the event type only through
            // e.EventType.
            if (tabEventHandler != null)
            {
                tabEventHandler(this, e);
            }
        }

        private void Initialize(string textTilePreset = "C_TextTileSingleLine_01")
        {
            // The base constructor creates the preset from the name passed in; a preset that is
            // not a TabPresetBase is rejected with an exception naming it.
            tabPreset = preset as TabPresetBase;
            if (tabPreset == null)
            {
                throw new ArgumentNullException($"preset was wrong : {preset}");
            }

            // Seeds TabItemSize from the preset, and items added later copy this value.
            TabItemSize = tabPreset.TabItemSize;
            
            UpdateTextTilePresetForTabH03(textTilePreset);

            if (tabPreset.List != null)
            {
                // The bridge gets the same dataList instance. All three list events are subscribed
                // here and unsubscribed in Dispose.
                bridge = new ListBridge(this, tabPreset, dataList);
                tabPreset.List.SetBridge(bridge);
                tabPreset.List.ListEvent += OnTabListEvent;
                tabPreset.List.ItemClickEvent += OnItemClickEvent;
                tabPreset.List.KeyEvent += OnTabListKeyEvent;
            }
        }

        /// <summary>
        /// Updates the TextTile preset for P_TabH_03 preset.
        /// Only applies the change if the preset is P_TabH_03 and the TextTile preset is either "C_TextTileSingleLine_01" or "C_TextTileSingleLine_04".
        /// This method should be called after TabItemSize is set to ensure preset's TabItemSize is not overwritten.
        /// </summary>
        /// <param name="textTilePreset">The TextTile preset name to set. Supported: "C_TextTileSingleLine_01" or "C_TextTileSingleLine_04".</param>
        private void UpdateTextTilePresetForTabH03(string textTilePreset)
        {
            if (tabPreset is PTabH03 tabH03Preset)
            {
                // Only support C_TextTileSingleLine_01 and C_TextTileSingleLine_04
                if (textTilePreset == "C_TextTileSingleLine_01" ||
                    textTilePreset == "C_TextTileSingleLine_04")
                {
                    tabH03Preset.TextTilePreset = textTilePreset;
                }
            }
        }

        private void OnTabListEvent(object sender, ListBase.ListEventArgs e)
        {
            //List call back to tab
            TabEventArgs sendEvent = new TabEventArgs();
            // On a focus change, the underline state of both tiles is refreshed because focus
            // moved between them, and the second entry is reported as the new selection. EventType
            // keeps its default, TabItemSelectionChangedEvent.
            if (e.EventType == ListBase.ListEventType.FocusChange)
            {
                sendEvent.data[0] = e.data[0];
                sendEvent.data[1] = e.data[1];
                sendEvent.index[0] = e.param[1];
                sendEvent.index[1] = e.param[3];
                UpdateUnderlineVisibility(e.data[0]);
                UpdateUnderlineVisibility(e.data[1]);

                sendEvent.clickItemIndex = sendEvent.index[1];
                sendEvent.clickItem = e.data[1] as TextTileSingleLine;
                AddTabEvent(EventTypes.TabItemSelectionChangedEvent, sendEvent);
            }
            else if (e.EventType == ListBase.ListEventType.FocusMoveOut)
            {
                // Stored on every move-out, whether or not keeping is on, and read later by
                // getLastFocusOutIndex.
                focusOutIndex = e.param[1];
            }
        }

        private void OnItemClickEvent(object sender, ListBase.ItemClickEventArgs e)
        {
            FluxLogger.InfoP("-----, e.ItemIndex = %d1", e.ItemIndex);
            // clickItem is null if the clicked view is not a TextTileSingleLine.
            TabEventArgs args = new TabEventArgs() { EventType = EventTypes.TabItemClicked, clickItem = e.ItemView as TextTileSingleLine, clickItemIndex = e.ItemIndex };
            AddTabEvent(EventTypes.TabItemClicked, args);
        }

        private bool OnTabListKeyEvent(object source, global::Tizen.NUI.BaseComponents.View.KeyEventArgs e)
        {
            // Returning false lets the list handle the key as usual.
            if (NavigationKeyConsumeEnabled == false)
            {
                return false;
            }

            if (tabPreset.List is ListH tab_listH)
            {
                // In right-to-left layouts the visual right key is Left, so the two names are
                // swapped before the boundary test.
                string Right_key = UIDirection == UIDirection.RTL ? "Left" : "Right";
                string Left_key = UIDirection == UIDirection.RTL ? "Right" : "Left";
                tab_listH.GetFocusedItemIndex(out int itemGroupIndex, out int focusedItemIndex);
                FluxLogger.DebugP("TabItemCount: %d1, focusedItemIndex: %d2", TabItemCount, focusedItemIndex);
                if (e.Key.KeyPressedName == Right_key)
                {
                    // Pressing forward on the last item, or back on the first, is consumed so
                    // focus stays inside the tab. Example: with 3 items and focused index 2, Right
                    // in left-to-right returns true.
                    if (focusedItemIndex == (TabItemCount - 1))
                        return true;
                }
                else if (e.Key.KeyPressedName == Left_key)
                {
                    if (focusedItemIndex == 0)
                        return true;
                }
            }
            else if (tabPreset.List is ListV tab_listV)
            {
                // Vertical lists use Up and Down, with no swap for direction.
                tab_listV.GetFocusedItemIndex(out int itemGroupIndex, out int focusedItemIndex);
                FluxLogger.DebugP("TabItemCount: %d1, focusedItemIndex: %d2", TabItemCount, focusedItemIndex);
                if (e.Key.KeyPressedName == "Up")
                {
                    if (focusedItemIndex == 0)
                        return true;
                }
                else if (e.Key.KeyPressedName == "Down")
                {
                    if (focusedItemIndex == (TabItemCount - 1))
                        return true;
                }
            }
            return false;
        }

        private void updateFocusable()
        {
            if (focusOutIndexKeepingEnabled)
            {
                // Changes Focusable only while keeping is on, and makes an empty tab unfocusable.
                if (TabItemCount > 0)
                {
                    Focusable = true;
                }
                else
                {
                    Focusable = false;
                }
            }
        }

        private int getLastFocusOutIndex()
        {
            int lastFocusOutIndex = -1;
            // Fallback order: the stored index if still in range, else the list's first visible
            // item, else 0. Example: 4 items with focusOutIndex 5 fall through to the first
            // visible index.
            if (focusOutIndex >= 0 && focusOutIndex < TabItemCount)
            {
                lastFocusOutIndex = focusOutIndex;
            }
            else
            {
                if (tabPreset.List != null)
                {
                    tabPreset.List.GetFirstVisibleItem(out _, out var index, out _);
                    if (index != -1)
                    {
                        lastFocusOutIndex = index;
                        FluxLogger.ErrorP("focusOutIndex is invalid, the first visible index will be returned");
                    }
                }
            }

            // When neither source gives an index, 0 is returned even for an empty tab.
            if (lastFocusOutIndex == -1)
            {
                FluxLogger.ErrorP("no focused/visible item, 0 will be returned");
                lastFocusOutIndex = 0;
            }

            return lastFocusOutIndex;
        }

        private void InitialPropertyEnabler()
        {
            propertyEnabler = new Enabler<string>();
            propertyEnabler.RegisterKey("ItemShadow", EnableItemShadow, DisableItemShadow, true);
        }

        private void EnableItemShadow()
        {
            // OnBindItemView reads this flag, so the change affects views bound after it.
            bridge.ItemShadowEnabled = true;
        }

        private void DisableItemShadow()
        {
            bridge.ItemShadowEnabled = false;
        }

        private void UpdateUnderlineVisibility(object data)
        {
            // Called for both tiles of a focus change and after a selection change; without an
            // underline view nothing happens.
            if (tabPreset.Underline != null)
            {
                if (data is TextTileSingleLine tile)
                {
                    // In pointing mode the underline simply follows selection. Otherwise it shows
                    // on a selected tile only while that tile is unfocused, and unselected tiles
                    // are left untouched.
                    if (UIConfig.SupportPointingMode == UIConfig.PointingMode.Enabled)
                    {
                        if (tile.Selected == true)
                            tile.Attach(tabPreset.Underline);
                        else
                            tile.Remove(tabPreset.Underline);
                    }
                    else
                    {
                        if (tile.Selected == true)
                        {
                            if (tile.Focused == true)
                            {
                                tile.Remove(tabPreset.Underline);
                            }
                            else
                            {
                                tile.Attach(tabPreset.Underline);
                            }
                        }
                    }
                }
            }
        }

        private void UpdateDividerGeometry()
        {
            if (tabPreset.Underline != null)
            {
                // offset is one unit in pixels minus one; the underline is widened by it on both
                // sides and shifted left by it. Example: if one unit were 3 pixels, offset is 2,
                // the underline is 4 pixels wider than an item and starts at x = -2.
                int offset = DisplayMetrics.Instance.UnitToPixel(1) - 1;
                tabPreset.Underline.SizeWidth = DisplayMetrics.Instance.UnitToPixel(TabItemSize.Width) + 2 * offset;
                tabPreset.Underline.UnitSizeHeight = 1;

                tabPreset.Underline.PositionX = -offset;
                // Puts the underline below the list height by half the gap between the tab and
                // list unit heights, then one unit plus one pixel higher. Example: a 10-unit list
                // at 3 pixels per unit is 30 pixels and the tab is 12 units, giving 30 + 3 - 3 - 1
                // = 29.
                tabPreset.Underline.PositionY = tabPreset.List.SizeHeight + (int)(0.5 * DisplayMetrics.Instance.UnitToPixel(UnitSizeHeight - tabPreset.List.UnitSizeHeight)) - DisplayMetrics.Instance.UnitToPixel(1) - 1;
                FluxLogger.ErrorP("Underline Position:%d1x%d2, Size :  %d3x%d4", (int)tabPreset.Underline.PositionX, (int)tabPreset.Underline.PositionY, (int)tabPreset.Underline.SizeWidth, (int)tabPreset.Underline.SizeHeight);

                tabPreset.Underline.UpdateLayout();
            }
        }

        private void UpdateFocusScaleRatio()
        {
            // In pointing mode the focused scale set in OnCreateItemView is left unchanged.
            if (bridge == null || UIConfig.SupportPointingMode == UIConfig.PointingMode.Enabled)
            {
                return;
            }
            
            // The focused item is scaled so that its height fills the tab. Example: a tab height
            // of 12 units and an item height of 10 units give 1.2.
            bridge.FocusScaleRatio = (float)UnitSizeHeight / (float)TabItemSize.Height;
            // Update focused/selected tab visual for the case of UnitSizeHeight update, normally only happened before focus gained.
            // And for the case of selected tab, UnitSizeHeight update after focus gained. We will not update visual for
            // selected tab after focus gained - Keep P_TabV_01 selected tab focus in visual (TAB-4670) and focus out
            // selected tab scale ratio 1.0 (BT-11555)
            for (int i = 0; i < TabItemCount; i++)
            {
                // Only loaded views are updated here; views created later read FocusScaleRatio in
                // OnCreateItemView.
                var item = tabPreset.List.GetLoadedItemView(0, i);
                if (item != null)
                {
                    item.UpdateStatePropertyInternal(StateUtility.Focused, "Scale", new Vector3(bridge.FocusScaleRatio, bridge.FocusScaleRatio, Constant.SCALE_ORIGINAL));
                }
            }
        }

        /// <summary>
        /// Adapter that the list queries for one group of items backed by the Tab's data list; it
        /// builds tile views from the preset and copies TabItemData into them on bind.
        /// </summary>
        private class ListBridge : Bridge
        {
            internal bool ItemShadowEnabled { get; set; } = true;
            internal Dictionary<string, object> ItemDividerPropertyMap { get; set; } = null;
            /// <summary>
            /// Starts at the constant focus scale, and UpdateFocusScaleRatio replaces it when
            /// pointing mode is off.
            /// </summary>
            internal float FocusScaleRatio = Constant.SCALE_FOCUS_IN;
            private List<TabItemData> mDatas;
            private TabPresetBase tabPreset;
            private Component owner;

            public ListBridge(Component owner, TabPresetBase tabPreset, List<TabItemData> datas)
            {
                this.owner = owner;
                this.tabPreset = tabPreset;
                mDatas = datas;
            }

            public override Component OnCreateItemView(string viewType)
            {
                var item = tabPreset.CreateTabItemView();
                // Selected tiles keep the original scale, while focused tiles scale by the current
                // ratio in x and y only.
                item.UpdateStatePropertyInternal(StateUtility.Selected, "Scale", new Vector3(Constant.SCALE_ORIGINAL, Constant.SCALE_ORIGINAL, Constant.SCALE_ORIGINAL));
                item.UpdateStatePropertyInternal(StateUtility.Focused, "Scale", new Vector3(FocusScaleRatio, FocusScaleRatio, Constant.SCALE_ORIGINAL));
                // Copies the owner's direction so the tiles lay out like the tab.
                item.UIDirection = owner.UIDirection;
                return item;
            }

            public override void OnBindItemView(Component itemView, int groupIndex, int itemIndex)
            {
                FluxLogger.InfoP("OnBindItemView... groupIndex: %d1, itemIndex: %d2", groupIndex, itemIndex);

                // The group index is ignored because only one group exists, and itemIndex indexes
                // mDatas directly.
                TabItemData info = mDatas[itemIndex];

                if (itemView is TextTileSingleLine tile)
                {
                    tile.Name = $"Item{groupIndex.ToString()}-{itemIndex.ToString()}";
                    // Size, disabled, selected and shadow state are taken from the data entry on
                    // each bind.
                    tile.Focusable = true;
                    tile.UnitSize = info.UnitSize;
                    tile.Disabled = info.Disabled;
                    tile.Selected = info.Selected;
                    tile.UIPlateShadowEnabled = ItemShadowEnabled;
                    // A null or empty color preset keeps the tile's current text color.
                    if(!string.IsNullOrEmpty(info.ThemeTextColorPreset))
                    {
                        tile.ChangeTextColorPreset(info.ThemeTextColorPreset);
                    }
                    if (info.PointSize > 0)
                    {
                        // PointSize is written to the preset's main text only when the tile's
                        // preset is a single-line preset that has a main text.
                        if (tile.preset is TextTileSingleLinePresetBase preset)
                        {
                            if (preset.MainText != null)
                            {
                                preset.MainText.PointSize = info.PointSize;
                            }
                        }
                    }

                    // A null or empty ResourceURL hides the image box instead of loading an image.
                    if (!string.IsNullOrEmpty(info.ResourceURL))
                    {
                        tile.MainImageResourceURL = info.ResourceURL;
                        // Overlay settings are applied only when an icon URL exists and at least
                        // one of them is set; a chip name takes precedence, and the preset is then
                        // ignored.
                        if (info.IconUseOverlayColor != null || info.ThemeIconOverlayColorChip != null || info.ThemeIconOverlayColorPreset != null)
                        {
                            if (tile.GetElement("MainImage") is ImageBox mainImage)
                            {
                                if (info.IconUseOverlayColor != null)
                                {
                                    mainImage.UseOverlayColor = (bool)info.IconUseOverlayColor;
                                }
                                if (info.ThemeIconOverlayColorChip != null)
                                {
                                    mainImage.ThemeOverlayColorChip = info.ThemeIconOverlayColorChip;
                                }
                                else if (info.ThemeIconOverlayColorPreset != null)
                                {
                                    mainImage.ThemeOverlayColorPreset = info.ThemeIconOverlayColorPreset;
                                }
                            }
                        }
                    }
                    else
                        tile.ImageBoxVisibility = false;

                    tile.MainText = info.MainTextString;
                    tile.MainTextMarkupEnabled = info.TextMarkupEnabled;

                    // Follows the same rules as UpdateUnderlineVisibility but only ever attaches,
                    // so binding never removes the underline from another tile.
                    if (tabPreset.Underline != null)
                    {
                        if (UIConfig.SupportPointingMode == UIConfig.PointingMode.Enabled)
                        {
                            if (tile.Selected == true)
                                tile.Attach(tabPreset.Underline);
                        }
                        else
                        {
                            if (tile.Selected == true && tile.Focused == false)
                            {
                                tile.Attach(tabPreset.Underline);
                            }
                        }
                    }
                }
            }

            public override void OnDestroyItemView(Component tile)
            {
                // A null view logs ID 0 and is otherwise ignored.
                FluxLogger.InfoP("OnDestroyItemView... viewID: %d1", tile?.ID ?? 0u);
                if (tile != null)
                {
                    tile.Dispose();
                    tile = null;
                }
            }

            public override UnitSize GetItemSize(int groupIndex, int itemIndex, string state)
            {
                // Each item reports the size stored in its data, which is the TabItemSize captured
                // when it was added.
                TabItemData info = mDatas[itemIndex];
                return info.UnitSize;
            }

            public override bool IsNeedItemDivider(int groupIndex, int itemIndex)
            {
                // Dividers are either on for all items or off for all, as the preset decides.
                return tabPreset.EnableItemDivider;
            }

            public override void GetItemDividerProperty(int groupIndex, int itemIndex, Dictionary<string, object> propertyMap)
            {
                if (tabPreset.EnableItemDivider)
                {
                    // A user map replaces the preset default entirely. Without one, only a nonzero
                    // preset divider height is supplied, and otherwise the map stays empty.
                    if (ItemDividerPropertyMap != null)
                    {
                        foreach (KeyValuePair<string, object> kvp in ItemDividerPropertyMap)
                        {
                            propertyMap.Add(kvp.Key, kvp.Value);
                        }
                    }
                    else if (tabPreset.ItemDividerUnitHeight != 0)
                    {
                        propertyMap.Add("UnitSizeHeight", tabPreset.ItemDividerUnitHeight);
                    }
                }
            }

            public override int GetGroupCount()
            {
                // One group only, which is why every notification and lookup in Tab uses group 0.
                return 1;
            }

            public override int GetItemCount(int groupIndex)
            {
                return mDatas.Count;
            }

            public void Clear()
            {
                // The reset is signalled while mDatas is still set, so any immediate query from
                // the list still finds the data.
                NotifyDataReset();
                mDatas = null;
                owner = null;
                tabPreset = null;
            }
        }
    }
}
