/*
 * Shows and edits an integer value between MinValue and MaxValue along a horizontal or vertical
 * track. The track holds an indicator bar and an optional preload bar, and has a handle image
 * attached to it. Three values are kept: currentValue is the committed value drawn by the
 * indicator and reported by ValueChangedEvent, handleValue is where the handle sits, and
 * preloadValue sizes the preload bar. Setting CurrentValue moves the handle through HandleValue,
 * then ScrollIndicatorToHandle commits it. A tap on the track or a drag of the handle turns pixels
 * into a value, snaps it to Step and raises Tapped or Dragging events. The end of a drag animates
 * to the snapped spot and reports Dropped. Each relayout resizes the bars from the stored values.
 */
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.NUI.Binding;
using Tizen.TV.UIFW.UIConfig;
using System;

namespace Tizen.TV.FLUX.Component
{
    using EventArgs = System.EventArgs;

    /// <summary>
    /// Slider is a component that visually represents the current percentage of several continuous values between minimum and maximum capacity.
    /// It can be composed with some Bars to display its operating status.
    /// Slider provides ValueChangedEvent and HandleValueChangedEvent to handle value change.
    ///
    /// Basic Elements:
    ///  - Slider Component
    ///    - Track(Bar)
    ///    - Indicator(Bar)
    ///    - Handle(FrameImageBox)
    ///
    /// Style Specification
    ///  - HandleResourceURL : String
    ///    - The handle image of Slider. "i_img_handle_nf"
    ///  - TrackPreset : string
    ///  - IndicatorPreset : string
    /// </summary>
    internal class Slider : Component
    {
        /// <summary>
        /// Payload of ValueChangedEvent: the committed value, how the change came about, and
        /// whether it came from touch. ScrollIndicatorToHandle sends None and false; tap and drag
        /// paths send their own mode and keep the default true.
        /// </summary>
        internal class ValueChangedArgs : EventArgs
        {
            internal int CurrentValue;
            internal PanGestureState.DragAndDropMode DragAndDropMode;
            internal bool IsTouchEvent = true;
        }

        /// <summary>
        /// Parent of the indicator and preload bars; its size is the pixel length that every
        /// value-to-position conversion divides by.
        /// </summary>
        internal Bar track;

        internal Bar indicator;

        /// <summary>
        /// Created by the first valid PreloadValue assignment; null until then.
        /// </summary>
        internal Bar preload;

        /// <summary>
        /// Attached to the track rather than added to it. Its X, or its negated Y when vertical, is
        /// the pixel offset of handleValue.
        /// </summary>
        internal FrameImageBox handle;

        /// <summary>
        /// currentValue is what events report and the indicator draws. handleValue can differ from
        /// it until ScrollIndicatorToHandle copies it over. preValue holds the value from before a
        /// tap or drag step, so an unchanged result sends no event.
        /// </summary>
        private int currentValue = 0;
        private int preValue = 0;
        private int handleValue = 0;
        private int preloadValue = 0;

        private Tooltip tooltip = null;

        private PanGestureDetector panGestureDetector;

        private TapGestureDetector tapGestureDetector;

        private FluxAnimationPlayer scrollAni;

        /// <summary>
        /// Constant.HORIZONTAL selects the horizontal layout; any other string gives the vertical
        /// one, whose values grow upward from the bottom of the track.
        /// </summary>
        private string type;

        /// <summary>
        /// Both bounds default to 0. While they are equal, IsValidValue rejects every value and the
        /// size updates are skipped, so a range must be set before values take effect.
        /// </summary>
        public int MinValue { get; set; } = 0;

        public int MaxValue { get; set; } = 0;

        /// <summary>
        /// Snap interval for tap and drag results; 1 or less turns snapping off. It is not applied
        /// to CurrentValue, HandleValue or PreloadValue.
        /// </summary>
        internal int Step { get; set; } = 1;

        private EventHandler<ValueChangedArgs> valueChangedHandler = null;
        private EventHandler pressHandler = null;
        private EventHandler<int> handleValueChangedHandler = null;

        /// <summary>
        /// While true, a changed HandleValue raises HandleValueChangedEvent; nothing else here
        /// reads it.
        /// </summary>
        internal bool IsInEdit = false;

#region Construct

        public Slider()
        {
            Initialize(Constant.HORIZONTAL);
        }
        public Slider(string type)
        {
            Initialize(type);
        }

#endregion Construct

#region Methods

        /// <summary>
        /// Resizes the bars from the stored values and the slider's own size on every relayout.
        /// Example: width 400, range 0..100, value 25 gives an indicator width of 100 and the
        /// handle at X 100.
        /// </summary>
        protected override void OnUpdate()
        {
            if (indicator != null && !(MaxValue == MinValue))
            {
                if(type == Constant.HORIZONTAL){
                    indicator.SizeWidth = (int)(SizeWidth * (currentValue - MinValue) / (MaxValue - MinValue));
                    handle.PositionX = indicator.SizeWidth;
                }else{
                    indicator.SizeHeight = (int)(SizeHeight * (currentValue - MinValue) / (MaxValue - MinValue));
                    // The handle is anchored at the track's bottom centre, so raising it by the
                    // indicator height takes a negative Y.
                    handle.PositionY = -indicator.SizeHeight;
                }
            }

            // The preload bar is sized only along its width, the same as the horizontal bar it is
            // built from.
            if (preload != null)
            {
                preload.SizeWidth = (int)(SizeWidth * (preloadValue - MinValue) / (MaxValue - MinValue));
            }
        }

        protected override void Dispose(Tizen.NUI.DisposeTypes type)
        {
            if (disposed) {
                return;
            }

            // The gesture handlers and the animation's Finished handler are removed before their
            // objects are destroyed. The tooltip, which lives under the handle, goes first, then
            // the handle, then the bars.
            if (type == DisposeTypes.Explicit)
            {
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

                if (scrollAni != null)
                {
                    scrollAni.Finished -= OnScrollAniFinished;
                    DestroyUtility.DestroyFluxAnimationPlayer(ref scrollAni);
                }

                DestroyUtility.DestroyView(ref tooltip);

                Relayout -= OnRelayout;

                handle.TouchEvent -= OnHandleTouchEvent;
                DestroyUtility.DestroyView(ref handle);

                DestroyUtility.DestroyView(ref track);
                DestroyUtility.DestroyView(ref preload);
                DestroyUtility.DestroyView(ref indicator);
            }

            base.Dispose(type);
        }

#endregion Methods

#region Public Event & Property

        public int CurrentValue
        {
            get
            {
                return currentValue;
            }
            set
            {
                // An out-of-range value, or any value while MinValue equals MaxValue, leaves the
                // handle where it is. ScrollIndicatorToHandle still runs and commits whatever
                // handleValue already holds.
                HandleValue = value;
                ScrollIndicatorToHandle();
            }
        }

        public Tooltip Tooltip
        {
            get
            {
                return tooltip;
            }
            set
            {
                // A null assignment is ignored, so a tooltip can't be cleared this way. A new
                // tooltip is placed under the handle and hidden at once.
                if (value != null)
                {
                    tooltip = value;
                    tooltip.SetColorMode(Tizen.NUI.ColorMode.AutoOff);
                    handle?.Add(tooltip);
                    tooltip.Hide();
                }
            }
        }

        /// <summary>
        /// Resource URL to display about handle image.
        /// </summary>
        public string HandleResourceURL
        {
            get
            {
                return handle?.FolderPath;
            }
            set
            {
                if (handle != null)
                {
                    // A running animation is stopped only if a folder has been set before.
                    if (handle.FolderPath != null)
                    {
                        handle.Stop(FrameImageBox.EndActions.StopFinal);
                    }
                    // Frames 0 to 29 play when the slider is NormalFocused and pointing mode isn't
                    // Disable; frames 29 to 60 play otherwise. StateAction uses the same two
                    // ranges on focus changes.
                    if (State.CurrentState.Equals("NormalFocused") && !(UIConfig.SupportPointingMode == UIConfig.PointingMode.Disable))
                    {
                        handle.SetMinandMaxFrame(0, 29);
                    }
                    else
                    {
                        handle.SetMinandMaxFrame(29, 60);
                    }

                    handle.FolderPath = value;
                    handle.Play();
                }
            }
        }

        /// <summary>
        /// Name of track preset.
        /// </summary>
        public string TrackPreset
        {
            // Reads and writes go straight to the track bar; IndicatorPreset does the same with
            // the indicator.
            get => track.BarPreset;
            set => track.BarPreset = value;
        }

        /// <summary>
        /// Name of indicator preset.
        /// </summary>
        public string IndicatorPreset
        {
            get => indicator.BarPreset;
            set => indicator.BarPreset = value;
        }

        /// <summary>
        /// Event is fired when the handle value is changed while editing.
        /// </summary>
        internal event EventHandler<int> HandleValueChangedEvent
        {
            add
            {
                handleValueChangedHandler += value;
            }
            remove
            {
                handleValueChangedHandler -= value;
            }
        }

        /// <summary>
        /// Event is fired when the current value is changed.
        /// </summary>
        internal event EventHandler<ValueChangedArgs> ValueChangedEvent
        {
            add
            {
                valueChangedHandler += value;
            }
            remove
            {
                valueChangedHandler -= value;
            }
        }

        internal event EventHandler PressEvent
        {
            add
            {
                pressHandler += value;
            }
            remove
            {
                pressHandler -= value;
            }
        }

        internal int PreloadValue
        {
            get
            {
                return preloadValue;
            }
            set
            {
                // Invalid values are dropped before the bar is created, so the preload bar appears
                // only once a usable range exists.
                if (!IsValidValue(value))
                {
                    return;
                }

                // This runs before the equality check. A first value equal to the stored 0 still
                // creates the bar, then returns without resizing it.
                if (preload == null)
                {
                    CreatePreload();
                }

                if (value == preloadValue)
                {
                    return;
                }

                preloadValue = value;

                // Example: track width 300, range 0..60, value 20 gives a preload width of 100.
                preload.SizeWidth = track.SizeWidth * (value - MinValue) / (MaxValue - MinValue);
            }
        }
        internal int HandleValue
        {
            get
            {
                return handleValue;
            }
            set
            {
                if (!IsValidValue(value))
                {
                    return;
                }

                // The event fires only on a real change and only while IsInEdit. The handle is
                // repositioned even when the value is unchanged, so setting the same value again
                // realigns it with the current track size.
                if (value != handleValue)
                {
                    handleValue = value;
                    if (IsInEdit)
                    {
                        handleValueChangedHandler?.Invoke(this, handleValue);
                    }
                }

                if(type == Constant.HORIZONTAL){
                    // Example: track width 400, range 0..200, value 50 places the handle at X 100.
                    handle.PositionX = track.SizeWidth * (value - MinValue) / (MaxValue - MinValue);
                }else{
                    handle.PositionY = -(track.SizeHeight * (value - MinValue) / (MaxValue - MinValue));
                }
            }
        }
#endregion Public Event & Property

#region Private Methods
        /// <summary>
        /// Commits the handle's value. If it differs, currentValue takes it and ValueChangedEvent
        /// fires with mode None and IsTouchEvent false. The indicator is then sized from the
        /// handle's pixel position, not recomputed from the value, so it ends exactly at the
        /// handle.
        /// </summary>
        internal void ScrollIndicatorToHandle()
        {
            if (handleValue != currentValue)
            {
                currentValue = handleValue;
                SentValueChangedEvent(PanGestureState.DragAndDropMode.None, false);
            }
            if(type == Constant.HORIZONTAL){
                indicator.SizeWidth = handle.PositionX;
            }else{
                indicator.SizeHeight = -handle.PositionY;
            }
        }

        /// <summary>
        /// Reverse of ScrollIndicatorToHandle: puts the handle back on the committed value. It
        /// raises HandleValueChangedEvent only if the value changes while IsInEdit.
        /// </summary>
        internal void ScrollHandleToIndicator()
        {
            HandleValue = currentValue;
        }
        /// <summary>
        /// Builds one of two layouts chosen by type; everything after the if/else is shared. In
        /// both, the pan detector is limited to the slider's own axis.
        /// </summary>
        private void Initialize(string type)
        {
            this.type = type;
            if(type == Constant.HORIZONTAL){
                // init track
                track = new Bar("I_BarH_BG")
                {
                    Name = "Track",
                    TouchAreaOffset = new Tizen.NUI.Offset(0,0,20,-20),
                };
                this.Add(track);

                // init current
                indicator = new Bar("I_BarH_Current")
                {
                    Name = "Indicator",
                };
                track.Add(indicator);

                // init handle
                handle = new FrameImageBox()
                {
                    Name = "Handle",
                    UnitSizeWidth = 5,
                    UnitSizeHeight = 5,
                };
                track.Attach(handle, false);

                // set position and size
                track.ParentOrigin = ParentOrigin.CenterLeft;
                track.PivotPoint = PivotPoint.CenterLeft;
                track.PositionUsesPivotPoint = true;
                track.WidthResizePolicy = ResizePolicyType.FillToParent;
                track.UnitSizeHeight = 1;
                indicator.HeightResizePolicy = ResizePolicyType.FillToParent;
                // The handle's centre sits on the track's left-centre point, so a PositionX equal
                // to the indicator width puts it over the indicator's end.
                handle.ParentOrigin = Tizen.NUI.ParentOrigin.CenterLeft;
                handle.PivotPoint = Tizen.NUI.PivotPoint.Center;
                handle.PositionUsesPivotPoint = true;

                // attch pan event to handle
                panGestureDetector = new PanGestureDetector();
                panGestureDetector.Attach(handle);
                panGestureDetector.AddDirection(PanGestureDetector.DirectionHorizontal);
                panGestureDetector.Detected += OnPanGestureDetected;
            }else{
                // init track
                track = new Bar("I_BarV_BG")
                {
                    Name = "Track",
                    TouchAreaOffset = new Tizen.NUI.Offset(-20,20,0,0),
                };
                this.Add(track);

                // init current
                indicator = new Bar("I_BarV_Current")
                {
                    Name = "Indicator",
                };
                track.Add(indicator);

                // init handle
                handle = new FrameImageBox()
                {
                    Name = "Handle",
                    UnitSizeWidth = 5,
                    UnitSizeHeight = 5,
                };
                track.Attach(handle, false);

                // set position and size
                track.ParentOrigin = ParentOrigin.TopCenter;
                track.PivotPoint = PivotPoint.TopCenter;
                track.PositionUsesPivotPoint = true;
                track.HeightResizePolicy = ResizePolicyType.FillToParent;
                track.UnitSizeWidth = 1;
                // The vertical indicator grows up from the track's bottom, so its height measures
                // the value and the handle moves with a negative Y.
                indicator.ParentOrigin = Tizen.NUI.ParentOrigin.BottomCenter;
                indicator.PivotPoint = Tizen.NUI.PivotPoint.BottomCenter;
                indicator.PositionUsesPivotPoint = true;
                indicator.WidthResizePolicy = ResizePolicyType.FillToParent;
                handle.ParentOrigin = Tizen.NUI.ParentOrigin.BottomCenter;
                handle.PivotPoint = Tizen.NUI.PivotPoint.Center;
                handle.PositionUsesPivotPoint = true;

                // attch pan event to handle
                panGestureDetector = new PanGestureDetector();
                panGestureDetector.Attach(handle);
                panGestureDetector.AddDirection(PanGestureDetector.DirectionVertical);
                panGestureDetector.Detected += OnPanGestureDetected;
            }

            // attch tap event to track
            if(UIConfig.SupportPointingMode != default(UIConfig.PointingMode))
            {
                tapGestureDetector = new TapGestureDetector();
                tapGestureDetector.Attach(track);
                tapGestureDetector.Detected += OnTrackTapped;
            }
            track.ThemeColor["BarColor"].ColorChip = "CC_Basic120";

            handle.InputEnabler["Touch"] = true;
            handle.InputEnabler["Tap"] = true;
            handle.TouchAreaOffset = new Tizen.NUI.Offset(-4,4,4,-4);
            handle.TouchEvent += OnHandleTouchEvent;

            // The handle switches between the original and pressed opacity with the Basic and
            // Pressed states.
            handle.UpdateStatePropertyInternal(StateUtility.Basic, "Opacity", Constant.OPACITY_ORIGINAL);
            handle.UpdateStatePropertyInternal(StateUtility.Pressed, "Opacity", Constant.OPACITY_PRESSED);

            handle.FolderPath = ResourceUtility.GetCommonResourcePath("i_img_handle_nf");
            handle.CurrentFrameIndex = handle.LastFrameIndex;

            // The focus-driven handle animation is hooked only when pointing mode isn't Disable,
            // the same check HandleResourceURL makes.
            if (UIConfig.SupportPointingMode != UIConfig.PointingMode.Disable)
            {
                State[StateUtility.Normal].AddStateAction(StateAction);
                State[StateUtility.NormalFocused].AddStateAction(StateAction);
            }
            // Each relayout re-runs OnUpdate, so the bars and handle follow size changes.
            Relayout += OnRelayout;
        }

        private void OnRelayout(object sender, EventArgs e)
        {
            OnUpdate();
        }

        /// <summary>
        /// Accepts MinValue..MaxValue inclusive, but rejects everything when the range is empty.
        /// This keeps the later divisions by MaxValue - MinValue off zero.
        /// </summary>
        private bool IsValidValue(int value)
        {
            if (!(value >= MinValue && value <= MaxValue) || MaxValue == MinValue)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Every touch is reported as consumed, whatever the button; only a primary-button Down
        /// raises PressEvent, with null args.
        /// </summary>
        private bool OnHandleTouchEvent(object source, View.TouchEventArgs e)
        {
            // Validate primary button
            if (e.Touch.GetMouseButton(0) != MouseButton.Primary)
            {
                return true;
            }

            if (e.Touch.GetState(0) == PointStateType.Down)
            {
                pressHandler?.Invoke(this, null);
            }

            return true;
        }

        /// <summary>
        /// Example: track width 400, range 0..100, a tap at X 130 gives 32. With Step 5, 32 % 5 = 2
        /// is not below 5 / 2 = 2, so the value rounds up to 35. The indicator becomes 140 wide and
        /// the handle moves to X 140.
        /// </summary>
        private void OnTrackTapped(object source, TapGestureDetector.DetectedEventArgs e)
        {
            // Validate primary button
            if (!GestureDetector.Instance.IsPrimaryMouseButton(e.TapGesture))
            {
                return;
            }

            if (MaxValue == MinValue || indicator == null)
            {
                return;
            }

            preValue = currentValue;

            if(type == Constant.HORIZONTAL){
                float posX = e.TapGesture.LocalPoint.X;
                currentValue = (int)(posX * (MaxValue - MinValue) / track.SizeWidth) + MinValue;
                UpdateCurrentValueByStep();
                indicator.SizeWidth = (int)(track.SizeWidth * (currentValue - MinValue) / (MaxValue - MinValue));
                handle.PositionX = indicator.SizeWidth;
            }else{
                // Vertical taps are measured up from the track's bottom, so the tap's local Y is
                // flipped against the track height.
                float posY = track.SizeHeight - e.TapGesture.LocalPoint.Y;
                currentValue = (int)(posY * (MaxValue - MinValue) / track.SizeHeight) + MinValue;
                UpdateCurrentValueByStep();
                indicator.SizeHeight = (int)(track.SizeHeight * (currentValue - MinValue) / (MaxValue - MinValue));
                handle.PositionY = -indicator.SizeHeight;
            }

            if (preValue == currentValue)
            {
                return;
            }

            SentValueChangedEvent(PanGestureState.DragAndDropMode.Tapped);
        }

        /// <summary>
        /// Started stops any settle animation at its final state. Continuing moves the indicator by
        /// the pointer's screen displacement and takes the value from the new length. Finished
        /// animates to the snapped value's position, and Dropped is reported when that animation
        /// ends.
        /// </summary>
        private void OnPanGestureDetected(object source, PanGestureDetector.DetectedEventArgs e)
        {
            // Validate primary button
            if (!GestureDetector.Instance.IsPrimaryMouseButton(e.PanGesture))
            {
                return;
            }
            if (e.PanGesture.State == Gesture.StateType.Started)
            {
                scrollAni?.Stop(FluxAnimationPlayer.EndActions.StopFinal);
            }
            else if (e.PanGesture.State == Gesture.StateType.Continuing)
            {
                preValue = currentValue;

                if(type == Constant.HORIZONTAL){
                    // A zero-length track would make the value division below divide by zero, so
                    // movement is ignored until the track has a size.
                    if (track.SizeWidth == 0)
                    {
                        return;
                    }

                    // The indicator length, not the value, carries the drag position; clamping it
                    // to the track keeps the handle on the track.
                    indicator.SizeWidth = indicator.SizeWidth + e.PanGesture.ScreenDisplacement.X;
                    if(indicator.SizeWidth < 0)
                    {
                        indicator.SizeWidth = 0;
                    }else if(indicator.SizeWidth > track.SizeWidth)
                    {
                        indicator.SizeWidth = track.SizeWidth;
                    }

                    handle.PositionX = indicator.SizeWidth;

                    // Example: track width 400, range 0..100, indicator 237 gives 59. With Step
                    // 10, 59 % 10 = 9 is not below 5, so the value snaps to 60 while the indicator
                    // stays at 237 until the drag ends.
                    currentValue = (int)(indicator.SizeWidth * (MaxValue - MinValue) / track.SizeWidth) + MinValue;
                    UpdateCurrentValueByStep();
                }else{
                    if (track.SizeHeight == 0)
                    {
                        return;
                    }

                    // Screen Y grows downward, so an upward drag has a negative displacement and
                    // lengthens the vertical indicator.
                    indicator.SizeHeight = indicator.SizeHeight - e.PanGesture.ScreenDisplacement.Y;
                    if(indicator.SizeHeight < 0)
                    {
                        indicator.SizeHeight = 0;
                    }else if(indicator.SizeHeight > track.SizeHeight)
                    {
                        indicator.SizeHeight = track.SizeHeight;
                    }

                    handle.PositionY = -indicator.SizeHeight;

                    currentValue = (int)(indicator.SizeHeight * (MaxValue - MinValue) / track.SizeHeight) + MinValue;
                    UpdateCurrentValueByStep();
                }

                // A Dragging event fires only when the snapped value changes, not on every pixel
                // of movement.
                if (currentValue == preValue)
                {
                    return;
                }

                SentValueChangedEvent(PanGestureState.DragAndDropMode.Dragging);
            }
            else if (e.PanGesture.State == Gesture.StateType.Finished)
            {
                if (MaxValue == MinValue)
                {
                    return;
                }
                // The player is created on the first finished drag and reused after that, so its
                // Finished handler is attached once.
                if (scrollAni == null)
                {
                    // Animation will be smoothly when the value is changed by dragging
                    scrollAni = new FluxAnimationPlayer(MotionTypes.Scroll_01);
                    scrollAni.Finished += OnScrollAniFinished;
                }

                // Targets from the previous drag are cleared before the new ones are added.
                scrollAni.Clear();
                if(type == Constant.HORIZONTAL){
                    int endWidth = (int)(track.SizeWidth * (currentValue - MinValue) / (MaxValue - MinValue));
                    scrollAni.AnimateTo(indicator, "SizeWidth", endWidth);
                    scrollAni.AnimateTo(handle, "PositionX", endWidth);
                    // The bar's inner view is animated as well when it is a FluxView, so its
                    // length matches the indicator's.
                    FluxView bkIndicatorView = indicator.BarView as FluxView;
                    if (bkIndicatorView != null)
                    {
                        scrollAni.AnimateTo(bkIndicatorView, "SizeWidth", endWidth);
                    }
                }else{
                    int endHeight = (int)(track.SizeHeight * (currentValue - MinValue) / (MaxValue - MinValue));
                    scrollAni.AnimateTo(indicator, "SizeHeight", endHeight);
                    scrollAni.AnimateTo(handle, "PositionY", -endHeight);
                    FluxView bkIndicatorView = indicator.BarView as FluxView;
                    if (bkIndicatorView != null)
                    {
                        scrollAni.AnimateTo(bkIndicatorView, "SizeHeight", endHeight);
                    }
                }
                scrollAni.Play();
            }
        }

        /// <summary>
        /// Rounds currentValue to the nearest multiple of Step counted from MinValue. Step / 2 is
        /// integer division, so with Step 5 a remainder of 2 rounds up. Example: MinValue 0, Step
        /// 4, value 9 gives 9 % 4 = 1, which is below 2, so the value becomes 8.
        /// </summary>
        private void UpdateCurrentValueByStep()
        {
            if (Step > 1)
            {
                // skip rounding up
                if ((currentValue - MinValue) % Step < Step / 2)
                {
                    currentValue = (currentValue - MinValue) / Step * Step + MinValue;
                }
                else
                {
                    // Rounding up can pass MaxValue when the range is not a multiple of Step:
                    // range 0..12, Step 5, value 12 gives 15, so the result is held at MaxValue.
                    currentValue = Math.Min(((currentValue - MinValue) / Step + 1) * Step + MinValue, MaxValue);
                }
            }
        }

        private void OnScrollAniFinished(object sender, EventArgs e)
        {
            // Listeners get Dropped only after the settle animation ends, carrying the snapped
            // currentValue.
            SentValueChangedEvent(PanGestureState.DragAndDropMode.Dropped);
        }

        /// <summary>
        /// Takes currentValue at the moment of the call. isTouched defaults to true; only
        /// ScrollIndicatorToHandle passes false.
        /// </summary>
        private void SentValueChangedEvent(PanGestureState.DragAndDropMode dragAndDropMode, bool isTouched = true)
        {
            ValueChangedArgs valueChangedArgs = new ValueChangedArgs()
            {
                CurrentValue = currentValue,
                IsTouchEvent = isTouched,
                DragAndDropMode = dragAndDropMode
            };
            valueChangedHandler?.Invoke(this, valueChangedArgs);
        }

        private void CreatePreload()
        {
            // init preload
            preload = new Bar("I_BarH_Preloading")
            {
                Name = "Preload",
                ParentOrigin = ParentOrigin.CenterLeft,
                PivotPoint = PivotPoint.CenterLeft,
                PositionUsesPivotPoint = true,
                HeightResizePolicy = ResizePolicyType.FillToParent,
            };
            track.Add(preload);
            // Lowered below its siblings in the track, so the indicator stays in front of it.
            preload.LowerToBottom();
        }

        /// <summary>
        /// Registered only on the Normal and NormalFocused states. Entering a focused state from a
        /// non-focused one plays frames 0 to 29; any other transition, including focused to
        /// focused, plays frames 29 to 60.
        /// </summary>
        private void StateAction(string from, string to)
        {
            if (!from.Contains(StateUtility.Focused) && to.Contains(StateUtility.Focused))
            {
                handle.Stop(FrameImageBox.EndActions.StopFinal);
                handle.SetMinandMaxFrame(0, 29);
                handle.Play();
            }
            else
            {
                handle.Stop(FrameImageBox.EndActions.StopFinal);
                handle.SetMinandMaxFrame(29, 60);
                handle.Play();
            }
        }
        #endregion Private Methods
    } // class Slider
} // namespace Tizen.TV.FLUX.Component
