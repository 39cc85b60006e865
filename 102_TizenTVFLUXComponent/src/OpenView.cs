/*
 * Hosts one Layout inside the preset's view area and pans it by pixel offsets without leaving
 * blank space at either edge. Drags on the view area move the content directly, and a released
 * drag turns pan velocity into an animated fling. Drags on the horizontal or vertical scroll bar
 * set the content position from the bar's value. Drag and fling moves go through ClampScrollAmount
 * and then refresh the scroll bars, whose visibility, value and knob size follow the
 * content-to-view ratio, and a timer fades the bars out after activity. Around each layout pass
 * the content position is saved in UpdateLayout and re-applied in PostUpdateLayout, and optional
 * edge shadows follow the ScrollShadowEnabled property.
 */
using System.ComponentModel;
using Tizen.NUI;
using Tizen.NUI.Binding;
using Tizen.NUI.BaseComponents;

namespace Tizen.TV.FLUX.Component {
    /// <summary>
    /// OpenView is component that displays a single child inside its display area.<br/>
    /// OpenView is designed to move single child to any position in its display area.<br/>
    /// OpenView provides simple methods to support drag and drop scrolling.
    /// <br/><br/>
    /// When a child is added, OpenView will extend the display area to fit the layout of the child.<br/>
    /// You can pan the child inside the display area using drag and drop.
    /// If child size is smaller than OpenView size, OpenView size will be the same to child size.
    /// <br/>
    /// The scroll bar will also move along when child moved. Clicking and touching the scroll bar applies a pop-up effect.<br/>
    /// If game required or developer want, OpenView supports scroll shadow feature.<br/>
    /// </summary>
    public class OpenView : Component {
        /// <summary> Weight used to convert scroll velocity to pixel </summary>
        private const int ScrollVelocityWeight = 100;
        /// <summary> Time interval for scroll bar to disappear </summary>
        private const int ScrollBarHideTimerMilliSec = 1200;
        /// <summary>
        /// This indicates whether using scroll shadow.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty ScrollShadowEnabledProperty = BindableProperty.Create(
                "ScrollShadowEnabled",
                typeof(bool),
                typeof(OpenView),
                default(bool),
                propertyChanged: (bindable, oldValue, newValue) => {
                    // The change callback forwards to the private setter, which stores the flag
                    // and shows or hides the preset's shadow views.
                    var layout = (OpenView)bindable;
                    layout.privateScrollShadowEnabled = (bool)newValue;
                },
                defaultValueCreator: (bindable) => {
                    // The default is read from the backing field, so an unset property reports the
                    // field's current value, false initially.
                    var layout = (OpenView)bindable;
                    return layout.privateScrollShadowEnabled;
                });

        /// <summary>
        /// Gets or sets scroll shadow enable.
        /// </summary>
        public bool ScrollShadowEnabled {
            get {
                return (bool)GetValue(ScrollShadowEnabledProperty);
            }
            set {
                SetValue(ScrollShadowEnabledProperty, value);
            }
        }

        private bool privateScrollShadowEnabled {
            get {
                return scrollShadowEnabled;
            }
            set {
                // Equal values return early, so setting the same value again does not re-toggle
                // the shadow views.
                if (scrollShadowEnabled == value)
                    return;

                scrollShadowEnabled = value;

                UpdateScrollShadowVisible();
            }
        }

        // Clamps the scroll amount within the bounds of the scrollable area.
        // It can be modified to add overshoot effect if desired.
        internal static float ClampScrollAmount(float scrollTo, int contentPosition, float contentSize, float viewAreaSize) {
            // scrollTo is a delta added to contentPosition, and the result is a delta that keeps
            // the content's far edge at or past the view's far edge and its near edge at or before
            // zero. Example: position -100, size 500, view 300 and delta -300 give an end of 100,
            // which is under 300, so the delta becomes 300-500+100 = -100 and the content lands at
            // -200 with its edge on 300. The max check runs last and tests the original delta, so
            // it overrides the min result when both trigger.
            float result = scrollTo;

            // Clamp to min
            if (contentPosition + scrollTo + contentSize < viewAreaSize) {
                result = viewAreaSize - contentSize - contentPosition;
            }

            // Clamp to max
            if (contentPosition + scrollTo > 0) {
                result = -contentPosition;
            }

            return result;
        }

        /// <summary>
        /// The single Layout accepted by Add; null until then, and every move and scroll-bar update
        /// acts on it.
        /// </summary>
        Layout content;
        /// <summary>
        /// Content position captured in UpdateLayout; non-null only between that save and
        /// RestoreContentPosition in PostUpdateLayout.
        /// </summary>
        Vector2 prevContentPosition = null;
        /// <summary>
        /// Reused buffer filled by ScrollableUtil.GetRelatePosition with the content position
        /// relative to this view; passed by ref and starts as null.
        /// </summary>
        Vector2 relatePosition = null;
        PanGestureDetector mainPanGestureDetector;
        FluxAnimationPlayer scrollAnimationPlayer;
        OpenViewPresetBase openViewPreset;
        /// <summary>
        /// Scratch vector reused for each pan event: a displacement while dragging, a fling
        /// distance on release.
        /// </summary>
        Vector2 scrollAmountTemp = new Vector2(0, 0);
        Vector2 scrollAmountTempForScrollBarEvent = new Vector2(0, 0);
        Timer scrollBarHideTimer;
        /// <summary>
        /// Reused buffer that GetPadding fills with the vertical bar's padding when that bar is
        /// sized.
        /// </summary>
        readonly PaddingType paddingType = new PaddingType(0, 0, 0, 0);
        MotionSpec motionSpec;
        bool scrollShadowEnabled = false;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="presetName">Open view preset name.</param>
        public OpenView(string presetName = "C_OpenView_01") : base(presetName) {
            // Initialize reads openViewPreset, so it must run after InitializeComponent has stored
            // the preset.
            Initialize();
        }

        /// <summary>
        /// Dispose Decorator.
        /// </summary>
        /// <param name="type">Dispose type.</param>
        protected override void Dispose(DisposeTypes type) {
            if (Disposed) {
                return;
            }

            // Handlers, the gesture detector, the animation player, the vectors and the timer are
            // released only on explicit disposal; the base call runs for either type.
            if (type == DisposeTypes.Explicit) {
                if (mainPanGestureDetector != null) {
                    mainPanGestureDetector.Detected -= OnPanGestureDetected;
                    mainPanGestureDetector.Dispose();
                    mainPanGestureDetector = null;
                }

                // Detaches from the preset's scroll bars so they no longer call back into this
                // view.
                openViewPreset.scrollBarH.PanGestureEvent -= OnScrollBarHGestureDetected;
                openViewPreset.scrollBarV.PanGestureEvent -= OnScrollBarVGestureDetected;

                if (scrollAnimationPlayer != null) {
                    scrollAnimationPlayer.Dispose();
                    scrollAnimationPlayer = null;
                }

                scrollAmountTemp?.Dispose();
                scrollAmountTemp = null;
                scrollAmountTempForScrollBarEvent?.Dispose();
                scrollAmountTempForScrollBarEvent = null;

                if (scrollBarHideTimer != null) {
                    scrollBarHideTimer.Tick -= OnScrollBarHideTimerTick;
                    scrollBarHideTimer.Dispose();
                    scrollBarHideTimer = null;
                }

                // The content is unparented only while this view is still its parent.
                if (content != null && content.GetParent() == this) {
                    content.Unparent();
                }
            }

            base.Dispose(type);
        }

        /// <summary>
        /// Add child.
        /// </summary>
        /// <param name="child">child added to OpenView.</param>
        public override void Add(View child) {
            // Null is ignored silently; anything but a Layout throws, and the accepted layout
            // becomes the content that all scrolling acts on.
            if (child == null) {
                return;
            }

            if (openViewPreset.viewArea.ChildCount > 1) {
                throw new System.InvalidOperationException("Only one layout can be added to OpenView.");
            }

            Layout layout = child as Layout;
            if (layout == null) {
                throw new System.InvalidOperationException("Only layout can be added to OpenView.");
            }

            openViewPreset.viewArea.Add(layout);
            content = layout;
        }

        /// <summary>
        /// Override to save the position of scrollbar before calculating.
        /// </summary>
        public override void UpdateLayout() {
            // The position is saved before base.UpdateLayout can reposition the content, so
            // PostUpdateLayout can put it back.
            SaveCurrentContentPosition();
            UpdateScrollShadowVisible();
            base.UpdateLayout();
        }

        internal override void PostUpdateLayout() {
            base.PostUpdateLayout();
            // Re-applies the saved position after layout; the scroll bars are refreshed only once
            // content exists.
            RestoreContentPosition();
            if (content != null) {
                UpdateScrollBars();
            }
        }

        /// <summary>
        /// Rejects any preset not derived from OpenViewPresetBase, since the view area, scroll bars
        /// and shadows all come from that preset; the field is set before the base call.
        /// </summary>
        internal override void InitializeComponent(PresetBase preset) {
            var openViewPreset = preset as OpenViewPresetBase;
            if (openViewPreset != null) {
                this.openViewPreset = openViewPreset;
            } else {
                throw new System.InvalidOperationException("the preset must be derived from OpenViewPresetBase");
            }

            base.InitializeComponent(preset);
        }

        void Initialize() {
            mainPanGestureDetector = new PanGestureDetector();
            // Only drags on the preset's view area drive content panning; the scroll bars report
            // their own drags through PanGestureEvent.
            mainPanGestureDetector.Attach(openViewPreset.viewArea);
            mainPanGestureDetector.Detected += OnPanGestureDetected;

            openViewPreset.scrollBarH.PanGestureEvent += OnScrollBarHGestureDetected;
            openViewPreset.scrollBarV.PanGestureEvent += OnScrollBarVGestureDetected;
        }

        void UpdateScrollShadowVisible() {
            if (scrollShadowEnabled) {
                openViewPreset.ShowScrollShadow();
            } else {
                openViewPreset.HideScrollShadow();
            }
        }

        void OnPanGestureDetected(object source, PanGestureDetector.DetectedEventArgs e) {
            // Only the primary mouse button pans. Started clears the scratch vector and halts any
            // fling; Continuing applies the frame's displacement at once; Finished turns velocity
            // into a fling distance, so a velocity of 2.5 gives 250 pixels, which is clamped and
            // then animated.
            if (!GestureDetector.Instance.IsPrimaryMouseButton(e.PanGesture)) return;
            switch (e.PanGesture.State) {
                case (Gesture.StateType.Started): {
                        scrollAmountTemp.X = scrollAmountTemp.Y = 0;
                        StopScrollMotion();
                    }
                    break;
                case (Gesture.StateType.Continuing): {
                        scrollAmountTemp.X = e.PanGesture.ScreenDisplacement.X;
                        scrollAmountTemp.Y = e.PanGesture.ScreenDisplacement.Y;
                        ValidateScrollAmount(ref scrollAmountTemp);
                        MoveScroll(scrollAmountTemp);
                    }

                    break;
                case Gesture.StateType.Finished: {
                        scrollAmountTemp.X = e.PanGesture.ScreenVelocity.X * ScrollVelocityWeight;
                        scrollAmountTemp.Y = e.PanGesture.ScreenVelocity.Y * ScrollVelocityWeight;
                        ValidateScrollAmount(ref scrollAmountTemp);
                        MoveScroll(scrollAmountTemp, true);
                    }
                    break;
            }
        }

        /// <summary>
        /// The bar's CurrentValue is a positive offset into the content, so the content X is set to
        /// its negation: a value of 120 puts the content at -120. Started and Dropped stop a
        /// running fling first so it does not fight the bar drag.
        /// </summary>
        void OnScrollBarHGestureDetected(object sender, ScrollBar.PanGestureArgs e) {
            if (content == null) {
                return;
            }

            if (e.DragAndDropMode == PanGestureState.DragAndDropMode.Started) {
                StopScrollMotion();
            } else if (e.DragAndDropMode == PanGestureState.DragAndDropMode.Dragging) {
                content.PositionX = -(int)e.CurrentValue.Value;
            } else if (e.DragAndDropMode == PanGestureState.DragAndDropMode.Dropped) {
                StopScrollMotion();
                content.PositionX = -(int)e.CurrentValue.Value;
            }
        }

        /// <summary>
        /// Same mapping as the horizontal bar, applied to PositionY.
        /// </summary>
        void OnScrollBarVGestureDetected(object sender, ScrollBar.PanGestureArgs e) {
            if (content == null) {
                return;
            }

            if (e.DragAndDropMode == PanGestureState.DragAndDropMode.Started) {
                StopScrollMotion();
            } else if (e.DragAndDropMode == PanGestureState.DragAndDropMode.Dragging) {
                content.PositionY = -(int)e.CurrentValue.Value;
            } else if (e.DragAndDropMode == PanGestureState.DragAndDropMode.Dropped) {
                StopScrollMotion();
                content.PositionY = -(int)e.CurrentValue.Value;
            }
        }

        // Save the current position of the content.
        void SaveCurrentContentPosition() {
            // With no content nothing is saved, leaving prevContentPosition null so the restore
            // does nothing.
            if (content != null) {
                if (prevContentPosition == null) {
                    prevContentPosition = new Vector2();
                }
                prevContentPosition.X = (float)content.Position2D.X;
                prevContentPosition.Y = (float)content.Position2D.Y;
            }
        }

        // Restore the previously saved position of the content and update the ScrollBar's value.
        void RestoreContentPosition() {
            if (content == null) {
                return;
            }

            if (prevContentPosition != null) {
                // Acts only when layout moved the content; the saved coordinates go through the
                // same clamp and MoveScroll used for drag deltas, which also refreshes the scroll
                // bars.
                if (content.Position2D.X != prevContentPosition.X || content.Position2D.Y != prevContentPosition.Y) {
                    ValidateScrollAmount(ref prevContentPosition);
                    MoveScroll(prevContentPosition);
                }
                // Cleared so a later layout pass without a fresh save changes nothing.
                prevContentPosition = null;
            }
        }

        bool IsScrollBarVisible(ScrollBar scrollBar) {
            // Visibility is judged from opacity alone; immediate hiding sets it to 0.
            return (scrollBar.Opacity > 0f);
        }

        // Validate the scroll amount so that content can not move into the blank of the display area.
        void ValidateScrollAmount(ref Vector2 scrollAmount) {
            // Positions are taken relative to this view, then each axis is clamped against the
            // view area's size; the vector is modified in place.
            ScrollableUtil.GetRelatePosition(ref relatePosition, this, content);
            scrollAmount.X = ClampScrollAmount(scrollAmount.X, (int)relatePosition.X, content.SizeWidth, openViewPreset.viewArea.SizeWidth);
            scrollAmount.Y = ClampScrollAmount(scrollAmount.Y, (int)relatePosition.Y, content.SizeHeight, openViewPreset.viewArea.SizeHeight);
        }

        void MoveScroll(Vector2 scrollAmount, bool animation = false) {
            // Missing content, a null vector or a zero move returns before anything, so the scroll
            // bars are not refreshed or re-shown for no-op moves.
            if ((content == null) || (scrollAmount == null) || scrollAmount.Equals(Vector2.Zero)) {
                return;
            }

            float x = scrollAmount[0];
            float y = scrollAmount[1];

            // With animation the move goes to PlayScrollMotion; otherwise the delta is added to
            // the current position at once.
            if (animation) {
                PlayScrollMotion(x, y);
            } else {
                content.PositionX += x;
                content.PositionY += y;
            }

            UpdateScrollBars();
        }

        void PlayScrollMotion(float amountX, float amountY) {
            // Any running fling is stopped before the new targets are read from the content's
            // current position.
            StopScrollMotion();

            // The player and motion spec are created on the first fling; the spec is looked up in
            // the table under the preset's MotionType.
            if (scrollAnimationPlayer == null) {
                scrollAnimationPlayer = new FluxAnimationPlayer(MotionTypes.Undefined);

                if (motionSpec == null) {
                    FluxLogger.InfoP("MotionType : %s1", FluxLogger.EnumToString(openViewPreset.MotionType));
                    MotionSpec.specTable.TryGetValue(openViewPreset.MotionType, out motionSpec);
                }
            }

            // Clear drops earlier animations so only this fling's targets play.
            scrollAnimationPlayer.Clear();

            // Each axis is animated only when its delta is nonzero, toward the current position
            // plus the delta, using the spec's timing and curve.
            if (amountX != 0) {
                scrollAnimationPlayer.AnimateTo(
                        content, "PositionX",
                        content.PositionX + amountX,
                        motionSpec.StartTime,
                        motionSpec.EndTime,
                        motionSpec.Curve);
            }

            if (amountY != 0) {
                scrollAnimationPlayer.AnimateTo(
                        content, "PositionY",
                        content.PositionY + amountY,
                        motionSpec.StartTime,
                        motionSpec.EndTime,
                        motionSpec.Curve);
            }

            scrollAnimationPlayer.Play();
        }

        void StopScrollMotion() {
            // Only a playing animation is reset; an idle or never-created player is left alone.
            if (scrollAnimationPlayer?.State == FluxAnimationPlayer.States.Playing) {
                scrollAnimationPlayer.Reset(FluxAnimationPlayer.EndActions.StopFinal);
            }
        }

        void UpdateScrollBars() {
            // Shadows are raised first and the bars are raised later in UpdateScrollBarValue, so
            // the bars end above the shadows.
            ScrollShadowRaiseToTop();
            UpdateScrollBarVisibility(openViewPreset.scrollBarH, content.SizeWidth, openViewPreset.viewArea.SizeWidth);
            UpdateScrollBarVisibility(openViewPreset.scrollBarV, content.SizeHeight, openViewPreset.viewArea.SizeHeight);
            UpdateScrollBarValue(openViewPreset.scrollBarH);
            UpdateScrollBarValue(openViewPreset.scrollBarV);
        }

        void ScrollShadowRaiseToTop() {
            openViewPreset.scrollShadowLeft?.RaiseToTop();
            openViewPreset.scrollShadowTop?.RaiseToTop();
            openViewPreset.scrollShadowRight?.RaiseToTop();
            openViewPreset.scrollShadowBottom?.RaiseToTop();
        }

        void UpdateScrollBarVisibility(ScrollBar scrollBar, float contentSize, float viewAreaSize) {
            // Content that fits the view hides its bar at once; otherwise the bar is shown if
            // hidden and the hide timer is started again, so the bars fade only after updates
            // stop.
            if (contentSize <= viewAreaSize) {
                HideScrollBar(scrollBar, true);
            } else {
                if (!IsScrollBarVisible(scrollBar)) {
                    ShowScrollBar(scrollBar);
                }
                StartScrollBarHideTimer();
            }
        }

        void UpdateScrollBarValue(ScrollBar scrollBar) {
            float contentSize;
            float viewAreaSize;
            float contentPosition;
            float scrollBarSize;

            // The vertical bar spans this view's height minus the horizontal bar's height and its
            // own top and bottom padding; the horizontal bar takes this view's full unit width.
            // UpdateLayout is called so the new size is read back below.
            if (scrollBar.Direction == ScrollBar.DirectionType.Vertical) {
                openViewPreset.scrollBarV.GetPadding(paddingType);
                scrollBar.SizeHeight = SizeHeight - openViewPreset.scrollBarH.SizeHeight - (int)paddingType.Top - (int)paddingType.Bottom;
                scrollBar.UpdateLayout();
                contentSize = content.SizeHeight;
                viewAreaSize = openViewPreset.viewArea.SizeHeight;
                contentPosition = content.PositionY;
                scrollBarSize = scrollBar.SizeHeight;
            } else {
                scrollBar.UnitSizeWidth = this.UnitSizeWidth;
                scrollBar.UpdateLayout();
                contentSize = content.SizeWidth;
                viewAreaSize = openViewPreset.viewArea.SizeWidth;
                contentPosition = content.PositionX;
                scrollBarSize = scrollBar.SizeWidth;
            }

            scrollBar.RaiseToTop();
            scrollBar.MinValue = 0;
            // The range runs from 0 to the overflow in pixels, and the current value is the
            // magnitude of the content's offset, so position -120 shows as 120, matching the
            // negation in the drag handlers.
            scrollBar.MaxValue = (uint)(contentSize - viewAreaSize);
            scrollBar.CurrentValue = MathUtil.Clamp((uint)System.Math.Abs(contentPosition), scrollBar.MaxValue, 0u);

            // update size of scroll bar's knob
            var knobSize = DisplayMetrics.Instance.PixelToUnit((int)(((scrollBarSize * viewAreaSize) / contentSize)));
            scrollBar.ScrollSize = scrollBar.Direction == ScrollBar.DirectionType.Vertical ? new UnitSize(1, knobSize) : new UnitSize(knobSize, 1);
        }

        void StartScrollBarHideTimer() {
            // No hide timer is used when the preset keeps the bars displayed; otherwise the timer
            // is created once and started on each call.
            if (openViewPreset.IsScrollBarAlwaysDisplayed) {
                return;
            }

            if (scrollBarHideTimer == null) {
                scrollBarHideTimer = new Timer(ScrollBarHideTimerMilliSec);
                scrollBarHideTimer.Tick += OnScrollBarHideTimerTick;
            }
            scrollBarHideTimer.Start();
        }

        void ShowScrollBar(ScrollBar scrollBar) {
            scrollBar.ShowWithAppearAnimation();
        }

        void HideScrollBar(ScrollBar scrollBar, bool immediately) {
            // Bars that are already invisible are skipped; immediate hiding sets opacity to 0,
            // otherwise the disappear animation runs.
            if (!IsScrollBarVisible(scrollBar)) {
                return;
            }

            if (immediately) {
                scrollBar.Opacity = 0;
            } else {
                scrollBar.HideWithDisappearAnimation();
            }
        }

        bool OnScrollBarHideTimerTick(object source, Timer.TickEventArgs e) {
            // Hides both bars with animation; returning false stops the timer from repeating until
            // StartScrollBarHideTimer runs again.
            HideScrollBar(openViewPreset.scrollBarH, false);
            HideScrollBar(openViewPreset.scrollBarV, false);
            return false;
        }
    }
} // Tizen.TV.FLUX.Component
