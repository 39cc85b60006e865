/*
 * Shows a focusable banner that scrolls one full-size item at a time, with optional left and right
 * arrows, a pagination indicator and an optional header on its own window layer. Items go into a
 * bridge object, and the FullBannerView built on that bridge owns the focused index. Key presses,
 * arrow executes and auto-scroll timer ticks all take the same path: CanMoveFocus checks the move,
 * the view moves focus, and then the arrows, the pagination and FocusChangedEvent are refreshed in
 * that order. Public bindable properties forward to private setter properties, which apply each
 * value to the view or to the preset's "FullBannerLayout" element. Both constructors run
 * Initialize, which builds the view and throws if the preset has no "BannerView" layout.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.NUI.Binding;

namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// FullBanner layout.
    /// </summary>
    /// <since_tizen> 11 </since_tizen>
    /// <feature>http://tizen.org/feature/tv.ux.component</feature>
    public class FullBanner : BannerBase
    {
        /// <summary>
        /// Backing flag for auto scroll, changed only through privateEnableAutoScroll so that the
        /// timer is started or stopped with it. Initialize sets it to false.
        /// </summary>
        private bool enableAutoScroll;
        /// <summary>
        /// Created on demand by SetAutoScrollTimer the first time auto scroll is on. Dispose
        /// unhooks its Tick handler before destroying it.
        /// </summary>
        private Timer autoScrollTimer;
        /// <summary>
        /// Delegate behind FocusChangedEvent. SendFocusChangedEvent invokes it with the view's
        /// focused index as the argument.
        /// </summary>
        private EventHandler<int> focusChangedEventHandler;

        /// <summary>
        /// Events to know focused item changed.
        /// </summary>
        /// <since_tizen> 11 </since_tizen>
        public event EventHandler<int> FocusChangedEvent
        {
            add
            {
                focusChangedEventHandler += value;
            }
            remove
            {
                focusChangedEventHandler -= value;
            }
        }

        /// <summary>
        /// The header, its root layout and its layer are created together by CreatefloatingHeader
        /// and destroyed together in Dispose.
        /// </summary>
        private RootLayout headerRootLayout = null;
        private Header floatingHeader = null;
        private Layer headerLayer = null;
        /// <summary>
        /// Starts as true. Because ArrowEnabledProperty's default value creator reads this field,
        /// ArrowEnabled returns true before it is ever set.
        /// </summary>
        private bool arrowEnabled = true;
        /// <summary>
        /// Set while the pointer hovers over the banner with arrows disabled, so hovering shows the
        /// arrows anyway. It is cleared on hover Leave.
        /// </summary>
        private bool forceArrowEnabled = false;
        /// <summary>
        /// Auto-scroll period passed to the NUI Timer, in milliseconds (3000 ms, so one move every
        /// three seconds).
        /// </summary>
        private readonly uint autoScrollTimerInterval = 3000;
        /// <summary>
        /// Holds the items. The same instance is handed to FullBannerView, so item counts read here
        /// and in the view come from one source.
        /// </summary>
        private readonly BasicBannerBridge bannerBridge = new BasicBannerBridge();
        private FullBannerView bannerView = null;
        /// <summary>
        /// Fixed at construction. When true, UpdateArrowVisible does nothing and CanMoveFocus
        /// allows every move.
        /// </summary>
        private readonly bool loopingMode = false;
        private FrameImageBox arrowLeft = null;
        private FrameImageBox arrowRight = null;
        /// <summary>
        /// Arrows that are fading out and must be hidden once the animator raises Finished.
        /// </summary>
        private HashSet<Component> arrowsToHide = null;
        private FluxAnimationPlayer arrowAnimator = null;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="preset">Preset string.</param>
        /// <since_tizen> 11 </since_tizen>
        public FullBanner(string preset = "P_FullBanner_01") : base(preset)
        {
            // Initialize must run in the constructor because every other member relies on
            // bannerView, which it creates.
            Initialize();
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="looping">Whether infinite scroll is enabled.</param>
        /// <param name="preset">Preset string.</param>
        /// <since_tizen> 11 </since_tizen>
        public FullBanner(bool looping, string preset = "P_FullBanner_01") : base(preset)
        {
            // Set before Initialize because Initialize passes the mode to the FullBannerView
            // constructor.
            loopingMode = looping;
            Initialize();
        }

        /// <summary>
        /// Add item.
        /// </summary>
        /// <param name="item">Item to add.</param>
        /// <since_tizen> 11 </since_tizen>
        public override void AddItem(ComponentBase item)
        {
            // Without a view, the item is dropped silently.
            if (bannerView == null || bannerBridge == null) return;

            // Both the item and its button are made non-focusable, so key focus stays on the
            // banner itself and OnKeyEvent keeps receiving Left and Right.
            var bannerItem = item as IBannerItem;
            if (bannerItem != null)
            {
                var button = bannerItem.GetButton();
                if (button != null) button.Focusable = false;
            }
            item.Focusable = false;

            bannerBridge.AddItem(item);
            // Sets the view's ItemChanged flag, as the size and direction handlers also do before
            // they call UpdateLayout.
            bannerView.ItemChanged = true;
        }

        /// <summary>
        /// Insert item at specified index.
        /// </summary>
        /// <param name="index">The insert position.</param>
        /// <param name="item">Item to insert.</param>
        /// <since_tizen> 11 </since_tizen>
        public void InsertItem(int index, ComponentBase item)
        {
            // A negative index is ignored. An index equal to the count still goes to the bridge's
            // InsertItem, and a larger one appends. For example, with 3 items, index 3 is inserted
            // through the bridge, while index 5 goes through AddItem.
            if (bannerView == null || bannerBridge == null || index < 0) return;
            if (index > bannerBridge.GetItemCount())
            {
                AddItem(item);
                return;
            }

            // Same focus handling as AddItem, so inserted items also leave key focus on the
            // banner.
            var bannerItem = item as IBannerItem;
            if (bannerItem != null)
            {
                var button = bannerItem.GetButton();
                if (button != null) button.Focusable = false;
            }
            item.Focusable = false;

            bannerBridge.InsertItem(index, item);
            bannerView.ItemChanged = true;
        }

        /// <summary>
        /// Remove item
        /// </summary>
        /// <param name="item">Item to remove.</param>
        /// <since_tizen> 11 </since_tizen>
        public override void RemoveItem(ComponentBase item)
        {
            if (bannerView == null || bannerBridge == null) return;

            // The item must sit inside a component whose parent is a BannerItem. Otherwise nothing
            // is removed, not even from the bridge.
            Component child = item.GetParent() as Component;
            if (child == null) return;

            BannerItem parent = child.GetParent() as BannerItem;
            if (parent == null) return;

            // The bridge entry is removed by reference, and the view slot is removed by the
            // wrapping BannerItem's ItemIndex.
            bannerBridge.RemoveItem(item);

            bannerView.RemoveItem(parent.ItemIndex);
            bannerView.ItemChanged = true;
        }

        /// <summary>
        /// Update layout
        /// </summary>
        /// <since_tizen> 11 </since_tizen>
        public override void UpdateLayout()
        {
            // Passes false so UpdateArrowVisible cannot call back into UpdateLayout, which would
            // recurse.
            UpdateArrowVisible(false);
            UpdatePagination();

            base.UpdateLayout();

            // Every item is given the banner's full pixel size, so exactly one item fills the
            // banner.
            bannerBridge.ItemSize2D = new Size2D(Size2D.Width, Size2D.Height);
            bannerView.BannerItemWidth = UnitSizeWidth;

            if (GetElement("FullBannerLayout") is Layout rootLayout)
            {
                // When the header fits inside the banner, the content is pushed down by the
                // header's height. For example, with a 10-unit header in a 60-unit banner,
                // Padding.Top becomes 10, while a 70-unit header leaves it at 0.
                if (floatingHeader != null && floatingHeader.UnitSizeHeight <= UnitSizeHeight)
                {
                    rootLayout.LayoutParam.Padding.Top = floatingHeader.UnitSizeHeight;
                    // The header lives on a separate layer, so its layout is refreshed on its own.
                    headerRootLayout?.UpdateLayout();
                }
                else
                {
                    rootLayout.LayoutParam.Padding.Top = 0;
                }

                rootLayout.UpdateLayout();
            }
        }

        /// <summary>
        /// Get or set whether arrows are enabled.
        /// </summary>
        /// <since_tizen> 11 </since_tizen>
        public bool ArrowEnabled
        {
            get
            {
                // Like the other bindable properties here, the value is stored by the bindable
                // property system, and its propertyChanged callback forwards it to the matching
                // private property.
                return (bool)GetValue(ArrowEnabledProperty);
            }
            set
            {
                SetValue(ArrowEnabledProperty, value);
            }
        }

        /// <summary>
        /// Set banner items.
        /// </summary>
        /// <since_tizen> 11 </since_tizen>
        public List<ComponentBase> FullBannerItemList
        {
            set
            {
                // Write-only. Each assignment appends every item in the list through AddItem.
                SetValue(FullBannerItemListProperty, value);
            }
        }

        /// <summary>
        /// Set gap between items.
        /// </summary>
        /// <since_tizen> 11 </since_tizen>
        public int FullBannerLayoutItemGap
        {
            set
            {
                SetValue(FullBannerLayoutItemGapProperty, value);
            }
        }

        /// <summary>
        /// Set alignment.
        /// </summary>
        /// <since_tizen> 11 </since_tizen>
        public Aligns FullBannerLayoutAlignment
        {
            set
            {
                SetValue(FullBannerLayoutAlignmentProperty, value);
            }
        }

        /// <summary>
        /// Set padding.
        /// </summary>
        /// <since_tizen> 11 </since_tizen>
        public Padding FullBannerLayoutPadding
        {
            set
            {
                SetValue(FullBannerLayoutPaddingProperty, value);
            }
        }

        /// <summary>
        /// Get or set whether automatic focus move (autoscroll) is enabled.
        /// </summary>
        /// <since_tizen> 11 </since_tizen>
        public bool EnableAutoScroll
        {
            get
            {
                return (bool)GetValue(EnableAutoScrollProperty);
            }
            set
            {
                SetValue(EnableAutoScrollProperty, value);
            }
        }

        /// <summary>
        /// Get or set the index of current focused item.
        /// You can use this property to move focus.
        /// </summary>
        /// <since_tizen> 11 </since_tizen>
        public uint FocusedItemIndex
        {
            get
            {
                // Reads through the bindable property, whose default value creator returns the
                // view's current focused index.
                return (uint)GetValue(FocusedItemIndexProperty);
            }
            set
            {
                SetValue(FocusedItemIndexProperty, value);
            }
        }

        /// <summary>
        /// Bindable property of EnableAutoScroll.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public readonly static BindableProperty EnableAutoScrollProperty = BindableProperty.Create("EnableAutoScroll", typeof(bool), typeof(FullBanner), default(bool), defaultValueCreator: (bindable) =>
        {
            // The default value creator reads the live private state, so GetValue reflects the
            // field even before any SetValue.
            var self = (FullBanner)bindable;
            return self.privateEnableAutoScroll;
        },
        propertyChanged: (bindable, oldValue, newValue) =>
        {
            var self = (FullBanner)bindable;
            self.privateEnableAutoScroll = (bool)newValue;
        });

        /// <summary>
        /// Bindable property of FocusedItemIndex.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public readonly static BindableProperty FocusedItemIndexProperty = BindableProperty.Create("FocusedItemIndex", typeof(uint), typeof(FullBanner), default(uint), defaultValueCreator: (bindable) =>
        {
            // Until FocusedItemIndex is set, its value comes straight from bannerView.FocusedIndex
            // through privateFocusedItemIndex.
            var self = (FullBanner)bindable;
            return self.privateFocusedItemIndex;
        },
        propertyChanged: (bindable, oldValue, newValue) =>
        {
            var self = (FullBanner)bindable;
            self.privateFocusedItemIndex = (uint)newValue;
        });

        /// <summary>
        /// Bindable property of ArrowEnabled.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public readonly static BindableProperty ArrowEnabledProperty = BindableProperty.Create("ArrowEnabled", typeof(bool), typeof(FullBanner), default(bool), defaultValueCreator: (bindable) =>
        {
            var self = (FullBanner)bindable;
            return self.privateArrowEnabled;
        },
        propertyChanged: (bindable, oldValue, newValue) =>
        {
            var self = (FullBanner)bindable;
            self.privateArrowEnabled = (bool)newValue;
        });

        /// <summary>
        /// Bindable property of FullBannerItemList.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public readonly static BindableProperty FullBannerItemListProperty = BindableProperty.Create("FullBannerItemList", typeof(List<ComponentBase>), typeof(FullBanner), default(List<ComponentBase>),
        propertyChanged: (bindable, oldValue, newValue) =>
        {
            // FullBannerItemList has no default value creator, because the private property it
            // feeds is write-only.
            var self = (FullBanner)bindable;
            self.privateFullBannerItemList = (List<ComponentBase>)newValue;
        });

        /// <summary>
        /// Bindable property of FullBannerLayoutItemGap.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public readonly static BindableProperty FullBannerLayoutItemGapProperty = BindableProperty.Create("FullBannerLayoutItemGap", typeof(int), typeof(FullBanner), default(int),
        propertyChanged: (bindable, oldValue, newValue) =>
        {
            var self = (FullBanner)bindable;
            self.privateFullBannerLayoutItemGap = (int)newValue;
        });

        /// <summary>
        /// Bindable property of FullBannerLayoutAlignment.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public readonly static BindableProperty FullBannerLayoutAlignmentProperty = BindableProperty.Create("FullBannerLayoutAlignment", typeof(Aligns), typeof(FullBanner), default(Aligns),
        propertyChanged: (bindable, oldValue, newValue) =>
        {
            var self = (FullBanner)bindable;
            self.privateFullBannerLayoutAlignment = (Aligns)newValue;
        });

        /// <summary>
        /// Bindable property of FullBannerLayoutPadding.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public readonly static BindableProperty FullBannerLayoutPaddingProperty = BindableProperty.Create("FullBannerLayoutPadding", typeof(Padding), typeof(FullBanner), default(Padding),
        propertyChanged: (bindable, oldValue, newValue) =>
        {
            var self = (FullBanner)bindable;
            self.privateFullBannerLayoutPadding = (Padding)newValue;
        });

        /// <summary>
        /// Get the header that floats on top of the banner.
        /// </summary>
        /// <since_tizen> 11 </since_tizen>
        public Header FloatingHeader
        {
            get
            {
                if (floatingHeader == null)
                {
                    // Created on first access. It stays null when the preset is not PFullBanner01.
                    CreatefloatingHeader();
                }
                return floatingHeader;
            }
        }

        /// <summary>
        /// Get item count.
        /// </summary>
        /// <since_tizen> 11 </since_tizen>
        public int ItemCount
        {
            get
            {
                // Reports -1 only if the view was never created. Otherwise the count comes from
                // the shared bridge.
                if (bannerView != null) return bannerBridge.GetItemCount();
                return -1;
            }
        }

        /// <summary>
        /// Get or set whether arrows are enabled.
        /// </summary>
        /// <since_tizen> 11 </since_tizen>
        private bool privateArrowEnabled
        {
            get
            {
                return arrowEnabled;
            }
            set
            {
                // Setting the same value does no arrow work.
                if (arrowEnabled == value) return;
                arrowEnabled = value;

                // Re-evaluates the arrows and lets UpdateArrowVisible request a layout if any
                // arrow's visibility changed.
                UpdateArrowVisible(true);
            }
        }

        /// <summary>
        /// Set banner items.
        /// </summary>
        /// <since_tizen> 11 </since_tizen>
        private List<ComponentBase> privateFullBannerItemList
        {
            set
            {
                // A null list is ignored. Items are added after any existing ones, not in place of
                // them.
                if (value == null) return;
                foreach (var item in value)
                {
                    AddItem(item);
                }
            }
        }

        /// <summary>
        /// Set gap between items.
        /// </summary>
        /// <since_tizen> 11 </since_tizen>
        private int privateFullBannerLayoutItemGap
        {
            set
            {
                // The value is applied once, at the time it is set, to the preset's
                // "FullBannerLayout" element. It is ignored if the preset has no such element.
                if (GetElement("FullBannerLayout") is Layout rootLayout)
                {
                    rootLayout.LayoutParam.ItemGap = value;
                }
            }
        }

        /// <summary>
        /// Set alignment.
        /// </summary>
        /// <since_tizen> 11 </since_tizen>
        private Aligns privateFullBannerLayoutAlignment
        {
            set
            {
                if (GetElement("FullBannerLayout") is Layout rootLayout)
                {
                    rootLayout.LayoutParam.Align = value;
                }
            }
        }

        /// <summary>
        /// Set padding.
        /// </summary>
        /// <since_tizen> 11 </since_tizen>
        private Padding privateFullBannerLayoutPadding
        {
            set
            {
                if (GetElement("FullBannerLayout") is Layout rootLayout)
                {
                    rootLayout.LayoutParam.Padding = value;
                }
            }
        }

        /// <summary>
        /// Get or set whether automatic focus move (autoscroll) is enabled.
        /// </summary>
        /// <since_tizen> 11 </since_tizen>
        private bool privateEnableAutoScroll
        {
            get
            {
                return enableAutoScroll;
            }
            set
            {
                // The timer is started or stopped only when the flag actually changes.
                if (enableAutoScroll != value)
                {
                    enableAutoScroll = value;

                    SetAutoScrollTimer();
                }
            }
        }

        /// <summary>
        /// Get or set the index of current focused item.
        /// You can use this property to move focus.
        /// </summary>
        /// <since_tizen> 11 </since_tizen>
        private uint privateFocusedItemIndex
        {
            get
            {
                return (uint)bannerView?.FocusedIndex;
            }
            set
            {
                // Setting the index that is already focused does nothing.
                if ((long)value == bannerView?.FocusedIndex) return;

                if (bannerView != null)
                {
                    // Values greater than the view's itemCount are ignored.
                    if (bannerView.itemCount < value) return;

                    // The index is compared before and after the view's UpdateLayout. Arrows,
                    // pagination and FocusChangedEvent are updated only if the focused index
                    // really changed.
                    int currenetFocusIndex = bannerView.FocusedIndex;
                    bannerView.FocusedIndex = (int)value;

                    bannerView.UpdateLayout();

                    if (bannerView.FocusedIndex != currenetFocusIndex)
                    {
                        UpdateArrowVisible(true);
                        UpdatePagination();
                        SendFocusChangedEvent();
                    }
                }
            }
        }

        /// <summary>
        /// Dispose component.
        /// </summary>
        /// <param name="type">Dispose type.</param>
        /// <since_tizen> 11 </since_tizen>
        protected override void Dispose(DisposeTypes type)
        {
            // Makes repeated Dispose calls no-ops.
            if (disposed) return;

            if (type == DisposeTypes.Explicit)
            {
                // The header, its root layout and its layer are destroyed only when the header has
                // a body.
                if (floatingHeader != null && floatingHeader.HasBody())
                {
                    DestroyUtility.DestroyView(ref floatingHeader);
                    DestroyUtility.DestroyView(ref headerRootLayout);
                    DestroyUtility.DestroyLayer(ref headerLayer);
                }

                if (autoScrollTimer != null)
                {
                    // The Tick handler is detached before the timer is destroyed.
                    autoScrollTimer.Tick -= OnAutoScrollTimerTick;
                    DestroyUtility.DestroyTimer(ref autoScrollTimer);
                }

                DestroyUtility.DestroyView(ref bannerView);

                // Removes every handler that Initialize added, including the arrow Execute
                // handlers when those arrows exist.
                KeyEvent -= OnKeyEvent;
                FocusGained -= OnFocusGained;
                FocusLost -= OnFocusLost;
                SizeChanged -= BannerSizeChanged;
                if (arrowLeft != null) arrowLeft.Execute -= ArrowLeftExecute;
                if (arrowRight != null) arrowRight.Execute -= ArrowRightExecute;
                UIDirectionChangedEvent -= ChangedUIDirection;

                InputEnabler["Hover"] = false;

                if (arrowAnimator != null)
                {
                    arrowAnimator.Finished -= HideAfterAnimation;
                    DestroyUtility.DestroyFluxAnimationPlayer(ref arrowAnimator);
                }

                // Initialize always creates this set, so it is non-null here.
                arrowsToHide.Clear();
                arrowsToHide = null;
            }

            base.Dispose(type);
        }

        /// <summary>
        /// Check whether the data is valid and initialize.
        /// </summary>
        private void Initialize()
        {
            Name = "Banner";

            // The banner itself takes focus, while AddItem and InsertItem make the items
            // non-focusable.
            Focusable = true;

            KeyEvent += OnKeyEvent;
            FocusGained += OnFocusGained;
            FocusLost += OnFocusLost;
            SizeChanged += BannerSizeChanged;
            UIDirectionChangedEvent += ChangedUIDirection;
            InputEnabler["Hover"] = true;

            // Lets OnHovered receive the Leave state, which it uses to clear forceArrowEnabled.
            LeaveRequired = true;
            // Clips the items, which are laid out side by side, to the banner's bounds.
            ClippingMode = ClippingModeType.ClipChildren;

            arrowsToHide = new HashSet<Component>();
            arrowAnimator = new FluxAnimationPlayer(MotionTypes.Basic_01);
            enableAutoScroll = false;

            // The arrows are optional preset elements. If either is missing, UpdateArrowVisible
            // returns early.
            if (GetElement("ArrowLeft") is FrameImageBox leftArrow)
            {
                arrowLeft = leftArrow;
                arrowLeft.Execute += ArrowLeftExecute;
            }

            if (GetElement("ArrowRight") is FrameImageBox rightArrow)
            {
                arrowRight = rightArrow;
                arrowRight.Execute += ArrowRightExecute;
            }

            // The view receives the shared bridge, the looping mode and both arrows.
            bannerView = new FullBannerView(bannerBridge, loopingMode, arrowLeft, arrowRight);

            if (GetElement("BannerView") is Layout rootLayout)
            {
                bannerView.Name = "buttonBannerView";

                // Zero unit size together with MatchParent makes the view fill the preset's
                // "BannerView" layout.
                bannerView.UnitSizeWidth = 0;
                bannerView.UnitSizeHeight = 0;
                bannerView.LayoutParam.WidthResizePolicy = ResizePolicyTypes.MatchParent;
                bannerView.LayoutParam.HeightResizePolicy = ResizePolicyTypes.MatchParent;
                rootLayout.Add(bannerView);
            }
            else
            {
                // Construction fails when the preset has no "BannerView" layout, since the banner
                // cannot work without its view.
                throw new ArgumentNullException($" BannerViewLayout is null. please check banner style ...");
            }
        }

        /// <summary>
        /// Notify when user interface direction is changed.
        /// </summary>
        /// <param name="sender">Event generator.</param>
        /// <param name="e">Direction changed event.</param>
        /// <since_tizen> 11 </since_tizen>
        private void ChangedUIDirection(object sender, EventArgs e)
        {
            // In RTL the front arrow is the right one, so the arrows and layout are redone after a
            // direction change.
            bannerView.ItemChanged = true;
            UpdateLayout();
        }

        /// <summary>
        /// Create hearder that floats on banner.
        /// </summary>
        /// <since_tizen> 11 </since_tizen>
        private void CreatefloatingHeader()
        {
            // A header is produced only for the PFullBanner01 preset. Its separate layer is added
            // to the window, so the header draws above the banner.
            if (preset is PFullBanner01 presetFullBanner01)
            {
                headerLayer = new Layer();
                Window.Instance.AddLayer(headerLayer);

                headerRootLayout = new RootLayout(headerLayer);

                floatingHeader = presetFullBanner01.CreateHeader("0", "C_Header_01");
                headerRootLayout.Add(floatingHeader);
            }
        }

        /// <summary>
        /// Item move to right.
        /// </summary>
        /// <param name="sender">Event generator.</param>
        /// <param name="e">Component Execute Evnet</param>
        /// <since_tizen> 11 </since_tizen>
        private void ArrowRightExecute(object sender, Component.ExecuteEventArgs e)
        {
            // Arrow executes use the same direction strings as key names, so they follow the same
            // CanMoveFocus edge rules as keys.
            MoveBannerItem("Right");
        }

        /// <summary>
        /// Item move to left.
        /// </summary>
        /// <param name="sender">Event generator.</param>
        /// <param name="e">Component Execute Evnet</param>
        /// <since_tizen> 11 </since_tizen>
        private void ArrowLeftExecute(object sender, Component.ExecuteEventArgs e)
        {
            MoveBannerItem("Left");
        }

        /// <summary>
        /// Notify when banner size is changed.
        /// </summary>
        /// <param name="sender">Event generator.</param>
        /// <param name="e">Size Changed Event.</param>
        /// <since_tizen> 11 </since_tizen>
        private void BannerSizeChanged(object sender, SizeChangedEventArgs e)
        {
            // A new size changes the pixel size of every item, which UpdateLayout sets on the
            // bridge.
            bannerView.ItemChanged = true;
            UpdateLayout();
        }

        /// <summary>
        /// Update page index
        /// </summary>
        /// <since_tizen> 11 </since_tizen>
        private void UpdatePagination()
        {
            if (GetElement("Pagination") is Pagination pagination)
            {
                // TotalStep is the item count, and CurrentStep is the view's focused index.
                pagination.TotalStep = bannerBridge.GetItemCount();
                pagination.CurrentStep = bannerView.FocusedIndex;
            }
        }

        /// <summary>
        /// Update Arrow Visible.
        /// </summary>
        /// <since_tizen> 11 </since_tizen>
        private void UpdateArrowVisible(bool reLayoutRequired = true)
        {
            // In looping mode, or when either arrow is missing, arrow visibility is never changed
            // here.
            if (loopingMode || (arrowLeft == null) || (arrowRight == null)) return;

            // Unless hovering forces them on, both arrows are hidden when they are disabled or
            // when there is exactly one item.
            if (forceArrowEnabled == false && (arrowEnabled == false || bannerBridge.GetItemCount() == 1))
            {
                arrowLeft.Hide();
                arrowRight.Hide();
                return;
            }

            // Picks the arrow at the start of the reading direction. In LTR, focus on index 0
            // hides the left arrow, and focus on the last index hides the right one. In RTL these
            // are swapped.
            var frontArrow = (UIDirection == UIDirection.Rtl) ? arrowRight : arrowLeft;
            var rearArrow = (UIDirection == UIDirection.Rtl) ? arrowLeft : arrowRight;
            bool layoutRequired = false;

            if (bannerView.FocusedIndex == 0)
            {
                layoutRequired |= HideArrow(frontArrow);
            }
            else
            {
                layoutRequired |= ShowArrow(frontArrow);
            }

            if (bannerView.FocusedIndex == bannerBridge.GetItemCount() - 1)
            {
                layoutRequired |= HideArrow(rearArrow);
            }
            else
            {
                layoutRequired |= ShowArrow(rearArrow);
            }

            // Plays the fades that ShowArrow and HideArrow queued on the animator.
            arrowAnimator?.Play();

            // A layout runs only if some arrow's visibility changed and the caller allows it.
            // UpdateLayout passes false.
            if (layoutRequired && reLayoutRequired)
            {
                UpdateLayout();
            }
        }

        /// <summary>
        /// Show arrow component.
        /// </summary>
        /// <param name="arrow">Arrow component.</param>
        /// <returns>Whether layout is required.</returns>
        /// <since_tizen> 11 </since_tizen>
        private bool ShowArrow(Component arrow)
        {
            // An arrow that is already visible gives false, so it causes no re-layout.
            if (arrow == null || arrow.Visibility) return false;

            arrow.Show();
            arrowAnimator?.AnimateTo(arrow, MotionTypes.FadeIn_01, 10);
            return true;
        }

        /// <summary>
        /// Hide arrow component.
        /// </summary>
        /// <param name="arrow">The arrow compoent.</param>
        /// <returns>Whether layout is required.</returns>
        /// <since_tizen> 11 </since_tizen>
        private bool HideArrow(Component arrow)
        {
            if (arrow == null || !arrow.Visibility) return false;

            // With an animator, the arrow stays visible during the fade and is hidden by
            // HideAfterAnimation.
            if (arrowAnimator == null)
            {
                arrow.Hide();
            }
            else
            {
                // Detaching before attaching keeps exactly one Finished subscription when both
                // arrows are hidden in one pass.
                arrowAnimator.Finished -= HideAfterAnimation;
                arrowAnimator.AnimateTo(arrow, MotionTypes.FadeOut_01, 10);
                arrowsToHide.Add(arrow);
                arrowAnimator.Finished += HideAfterAnimation;
            }
            return true;
        }

        /// <summary>
        /// Hide arrows after animation.
        /// </summary>
        /// <param name="sender">Event generator.</param>
        /// <param name="e">Empty argument EventArgs.</param>
        /// <since_tizen> 11 </since_tizen>
        private void HideAfterAnimation(object sender, EventArgs e)
        {
            // Clears the animator, detaches itself and hides every queued arrow, so the next pass
            // starts with an empty set.
            arrowAnimator.Clear();
            arrowAnimator.Finished -= HideAfterAnimation;

            foreach (var arrow in arrowsToHide)
            {
                arrow.Hide();
            }
            arrowsToHide.Clear();
        }

        /// <summary>
        /// Check a move focus request is valid
        /// </summary>
        /// <param name="keyName">Direction</param>
        /// <returns>true if focus direction is valid, otherwise false</returns>
        /// <since_tizen> 11 </since_tizen>
        private bool CanMoveFocus(string keyName)
        {
            // In looping mode every move is allowed.
            if (loopingMode)
            {
                return true;
            }

            // With 0 or 1 items, no move is allowed.
            if (bannerBridge.GetItemCount() < 2)
            {
                return false;
            }

            // In RTL, index 0 is at the right edge. For example, with 4 items, Right is refused at
            // index 0 and Left at index 3.
            if (UIDirection == UIDirection.Rtl)
            {
                if (bannerView.FocusedIndex == 0 && keyName == "Right")
                {
                    return false;
                }
                if (bannerView.FocusedIndex == bannerBridge.GetItemCount() - 1 && keyName == "Left")
                {
                    return false;
                }
            }
            else
            {
                if (bannerView.FocusedIndex == 0 && keyName == "Left")
                {
                    return false;
                }
                if (bannerView.FocusedIndex == bannerBridge.GetItemCount() - 1 && keyName == "Right")
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Move focuse
        /// </summary>
        /// <param name="sender">Event Generator.</param>
        /// <param name="e">Key Event.</param>
        /// <returns>true if key is consumed, otherwise false</returns>
        /// <since_tizen> 11 </since_tizen>
        private bool OnKeyEvent(object sender, View.KeyEventArgs e)
        {
            // Only key-down moves focus. Key-up and non-arrow keys are not consumed.
            if (e.Key.State == Key.StateType.Down)
            {
                return MoveBannerItem(e.Key.KeyPressedName);
            }
            return false;
        }

        /// <summary>
        /// Move banner item.
        /// </summary>
        /// <returns>Whether event is consumed.</returns>
        /// <since_tizen> 11 </since_tizen>
        private bool MoveBannerItem(string direction)
        {
            if (direction == "Left" || direction == "Right")
            {
                // At an edge the key is left unconsumed.
                if (!CanMoveFocus(direction))
                {
                    return false;
                }

                // After the move, arrows, pagination and listeners are refreshed in the same order
                // as in the focus setter and the timer tick.
                bannerView?.MoveFocus(direction);

                UpdateArrowVisible(true);
                UpdatePagination();
                SendFocusChangedEvent();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Notify when gain focus.
        /// </summary>
        /// <param name="sender">Event generator.</param>
        /// <param name="e">Empty argument EventArgs.</param>
        /// <since_tizen> 11 </since_tizen>
        private void OnFocusGained(object sender, EventArgs e)
        {
            if (bannerView != null)
            {
                // Both focus handlers call SetAutoScrollTimer, which starts the timer whenever
                // auto scroll is on, whether focus was gained or lost.
                SetAutoScrollTimer();

                // Animates only the currently focused item.
                bannerView.AddFocusedAnimation(bannerView.FocusedIndex, true);
                bannerView.PlayFocusedAnimation();
            }
        }

        /// <summary>
        /// Notify when losses focus.
        /// </summary>
        /// <param name="sender">Event generator.</param>
        /// <param name="e">Empty argument EventArgs.</param>
        private void OnFocusLost(object sender, EventArgs e)
        {
            if (bannerView != null)
            {
                SetAutoScrollTimer();

                bannerView.AddUnFocusedAnimation(bannerView.FocusedIndex, false);
                bannerView.PlayUnFocusedAnimation();
            }
        }

        /// <summary>
        /// Set auto scroll.
        /// </summary>
        /// <since_tizen> 11 </since_tizen>
        private void SetAutoScrollTimer()
        {
            if (enableAutoScroll)
            {
                // The timer is created once and reused. Each call restarts it.
                if (autoScrollTimer == null)
                {
                    autoScrollTimer = new Timer(autoScrollTimerInterval);
                    autoScrollTimer.Tick += OnAutoScrollTimerTick;
                }
                autoScrollTimer?.Start();
            }
            else
            {
                autoScrollTimer?.Stop();
            }
        }

        /// <summary>
        /// Move focus to the next item when auto scroll is enabled.
        /// </summary>
        /// <param name="source">Event Generator.</param>
        /// <param name="e">EventArgs</param>
        /// <since_tizen> 11 </since_tizen>
        private bool OnAutoScrollTimerTick(object source, EventArgs e)
        {
            // For the NUI Timer, returning false stops the timer and returning true keeps it
            // running.
            if (bannerView == null) return false;

            // Auto scroll always moves Right, whatever the UI direction. Outside looping mode it
            // stops at the last item in LTR and at index 0 in RTL, because CanMoveFocus refuses
            // Right there.
            if (enableAutoScroll && CanMoveFocus("Right"))
            {
                bannerView.MoveFocus("Right");

                UpdateArrowVisible(true);
                UpdatePagination();
                SendFocusChangedEvent();
                return true;
            }

            return false;
        }

        /// <summary>
        /// Send focus changed event.
        /// </summary>
        /// <since_tizen> 11 </since_tizen>
        private void SendFocusChangedEvent()
        {
            if (bannerView == null) return;
            if (focusChangedEventHandler != null)
            {
                // Listeners receive the view's focused index after the move.
                focusChangedEventHandler(this, bannerView.FocusedIndex);
            }
        }

        /// <summary>
        /// Update arrow hover state.
        /// </summary>
        /// <param name="source">Event generator.</param>
        /// <param name="e">Hover event.</param>
        internal override bool OnHovered(object source, View.HoverEventArgs e)
        {
            // Only the first hover point's state is checked.
            var hoverType = e.Hover.GetState(0);
            switch (hoverType)
            {
                case PointStateType.Started:
                case PointStateType.Motion:
                    // Hovering over a banner with disabled arrows forces them visible once, until
                    // Leave.
                    if (arrowEnabled == false && forceArrowEnabled == false)
                    {
                        forceArrowEnabled = true;
                        UpdateArrowVisible(true);
                    }
                    break;
                // The force flag is cleared only when arrows are disabled, and then the arrows are
                // hidden again.
                case PointStateType.Leave:
                    if (arrowEnabled == false)
                    {
                        forceArrowEnabled = false;
                        UpdateArrowVisible(true);
                    }
                    break;
            }
            // Returns false, so the hover event is not consumed.
            return false;
        }

        /// <summary>
        /// Calculate height based on constant outer width.
        /// </summary>
        /// <returns>Calculated height.</returns>
        internal override int GetHeightByWidth()
        {
            // Gives 0 when there is no view to measure.
            if (bannerView == null)
            {
                return 0;
            }

            // Adds 4 pixels, scaled by the display's scale factor, to the item's real height
            // before converting to units. For example, 300 px at scale 1.5 becomes 306 px.
            const int pixel = 4;
            int unitHeight = DisplayMetrics.Instance.PixelToUnit(bannerView.ItemRealHeight() +
                (int)(pixel * DisplayMetrics.Instance.ScaleFactor));

            if (GetElement("BannerView") is Layout bannerLayout)
            {
                // Fixes the "BannerView" layout to the computed height instead of letting it match
                // its parent.
                bannerLayout.LayoutParam.HeightResizePolicy = ResizePolicyTypes.Reserved;
                bannerLayout.UnitSizeHeight = unitHeight;
            }

            int itemGap = 0;
            // The gap is read from the "RootLayout" element, which is a different element from the
            // "FullBannerLayout" that the gap setter writes to.
            if (GetElement("RootLayout") is Layout rootLayout)
            {
                itemGap = rootLayout.LayoutParam.ItemGap;
            }

            int paginationHeight = 0;
            if (GetElement("Pagination") is Pagination pagination)
            {
                paginationHeight = pagination.UnitSizeHeight;
            }

            // Banner height, gap and pagination height are added in units and then converted once
            // to pixels.
            int height = DisplayMetrics.Instance.UnitToPixel(unitHeight + itemGap + paginationHeight);

            return height;
        }
    }
}
