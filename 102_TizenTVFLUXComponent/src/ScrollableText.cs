using System;
using System.Linq;
using Tizen.NUI.BaseComponents;
using Tizen.NUI;
using Tizen.NUI.Components;
using Tizen.TV.FLUX;
using Tizen.TV.FLUX.Component;
using Tizen.TV.UIFW.UIConfig;
using Tizen.TV.Application.Utility;

namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// A focusable text area that scrolls its text by line or by page.
    /// </summary>
    internal class ScrollableText : Component
    {
        /// <summary>
        /// The scrolling type
        /// </summary>
        public enum ScrollTypes
        {
            /// <summary>
            /// Line has two arrows as Page [▲ △ ▽ ▼] which it moves up and down by one line
            /// </summary>
            Line = 0,

            /// <summary>
            /// Page has two navigation buttons [⋀ ⋁] which it moves up and down by the page size.
            /// </summary>
            Page = 1
        }

        private UIPlate uiPlate = null;
        private TextBox textBox = null;
        private Tizen.NUI.PanGestureDetector panGestureDetector = null;
        private FluxAnimationPlayer scrollAni = null;
        private ScrollTypes scrollType;
        private int scrollDistance;
        EventHandler<int> textNaturalHeightChangedEventHandler;
        EventHandler<Vector2> textPositionYChangedEventHandler;

        /// <summary>
        /// Initializes a new instance of the ScrollableText class.
        /// </summary>
        public ScrollableText()
        {
            Initialize();
        }

        /// <summary>
        /// Scroll the text in the specified direction by one line.
        /// </summary>
        public bool Move(string direction)
        {
            FluxLogger.InfoP("--- direction = %s1", s1: direction);

            // Only vertical directions scroll; any other direction gives false and plays no sound.
            if (direction == "Up" || direction == "Down")
            {
                AudioFeedback.Instance.Play(AudioFeedback.Pattern.MoveNavigation);
                return ScrollText(direction);
            }
            return false;
        }

        /// <summary>
        /// Get the TextBox.
        /// </summary>
        public TextBox GetTextBox()
        {
            return textBox;
        }

        /// <summary>
        /// Release resource.
        /// </summary>
        protected override void Dispose(DisposeTypes type)
        {
            if (disposed)
            {
                return;
            }

            if (type == DisposeTypes.Explicit)
            {
                // Handlers are detached before their targets are destroyed, so no callback reaches
                // a disposed text box or detector.
                Relayout -= OnRelayout;
                WheelEvent -= OnWheelEvent;
                if (panGestureDetector != null)
                {
                    panGestureDetector.Detected -= OnPanGestureDetected;
                    panGestureDetector.DetachAll();
                    panGestureDetector.Dispose();
                    panGestureDetector = null;
                }

                // UI components
                DestroyUtility.DestroyFluxAnimationPlayer(ref scrollAni);
                DestroyUtility.DestroyView(ref uiPlate);

                // Unsubscribed before DestroyView nulls textBox, while the reference is still
                // valid.
                textBox.EnlargeChangedEvent -= OnEnlargeChangedEvent;
                DestroyUtility.DestroyView(ref textBox);
            }

            base.Dispose(type);
        }

        /// <summary>
        /// TextNaturalHeightChanged event.
        /// It is raised when the natural height of the text is changed.
        /// `sender`: the object that has invoked the event
        /// `data`: textBox's natural height
        /// </summary>
        public event EventHandler<int> TextNaturalHeightChanged
        {
            add
            {
                textNaturalHeightChangedEventHandler += value;
            }
            remove
            {
                textNaturalHeightChangedEventHandler -= value;
            }
        }

        /// <summary>
        /// TextPositionYChanged event.
        /// It is raised when the text's Y-axis position is changed.
        /// `sender`: the object that has invoked the event
        /// `data`: (x: textBox's natural height, y: textBox's Y-axis position)
        /// </summary>
        public event EventHandler<Vector2> TextPositionYChanged
        {
            add
            {
                textPositionYChangedEventHandler += value;
            }
            remove
            {
                textPositionYChangedEventHandler -= value;
            }
        }

        /// <summary>
        /// Scroll type
        /// </summary>
        public ScrollTypes ScrollType
        {
            get
            {
                return scrollType;
            }
            set
            {
                if (scrollType == value)
                {
                    return;
                }
                scrollType = value;
            }
        }

        /// <summary>
        /// Text
        /// </summary>
        public string Text
        {
            get
            {
                return textBox.Text;
            }
            set
            {
                textBox.Text = value;
                FluxLogger.InfoP("text = %s1, w = %d1, h = %d2", s1: value, d1: (int)textBox.SizeWidth, d2: (int)textBox.SizeHeight);
                // A new text starts at the top. Both events are raised after this so that
                // listeners see the new height at Y 0.
                textBox.Position2D.Y = 0;
                // All things is resized after being updated, then raise a event for outer usages.
                SendTextNaturalHeightChangedEvent();
                SendTextPositionYChangedEvent();
            }
        }

        /// <summary>
        /// TextBox's padding.
        /// </summary>
        public Extents UnitPadding
        {
            get
            {
                return textBox.UnitPadding;
            }
            set
            {
                textBox.UnitPadding = value;
            }
        }

        private void Initialize()
        {
            CreateUIPlate();
            CreateTextBox();

            Focusable = true;
            // Clipping hides the part of the text box that has been scrolled out of this
            // component's bounds.
            ClippingMode = ClippingModeType.ClipToBoundingBox;
            scrollType = ScrollTypes.Line;

            panGestureDetector = new Tizen.NUI.PanGestureDetector();
            // The pan detector is attached to the text box, not to this component, so drags are
            // picked up on the text itself.
            panGestureDetector.Attach(textBox);
            panGestureDetector.AddDirection(PanGestureDetector.DirectionVertical);
            panGestureDetector.Detected += OnPanGestureDetected;

            // With ExecuteIsFocus, pointing at the component gives it focus, which shows the
            // background plate.
            PointingBehavior = PointingBehaviorMode.ExecuteIsFocus;

            Relayout += OnRelayout;
            WheelEvent += OnWheelEvent;
        }

        /// <summary>
        /// Moves the text by posY and clamps it between the bottom stop (window height minus text
        /// height, a negative value) and 0. Text that fits in the window keeps its position.
        /// </summary>
        private float GetUpdatedTextBoxPositionY(float posY)
        {
            float currentPosY = textBox.PositionY;
            if (textBox.SizeHeight <= SizeHeight)
            {
                return currentPosY;
            }
            currentPosY += posY;
            // With text 960 and window 500, the range is -460..0, so a Y of -500 becomes -460.
            if (currentPosY < SizeHeight - textBox.SizeHeight)
            {
                currentPosY = SizeHeight - textBox.SizeHeight;
            }
            else if (currentPosY > 0)
            {
                currentPosY = 0;
            }
            return currentPosY;
        }

        // Moving the mouse to a position applies Pan Gesture.
        private void OnPanGestureDetected(object source, PanGestureDetector.DetectedEventArgs e)
        {
            // Only primary-button drags scroll the text.
            if (!GestureDetector.Instance.IsPrimaryMouseButton(e.PanGesture))
            {
                return;
            }

            if (e.PanGesture.State == Gesture.StateType.Started)
            {
                // A new drag stops any fling already running, so the animation does not fight the
                // drag.
                scrollAni?.Stop(FluxAnimationPlayer.EndActions.StopFinal);
            }
            else if (e.PanGesture.State == Gesture.StateType.Continuing)
            {
                // ScreenDisplacement is the change since the last pan update, so each update adds
                // to the current Y.
                textBox.PositionY = GetUpdatedTextBoxPositionY(e.PanGesture.ScreenDisplacement.Y);
            }
            else if (e.PanGesture.State == Gesture.StateType.Finished)
            {
                // Release velocity times 100 gives a fling distance. It is clamped like a drag,
                // then animated, not set directly.
                float targetY = GetUpdatedTextBoxPositionY(e.PanGesture.ScreenVelocity.Y * 100);

                if (scrollAni == null)
                {
                    scrollAni = new FluxAnimationPlayer(MotionTypes.Scroll_01);
                }

                // Clear drops the previous target so that only this fling's PositionY animation
                // plays.
                scrollAni.Clear();
                scrollAni.AnimateTo(textBox, "PositionY", targetY);
                scrollAni.Play();
            }
            // Raised for every pan state, including Started and ignored states, so listeners
            // always get the current Y.
            SendTextPositionYChangedEvent();
        }

        private void CreateUIPlate()
        {
            uiPlate = new UIPlate()
            {
                Name = "BG",
                WidthResizePolicy = ResizePolicyType.FillToParent,
                HeightResizePolicy = ResizePolicyType.FillToParent,
            };
            // The background plate is shown only while focused; see OnFocusGained and OnFocusLost.
            uiPlate.Hide();
            Add(uiPlate);
        }

        private void CreateTextBox()
        {
            textBox = new TextBox(preset: "C_TextBoxMultiLine_01")
            {
                Name = "TextBox",
                IsTextEnlarge = true,
                OverflowOption = TextBox.OverFlowOption3
            };
            textBox.EnlargeChangedEvent += OnEnlargeChangedEvent;
            Add(textBox);
        }

        private void OnEnlargeChangedEvent(object sender, EventArgs e)
        {
            TextBox textBox = sender as TextBox;
            if (textBox != null)
            {
                // The text size changed, so the old Y may be outside the new range; go back to the
                // top.
                textBox.PositionY = 0;

                // All things is resized after being updated, then raise a event for outer usages.
                SendTextNaturalHeightChangedEvent();
                SendTextPositionYChangedEvent();
            }
        }

        /// <summary>
        /// Called when this Component gains key input focus.
        /// </summary>
        public override void OnFocusGained()
        {
            uiPlate.Show();
        }

        /// <summary>
        /// Called when this Component loses key input focus.
        /// </summary>
        public override void OnFocusLost()
        {
            uiPlate.Hide();
        }

        /// <summary>
        /// Called when keys are entered.
        /// </summary>
        /// <param name="key">The key event</param>
        /// <returns>Returns true if the event has been handled, false if you want the event to be handled by its parent.</returns>
        public override bool OnKey(Key key)
        {
            if (key.State == Key.StateType.Down)
            {
                string keyPressedName = key.KeyPressedNameInVerticalDirection();

                switch (keyPressedName)
                {
                    case "Up":
                    case "Down":
                        {
                            return Move(keyPressedName);
                        }
                }
            }
            return false;
        }

        private bool OnWheelEvent(object source, WheelEventArgs e)
        {
            // scroll up/down
            string keyPressedName = GestureDetector.Instance.ConvertWheelEventToVertical(e);
            if (keyPressedName == null)
            { 
                return false;
            }

            // A wheel step becomes a synthetic key press, so the wheel and the remote keys share
            // OnKey's Up/Down path and its audio feedback.
            Key key = new Key
            {
                KeyPressedName = keyPressedName,
                State = Key.StateType.Down,
            };
            return OnKey(key);
        }

        private void OnRelayout(object sender, EventArgs e)
        {
            float width = 0;
            float height = 0;
            string name = null;

            Component component = sender as Component;
            if (component != null)
            {
                width = component.SizeWidth;
                height = component.SizeHeight;
                name = component.Name;
            }

            // The text box follows the component's width, so its height can grow with the wrapped
            // lines. The width is 0 if the sender is not a Component.
            textBox.SizeWidth = width;
            textBox.Position2D.Y = 0;
            // Overflow is set to Hidden again on every relayout, as at creation.
            textBox.OverflowOption = TextBox.OverFlowOption3;

            SendTextNaturalHeightChangedEvent();
            SendTextPositionYChangedEvent();

            uiPlate.SizeWidth = SizeWidth;
            uiPlate.SizeHeight = SizeHeight;

            FluxLogger.InfoP("name = %s1, width = %d1, height = %d2, textBox.Height = %d3", s1: name, d1: (int)width, d2: (int)height, d3: (int)textBox.SizeHeight);
        }

        private void UpdateScrollDistance()
        {
            int lineHeight = 0;  // in pixel
            if (textBox.LineCount > 0)
            {
                // Average line height taken from the text box's full height over its line count:
                // 960 px over 20 lines gives 48. Stays 0 when there are no lines.
                lineHeight = (int)(textBox.SizeHeight / textBox.LineCount);
            }
            FluxLogger.InfoP("lineHeight = %d1", lineHeight);

            if (scrollType == ScrollTypes.Line)
            {
                scrollDistance = lineHeight;
            }
            else  // ScrollTypes.Page
            {
                // Page step is the window height rounded down to whole lines: window 500, line 48
                // gives 500 / 48 = 10 lines, so 480. The line count is rounded down before it is
                // multiplied back; the result keeps the last partly seen line on
                // screen.
                scrollDistance = (int)(Math.Floor(SizeHeight / lineHeight) * lineHeight);
                FluxLogger.InfoP("scrollDistance = %d1", scrollDistance);
            }
        }

        // Scroll up or down.
        // Return true if scrolled.
        private bool ScrollText(string direction)
        {
            // Y is negative from the top.
            float textBoxHeight = textBox.SizeHeight;
            float textBoxY = textBox.PositionY;
            float windowsHeight = SizeHeight;
            FluxLogger.InfoP("textBoxHeight = %d1, textBoxY = %d2, windowsHeight = %d3", (int)textBoxHeight, (int)textBoxY, (int)windowsHeight);

            bool isScrolled = false;
            // Text that fits in the window never scrolls. This also stops UpdateScrollDistance
            // from running when there is nothing to scroll.
            if (textBoxHeight <= windowsHeight)
            {
                FluxLogger.InfoP("textBox's height <= windows's height, can't be scrolled.");
                return isScrolled;
            }
            // Recomputed on every scroll because the line height and the window height can change
            // after a relayout or an enlarge change.
            UpdateScrollDistance();

            if (direction == "Up")
            {
                isScrolled = ScrollUp(textBoxHeight, textBoxY, windowsHeight);
            }
            else // "Down"
            {
                isScrolled = ScrollDown(textBoxHeight, textBoxY, windowsHeight);
            }

            // Raise this event regardless of whether scrolling is actually performed or not
            SendTextPositionYChangedEvent();
            return isScrolled;
        }

        // Scroll up.
        // Return true if scrolled.
        private bool ScrollUp(float textBoxHeight, float textBoxY, float windowsHeight)
        {
            if (textBoxY >= 0)
            {
                FluxLogger.InfoP("textBox has been scrolled to top, can't be scrolled up anymore.");
                return false;
            }

            float remainDistance = -textBoxY;
            int theTopMargin = DisplayMetrics.Instance.UnitToPixel((int)UnitPadding.Top);
            // A full step is taken only if, after it, the top padding still fits above the first
            // line; otherwise the text snaps to the top (Y = 0). With Y = -100, step 48 and top
            // padding 60, 100 >= 108 fails, so Y becomes 0.
            if (remainDistance >= scrollDistance + theTopMargin)
            {
                textBoxY += scrollDistance;
            }
            else
            {
                textBoxY += remainDistance;
            }
            FluxLogger.InfoP("scrollDistance = %d1, remainDistance = %d2, textBoxY = %d3", scrollDistance, (int)remainDistance, (int)textBoxY);
            textBox.PositionY = textBoxY;

            return true;
        }

        // Scroll down.
        // Return true if scrolled.
        private bool ScrollDown(float textBoxHeight, float textBoxY, float windowsHeight)
        {
            if (textBoxY <= windowsHeight - textBoxHeight)
            {
                FluxLogger.InfoP("textBox has been scrolled to bottom, can't be scrolled down anymore.");
                return false;
            }

            // Distance left to the bottom stop, where Y equals windowsHeight - textBoxHeight. With
            // text 960, window 500 and Y = -300, 160 px remain.
            float remainDistance = textBoxHeight - windowsHeight + textBoxY;
            int theBottomMargin = DisplayMetrics.Instance.UnitToPixel((int)UnitPadding.Bottom);
            // The bottom padding is handled as the top padding is: a full step only when the
            // padding still fits afterwards, otherwise the text snaps exactly to the bottom stop.
            if (remainDistance >= scrollDistance + theBottomMargin)
            {
                textBoxY -= scrollDistance;
            }
            else
            {
                textBoxY -= remainDistance;
            }
            FluxLogger.InfoP("scrollDistance = %d1, remainDistance = %d2, textBoxY = %d3", scrollDistance, (int)remainDistance, (int)textBoxY);
            textBox.PositionY = textBoxY;

            return true;
        }

        private void SendTextNaturalHeightChangedEvent()
        {
            textNaturalHeightChangedEventHandler?.Invoke(this, (int)textBox.SizeHeight);
        }

        private void SendTextPositionYChangedEvent()
        {
            // X carries the text height and Y carries the text Y, so listeners can work out the
            // scroll ratio from a single event.
            textPositionYChangedEventHandler?.Invoke(this, new Vector2(textBox.SizeHeight, textBox.Position2D.Y));
        }
    }
}
