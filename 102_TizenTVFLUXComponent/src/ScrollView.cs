/*
 * Holds one content view inside the preset's ViewArea and scrolls it by changing its PositionX or
 * PositionY, along one axis chosen by orientation. Scrolls start from arrow keys (ProcessKeyEvent
 * picks the next focusable view and computes how far to move), from mouse wheel notches (turned
 * into fed key presses on idle), from pan gestures (drag, then fling), from on-screen mouse arrows
 * (synthesized arrow keys) and from RequestChildOnScreen. Every path ends in StartScroll, which
 * animates or jumps the content and then refreshes the scroll bar and edge shadows. The end of an
 * animated or interrupted scroll runs OnScrollAniFinished, which may move focus back into view and
 * raises ScrollFinished and ScrollEvent. When ScrollEventOptions enables visibility events, a
 * ScrollViewExtension tracks which items enter and leave the visible area. The helpers share
 * viewPortRect, childPos and contentPos, so GetChildOnScreenScrollAmount must set viewPortRect
 * before the two-FluxView GetScrollAmount reads it.
 */
using System;
using Tizen.NUI;
using Tizen.NUI.Binding;
using Tizen.NUI.Components;
using Tizen.NUI.BaseComponents;
using Container = Tizen.NUI.Container;
using Timer = Tizen.NUI.Timer;
using Tizen.Applications;
using EventHandler = System.EventHandler;
using System.ComponentModel;
using System.Collections.Generic;
using Tizen.TV.UIFW.UIConfig;

namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// A ScrollView is UI component for scrolling.
    /// </summary>
    public class ScrollView : Component
    {
        /// <summary>
        /// Compared with meanVelocity, the running mean of absolute pan velocity kept by
        /// RecordMeanVelocity. At or above this value a drag counts as fast, and
        /// OnGestureContinuing swaps per-move intersection checks for the observer's debounce and
        /// throttle timers.
        /// </summary>
        private static readonly float fastTouchScrollingThreshold = 7;
        /// <summary>
        /// Orientation values. The constructor also accepts them as preset names, because
        /// ConvertPreset maps each one to a concrete preset before the base constructor runs.
        /// </summary>
        internal static readonly string HORIZONTAL = "Horizontal";
        internal static readonly string VERTICAL = "Vertical";
        /// <summary>
        /// Interval of the repeat timer started when a mouse arrow is long pressed. NUI Timer
        /// intervals are in milliseconds, so while the arrow is held, focus steps once every 80 ms.
        /// </summary>
        private static readonly uint MOUSE_ARROW_LONG_PRESS_TIMER_DURATION = 80;

        /// <summary>
        /// Backing fields for the bindable properties. Each defaultValueCreator returns these
        /// fields, so their initializers are the real defaults. ScrollBarEnabled and
        /// ScrollShadowEnabled therefore start true even though BindableProperty.Create is given
        /// default(bool).
        /// </summary>
        private bool privateExpandClippingWidthToUIArea { get; set; } = false;
        private Extents privateClippingOffset { get; set; } = null;
        private bool privateScrollBarEnabled { get; set; } = true;
        private bool privateScrollShadowEnabled { get; set; } = true;
        private bool privateFastScrollEnabled { get; set; } = false;

        /// <summary>
        /// State for RecordMeanVelocity: the sample count in the current window and the running
        /// mean. OnGestureStarted zeroes both at the start of each drag.
        /// </summary>
        private int numOfGestureContinuing = 0;
        private float meanVelocity = 0;

        /// <summary>
        /// A ScrollView's ScrollItemLayout class with its scrolling type.
        /// </summary>
        public class ScrollItemLayout : Layout
        {
            /// <summary>
            /// ScrollTypes
            /// </summary>
            public enum ScrollTypes
            {
                /// <summary>
                /// Fit to top
                /// </summary>
                FitToTop,

                /// <summary>
                /// Offset
                /// </summary>
                Offset,

                /// <summary>
                /// Fit to bottom
                /// </summary>
                FitToBottom,

                // The page part's (128) default, a layer that slides whole.
                Slider,
                // Names the ViewPlugin page (140) uses.
                Top = FitToTop, Bottom = FitToBottom, ScrollWithOffset = Offset, Horizontal,
            }

            /// <summary>
            /// The scroll type.
            /// </summary>
            public ScrollTypes ScrollType { get; set; } = ScrollTypes.Offset;

            /// <summary>
            /// Target position in pixels, relative to the ScrollView, where GetFixedScrollAmount
            /// places this item when ScrollType is Offset. It is normally set through UnitOffset.
            /// </summary>
            internal Vector2 pixelOffset = new Vector2(0, 0);
            /// <summary>
            /// Create instance of ScrollItemLayout class.
            /// </summary>
            public ScrollItemLayout() : base()
            {
                // Both constructors set UnitPositionY to int.MinValue, so keep them in step if
                // either one changes.
                UnitPositionY = int.MinValue;
            }

            /// <summary>
            /// Create instance of ScrollItemLayout class.
            /// </summary>
            /// <param name="value">Layout type.</param>
            public ScrollItemLayout(LayoutTypes value) : base(value)
            {
                UnitPositionY = int.MinValue;
            }

            /// <summary>
            /// The offset with unit of this ScrollItemLayout.
            /// Used when scrolltype is Offset
            /// </summary>
            public Vector2 UnitOffset
            {
                get
                {
                    // Each pixel component is truncated to int before conversion, so a stored 10.7
                    // is read back as if it were 10.
                    return new Vector2(DisplayMetrics.Instance.PixelToUnit((int)pixelOffset.X), DisplayMetrics.Instance.PixelToUnit((int)pixelOffset.Y));
                }
                set
                {
                    // The unit values are truncated to int and converted to pixels on the way in,
                    // so only the pixel form is stored.
                    pixelOffset.X = DisplayMetrics.Instance.UnitToPixel((int)value.X);
                    pixelOffset.Y = DisplayMetrics.Instance.UnitToPixel((int)value.Y);
                }
            }
        }

        /// <summary>
        /// Names of the triggers that start a scroll.
        /// </summary>
        internal static class EventTriggerName
        {
            /// <summary>
            /// Kept in lastEventTrigger by NotifyScrollStartEvent and passed to listeners in
            /// ScrollEventArgs. NotifyScrollFinishedEvent sets it back to Undefined after every
            /// finish.
            /// </summary>
            public const string Key = "Key";
            public const string Touch = "Touch";
            public const string Undefined = "Undefined";
        }

        /// <summary>
        /// Bindable property of ScrollEventOptions.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty ScrollEventOptionsProperty = BindableProperty.Create(nameof(ScrollEventOptions), typeof(ScrollEventOptions), typeof(ScrollView), default(ScrollEventOptions), BindingMode.TwoWay, propertyChanged: (bindable, oldValue, newValue) =>
        {
            // Routes the new value through the private setter, which adds or removes the
            // PropertyChanged listener and creates or destroys the visibility extension.
            ScrollView scrollView = (ScrollView)bindable;
            scrollView.privateScrollEventOptions = (ScrollEventOptions)newValue;
        }, defaultValueCreator: (bindable) =>
        {
            // Reading the property before anything is set returns the backing field, so GetValue
            // and the field agree from the start.
            ScrollView scrollView = (ScrollView)bindable;
            return scrollView.privateScrollEventOptions;
        });

        /// <summary>
       ///Bindable property of ExpandClippingWidthToUIArea.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty ExpandClippingWidthToUIAreaProperty = BindableProperty.Create(nameof(ExpandClippingWidthToUIArea), typeof(bool), typeof(ScrollView), default(bool), BindingMode.TwoWay, propertyChanged: (bindable, oldValue, newValue) =>
        {
            ScrollView scrollView = (ScrollView)bindable;
            scrollView.privateExpandClippingWidthToUIArea = (bool)newValue;
        }, defaultValueCreator: (bindable) =>
        {
            ScrollView scrollView = (ScrollView)bindable;
            return scrollView.privateExpandClippingWidthToUIArea;
        });

        /// <summary>
        ///Bindable property of ClippingOffset.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty ClippingOffsetProperty = BindableProperty.Create(nameof(ClippingOffset), typeof(Extents), typeof(ScrollView), default(Extents), BindingMode.TwoWay, propertyChanged: (bindable, oldValue, newValue) =>
        {
            ScrollView scrollView = (ScrollView)bindable;
            scrollView.privateClippingOffset = (Extents)newValue;
        }, defaultValueCreator: (bindable) =>
        {
            ScrollView scrollView = (ScrollView)bindable;
            return scrollView.privateClippingOffset;
        });

        /// <summary>
        /// Bindable property of ScrollBarEnabled.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty ScrollBarEnabledProperty = BindableProperty.Create(nameof(ScrollBarEnabled), typeof(bool), typeof(ScrollView), default(bool), BindingMode.TwoWay, propertyChanged: (bindable, oldValue, newValue) =>
        {
            ScrollView scrollView = (ScrollView)bindable;
            scrollView.privateScrollBarEnabled = (bool)newValue;
        }, defaultValueCreator: (bindable) =>
        {
            ScrollView scrollView = (ScrollView)bindable;
            return scrollView.privateScrollBarEnabled;
        });

        /// <summary>
        /// String form of the motionType enum. The setter parses case-insensitively, so "scroll_06"
        /// becomes MotionTypes.Scroll_06. An unknown name throws InvalidOperationException, and
        /// because MotionTypeProperty's propertyChanged calls this setter, that exception comes out
        /// of setting MotionType.
        /// </summary>
        private string privateMotionType
        {
            get { return motionType.ToString(); }
            set
            {
                if (!Enum.TryParse(value, ignoreCase: true, out motionType))
                {
                    throw new InvalidOperationException(value + " is not supported motion type");
                }
            }
        }

        /// <summary>
        /// Bindable property of MotionType.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty MotionTypeProperty = BindableProperty.Create(nameof(MotionType), typeof(string), typeof(ScrollView), default(string), BindingMode.TwoWay, propertyChanged: (bindable, oldValue, newValue) =>
        {
            ScrollView scrollView = (ScrollView)bindable;
            // Goes through privateMotionType, so an unsupported name throws here.
            scrollView.privateMotionType = (string)newValue;
        }, defaultValueCreator: (bindable) =>
        {
            ScrollView scrollView = (ScrollView)bindable;
            return scrollView.privateMotionType;
        });

        /// <summary>
        /// Bindable property of ScrollShadowEnabled.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty ScrollShadowEnabledProperty = BindableProperty.Create(nameof(ScrollShadowEnabled), typeof(bool), typeof(ScrollView), default(bool), BindingMode.TwoWay, propertyChanged: (bindable, oldValue, newValue) =>
        {
            ScrollView scrollView = (ScrollView)bindable;
            scrollView.privateScrollShadowEnabled = (bool)newValue;
        }, defaultValueCreator: (bindable) =>
        {
            ScrollView scrollView = (ScrollView)bindable;
            return scrollView.privateScrollShadowEnabled;
        });

        /// <summary>
        /// Setter of RootLayoutPadding.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty RootLayoutPaddingProperty = BindableProperty.Create(nameof(RootLayoutPadding), typeof(Padding), typeof(ScrollView), default(Padding), BindingMode.TwoWay, propertyChanged: (bindable, oldValue, newValue) =>
        {
            // RootLayoutPadding is write-only. Its value is not stored on the ScrollView but
            // passed straight to the preset's RootLayout.
            ScrollView scrollView = (ScrollView)bindable;
            scrollView.privateRootLayoutPadding = (Padding)newValue;
        });

        private Padding privateRootLayoutPadding
        {
            set
            {
                // Presets without a RootLayout ignore the padding silently.
                if (scrollViewPreset.RootLayout != null)
                {
                    scrollViewPreset.RootLayout.LayoutParam.Padding = value;
                }
            }
        }

        /// <summary>
        /// Setter of RootLayoutItemGap.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty RootLayoutItemGapProperty = BindableProperty.Create(nameof(RootLayoutItemGap), typeof(int), typeof(ScrollView), default(int), BindingMode.TwoWay, propertyChanged: (bindable, oldValue, newValue) =>
        {
            ScrollView scrollView = (ScrollView)bindable;
            // Like the padding setter, the gap is written straight into the preset's RootLayout.
            scrollView.privateRootLayoutItemGap = (int)newValue;
        });

        private int privateRootLayoutItemGap
        {
            set
            {
                if (scrollViewPreset.RootLayout != null)
                {
                    // The gap goes into LayoutParam only. It takes effect the next time the
                    // RootLayout lays out.
                    scrollViewPreset.RootLayout.LayoutParam.ItemGap = value;
                }
            }
        }

        /// <summary>
        /// Bindable property of FastScrollEnabled.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty FastScrollEnabledProperty = BindableProperty.Create(nameof(FastScrollEnabled), typeof(bool), typeof(ScrollView), default(bool), BindingMode.TwoWay, propertyChanged: (bindable, oldValue, newValue) =>
        {
            ScrollView scrollView = (ScrollView)bindable;
            // Only stored here. StartScroll reads FastScrollEnabled on each animated scroll to
            // choose linear key-repeat timing.
            scrollView.privateFastScrollEnabled = (bool)newValue;
        }, defaultValueCreator: (bindable) =>
        {
            ScrollView scrollView = (ScrollView)bindable;
            return scrollView.privateFastScrollEnabled;
        });

        /// <summary>
        /// Request that layouting will be done.
        /// </summary>
        public override void UpdateLayout()
        {
            // The order matters: base layout first, then layout animation jumped to its end, then
            // clip and view-area sizes, then content size. Only after that is the content laid out
            // and its scroll position restored.
            base.UpdateLayout();

            // StopFinal leaves animated children at their target positions, so the positions read
            // below are the final ones.
            layoutAnimation?.Stop(FluxAnimationPlayer.EndActions.StopFinal);
            // The clip area and view area must be sized before the content is stretched to this
            // view's size.
            UpdateLayoutElements();

            // Only the first child of ViewArea is treated as the scrollable content. With no such
            // child, nothing else in this method runs.
            ComponentBase content = scrollViewPreset.ViewArea.GetChildAt(0) as ComponentBase;
            if (content != null)
            {
                // Only the cross axis is stretched. A horizontal scroller gives MatchParent or
                // Shared content its own height, and a vertical one gives it its own width. Size
                // along the scroll axis is left to the content.
                if (orientation == HORIZONTAL)
                {
                    if (content.LayoutParam.HeightResizePolicy == ResizePolicyTypes.MatchParent ||
                        content.LayoutParam.HeightResizePolicy == ResizePolicyTypes.Shared)
                    {
                        content.SizeHeight = this.SizeHeight;
                    }
                }
                else
                {
                    if (content.LayoutParam.WidthResizePolicy == ResizePolicyTypes.MatchParent ||
                        content.LayoutParam.WidthResizePolicy == ResizePolicyTypes.Shared)
                    {
                        content.SizeWidth = this.SizeWidth;
                    }
                }
                // The content is laid out after its cross size is set, so its children use the new
                // size.
                content.UpdateLayout();

                if (orientation == HORIZONTAL)
                {
                    // When the UI direction has changed since the last layout, the content X is
                    // mirrored across the view. With SizeWidth 1000, content width 1600 and
                    // PositionX -200, the new X is 1000 - 1600 + 200 = -400. Updating
                    // currentUIDirection makes the mirror happen once per change.
                    if (!(currentUIDirection == UIDirection))
                    {
                        content.PositionX = SizeWidth - content.SizeWidth - content.PositionX;
                        currentUIDirection = UIDirection;
                    }
                }

                // To restore position after layout, the focused view is brought on screen if it is
                // in the content. Otherwise the last requested view is used, and only when there
                // is neither is the content just clamped.
                FluxView currentView = FocusManager.Instance.GetCurrentFocusView() as FluxView;
                if (ScrollableUtil.IsDescendant(content, currentView))
                {
                    RequestChildOnScreen((FluxView)currentView);
                }
                else if (currentRequestView != null)
                {
                    RequestChildOnScreen(currentRequestView);
                }
                else
                {
                    // With no target view, horizontal RTL content is aligned to the right edge: X
                    // = SizeWidth - content.SizeWidth.
                    if (orientation == HORIZONTAL)
                    {
                        if (currentUIDirection == UIDirection.RTL)
                        {
                            content.PositionX = SizeWidth - content.SizeWidth;
                        }
                    }
                    else
                    {
                        // In vertical mode, a positive offsetY means the content's bottom is above
                        // the view's bottom, so the content moves down, but never so its top
                        // passes 0. With SizeHeight 1000, content height 1200 and PositionY -400,
                        // offsetY is 200 and the new Y is -200. With content height 800 and Y
                        // -100, offsetY is 300, which is limited to 100, and the content lands at
                        // Y 0.
                        float offsetY = SizeHeight - content.SizeHeight - content.PositionY;
                        if (offsetY > 0)
                        {
                            if (content.PositionY + offsetY > 0)
                            {
                                offsetY = -1 * content.PositionY;
                            }
                            content.PositionY += offsetY;
                        }
                    }
                }
                // Bar and shadows are refreshed only after the final content position is known.
                ShowScrollBar();
                UpdateScrollShadow();
                // MouseArrow is only relaid out when the content overflows and the preset enables
                // arrows.
                if (NeedMouseArrow())
                {
                    MouseArrow.Instance.UpdateLayout();
                }
            }
        }

        /// <summary>
        /// True once the averaged drag speed on the scroll axis reaches
        /// fastTouchScrollingThreshold.
        /// </summary>
        private bool IsFastTouchScrolling
        {
            get
            {
                return meanVelocity >= fastTouchScrollingThreshold;
            }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="preset">ScrollView preset.</param>
        public ScrollView(string preset) : base(ConvertPreset(preset))
        {
            // presetName is the converted preset, so "Horizontal" and "Vertical" arrive here as
            // C_ScrollViewH_01 and C_ScrollViewV_01. Any other preset name is stored as the
            // orientation itself. The rest of the class compares orientation with HORIZONTAL or
            // VERTICAL, so such a value follows whichever else branch each test has.
            switch (presetName)
            {
                case "C_ScrollViewH_01":
                    orientation = HORIZONTAL;
                    break;
                case "C_ScrollViewV_01":
                case "C_ScrollViewV_02":
                    orientation = VERTICAL;
                    break;
                default:
                    orientation = preset;
                    break;
            }

            // scrollViewPreset is assigned by InitializeComponent while the base constructor runs.
            // The constructor stops here if no ScrollView preset was applied.
            if (scrollViewPreset == null)
            {
                throw new ArgumentNullException("preset was wrong : " + preset);
            }

            // The detector is attached to ClipRoot, so a drag anywhere in the clipped area,
            // including any widened clipping margin, scrolls the content. It is limited to this
            // view's axis.
            panGestureDetector = new PanGestureDetector();
            panGestureDetector.Attach(scrollViewPreset.ClipRoot);
            panGestureDetector.Detected += OnPanGestureDetected;

            if (orientation == VERTICAL)
            {
                panGestureDetector.AddDirection(PanGestureDetector.DirectionVertical);
            }
            else
            {
                panGestureDetector.AddDirection(PanGestureDetector.DirectionHorizontal);
            }

            // Wheel notches are collected in OnWheelEvent and later replayed as one key press.
            WheelEvent += OnWheelEvent;

            FluxLogger.InfoP("[MouseArrow]{%d1}+{%s1} scrollViewPreset.MouseArrowEnabled={%d2}(1:EnableHover, 0:not EnableHover)",
                (long)ID, scrollViewPreset.MouseArrowEnabled == true ? 1 : 0, 9999999L, 9999999L, 9999999L, Name);
            // Hover and LeaveRequired are turned on only for presets with mouse arrows, so
            // OnHovered also gets Leave events and can hide the arrows.
            if (scrollViewPreset.MouseArrowEnabled)
            {
                InputEnabler["Hover"] = true;
                LeaveRequired = true;
            }
        }

        /// <summary>
        /// Initialize this component. Called in constructor. It set proper preset to this component
        /// </summary>
        /// <param name="preset">preset to be applied</param>
        internal override void InitializeComponent(PresetBase preset)
        {
            scrollViewPreset = preset as ScrollViewPresetBase;

            if (scrollViewPreset == null)
            {
                throw new ArgumentNullException(string.Format("preset was wrong : {0}", preset));
            }
        }

        /// <summary>
        /// Gives other classes in the assembly the result of the overridable GetShouldOnScreenView.
        /// </summary>
        internal FluxView GetShouldOnScreenViewInternal(View view)
        {
            return GetShouldOnScreenView(view);
        }

        /// <summary>
        /// Shows the mouse arrows on Down, Motion and Up hover states and hides them on Leave. This
        /// only happens when the content overflows and focus is inside this view. It returns false
        /// on every path, so hover events are never consumed here.
        /// </summary>
        internal override bool OnHovered(object source, View.HoverEventArgs e)
        {
            if (!NeedMouseArrow())
            {
                return false;
            }

            Tizen.NUI.BaseComponents.View curFocusView = Tizen.NUI.FocusManager.Instance.GetCurrentFocusView();
            bool isDescendant = ScrollableUtil.IsDescendant(this, curFocusView);

            if (!isDescendant)
            {
                return false;
            }

            // Only the first touch point's state is checked.
            if (e.Hover.GetState(0) == PointStateType.Down || e.Hover.GetState(0) == PointStateType.Motion || e.Hover.GetState(0) == PointStateType.Up)
            {
                ShowMouseArrow();
            }
            else if (e.Hover.GetState(0) == PointStateType.Leave)
            {
                HideMouseArrow();
            }

            return false;
        }

        /// <summary>
        /// Does nothing unless the platform is in 3D pointing mode. Otherwise it tears down the
        /// shared MouseArrow, destroys the long-press timer and turns hover input off. Dispose
        /// calls it.
        /// </summary>
        private void DeinitMouseArrow()
        {
            if (UIConfig.SupportPointingMode != UIConfig.PointingMode._3D)
            {
                return;
            }
            FluxLogger.InfoP("[MouseArrow]{%d1}+{%s1} MouseArrow.Instance.DeInitialize", (long)ID, 9999999L, 9999999L, 9999999L, 9999999L, Name);
            MouseArrow.Instance.DeInitialize();
            DisposeMouseArrowLongPressTimer();
            InputEnabler["Hover"] = false;
        }

        /// <summary>
        /// MouseArrow is a single shared instance. It is re-targeted to this view's MainRoot, with
        /// this view's callbacks, only when its PreParent is some other view. After showing it, the
        /// arrows' disabled states are brought up to date.
        /// </summary>
        private void ShowMouseArrow()
        {
            if (!NeedMouseArrow())
            {
                return;
            }

            if (MouseArrow.Instance.PreParent != scrollViewPreset.MainRoot)
            {
                float x = 0;
                float y = 0;
                // Only the vertical offset is filled in, so x stays 0.
                GetMouseArrowItemOffset(ref x, ref y);
                MouseArrow.Instance.ResetInfo(scrollViewPreset.MainRoot, OnMouseArrowExecute, OnMouseCursorHiddenEvent, x, y, MouseArrowType.Horizontal);
            }
            // Arrows reused from an earlier show on this MainRoot keep their previous position and
            // callbacks.
            MouseArrow.Instance.ShowWithAnimation();
            SetMouseArrowDisabledProperty();
        }

        /// <summary>
        /// Also clears isScrollAniByMouse, so a scroll finishing later does not refresh arrows that
        /// are already hidden.
        /// </summary>
        private void HideMouseArrow()
        {
            if (!NeedMouseArrow())
            {
                return;
            }
            MouseArrow.Instance.HideWithAnimation();
            isScrollAniByMouse = false;
        }

        /// <summary>
        /// Arrows are needed only when the preset enables them, the content is a Layout with at
        /// least one child, and its first or last child sticks out of the view along the scroll
        /// axis. Children in between are not checked. With width 1000, a first child at x 0 and a
        /// last child at x 700, both 300 wide, everything fits and the result is false. If the last
        /// child is at x 1200, the result is true.
        /// </summary>
        private bool NeedMouseArrow()
        {
            if (scrollViewPreset == null || !scrollViewPreset.MouseArrowEnabled)
            {
                return false;
            }

            Tizen.NUI.BaseComponents.View content = scrollViewPreset.ViewArea?.GetChildAt(0);

            Layout contentChild = content as Layout;
            if (contentChild == null || contentChild.ChildCount == 0)
            {
                return false;
            }

            FluxView firstItem = contentChild.GetChild(0);
            Vector2 firstItemPosition = new Vector2(0, 0);
            // GetRelatePosition writes the item's position relative to this ScrollView into
            // firstItemPosition.
            ScrollableUtil.GetRelatePosition(ref firstItemPosition, this, firstItem);

            FluxView lastItem = contentChild.GetChild(contentChild.ChildCount - 1);
            Vector2 lastItemPosition = new Vector2(0, 0);
            ScrollableUtil.GetRelatePosition(ref lastItemPosition, this, lastItem);

            if (orientation == HORIZONTAL)
            {
                if (firstItemPosition.X >= 0
                    && firstItemPosition.X + firstItem.SizeWidth <= SizeWidth
                    && lastItemPosition.X >= 0
                    && lastItemPosition.X + lastItem.SizeWidth <= SizeWidth)
                {
                    return false;
                }
            }
            else
            {
                if (firstItemPosition.Y >= 0
                    && firstItemPosition.Y + firstItem.SizeHeight <= SizeHeight
                    && lastItemPosition.Y >= 0
                    && lastItemPosition.Y + lastItem.SizeHeight <= SizeHeight)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Sets offsetY to the distance from MainRoot's vertical center to the content's vertical
        /// center. The content center is found by adding ClipRoot, ViewArea and content Y positions
        /// plus half the content height. With MainRoot height 400, all positions 0 and content
        /// height 300, the result is 150 - 200 = -50. offsetX is left unchanged.
        /// </summary>
        private void GetMouseArrowItemOffset(ref float offsetX, ref float offsetY)
        {
            Tizen.NUI.BaseComponents.View content = scrollViewPreset.ViewArea?.GetChildAt(0);

            Layout contentChild = content as Layout;
            if (contentChild != null)
            {
                float centerY = scrollViewPreset.MainRoot.SizeHeight / 2.0f;
                float firstItemY = scrollViewPreset.ClipRoot.PositionY + scrollViewPreset.ViewArea.PositionY + contentChild.PositionY + contentChild.SizeHeight / 2.0f;
                offsetY = firstItemY - centerY;
            }
        }

        /// <summary>
        /// Both arrows start disabled. ShouldDisableMouseArrow enables each side that still has a
        /// neighbour of the focused item.
        /// </summary>
        private void SetMouseArrowDisabledProperty()
        {
            if (!NeedMouseArrow())
            {
                return;
            }

            bool shouldDisablePrevious = true;
            bool shouldDisableNext = true;
            ShouldDisableMouseArrow(ref shouldDisablePrevious, ref shouldDisableNext);
            MouseArrow.Instance.SetDisabledProperty(shouldDisablePrevious, shouldDisableNext);
        }

        /// <summary>
        /// The timer is created once and reused. Each long press only starts it again.
        /// </summary>
        private void StartMouseArrowLongPressTimer()
        {
            if (mouseArrowLongPressTimer == null)
            {
                mouseArrowLongPressTimer = new Timer(MOUSE_ARROW_LONG_PRESS_TIMER_DURATION);
                mouseArrowLongPressTimer.Tick += OnMouseArrowLongPressTimerTick;
            }
            mouseArrowLongPressTimer.Start();
        }

        /// <summary>
        /// Returning true keeps the timer repeating until StopMouseArrowLongPressTimer stops it, so
        /// focus keeps stepping while the arrow is held.
        /// </summary>
        private bool OnMouseArrowLongPressTimerTick(object source, Timer.TickEventArgs e)
        {
            MoveFocusToNextItem(mouseArrowItemTypeForLongPress);
            return true;
        }

        private void StopMouseArrowLongPressTimer()
        {
            mouseArrowLongPressTimer?.Stop();
        }

        /// <summary>
        /// The tick handler is removed before the timer is destroyed, so no late tick can reach
        /// this view.
        /// </summary>
        private void DisposeMouseArrowLongPressTimer()
        {
            if (mouseArrowLongPressTimer != null)
            {
                mouseArrowLongPressTimer.Tick -= OnMouseArrowLongPressTimerTick;
                DestroyUtility.DestroyTimer(ref mouseArrowLongPressTimer);
            }
        }

        /// <summary>
        /// Works from the focused view's index among the content's direct children. With 5
        /// children, focus at index 0 enables only Next, index 4 enables only Previous, and index 2
        /// enables both. If the focused view is deeper in the tree or outside the content, the
        /// index is -1 and both flags are left as they came in.
        /// </summary>
        private void ShouldDisableMouseArrow(ref bool shouldDisablePrevious, ref bool shouldDisableNext)
        {
            if (scrollViewPreset.ViewArea == null)
            {
                return;
            }

            Tizen.NUI.BaseComponents.View curFocusView = Tizen.NUI.FocusManager.Instance.GetCurrentFocusView();
            if (curFocusView == null)
            {
                return;
            }

            Tizen.NUI.BaseComponents.View content = scrollViewPreset.ViewArea?.GetChildAt(0);

            Layout contentChild = content as Layout;
            if (contentChild != null)
            {
                int index = contentChild.GetIndex(curFocusView as FluxView);
                if (index == -1)
                {
                    return;
                }

                if (index != 0)
                {
                    shouldDisablePrevious = false;
                }

                if (index != contentChild.ChildCount - 1)
                {
                    shouldDisableNext = false;
                }
            }
        }

        /// <summary>
        /// Synthesizes a Down arrow key. NEXT in LTR and PREVIOUS in RTL become Right, and the rest
        /// become Left. The key goes straight to ProcessKeyEvent, bypassing OnKey, so the arrows
        /// are not hidden. Because ProcessKeyEvent ignores Left and Right in a vertical view, mouse
        /// arrows only move focus in horizontal views.
        /// </summary>
        private void MoveFocusToNextItem(MouseArrowItemType mouseArrowItemType)
        {
            string keyPressedName = "Left";
            if ((SystemProperty.Instance.UIDirection == UIDirection.LTR && mouseArrowItemType == MouseArrowItemType.NEXT) ||
                (SystemProperty.Instance.UIDirection == UIDirection.RTL && mouseArrowItemType == MouseArrowItemType.PREVIOUS))
            {
                keyPressedName = "Right";
            }
            Key key = new Key()
            {
                KeyPressedName = keyPressedName,
                State = Key.StateType.Down
            };
            ProcessKeyEvent(key);
        }

        /// <summary>
        /// A click moves focus one step and refreshes the arrows. A long press moves one step at
        /// once, then repeats on the timer until it finishes, and the arrows are refreshed only at
        /// the end. Double clicks are ignored.
        /// </summary>
        private void HandleMouseArrowEvent(MouseArrowEventType mouseArrowEventType, MouseArrowItemType mouseArrowItemType)
        {
            switch (mouseArrowEventType)
            {
                case MouseArrowEventType.Click:
                    MoveFocusToNextItem(mouseArrowItemType);
                    SetMouseArrowDisabledProperty();
                    break;
                case MouseArrowEventType.LongPressStarted:
                    MoveFocusToNextItem(mouseArrowItemType);
                    StartMouseArrowLongPressTimer();
                    // OnMouseArrowLongPressTimerTick reads this to know which way to keep
                    // stepping.
                    mouseArrowItemTypeForLongPress = mouseArrowItemType;
                    break;
                case MouseArrowEventType.LongPressFinished:
                    StopMouseArrowLongPressTimer();
                    SetMouseArrowDisabledProperty();
                    break;
                case MouseArrowEventType.DoubleClick:
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Callback handed to MouseArrow.ResetInfo in ShowMouseArrow.
        /// </summary>
        private void OnMouseArrowExecute(object sender, MouseArrowExecuteEventArgs e)
        {
            HandleMouseArrowEvent(e.MouseArrowEventType, e.MouseArrowItemType);
        }

        /// <summary>
        /// Also handed to ResetInfo, so the arrows hide along with the mouse cursor.
        /// </summary>
        private void OnMouseCursorHiddenEvent(object sender, EventArgs e)
        {
            HideMouseArrow();
        }

        /// <summary>
        /// Core of key navigation. Keys across the scroll axis and a missing content view are not
        /// consumed. The next focusable view comes from AutoFocusAlgorithm and is dropped if it
        /// lies outside the content. A move within the same ListH is consumed without scrolling.
        /// Otherwise focus moves and the content is scrolled to show the new focus. When there is
        /// no next view, the virtual GetScrollAmount(string, View) decides, and its default null
        /// leaves the key unconsumed.
        /// </summary>
        private bool ProcessKeyEvent(Key key)
        {
            Tizen.NUI.BaseComponents.View content = scrollViewPreset.ViewArea?.GetChildAt(0);

            if (content == null
                || (orientation == HORIZONTAL && (key.KeyPressedName == "Up" || key.KeyPressedName == "Down"))
                || (orientation == VERTICAL && (key.KeyPressedName == "Left" || key.KeyPressedName == "Right")))
            {
                return false;
            }

            FocusDirection direction = ScrollableUtil.GetFocusDirection(key.KeyPressedName);
            Tizen.NUI.BaseComponents.View currentView = Tizen.NUI.FocusManager.Instance.GetCurrentFocusView();
            Tizen.NUI.BaseComponents.View nextView = AutoFocusAlgorithm.Instance.GetNextFocusableView(currentView, null, direction);

            FluxLogger.FatalP("----------->>> CurrentFocused:[%d1]%s1 nextFocused: [%d2]%s2",
                (long)(currentView?.ID ?? 0), (long)(nextView?.ID ?? 0), 9999999L, 9999999L, 9999999L, currentView?.Name, nextView?.Name);

            // Focus candidates outside the content are treated as if there were none, so the
            // string-based hook decides instead.
            if (!ScrollableUtil.IsDescendant(content, nextView))
            {
                nextView = null;
            }

            // Both views resolve to the same ListH, so the key is consumed here with no focus
            // change or scroll.
            if (IsNextFocusedItemInSameContainer(currentView, nextView))
            {
                return true;
            }

            Vector2 scrollAmount = null;
            if (nextView != null)
            {
                // Focus moves before the amount is computed. The amount call also records the
                // mapped view in currentRequestView.
                FocusManager.Instance.SetCurrentFocusView(nextView);
                scrollAmount = GetScrollAmount(content, nextView);
            }
            else
            {
                // With no next view in the content, subclasses can still scroll by key name.
                scrollAmount = GetScrollAmount(key.KeyPressedName, content);
                if (scrollAmount == null)
                {
                    return false;
                }
            }

            // Reached only when a next view exists. A null amount still counts as handled.
            if (scrollAmount == null)
            {
                return true;
            }

            FluxLogger.FatalP("--------------------------------->>> scrollAmount:%d1,%d2", (int)scrollAmount.X, (int)scrollAmount.Y);
            // A zero amount means the new focus is already on screen: focus has moved, but no
            // scroll events are raised.
            if (!scrollAmount.Equals(Vector2.Zero))
            {
                NotifyScrollStartEvent(EventTriggerName.Key);
                if (scrollViewExtension != null)
                {
                    // Incoming and outgoing items are predicted from the amount before the scroll
                    // starts, so ItemVisibilityChanged fires when the scroll begins.
                    IList<View> incomings = scrollViewExtension.GetNextVisibleViews(this, currentView, direction, scrollAmount);
                    IList<View> outgoings = scrollViewExtension.GetNextOutgoingViews(this, currentView, direction, scrollAmount);

                    NotifyItemVisibilityChangedEvent(incomings, outgoings);
                }
                // Key scrolls are always animated.
                StartScroll(content as FluxView, scrollAmount, true);
            }
            return true;
        }

        /// <summary>
        /// Add a view object at the last to this ScrollView.
        /// </summary>
        /// <param name="child">The view object to be added.</param>
        /// <exception cref="ArgumentNullException">Thrown when the parameter child is null.</exception>
        /// <exception cref="ArgumentException">Thrown when the parameter child has already been added to other container.</exception>
        /// <exception cref="ArgumentException">Thrown when the parameter child is the same with the ViewArea of the this ScrollView.</exception>
        /// <exception cref="ArgumentException">Thrown when an attempt was made to add current instance to itself.</exception>
        public override void Add(View child)
        {
            // The child goes into the preset's AnimatableLayout when there is one, and straight
            // into ViewArea otherwise. With visibility tracking active, the view registered with
            // the observer is the one GetShouldOnScreenView maps the child to, which may be an
            // enclosing ListH or ScrollItemLayout.
            if (scrollViewPreset.AnimatableLayout == null)
            {
                scrollViewPreset.ViewArea?.Add(child);
            }
            else
            {
                scrollViewPreset.AnimatableLayout.Add(child);
            }

            if (scrollViewExtension != null)
            {
                var shouldOnScreenView = GetShouldOnScreenView(child);
                scrollViewExtension.IntersectionObserver.Register(shouldOnScreenView);
            }
        }

        /// <summary>
        /// Remove the given view item from this ScrollView.
        /// </summary>
        /// <param name="child">The view object to be removed.</param>
        /// <exception cref="ArgumentNullException">Thrown when the parameter child is null.</exception>
        /// <exception cref="ArgumentException">Thrown when the parameter child has already been removed from this ScrollView</exception>
        public override void Remove(View child)
        {
            // Mirrors Add: the child leaves the AnimatableLayout if there is one, and ViewArea
            // otherwise.
            if (scrollViewPreset.AnimatableLayout == null)
            {
                scrollViewPreset.ViewArea?.Remove(child);
            }
            else
            {
                scrollViewPreset.AnimatableLayout.Remove(child);
            }

            if (scrollViewExtension != null)
            {
                scrollViewExtension.IntersectionObserver.Unregister(child);
            }
        }

        /// <summary>
        /// Runs once on idle after a burst of wheel notches. Notches past the first shorten the
        /// next scroll animation by (count - 1) * 80, capped at 1000, which StartScroll subtracts
        /// from the motion EndTime. Four notches give 240, and fourteen give 1040, capped to 1000.
        /// The value stays in effect for every later animated scroll until the next burst sets it
        /// again.
        /// </summary>
        private void WheelConvertToKeyEvent()
        {
            wheelEventAddIdler = false;
            if (wheelEventCount > 1)
            {
                reduceAnimatorIntervel = (wheelEventCount - 1) * 80;
                if (reduceAnimatorIntervel > 1000)
                {
                    reduceAnimatorIntervel = 1000;
                }
            }
            else
            {
                reduceAnimatorIntervel = 0;
            }

            // One Down and one Up of the converted key are fed to the window, so a whole burst
            // becomes a single key press with a faster animation.
            Key key = new Key()
            {
                KeyPressedName = wheelCoventPressedKeyName
            };
            key.State = Key.StateType.Down;
            Tizen.NUI.Window.Instance.FeedKey(key);
            key.State = Key.StateType.Up;
            Tizen.NUI.Window.Instance.FeedKey(key);
            // Clearing the count lets the next notch begin a new burst.
            wheelEventCount = 0;
        }

        #region Internal utilities

        /// <summary>
        /// Update the layout with a default animation.
        /// It must be used only when motion is supported. It means that it can only be used when animatableLayout is available.
        /// </summary>
        /// <exception cref="InvalidOperationException">Thrown when this method is called without animatableLayout.</exception>
        public void UpdateLayoutWithAnimation()
        {
            // Needs AnimatableLayout. Each child's Y is recorded, the layout is redone, then each
            // child is put back at its old Y and animated to its new one. Each Y change is kept in
            // layoutAnimationDiffValues by child ID, so RequestChildOnScreen can account for
            // motion still in progress. The dictionary is cleared when the animation finishes.
            if (scrollViewPreset.AnimatableLayout == null)
            {
                throw new InvalidOperationException("This preset doen't support Motion");
            }

            // The player is created once. If one already exists, its current run is cancelled and
            // cleared so old tweens cannot overlap the new ones.
            if (layoutAnimation == null)
            {
                layoutAnimation = new FluxAnimationPlayer(MotionTypes.Undefined);
                layoutAnimation.Finished += OnUpdateLayoutAnimationFinished;
            }
            else
            {
                layoutAnimation.Stop(FluxAnimationPlayer.EndActions.Cancel);
                layoutAnimation.Clear();
            }

            layoutAnimationDiffValues.Clear();

            // Both arrays are indexed by child position, so a child missing at some index keeps
            // the defaults (Y 0, not flagged).
            uint totalChildCount = scrollViewPreset.AnimatableLayout.GetChildCount();
            float[] positionYArray = new float[totalChildCount];
            bool[] isBelowOffset = new bool[totalChildCount];

            for (uint index = 0; index < totalChildCount; index++)
            {
                View childItem = scrollViewPreset.AnimatableLayout.GetChildAt(index);
                if (childItem == null)
                {
                    continue;
                }

                // Children with a negative Y before relayout are flagged. They take their new
                // position directly, with no animation and no diff entry.
                if (childItem.PositionY < 0)
                {
                    isBelowOffset[index] = true;
                }
                else
                {
                    isBelowOffset[index] = false;
                    positionYArray[index] = childItem.PositionY;
                }
            }

            // Relayout computes the target positions, which are read back in the second loop.
            scrollViewPreset.AnimatableLayout.UpdateLayout();
            layoutAnimation.Clear();

            for (uint index = 0; index < totalChildCount; index++)
            {
                FluxView childItem = scrollViewPreset.AnimatableLayout.GetChildAt(index) as FluxView;
                if (childItem == null || isBelowOffset[index])
                {
                    continue;
                }

                // The new Y is captured first, then the child is put back at its old Y, so the
                // tween runs from old to new.
                float afterValue = childItem.PositionY;
                childItem.PositionY = positionYArray[index];
                float diffValue = afterValue - positionYArray[index];

                layoutAnimationDiffValues[childItem.ID] = diffValue;

                MotionSpec motionSpec;
                // Start time, end time and curve come from the spec for the current MotionType. A
                // tween is added only if that type is in the spec table.
                if (MotionSpec.specTable.TryGetValue(motionType, out motionSpec))
                {
                    layoutAnimation.AnimateTo(childItem, "PositionY", afterValue, motionSpec.StartTime, motionSpec.EndTime, motionSpec.Curve);
                }
            }

            layoutAnimation.Play();
        }

        /// <summary>
        /// Layout motion has ended, so the diffs are cleared and all intersections are checked
        /// again.
        /// </summary>
        private void OnUpdateLayoutAnimationFinished(object sender, EventArgs e)
        {
            layoutAnimationDiffValues.Clear();
            if (scrollViewExtension != null)
            {
                FluxLogger.InfoP("UpdateLayoutAniFinished -> CheckIntersectionStart");
                scrollViewExtension.IntersectionObserver.CheckIntersections(null, true, null);
            }
        }

        /// <summary>
        /// Only the first notch of a burst is converted to a key name and schedules
        /// WheelConvertToKeyEvent on idle. Later notches are only counted and return false. If the
        /// wheel has no mapped key, the count is cleared and nothing is scheduled. Without a
        /// FluxApplication no idle callback can be added, so the count is cleared, yet the event is
        /// still reported as consumed.
        /// </summary>
        private bool OnWheelEvent(object source, View.WheelEventArgs e)
        {
            wheelEventCount++;
            if (wheelEventCount > 1)
            {
                return false;
            }

            if (orientation == HORIZONTAL)
            {
                wheelCoventPressedKeyName = GestureDetector.Instance.ConvertWheelEventToHorizontal(e, false);
            }
            else
            {
                wheelCoventPressedKeyName = GestureDetector.Instance.ConvertWheelEventToVertical(e);
            }

            if (wheelCoventPressedKeyName == null)
            {
                wheelEventCount = 0;
                return false;
            }

            FluxApplication application = Tizen.Applications.Application.Current as FluxApplication;
            if (application != null)
            {
                // One delegate instance is reused. wheelEventAddIdler makes sure it is queued at
                // most once per burst, and WheelConvertToKeyEvent clears the flag.
                if (WheelEventDelegate == null)
                {
                    WheelEventDelegate = new IdleCallbackFunctionDelegate(WheelConvertToKeyEvent);
                }

                if (!wheelEventAddIdler)
                {
                    application.AddIdle(WheelEventDelegate);
                    wheelEventAddIdler = true;
                }
            }
            else
            {
                wheelEventCount = 0;
            }
            return true;
        }

        /// <summary>
        /// Handles the direction keys to move the focus and scroll the content.
        /// </summary>
        /// <param name="key">The key event.</param>
        /// <returns>True if the key was consumed.</returns>
        public override bool OnKey(Key key)
        {
            // Only Down events of the four arrow keys are handled. Any Down key hides the mouse
            // arrows first. Up events are never consumed.
            if (key.State == Key.StateType.Down)
            {
                HideMouseArrow();
                switch (key.KeyPressedName)
                {
                    case "Up":
                    case "Down":
                    case "Left":
                    case "Right":
                        return ProcessKeyEvent(key);
                    default:
                        break;
                }
            }
            return false;
        }

        /// <summary>
        /// The ScrollEventOptions.
        /// </summary>
        public ScrollEventOptions ScrollEventOptions
        {
            get
            {
                return (ScrollEventOptions)GetValue(ScrollEventOptionsProperty);
            }
            set
            {
                SetValue(ScrollEventOptionsProperty, value);
            }
        }

        private ScrollEventOptions scrollEventOptions;
        /// <summary>
        /// Assigning the same object does nothing. Assigning null removes the change listener and
        /// destroys the extension. A new object gets the listener, and creates the extension if
        /// visibility events are already enabled on it.
        /// </summary>
        private ScrollEventOptions privateScrollEventOptions
        {
            get => scrollEventOptions;
            set
            {
                if (scrollEventOptions == value)
                {
                    return;
                }
                else if (value == null)
                {
                    FluxLogger.InfoP("scrollEventOption has been disabled");
                    // The earlier equality test returned on null-to-null, so scrollEventOptions is
                    // non-null here.
                    scrollEventOptions.PropertyChanged -= OnScrollEventOptionsPropertyChanged;
                    DestroyScrollViewExtension();
                    scrollEventOptions = null;
                }
                else
                {
                    scrollEventOptions = value;
                    // Visibility tracking only starts if the flag is already set. Turning it on
                    // later is handled by OnScrollEventOptionsPropertyChanged.
                    if (scrollEventOptions.EnableVisibilityChangedEvent)
                    {
                        FluxLogger.InfoP("EnableVisibilityChangedEvent is true");
                        CreateScrollViewExtension();
                    }
                    scrollEventOptions.PropertyChanged += OnScrollEventOptionsPropertyChanged;
                }
            }
        }

        /// <summary>
        /// The ExpandClippingWidthToUIArea.
        /// </summary>
        public bool ExpandClippingWidthToUIArea
        {
            get
            {
                return (bool)GetValue(ExpandClippingWidthToUIAreaProperty);
            }
            set
            {
                SetValue(ExpandClippingWidthToUIAreaProperty, value);
            }
        }

        /// <summary>
        ///The clippingOffset.
        /// </summary>
        public Extents ClippingOffset
        {
            get
            {
                return (Extents)GetValue(ClippingOffsetProperty);
            }
            set
            {
                SetValue(ClippingOffsetProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets whether the scroll bar will be shown or not.
        /// </summary>
        public bool ScrollBarEnabled
        {
            get
            {
                return (bool)GetValue(ScrollBarEnabledProperty);
            }
            set
            {
                SetValue(ScrollBarEnabledProperty, value);
            }
        }

        /// <summary>
        /// Sets type of panning animation this ScrollView uses. It sets the motionType's value as 'Scroll_06' type, by default.
        /// </summary>
        /// <exception cref="InvalidOperationException">Thrown when the parameter value isn't supported.</exception>
        public string MotionType
        {
            // Goes through MotionTypeProperty, so unknown names throw from the setter.
            get { return (string)GetValue(MotionTypeProperty); }
            set { SetValue(MotionTypeProperty, value); }
        }

        /// <summary>
        /// Gets or sets whether the shadow widget shows or not.
        /// </summary>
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
        /// Gets or sets the root layout padding.
        /// </summary>
        public Padding RootLayoutPadding
        {
            // Write-only. The value goes on to the preset RootLayout and cannot be read back here.
            set
            {
                SetValue(RootLayoutPaddingProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the root layout item gap.
        /// </summary>
        public int RootLayoutItemGap
        {
            // Write-only, like RootLayoutPadding.
            set
            {
                SetValue(RootLayoutItemGapProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets whether the fast scroll is enabled. It supports fast scrolling sometimes. Gives quickly scroll effect.
        /// </summary>
        /// <remarks>
        /// The default value of FastScrollEnabled property is false.
        /// </remarks>
        public bool FastScrollEnabled
        {
            get
            {
                return (bool)GetValue(FastScrollEnabledProperty);
            }
            set
            {
                SetValue(FastScrollEnabledProperty, value);
            }
        }

        #endregion

        /// <summary>
        /// The event that is triggered when all scrolling is finished.
        /// </summary>
        public event EventHandler<EventArgs> ScrollFinished
        {
            // Handlers are kept in a private delegate. They run whenever finish handling runs: at
            // the end of an animated scroll, when StopScroll interrupts one, and when a drag ends
            // with no fling.
            add
            {
                scrollFinishedEventHandler += value;
            }
            remove
            {
                scrollFinishedEventHandler -= value;
            }
        }

        /// <summary>
        /// The event that is triggered when events necessary for ReadingSkip occur in ScrollView.
        /// </summary>
        public event EventHandler<ScrollEventArgs> ScrollEvent;

        /// <summary>
        /// Called when a component is disposed.
        /// </summary>
        /// <param name="type">Dispose type.</param>
        protected override void Dispose(Tizen.NUI.DisposeTypes type)
        {
            // Managed parts are released only on explicit dispose. Each handler is removed before
            // the object it listens to is destroyed, so no callback reaches a half-disposed view.
            if (disposed)
            {
                return;
            }

            if (type == DisposeTypes.Explicit)
            {
                if (panGestureDetector != null)
                {
                    panGestureDetector.Detected -= OnPanGestureDetected;
                    // Detaches from the same ClipRoot the constructor attached to.
                    panGestureDetector.Detach(scrollViewPreset.ClipRoot);
                    panGestureDetector.Dispose();
                    panGestureDetector = null;
                }

                if (scrollBarShowTimer != null)
                {
                    scrollBarShowTimer.Tick -= OnShowTimerTick;
                    DestroyUtility.DestroyTimer(ref scrollBarShowTimer);
                }

                if (scrollAni != null)
                {
                    scrollAni.Finished -= OnScrollAniFinished;
                }
                // Called even when scrollAni was never created. The helper takes the field by ref.
                DestroyUtility.DestroyFluxAnimationPlayer(ref scrollAni);

                if (layoutAnimation != null)
                {
                    layoutAnimation.Finished -= OnUpdateLayoutAnimationFinished;
                    DestroyUtility.DestroyFluxAnimationPlayer(ref layoutAnimation);
                }

                WheelEvent -= OnWheelEvent;
                if(WheelEventDelegate != null)
                {
                    // Clearing the field makes a later wheel event build a new delegate.
                    WheelEventDelegate = null;
                }

                // In 3D pointing mode this also tears down the shared MouseArrow and the
                // long-press timer.
                DeinitMouseArrow();

                if (scrollEventOptions != null)
                {
                    // The listener is removed before the extension is destroyed, so an options
                    // change during teardown cannot create a new extension.
                    scrollEventOptions.PropertyChanged -= OnScrollEventOptionsPropertyChanged;
                }
                DestroyScrollViewExtension();
            }

            base.Dispose(type);
        }

        /// <summary>
        /// Static because it runs inside the base constructor call. "Horizontal" becomes
        /// C_ScrollViewH_01, "Vertical" becomes C_ScrollViewV_01, and any other name passes through
        /// unchanged.
        /// </summary>
        private static string ConvertPreset(string type)
        {
            if (type == HORIZONTAL)
            {
                return "C_ScrollViewH_01";
            }
            else if (type == VERTICAL)
            {
                return "C_ScrollViewV_01";
            }
            else
                return type;
        }

        /// <summary>
        /// Sizes ClipRoot so clipping can reach past the view by an offset of start, top, end and
        /// bottom. ViewArea is shifted back by the same start and top amounts, so the content stays
        /// aligned with the ScrollView. Shadows are stretched across the cross axis and placed at
        /// the offset. Nothing is changed unless MainRoot, ClipRoot and ViewArea all exist.
        /// </summary>
        private void UpdateLayoutElements()
        {
            if (scrollViewPreset.MainRoot != null && scrollViewPreset.ClipRoot != null && scrollViewPreset.ViewArea != null)
            {
                Vector4 offset = null;
                if (ExpandClippingWidthToUIArea)
                {
                    // Half the gap between the UI area width, converted to pixels, and this view's
                    // width goes on each side. A UI area of 1920 px and a width of 1600 give 160
                    // per side. A view wider than the UI area gives a negative margin, which
                    // narrows the clip.
                    float additionalWidth = (DisplayMetrics.Instance.UnitToPixel(PolicyManager.Instance.UIAreaUnitSize.Width) - SizeWidth) / 2;

                    if (ClippingOffset == null)
                    {
                        offset = new Vector4(additionalWidth, 0, additionalWidth, 0);
                    }
                    else
                    {
                        offset = new Vector4(additionalWidth, ClippingOffset.Top, additionalWidth, ClippingOffset.Bottom);
                    }
                }
                else if (ClippingOffset != null)
                {
                    // Without expansion, ClippingOffset is used as given. Start and End go to the
                    // left and right slots.
                    offset = new Vector4(ClippingOffset.Start, ClippingOffset.Top, ClippingOffset.End, ClippingOffset.Bottom);
                }
                else
                {
                    offset = Vector4.Zero;
                }

                // With offset 160 and MainRoot at X 0, ClipRoot goes to X -160 with width 1600 +
                // 320 = 1920. ViewArea sits at X 160 inside it, so the content origin stays at the
                // ScrollView's left edge.
                scrollViewPreset.ClipRoot.PositionX = -offset[0] - scrollViewPreset.MainRoot.PositionX;
                scrollViewPreset.ClipRoot.PositionY = -offset[1] - scrollViewPreset.MainRoot.PositionY;
                scrollViewPreset.ClipRoot.SizeWidth = SizeWidth + offset[0] + offset[2];
                scrollViewPreset.ClipRoot.SizeHeight = SizeHeight + offset[1] + offset[3];

                scrollViewPreset.ViewArea.UnitSize = this.UnitSize;
                scrollViewPreset.ViewArea.PositionX = offset[0];
                scrollViewPreset.ViewArea.PositionY = offset[1];

                // Shadows run along the scroll axis ends, so they are stretched to MainRoot's
                // cross size and moved by the cross-axis offset.
                if (orientation == HORIZONTAL)
                {
                    if (scrollViewPreset.ScrollShadow1 != null)
                    {
                        scrollViewPreset.ScrollShadow1.SizeHeight = scrollViewPreset.MainRoot.SizeHeight;
                        scrollViewPreset.ScrollShadow1.PositionY = offset[1];
                    }
                    if (scrollViewPreset.ScrollShadow2 != null)
                    {
                        scrollViewPreset.ScrollShadow2.SizeHeight = scrollViewPreset.MainRoot.SizeHeight;
                        scrollViewPreset.ScrollShadow2.PositionY = offset[1];
                    }
                }
                else
                {
                    if (scrollViewPreset.ScrollShadow1 != null)
                    {
                        scrollViewPreset.ScrollShadow1.SizeWidth = scrollViewPreset.MainRoot.SizeWidth;
                        scrollViewPreset.ScrollShadow1.PositionX = offset[0];
                    }
                    if (scrollViewPreset.ScrollShadow2 != null)
                    {
                        scrollViewPreset.ScrollShadow2.SizeWidth = scrollViewPreset.MainRoot.SizeWidth;
                        scrollViewPreset.ScrollShadow2.PositionX = offset[0];
                    }
                }
            }
        }

        /// <summary>
        /// A callback function that changes the order of operations.
        /// </summary>
        private delegate void IdleCallbackFunctionDelegate();

        /// <summary>
        /// A variable that holds inserted callback function.
        /// </summary>
        private IdleCallbackFunctionDelegate WheelEventDelegate;

        /// <summary>
        /// Gets item view to be focused and unfocused.
        /// In this method, if a row is unfocused, first child of the row will be scaled not the row.
        /// </summary>
        /// <param name="view">item focused/unfocused</param>
        /// <returns>item view</returns>
        protected virtual FluxView GetShouldOnScreenView(View view)
        {
            // Maps an item to the view that should be brought on screen. In normal mode, if the
            // item sits directly in a ScrollableBase, the ancestors up to ViewArea are searched
            // and the first ListH is returned, so the whole row is shown. In fixed mode, the
            // nearest ScrollItemLayout ancestor is returned, and its ScrollType drives
            // GetFixedScrollAmount. Otherwise the item itself is returned, or null when the view
            // is not a FluxView.
            if (view == null)
            {
                return null;
            }

            FluxView item = view as FluxView;

            if (FixedScrollEnabled == false)
            {
                ScrollableBase parentList = item?.GetParent() as ScrollableBase;
                if (parentList != null)
                {
                    for (Container parent = parentList.GetParent(); parent != null && parent != scrollViewPreset.ViewArea; parent = parent.GetParent())
                    {
                        if (parent is ListH)
                        {
                            return (ListH)parent;
                        }
                    }
                }
            }
            else
            {
                // The search stops at the first ancestor that is not a FluxView.
                for (Container parent = item?.GetParent(); parent is FluxView; parent = parent.GetParent())
                {
                    if (parent is ScrollItemLayout)
                    {
                        return (ScrollItemLayout)parent;
                    }
                }
            }
            return item;
        }

        /// <summary>
        /// Walks the same way as the normal mode of GetShouldOnScreenView. If no ListH is found,
        /// the result is whatever ended the loop: ViewArea or null. Only ListH results matter to
        /// IsNextFocusedItemInSameContainer.
        /// </summary>
        private Container GetItemContainer(View item)
        {
            ScrollableBase parentList = item?.GetParent() as ScrollableBase;

            if (parentList == null)
            {
                return null;
            }

            Container container = parentList.GetParent();
            for (; container != null && container != scrollViewPreset.ViewArea; container = container.GetParent())
            {
                if (container is ListH)
                {
                    return (ListH)container;
                }
            }

            return container;
        }

        /// <summary>
        /// True only when both items resolve to a ListH with the same ID. A null next item resolves
        /// to null and gives false.
        /// </summary>
        private bool IsNextFocusedItemInSameContainer(View focusedItem, View nextFocusedItem)
        {
            if (GetItemContainer(focusedItem) is ListH container1 && GetItemContainer(nextFocusedItem) is ListH container2)
            {
                if (container1.ID == container2.ID)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Resets viewPortRect to the whole view. In horizontal mode the rect is inset by the
        /// content's root padding, converted from units to pixels; vertical mode uses the full
        /// view. Then the fixed or the normal calculation runs. Null content or a null child gives
        /// a zero amount and leaves viewPortRect untouched.
        /// </summary>
        private Vector2 GetChildOnScreenScrollAmount(FluxView content, Extents rootPadding, FluxView child)
        {
            Vector2 ret = new Vector2(0, 0);

            if (content == null || child == null)
            {
                return ret;
            }

            if (viewPortRect == null)
            {
                viewPortRect = new Rectangle();
            }

            viewPortRect.Set(0, 0, (int)SizeWidth, (int)SizeHeight);

            if (orientation == HORIZONTAL)
            {
                // Start 60 units and End 60 units move X right by 60 units in pixels and shrink
                // the width by 120 units in pixels.
                viewPortRect.X += DisplayMetrics.Instance.UnitToPixel((int)rootPadding.Start);
                viewPortRect.Y += DisplayMetrics.Instance.UnitToPixel((int)rootPadding.Top);
                viewPortRect.Width -= DisplayMetrics.Instance.UnitToPixel(rootPadding.Start + rootPadding.End);
                viewPortRect.Height -= DisplayMetrics.Instance.UnitToPixel(rootPadding.Top + rootPadding.Bottom);
            }

            if (FixedScrollEnabled)
            {
                // Fixed mode ignores viewPortRect and uses the item's ScrollType.
                ret = GetFixedScrollAmount(content, child);
            }
            else
            {
                ret = GetScrollAmount(content, child);
            }
            return ret;
        }

        /// <summary>
        /// Acts only on a ScrollItemLayout. FitToTop scrolls the content's top to 0 with amount
        /// -PositionY. Offset moves the item so its position relative to this view equals
        /// pixelOffset: an item at (0, 500) with pixelOffset (0, 100) gives (0, -400). FitToBottom
        /// lines the content's bottom up with the view's bottom. Every other ScrollType returns
        /// zero.
        /// </summary>
        private Vector2 GetFixedScrollAmount(FluxView content, FluxView child)
        {
            Vector2 ret = new Vector2(0, 0);

            ScrollItemLayout item = child as ScrollItemLayout;

            if (ret == null || item == null || item.pixelOffset == null)
            {
                return ret;
            }

            if (item.ScrollType == ScrollItemLayout.ScrollTypes.FitToTop)
            {
                ret.Y = -content.PositionY;
            }
            else if (item.ScrollType == ScrollItemLayout.ScrollTypes.Offset)
            {
                // GetRelatePosition writes the child's position relative to this view into ret,
                // which is then turned into the difference to the target offset.
                ScrollableUtil.GetRelatePosition(ref ret, this, child);
                ret = -ret + item.pixelOffset;
                FluxLogger.ErrorP("ScrollAmount :%d1x%d2, FixedScrollOffset:%d3x%d4", (int)ret.X, (int)ret.Y, (int)item.pixelOffset.X, (int)item.pixelOffset.Y);
            }
            else if (item.ScrollType == ScrollItemLayout.ScrollTypes.FitToBottom)
            {
                ret.Y = SizeHeight - content.SizeHeight - content.PositionY;
                FluxLogger.ErrorP("ScrollAmount :%d1x%d2, SizeHeight:%d3, content.SizeHeight:%d4, content.PositionY:%d5",
                    (int)ret.X, (int)ret.Y, (int)SizeHeight, (int)content.SizeHeight, (int)content.PositionY);
            }
            return ret;
        }

        /// <summary>
        /// Reads viewPortRect, which GetChildOnScreenScrollAmount must have set, and overwrites the
        /// shared childPos and contentPos. Horizontal mode makes the smallest move that brings the
        /// child inside the viewport. Vertical mode goes to the top or bottom for first and last
        /// pages, and otherwise centers the child, clamped to the content ends.
        /// </summary>
        private Vector2 GetScrollAmount(FluxView content, FluxView child)
        {
            Vector2 ret = new Vector2(0, 0);

            int vpLeft;
            int vpTop;
            int vpRight;
            int vpBottom;

            // parentPos is the zero vector, so the viewport edges are just viewPortRect's edges.
            Vector2 parentPos = new Vector2();
            vpLeft = (int)parentPos.X + viewPortRect.X;
            vpTop = (int)parentPos.Y + viewPortRect.Y;
            vpRight = (int)parentPos.X + viewPortRect.Right();
            vpBottom = (int)parentPos.Y + viewPortRect.Bottom();

            FluxLogger.FatalP("----------->>> parentPos:%d1,%d2 ", (int)parentPos.X, (int)parentPos.Y);
            FluxLogger.FatalP("=> %d1,%d2,%d3,%d4", vpLeft, vpTop, vpRight, vpBottom);

            ScrollableUtil.GetRelatePosition(ref childPos, this, child);

            // These edges are taken relative to this view before childPos is overwritten further
            // down, so the centering step uses view-relative values.
            int left = (int)childPos.X;
            int top = (int)childPos.Y;
            int right = (int)(childPos.X + child.SizeWidth);
            int bottom = (int)(childPos.Y + child.SizeHeight);

            FluxLogger.FatalP("----------->>>[%d1]%s1 childPos:%d2,%d3 ", (long)ID, (int)childPos.X, (int)childPos.Y, 9999999L, 9999999L, Name);
            FluxLogger.FatalP("=> %d1,%d2,%d3,%d4", vpLeft, vpTop, vpRight, vpBottom);

            int pixelDX = 0;
            int pixelDY = 0;

            if (orientation == HORIZONTAL)
            {
                int value1 = Math.Min(0, left - vpLeft);
                int value2 = Math.Max(0, right - vpRight);
                // With viewport 0..1000 and a child at 900..1200, value2 is 200 and min(900, 200)
                // gives ret.X -200. A child at -150..150 gives value1 -150 and ret.X 150. A child
                // wider than the viewport at 100..1300 gets min(100, 300), so it is left-aligned.
                // There is no clamp to the content ends in this branch.
                pixelDX = value1 != 0 ? value1 : Math.Min(left - vpLeft, value2);
                ret.X = -pixelDX;
            }
            else
            {
                ScrollableUtil.GetRelatePosition(ref contentPos, this, content);
                int contentPosY = (int)contentPos.Y;

                int validPosY = 0;

                // childPos now holds the child's position inside the content. This value drives
                // the page tests, not the edge values above.
                ScrollableUtil.GetRelatePosition(ref childPos, content, child); // Child Origin Position
                validPosY = (int)childPos.Y;

                // First page: the child's bottom inside the content lies above the viewport
                // bottom, so the content goes to the top. Last page: the child's top lies within
                // the final (SizeHeight - viewport top) of the content, so the content goes to the
                // bottom. With SizeHeight 1000 and content 3000, a child at 200 with height 300
                // counts as first page, and a child at 2500 counts as last page because 2500 >
                // 2000. First page is tested first.
                bool isFirstPage = validPosY + child.SizeHeight < viewPortRect.Bottom();
                bool isLastPage = validPosY > content.SizeHeight - (SizeHeight - viewPortRect.Top());

                FluxLogger.FatalP("----------->>>childPosY:%d1 child.SizeHeight:%d2 content.SizeHeight:%d3 isFirstPage:%d4 isLastPage:%d5",
                                        validPosY, (int)child.SizeHeight, (int)content.SizeHeight, Convert.ToInt32(isFirstPage), Convert.ToInt32(isLastPage));

                if (isFirstPage)
                {
                    ret.Y = -content.PositionY;
                }
                else if (isLastPage)
                {
                    ret.Y = SizeHeight - content.SizeHeight - content.PositionY;
                }
                else
                {
                    // Shrinking the viewport by half the free space on each side turns the
                    // smallest-move rule into centering. Viewport height 1000 and child height 300
                    // give subTop 350, leaving 350..650. A child at 900..1200 then gets value2 550
                    // and ret.Y -550, so its top lands at 350.
                    int subTop = (int)(viewPortRect.Height - child.SizeHeight) / 2;
                    vpTop += subTop;
                    vpBottom -= subTop;

                    int value1 = Math.Min(0, top - vpTop);
                    int value2 = Math.Max(0, bottom - vpBottom);
                    pixelDY = value1 != 0 ? value1 : Math.Min(top - vpTop, value2);

                    ret.Y = -pixelDY;
                    FluxLogger.FatalP("----------->>> content.PositionY:%d1 contentPosY:%d2 ret.Y:%d3 content.SizeHeight:%d4 SizeHeight: %d5",
                                        (int)content.PositionY, (int)contentPosY, (int)ret.Y, (int)content.SizeHeight, (int)SizeHeight);

                    // The content's bottom may not rise above the view's bottom.
                    if (contentPosY + ret.Y + content.SizeHeight < SizeHeight)
                    {
                        ret.Y = SizeHeight - content.SizeHeight - content.PositionY;
                    }

                    // The content's top may not drop below 0. This check runs last, so content
                    // shorter than the view ends pinned at the top.
                    if (content.PositionY + ret.Y > 0)
                    {
                        ret.Y = -content.PositionY;
                    }
                }
            }

            FluxLogger.FatalP("----------->>> ret.X:%d1 ret.Y:%d2", (int)ret.X, (int)ret.Y);
            return ret;
        }

        /// <summary>
        /// Builds the root padding from the content Layout's padding, with Start and End taken from
        /// Left and Right in LTR and swapped in RTL. The values are cast to ushort. The mapped view
        /// is stored in currentRequestView, so UpdateLayout can show it again later.
        /// </summary>
        private Vector2 GetScrollAmount(View content, View child)
        {
            Extents rootPadding = new Extents();
            Layout contentLayout = content as Layout;
            if (contentLayout != null)
            {
                rootPadding.Start = currentUIDirection == UIDirection.LTR ? (ushort)contentLayout.LayoutParam.Padding.Left : (ushort)contentLayout.LayoutParam.Padding.Right;
                rootPadding.End = currentUIDirection == UIDirection.LTR ? (ushort)contentLayout.LayoutParam.Padding.Right : (ushort)contentLayout.LayoutParam.Padding.Left;
                rootPadding.Top = (ushort)contentLayout.LayoutParam.Padding.Top;
                rootPadding.Bottom = (ushort)contentLayout.LayoutParam.Padding.Bottom;
            }

            currentRequestView = GetShouldOnScreenView(child);
            return GetChildOnScreenScrollAmount(content as FluxView, rootPadding, currentRequestView);
        }

        /// <summary>
        /// Requests the child item to be shown on the screen.
        /// </summary>
        /// <param name="child">The child.</param>
        /// <param name="flagMotion">Whether to show with motion.</param>
        public void RequestChildOnScreen(FluxView child, bool flagMotion = false)
        {
            FluxLogger.InfoP("[%d1]%s1 child:%s2 %s3  %d2 flagMotion: %d3", (long)ID, child?.ID ?? 0, Convert.ToInt32(flagMotion), 9999999L, 9999999L, Name, child?.GetType()?.Name, child?.Name);

            // Returns without scrolling for a null child, a missing or empty ViewArea, or a child
            // outside the content.
            if (child == null || scrollViewPreset.ViewArea == null || scrollViewPreset.ViewArea.GetChildCount() == 0)
            {
                return;
            }

            View content = scrollViewPreset.ViewArea.GetChildAt(0);
            if (!ScrollableUtil.IsDescendant(content, child))
            {
                return;
            }

            Vector2 scrollAmount = GetScrollAmount(content, child);

            // Only a non-zero amount scrolls. With visibility tracking, the running scroll is
            // stopped first and intersections are checked using this amount plus any pending
            // layout diffs. The move is not animated unless flagMotion is set.
            if (!scrollAmount[0].Equals(0) || !scrollAmount[1].Equals(0))
            {
                if (scrollViewExtension != null)
                {
                    StopScroll();
                    FluxLogger.InfoP("RequestChildOnScreen -> CheckIntersection Start");
                    scrollViewExtension.IntersectionObserver.CheckIntersections(scrollAmount, true, layoutAnimationDiffValues);
                    FluxLogger.InfoP("RequestChildOnScreen -> CheckIntersection Finish");
                }

                StartScroll(content as FluxView, scrollAmount, flagMotion);
            }
        }

        /// <summary>
        /// Gets the amount of scroll of the content in the given direction.
        /// </summary>
        /// <param name="direction">The given direction.</param>
        /// <param name="content">The content host of child components.</param>
        /// <returns>The amount of scroll for the given direction.</returns>
        protected virtual Vector2 GetScrollAmount(string direction, View content)
        {
            // Hook for keys that find no next focusable view in the content. Null means the key is
            // not consumed. A subclass can return how far to scroll for the given key name
            // instead.
            return null;
        }

        /// <summary>
        /// Scroll the content by using the amount of scroll.
        /// </summary>
        /// <param name="content">The content.</param>
        /// <param name="scrollAmount">The amount of scroll.</param>
        /// <param name="flagAni">Whether to do animation or not.</param>
        private void StartScroll(FluxView content, Vector2 scrollAmount, bool flagAni)
        {
            // A null or zero amount does nothing, not even a scroll bar refresh. Otherwise any
            // running scroll is stopped first, and that runs finish handling for it before the new
            // scroll begins.
            if (content == null || scrollAmount == null || scrollAmount.Equals(Vector2.Zero))
            {
                return;
            }

            StopScroll();
            if (flagAni)
            {
                // The scroll player is created once, and OnScrollAniFinished is attached once.
                if (scrollAni == null)
                {
                    scrollAni = new FluxAnimationPlayer(MotionTypes.Undefined);
                    scrollAni.Finished += OnScrollAniFinished;
                }
                scrollAni.Clear();

                FluxLogger.InfoP("MotionType : %s1", 9999999L, 9999999L, 9999999L, 9999999L, 9999999L, FluxLogger.EnumToString(motionType));

                MotionSpec motionSpec;
                // Tweens are added only when the current MotionType is in the spec table.
                if (MotionSpec.specTable.TryGetValue(motionType, out motionSpec))
                {
                    // In the animated path only the component on this view's axis is animated, and
                    // the other one is ignored. The direct path below applies both.
                    if (!scrollAmount[0].Equals(0) && orientation == HORIZONTAL)
                    {
                        // While a key is held and FastScrollEnabled is on, each step runs linearly
                        // over the key-repeat interval, so one step ends as the next repeat
                        // arrives. Otherwise the spec's EndTime is shortened by the wheel
                        // reduction.
                        if (RepeatKeyManager.Instance.LongPressedForScrollBase && FastScrollEnabled == true)
                        {
                            scrollAni.AnimateTo(content, "PositionX", content.PositionX + scrollAmount[0], motionSpec.StartTime, RepeatKeyManager.Instance.Interval, CurveValues.Linear);
                        }
                        else
                        {
                            scrollAni.AnimateTo(content, "PositionX", content.PositionX + scrollAmount[0], motionSpec.StartTime, motionSpec.EndTime - reduceAnimatorIntervel, motionSpec.Curve);
                        }
                    }
                    if (!scrollAmount[1].Equals(0) && orientation == VERTICAL)
                    {
                        if (RepeatKeyManager.Instance.LongPressedForScrollBase && FastScrollEnabled == true)
                        {
                            scrollAni.AnimateTo(content, "PositionY", content.PositionY + scrollAmount[1], motionSpec.StartTime, RepeatKeyManager.Instance.Interval, CurveValues.Linear);
                        }
                        else
                        {
                            scrollAni.AnimateTo(content, "PositionY", content.PositionY + scrollAmount[1], motionSpec.StartTime, motionSpec.EndTime - reduceAnimatorIntervel, motionSpec.Curve);
                        }
                    }

                }

                scrollAni.Play();
            }
            else
            {
                // Drags and RequestChildOnScreen without motion move the content at once.
                content.PositionX += scrollAmount[0];
                content.PositionY += scrollAmount[1];
            }

            ShowScrollBar();
            UpdateScrollShadow();
        }

        /// <summary>
        /// Stop the scroll.
        /// </summary>
        private void StopScroll()
        {
            // Only acts on a playing animation. It jumps to the final values, then calls
            // OnScrollAniFinished itself, so focus correction and finish events still happen for
            // the interrupted scroll.
            if (scrollAni?.State == FluxAnimationPlayer.States.Playing)
            {
                scrollAni.Reset(FluxAnimationPlayer.EndActions.StopFinal);
                OnScrollAniFinished(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Returns true when focus is not inside this view. In complete mode, the focused view must
        /// lie wholly within 0..Size on the scroll axis. Otherwise any overlap is enough. With
        /// SizeHeight 1000, a focused view at Y 950 with height 100 fails the complete test but
        /// passes the partial one. Uses the shared focusPos.
        /// </summary>
        private bool IsFocusVisible(bool completelyVisible)
        {
            View view = FocusManager.Instance.GetCurrentFocusView();
            if (!ScrollableUtil.IsDescendant(this, view))
            {
                return true;
            }

            ScrollableUtil.GetRelatePosition(ref focusPos, this, view);

            if (completelyVisible)
            {
                if (orientation == VERTICAL)
                {
                    if (focusPos.Y < 0 || (focusPos.Y + view.SizeHeight) > SizeHeight)
                    {
                        return false;
                    }
                }
                else
                {
                    if (focusPos.X < 0 || (focusPos.X + view.SizeWidth) > SizeWidth)
                    {
                        return false;
                    }
                }
            }
            else
            {
                if (orientation == VERTICAL)
                {
                    if ((focusPos.Y + view.SizeHeight) < 0 || focusPos.Y > SizeHeight)
                    {
                        return false;
                    }
                }
                else
                {
                    if ((focusPos.X + view.SizeWidth) < 0 || focusPos.X > SizeWidth)
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Runs for animated finishes, StopScroll interrupts and zero-fling drag ends. Focus is
        /// corrected first, then listeners are notified, then item visibility is checked again when
        /// tracking is active.
        /// </summary>
        private void OnScrollAniFinished(object sender, EventArgs e)
        {
            UpdateFocusHandler();

            NotifyScrollFinishedEvent();

            if (scrollViewExtension != null)
            {
                switch (lastEventTrigger)
                {
                    case EventTriggerName.Touch:
                        scrollViewExtension.IntersectionObserver.StartDebounceTimer();
                        break;
                    default:
                        scrollViewExtension?.IntersectionObserver.CheckIntersections(null, true, null);
                        break;
                }
            }

            // Set when a drag ends without a fling. The arrows are refreshed once and the flag is
            // cleared.
            if (isScrollAniByMouse)
            {
                SetMouseArrowDisabledProperty();
                isScrollAniByMouse = false;
            }
        }

        /// <summary>
        /// Acts only after a drag, when focusHintSide has been set. If the focused view is no
        /// longer wholly visible, a 1x1 rectangle is placed just outside the edge the drag moved
        /// toward. The nearest focusable view is then searched for from there, looking into the
        /// view. For TOP with ScreenPosition (100, 200), the rectangle is at (100, 199) and the
        /// search goes Down. A found view gets focus and is scrolled fully into view.
        /// </summary>
        private void UpdateFocusHandler()
        {
            FluxLogger.InfoP("focusHintSide: %s1", 9999999L, 9999999L, 9999999L, 9999999L, 9999999L, FluxLogger.EnumToString(focusHintSide));

            if (focusHintSide != SideType.NONE)
            {
                if (IsFocusVisible(true) == false)
                {
                    if (baseRect == null)
                    {
                        baseRect = new Rectangle();
                    }

                    FocusDirection direction = FocusDirection.Down;
                    if (focusHintSide == SideType.TOP)
                    {
                        baseRect.Set((int)ScreenPosition.X, (int)ScreenPosition.Y - 1, 1, 1);
                        direction = FocusDirection.Down;
                    }
                    else if (focusHintSide == SideType.BOTTOM)
                    {
                        baseRect.Set((int)ScreenPosition.X, (int)(ScreenPosition.Y + SizeHeight), 1, 1);
                        direction = FocusDirection.Up;
                    }
                    else if (focusHintSide == SideType.LEFT)
                    {
                        baseRect.Set((int)ScreenPosition.X - 1, (int)ScreenPosition.Y, 1, 1);
                        direction = FocusDirection.Right;
                    }
                    else if (focusHintSide == SideType.RIGHT)
                    {
                        baseRect.Set((int)(ScreenPosition.X + SizeWidth), (int)ScreenPosition.Y, 1, 1);
                        direction = FocusDirection.Left;
                    }

                    View view = AutoFocusAlgorithm.Instance.FindNearestFocusableView(this, baseRect, direction);

                    if (view != null)
                    {
                        FocusManager.Instance.SetCurrentFocusView(view);
                        CompletelyShowChild(view);
                    }
                }
                // Cleared whether or not focus moved, so only the first finish after a drag can
                // move focus.
                focusHintSide = SideType.NONE;
            }
        }

        /// <summary>
        /// Does nothing without AnimatableLayout. Uses the content's padding, converted to pixels,
        /// as the inner bounds. It moves the mapped view the smallest amount, along the scroll
        /// axis, that brings it inside them, with no clamp to the content ends. Uses the shared
        /// childPos.
        /// </summary>
        private void CompletelyShowChild(View child)
        {
            if (scrollViewPreset.AnimatableLayout == null)
            {
                return;
            }

            FluxView view = GetShouldOnScreenView(child);
            if (view == null)
            {
                return;
            }

            View content = scrollViewPreset.ViewArea?.GetChildAt(0);
            Layout contentChild = content as Layout;
            if (contentChild != null)
            {
                int left = DisplayMetrics.Instance.UnitToPixel(contentChild.LayoutParam.Padding.Left);
                int top = DisplayMetrics.Instance.UnitToPixel(contentChild.LayoutParam.Padding.Top);
                int right = (int)SizeWidth - DisplayMetrics.Instance.UnitToPixel(contentChild.LayoutParam.Padding.Right);
                int bottom = (int)SizeHeight - DisplayMetrics.Instance.UnitToPixel(contentChild.LayoutParam.Padding.Bottom);

                ScrollableUtil.GetRelatePosition(ref childPos, this, view);

                int cLeft = (int)childPos.X;
                int cTop = (int)childPos.Y;
                int cRight = (int)(childPos.X + view.SizeWidth);
                int cBottom = (int)(childPos.Y + view.SizeHeight);

                Vector2 scrollAmount = new Vector2(0, 0);
                int pixelDX = 0;
                int pixelDY = 0;

                if (orientation == HORIZONTAL)
                {
                    int value1 = Math.Min(0, cLeft - left);
                    int value2 = Math.Max(0, cRight - right);
                    // Same smallest-move rule as the horizontal branch of GetScrollAmount. A child
                    // whose left edge is 40 px before the padded left edge is scrolled 40 px
                    // toward the end.
                    pixelDX = value1 != 0 ? value1 : Math.Min(cLeft - left, value2);

                    scrollAmount.X = -pixelDX;
                }
                else
                {
                    int value1 = Math.Min(0, cTop - top);
                    int value2 = Math.Max(0, cBottom - bottom);
                    pixelDY = value1 != 0 ? value1 : Math.Min(cTop - top, value2);

                    scrollAmount.Y = -pixelDY;
                }

                if (scrollViewExtension != null)
                {
                    // Intersections are checked with the planned amount before the animated scroll
                    // starts.
                    scrollViewExtension.IntersectionObserver.CheckIntersections(scrollAmount, false, null);
                }

                StartScroll(contentChild, scrollAmount, true);
            }
        }

        /// <summary>
        /// Needs both shadows. When disabled, both are hidden. Shadow1 shows while content is
        /// scrolled past its start (Position &lt; 0), and Shadow2 shows while content extends past
        /// the view's end. With height 1000 and content 2000: Y -500 shows both, Y 0 shows only
        /// Shadow2, and Y -1000 shows only Shadow1.
        /// </summary>
        private void UpdateScrollShadow()
        {
            if (scrollViewPreset.ScrollShadow1 == null || scrollViewPreset.ScrollShadow2 == null)
            {
                return;
            }

            if (ScrollShadowEnabled == false)
            {
                scrollViewPreset.ScrollShadow1.Hide();
                scrollViewPreset.ScrollShadow2.Hide();
                return;
            }

            View content = scrollViewPreset.ViewArea.GetChildAt(0);
            if (content == null)
            {
                return;
            }

            FluxLogger.InfoP("----------->>> content Position:%d1,%d2 content Size:%d3*%d4", (int)content.PositionX, (int)content.PositionY, (int)content.SizeWidth, (int)content.SizeHeight);
            FluxLogger.InfoP("Size: %d1*%d2", (int)SizeWidth, (int)SizeHeight);

            if (orientation == HORIZONTAL)
            {
                if (content.PositionX < 0)
                {
                    scrollViewPreset.ScrollShadow1.Show();
                }
                else
                {
                    scrollViewPreset.ScrollShadow1.Hide();
                }

                if (content.PositionX + content.SizeWidth > SizeWidth)
                {
                    scrollViewPreset.ScrollShadow2.Show();
                }
                else
                {
                    scrollViewPreset.ScrollShadow2.Hide();
                }
            }
            else
            {
                if (content.PositionY < 0)
                {
                    scrollViewPreset.ScrollShadow1.Show();
                }
                else
                {
                    scrollViewPreset.ScrollShadow1.Hide();
                }

                if (content.PositionY + content.SizeHeight > SizeHeight)
                {
                    scrollViewPreset.ScrollShadow2.Show();
                }
                else
                {
                    scrollViewPreset.ScrollShadow2.Hide();
                }
            }
        }

        /// <summary>
        /// When bars are disabled or the content fits along the axis, the bar is hidden through
        /// opacity 0. Otherwise the range is 0..(content size - view size) in pixels, the current
        /// value is |Position| clamped to that range, and the thumb is the bar's length scaled by
        /// view/content. With view 1000, content 4000 and Y -1500: Max 3000, Current 1500, and the
        /// thumb is a quarter of the bar.
        /// </summary>
        private void ShowScrollBar()
        {
            if (scrollViewPreset.ScrollBar == null)
            {
                return;
            }

            if (ScrollBarEnabled == false)
            {
                scrollViewPreset.ScrollBar.Opacity = 0;
                return;
            }

            View content = scrollViewPreset.ViewArea.GetChildAt(0);
            if (content == null)
            {
                return;
            }

            FluxLogger.FatalP("----------->>> content Size:%d1*%d2   Size: %d3*%d4", (int)content.SizeWidth, (int)content.SizeHeight, (int)SizeWidth, (int)SizeHeight);
            if (orientation == HORIZONTAL)
            {
                if (content.SizeWidth < SizeWidth || content.SizeWidth.Equals(SizeWidth))
                {
                    scrollViewPreset.ScrollBar.Opacity = 0;
                    return;
                }
            }
            else
            {
                if (content.SizeHeight < SizeHeight || content.SizeHeight.Equals(SizeHeight))
                {
                    scrollViewPreset.ScrollBar.Opacity = 0;
                    return;
                }
            }

            // The appear animation plays only when the bar was hidden, so repeated scrolls do not
            // replay it.
            if (scrollbarVisiblity == false)
            {
                scrollViewPreset.ScrollBar.RaiseToTop();
                scrollViewPreset.ScrollBar.ShowWithAppearAnimation();
            }

            if (orientation == HORIZONTAL)
            {
                scrollViewPreset.ScrollBar.MinValue = 0;
                scrollViewPreset.ScrollBar.MaxValue = (uint)(content.SizeWidth - SizeWidth);
                uint value = (uint)Math.Abs(content.PositionX);
                if (value > scrollViewPreset.ScrollBar.MaxValue)
                {
                    value = scrollViewPreset.ScrollBar.MaxValue;
                }
                scrollViewPreset.ScrollBar.CurrentValue = value;
                scrollViewPreset.ScrollBar.ScrollSize = new UnitSize(DisplayMetrics.Instance.PixelToUnit((int)(scrollViewPreset.ScrollBar.SizeWidth * SizeWidth / content.SizeWidth)), 1);

            }
            else
            {
                scrollViewPreset.ScrollBar.MinValue = 0;
                scrollViewPreset.ScrollBar.MaxValue = (uint)(content.SizeHeight - SizeHeight);
                uint value = (uint)Math.Abs(content.PositionY);
                if (value > scrollViewPreset.ScrollBar.MaxValue)
                {
                    value = scrollViewPreset.ScrollBar.MaxValue;
                }
                scrollViewPreset.ScrollBar.CurrentValue = value;
                scrollViewPreset.ScrollBar.ScrollSize = new UnitSize(1, DisplayMetrics.Instance.PixelToUnit((int)(scrollViewPreset.ScrollBar.SizeHeight * SizeHeight / content.SizeHeight)));
            }

            // The hide timer is created once. Every call restarts it, so the bar stays visible
            // until 1200 ms after the last scroll.
            if (scrollBarShowTimer == null)
            {
                scrollBarShowTimer = new Timer(1200);
                scrollBarShowTimer.Tick += OnShowTimerTick;
            }
            scrollBarShowTimer.Start();

            scrollbarVisiblity = true;
        }

        /// <summary>
        /// Fades the bar out. Returning false stops the timer, so it only runs again when
        /// ShowScrollBar restarts it.
        /// </summary>
        private bool OnShowTimerTick(object source, EventArgs e)
        {
            if (scrollViewPreset.ScrollBar != null)
            {
                scrollViewPreset.ScrollBar.HideWithDisappearAnimation();
                scrollbarVisiblity = false;
            }
            return false;
        }

        /// <summary>
        /// Clamps a proposed delta so the content keeps covering the view. Its end may not move
        /// inside the view's end, and its start may not pass 0. The start check runs last, so
        /// shorter content stays at 0. With height 1000, content 3000 at Y -1900 and ret.Y -300:
        /// -1900 - 300 + 3000 = 800 &lt; 1000, so ret.Y becomes 1000 - 3000 + 1900 = -100.
        /// </summary>
        private void ValidateScrollAmount(FluxView content, ref Vector2 ret)
        {
            ScrollableUtil.GetRelatePosition(ref contentPos, this, content);
            if (orientation == HORIZONTAL)
            {
                int contentPosX = (int)contentPos.X;

                if (contentPosX + ret.X + content.SizeWidth < SizeWidth)
                {
                    ret.X = SizeWidth - content.SizeWidth - content.PositionX;
                }

                if (content.PositionX + ret.X > 0)
                {
                    ret.X = -content.PositionX;
                }
            }
            else
            {
                int contentPosY = (int)contentPos.Y;

                if (contentPosY + ret.Y + content.SizeHeight < SizeHeight)
                {
                    ret.Y = SizeHeight - content.SizeHeight - content.PositionY;
                }

                if (content.PositionY + ret.Y > 0)
                {
                    ret.Y = -content.PositionY;
                }
            }
        }

        /// <summary>
        /// Only primary-button pans with a FluxView content are handled. Each pan state goes to its
        /// own handler.
        /// </summary>
        private void OnPanGestureDetected(object source, PanGestureDetector.DetectedEventArgs e)
        {
            if (!GestureDetector.Instance.IsPrimaryMouseButton(e.PanGesture))
            {
                return;
            }

            FluxView content = scrollViewPreset.ViewArea.GetChildAt(0) as FluxView;
            if (content == null)
            {
                return;
            }

            if (e.PanGesture.State == Gesture.StateType.Started)
            {
                OnGestureStarted(e);
            }
            else if (e.PanGesture.State == Gesture.StateType.Continuing)
            {
                OnGestureContinuing(e, content);
            }
            else if (e.PanGesture.State == Gesture.StateType.Finished)
            {
                FluxLogger.FatalP("e.PanGesture Velocity:  %f1, %f2", 9999999L, 9999999L, 9999999L, 9999999L, 9999999L, null, null, null, null, null, e.PanGesture.ScreenVelocity.X, e.PanGesture.ScreenVelocity.Y);
                OnGestureFinished(e, content);
            }
        }

        /// <summary>
        /// The sign of the release velocity picks the side. With zero velocity, the total move
        /// since the drag began decides. Moving up or left gives TOP or LEFT, which makes
        /// UpdateFocusHandler search from the top or left edge.
        /// </summary>
        private void UpdateFocusSideByGesture(PanGestureDetector.DetectedEventArgs e)
        {
            if (orientation == VERTICAL)
            {
                if (e.PanGesture.ScreenVelocity.Y < 0)
                {
                    focusHintSide = SideType.TOP;
                }
                else if (e.PanGesture.ScreenVelocity.Y > 0)
                {
                    focusHintSide = SideType.BOTTOM;
                }
                else
                {
                    focusHintSide = (e.PanGesture.ScreenPosition.Y - startScreenPosition.Y) < 0 ? SideType.TOP : SideType.BOTTOM;
                }
            }
            else
            {
                if (e.PanGesture.ScreenVelocity.X < 0)
                {
                    focusHintSide = SideType.LEFT;
                }
                else if (e.PanGesture.ScreenVelocity.X > 0)
                {
                    focusHintSide = SideType.RIGHT;
                }
                else
                {
                    focusHintSide = (e.PanGesture.ScreenPosition.X - startScreenPosition.X) < 0 ? SideType.LEFT : SideType.RIGHT;
                }
            }
        }

        /// <summary>
        /// A baseline visibility record is taken quietly if none exists, so later checks can report
        /// changes. Any running animation is stopped, the start position is recorded for
        /// UpdateFocusSideByGesture, and listeners are told a touch scroll began.
        /// </summary>
        private void OnGestureStarted(PanGestureDetector.DetectedEventArgs e)
        {
            if (scrollViewExtension != null && !scrollViewExtension.IntersectionObserver.HasVisibilityHistory)
            {
                scrollViewExtension.IntersectionObserver.CheckIntersectionsWithoutNotification();
            }

            StopScroll();
            startScreenPosition = e.PanGesture.ScreenPosition;
            focusHintSide = SideType.NONE;

            NotifyScrollStartEvent(EventTriggerName.Touch);

            meanVelocity = 0;
            numOfGestureContinuing = 0;
        }

        /// <summary>
        /// Follows the finger. The displacement since the last pan event, on the scroll axis only,
        /// is clamped and applied at once without animation.
        /// </summary>
        private void OnGestureContinuing(PanGestureDetector.DetectedEventArgs e, FluxView content)
        {
            Vector2 ret = new Vector2(0, 0);

            if (orientation == VERTICAL)
            {
                ret.Y = e.PanGesture.ScreenDisplacement.Y;
            }
            else
            {
                ret.X = e.PanGesture.ScreenDisplacement.X;
            }

            ValidateScrollAmount(content, ref ret);

            StopScroll();

            if (scrollViewExtension != null)
            {
                RecordMeanVelocity(e.PanGesture.ScreenVelocity);

                // During fast drags, per-move checks are replaced by the observer's timers. Slow
                // drags with a non-zero delta check every move. The debounce is restarted in both
                // cases.
                if (IsFastTouchScrolling)
                {
                    scrollViewExtension.IntersectionObserver.StartDebounceTimer();
                    scrollViewExtension.IntersectionObserver.StartThrottleTimer();
                }
                else if (!ret.Equals(Vector2.Zero))
                {
                    scrollViewExtension.IntersectionObserver.CheckIntersections(null, false, null);
                }
                scrollViewExtension.IntersectionObserver.StartDebounceTimer();
            }

            StartScroll(content, ret, false);
        }
        /// <summary>
        /// Set when a drag ends without a fling, so OnScrollAniFinished refreshes the mouse arrows.
        /// It is cleared there and in HideMouseArrow.
        /// </summary>
        bool isScrollAniByMouse = false;

        /// <summary>
        /// Fling distance is 100 times the release velocity on the axis, clamped by
        /// ValidateScrollAmount. A velocity of -2.5 proposes -250 px. A zero result runs finish
        /// handling at once, which also sends focus back into view. A release outside the
        /// RootLayout's bounds hides the mouse arrows.
        /// </summary>
        private void OnGestureFinished(PanGestureDetector.DetectedEventArgs e, FluxView content)
        {
            UpdateFocusSideByGesture(e);

            Vector2 ret = new Vector2(0, 0);
            if (orientation == VERTICAL)
            {
                ret.Y = e.PanGesture.ScreenVelocity.Y * 100;
            }
            else
            {
                ret.X = e.PanGesture.ScreenVelocity.X * 100;
            }

            ValidateScrollAmount(content, ref ret);

            if (!ret.Equals(Vector2.Zero))
            {
                StopScroll();
                if (scrollViewExtension != null)
                {
                    // Intersections are checked with the planned fling amount before the animation
                    // starts.
                    scrollViewExtension.IntersectionObserver.CheckIntersections(ret, true, null);
                }

                StartScroll(content, ret, true);
            }
            else
            {
                isScrollAniByMouse = true;
                OnScrollAniFinished(this, EventArgs.Empty);
            }
            if (e.PanGesture.Position.X < 0 || e.PanGesture.Position.Y < 0 || e.PanGesture.Position.X > scrollViewPreset.RootLayout.SizeWidth || e.PanGesture.Position.Y > scrollViewPreset.RootLayout.SizeHeight)
            {
                HideMouseArrow();
            }
        }

        /// <summary>
        /// Keeps a running mean of absolute velocity on the scroll axis, in windows of nine
        /// samples. When the count reaches 10 it is set back to 1 and the mean is cleared. Samples
        /// 4, 8 and 12 give means of 4, 6 and 8.
        /// </summary>
        private void RecordMeanVelocity(Vector2 velocity)
        {
            float currentVelocity = Math.Abs(orientation == HORIZONTAL ? velocity.X : velocity.Y);
            numOfGestureContinuing++;

            if (numOfGestureContinuing == 10)
            {
                numOfGestureContinuing = 1;
                meanVelocity = 0;
            }

            meanVelocity = (meanVelocity * (numOfGestureContinuing - 1) + currentVelocity) / numOfGestureContinuing;
        }

        /// <summary>
        /// The trigger is kept so later visibility and finish events report what started the
        /// scroll.
        /// </summary>
        private void NotifyScrollStartEvent(string eventTrigger)
        {
            lastEventTrigger = eventTrigger;

            ScrollEvent?.Invoke(this, new ScrollEventArgs(ScrollEventArgs.ScrollEventType.ScrollStarted, eventTrigger));
        }

        /// <summary>
        /// Also subscribed to the observer's Intersect event, so both predicted and observed
        /// visibility changes arrive here with the current trigger.
        /// </summary>
        private void NotifyItemVisibilityChangedEvent(IList<View> incoming, IList<View> outgoing)
        {
            FluxLogger.InfoP("incoming : %d1 outgoing :%d2", incoming.Count, outgoing.Count);
            if ((ScrollEvent != null && incoming.Count > 0) || outgoing.Count > 0)
            {
                ScrollEvent?.Invoke(this, new ScrollEventArgs(ScrollEventArgs.ScrollEventType.ItemVisibilityChanged, lastEventTrigger, incoming, outgoing));
            }
        }

        /// <summary>
        /// ScrollFinished handlers run first, then ScrollEvent with the trigger, and then the
        /// trigger is set back to Undefined.
        /// </summary>
        private void NotifyScrollFinishedEvent()
        {
            scrollFinishedEventHandler?.Invoke(this, EventArgs.Empty);

            ScrollEvent?.Invoke(this, new ScrollEventArgs(ScrollEventArgs.ScrollEventType.ScrollFinished, lastEventTrigger));

            lastEventTrigger = EventTriggerName.Undefined;
        }

        /// <summary>
        /// Turning EnableVisibilityChangedEvent on creates the extension, and turning it off
        /// destroys it. Interval changes are copied to a live observer, and are ignored when there
        /// is none.
        /// </summary>
        private void OnScrollEventOptionsPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case nameof(ScrollEventOptions.EnableVisibilityChangedEvent):
                    if (ScrollEventOptions.EnableVisibilityChangedEvent)
                    {
                        CreateScrollViewExtension();
                    }
                    else
                    {
                        DestroyScrollViewExtension();
                    }
                    break;
                case nameof(ScrollEventOptions.DebounceInterval):
                    if (scrollViewExtension != null)
                    {
                        scrollViewExtension.IntersectionObserver.DebounceInterval = this.ScrollEventOptions.DebounceInterval;
                    }
                    break;
                case nameof(ScrollEventOptions.ThrottleInterval):
                    if (scrollViewExtension != null)
                    {
                        scrollViewExtension.IntersectionObserver.ThrottleInterval = this.ScrollEventOptions.ThrottleInterval;
                    }
                    break;
            }
        }

        /// <summary>
        /// The extension watches ViewArea with the options' detecting offset. It forwards
        /// intersections to NotifyItemVisibilityChangedEvent and clears its history when this view
        /// resizes. The mapped view of each current content child is registered. With empty
        /// content, registration is left to Add.
        /// </summary>
        private void CreateScrollViewExtension()
        {
            scrollViewExtension = new ScrollViewExtension(scrollViewPreset.ViewArea, this.ScrollEventOptions.DetectingAreaUnitOffset);
            scrollViewExtension.IntersectionObserver.Intersect += NotifyItemVisibilityChangedEvent;
            SizeChanged += UpdateVisibilityHistoryOnScrollViewSizeChanged;

            scrollViewExtension.IntersectionObserver.ThrottleInterval = this.ScrollEventOptions.ThrottleInterval;
            scrollViewExtension.IntersectionObserver.DebounceInterval = this.ScrollEventOptions.DebounceInterval;

            IList<View> viewItems = scrollViewPreset.ViewArea?.GetChildAt(0)?.Children;
            if (viewItems == null || viewItems.Count == 0)
            {
                return;
            }

            foreach (var item in viewItems)
            {
                var shouldOnScreenView = GetShouldOnScreenView(item);
                scrollViewExtension.IntersectionObserver.Register(shouldOnScreenView);
            }
        }

        /// <summary>
        /// Unsubscribes SizeChanged even when no extension exists.
        /// </summary>
        private void DestroyScrollViewExtension()
        {
            if (scrollViewExtension != null)
            {
                scrollViewExtension.IntersectionObserver.Intersect -= NotifyItemVisibilityChangedEvent;

                scrollViewExtension.Dispose();
                scrollViewExtension = null;
            }
            SizeChanged -= UpdateVisibilityHistoryOnScrollViewSizeChanged;
        }

        /// <summary>
        /// A resize makes recorded visibility stale, so history is cleared and all items are
        /// checked again.
        /// </summary>
        private void UpdateVisibilityHistoryOnScrollViewSizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (scrollViewExtension != null)
            {
                scrollViewExtension.IntersectionObserver.ClearVisibilityHistory();
                scrollViewExtension.IntersectionObserver.CheckIntersections(null, true, null);
            }
        }

        /// <summary>
        /// Edge of the view from which UpdateFocusHandler searches for a new focus after a drag.
        /// NONE means no search.
        /// </summary>
        private enum SideType
        {
            NONE,
            LEFT,
            RIGHT,
            TOP,
            BOTTOM,
        }

        /// <summary>
        /// Set only in the constructor. Compared with HORIZONTAL and VERTICAL throughout.
        /// </summary>
        internal readonly string orientation;

        /// <summary>
        /// The last view mapped by GetScrollAmount(View, View). UpdateLayout shows it again when
        /// focus is not in the content.
        /// </summary>
        private FluxView currentRequestView = null;
        /// <summary>
        /// Wheel notches since the last idle replay. Read by WheelConvertToKeyEvent to shorten the
        /// animation.
        /// </summary>
        private int wheelEventCount = 0;
        private bool wheelEventAddIdler = false;

        private FluxAnimationPlayer layoutAnimation;
        /// <summary>
        /// Pending Y change of each child, by ID, during UpdateLayoutWithAnimation. Cleared when
        /// that animation finishes.
        /// </summary>
        private readonly Dictionary<uint, float> layoutAnimationDiffValues = new Dictionary<uint, float>();
        private FluxAnimationPlayer scrollAni;
        private Timer scrollBarShowTimer;

        /// <summary>
        /// Scroll_06 is the default motion. MotionType can replace it with any name in MotionTypes.
        /// </summary>
        private MotionTypes motionType = MotionTypes.Scroll_06;
        /// <summary>
        /// Whether the scroll bar is currently shown. Keeps ShowScrollBar from replaying the appear
        /// animation.
        /// </summary>
        private bool scrollbarVisiblity = false;

        private PanGestureDetector panGestureDetector;
        private Vector2 startScreenPosition;
        /// <summary>
        /// Set when a drag ends and consumed by UpdateFocusHandler.
        /// </summary>
        private SideType focusHintSide = SideType.NONE;

        private Rectangle baseRect;
        /// <summary>
        /// Viewport in this view's pixels. Rebuilt by GetChildOnScreenScrollAmount before each
        /// normal scroll calculation.
        /// </summary>
        private Rectangle viewPortRect;

        private string wheelCoventPressedKeyName;
        /// <summary>
        /// Amount subtracted from the motion EndTime in StartScroll. Set only by
        /// WheelConvertToKeyEvent.
        /// </summary>
        private int reduceAnimatorIntervel = 0;

        /// <summary>
        /// Direction used for the last layout. UpdateLayout mirrors the content when UIDirection
        /// differs from it.
        /// </summary>
        private UIDirection currentUIDirection = UIDirection.LTR;

        /// <summary>
        /// Scratch vectors passed by ref to GetRelatePosition and shared by several methods. Each
        /// value holds only until the next method fills it.
        /// </summary>
        private Vector2 focusPos;
        private Vector2 childPos;
        private Vector2 contentPos;

        private ScrollViewPresetBase scrollViewPreset;

        private EventHandler<EventArgs> scrollFinishedEventHandler;
        /// <summary>
        /// Non-null only while visibility events are enabled through ScrollEventOptions.
        /// </summary>
        internal ScrollViewExtension scrollViewExtension;

        private string lastEventTrigger = EventTriggerName.Undefined;

        /// <summary>
        /// Fixed 스크롤 활성화에 대한 필드
        /// 이 필드에 따라 스크롤동작이 변경됩니다.
        /// </summary>
        internal bool FixedScrollEnabled = false;

        /// <summary>
        /// Repeat timer for long-pressed mouse arrows. Created on first use and destroyed by
        /// DeinitMouseArrow.
        /// </summary>
        private Timer mouseArrowLongPressTimer;
        /// <summary>
        /// Direction each long-press tick steps in. Set by HandleMouseArrowEvent.
        /// </summary>
        private MouseArrowItemType mouseArrowItemTypeForLongPress;
    }
}
