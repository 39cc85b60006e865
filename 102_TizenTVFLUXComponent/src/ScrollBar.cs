/*
 * Implements a TV scroll bar whose thumb (the preset's Scroll object) slides along a track (the
 * preset's Background object) in proportion to a current value within a min..max range. Bindable
 * properties forward into private properties that write to a ScrollBarPreset or to nullable value
 * fields, and most changes end in UpdateValue, which recomputes the thumb position, optionally
 * animated. When the preset is touchable, tap and pan gestures run the mapping in reverse: they
 * move the thumb, derive a new current value from its position and report it through the internal
 * PanGestureEvent along with a drag phase. Show makes the bar opaque and starts a timer whose
 * first tick hides it again, and gestures and arrow presses restart or pause that timer.
 * Initialize runs in both constructors and must find a ScrollBarPreset, since almost every member
 * dereferences it.
 */
using System;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.NUI.Binding;
using System.ComponentModel;

namespace Tizen.TV.FLUX.Component
{

    /// <summary>
    /// The ScrollBar class.
    /// </summary>
    public class ScrollBar : Component
    {
        /// <summary>
        /// The theme color property name of the background.
        /// </summary>
        public const string BGThemeColor = "BgColor";

        /// <summary>
        /// The theme color property name of the scroll.
        /// </summary>
        public const string ScrollThemeColor = "ScrollColor";

        /// <summary>
        /// The direction type.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty DirectionProperty = BindableProperty.Create(nameof(Direction), typeof(DirectionType), typeof(ScrollBar), default(DirectionType), propertyChanged: (bindable, oldValue, newValue) =>
        {
            // Forwards the new value to privateDirection, which writes it to the preset and
            // repositions the thumb only when it differs.
            ScrollBar scrollBar = (ScrollBar)bindable;
            scrollBar.privateDirection = (DirectionType)newValue;
        }, defaultValueCreator: (bindable) =>
        {
            // With no value set, the reported default comes from the preset's own Direction.
            ScrollBar scrollBar = (ScrollBar)bindable;
            return scrollBar.privateDirection;
        });

        /// <summary>
        /// The scroll ScrollBar size property
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty ScrollSizeProperty = BindableProperty.Create(nameof(ScrollSize), typeof(UnitSize), typeof(ScrollBar), default(UnitSize), propertyChanged: (bindable, oldValue, newValue) =>
        {
            // Routed through privateScrollSize, which rejects null with InvalidOperationException
            // and resizes the thumb.
            ScrollBar scrollBar = (ScrollBar)bindable;
            scrollBar.privateScrollSize = (UnitSize)newValue;
        }, defaultValueCreator: (bindable) =>
        {
            // The default is the thumb's UnitSize, or null when the preset has no Scroll object.
            ScrollBar scrollBar = (ScrollBar)bindable;
            return scrollBar.privateScrollSize;
        });

        /// <summary>
        /// The scroll bar max value property
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty MaxValueProperty = BindableProperty.Create(nameof(MaxValue), typeof(uint), typeof(ScrollBar), default(uint), propertyChanged: (bindable, oldValue, newValue) =>
        {
            // Stores the bound and calls UpdateValue; the thumb moves only once min, max and
            // current have all been set.
            ScrollBar scrollBar = (ScrollBar)bindable;
            scrollBar.privateMaxValue = (uint)newValue;
        }, defaultValueCreator: (bindable) =>
        {
            // An unset maximum reports 100 here even though the backing field stays null, so
            // UpdateValue still refuses to position the thumb.
            ScrollBar scrollBar = (ScrollBar)bindable;
            return scrollBar.privateMaxValue;
        });

        /// <summary>
        /// The scroll bar min value property
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty MinValueProperty = BindableProperty.Create(nameof(MinValue), typeof(uint), typeof(ScrollBar), default(uint), propertyChanged: (bindable, oldValue, newValue) =>
        {
            // Same path as MaxValue: store the bound, then call UpdateValue.
            ScrollBar scrollBar = (ScrollBar)bindable;
            scrollBar.privateMinValue = (uint)newValue;
        }, defaultValueCreator: (bindable) =>
        {
            // An unset minimum reports 0.
            ScrollBar scrollBar = (ScrollBar)bindable;
            return scrollBar.privateMinValue;
        });

        /// <summary>
        /// The scroll bar current value property
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty CurrentValueProperty = BindableProperty.Create(nameof(CurrentValue), typeof(uint), typeof(ScrollBar), default(uint), propertyChanged: (bindable, oldValue, newValue) =>
        {
            // privateCurrentValue checks the value against the stored bounds and throws
            // ArgumentOutOfRangeException outside them.
            ScrollBar scrollBar = (ScrollBar)bindable;
            scrollBar.privateCurrentValue = (uint)newValue;
        }, defaultValueCreator: (bindable) =>
        {
            // An unset current value reports 0.
            ScrollBar scrollBar = (ScrollBar)bindable;
            return scrollBar.privateCurrentValue;
        });

        /// <summary>
        /// The scroll bar arrow visibility property
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty ArrowVisibilityProperty = BindableProperty.Create(nameof(ArrowVisibility), typeof(bool), typeof(ScrollBar), default(bool), propertyChanged: (bindable, oldValue, newValue) =>
        {
            // Ignored when the preset is not touchable, so the getter keeps returning the earlier
            // value.
            ScrollBar scrollBar = (ScrollBar)bindable;
            scrollBar.privateArrowVisibility = (bool)newValue;
        }, defaultValueCreator: (bindable) =>
        {
            ScrollBar scrollBar = (ScrollBar)bindable;
            return scrollBar.privateArrowVisibility;
        });


        /// <summary>
        /// The scroll bar touch area pixel offset property
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty TouchAreaPixelOffsetProperty = BindableProperty.Create(nameof(TouchAreaPixelOffset), typeof(Offset), typeof(ScrollBar), default(Offset), propertyChanged: (bindable, oldValue, newValue) =>
        {
            // Applies the same offset to both the thumb and the track.
            ScrollBar scrollBar = (ScrollBar)bindable;
            scrollBar.privateTouchAreaPixelOffset = (Offset)newValue;
        }, defaultValueCreator: (bindable) =>
        {
            // Read back from the thumb; it is an all-zero offset when there is no thumb.
            ScrollBar scrollBar = (ScrollBar)bindable;
            return scrollBar.privateTouchAreaPixelOffset;
        });

        /// <summary>
        /// Enumerate for the scroll bar type.
        /// </summary>
        public enum DirectionType
        {
            /// <summary>
            /// The horizontal direction type.
            /// </summary>
            Horizontal,
            /// <summary>
            /// The vertical direction type.
            /// </summary>
            Vertical
        }


        /// <summary>
        /// Value state where null means not yet set; UpdateValue does nothing while any of
        /// curValue, minValue or maxValue is null, and the gesture handlers overwrite curValue
        /// directly.
        /// </summary>
        private uint? curValue = null;
        /// <summary>
        /// The value before the last gesture step, compared with curValue to decide whether a
        /// change event is raised.
        /// </summary>
        private uint? preValue = null;
        private uint? minValue = null;
        private uint? maxValue = null;
        /// <summary>
        /// Set once in Initialize from the base preset and cleared at the end of Dispose.
        /// </summary>
        private ScrollBarPreset scrollBarPreset = null;
        /// <summary>
        /// Created lazily by UpdateValue for animated moves, reused afterwards, and destroyed in
        /// explicit Dispose.
        /// </summary>
        private FluxAnimationPlayer scrollAniPlayer;
        /// <summary>
        /// The last size seen by OnUpdate, in whole pixels, used to skip repositioning when nothing
        /// changed.
        /// </summary>
        private readonly Size2D preSize = new Size2D(0, 0);

        /// <summary>
        /// Creates a scroll bar with the default preset.
        /// </summary>
        public ScrollBar()
        {
            // Initialize throws ArgumentNullException when the base did not resolve a
            // ScrollBarPreset.
            Initialize();
        }

        /// <summary>
        /// Creates a scroll bar with the given preset.
        /// </summary>
        /// <param name="preset">The preset name.</param>
        public ScrollBar(string preset) : base(preset, null)
        {
            // The named preset goes through the same check in Initialize.
            Initialize();
        }

        /// <summary>
        /// The direction of the scroll bar.
        /// </summary>
        public DirectionType Direction
        {
            get
            {
                return (DirectionType)GetValue(DirectionProperty);
            }
            set
            {
                SetValue(DirectionProperty, value);
            }
        }

        /// <summary>
        /// The size of the scroll object.
        /// </summary>
        public UnitSize ScrollSize
        {
            get
            {
                return (UnitSize)GetValue(ScrollSizeProperty);
            }
            set
            {
                SetValue(ScrollSizeProperty, value);
            }
        }

        /// <summary>
        /// The max value of the scroll bar.
        /// </summary>
        public uint MaxValue
        {
            get
            {
                return (uint)GetValue(MaxValueProperty);
            }
            set
            {
                SetValue(MaxValueProperty, value);
            }
        }

        /// <summary>
        /// The min value of the scroll bar.
        /// </summary>
        public uint MinValue
        {
            get
            {
                return (uint)GetValue(MinValueProperty);
            }
            set
            {
                SetValue(MinValueProperty, value);
            }
        }

        /// <summary>
        /// The current value of the scroll bar.
        /// </summary>
        public uint CurrentValue
        {
            get
            {
                return (uint)GetValue(CurrentValueProperty);
            }
            set
            {
                SetValue(CurrentValueProperty, value);
            }
        }

        /// <summary>
        /// The visibility of the arrow objects.
        /// </summary>
        public bool ArrowVisibility
        {
            get
            {
                return (bool)GetValue(ArrowVisibilityProperty);
            }
            set
            {
                SetValue(ArrowVisibilityProperty, value);
            }
        }

        /// <summary>
        /// The touch area offset in pixels.
        /// </summary>
        public Offset TouchAreaPixelOffset
        {
            get
            {
                return (Offset)GetValue(TouchAreaPixelOffsetProperty);
            }
            set
            {
                SetValue(TouchAreaPixelOffsetProperty, value);
            }
        }

        /// <summary>
        /// ArrowFrontExecute event is raised when arrow front object executed.
        /// </summary>
        public event EventHandler ArrowFrontExecute
        {
            add
            {
                arrowFrontEventHandler += value;
            }
            remove
            {
                arrowFrontEventHandler -= value;
            }
        }

        /// <summary>
        /// ArrowBackExecute event is raised when arrow back object executed.
        /// </summary>
        public event EventHandler ArrowBackExecute
        {
            add
            {
                arrowBackEventHandler += value;
            }
            remove
            {
                arrowBackEventHandler -= value;
            }
        }

        /// <summary>
        /// Internal channel for value changes produced by touch; each raise carries the new value
        /// and the drag phase.
        /// </summary>
        internal event EventHandler<PanGestureArgs> PanGestureEvent
        {
            add
            {
                panGestureEventHandler += value;
            }

            remove
            {
                panGestureEventHandler -= value;
            }
        }

        /// <summary>
        /// CurrentValue is nullable because it copies curValue, which may still be unset.
        /// </summary>
        internal class PanGestureArgs : EventArgs
        {
            internal uint? CurrentValue;
            internal PanGestureState.DragAndDropMode DragAndDropMode;
        }

        /// <summary>
        /// Subscribers of ArrowFrontExecute; OnArrowFrontExecute invokes them with null event args.
        /// </summary>
        private EventHandler arrowFrontEventHandler = null;

        private EventHandler arrowBackEventHandler = null;

        /// <summary>
        /// Subscribers of PanGestureEvent, invoked by SentValueChangedEvent.
        /// </summary>
        private EventHandler<PanGestureArgs> panGestureEventHandler = null;

        //Property[Direction]
        private DirectionType privateDirection
        {
            set
            {
                // An equal value returns early, which avoids a redundant reposition.
                if (scrollBarPreset.Direction == value)
                    return;
                scrollBarPreset.Direction = value;
                // UpdateValue reads Direction to choose the axis, so the thumb is placed again on
                // the new axis.
                UpdateValue();
            }
            get
            {
                return scrollBarPreset.Direction;
            }
        }

        //Property[ScrollSize]
        private UnitSize privateScrollSize
        {
            set
            {
                // A null size is logged and thrown as InvalidOperationException before anything
                // changes.
                if (value == null)
                {
                    FluxLogger.Error("Set null value to the size of the thumb object!");
                    throw new InvalidOperationException("Wrong size value of the thumb object. It should be a not-null value!");
                }

                // Without a thumb object the value is dropped, and the getter then returns null.
                if (scrollBarPreset.Scroll != null)
                {
                    scrollBarPreset.Scroll.UnitSizeWidth = value.Width;
                    scrollBarPreset.Scroll.UnitSizeHeight = value.Height;

                    // Resizes the thumb along the main axis, with the cross axis set to 4 pixels,
                    // then recomputes its position for the new length.
                    UpdateObjSize(scrollBarPreset.Scroll);
                    UpdateValue();
                }
            }
            get
            {
                return scrollBarPreset.Scroll?.UnitSize;
            }
        }

        //Property[MaxValue]
        private uint privateMaxValue
        {
            set
            {
                // Setting a bound does not check the current value against it; UpdateValue logs
                // and leaves the thumb in place if the range becomes invalid.
                maxValue = value;

                UpdateValue();
            }
            get
            {
                return maxValue == null ? 100 : (uint)maxValue;
            }
        }

        //Property[MinValue]
        private uint privateMinValue
        {
            set
            {
                minValue = value;

                UpdateValue();
            }
            get
            {
                return minValue == null ? 0 : (uint)minValue;
            }
        }

        //Property[CurrentValue]
        private uint privateCurrentValue
        {
            set
            {
                // Lifted comparisons with a null bound are false, so an unset bound is not
                // checked. Example: with min 10 and max 50, a value of 60 throws; with max unset,
                // 60 is accepted.
                if (value < minValue || value > maxValue)
                {
                    FluxLogger.Error("Current value is less than the Min value, or greater than the Max value. value = %d1;", value);
                    throw new ArgumentOutOfRangeException("Wrong Current value. It should be greater than the Min value, and less than the Max value!");
                }

                curValue = value;

                UpdateValue();
            }
            get
            {
                return curValue == null ? 0 : (uint)curValue;
            }
        }

        //Property[ArrowVisibility]
        private bool arrowVisibility = false;

        private bool privateArrowVisibility
        {
            set
            {
                // Non-touchable presets never get arrows, and the value is not recorded.
                if(!scrollBarPreset.IsTouchable)
                {
                    return;
                }

                arrowVisibility = value;
                if (value)
                {
                    // Arrows are created the first time visibility is turned on; creation happens
                    // only while they are null, so each Execute handler is attached once.
                    if(scrollBarPreset.ArrowFront == null)
                    {
                        scrollBarPreset.CreateArrowFront();
                        scrollBarPreset.ArrowFront.Execute += OnArrowFrontExecute;
                    }

                    if(scrollBarPreset.ArrowBack == null)
                    {
                        scrollBarPreset.CreateArrowBack();
                        scrollBarPreset.ArrowBack.Execute += OnArrowBackExecute;
                    }
                }
                // Turning visibility off only hides the arrows; they stay created and subscribed
                // until Dispose.
                UpdateArrowVisibility();
            }
            get
            {
                return arrowVisibility;
            }
        }

        //Property[TouchAreaPixelOffset]
        Offset privateTouchAreaPixelOffset
        {
            set
            {
                // The offset is copied onto both the thumb and the track, so their touch areas
                // change together.
                if(scrollBarPreset.Scroll != null)
                {
                    scrollBarPreset.Scroll.TouchAreaOffset = value;
                }

                if(scrollBarPreset.Background != null)
                {
                    scrollBarPreset.Background.TouchAreaOffset = value;
                }

            }
            get
            {
                return scrollBarPreset.Scroll != null ? scrollBarPreset.Scroll.TouchAreaOffset : new Offset(0, 0, 0, 0);
            }
        }

        //Property[BgColor]
        /// <summary>The background color.(Deprecated)</summary>
        /// <value>@Deprecated BgColor is deprecated. Please use ThemeColor[**].ColorChip or ColorPreset</value>
        /// <remarks>Since_TV_2.2</remarks>
        [Obsolete("@Deprecated BgColor is deprecated. Please use ThemeColor[**].ColorChip or ColorPreset")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public Color BgColor
        {
            get
            {

                // Both deprecated colors go straight to the preset objects; the getter returns
                // null and the setter is ignored when the object is absent.
                return scrollBarPreset.Background?.BarColor;
            }
            set
            {
                if (scrollBarPreset.Background != null)
                {
                    scrollBarPreset.Background.BarColor = value;
                }
            }
        }

        //Property[ScrollColor]

        /// <summary>The scroll color.(Deprecated)</summary>
        /// <value>@Deprecated ScrollColor is deprecated. Please use ThemeColor[**].ColorChip or ColorPreset</value>
        /// <remarks>Since_TV_2.2</remarks>
        [Obsolete("@Deprecated ScrollColor is deprecated. Please use ThemeColor[**].ColorChip or ColorPreset")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public Color ScrollColor
        {
            get
            {
                return scrollBarPreset.Scroll?.BarColor;
            }
            set
            {
                if (scrollBarPreset.Scroll != null)
                {
                    scrollBarPreset.Scroll.BarColor = value;
                }
            }
        }

        //Method[SetCurrentValue]
        /// <summary>
        /// Set the value of the range bar.
        /// </summary>
        /// <param name="currentValue">The current value of the range bar.</param>
        public void SetCurrentValue(uint currentValue)
        {
            // With an unset bound the lifted range check passes, but the casts below then throw
            // InvalidOperationException, so both bounds must have been set first.
            if (currentValue < minValue || currentValue > maxValue)
            {
                FluxLogger.Error("Current value is less than the Min value, or greater than the Max value. currentValue = %d1;", currentValue);
                throw new ArgumentOutOfRangeException("Wrong Current value. It shoud be greater than the Min value, and less than the Max value!");
            }

            // Writes the fields through the internal SetValue without motion rather than through
            // CurrentValueProperty, and skips all work when nothing changed.
            SetValue(currentValue, (uint)minValue, (uint)maxValue);
        }

        /// <summary>
        /// The hide timer, created by the first Show and destroyed in explicit Dispose.
        /// </summary>
        private Timer timer;
        /// <summary>
        /// Set when a drag paused a running timer, so the Finished phase knows to start it again.
        /// </summary>
        private bool isNeedRestartTimer = false;

        /// <summary>
        /// Show methods of scroll bar.
        /// </summary>
        /// <param name="time">timer value of scroll bar.</param>
        public void Show(uint time)
        {
            // Makes the bar visible at once; the timer hides it after the given number of
            // milliseconds.
            Opacity = Constant.OPACITY_ORIGINAL;

            // The timer is built only on the first call, so later calls reuse the first interval
            // and just start it again.
            if (timer == null)
            {
                timer = new Timer(time);
                timer.Tick += OnTimerTick;
            }

            // Starting a running NUI timer resets its countdown.
            timer.Start();
        }

        private bool OnTimerTick(object source, Timer.TickEventArgs e)
        {
            Opacity = Constant.OPACITY_HIDE;
            // Returning false stops the NUI timer, so each Show hides the bar once.
            return false;
        }

        internal void SetValue(uint currentValue, uint minimumValue, uint maximumValue, bool enableMotion = false)
        {
            // Does nothing when the range and value are unchanged, which also leaves a running
            // animation alone.
            if (minValue == minimumValue && maxValue == maximumValue && curValue == currentValue)
                return;

            // The fields are assigned without checks; UpdateValue logs and returns if min >= max
            // or the current value is out of range.
            minValue = minimumValue;
            maxValue = maximumValue;
            curValue = currentValue;

            // enableMotion animates the thumb with Scroll_01 instead of moving it at once.
            UpdateValue(enableMotion);
        }

        /// <summary>
        /// Dispose the scroll bar and release its events.
        /// </summary>
        /// <param name="type">type from disposed object.</param>
        protected override void Dispose(DisposeTypes type)
        {
            // A repeated Dispose does nothing.
            if (disposed)
            {
                return;
            }

            // Managed cleanup runs only on explicit disposal; each handler is detached before its
            // source is destroyed, so the sources stop calling back into this instance.
            if (type == DisposeTypes.Explicit)
            {
                DestroyUtility.DestroyFluxAnimationPlayer(ref scrollAniPlayer);
                if (timer != null)
                {
                    timer.Tick -= OnTimerTick;
                    DestroyUtility.DestroyTimer(ref timer);
                }

                if (scrollBarPreset.ArrowFront != null)
                {
                    scrollBarPreset.ArrowFront.Execute -= OnArrowFrontExecute;
                }
                if (scrollBarPreset.ArrowBack != null)
                {
                    scrollBarPreset.ArrowBack.Execute -= OnArrowBackExecute;
                }

                if (scrollBarPreset.Background != null)
                {
                    scrollBarPreset.Background.TouchEvent -= OnBackgroundTouchEvent;
                }

                //Tap detector of scroll object
                if (tapGestureDetectorOnScroll != null)
                {
                    tapGestureDetectorOnScroll.Detected -= OnTapGestureDetectorOnScrollDetected;
                    tapGestureDetectorOnScroll.DetachAll();
                    tapGestureDetectorOnScroll.Dispose();
                    tapGestureDetectorOnScroll = null;
                }

                //Tap detector of background object
                if (tapGestureDetector != null)
                {
                    tapGestureDetector.Detected -= OnTrackTapped;
                    tapGestureDetector.DetachAll();
                    tapGestureDetector.Dispose();
                    tapGestureDetector = null;
                }

                if (panGestureDetector != null)
                {
                    panGestureDetector.Detected -= OnPanGestureDetected;
                    panGestureDetector.DetachAll();
                    panGestureDetector.Dispose();
                    panGestureDetector = null;
                }

                Relayout -= OnRelayout;
            }

            base.Dispose(type);

            // The preset reference is dropped last; any member used after this point would
            // dereference null.
            scrollBarPreset = null;
        }

        /// <summary>
        /// Updates the scroll position when the size of the scroll bar changes.
        /// </summary>
        protected override void OnUpdate()
        {
            // Skips work only when both sizes are positive and equal to the recorded size, so a
            // zero-sized bar always recomputes. Example: two relayouts at 400x4 run UpdateValue
            // once.
            if (SizeWidth > 0 && SizeHeight > 0 && preSize.Width == SizeWidth && preSize.Height == SizeHeight)
            {
                return;
            }
            // Records the size the thumb position was computed for.
            preSize.Width = (int)SizeWidth;
            preSize.Height = (int)SizeHeight;

            UpdateValue();
        }

        /// <summary>
        /// Created in AddTouchBehavior only for touchable presets; disposed and set to null in
        /// explicit Dispose.
        /// </summary>
        private TapGestureDetector tapGestureDetector = null;
        private TapGestureDetector tapGestureDetectorOnScroll = null;
        private PanGestureDetector panGestureDetector = null;

        /// <summary>
        /// Maps the two theme color names onto the deprecated color setters; any other name goes to
        /// the base class, and false means no handler accepted it.
        /// </summary>
        public override bool SetColorByPropertyInternal(string property, Color color)
        {
            switch (property)
            {
                case BGThemeColor:
                    BgColor = color;
                    return true;
                case ScrollThemeColor:
                    ScrollColor = color;
                    return true;
                default:
                    if (base.SetColorByPropertyInternal(property, color))
                    {
                        return true;
                    }

                    break;

            }

            return false;
        }

        /// <summary>
        /// Returns the appear animation.
        /// </summary>
        /// <returns>Returns the MotionTypes.FadeIn_01.</returns>
        internal override FluxAnimationPlayer GetAppearAnimator()
        {
            // A new player is created on every call.
            return new FluxAnimationPlayer(MotionTypes.FadeIn_01);
        }

        /// <summary>
        /// Returns the disappear animation.
        /// </summary>
        /// <returns>Returns the MotionTypes.FadeOut_01</returns>
        internal override FluxAnimationPlayer GetDisappearAnimator()
        {
            return new FluxAnimationPlayer(MotionTypes.FadeOut_01);
        }

        /// <summary>
        /// Play the appear animation.
        /// </summary>
        internal override void PlayAppearAnimation()
        {
            // Does nothing when the base holds no appear player.
            if (appearAnimationPlayer != null)
            {
                appearAnimationPlayer.Play(this);
            }
        }

        /// <summary>
        /// Play the disapear animation.
        /// </summary>
        internal override void PlayDisappearAnimation()
        {
            if (disappearAnimationPlayer != null)
            {
                disappearAnimationPlayer.Play(this);
            }
        }
        private void Initialize()
        {
            // The base constructor resolves preset; anything other than a ScrollBarPreset is
            // rejected here, before members dereference it.
            scrollBarPreset = preset as ScrollBarPreset;
            if (scrollBarPreset == null)
            {
                throw new ArgumentNullException(string.Format("preset was wrong : {0}", preset));
            }
            // Gesture detectors exist only for touchable presets; otherwise the detector fields
            // stay null and Dispose skips them.
            if (scrollBarPreset.IsTouchable)
            {
                AddTouchBehavior();
            }

            // Relayout calls OnUpdate, so size changes reposition the thumb.
            Relayout += OnRelayout;
        }

        private void OnRelayout(object sender, EventArgs e)
        {
            OnUpdate();
        }

        private void AddTouchBehavior()
        {
            // A tap on the track makes the thumb jump, and the touch handler claims primary-button
            // touches on the track.
            if (scrollBarPreset.Background != null)
            {
                tapGestureDetector = new TapGestureDetector();
                tapGestureDetector.Attach(scrollBarPreset.Background);
                tapGestureDetector.Detected += OnTrackTapped;
                scrollBarPreset.Background.TouchEvent += OnBackgroundTouchEvent;
            }

            // Adds tap and pan on the thumb. The pan axis is fixed here from the preset's
            // direction, so a later Direction change does not change which drags are detected.
            if (scrollBarPreset.Scroll != null)
            {
                tapGestureDetectorOnScroll = new TapGestureDetector();
                tapGestureDetectorOnScroll.Attach(scrollBarPreset.Scroll);
                tapGestureDetectorOnScroll.Detected += OnTapGestureDetectorOnScrollDetected;
                panGestureDetector = new PanGestureDetector();
                panGestureDetector.Attach(scrollBarPreset.Scroll);
                if (scrollBarPreset.Direction == DirectionType.Horizontal)
                {
                    panGestureDetector.AddDirection(PanGestureDetector.DirectionHorizontal);
                }
                else if (scrollBarPreset.Direction == DirectionType.Vertical)
                {
                    panGestureDetector.AddDirection(PanGestureDetector.DirectionVertical);
                }
                panGestureDetector.Detected += OnPanGestureDetected;
            }
        }

        /// <summary>
        /// Only filters on the primary button; a tap on the thumb changes no value.
        /// </summary>
        private void OnTapGestureDetectorOnScrollDetected(object source, TapGestureDetector.DetectedEventArgs e)
        {
            if (!GestureDetector.Instance.IsPrimaryMouseButton(e.TapGesture))
            {
                return;
            }
        }

        /// <summary>
        /// Returning true consumes primary-button touches on the track; other buttons pass through.
        /// </summary>
        private bool OnBackgroundTouchEvent(object source, View.TouchEventArgs e)
        {
            if (e.Touch.GetMouseButton(0) != MouseButton.Primary)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Puts the thumb's leading edge at the tapped point, clamped so it cannot run past the far
        /// end, then derives the value from the new position.
        /// </summary>
        private void OnTrackTapped(object source, TapGestureDetector.DetectedEventArgs e)
        {
            if (!GestureDetector.Instance.IsPrimaryMouseButton(e.TapGesture))
            {
                return;
            }

            preValue = curValue;
            if (scrollBarPreset.Direction == DirectionType.Horizontal)
            {
                float value = e.TapGesture.LocalPoint.X;
                // Example: with track 400 and thumb 80, a tap at 350 exceeds 320, so the thumb
                // sits at 320, which is the maximum value.
                if (value > scrollBarPreset.Background.SizeWidth - scrollBarPreset.Scroll.SizeWidth)
                {
                    scrollBarPreset.Scroll.PositionX = scrollBarPreset.Background.SizeWidth - scrollBarPreset.Scroll.SizeWidth;
                }
                else
                {
                    scrollBarPreset.Scroll.PositionX = value;
                }
                // curValue is written directly; UpdateValue is not called because the thumb
                // already sits where this value maps.
                curValue = GetCurrentValueByScrollPositionX();
            }
            else
            {
                float value = e.TapGesture.LocalPoint.Y;
                if (value > scrollBarPreset.Background.SizeHeight - scrollBarPreset.Scroll.SizeHeight)
                {
                    scrollBarPreset.Scroll.PositionY = scrollBarPreset.Background.SizeHeight - scrollBarPreset.Scroll.SizeHeight;
                }
                else
                {
                    scrollBarPreset.Scroll.PositionY = value;
                }
                curValue = GetCurrentValueByScrollPositionY();
            }

            // Only a real change is reported, with phase Tapped.
            if(preValue != curValue)
            {
                SentValueChangedEvent(PanGestureState.DragAndDropMode.Tapped);
            }

            // A running hide timer restarts, so the bar stays visible after the tap.
            if (timer?.IsRunning() == true)
            {
                timer.Start();
            }
        }

        /// <summary>
        /// Started pauses the hide timer, Continuing moves the thumb by the drag delta, and
        /// Finished reports Dropped and resumes the timer if it was paused.
        /// </summary>
        private void OnPanGestureDetected(object source, PanGestureDetector.DetectedEventArgs e)
        {
            if (!GestureDetector.Instance.IsPrimaryMouseButton(e.PanGesture))
            {
                return;
            }

            if (e.PanGesture.State == Gesture.StateType.Started)
            {
                if (timer?.IsRunning() == true)
                {
                    // The timer is stopped so it cannot hide the bar mid-drag; the flag tells
                    // Finished to start it again.
                    isNeedRestartTimer = true;
                    timer.Stop();
                }

                SentValueChangedEvent(PanGestureState.DragAndDropMode.Started);
            }
            else if (e.PanGesture.State == Gesture.StateType.Continuing)
            {
                preValue = curValue;
                if (scrollBarPreset.Direction == DirectionType.Horizontal)
                {
                    // ScreenDisplacement is the movement since the previous pan event, so adding
                    // it follows the finger; the result is clamped to 0..track-thumb. Example: at
                    // 300 with track 400, thumb 80 and +40 the sum is 340, clamped to 320.
                    scrollBarPreset.Scroll.PositionX += e.PanGesture.ScreenDisplacement.X;
                    if (scrollBarPreset.Scroll.PositionX < 0)
                    {
                        scrollBarPreset.Scroll.PositionX = 0;
                    }
                    else if (scrollBarPreset.Scroll.PositionX + scrollBarPreset.Scroll.SizeWidth > scrollBarPreset.Background.SizeWidth)
                    {
                        scrollBarPreset.Scroll.PositionX = scrollBarPreset.Background.SizeWidth - scrollBarPreset.Scroll.SizeWidth;
                    }
                    curValue = GetCurrentValueByScrollPositionX();
                }
                else
                {
                    scrollBarPreset.Scroll.PositionY += e.PanGesture.ScreenDisplacement.Y;
                    if (scrollBarPreset.Scroll.PositionY < 0)
                    {
                        scrollBarPreset.Scroll.PositionY = 0;
                    }
                    else if (scrollBarPreset.Scroll.PositionY + scrollBarPreset.Scroll.SizeHeight > scrollBarPreset.Background.SizeHeight)
                    {
                        scrollBarPreset.Scroll.PositionY = scrollBarPreset.Background.SizeHeight - scrollBarPreset.Scroll.SizeHeight;
                    }
                    curValue = GetCurrentValueByScrollPositionY();
                }
                // Dragging is raised only when the derived value changed, so moves too small to
                // change it stay silent.
                if(preValue != curValue)
                {
                    SentValueChangedEvent(PanGestureState.DragAndDropMode.Dragging);
                }
            }
            else if (e.PanGesture.State == Gesture.StateType.Finished)
            {
                // Dropped is raised even when the value did not change.
                SentValueChangedEvent(PanGestureState.DragAndDropMode.Dropped);
                if(isNeedRestartTimer)
                {
                    timer.Start();
                }
                   
            }
        }

        /// <summary>
        /// Math.Round keeps one decimal place, midpoints away from zero, before the uint cast
        /// truncates; so 12.96 becomes 13 and 12.94 becomes 12.
        /// </summary>
        private uint GetCurrentValueByScrollPositionX()
        {
            // Maps the thumb position back to a value within the range: min + position / (track -
            // thumb) * (max - min). Example: PositionX 80, track 400, thumb 80, range
            // 0..200 gives 50.
            return (uint)minValue + (uint)(Math.Round(((scrollBarPreset.Scroll.PositionX / (scrollBarPreset.Background.SizeWidth - scrollBarPreset.Scroll.SizeWidth)) * (float)(maxValue - minValue)), 1, MidpointRounding.AwayFromZero));
        }

        /// <summary>
        /// Vertical counterpart. Example: PositionY 130, track 300, thumb 40 and range 10..50 give
        /// 10 + 130 / 260 * 40 = 30.
        /// </summary>
        private uint GetCurrentValueByScrollPositionY()
        {
            return (uint)minValue + (uint)(Math.Round(((scrollBarPreset.Scroll.PositionY / (scrollBarPreset.Background.SizeHeight - scrollBarPreset.Scroll.SizeHeight)) * (float)(maxValue - minValue)), 1, MidpointRounding.AwayFromZero));
        }

        private void SentValueChangedEvent(PanGestureState.DragAndDropMode dragAndDropMode)
        {
            // Carries the gesture's value and phase to internal listeners.
            PanGestureArgs e = new PanGestureArgs { CurrentValue = curValue, DragAndDropMode = dragAndDropMode };
            panGestureEventHandler?.Invoke(this, e);
        }

        /// <summary>
        /// Only Execute events sent by a FrameImageBox are forwarded, with null args, and a running
        /// hide timer restarts.
        /// </summary>
        private void OnArrowFrontExecute(object sender, ExecuteEventArgs e)
        {
            if (sender is FrameImageBox)
            {
                arrowFrontEventHandler?.Invoke(this, null);
                if (timer?.IsRunning() == true)
                {
                    timer.Start();
                }
            }
        }

        /// <summary>
        /// Mirror of OnArrowFrontExecute for the back arrow.
        /// </summary>
        private void OnArrowBackExecute(object sender, ExecuteEventArgs e)
        {
            if (sender is FrameImageBox)
            {
                arrowBackEventHandler?.Invoke(this, null);
                if (timer?.IsRunning() == true)
                {
                    timer.Start();
                }
            }
        }

        /// <summary>
        /// Sizes a child by name along the main axis from unit sizes turned into pixels:
        /// "Background" takes this component's own unit length and "Scroll" takes ScrollSize, while
        /// the cross axis is fixed at 4 pixels. Any other name gets 0 on the main axis.
        /// </summary>
        private void UpdateObjSize(Component obj)
        {
            if (obj == null)
                return;

            int width = 0;
            int height = 0;

            // Switches on Direction, so the direction must already be final when this runs.
            switch (Direction)
            {
                case DirectionType.Horizontal:
                    if (obj.Name == "Background")
                    {
                        width = DisplayMetrics.Instance.UnitToPixel(UnitSizeWidth);
                    }
                    else if (obj.Name == "Scroll")
                    {
                        width = DisplayMetrics.Instance.UnitToPixel(ScrollSize.Width);
                    }
                    height = 4;
                    break;
                case DirectionType.Vertical:
                    if (obj.Name == "Background")
                    {
                        height = DisplayMetrics.Instance.UnitToPixel(UnitSizeHeight);
                    }
                    else if (obj.Name == "Scroll")
                    {
                        height = DisplayMetrics.Instance.UnitToPixel(ScrollSize.Height);
                    }
                    width = 4;
                    break;
            }

            obj.SizeWidth = width;
            obj.SizeHeight = height;
        }

        /// <summary>
        /// Places the thumb at ratio (current - min) / (max - min) of the free travel, which is
        /// track length minus thumb length. Example: range 0..200, current 50, track 400 px and
        /// thumb 80 px give ratio 0.25 and position 80.
        /// </summary>
        private void UpdateValue(bool enableMotion = false)
        {
            // Missing objects or any unset value end the call with a log, and nothing moves.
            if (scrollBarPreset.Background == null || scrollBarPreset.Scroll == null ||
                  maxValue == null || minValue == null || curValue == null)
            {
                FluxLogger.Fatal("Object or Value is null");
                return;
            }

            // An empty or inverted range, or a current value outside it, also ends the call; this
            // also keeps max - min from being zero below.
            if (minValue >= maxValue || curValue < minValue || curValue > maxValue)
            {
                if (minValue >= maxValue)
                {
                    FluxLogger.Fatal("Min value >= Max value;");
                }

                if (curValue < minValue || curValue > maxValue)
                {
                    FluxLogger.Fatal("Current value < Min value || Current value > Max value;");
                }

                return;
            }

            float backgroundSizeWidth = scrollBarPreset.Background.SizeWidth;
            float backgroundSizeHeight = scrollBarPreset.Background.SizeHeight;
            // The thumb length comes from ScrollSize turned into pixels, not from the thumb's
            // current size.
            float scrollSizeWidth = DisplayMetrics.Instance.UnitToPixel(ScrollSize.Width);
            float scrollSizeHeight = DisplayMetrics.Instance.UnitToPixel(ScrollSize.Height);
            float ratio = (float)(curValue - minValue) / (float)(maxValue - minValue);


            // Any animation still playing is cancelled and cleared first, so the new target
            // replaces it.
            if (scrollAniPlayer?.State == FluxAnimationPlayer.States.Playing)
            {
                scrollAniPlayer.Stop(FluxAnimationPlayer.EndActions.Cancel);
            }
            scrollAniPlayer?.Clear();

            if (Direction == DirectionType.Horizontal)
            {
                float positionX = ratio * (backgroundSizeWidth - scrollSizeWidth);
                // Without motion the position is set directly.
                if (enableMotion == false)
                {
                    scrollBarPreset.Scroll.PositionX = positionX;
                }
                else
                {
                    // The player is created once and reused for later animated moves.
                    if (scrollAniPlayer == null)
                    {
                        scrollAniPlayer = new FluxAnimationPlayer(MotionTypes.Scroll_01);
                    }

                    scrollAniPlayer.AnimateTo(scrollBarPreset.Scroll, "PositionX", positionX);
                    scrollAniPlayer.Play();
                }
            }
            else
            {
                float positionY = ratio * (backgroundSizeHeight - scrollSizeHeight);
                if (enableMotion == false)
                {
                    scrollBarPreset.Scroll.PositionY = positionY;
                }
                else
                {
                    if (scrollAniPlayer == null)
                    {
                        scrollAniPlayer = new FluxAnimationPlayer(MotionTypes.Scroll_01);
                    }

                    scrollAniPlayer.AnimateTo(scrollBarPreset.Scroll, "PositionY", positionY);
                    scrollAniPlayer.Play();
                }
            }
        }

        private void UpdateArrowVisibility()
        {
            // The null-conditional calls allow arrows that were never created.
            if (arrowVisibility == true)
            {
                scrollBarPreset.ArrowFront?.Show();
                scrollBarPreset.ArrowBack?.Show();
            }
            else
            {
                scrollBarPreset.ArrowFront?.Hide();
                scrollBarPreset.ArrowBack?.Hide();
            }
        }
    }
}
