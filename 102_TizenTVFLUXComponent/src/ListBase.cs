/*
 * ListBase is a list component that owns little list state of its own. Most public properties are
 * bindable properties whose change callback writes through to the preset's inner scrollable List
 * or its RootLayout, and whose default-value creator reads that same object back, so an unset
 * property reports the live list's setting. InitializeComponent assigns the preset, which must be
 * a ListPresetBase. The constructor then wires the inner list's click and list events, which are
 * raised again through ItemClickEvent and ListEvent with this component's own argument types. Item
 * templates, sources and divider maps are cached in fields and pushed to a BindableBridge, both
 * when they change and when SetBridge installs a bridge. Each UpdateLayout places ClipRoot and the
 * list over MainRoot, widens the clip in one of three ways, extends the touch area and recomputes
 * the list margin in units.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using Tizen.NUI;
using Tizen.NUI.Binding;
using Tizen.NUI.BaseComponents;

namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// A list is a presentation of items in a list. 
    /// ListBase views the various list components.
    /// </summary>
    /// <since_tizen> 4 </since_tizen>
    public class ListBase : Component, IFocusManageable
    {
        /// <summary>
        /// The preset this component was built from, assigned by InitializeComponent; its List,
        /// RootLayout, MainRoot, ClipRoot, ScrollBar and scroll shadows are the views almost every
        /// member reads or writes. Most members dereference it without a null check, so it must be
        /// set before the constructor body runs, and it must not be used after Dispose clears it.
        /// </summary>
        internal ListPresetBase listBasePreset = null;

        /// <summary>
        /// Called when the click event is changed.
        /// </summary>
        /// <since_tizen> 4 </since_tizen>
        public class ItemClickEventArgs
        {
            /// <summary>
            /// Indicates event type.
            /// </summary>
            /// <since_tizen> 4 </since_tizen>
            public string Type;

            /// <summary>
            /// The section index.
            /// </summary>
            /// <since_tizen> 4 </since_tizen>
            public int GroupIndex;

            /// <summary>
            /// The clicked item index.
            /// </summary>
            /// <since_tizen> 4 </since_tizen>
            public int ItemIndex;

            /// <summary>
            /// The clicked item view.
            /// </summary>
            /// <since_tizen> 4 </since_tizen>
            public Component ItemView;
        }

        /// <summary>
        /// Backing delegate for ItemClickEvent. OnListItemClickEvent invokes it through the
        /// null-conditional operator, so a click with no subscribers raises nothing.
        /// </summary>
        private EventHandler<ItemClickEventArgs> clickEventHandlers;

        /// <summary>
        /// Item click Event.
        /// </summary>
        /// <since_tizen> 4 </since_tizen>
        public event EventHandler<ItemClickEventArgs> ItemClickEvent
        {
            // The explicit accessors combine handlers into the private delegate so
            // OnListItemClickEvent can invoke them directly; removing a handler that was never
            // added leaves the delegate as it was.
            add
            {
                clickEventHandlers += value;
            }
            remove
            {
                clickEventHandlers -= value;
            }
        }

        /// <summary>
        /// The item of added view on list
        /// </summary>
        /// <since_tizen> 4 </since_tizen>
        public class Item
        {
            /// <summary>
            /// item view on list
            /// </summary>
            /// <since_tizen> 4 </since_tizen>
            public Component ItemView;

            /// <summary>
            /// group index of item
            /// </summary>
            /// <since_tizen> 4 </since_tizen>
            public int GroupIndex;

            /// <summary>
            /// item index of item
            /// </summary>
            /// <since_tizen> 4 </since_tizen>
            public int ItemIndex;
        }

        /// <summary>
        /// Event Type of List
        /// </summary>
        /// <since_tizen> 4 </since_tizen>
        public enum ListEventType
        {
            /// <summary>
            /// when focus change event is occurred
            /// </summary>
            /// <since_tizen> 4 </since_tizen>
            FocusChange = 0,
            /// <summary>
            /// Same numeric value as FocusChange (0). Because OnListEvent converts the inner list's
            /// event code by number, a handler cannot tell which of the equal names was meant, and
            /// a switch over this enum cannot use two equal members as separate case labels.
            /// </summary>
            ITEM_FOCUSED = FocusChange,
            /// <summary>
            /// when focus move out event is occurred
            /// </summary>
            /// <since_tizen> 4 </since_tizen>
            FocusMoveOut,
            /// <summary>
            /// when focus move in event is occurred
            /// </summary>
            /// <since_tizen> 4 </since_tizen>
            FocusMoveIn,
            /// <summary>
            /// when item move event is occurred
            /// </summary>
            /// <since_tizen> 4 </since_tizen>
            ItemMoved,
            /// <summary>
            /// when item delete event is occurred
            /// </summary>
            /// <since_tizen> 4 </since_tizen>
            ItemDeleted,
            /// <summary>
            /// when item insert event is occurred
            /// </summary>
            /// <since_tizen> 4 </since_tizen>
            ItemInserted,
            /// <summary>
            /// when touch scroll is started
            /// </summary>
            /// <since_tizen> 4 </since_tizen>
            TouchScrollStarted,
            /// <summary>
            /// when touch scroll is finished
            /// </summary>
            /// <since_tizen> 4 </since_tizen>
            TouchScrollFinished,
	    /// <summary>
            /// when exiting touch edit mode
            /// </summary>
            /// <since_tizen> 4 </since_tizen>
	    TouchEditExit,
            /// <summary>
            /// More aliases: Focused, FOCUS_CHANGED and ItemFocused equal FocusChange (0),
            /// FOCUS_GAINED equals FocusMoveIn (2) and FOCUS_LOST equals FocusMoveOut (1).
            /// ContentsScrolled is TouchEditExit + 1, which is 9. ItemUnfocused has no initializer,
            /// so it takes the value after ItemFocused, which is 1, the same as FocusMoveOut.
            /// Inserting a member before TouchEditExit would change the numbers that the cast in
            /// OnListEvent maps onto.
            /// </summary>
            Focused = FocusChange,
            // Names the home presentation (072 with 011's src/CoBA) uses.
            FOCUS_CHANGED = FocusChange,
            FOCUS_GAINED = FocusMoveIn,
            FOCUS_LOST = FocusMoveOut,
            // The name VRView's settings list (142) uses for a scroll of the list's contents.
            ContentsScrolled = TouchEditExit + 1,
            // Names the ViewPlugin page (140) uses.
            ItemFocused = FocusChange, ItemUnfocused,
        }

        /// <summary>
        /// Holds the arguments that are passed for an list event.
        /// </summary>
        /// <since_tizen> 4 </since_tizen>
        public class ListEventArgs : EventArgs
        {
            /// <summary>
            /// Gets or sets the type of the event.
            /// </summary>
            /// <since_tizen> 4 </since_tizen>
            public ListEventType EventType { get; set; }

            /// <summary>
            /// Remind Indexes / Group Index, Item Index, Edit Mode
            /// </summary>
            /// <since_tizen> 4 </since_tizen>
            public int[] param = new int[4];

            /// <summary>
            /// Used for additional data.
            /// </summary>
            /// <since_tizen> 4 </since_tizen>
            public object[] data = new object[2];
        }

        /// <summary>
        /// Backing delegate for ListEvent. OnListEvent invokes it after copying the inner list's
        /// event data into a fresh ListEventArgs.
        /// </summary>
        private EventHandler<ListEventArgs> listEventHandlers;

        /// <summary>
        /// The event of the list.
        /// </summary>
        /// <since_tizen> 4 </since_tizen>
        public event EventHandler<ListEventArgs> ListEvent
        {
            add
            {
                listEventHandlers += value;
            }
            remove
            {
                listEventHandlers -= value;
            }
        }

        /// <summary>
        /// Holds the clipping area that are passed for an ListBase.
        /// </summary>
        /// <since_tizen> 4 </since_tizen>
        public class ClippingArea
        {
            /// <summary>
            /// Gets or sets the type of the expanding type.
            /// - "Fixed"
            /// - "ScreenArea"
            /// - "UIArea"
            /// </summary>
            /// <since_tizen> 4 </since_tizen>
            public string ExpandingType { get; set; } = null;

            /// <summary>
            /// When "Fixed" type, forced cliping area clips even on the private region.
            /// </summary>
            /// <since_tizen> 4 </since_tizen>
            public Extents ClippingUnitArea { get; set; } = null;

            /// <summary>
            /// The expanding type names, for callers that name them (the older overlay program, 141).
            /// </summary>
            public static class ExpandingTypes
            {
                /// <summary>
                /// The only expanding type with a named constant. Its value matches the literal the
                /// private ExpandClippingArea compares against, and that comparison is
                /// case-sensitive, so the other two types are passed as plain strings.
                /// </summary>
                public const string Fixed = "Fixed";
            }
        }

        /// <summary>
        /// Identifies the ExpandingClippingArea bindable property.
        /// </summary>
        /// <since_tizen> 4 </since_tizen>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty ExpandingClippingAreaProperty = BindableProperty.Create("ExpandingClippingArea", typeof(ClippingArea), typeof(ListBase), typeof(ClippingArea).IsValueType ? Activator.CreateInstance(typeof(ClippingArea)) : null, BindingMode.TwoWay, validateValue: null,
            propertyChanged: (bindable, oldValue, newValue) =>
            {
                // Every bindable property in this class has this shape. SetValue stores the value,
                // and this callback forwards it to a private property that applies it. The
                // defaultValueCreator supplies what GetValue returns before anything was set. Here
                // the private property is a plain auto-property, so nothing is applied until
                // ExpandClippingArea runs, as it does from UpdateLayout.
                ListBase listBase = (ListBase)bindable;
                listBase.privateExpandingClippingArea = (ClippingArea)newValue;
            }, propertyChanging: null, coerceValue: null, defaultValueCreator: (bindable) =>
            {
                ListBase listBase = (ListBase)bindable;
                // Reads the stored private value, so an unset ExpandingClippingArea is null and
                // the protected ExpandClippingArea falls back to the arguments UpdateLayout passes
                // it.
                return listBase.privateExpandingClippingArea;
            });

        /// <summary>
        /// Holds the ClippingArea set through the bindable property; null means the layout pass
        /// uses expandClippingWidthToUIArea and clippingPixelOffset instead.
        /// </summary>
        private ClippingArea privateExpandingClippingArea { get; set; } = null;

        /// <summary>
        /// The clipping area information of the list
        /// </summary>
        /// <since_tizen> 4 </since_tizen>
        public ClippingArea ExpandingClippingArea
        {
            get
            {
                // GetValue hands back the stored ClippingArea object itself, so changing its
                // ExpandingType or ClippingUnitArea later takes effect at the next layout pass
                // without setting the property again.
                return (ClippingArea)GetValue(ExpandingClippingAreaProperty);
            }
            set
            {
                SetValue(ExpandingClippingAreaProperty, value);
            }
        }

        /// <summary>
        /// Identifies the Padding bindable property.
        /// </summary>
        /// <since_tizen> 4 </since_tizen>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty PaddingProperty = BindableProperty.Create("Padding", typeof(Extents), typeof(ListBase), typeof(Extents).IsValueType ? Activator.CreateInstance(typeof(Extents)) : null, BindingMode.TwoWay, validateValue: null,
            propertyChanged: (bindable, oldValue, newValue) =>
            {
                ListBase listBase = (ListBase)bindable;
                // Forwards the new Extents to privatePadding, which copies its four edges into the
                // root layout's padding and the list's margin; the private side does not keep the
                // Extents object.
                listBase.privatePadding = (Extents)newValue;
            }, propertyChanging: null, coerceValue: null, defaultValueCreator: (bindable) =>
            {
                ListBase listBase = (ListBase)bindable;
                // The default is built from the root layout's current padding, so reading Padding
                // before any set reports what the preset configured, or a freshly constructed
                // Extents when there is no root layout.
                return listBase.privatePadding;
            });

        /// <summary>
        /// The padding of the list
        /// </summary>
        /// <since_tizen> 4 </since_tizen>
        public Extents Padding
        {
            get
            {
                return (Extents)GetValue(PaddingProperty);
            }
            set
            {
                SetValue(PaddingProperty, value);
            }
        }

        /// <summary>
        /// Bridges Padding to the preset. Start maps to Left and End to Right of the root layout's
        /// LayoutParam padding, with no swap for right-to-left direction.
        /// </summary>
        private Extents privatePadding
        {
            get
            {
                // A new Extents is built on every read, so changing fields of the returned object
                // does not reach the root layout.
                Extents extent = new Extents();

                if (listBasePreset.RootLayout != null)
                {
                    // Each edge is cast to ushort, the field type of Extents, when copied out of
                    // the layout parameters.
                    extent.Start = (ushort)listBasePreset.RootLayout.LayoutParam.Padding.Left;
                    extent.End = (ushort)listBasePreset.RootLayout.LayoutParam.Padding.Right;
                    extent.Top = (ushort)listBasePreset.RootLayout.LayoutParam.Padding.Top;
                    extent.Bottom = (ushort)listBasePreset.RootLayout.LayoutParam.Padding.Bottom;
                }

                return extent;
            }
            set
            {
                // Without a root layout the value is dropped here, though the bindable property
                // still stores it and GetValue keeps returning it.
                if (listBasePreset.RootLayout != null)
                {
                    // Example: a Padding of Extents(10, 20, 5, 5) sets Left 10, Right 20, Top 5
                    // and Bottom 5 on the layout parameters.
                    listBasePreset.RootLayout.LayoutParam.Padding.Left = value.Start;
                    listBasePreset.RootLayout.LayoutParam.Padding.Right = value.End;
                    listBasePreset.RootLayout.LayoutParam.Padding.Top = value.Top;
                    listBasePreset.RootLayout.LayoutParam.Padding.Bottom = value.Bottom;

                    if (listBasePreset.List != null)
                    {
                        // The same four values become the list's margin, but only when a root
                        // layout exists as well as the list. UpdateLayout later overwrites this
                        // margin with one computed from the clip geometry.
                        listBasePreset.List.Margin = new Extents(value.Start, value.End, value.Top, value.Bottom);
                    }
                }
            }
        }

        /// <summary>
        /// Identifies the AutoFocusEnabled bindable property.
        /// </summary>
        /// <since_tizen> 4 </since_tizen>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty AutoFocusEnabledProperty = BindableProperty.Create("AutoFocusEnabled", typeof(bool), typeof(ListBase), typeof(bool).IsValueType ? Activator.CreateInstance(typeof(bool)) : null, BindingMode.TwoWay, validateValue: null,
            propertyChanged: (bindable, oldValue, newValue) =>
            {
                ListBase listBase = (ListBase)bindable;
                // Write-through to the inner list's AutoFocusEnabled.
                listBase.privateAutoFocusEnabled = (bool)newValue;
            }, propertyChanging: null, coerceValue: null, defaultValueCreator: (bindable) =>
            {
                ListBase listBase = (ListBase)bindable;
                // The default comes from the list, so an unset AutoFocusEnabled reports whatever
                // the preset gave the list, or false when there is no list.
                return listBase.privateAutoFocusEnabled;
            });

        /// <summary>
        /// The value of whether auto focus is enabled or not.
        /// </summary>
        /// <since_tizen> 4 </since_tizen>
        public bool AutoFocusEnabled
        {
            get
            {
                return (bool)GetValue(AutoFocusEnabledProperty);
            }
            set
            {
                SetValue(AutoFocusEnabledProperty, value);
            }
        }

        private bool privateAutoFocusEnabled
        {
            get
            {
                // With no inner list the flag reads false.
                return listBasePreset.List != null ? listBasePreset.List.AutoFocusEnabled : false;
            }
            set
            {
                // The test uses the list type's own conversion to bool rather than a null
                // comparison, as the other setters in this group do. When it fails the value is
                // dropped here but stays stored in the bindable property.
                if (listBasePreset.List)
                {
                    listBasePreset.List.AutoFocusEnabled = value;
                }
            }
        }

        /// <summary>
        /// Identifies the LongPressMotionEnabled bindable property.
        /// </summary>
        /// <since_tizen> 4 </since_tizen>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty LongPressMotionEnabledProperty = BindableProperty.Create("LongPressMotionEnabled", typeof(bool), typeof(ListBase), typeof(bool).IsValueType ? Activator.CreateInstance(typeof(bool)) : null, BindingMode.TwoWay, validateValue: null,
            propertyChanged: (bindable, oldValue, newValue) =>
            {
                ListBase listBase = (ListBase)bindable;
                // Same write-through pattern, aimed at the list's LongPressMotionEnabled.
                listBase.privateLongPressMotionEnabled = (bool)newValue;
            }, propertyChanging: null, coerceValue: null, defaultValueCreator: (bindable) =>
            {
                ListBase listBase = (ListBase)bindable;
                return listBase.privateLongPressMotionEnabled;
            });

        /// <summary>
        /// The value of whether long press motion is enabled or not.
        /// </summary>
        /// <since_tizen> 4 </since_tizen>
        public bool LongPressMotionEnabled
        {
            get
            {
                return (bool)GetValue(LongPressMotionEnabledProperty);
            }
            set
            {
                SetValue(LongPressMotionEnabledProperty, value);
            }
        }

        /// <summary>
        /// Reads false and ignores writes when the preset has no list.
        /// </summary>
        private bool privateLongPressMotionEnabled
        {
            get
            {
                return listBasePreset.List != null ? listBasePreset.List.LongPressMotionEnabled : false;
            }
            set
            {
                if (listBasePreset.List)
                {
                    listBasePreset.List.LongPressMotionEnabled = value;
                }
            }
        }

        /// <summary>
        /// Identifies the ScrollBarEnable bindable property.
        /// </summary>
        /// <since_tizen> 4 </since_tizen>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty ScrollBarEnableProperty = BindableProperty.Create("ScrollBarEnable", typeof(bool), typeof(ListBase), typeof(bool).IsValueType ? Activator.CreateInstance(typeof(bool)) : null, BindingMode.TwoWay, validateValue: null,
            propertyChanged: (bindable, oldValue, newValue) =>
            {
                ListBase listBase = (ListBase)bindable;
                // Forwards to privateScrollBarEnable, which maps onto a property with a different
                // name on the list.
                listBase.privateScrollBarEnable = (bool)newValue;
            }, propertyChanging: null, coerceValue: null, defaultValueCreator: (bindable) =>
            {
                ListBase listBase = (ListBase)bindable;
                return listBase.privateScrollBarEnable;
            });

        /// <summary>
        /// The value of whether the scroll bar is enabled or not.
        /// </summary>
        /// <since_tizen> 4 </since_tizen>
        public bool ScrollBarEnable
        {
            get
            {
                return (bool)GetValue(ScrollBarEnableProperty);
            }
            set
            {
                SetValue(ScrollBarEnableProperty, value);
            }
        }

        /// <summary>
        /// Maps to the list's ScrollBarEnabled; false is reported when no list exists.
        /// </summary>
        private bool privateScrollBarEnable
        {
            get
            {
                return listBasePreset.List != null ? listBasePreset.List.ScrollBarEnabled : false;
            }
            set
            {
                if (listBasePreset.List)
                {
                    listBasePreset.List.ScrollBarEnabled = value;
                }
            }
        }

        /// <summary>
        /// Passes the base Component's fast-scroll flag down to the inner list's
        /// IsItemForFastScroll unchanged; with no list the call does nothing.
        /// </summary>
        internal override void ApplyAsFastScrollItem(bool enable)
        {
            if (listBasePreset.List)
            {
                listBasePreset.List.IsItemForFastScroll = enable;
            }
        }

        /// <summary>
        /// Identifies the ScrollBarMode bindable property.
        /// </summary>
        /// <since_tizen> 4 </since_tizen>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty ScrollBarModeProperty = BindableProperty.Create("ScrollBarMode", typeof(string), typeof(ListBase), typeof(string).IsValueType ? Activator.CreateInstance(typeof(string)) : null, BindingMode.TwoWay, validateValue: null,
            propertyChanged: (bindable, oldValue, newValue) =>
            {
                ListBase listBase = (ListBase)bindable;
                // Stores the mode string, but privateScrollBarMode reduces it to a single
                // page-based flag on the list.
                listBase.privateScrollBarMode = (string)newValue;
            }, propertyChanging: null, coerceValue: null, defaultValueCreator: (bindable) =>
            {
                ListBase listBase = (ListBase)bindable;
                // The default is derived from the list's page-based flag, so an unset
                // ScrollBarMode reads one of the two documented names rather than null.
                return listBase.privateScrollBarMode;
            });

        /// <summary>
        /// The mode of the scroll bar.
        /// - "PageBased"
        /// - "FocusedItemBased"
        /// </summary>
        /// <since_tizen> 4 </since_tizen>
        public string ScrollBarMode
        {
            get
            {
                return (string)GetValue(ScrollBarModeProperty);
            }
            set
            {
                SetValue(ScrollBarModeProperty, value);
            }
        }

        private string privateScrollBarMode
        {
            get
            {
                // The ?? operator binds tighter than ?:, so a missing list counts as not
                // page-based and reads "FocusedItemBased".
                return (listBasePreset.List?.PageBasedScrollBarEnabled ?? false ? "PageBased" : "FocusedItemBased");
            }
            set
            {
                if (listBasePreset.List)
                {
                    // Only the exact, case-sensitive string "PageBased" turns page-based mode on;
                    // "FocusedItemBased", null, or any other text such as "pagebased" turns it
                    // off.
                    listBasePreset.List.PageBasedScrollBarEnabled = (value == "PageBased");
                }
            }
        }

        /// <summary>
        /// Identifies the LastItemVisibleRatio bindable property.
        /// </summary>
        /// <since_tizen> 4 </since_tizen>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty LastItemVisibleRatioProperty = BindableProperty.Create("LastItemVisibleRatio", typeof(float), typeof(ListBase), typeof(float).IsValueType ? Activator.CreateInstance(typeof(float)) : null, BindingMode.TwoWay, validateValue: null,
            propertyChanged: (bindable, oldValue, newValue) =>
            {
                ListBase listBase = (ListBase)bindable;
                // Forwards the ratio to the layout manager through privateLastItemVisibleRatio.
                listBase.privateLastItemVisibleRatio = (float)newValue;
            }, propertyChanging: null, coerceValue: null, defaultValueCreator: (bindable) =>
            {
                ListBase listBase = (ListBase)bindable;
                return listBase.privateLastItemVisibleRatio;
            });

        /// <summary>
        /// The ratio value of visible on last item in List
        /// The range of this value is from 0 to 1.0.
        /// </summary>
        /// <since_tizen> 4 </since_tizen>
        public float LastItemVisibleRatio
        {
            get
            {
                return (float)GetValue(LastItemVisibleRatioProperty);
            }
            set
            {
                SetValue(LastItemVisibleRatioProperty, value);
            }
        }

        /// <summary>
        /// Stored on the list's layout manager rather than on the list, so both accessors reach
        /// through GetLayoutManager and do nothing, or read -1, when the list or its manager is
        /// missing.
        /// </summary>
        private float privateLastItemVisibleRatio
        {
            get
            {
                // -1 lies outside the documented 0 to 1.0 range. When there is no layout manager
                // it also becomes the bindable default, so an unset LastItemVisibleRatio can read
                // -1.
                return listBasePreset.List?.GetLayoutManager() != null ? listBasePreset.List.GetLayoutManager().LastItemVisibleRatio : -1;
            }
            set
            {
                // The manager is fetched once into a local. No clamping happens here, so values
                // outside 0 to 1.0 reach the layout manager as given.
                ScrollableLayoutManager scrollLayoutManager = listBasePreset.List?.GetLayoutManager();
                if (scrollLayoutManager  != null)
                {
                    scrollLayoutManager.LastItemVisibleRatio = value;
                }
            }
        }

        /// <summary>
        /// Identifies the BounceBackWithFocusMovementEnabled bindable property.
        /// </summary>
        /// <since_tizen> 4 </since_tizen>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty BounceBackWithFocusMovementEnabledProperty = BindableProperty.Create("BounceBackWithFocusMovementEnabled", typeof(bool), typeof(ListBase), typeof(bool).IsValueType ? Activator.CreateInstance(typeof(bool)) : null, BindingMode.TwoWay, validateValue: null,
            propertyChanged: (bindable, oldValue, newValue) =>
            {
                ListBase listBase = (ListBase)bindable;
                // Same write-through pattern, aimed at the list's
                // BounceBackWithFocusMovementEnabled.
                listBase.privateBounceBackWithFocusMovementEnabled = (bool)newValue;
            }, propertyChanging: null, coerceValue: null, defaultValueCreator: (bindable) =>
            {
                ListBase listBase = (ListBase)bindable;
                return listBase.privateBounceBackWithFocusMovementEnabled;
            });

        /// <summary>
        /// The value of whether bounce back with focus movement is enabled or not.
        /// </summary>
        /// <since_tizen> 4 </since_tizen>
        public bool BounceBackWithFocusMovementEnabled
        {
            get
            {
                return (bool)GetValue(BounceBackWithFocusMovementEnabledProperty);
            }
            set
            {
                SetValue(BounceBackWithFocusMovementEnabledProperty, value);
            }
        }

        /// <summary>
        /// Reads false and ignores writes when the preset has no list; set to false it leaves
        /// BounceBackEnabled as it is.
        /// </summary>
        private bool privateBounceBackWithFocusMovementEnabled
        {
            get
            {
                return listBasePreset.List != null ? listBasePreset.List.BounceBackWithFocusMovementEnabled : false;
            }
            set
            {
                if (listBasePreset.List)
                {
                    listBasePreset.List.BounceBackWithFocusMovementEnabled = value;
                }
            }
        }

        /// <summary>
        /// Identifies the ScrollbarGap bindable property.
        /// </summary>
        /// <since_tizen> 4 </since_tizen>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty ScrollbarGapProperty = BindableProperty.Create("ScrollbarGap", typeof(int), typeof(ListBase), typeof(int).IsValueType ? Activator.CreateInstance(typeof(int)) : null, BindingMode.TwoWay, validateValue: null,
            propertyChanged: (bindable, oldValue, newValue) =>
            {
                ListBase listBase = (ListBase)bindable;
                // Forwards the gap to privateScrollbarGap, which stores it on the root layout
                // rather than on the list.
                listBase.privateScrollbarGap = (int)newValue;
            }, propertyChanging: null, coerceValue: null, defaultValueCreator: (bindable) =>
            {
                ListBase listBase = (ListBase)bindable;
                return listBase.privateScrollbarGap;
            });

        /// <summary>
        /// The gap between the list and the scroll bar.
        /// </summary>
        /// <since_tizen> 4 </since_tizen>
        public int ScrollbarGap
        {
            get
            {
                return (int)GetValue(ScrollbarGapProperty);
            }
            set
            {
                SetValue(ScrollbarGapProperty, value);
            }
        }

        /// <summary>
        /// Stored as the root layout's LayoutParam.ItemGap, so it depends on RootLayout being
        /// present and reads 0 without it.
        /// </summary>
        private int privateScrollbarGap
        {
            get
            {
                return listBasePreset.RootLayout != null ? listBasePreset.RootLayout.LayoutParam.ItemGap : 0;
            }
            set
            {
                if (listBasePreset.RootLayout != null)
                {
                    listBasePreset.RootLayout.LayoutParam.ItemGap = value;
                }
            }
        }

        /// <summary>
        /// Identifies the ColumnGap bindable property.
        /// </summary>
        /// <since_tizen> 4 </since_tizen>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty ColumnGapProperty = BindableProperty.Create("ColumnGap", typeof(int), typeof(ListBase), typeof(int).IsValueType ? Activator.CreateInstance(typeof(int)) : null, BindingMode.TwoWay, validateValue: null,
            propertyChanged: (bindable, oldValue, newValue) =>
            {
                ListBase listBase = (ListBase)bindable;
                // ColumnGap, RowGap and the other gap properties below forward to the list and
                // default to 0 when there is no list.
                listBase.privateColumnGap = (int)newValue;
            }, propertyChanging: null, coerceValue: null, defaultValueCreator: (bindable) =>
            {
                ListBase listBase = (ListBase)bindable;
                return listBase.privateColumnGap;
            });

        /// <summary>
        /// The gap between columns.
        /// </summary>
        /// <since_tizen> 4 </since_tizen>
        public int ColumnGap
        {
            get
            {
                return (int)GetValue(ColumnGapProperty);
            }
            set
            {
                SetValue(ColumnGapProperty, value);
            }
        }

        /// <summary>
        /// Goes straight to the list's ColumnGap; no range check is made here.
        /// </summary>
        private int privateColumnGap
        {
            get
            {
                return listBasePreset.List != null ? listBasePreset.List.ColumnGap : 0;
            }
            set
            {
                if (listBasePreset.List != null)
                {
                    listBasePreset.List.ColumnGap = value;
                }
            }
        }

        /// <summary>
        /// Identifies the RowGap bindable property.
        /// </summary>
        /// <since_tizen> 4 </since_tizen>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty RowGapProperty = BindableProperty.Create("RowGap", typeof(int), typeof(ListBase), typeof(int).IsValueType ? Activator.CreateInstance(typeof(int)): null, BindingMode.TwoWay, validateValue: null,
            propertyChanged: (bindable, oldValue, newValue) =>
            {
                ListBase listBase = (ListBase)bindable;
                listBase.privateRowGap = (int)newValue;
            }, propertyChanging: null, coerceValue: null, defaultValueCreator: (bindable) =>
            {
                ListBase listBase = (ListBase)bindable;
                return listBase.privateRowGap;
            });

        /// <summary>
        /// The gap between rows.
        /// </summary>
        /// <since_tizen> 4 </since_tizen>
        public int RowGap
        {
            get
            {
                return (int)GetValue(RowGapProperty);
            }
            set
            {
                SetValue(RowGapProperty, value);
            }
        }

        /// <summary>
        /// Goes straight to the list's RowGap, independent of ColumnGap.
        /// </summary>
        private int privateRowGap
        {
            get
            {
                return listBasePreset.List != null ? listBasePreset.List.RowGap : 0;
            }
            set
            {
                if (listBasePreset.List != null)
                {
                    listBasePreset.List.RowGap = value;
                }
            }
        }

        /// <summary>
        /// Identifies the GroupGap bindable property.
        /// </summary>
        /// <since_tizen> 4 </since_tizen>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty GroupGapProperty = BindableProperty.Create("GroupGap", typeof(int), typeof(ListBase), typeof(int).IsValueType ? Activator.CreateInstance(typeof(int)) : null, BindingMode.TwoWay, validateValue: null,
            propertyChanged: (bindable, oldValue, newValue) =>
            {
                ListBase listBase = (ListBase)bindable;
                listBase.privateGroupGap = (int)newValue;
            }, propertyChanging: null, coerceValue: null, defaultValueCreator: (bindable) =>
            {
                ListBase listBase = (ListBase)bindable;
                return listBase.privateGroupGap;
            });

        /// <summary>
        /// The gap between groups.
        /// </summary>
        /// <since_tizen> 4 </since_tizen>
        public int GroupGap
        {
            get
            {
                return (int)GetValue(GroupGapProperty);
            }
            set
            {
                SetValue(GroupGapProperty, value);
            }
        }

        /// <summary>
        /// GroupGap is stored as the list's GroupDividerSpace.
        /// </summary>
        private int privateGroupGap
        {
            get
            {
                return listBasePreset.List != null ? listBasePreset.List.GroupDividerSpace : 0;
            }
            set
            {
                if (listBasePreset.List != null)
                {
                    listBasePreset.List.GroupDividerSpace = value;
                }
            }
        }

        /// <summary>
        /// Identifies the GroupLayoutGap bindable property.
        /// </summary>
        /// <since_tizen> 4 </since_tizen>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty GroupLayoutGapProperty = BindableProperty.Create("GroupLayoutGap", typeof(int), typeof(ListBase), typeof(int).IsValueType ? Activator.CreateInstance(typeof(int)) : null, BindingMode.TwoWay, validateValue: null,
            propertyChanged: (bindable, oldValue, newValue) =>
            {
                ListBase listBase = (ListBase)bindable;
                listBase.privateGroupLayoutGap = (int)newValue;
            }, propertyChanging: null, coerceValue: null, defaultValueCreator: (bindable) =>
            {
                ListBase listBase = (ListBase)bindable;
                return listBase.privateGroupLayoutGap;
            });

        /// <summary>
        /// The gap between group layouts.
        /// </summary>
        /// <since_tizen> 4 </since_tizen>
        public int GroupLayoutGap
        {
            get
            {
                return (int)GetValue(GroupLayoutGapProperty);
            }
            set
            {
                SetValue(GroupLayoutGapProperty, value);
            }
        }

        /// <summary>
        /// Maps to the list's GroupLayoutGap, a separate value from the GroupDividerSpace that
        /// GroupGap sets.
        /// </summary>
        private int privateGroupLayoutGap
        {
            get
            {
                return listBasePreset.List != null ? listBasePreset.List.GroupLayoutGap : 0;
            }
            set
            {
                if (listBasePreset.List != null)
                {
                    listBasePreset.List.GroupLayoutGap = value;
                }
            }
        }

        /// <summary>
        /// Identifies the ItemDividerGap bindable property.
        /// </summary>
        /// <since_tizen> 4 </since_tizen>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty ItemDividerGapProperty = BindableProperty.Create("ItemDividerGap", typeof(int), typeof(ListBase), typeof(int).IsValueType ? Activator.CreateInstance(typeof(int)) : null, BindingMode.TwoWay, validateValue: null,
            propertyChanged: (bindable, oldValue, newValue) =>
            {
                ListBase listBase = (ListBase)bindable;
                listBase.privateItemDividerGap = (int)newValue;
            }, propertyChanging: null, coerceValue: null, defaultValueCreator: (bindable) =>
            {
                ListBase listBase = (ListBase)bindable;
                return listBase.privateItemDividerGap;
            });

        /// <summary>
        /// The gap of the item divider.
        /// </summary>
        /// <since_tizen> 4 </since_tizen>
        public int ItemDividerGap
        {
            get
            {
                return (int)GetValue(ItemDividerGapProperty);
            }
            set
            {
                SetValue(ItemDividerGapProperty, value);
            }
        }

        /// <summary>
        /// ItemDividerGap is stored as the list's ItemDividerSpace; like the other gaps it is an
        /// int with no range check here.
        /// </summary>
        private int privateItemDividerGap
        {
            get
            {
                return listBasePreset.List != null ? listBasePreset.List.ItemDividerSpace : 0;
            }
            set
            {
                if (listBasePreset.List != null)
                {
                    listBasePreset.List.ItemDividerSpace = value;
                }
            }
        }

        /// <summary>
        /// Identifies the TitleGap bindable property.
        /// </summary>
        /// <since_tizen> 4 </since_tizen>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty TitleGapProperty = BindableProperty.Create("TitleGap", typeof(int), typeof(ListBase), typeof(int).IsValueType ? Activator.CreateInstance(typeof(int)) : null, BindingMode.TwoWay, validateValue: null,
            propertyChanged: (bindable, oldValue, newValue) =>
            {
                ListBase listBase = (ListBase)bindable;
                listBase.privateTitleGap = (int)newValue;
            }, propertyChanging: null, coerceValue: null, defaultValueCreator: (bindable) =>
            {
                ListBase listBase = (ListBase)bindable;
                return listBase.privateTitleGap;
            });

        /// <summary>
        /// The gap of the title.
        /// </summary>
        /// <since_tizen> 4 </since_tizen>
        public int TitleGap
        {
            get
            {
                return (int)GetValue(TitleGapProperty);
            }
            set
            {
                SetValue(TitleGapProperty, value);
            }
        }

        /// <summary>
        /// Forwards to the list's TitleGap, reading 0 without a list.
        /// </summary>
        private int privateTitleGap
        {
            get
            {
                return listBasePreset.List != null ? listBasePreset.List.TitleGap : 0;
            }
            set
            {
                if (listBasePreset.List != null)
                {
                    listBasePreset.List.TitleGap = value;
                }
            }
        }

        /// <summary>
        /// Identifies the PushedBackEnabled bindable property.
        /// </summary>
        /// <since_tizen> 4 </since_tizen>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty PushedBackEnabledProperty = BindableProperty.Create("PushedBackEnabled", typeof(bool), typeof(ListBase), typeof(bool).IsValueType ? Activator.CreateInstance(typeof(bool)) : null, BindingMode.TwoWay, validateValue: null,
            propertyChanged: (bindable, oldValue, newValue) =>
            {
                ListBase listBase = (ListBase)bindable;
                listBase.privatePushedBackEnabled = (bool)newValue;
            }, propertyChanging: null, coerceValue: null, defaultValueCreator: (bindable) =>
            {
                ListBase listBase = (ListBase)bindable;
                return listBase.privatePushedBackEnabled;
            });

        /// <summary>
        /// The value of whether pushed back is enabled or not.
        /// </summary>
        /// <since_tizen> 4 </since_tizen>
        public bool PushedBackEnabled
        {
            get
            {
                return (bool)GetValue(PushedBackEnabledProperty);
            }
            set
            {
                SetValue(PushedBackEnabledProperty, value);
            }
        }

        /// <summary>
        /// Forwards to the list's PushedBackEnabled, reading false without a list.
        /// </summary>
        private bool privatePushedBackEnabled
        {
            get
            {
                return listBasePreset.List != null ? listBasePreset.List.PushedBackEnabled : false;
            }
            set
            {
                if (listBasePreset.List != null)
                {
                    listBasePreset.List.PushedBackEnabled = value;
                }
            }
        }

        /// <summary>
        /// Identifies the BounceBackEnabled bindable property.
        /// </summary>
        /// <since_tizen> 4 </since_tizen>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty BounceBackEnabledProperty = BindableProperty.Create("BounceBackEnabled", typeof(bool), typeof(ListBase), typeof(bool).IsValueType ? Activator.CreateInstance(typeof(bool)) : null, BindingMode.TwoWay, validateValue: null,
            propertyChanged: (bindable, oldValue, newValue) =>
            {
                ListBase listBase = (ListBase)bindable;
                listBase.privateBounceBackEnabled = (bool)newValue;
            }, propertyChanging: null, coerceValue: null, defaultValueCreator: (bindable) =>
            {
                ListBase listBase = (ListBase)bindable;
                return listBase.privateBounceBackEnabled;
            });

        /// <summary>
        /// The value of whether bounce back is enabled or not.
        /// </summary>
        /// <since_tizen> 4 </since_tizen>
        public bool BounceBackEnabled
        {
            get
            {
                return (bool)GetValue(BounceBackEnabledProperty);
            }
            set
            {
                SetValue(BounceBackEnabledProperty, value);
            }
        }

        /// <summary>
        /// Forwards to the list's BounceBackEnabled, which is separate from WheelBounceBackEnabled
        /// and BounceBackWithFocusMovementEnabled.
        /// </summary>
        private bool privateBounceBackEnabled
        {
            get
            {
                return listBasePreset.List != null ? listBasePreset.List.BounceBackEnabled : false;
            }
            set
            {
                if (listBasePreset.List != null)
                {
                    listBasePreset.List.BounceBackEnabled = value;
                }
            }
        }

        /// <summary>
        /// Identifies the WheelBounceBackEnabled bindable property.
        /// </summary>
        /// <since_tizen> 4 </since_tizen>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty WheelBounceBackEnabledProperty = BindableProperty.Create("WheelBounceBackEnabled", typeof(bool), typeof(ListBase), typeof(bool).IsValueType ? Activator.CreateInstance(typeof(bool)) : null, BindingMode.TwoWay, validateValue: null,
            propertyChanged: (bindable, oldValue, newValue) =>
            {
                ListBase listBase = (ListBase)bindable;
                listBase.privateWheelBounceBackEnabled = (bool)newValue;
            }, propertyChanging: null, coerceValue: null, defaultValueCreator: (bindable) =>
            {
                ListBase listBase = (ListBase)bindable;
                return listBase.privateWheelBounceBackEnabled;
            });

        /// <summary>
        /// The value of whether wheel bounce back is enabled or not.
        /// </summary>
        /// <since_tizen> 4 </since_tizen>
        public bool WheelBounceBackEnabled
        {
            get
            {
                return (bool)GetValue(WheelBounceBackEnabledProperty);
            }
            set
            {
                SetValue(WheelBounceBackEnabledProperty, value);
            }
        }

        /// <summary>
        /// Forwards to the list's WheelBounceBackEnabled, reading false without a list.
        /// </summary>
        private bool privateWheelBounceBackEnabled
        {
            get
            {
                return listBasePreset.List != null ? listBasePreset.List.WheelBounceBackEnabled : false;
            }
            set
            {
                if (listBasePreset.List != null)
                {
                    listBasePreset.List.WheelBounceBackEnabled = value;
                }
            }
        }

        /// <summary>
        /// Identifies the RemindEnabled bindable property.
        /// </summary>
        /// <since_tizen> 4 </since_tizen>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty RemindEnabledProperty = BindableProperty.Create("RemindEnabled", typeof(bool), typeof(ListBase), typeof(bool).IsValueType ? Activator.CreateInstance(typeof(bool)) : null, BindingMode.TwoWay, validateValue: null,
            propertyChanged: (bindable, oldValue, newValue) =>
            {
                ListBase listBase = (ListBase)bindable;
                listBase.privateRemindEnabled = (bool)newValue;
            }, propertyChanging: null, coerceValue: null, defaultValueCreator: (bindable) =>
            {
                ListBase listBase = (ListBase)bindable;
                return listBase.privateRemindEnabled;
            });

        /// <summary>
        /// The value of whether remind is enabled or not.
        /// </summary>
        /// <since_tizen> 4 </since_tizen>
        public bool RemindEnabled
        {
            get
            {
                return (bool)GetValue(RemindEnabledProperty);
            }
            set
            {
                SetValue(RemindEnabledProperty, value);
            }
        }

        /// <summary>
        /// Forwards to the list's RemindEnabled, reading false without a list.
        /// </summary>
        private bool privateRemindEnabled
        {
            get
            {
                return listBasePreset.List != null ? listBasePreset.List.RemindEnabled : false;
            }
            set
            {
                if (listBasePreset.List != null)
                {
                    listBasePreset.List.RemindEnabled = value;
                }
            }
        }

        /// <summary>
        /// Identifies the PressFeedbackEnabled bindable property.
        /// </summary>
        /// <since_tizen> 4 </since_tizen>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty PressFeedbackEnabledProperty = BindableProperty.Create("PressFeedbackEnabled", typeof(bool), typeof(ListBase), typeof(bool).IsValueType ? Activator.CreateInstance(typeof(bool)) : null, BindingMode.TwoWay, validateValue: null,
            propertyChanged: (bindable, oldValue, newValue) =>
            {
                ListBase listBase = (ListBase)bindable;
                listBase.privatePressFeedbackEnabled = (bool)newValue;
            }, propertyChanging: null, coerceValue: null, defaultValueCreator: (bindable) =>
            {
                ListBase listBase = (ListBase)bindable;
                return listBase.privatePressFeedbackEnabled;
            });

        /// <summary>
        /// The value of whether press feedback is enabled or not.
        /// </summary>
        /// <since_tizen> 4 </since_tizen>
        public bool PressFeedbackEnabled
        {
            get
            {
                return (bool)GetValue(PressFeedbackEnabledProperty);
            }
            set
            {
                SetValue(PressFeedbackEnabledProperty, value);
            }
        }

        /// <summary>
        /// Forwards to the list's PressFeedbackEnabled, reading false without a list.
        /// </summary>
        private bool privatePressFeedbackEnabled
        {
            get
            {
                return listBasePreset.List != null ? listBasePreset.List.PressFeedbackEnabled : false;
            }
            set
            {
                if (listBasePreset.List != null)
                {
                    listBasePreset.List.PressFeedbackEnabled = value;
                }
            }
        }

        /// <summary>
        /// Identifies the ScrollShadowEnabled bindable property.
        /// </summary>
        /// <since_tizen> 4 </since_tizen>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty ScrollShadowEnabledProperty = BindableProperty.Create("ScrollShadowEnabled", typeof(bool), typeof(ListBase), typeof(bool).IsValueType ? Activator.CreateInstance(typeof(bool)) : null, BindingMode.TwoWay, validateValue: null,
            propertyChanged: (bindable, oldValue, newValue) =>
            {
                ListBase listBase = (ListBase)bindable;
                listBase.privateScrollShadowEnabled = (bool)newValue;
            }, propertyChanging: null, coerceValue: null, defaultValueCreator: (bindable) =>
            {
                ListBase listBase = (ListBase)bindable;
                return listBase.privateScrollShadowEnabled;
            });

        /// <summary>
        /// The value of whether the scroll shadow is enabled or not.
        /// </summary>
        /// <since_tizen> 4 </since_tizen>
        public bool ScrollShadowEnabled
        {
            get
            {
                return (bool)GetValue(ScrollShadowEnabledProperty);
            }
            set
            {
                SetValue(ScrollShadowEnabledProperty, value);
            }
        }

        /// <summary>
        /// Forwards to the list's ScrollShadowEnabled. The shadows themselves are attached in
        /// Initialize and placed by UpdateScrollShadowPositionBasedClippingArea.
        /// </summary>
        private bool privateScrollShadowEnabled
        {
            get
            {
                return listBasePreset.List != null ? listBasePreset.List.ScrollShadowEnabled : false;
            }
            set
            {
                if (listBasePreset.List != null)
                {
                    listBasePreset.List.ScrollShadowEnabled = value;
                }
            }
        }

        /// <summary>
        /// Records the last value applied through EnableScrollBarTouchable. It starts false
        /// whatever scroll bar the preset created, so only a change to true triggers the first
        /// rebuild.
        /// </summary>
        private bool isScrollBarTouchable = false;

        internal bool EnableScrollBarTouchable
        {
            get
            {
                return isScrollBarTouchable;
            }
            set
            {
                // Setting the current value returns early and skips the rebuild; in particular,
                // setting false on a new instance does nothing.
                if (isScrollBarTouchable == value)
                {
                    return;
                }

                isScrollBarTouchable = value;

                // Detaching comes first, so the list lets go of the bar it holds before the preset
                // is asked to create one for the new setting.
                listBasePreset.List?.DetachScrollBar();

                listBasePreset.CreateScrollBar(value);

                // The new bar is added to the root layout and then attached to the list. Without a
                // root layout or a list the matching step is skipped, but the preset's bar is
                // still recreated.
                listBasePreset.RootLayout?.Add(listBasePreset.ScrollBar);

                listBasePreset.List?.AttachScrollBar(listBasePreset.ScrollBar);
            }
        }

        /// <summary>
        /// Identifies the KeySkipIntervalTime bindable property.
        /// </summary>
        /// <since_tizen> 4 </since_tizen>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty KeySkipIntervalTimeProperty = BindableProperty.Create("KeySkipIntervalTime", typeof(double), typeof(ListBase), typeof(double).IsValueType ? Activator.CreateInstance(typeof(double)) : null, BindingMode.TwoWay, validateValue: null,
            propertyChanged: (bindable, oldValue, newValue) =>
            {
                ListBase listBase = (ListBase)bindable;
                // Forwards the interval to the list through privateKeySkipIntervalTime.
                listBase.privateKeySkipIntervalTime = (double)newValue;
            }, propertyChanging: null, coerceValue: null, defaultValueCreator: (bindable) =>
            {
                ListBase listBase = (ListBase)bindable;
                return listBase.privateKeySkipIntervalTime;
            });

        /// <summary>
        /// The interval time for skipping keys.
        /// </summary>
        /// <since_tizen> 4 </since_tizen>
        public double KeySkipIntervalTime
        {
            get
            {
                return (double)GetValue(KeySkipIntervalTimeProperty);
            }
            set
            {
                SetValue(KeySkipIntervalTimeProperty, value);
            }
        }

        /// <summary>
        /// Forwarded to the list's KeySkipIntervalTime as a double, reading 0 when no list exists.
        /// </summary>
        private double privateKeySkipIntervalTime
        {
            get
            {
                return listBasePreset.List != null ? listBasePreset.List.KeySkipIntervalTime : 0;
            }
            set
            {
                if (listBasePreset.List != null)
                {
                    listBasePreset.List.KeySkipIntervalTime = value;
                }
            }
        }

        /// <summary>
        /// Identifies the CacheSize bindable property.
        /// </summary>
        /// <since_tizen> 4 </since_tizen>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty CacheSizeProperty = BindableProperty.Create("CacheSize", typeof(int), typeof(ListBase), typeof(int).IsValueType ? Activator.CreateInstance(typeof(int)) : null, BindingMode.TwoWay, validateValue: null,
            propertyChanged: (bindable, oldValue, newValue) =>
            {
                ListBase listBase = (ListBase)bindable;
                // Forwards the size to the layout manager through privateCacheSize.
                listBase.privateCacheSize = (int)newValue;
            }, propertyChanging: null, coerceValue: null, defaultValueCreator: (bindable) =>
            {
                ListBase listBase = (ListBase)bindable;
                return listBase.privateCacheSize;
            });

        /// <summary>
        /// The cache size of the list.
        /// </summary>
        /// <since_tizen> 4 </since_tizen>
        public int CacheSize
        {
            get
            {
                return (int)GetValue(CacheSizeProperty);
            }
            set
            {
                SetValue(CacheSizeProperty, value);
            }
        }

        private int privateCacheSize
        {
            get
            {
                // Cache size lives on the layout manager. The getter's fallback is 1, not 0, when
                // the list or manager is missing, and that 1 becomes the bindable default in that
                // case.
                return listBasePreset.List?.GetLayoutManager() != null ? listBasePreset.List.GetLayoutManager().CacheSize : 1;
            }
            set
            {
                ScrollableLayoutManager scrollLayoutManager = listBasePreset.List?.GetLayoutManager();
                if (scrollLayoutManager != null)
                {
                    scrollLayoutManager.CacheSize = value;
                }
            }
        }

        /// <summary>
        /// Extra touch margin in units, one value per edge. ExpandTouchArea converts it to pixels
        /// and adds it to the gaps around the list; null adds nothing.
        /// </summary>
        internal Extents TouchAreaUnitOffset { get; set; } = null;

        /// <summary>
        /// Identifies the ItemTemplate bindable property.
        /// </summary>
        /// <since_tizen> 4 </since_tizen>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty ItemTemplateProperty = BindableProperty.Create("ItemTemplate", typeof(DataTemplate), typeof(ListBase), typeof(DataTemplate).IsValueType ? Activator.CreateInstance(typeof(DataTemplate)) : null, BindingMode.TwoWay, validateValue: null,
            propertyChanged: (bindable, oldValue, newValue) =>
            {
                ListBase listBase = (ListBase)bindable;
                // Forwards the template to privateItemTemplate. Null is passed through as well,
                // which clears the cached template.
                listBase.privateItemTemplate = (DataTemplate)newValue;
            }, propertyChanging: null, coerceValue: null, defaultValueCreator: (bindable) =>
            {
                ListBase listBase = (ListBase)bindable;
                return listBase.privateItemTemplate;
            });

        /// <summary>
        /// The template of the items.
        /// </summary>
        /// <since_tizen> 4 </since_tizen>
        public DataTemplate ItemTemplate
        {
            get
            {
                return (DataTemplate)GetValue(ItemTemplateProperty);
            }
            set
            {
                SetValue(ItemTemplateProperty, value);
            }
        }

        private DataTemplate itemTemplate;

        /// <summary>
        /// Unlike the sources, a null template is accepted: it clears both the cached field and a
        /// current BindableBridge's template.
        /// </summary>
        private DataTemplate privateItemTemplate
        {
            get
            {
                return itemTemplate;
            }
            set
            {
                // The template is cached before the bridge check, so a template set before any
                // bridge exists is kept. SetBridge copies it onto a bridge later, and UpdateLayout
                // uses its presence to create a BindableBridge.
                itemTemplate = value;
                // Only a BindableBridge takes templates and sources; any other Bridge returned by
                // the list, or none, skips the push.
                BindableBridge bridge = GetBridge() as BindableBridge;
                if (bridge != null)
                {
                    bridge.ItemTemplate = value;
                }
            }
        }

        /// <summary>
        /// Identifies the ItemsSource bindable property.
        /// </summary>
        /// <since_tizen> 4 </since_tizen>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create("ItemsSource", typeof(IList), typeof(ListBase), typeof(IList).IsValueType ? Activator.CreateInstance(typeof(IList)) : null, BindingMode.TwoWay, validateValue: null,
            propertyChanged: (bindable, oldValue, newValue) =>
            {
                ListBase listBase = (ListBase)bindable;
                // Forwards the source to privateItemsSource, which ignores null.
                listBase.privateItemsSource = (IList)newValue;
            }, propertyChanging: null, coerceValue: null, defaultValueCreator: (bindable) =>
            {
                ListBase listBase = (ListBase)bindable;
                return listBase.privateItemsSource;
            });

        /// <summary>
        /// The source of the items.
        /// </summary>
        /// <since_tizen> 4 </since_tizen>
        public IList ItemsSource
        {
            get
            {
                return (IList)GetValue(ItemsSourceProperty);
            }
            set
            {
                SetValue(ItemsSourceProperty, value);
            }
        }

        private IList itemsSource;

        private IList privateItemsSource
        {
            get
            {
                return itemsSource;
            }
            set
            {
                // A null source is ignored here: the cached field keeps the previous list and the
                // bridge is left alone, although the bindable property now stores null and
                // ItemsSource reads back null.
                if (value != null)
                {
                    itemsSource = value;
                    BindableBridge bridge = GetBridge() as BindableBridge;
                    if (bridge != null)
                    {
                        bridge.ItemsSource = value;
                    }
                }
            }
        }

        /// <summary>
        /// Identifies the TitleTemplate bindable property.
        /// </summary>
        /// <since_tizen> 4 </since_tizen>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty TitleTemplateProperty = BindableProperty.Create("TitleTemplate", typeof(DataTemplate), typeof(ListBase), typeof(DataTemplate).IsValueType ? Activator.CreateInstance(typeof(DataTemplate)) : null, BindingMode.TwoWay, validateValue: null,
            propertyChanged: (bindable, oldValue, newValue) =>
            {
                ListBase listBase = (ListBase)bindable;
                // Forwards the title template to privateTitleTemplate, which accepts null the same
                // way the item template does.
                listBase.privateTitleTemplate = (DataTemplate)newValue;
            }, propertyChanging: null, coerceValue: null, defaultValueCreator: (bindable) =>
            {
                ListBase listBase = (ListBase)bindable;
                return listBase.privateTitleTemplate;
            });

        /// <summary>
        /// The template of the titles.
        /// </summary>
        /// <since_tizen> 4 </since_tizen>
        public DataTemplate TitleTemplate
        {
            get
            {
                return (DataTemplate)GetValue(TitleTemplateProperty);
            }
            set
            {
                SetValue(TitleTemplateProperty, value);
            }
        }

        private DataTemplate titleTemplate;

        private DataTemplate privateTitleTemplate
        {
            get
            {
                return titleTemplate;
            }
            set
            {
                // Cached first, then pushed to a current BindableBridge, so SetBridge can replay
                // it onto a bridge installed later.
                titleTemplate = value;
                BindableBridge bridge = GetBridge() as BindableBridge;
                if (bridge != null)
                {
                    bridge.TitleTemplate = value;
                }
            }
        }

        /// <summary>
        /// Identifies the TitlesSource bindable property.
        /// </summary>
        /// <since_tizen> 4 </since_tizen>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty TitlesSourceProperty = BindableProperty.Create("TitlesSource", typeof(IList), typeof(ListBase), typeof(IList).IsValueType ? Activator.CreateInstance(typeof(IList)) : null, BindingMode.TwoWay, validateValue: null,
            propertyChanged: (bindable, oldValue, newValue) =>
            {
                ListBase listBase = (ListBase)bindable;
                listBase.privateTitlesSource = (IList)newValue;
            }, propertyChanging: null, coerceValue: null, defaultValueCreator: (bindable) =>
            {
                ListBase listBase = (ListBase)bindable;
                return listBase.privateTitlesSource;
            });

        /// <summary>
        /// The source of the titles.
        /// </summary>
        /// <since_tizen> 4 </since_tizen>
        public IList TitlesSource
        {
            get
            {
                return (IList)GetValue(TitlesSourceProperty);
            }
            set
            {
                SetValue(TitlesSourceProperty, value);
            }
        }

        private IList titlesSource;
        private IList privateTitlesSource
        {
            get
            {
                return titlesSource;
            }
            set
            {
                // Null title sources are ignored the same way as null item sources, so the cached
                // titles survive a null assignment.
                if (value != null)
                {
                    titlesSource = value;
                    BindableBridge bridge = GetBridge() as BindableBridge;
                    if (bridge != null)
                    {
                        bridge.TitlesSource = value;
                    }
                }
            }
        }

        /// <summary>
        /// Identifies the GroupDividerEnabled bindable property.
        /// </summary>
        /// <since_tizen> 4 </since_tizen>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty GroupDividerEnabledProperty = BindableProperty.Create("GroupDividerEnabled", typeof(bool), typeof(ListBase), typeof(bool).IsValueType ? Activator.CreateInstance(typeof(bool)) : null, BindingMode.TwoWay, validateValue: null,
            propertyChanged: (bindable, oldValue, newValue) =>
            {
                ListBase listBase = (ListBase)bindable;
                listBase.privateGroupDividerEnabled = (bool)newValue;
            }, propertyChanging: null, coerceValue: null, defaultValueCreator: (bindable) =>
            {
                ListBase listBase = (ListBase)bindable;
                return listBase.privateGroupDividerEnabled;
            });

        /// <summary>
        /// The value of whether the group divider is enabled or not.
        /// </summary>
        /// <since_tizen> 4 </since_tizen>
        public bool GroupDividerEnabled
        {
            get
            {
                return (bool)GetValue(GroupDividerEnabledProperty);
            }
            set
            {
                SetValue(GroupDividerEnabledProperty, value);
            }
        }

        /// <summary>
        /// Forwards to the list's GroupDividerEnabled. The divider's look comes separately through
        /// GroupDividerPropertyMap and the bridge.
        /// </summary>
        private bool privateGroupDividerEnabled
        {
            get
            {
                return listBasePreset.List != null ? listBasePreset.List.GroupDividerEnabled : false;
            }
            set
            {
                if (listBasePreset.List != null)
                {
                    listBasePreset.List.GroupDividerEnabled = value;
                }
            }
        }

        /// <summary>
        /// Identifies the ItemDividerEnabled bindable property.
        /// </summary>
        /// <since_tizen> 4 </since_tizen>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty ItemDividerEnabledProperty = BindableProperty.Create("ItemDividerEnabled", typeof(bool), typeof(ListBase), typeof(bool).IsValueType ? Activator.CreateInstance(typeof(bool)) : null, BindingMode.TwoWay, validateValue: null,
            propertyChanged: (bindable, oldValue, newValue) =>
            {
                ListBase listBase = (ListBase)bindable;
                listBase.privateItemDividerEnabled = (bool)newValue;
            }, propertyChanging: null, coerceValue: null, defaultValueCreator: (bindable) =>
            {
                ListBase listBase = (ListBase)bindable;
                return listBase.privateItemDividerEnabled;
            });

        /// <summary>
        /// The value of whether the item divider is enabled or not.
        /// </summary>
        /// <since_tizen> 4 </since_tizen>
        public bool ItemDividerEnabled
        {
            get
            {
                return (bool)GetValue(ItemDividerEnabledProperty);
            }
            set
            {
                SetValue(ItemDividerEnabledProperty, value);
            }
        }

        /// <summary>
        /// Forwards to the list's ItemDividerEnabled, reading false without a list.
        /// </summary>
        private bool privateItemDividerEnabled
        {
            get
            {
                return listBasePreset.List != null ? listBasePreset.List.ItemDividerEnabled : false;
            }
            set
            {
                if (listBasePreset.List != null)
                {
                    listBasePreset.List.ItemDividerEnabled = value;
                }
            }
        }

        /// <summary>
        /// Identifies the GroupDivider property map bindable property.
        /// </summary>
        /// <since_tizen> 4 </since_tizen>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty GroupDividerPropertyMapProperty = BindableProperty.Create("GroupDividerPropertyMap", typeof(Dictionary<string, object>), typeof(ListBase), typeof(Dictionary<string, object>).IsValueType ? Activator.CreateInstance(typeof(Dictionary<string, object>)) : null, BindingMode.TwoWay, validateValue: null,
            propertyChanged: (bindable, oldValue, newValue) =>
            {
                ListBase listBase = (ListBase)bindable;
                // Forwards the map to privateGroupDividerPropertyMap, which ignores null.
                listBase.privateGroupDividerPropertyMap = (Dictionary<string, object>)newValue;
            }, propertyChanging: null, coerceValue: null, defaultValueCreator: (bindable) =>
            {
                ListBase listBase = (ListBase)bindable;
                return listBase.privateGroupDividerPropertyMap;
            });

        /// <summary>
        /// The property map of the group divider.
        /// </summary>
        /// <since_tizen> 4 </since_tizen>
        public Dictionary<string, object> GroupDividerPropertyMap
        {
            get
            {
                return (Dictionary<string, object>)GetValue(GroupDividerPropertyMapProperty);
            }
            set
            {
                SetValue(GroupDividerPropertyMapProperty, value);
            }
        }

        private Dictionary<string, object> groupDividerPropertyMap = null;

        private Dictionary<string, object> privateGroupDividerPropertyMap
        {
            get
            {
                return groupDividerPropertyMap;
            }
            set
            {
                // Null maps are rejected the same way as null sources, so this property can
                // replace a divider map but never clear it.
                if (value == null)
                {
                    return;
                }

                // The field keeps the caller's dictionary reference, and SetBridge later hands
                // that same reference to a newly installed bridge.
                groupDividerPropertyMap = value;
                BindableBridge bridge = GetBridge() as BindableBridge;
                if (bridge != null)
                {
                    bridge.GroupDividerPropertyMap = value;
                }
            }
        }

        /// <summary>
        /// Identifies the ItemDivider property map bindable property.
        /// </summary>
        /// <since_tizen> 4 </since_tizen>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty ItemDividerPropertyMapProperty = BindableProperty.Create("ItemDividerPropertyMap", typeof(Dictionary<string, object>), typeof(ListBase), typeof(Dictionary<string, object>).IsValueType ? Activator.CreateInstance(typeof(Dictionary<string, object>)) : null, BindingMode.TwoWay, validateValue: null,
            propertyChanged: (bindable, oldValue, newValue) =>
            {
                ListBase listBase = (ListBase)bindable;
                listBase.privateItemDividerPropertyMap = (Dictionary<string, object>)newValue;
            }, propertyChanging: null, coerceValue: null, defaultValueCreator: (bindable) =>
            {
                ListBase listBase = (ListBase)bindable;
                return listBase.privateItemDividerPropertyMap;
            });

        /// <summary>
        /// The property map of the item divider.
        /// </summary>
        /// <since_tizen> 4 </since_tizen>
        public Dictionary<string, object> ItemDividerPropertyMap
        {
            get
            {
                return (Dictionary<string, object>)GetValue(ItemDividerPropertyMapProperty);
            }
            set
            {
                SetValue(ItemDividerPropertyMapProperty, value);
            }
        }

        private Dictionary<string, object> itemDividerPropertyMap = null;

        private Dictionary<string, object> privateItemDividerPropertyMap
        {
            get
            {
                return itemDividerPropertyMap;
            }
            set
            {
                if (value == null)
                {
                    return;
                }

                // Same rule as the group divider map: kept by reference and pushed to a current
                // BindableBridge, with null ignored before this point.
                itemDividerPropertyMap = value;
                BindableBridge bridge = GetBridge() as BindableBridge;
                if (bridge != null)
                {
                    bridge.ItemDividerPropertyMap = value;
                }
            }
        }

        /// <summary>
        /// Read by UpdateLayout only when ExpandingClippingArea is null: true selects the
        /// screen-area expansion and false the fixed expansion.
        /// </summary>
        internal bool expandClippingWidthToUIArea = false;

        /// <summary>
        /// Pixel offsets for that fallback path. They go to the expansion and to shadow placement
        /// without unit conversion, unlike ClippingUnitArea and TouchAreaUnitOffset, which are in
        /// units.
        /// </summary>
        internal Extents clippingPixelOffset = null;

        /// <summary>
        /// Item size handed to a BindableBridge only inside SetBridge; changing it afterwards does
        /// not reach a bridge that is already installed.
        /// </summary>
        internal UnitSize itemSize = null;

        /// <summary>
        /// The mode of receiving touch and hover events
        /// </summary>
        /// <since_tizen> 4 </since_tizen>
        public PointingBehaviorMode PointingBehavior
        {
            get
            {
                // PointingBehavior is not a bindable property. It reads and writes the list
                // directly, reports PointingBehaviorMode.NONE when there is no list, and drops
                // writes in that case.
                return (listBasePreset.List != null) ? listBasePreset.List.PointingBehavior : PointingBehaviorMode.NONE;
            }
            set
            {
                if (listBasePreset.List != null)
                {
                    listBasePreset.List.PointingBehavior = value;
                }
            }
        }

        /// <summary>
        /// The value of whether wheel scroll of mouse is enabled or not.
        /// </summary>
        /// <since_tizen> 4 </since_tizen>
        public bool EnableWheelScroll
        {
            get
            {
                // Also non-bindable, with the same fallbacks: false on read and an ignored write
                // when there is no list.
                if (listBasePreset.List == null)
                {
                    return false;
                }

                return listBasePreset.List.EnableWheelScroll;
            }
            set
            {
                if (listBasePreset.List != null)
                {
                    listBasePreset.List.EnableWheelScroll = value;
                }
            }
        }

        /// <summary>
        /// Construct a new ListBase 
        /// </summary>
        /// <since_tizen> 4 </since_tizen>
        public ListBase(string preset) : base(preset)
        {
            // Initialize subscribes to and attaches parts of the preset's list, so listBasePreset
            // must already be assigned when the base constructor returns.
            Initialize();
        }

        /// <summary>
        /// Fixed expansion: the clip grows past the component's own width by the given pixel
        /// offsets. Example, left to right: Start 20, End 30, MainRoot.PositionX 10 and SizeWidth
        /// 500 give a clip X of -20 - 10 = -30 and a clip width of 500 + 20 + 30 = 550. A null
        /// offset leaves the clip where UpdateLayout placed it.
        /// </summary>
        private void ExpandClippingFixedArea(Extents clippingOffset)
        {
            if (clippingOffset == null)
            {
                return;
            }

            FluxLogger.Info("ClippingOffset:%d, %d, %d, %d", clippingOffset.Start, clippingOffset.End, clippingOffset.Top, clippingOffset.Bottom);

            // In right-to-left direction the End edge is the one subtracted from X, while the
            // width adds both edges either way. With the example above in RTL, the clip X becomes
            // -30 - 10 = -40.
            ushort offsetStart = UIDirection == UIDirection.RTL ? clippingOffset.End : clippingOffset.Start;

            float clipRootPositionX = -offsetStart - listBasePreset.MainRoot.PositionX;

            float clipRootSizeWidth = SizeWidth + clippingOffset.Start + clippingOffset.End;

            ExapndClippingArea(clipRootPositionX, clipRootSizeWidth, clippingOffset);
        }

        /// <summary>
        /// Screen-area expansion: the clip X is MainRoot's absolute X negated, and the width is the
        /// whole UI area width converted from units to pixels. Example: absolute X 120 and a
        /// converted width of 1920 give clip X -120 and width 1920. Here clippingOffset only
        /// affects the vertical extent.
        /// </summary>
        private void ExpandClippingScreenArea(Extents clippingOffset)
        {
            Position2D mainRootAbsolutePosition = GetAbsolutePosition(listBasePreset.MainRoot);

            FluxLogger.Info("PolicyManager.Instance.UIAreaUnitSize:%d, Margin:%d, %d, MainRoot.AbsolutePosition:%d,%d", PolicyManager.Instance.UIAreaUnitSize.Width, (int)PolicyManager.Instance.Margin.X, (int)PolicyManager.Instance.Margin.Y, mainRootAbsolutePosition.X, mainRootAbsolutePosition.Y);

            float clipRootPositionX = -mainRootAbsolutePosition.X;

            float clipRootSizeWidth = DisplayMetrics.Instance.UnitToPixel(PolicyManager.Instance.UIAreaUnitSize.Width);

            ExapndClippingArea(clipRootPositionX, clipRootSizeWidth, clippingOffset);
        }

        /// <summary>
        /// UI-area expansion: like the screen-area case, but inset by the policy margins, adding
        /// Margin.X to the X and taking Margin.X plus Margin.Y off the width. Example: absolute X
        /// 120, margins 60 and 60, and a converted width of 1920 give clip X -60 and width 1800.
        /// </summary>
        private void ExpandClippingUIArea(Extents clippingOffset)
        {
            Position2D mainRootAbsolutePosition = GetAbsolutePosition(listBasePreset.MainRoot);

            FluxLogger.Info("PolicyManager.Instance.UIAreaUnitSize:%d, Margin:%d, %d, MainRoot.AbsolutePosition:%d,%d", PolicyManager.Instance.UIAreaUnitSize.Width, (int)PolicyManager.Instance.Margin.X, (int)PolicyManager.Instance.Margin.Y, mainRootAbsolutePosition.X, mainRootAbsolutePosition.Y);

            float clipRootPositionX = -mainRootAbsolutePosition.X + PolicyManager.Instance.Margin.X;

            float clipRootSizeWidth = DisplayMetrics.Instance.UnitToPixel(PolicyManager.Instance.UIAreaUnitSize.Width) - (PolicyManager.Instance.Margin.X + PolicyManager.Instance.Margin.Y);

            ExapndClippingArea(clipRootPositionX, clipRootSizeWidth, clippingOffset);
        }

        /// <summary>
        /// Shared final step of all three expansions. It places and sizes ClipRoot from the
        /// horizontal values and the vertical offsets, then moves the list by the opposite amounts,
        /// so on each axis the list position plus the clip position stays zero, as UpdateLayout had
        /// set them.
        /// </summary>
        private void ExapndClippingArea(float clipRootPositionX, float clipRootSizeWidth, Extents clippingOffset)
        {
            if (clippingOffset == null)
            {
                // A null offset is treated as zero on every edge so the vertical math below still
                // runs. The fixed expansion returns before reaching here with null, but the screen
                // and UI-area ones do not.
                clippingOffset = new Extents(0, 0, 0, 0);
            }

            listBasePreset.ClipRoot.PositionX = clipRootPositionX;
            // Example: Top 10, Bottom 15, MainRoot.PositionY 8 and SizeHeight 300 give clip Y -18
            // and clip height 325, and the list Y becomes 18.
            listBasePreset.ClipRoot.PositionY = -clippingOffset.Top - listBasePreset.MainRoot.PositionY;
            listBasePreset.ClipRoot.SizeWidth = clipRootSizeWidth;
            listBasePreset.ClipRoot.SizeHeight = SizeHeight + clippingOffset.Top + clippingOffset.Bottom;

            // The list is shifted back by the clip's X so the two cancel; in the fixed example,
            // clip X -30 gives list X 30.
            listBasePreset.List.PositionX = -clipRootPositionX;
            listBasePreset.List.PositionY = clippingOffset.Top + listBasePreset.MainRoot.PositionY;
        }

        /// <summary>
        /// Sums Position2D from the view up through each parent that is a View, stopping at the
        /// first parent that is not. The result is therefore measured in the coordinate space of
        /// the topmost View's parent.
        /// </summary>
        private Position2D GetAbsolutePosition(FluxView view)
        {
            Position2D absolutePosition = new Position2D(0, 0);

            View targetView = view;
            while (targetView != null)
            {
                absolutePosition += targetView.Position2D;

                targetView = targetView.GetParent() as View;
            }

            return absolutePosition;
        }

        /// <summary>
        /// Places the list's scroll bar and shadows again after its layout manager turned to
        /// another orientation.
        /// </summary>
        protected void UpdateOrientation(int orientation)
        {
            // Both calls run whatever the orientation value is, placing the scroll bar and shadows
            // again from the list's current state; with no list nothing happens.
            listBasePreset.List?.UpdateScrollBar();
            listBasePreset.List?.UpdateScrollShadow();
        }

        /// <summary>
        /// Applies the ExpandingClippingArea settings. ClippingUnitArea is converted from units to
        /// pixels edge by edge, ExpandingType chooses the expansion, and the shadows are then
        /// placed for the same offsets.
        /// </summary>
        private void ExpandClippingArea()
        {
            Extents clippingOffset = null;

            // With no type set there is no expansion and no shadow update, even when
            // ClippingUnitArea is filled in, so the clip stays where UpdateLayout set it.
            if (string.IsNullOrEmpty(ExpandingClippingArea.ExpandingType))
            {
                return;
            }

            if (ExpandingClippingArea.ClippingUnitArea != null)
            {
                // Each edge is converted to pixels separately and cast to ushort for the Extents
                // constructor. A null ClippingUnitArea leaves clippingOffset null, which the fixed
                // case treats as nothing to do.
                clippingOffset = new Extents((ushort)DisplayMetrics.Instance.UnitToPixel((int)ExpandingClippingArea.ClippingUnitArea.Start),
                                             (ushort)DisplayMetrics.Instance.UnitToPixel((int)ExpandingClippingArea.ClippingUnitArea.End),
                                             (ushort)DisplayMetrics.Instance.UnitToPixel((int)ExpandingClippingArea.ClippingUnitArea.Top),
                                             (ushort)DisplayMetrics.Instance.UnitToPixel((int)ExpandingClippingArea.ClippingUnitArea.Bottom));
            }

            // The comparisons are ordinal and case-sensitive, so "fixed" matches no branch. A type
            // that selects no expansion call, "ScreenAreaRightOnly" included, leaves the clip
            // untouched and runs only the shadow update.
            if (ExpandingClippingArea.ExpandingType.Equals("Fixed"))
            {
                ExpandClippingFixedArea(clippingOffset);
            }
            else if (ExpandingClippingArea.ExpandingType.Equals("ScreenArea"))
            {
                ExpandClippingScreenArea(clippingOffset);
            }
            else if (ExpandingClippingArea.ExpandingType.Equals("UIArea"))
            {
                ExpandClippingUIArea(clippingOffset);
            }
            else if (ExpandingClippingArea.ExpandingType.Equals("ScreenAreaRightOnly"))
            {

            }

            UpdateScrollShadowPositionBasedClippingArea(clippingOffset);
        }

        /// <summary>
        /// Entry point from UpdateLayout. A non-null ExpandingClippingArea takes precedence and
        /// both arguments are ignored. Otherwise the boolean picks the screen-area or fixed
        /// expansion with pixel offsets. The UI-area expansion can be reached only through
        /// ExpandingClippingArea.
        /// </summary>
        protected void ExpandClippingArea(bool expandClippingWidthToUIArea = false, Extents clippingOffset = null)
        {
            if (ExpandingClippingArea !=null)
            {
                ExpandClippingArea();
                return;
            }

            // Convert.ToInt32 writes the flag to the log as 1 or 0.
            FluxLogger.Info("[" + ID + "] " + Name + " ExpandClippingWidthToUIArea:" + Convert.ToInt32(expandClippingWidthToUIArea));
            if (expandClippingWidthToUIArea)
            {
                ExpandClippingScreenArea(clippingOffset);
            }
            else
            {
                // With a null offset the fixed expansion does nothing, so the default arguments
                // leave the clip exactly where UpdateLayout placed it.
                ExpandClippingFixedArea(clippingOffset);
            }

            UpdateScrollShadowPositionBasedClippingArea(clippingOffset);
        }

        /// <summary>
        /// Lines the two scroll shadows up with the list inside the enlarged clip, touching only
        /// the axis across the scroll direction. A horizontal list gets shadows as tall as the
        /// component and moved down by Top. A vertical list gets shadows as wide as the component
        /// and moved right by Start. A null offset, or any other orientation, leaves the shadows
        /// alone.
        /// </summary>
        private void UpdateScrollShadowPositionBasedClippingArea(Extents clippingOffset)
        {
            if (clippingOffset != null)
            {
                // -1 is used when there is no list or no layout manager.
                int scrollLayoutOrientation = listBasePreset.List?.GetLayoutManager()?.GetOrientation() ?? -1;
                if (scrollLayoutOrientation == OrientationHelper.HORIZONTAL)
                {
                    if (listBasePreset.ScrollShadow1 != null)
                    {
                        listBasePreset.ScrollShadow1.SizeHeight = SizeHeight;
                        listBasePreset.ScrollShadow1.PositionY = clippingOffset.Top;
                    }
                    if (listBasePreset.ScrollShadow2 != null)
                    {
                        listBasePreset.ScrollShadow2.SizeHeight = SizeHeight;
                        listBasePreset.ScrollShadow2.PositionY = clippingOffset.Top;
                    }
                }
                else if (scrollLayoutOrientation == OrientationHelper.VERTICAL)
                {
                    if (listBasePreset.ScrollShadow1 != null)
                    {
                        listBasePreset.ScrollShadow1.SizeWidth = SizeWidth;
                        listBasePreset.ScrollShadow1.PositionX = clippingOffset.Start;
                    }
                    if (listBasePreset.ScrollShadow2 != null)
                    {
                        listBasePreset.ScrollShadow2.SizeWidth = SizeWidth;
                        listBasePreset.ScrollShadow2.PositionX = clippingOffset.Start;
                    }
                }
            }
        }

        /// <summary>
        /// Measures how far the list sits from each edge of the component, using MainRoot's
        /// position and the size difference. Each gap can be grown by TouchAreaUnitOffset, and the
        /// four gaps are then handed to the list as TouchAreaOffset. Example: MainRoot at (10, 8),
        /// a 500 by 300 component and a 460 by 280 list give Start 10, End 30, Top 8 and Bottom 12.
        /// </summary>
        private void ExpandTouchArea()
        {
            // The ushort casts expect each gap to fall within 0 to 65535, which holds while the
            // list lies inside the component at MainRoot's position. The list and MainRoot are
            // used without null checks; UpdateLayout, the only caller, checks them first.
            Extents area = new Extents((ushort)listBasePreset.MainRoot.PositionX, (ushort)(SizeWidth - listBasePreset.List.SizeWidth - listBasePreset.MainRoot.PositionX), (ushort)listBasePreset.MainRoot.PositionY, (ushort)(SizeHeight - listBasePreset.List.SizeHeight - listBasePreset.MainRoot.PositionY));
            if (TouchAreaUnitOffset != null)
            {
                // TouchAreaUnitOffset is in units, so each edge is converted before it is added;
                // with no offset set, the area is just the gaps around the list.
                area.Start += (ushort)DisplayMetrics.Instance.UnitToPixel((int)TouchAreaUnitOffset.Start);
                area.End += (ushort)DisplayMetrics.Instance.UnitToPixel((int)TouchAreaUnitOffset.End);
                area.Top += (ushort)DisplayMetrics.Instance.UnitToPixel((int)TouchAreaUnitOffset.Top);
                area.Bottom += (ushort)DisplayMetrics.Instance.UnitToPixel((int)TouchAreaUnitOffset.Bottom);
            }

            // The left and top gaps are negated, the right and bottom ones stay positive, and they
            // are passed in the order start, end, bottom, top. With the example above the offset
            // is (-10, 30, 12, -8).
            listBasePreset.List.TouchAreaOffset = new Offset(-area.Start, (int)area.End, (int)area.Bottom, -area.Top);
        }

        /// <summary>
        /// Internal pass-through to the list's TextEnlargeEnabled, with the same no-list handling
        /// as the public flags but no bindable property.
        /// </summary>
        internal bool TextEnlargeEnabled
        {
            get
            {
                return listBasePreset.List == null ? false : listBasePreset.List.TextEnlargeEnabled;
            }
            set
            {
                if (listBasePreset.List != null)
                {
                    listBasePreset.List.TextEnlargeEnabled = value;
                }
            }
        }

        /// <summary>
        /// Connects the component to the preset's list. It subscribes the two forwarding handlers
        /// that Dispose removes later, gives the list both scroll shadows and the scroll bar, and
        /// turns on hover input when the preset enables the mouse arrow. With no list none of this
        /// happens, and this component's two events never fire.
        /// </summary>
        private void Initialize()
        {
            if (listBasePreset.List != null)
            {
                listBasePreset.List.ItemClickEvent += OnListItemClickEvent;
                listBasePreset.List.ListEvent += OnListEvent;

                // The shadows and bar are attached as the preset created them;
                // EnableScrollBarTouchable later swaps the bar through the same AttachScrollBar
                // call.
                listBasePreset.List.AttachShadow1(listBasePreset.ScrollShadow1);
                listBasePreset.List.AttachShadow2(listBasePreset.ScrollShadow2);
                listBasePreset.List.AttachScrollBar(listBasePreset.ScrollBar);

                FluxLogger.Info("[MouseArrow]{" + ID + "}+{" + Name + "} listBasePreset.MouseArrowEnabled={" + (listBasePreset.MouseArrowEnabled ? 1 : 0) + "}(1:EnableHover, 0:not EnableHover)");

                if (listBasePreset.MouseArrowEnabled)
                {
                    // Hover input is switched on together with LeaveRequired, which in NUI also
                    // delivers a leave event when the pointer moves out of the view; Dispose turns
                    // the hover input off again.
                    InputEnabler["Hover"] = true;
                    LeaveRequired = true;
                }
            }
        }

        /// <summary>
        /// Passes the state of the first hover point to the list and returns false, so the event is
        /// not reported as consumed here.
        /// </summary>
        internal override bool OnHovered(object source, View.HoverEventArgs e)
        {
            listBasePreset.List?.HandleHoveredEvent(e.Hover.GetState(0));
            return false;
        }

        /// <summary>
        /// Copies the inner list's click arguments field by field into this component's own
        /// ItemClickEventArgs, then raises ItemClickEvent with this component, not the inner list,
        /// as sender.
        /// </summary>
        private void OnListItemClickEvent(object sender, ScrollableBase.ItemClickEventArgs e)
        {
            ItemClickEventArgs args = new ItemClickEventArgs()
            {
                Type = e.Type,
                GroupIndex = e.GroupIndex,
                ItemIndex = e.ItemIndex,
                ItemView = e.ItemView,
            };

            this.clickEventHandlers?.Invoke(this, args);
        }

        /// <summary>
        /// Turns an inner list event into a ListEvent: the code is cast by number to ListEventType,
        /// the first four params and first two data entries are copied into the fresh arrays, and
        /// this component is the sender.
        /// </summary>
        private void OnListEvent(object sender, ScrollableBase.ListEventArgs e)
        {
            ListEventArgs args = new ListEventArgs()
            {
                EventType = (ListEventType)e.EventType
            };

            // Copies exactly four entries, the size of ListEventArgs.param; the inner event must
            // carry at least four, or indexing throws.
            for (int i = 0; i < 4; i++)
            {
                args.param[i] = e.param[i];
            }

            // Data entries are copied as references, so the objects in them are shared with the
            // inner event.
            args.data[0] = e.data[0];
            args.data[1] = e.data[1];

            this.listEventHandlers?.Invoke(this, args);
        }

        /// <summary>
        /// Set the bridge to provide the data for the list on the UI.
        /// </summary>
        /// <since_tizen> 4 </since_tizen>
        public void SetBridge(Bridge bridge)
        {
            // Before installing a bridge, replays every value that was cached while no bridge
            // existed, so properties set earlier are not lost. Cached nulls are skipped, which
            // leaves a bridge's own template or source in place. A bridge that is not a
            // BindableBridge goes to the list unchanged.
            BindableBridge bindableBridge = bridge as BindableBridge;
            if (bindableBridge != null)
            {
                // itemSize reaches a bridge only here.
                if (itemSize != null)
                {
                    bindableBridge.ItemSize = itemSize;
                }

                if (itemTemplate != null)
                {
                    bindableBridge.ItemTemplate = itemTemplate;
                }

                if (itemsSource != null)
                {
                    bindableBridge.ItemsSource = itemsSource;
                }

                if (titleTemplate != null)
                {
                    bindableBridge.TitleTemplate = titleTemplate;
                }

                if (titlesSource != null)
                {
                    bindableBridge.TitlesSource = titlesSource;
                }

                if (groupDividerPropertyMap != null)
                {
                    bindableBridge.GroupDividerPropertyMap = groupDividerPropertyMap;
                }

                if (itemDividerPropertyMap != null)
                {
                    bindableBridge.ItemDividerPropertyMap = itemDividerPropertyMap;
                }
            }

            // The list receives the bridge after it has been filled in; a null bridge is passed on
            // too.
            listBasePreset.List?.SetBridge(bridge);
        }

        /// <summary>
        /// Get the current bridge used by the list.
        /// </summary>
        /// <since_tizen> 4 </since_tizen>
        public Bridge GetBridge()
        {
            // Returns null when there is no list; the private setters rely on that to skip pushing
            // values.
            return listBasePreset.List?.GetBridge();
        }

        /// <summary>
        /// Set the input focus to the item in which view belongs
        /// Please caution whether the item view is in the range of ListView-object
        /// </summary>
        /// <since_tizen> 4 </since_tizen>
        public void SetFocusTo(int groupIndex, int itemIndex)
        {
            // The indices go to the list without being checked here.
            listBasePreset.List?.SetFocusTo(groupIndex, itemIndex);
        }

        /// <summary>
        /// Scroll to the item in which view belongs
        /// </summary>
        /// <since_tizen> 4 </since_tizen>
        public void ScrollTo(int groupIndex, int itemIndex)
        {
            // Also unchecked; with no list the call does nothing.
            listBasePreset.List?.ScrollTo(groupIndex, itemIndex);
        }

        /// <summary>
        /// Return the Index of item which has input focus 
        /// </summary>
        /// <since_tizen> 4 </since_tizen>
        public void GetFocusedItemIndex(out int groupIndex, out int itemIndex)
        {
            // Both outputs start at -1, which is still the result when there is no list; otherwise
            // the list overwrites them through ref parameters. ClearRecyclerPool takes a pair with
            // neither index -1 to mean that the list holds focus.
            groupIndex = -1;
            itemIndex = -1;

            listBasePreset.List?.GetFocusItemIndex(ref groupIndex, ref itemIndex);
        }

        /// <summary>
        /// Gets an offset of item.
        /// It can not have proper value if groupIndex & itemIndex is not valid
        /// Please caution whether the item view is in the range of listview-object
        /// </summary>
        /// <since_tizen> 4 </since_tizen>
        public int GetItemOffset(int groupIndex, int itemIndex)
        {
            // 0 is returned when there is no list, and it may also be a real offset, so on its own
            // it does not show whether the list exists.
            return listBasePreset.List != null ? listBasePreset.List.GetItemOffset(groupIndex, itemIndex) : 0;
        }

        /// <summary>
        /// Return the Index of item in which input widget belongs
        /// </summary>
        /// <since_tizen> 4 </since_tizen>
        public void GetChildIndex(Component child, out int groupIndex, out int itemIndex)
        {
            // Same -1 defaults as GetFocusedItemIndex, then filled in by the list through ref
            // parameters for the given child.
            groupIndex = -1;
            itemIndex = -1;

            listBasePreset.List?.GetChildIndex(child, ref groupIndex, ref itemIndex);
        }

        /// <summary>
        /// Gets the view for display at certain group index and item index on screen
        /// Please caution whether the item view is in the range of listview-object
        /// </summary>
        /// <since_tizen> 4 </since_tizen> 
        public Component GetLoadedItemView(int groupIndex, int itemIndex)
        {
            // Null when there is no list; otherwise whatever view the list has loaded for those
            // indices.
            return listBasePreset.List?.GetLoadedItemView(groupIndex, itemIndex);
        }

        /// <summary>
        /// Gets all of the views at current screen which added on listview.
        /// </summary>
        /// <returns>List of view which is being displayed on screen.</returns>
        /// <since_tizen> 4 </since_tizen> 
        public List<Item> GetLoadedItems()
        {
            // Builds a new list of new Item objects on every call, so changing the result does not
            // affect the inner list. The result is empty when there is no list or child helper.
            List<Item> itemList = new List<Item>();

            ChildHelper childHelper = listBasePreset.List?.GetChildHelper();
            if (childHelper != null)
            {
                int childCount = childHelper.GetChildCount();

                for (int i = 0; i < childCount; i++)
                {
                    ScrollableItem item = childHelper.GetChildAt(i);
                    // Only children of type TYPE_ITEM_VIEW are reported; null children and every
                    // other item type are skipped, so the result can be shorter than
                    // GetChildCount.
                    if (item == null || item.ItemType != ScrollableItem.Type.TYPE_ITEM_VIEW)
                    {
                        continue;
                    }

                    Item newItem = new Item()
                    {
                        ItemView = item.ItemView,
                        GroupIndex = item.GroupIndex,
                        ItemIndex = item.ItemIndex
                    };

                    itemList.Add(newItem);
                }
            }

            return itemList;
        }

        /// <summary>
        /// Gets the screen position(x, y) of displayed view at certain group index and certain item index
        /// Please caution whether the position of item view is on the screen
        /// </summary>
        /// <since_tizen> 4 </since_tizen>
        public UnitPosition GetItemScreenPosition(int groupIndex, int itemIndex)
        {
            if (listBasePreset.List != null)
            {
                // The list reports pixels. Each coordinate is truncated to int and converted to
                // units. Null is returned when there is no list, and GetItemScreenPosition2D
                // returns the same position without conversion.
                var resultPos = listBasePreset.List.GetItemScreenPosition(groupIndex, itemIndex);
                UnitPosition ret = new UnitPosition(0, 0)
                {
                    X = DisplayMetrics.Instance.PixelToUnit((int)resultPos.X),
                    Y = DisplayMetrics.Instance.PixelToUnit((int)resultPos.Y)
                };

                return ret;
            }

            return null;
        }

        /// <summary>
        /// Gets the screen position(x, y) of displayed view at certain group index and certain item index
        /// Please caution whether the position of item view is on the screen
        /// </summary>
        /// <since_tizen> 4 </since_tizen>
        public Vector2 GetItemScreenPosition2D(int groupIndex, int itemIndex)
        {
            // Raw pixel position from the list, or null without a list.
            return listBasePreset.List?.GetItemScreenPosition(groupIndex, itemIndex);
        }

        /// <summary>
        /// Indicates if the item is located at the head of the list.
        /// </summary>
        /// <since_tizen> 4 </since_tizen>
        public bool IsFirst(int groupIndex, int itemIndex)
        {
            // Only a bridge with at least one group is needed. It does not check that group 0 has
            // items, so (0, 0) reports true even for an empty first group.
            Bridge bridge = listBasePreset.List?.GetBridge();
            if (bridge != null && bridge.GetGroupCount() > 0)
            {
                return groupIndex == 0 && itemIndex == 0;
            }

            return false;
        }

        /// <summary>
        /// Indicates if the item is located at the end of the list.
        /// </summary>
        /// <since_tizen> 4 </since_tizen>
        public bool IsLast(int groupIndex, int itemIndex)
        {
            // Example: with 3 groups and 5 items in group 2, only (2, 4) is last. Because of &&,
            // GetItemCount is called only once groupIndex already equals the last group.
            Bridge bridge = listBasePreset.List?.GetBridge();
            if (bridge != null && bridge.GetGroupCount() > 0)
            {
                return (groupIndex == bridge.GetGroupCount() - 1 && itemIndex == bridge.GetItemCount(groupIndex) - 1);
            }

            return false;
        }

        /// <summary>
        /// Scroll to the previous page of currently visible items.
        /// </summary>
        /// <since_tizen> 4 </since_tizen>
        public bool MovePreviousPage()
        {
            // PageMove(false) goes back and PageMove(true) goes forward; the result is the list's,
            // or false without a list.
            return listBasePreset.List != null ? listBasePreset.List.PageMove(false) : false;
        }

        /// <summary>
        /// Scroll to the next page of currently visible items.
        /// </summary>
        /// <since_tizen> 4 </since_tizen>
        public bool MoveNextPage()
        {
            return listBasePreset.List != null ? listBasePreset.List.PageMove(true) : false;
        }

        /// <summary>
        /// UpdateLayout will be called when MeasureChildren and ArrangeChildren.
        /// </summary>
        /// <since_tizen> 4 </since_tizen>
        public override void UpdateLayout()
        {
            // The base layout runs first, so SizeWidth and SizeHeight are current before they size
            // the clip.
            base.UpdateLayout();

            FluxLogger.Fatal("--------------, name = %s, w = %d, h = %d", Name, (int)SizeWidth, (int)SizeHeight);

            // The new BindableBridge goes through SetBridge, which replays the cached template,
            // sources, maps and itemSize onto it. A cached source without a template does not
            // trigger this.
            if (listBasePreset.List?.GetBridge() == null && itemTemplate != null)
            {
                // when SetBridge was not called until OnCreate, if you create listview with template, bridge was created automatically
                SetBridge(new BindableBridge());
            }

            // All three preset views are needed; if any is missing, the list is not placed,
            // clipped or given a margin here.
            if (listBasePreset.MainRoot != null && listBasePreset.ClipRoot != null && listBasePreset.List != null)
            {
                // ClipRoot is first reset to exactly the component's bounds, countering MainRoot's
                // offset, and the list takes MainRoot's position and size. Every pass starts from
                // this baseline, so expansions from earlier passes do not add up.
                listBasePreset.ClipRoot.PositionX = -listBasePreset.MainRoot.PositionX;
                listBasePreset.ClipRoot.PositionY = -listBasePreset.MainRoot.PositionY;
                listBasePreset.ClipRoot.SizeWidth = SizeWidth;
                listBasePreset.ClipRoot.SizeHeight = SizeHeight;

                listBasePreset.List.PositionX = listBasePreset.MainRoot.PositionX;
                listBasePreset.List.PositionY = listBasePreset.MainRoot.PositionY;
                listBasePreset.List.Size2D = listBasePreset.MainRoot.Size2D;

                // Uses ExpandingClippingArea if it is set, otherwise these two fields.
                ExpandClippingArea(expandClippingWidthToUIArea, clippingPixelOffset);

                // Runs after the list has taken MainRoot's size, because the gaps are measured
                // from it.
                ExpandTouchArea();

                // The margin is the list's inset inside ClipRoot, in units: the left is its X, and
                // the right is the clip width minus the list width minus X, likewise vertically.
                // Example: X 30, list width 500 and clip width 550 give left 30 and right 20. This
                // replaces any margin that Padding set.
                listBasePreset.List.Margin = new Extents((ushort)listBasePreset.List.UnitPositionX,
                                                         (ushort)(listBasePreset.ClipRoot.UnitSizeWidth - listBasePreset.List.UnitSizeWidth - listBasePreset.List.UnitPositionX),
                                                         (ushort)listBasePreset.List.UnitPositionY,
                                                         (ushort)(listBasePreset.ClipRoot.UnitSizeHeight - listBasePreset.List.UnitSizeHeight - listBasePreset.List.UnitPositionY));
                // The list lays itself out only after its position, size, clip, touch area and
                // margin are all set.
                listBasePreset.List.UpdateLayout();
            }
        }

        /// <summary>
        /// Receives the preset the component is built from. A null preset, or one that is not a
        /// ListPresetBase, throws ArgumentNullException with the preset in the message.
        /// </summary>
        internal override void InitializeComponent(PresetBase preset)
        {
            listBasePreset = preset as ListPresetBase;
            if (listBasePreset == null)
            {
                throw new ArgumentNullException("preset was wrong : " + preset);
            }
        }

        /// <summary>
        /// Fined the first visible item from the visible screen's center in vertical
        /// or center in left. if can't fined, find the center in right.
        /// </summary>
        /// <since_tizen> 4 </since_tizen>
        public void GetFirstVisibleItem(out int groupIndex, out int itemIndex, out Component itemView)
        {
            // All four visible-item queries share this shape: the layout manager finds the item,
            // and when there is no list, no manager or no match, the outputs are -1, -1 and null.
            ScrollableLayoutManager scrollableLayoutManager = listBasePreset.List?.GetLayoutManager();
            ScrollableItem scrollableItem = (scrollableLayoutManager != null) ? scrollableLayoutManager.FindFirstVisibleItem() : null;

            groupIndex = scrollableItem?.GroupIndex ?? -1;
            itemIndex = scrollableItem?.ItemIndex ?? -1;
            itemView = scrollableItem?.ItemView;
        }

        /// <summary>
        /// Fined the first visible item from the visible screen's center in vertical
        /// or center in left. if can't fined, find the center in right.
        /// </summary>
        /// <since_tizen> 4 </since_tizen>
        public void GetFirstCompleteVisibleItem(out int groupIndex, out int itemIndex, out Component itemView)
        {
            // Same as GetFirstVisibleItem, but asks the manager for an item that is completely
            // visible.
            ScrollableLayoutManager scrollableLayoutManager = listBasePreset.List?.GetLayoutManager();
            ScrollableItem scrollableItem = (scrollableLayoutManager != null) ? scrollableLayoutManager.FindFirstCompleteVisibleItem() : null;

            groupIndex = scrollableItem?.GroupIndex ?? -1;
            itemIndex = scrollableItem?.ItemIndex ?? -1;
            itemView = scrollableItem?.ItemView;
        }

        /// <summary>
        /// Fined the last visible item from the visible screen's center in vertical 
        /// or center in right. if can't fined, find the center in left.
        /// </summary>
        /// <since_tizen> 4 </since_tizen>
        public void GetLastVisibleItem(out int groupIndex, out int itemIndex, out Component itemView)
        {
            // Same shape, asking the manager for the last visible item.
            ScrollableLayoutManager scrollableLayoutManager = listBasePreset.List?.GetLayoutManager();
            ScrollableItem scrollableItem = (scrollableLayoutManager != null) ? scrollableLayoutManager.FindLastVisibleItem() : null;

            groupIndex = scrollableItem?.GroupIndex ?? -1;
            itemIndex = scrollableItem?.ItemIndex ?? -1;
            itemView = scrollableItem?.ItemView;
        }

        /// <summary>
        /// Fined the last visible item from the visible screen's center in vertical 
        /// or center in right. if can't fined, find the center in left.
        /// </summary>
        /// <since_tizen> 4 </since_tizen>
        public void GetLastCompleteVisibleItem(out int groupIndex, out int itemIndex, out Component itemView)
        {
            // Same shape, asking the manager for the last completely visible item.
            ScrollableLayoutManager scrollableLayoutManager = listBasePreset.List?.GetLayoutManager();
            ScrollableItem scrollableItem = (scrollableLayoutManager != null) ? scrollableLayoutManager.FindLastCompleteVisibleItem() : null;

            groupIndex = scrollableItem?.GroupIndex ?? -1;
            itemIndex = scrollableItem?.ItemIndex ?? -1;
            itemView = scrollableItem?.ItemView;
        }

        /// <summary>
        /// Finds the neighbored FluxView of originView in dirction.
        /// </summary>
        /// <since_tizen> 4 </since_tizen>
        public View GetNextFocusableFluxView(View originView, View.FocusDirection direction)
        {
            // Passes the first child as the starting view, so the component must have at least one
            // child, or indexing Children throws.
            return AutoFocusAlgorithm.Instance.FindFocusableSiblingsFluxView(Children[0], direction, originView);
        }

        /// <summary>
        /// Clear recycled view pool.
        /// </summary>
        /// <since_tizen> 4 </since_tizen>
        public void ClearRecyclerPool()
        {
            // Refuses to clear while the list reports a focused item, that is, when neither index
            // is -1. With no list the indices stay -1 and the clear chain below does nothing.
            int groupIndex, itemIndex;
            GetFocusedItemIndex(out groupIndex, out itemIndex);
            if (groupIndex != -1 && itemIndex != -1)
            {
                throw new InvalidOperationException("User cann't clear recycler pool when list keep the focus.");
            }

            // Any link in the chain may be null, and it stops without error at the first one that
            // is.
            listBasePreset.List?.GetRecycler()?.GetRecycledViewPool()?.Clear();
        }

        /// <summary>
        /// when focus is gained, focus by alias is checked.
        /// </summary>
        /// <since_tizen> 4 </since_tizen>
        public override void OnFocusGained()
        {
            // The base handling runs first, then the list restores its own focus.
            base.OnFocusGained();
            listBasePreset.List?.RestoreFocus();
        }

        /// <summary>
        /// Dispose ListBase and all children on it.
        /// </summary>
        /// <param name="type">DisposeTypes</param>
        /// <since_tizen> 4 </since_tizen>
        protected override void Dispose(DisposeTypes type)
        {
            // A second Dispose returns at once, so the handlers are removed and the preset cleared
            // only once.
            if (disposed)
            {
                return;
            }

            // Handlers and hover are undone only on explicit disposal; an implicit one goes
            // straight to the base.
            if (type == DisposeTypes.Explicit)
            {
                //dispose managed object
                if (listBasePreset.List != null)
                {
                    // Removes the handlers Initialize added, so the inner list no longer calls
                    // into this component.
                    listBasePreset.List.ItemClickEvent -= OnListItemClickEvent;
                    listBasePreset.List.ListEvent -= OnListEvent;

                    // Turns off the hover input Initialize may have turned on; this runs whenever
                    // a list exists, whether or not hover was enabled.
                    InputEnabler["Hover"] = false;
                }
            }

            //Release your own unmanaged resources here.
            //You should not access any managed member here except static instance.
            //because the execution order of Finalizes is non-deterministic.

            base.Dispose(type);
            // Cleared after the base disposal; from here on, any member that reads listBasePreset
            // throws NullReferenceException.
            listBasePreset = null;
        }
    }
}
