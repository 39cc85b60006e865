/*
 * Implements a PIN-entry component that owns a grid of pinBoxRowCount × pinBoxCountPerRow boxes,
 * plus a helper that plays popup appear and disappear animations. Digit keys write into
 * inputtedPins at currentIndex, and BackSpace clears the entry at previousIndex. After each change
 * an asterisk image is shown or hidden on the 1-based element PinBox{n}, the focus highlight moves
 * to the next UIPlate, and PinInputEvent is raised with that 1-based box number. The on-screen
 * number pad is another application, opened and closed by AppControl launch requests. While the
 * pad is shown, a window touch interceptor hides it when a tap lands outside the pin plates. Focus
 * gain subscribes a window key handler and grabs XF86More; focus loss and explicit Dispose undo
 * both.
 */
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System;
using Tizen.Applications;

namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// PinBase is a PIN(Personal Identify Number) component with the preset numberkey.
    /// The rows/columns of PinBoxes are set as parameters when PinBase is created.
    /// When the Key input or event is received, PinBase displays the number keypad registered as a preset. (TV Number Keypad)
    /// </summary>
    public class PinBase : Component
    {
        /// <summary>
        /// Window whose InterceptTouchEvent is hooked while the number pad is shown; it is null
        /// when no hook is active.
        /// </summary>
        private Tizen.NUI.Window currentWindow = null;

        /// <summary>
        /// Creates a component of pin.
        /// </summary>
        /// <param name="pinBoxRowCount">The number of pinbox rows.</param>
        /// <param name="pinBoxCountPerRow">The pinbox number in per row.</param>
        /// <since_tizen> 7 </since_tizen>
        public PinBase(uint pinBoxRowCount, uint pinBoxCountPerRow)
        {
            this.pinBoxRowCount = pinBoxRowCount;
            this.pinBoxCountPerRow = pinBoxCountPerRow;
            // Both constructors only store the grid size and then call Initialize, which sizes
            // inputtedPins from it.
            Initialize();
        }

        /// <summary>
        /// Creates a component of pin.
        /// </summary>
        /// <param name="presetName">The preset name of PIN.</param>
        /// <param name="pinBoxRowCount">The number of pinbox rows.</param>
        /// <param name="pinBoxCountPerRow">The pinbox number in per row.</param>
        /// <since_tizen> 7 </since_tizen>
        public PinBase(string presetName, uint pinBoxRowCount, uint pinBoxCountPerRow)
        {
            this.presetName = presetName;
            this.pinBoxRowCount = pinBoxRowCount;
            this.pinBoxCountPerRow = pinBoxCountPerRow;
            Initialize();
        }

        /// <summary>
        /// Called to handle Focus lost.
        /// </summary>
        /// <since_tizen> 7 </since_tizen>
        public override void OnFocusLost()
        {
            FluxLogger.Info(" ----- lost focus -----");
            // Passing true puts every plate in the normal state, so no box keeps a highlight while
            // the component is unfocused.
            UpdatePinBoxUIPlateState(true);
            HideNumberPad();
            // Undoes the window key subscription and XF86More grab made in OnFocusGained, so
            // XF86More no longer opens the pad.
            Tizen.NUI.Window.Instance.KeyEvent -= OnKeyEventFromWindow;
            TVWindow.UnGrabKey(Tizen.NUI.Window.Instance, "XF86More", TVKeyGrabModes.Exclusive);
        }

        /// <summary>
        /// Called to handle Focus gained.
        /// </summary>
        /// <since_tizen> 7 </since_tizen>
        public override void OnFocusGained()
        {
            FluxLogger.Info(" ----- gained focus -----");
            UpdatePinBoxUIPlateState();
            // The flag stays false until the first gain, so the pad opens automatically only once.
            // ShowNumberPad also reads the still-false flag to add the "tts"/"skip" extra on that
            // first launch.
            if(!isFirsttimeFocusGained)
            {
                // See the Number pad when you first locked in.
                ShowNumberPad();
                isFirsttimeFocusGained = true;
            }

            Tizen.NUI.Window.Instance.KeyEvent += OnKeyEventFromWindow;
            TVWindow.GrabKey(Tizen.NUI.Window.Instance, "XF86More", TVKeyGrabModes.Exclusive);
        }

        /// <summary>
        /// Reorders all children relation for layout.
        /// This is mainly used to Reorder item when item add or remove in container UI.
        /// </summary>
        /// <since_tizen> 7 </since_tizen>
        public override void UpdateLayout()
        {
            base.UpdateLayout();
        }

        /// <summary>
        /// Gets the number array that contains the number on inputted in pin.
        /// </summary>
        /// <returns> The number array </returns>
        /// <since_tizen> 7 </since_tizen>
        public int[] GetInputtedPins()
        {
            // Returns the same array the component keeps writing into, so its contents change with
            // later input; -1 marks an empty box.
            return inputtedPins;
        }

        /// <summary>
        /// Resets the number array that containes inputted numbers
        /// </summary>
        /// <since_tizen> 7 </since_tizen>
        public void ResetPins()
        {
            // Returns the cursor to the first box. The first plate is highlighted again even when
            // the component is not focused.
            previousIndex = 0;
            currentIndex = 0;
            pinBoxUIPlateFocusedIndex = 0;

            for (int i = 0; i < pinBoxCount; i++)
            {
                inputtedPins[i] = -1;
                // Asterisk elements are numbered from 1, hence i + 1.
                ChangePinBoxAsteriskVisibility(i + 1, false);
            }

            UpdatePinBoxUIPlateState();
        }

        /// <summary>
        /// PIN number input event handler
        /// </summary>
        /// <since_tizen> 7 </since_tizen>
        public event EventHandler<int> PinInputEvent
        {
            // Forwards to the private delegate. Handlers receive the 1-based number of the box
            // that was just filled or cleared.
            add
            {
                pinInputHandler += value;
            }
            remove
            {
                pinInputHandler -= value;
            }
        }

        /// <summary>
        /// Dispose PIN..
        /// </summary>
        /// <param name="type">dispose types</param>
        /// <since_tizen> 7 </since_tizen>
        protected override void Dispose(DisposeTypes type)
        {
            if(disposed)
            {
                return;
            }

            // Window-level hooks and plate touch handlers are released only on explicit disposal,
            // before DestroyTree removes the plates they are attached to.
            if(type == DisposeTypes.Explicit)
            {
                HideNumberPad();
                Tizen.NUI.Window.Instance.KeyEvent -= OnKeyEventFromWindow;
                TVWindow.UnGrabKey(Tizen.NUI.Window.Instance, "XF86More", TVKeyGrabModes.Exclusive);
                for (int i = 0; i < pinBoxCount; i++)
                {
                    var pinBoxUIPlate = GetPinBoxUIPlate(i);
                    if(pinBoxUIPlate != null)
                    {
                        pinBoxUIPlate.GrabTouchAfterLeave = false;
                        pinBoxUIPlate.TouchEvent -= OnUIPlateTouchEvent;
                    }
                }

                DestroyTree();
                this.KeyEvent -= new EventHandlerWithReturnType<object, Tizen.NUI.BaseComponents.View.KeyEventArgs, bool>(OnKeyEvent);
            }

            base.Dispose(type);
        }

        /// <summary>
        /// Shared setup for both constructors. It hooks the component's own key handler, makes the
        /// view focusable and fills every slot with -1, the empty marker also written by BackSpace.
        /// </summary>
        private void Initialize()
        {
            this.KeyEvent += new EventHandlerWithReturnType<object, Tizen.NUI.BaseComponents.View.KeyEventArgs, bool>(OnKeyEvent);

            this.Focusable = true;
            previousIndex = 0;
            currentIndex = 0;
            pinBoxUIPlateFocusedIndex = 0;
            // pinBoxCount is the product of the two counts, e.g. 2 rows of 3 boxes gives 6 slots.
            pinBoxCount = pinBoxRowCount * pinBoxCountPerRow;
            inputtedPins = new int[pinBoxCount];
            for (int i = 0; i < pinBoxCount; i++)
            {
                inputtedPins[i] = -1;
            }
            isFirsttimeFocusGained = false;
            this.EnablePropagateState = false;
        }

        /// <summary>
        /// Builds and sends a launch request to the pad application. The "launch_mode" extra is
        /// added only when keyName is MOREKEY. Launch failures are logged and swallowed; since
        /// registration follows the send, a throw leaves no touch interceptor in place.
        /// </summary>
        private void ShowNumberPad(string keyName = "")
        {
            try
            {
                AppControl appControl = new AppControl()
                {
                    ApplicationId = "org.tizen.function-osd"
                };

                appControl.ExtraData?.Add("type", "NUM_PIN");
                if(!isFirsttimeFocusGained)
                {
                    // isFirsttimeFocusGained is still false only during the automatic show from
                    // the first OnFocusGained, or before any focus at all.
                    appControl.ExtraData?.Add("tts", "skip");
                }
                if(keyName == MOREKEY)
                {
                    FluxLogger.Info("keyName = more_key");
                    appControl.ExtraData?.Add("launch_mode", keyName);
                }

                AppControl.SendLaunchRequest(appControl);

                // Hooked after the launch request so a tap outside the pin plates can close the
                // pad.
                RegisterInterceptTouchEvent();
                FluxLogger.Info("show number pad");
            }
            catch (Exception e)
            {
                FluxLogger.Fatal("Applications.Exception = %s1", e.Message);
            }
        }

        /// <summary>
        /// Closes the pad through the same application id, using the "cmd"/"hide" extra, and then
        /// removes the window touch interceptor.
        /// </summary>
        private void HideNumberPad()
        {
            try
            {
                AppControl appControl = new AppControl()
                {
                    ApplicationId = "org.tizen.function-osd"
                };
                appControl.ExtraData?.Add("cmd", "hide");
                appControl.ExtraData?.Add("__NO_RAISE_WINDOW", "enable");
                AppControl.SendLaunchRequest(appControl);
                UnregisterInterceptTouchEvent();
                FluxLogger.Info("hide number pad");
            }
            catch (Exception e)
            {
                FluxLogger.Fatal("Applications.Exception = %s1", e.Message);
            }
        }

        /// <summary>
        /// Detaches from any previously hooked window first, so repeated shows leave exactly one
        /// interceptor on the window this view currently belongs to.
        /// </summary>
        private void RegisterInterceptTouchEvent()
        {
            if(currentWindow != null)
            {
                currentWindow.InterceptTouchEvent -= OnWindowInterceptTouchEvent;
            }

            currentWindow = Tizen.NUI.Window.Get(this);
            currentWindow.InterceptTouchEvent += OnWindowInterceptTouchEvent;
        }

        private void UnregisterInterceptTouchEvent()
        {
            if(currentWindow != null)
            {
                currentWindow.InterceptTouchEvent -= OnWindowInterceptTouchEvent;
                currentWindow = null;
            }
        }

        /// <summary>
        /// Reacts only to a primary-button press. It returns false in every case, so the touch is
        /// not claimed here and still reaches the views below.
        /// </summary>
        private bool OnWindowInterceptTouchEvent(object source, Tizen.NUI.Window.TouchEventArgs e)
        {
            if(e.Touch.GetMouseButton(0) != MouseButton.Primary || e.Touch.GetState(0) != PointStateType.Down)
            {
                return false;
            }

            var view = e.Touch.GetHitView(0);
            if(view != null)
            {
                for (int i = 0; i < pinBoxCount; i++)
                {
                    var pinBoxUIPlate = GetPinBoxUIPlate(i);
                    // Only a hit that is exactly a plate view keeps the pad open; that plate's own
                    // touch handler then shows the pad again on release.
                    if(pinBoxUIPlate != null && view == pinBoxUIPlate)
                    {
                        return false;
                    }
                }
            }

            // Any other press, including one with no hit view, closes the pad.
            HideNumberPad();
            return false;
        }

        /// <summary>
        /// Only key-down is handled. BackSpace is consumed by returning true, whereas digit and
        /// Return keys still return false so other handlers also see them. Unlike digits, BackSpace
        /// is not gated on IsFocused.
        /// </summary>
        bool OnKeyEvent(object source, Tizen.NUI.BaseComponents.View.KeyEventArgs e)
        {
            if(e.Key.State != Key.StateType.Down)
            {
                return false;
            }

            FluxLogger.Info($"---, on key event, e.Key.State = {e.Key.State}, e.Key.KeyPressedName = {e.Key.KeyPressedName}, e.Key.LogicalKey = {e.Key.LogicalKey}");

            if(e.Key.KeyPressedName == "BackSpace")
            {
                PressBackSpace(-1);
                return true;
            }
            else if (e.Key.KeyPressedName == "0" || e.Key.KeyPressedName == "1" || e.Key.KeyPressedName == "2"
                    || e.Key.KeyPressedName == "3" || e.Key.KeyPressedName == "4" || e.Key.KeyPressedName == "5"
                    || e.Key.KeyPressedName == "6" || e.Key.KeyPressedName == "7" || e.Key.KeyPressedName == "8"
                    || e.Key.KeyPressedName == "9" || e.Key.KeyPressedName == "KP_0" || e.Key.KeyPressedName == "KP_1"
                    || e.Key.KeyPressedName == "KP_2" || e.Key.KeyPressedName == "KP_3" || e.Key.KeyPressedName == "KP_4"
                    || e.Key.KeyPressedName == "KP_5" || e.Key.KeyPressedName == "KP_6" || e.Key.KeyPressedName == "KP_7"
                    || e.Key.KeyPressedName == "KP_8" || e.Key.KeyPressedName == "KP_9")
            {
                if(IsFocused)
                {
                    int value = 0;

                    if(e.Key.KeyPressedName == "0" || e.Key.KeyPressedName == "1" || e.Key.KeyPressedName == "2"
                        || e.Key.KeyPressedName == "3" || e.Key.KeyPressedName == "4" || e.Key.KeyPressedName == "5"
                        || e.Key.KeyPressedName == "6" || e.Key.KeyPressedName == "7" || e.Key.KeyPressedName == "8"
                        || e.Key.KeyPressedName == "9")
                    {
                        // For plain names the digit is the first character, e.g. "7"[0] - '0' = 7.
                        value = e.Key.KeyPressedName[0] - '0';
                    }
                    else if(e.Key.KeyPressedName == "KP_0" || e.Key.KeyPressedName == "KP_1" || e.Key.KeyPressedName == "KP_2"
                        || e.Key.KeyPressedName == "KP_3" || e.Key.KeyPressedName == "KP_4" || e.Key.KeyPressedName == "KP_5"
                        || e.Key.KeyPressedName == "KP_6" || e.Key.KeyPressedName == "KP_7" || e.Key.KeyPressedName == "KP_8"
                        || e.Key.KeyPressedName == "KP_9")
                    {
                        // "KP_" is three characters long, so index 3 holds the digit, e.g.
                        // "KP_4"[3] - '0' = 4.
                        value = e.Key.KeyPressedName[3] - '0';
                    }
                    PressNumberKey(value);
                }
            }
            else if(e.Key.LogicalKey == "KP_0" || e.Key.LogicalKey == "KP_1" || e.Key.LogicalKey == "KP_2"
                || e.Key.LogicalKey == "KP_3" || e.Key.LogicalKey == "KP_4" || e.Key.LogicalKey == "KP_5"
                || e.Key.LogicalKey == "KP_6" || e.Key.LogicalKey == "KP_7" || e.Key.LogicalKey == "KP_8"
                || e.Key.LogicalKey == "KP_9")
            {
                // Work around before the EWK patch which handles the IME application key side effect
                if(IsFocused)
                {
                    int value = e.Key.LogicalKey[3] - '0';
                    PressNumberKey(value);
                }
            }
            else if(e.Key.KeyPressedName == "Return")
            {
                // Return opens the pad again without changing the entered digits.
                ShowNumberPad();
            }

            return false;
        }

        /// <summary>
        /// currentIndex is the slot to write next and previousIndex the slot written last. For 4
        /// boxes, the first digit 5 sets inputtedPins[0] = 5, leaves previousIndex at 0 and sets
        /// currentIndex to 1.
        /// </summary>
        private void PressNumberKey(int value)
        {
            // Both indices rest on the last slot only after it has been written, so once all boxes
            // are full further digits are ignored until BackSpace.
            if(previousIndex == pinBoxCount - 1 && currentIndex == pinBoxCount - 1)
            {
                return;
            }

            if(currentIndex > pinBoxCount - 1)
            {
                return;
            }

            FluxLogger.Info($"---1---, previousIndex = {previousIndex}, currentIndex = {currentIndex}");
            inputtedPins[currentIndex] = value;
            previousIndex = currentIndex;

            // currentIndex stops at the last slot instead of moving past it. Writing the last slot
            // therefore leaves both indices equal, which the guard above detects.
            if(currentIndex < pinBoxCount - 1)
            {
                currentIndex++;
            }

            FluxLogger.Info($"---2---, previousIndex = {previousIndex}, currentIndex = {currentIndex}");

            // The returned value is the 1-based number of the box just written. Used as a 0-based
            // plate index, it points at the next box. With 4 boxes it becomes 4 once all are
            // filled, which matches no plate, so none is highlighted.
            var inputtedIndex = UpdatePinBoxAsteriskState();
            UpdatePinUIPlate(inputtedIndex, false);

            pinInputHandler?.Invoke(this, inputtedIndex);
        }

        /// <summary>
        /// value is written into the cleared slot, and OnKeyEvent passes -1, the empty marker. From
        /// a full 4-box state (3,3), slot 3 is cleared, currentIndex becomes 3 and previousIndex
        /// becomes 2. The next BackSpace clears slot 2 and yields (1,2).
        /// </summary>
        private void PressBackSpace(int value)
        {
            // (0,0) means nothing is entered. From (0,1), BackSpace clears slot 0, and
            // previousIndex stays 0 because of the decrement guard below.
            if(previousIndex == 0 && currentIndex == 0)
            {
                return;
            }

            if(previousIndex < 0)
            {
                return;
            }

            FluxLogger.Info($"---3---, previousIndex = {previousIndex}, currentIndex = {currentIndex}");
            inputtedPins[previousIndex] = value;
            currentIndex = previousIndex;

            if(previousIndex > 0)
            {
                previousIndex--;
            }

            FluxLogger.Info($"---4---, previousIndex = {previousIndex}, currentIndex = {currentIndex}");

            // Hides the asterisk of the box just cleared; its 1-based number is currentIndex + 1.
            var inputtedIndex = UpdatePinBoxAsteriskState(isReversed: true);
            UpdatePinUIPlate(inputtedIndex, true);

            pinInputHandler?.Invoke(this, inputtedIndex);
        }

        /// <summary>
        /// Returns the 1-based number of the box whose asterisk changed. Reversed mode hides box
        /// currentIndex + 1, because BackSpace has already moved currentIndex back onto the cleared
        /// slot.
        /// </summary>
        private int UpdatePinBoxAsteriskState(bool isReversed = false)
        {
            int inputtedIndex = 0;
            if(isReversed)
            {
                int shouldHideAsteriskIndex = currentIndex + 1;
                FluxLogger.Info($"<<< shouldHideAsteriskIndex = {shouldHideAsteriskIndex}");
                ChangePinBoxAsteriskVisibility(shouldHideAsteriskIndex, enableShow: false);
                inputtedIndex = shouldHideAsteriskIndex;
            }
            else
            {
                int shouldShowAsteriskIndex = 0;

                // After the last slot is written, currentIndex did not advance, so the written
                // slot is currentIndex itself. Otherwise it is currentIndex - 1, e.g. (0,1) gives
                // slot 0 and then box 1.
                if(previousIndex == pinBoxCount - 1 && currentIndex == pinBoxCount - 1)
                {
                    shouldShowAsteriskIndex = currentIndex;
                }
                else
                {
                    shouldShowAsteriskIndex = currentIndex - 1;
                }

                shouldShowAsteriskIndex = shouldShowAsteriskIndex + 1;
                FluxLogger.Info($">>> shouldShowAsteriskIndex = {shouldShowAsteriskIndex}");
                ChangePinBoxAsteriskVisibility(shouldShowAsteriskIndex, enableShow: true);
                inputtedIndex = shouldShowAsteriskIndex;
            }

            return inputtedIndex;
        }

        /// <summary>
        /// index is 1-based and addresses the elements PinBox{index}Image and PinBox{index}. An
        /// animated FrameImageBox is played on show and rewound to frame 0 on hide, so each show
        /// starts from its first frame.
        /// </summary>
        private void ChangePinBoxAsteriskVisibility(int index, bool enableShow)
        {
            string elementName = $"PinBox{index}";
            var asterisk = GetElement(elementName + "Image");
            if(enableShow)
            {
                asterisk?.Show();
                if(asterisk is FrameImageBox frameImageBox)
                {
                    frameImageBox.Play();
                }
            }
            else
            {
                asterisk?.Hide();
                if(asterisk is FrameImageBox frameImageBox)
                {
                    frameImageBox.CurrentFrameIndex = 0;
                }
            }

            (GetElement(elementName) as ComponentBase)?.UpdateLayout();
        }

        void SetPinBoxUIPlateToNormalState(int index)
        {
            var uIPlate = GetPinBoxUIPlate(index);
            if(uIPlate != null)
            {
                FluxLogger.Info($"Update PinBox to Normal state, index = {index}");
                uIPlate.Focused = false;
            }
        }

        void SetPinBoxUIPlateToFocusState(int index)
        {
            var uIPlate = GetPinBoxUIPlate(index);
            if(uIPlate != null)
            {
                FluxLogger.Info($"Update PinBox to Focus state, ------------------- index = {index}");
                uIPlate.Focused = true;
            }
        }

        /// <summary>
        /// Takes a 0-based index and looks up the 1-based element name; it returns null if the
        /// element is missing or not a Layout.
        /// </summary>
        private Layout GetPinBox(int index)
        {
            string key = $"PinBox{index + 1}";
            if(GetElement(key) is Layout pinBox)
            {
                return pinBox;
            }

            return null;
        }

        /// <summary>
        /// Same 0-based to 1-based mapping for the touchable plate of each box. Callers skip plates
        /// that are null.
        /// </summary>
        private UIPlate GetPinBoxUIPlate(int index)
        {
            string key = $"PinBox{index + 1}UIPlate";
            if(GetElement(key) is UIPlate uIPlate)
            {
                return uIPlate;
            }

            return null;
        }

        /// <summary>
        /// Converts the 1-based number from UpdatePinBoxAsteriskState into the 0-based plate to
        /// highlight. Forward input keeps it unchanged, which selects the next box. BackSpace
        /// subtracts 1, which selects the box just cleared, e.g. clearing box 4 highlights plate 3.
        /// </summary>
        void UpdatePinUIPlate(int inputtedIndex, bool isReversed)
        {
            int index;
            if(isReversed)
            {
                index = inputtedIndex - 1;
            }
            else
            {
                index = inputtedIndex;
            }

            pinBoxUIPlateFocusedIndex = index;

            UpdatePinBoxUIPlateState();
        }

        /// <summary>
        /// Highlights the plate at pinBoxUIPlateFocusedIndex and sets all others to normal. disable
        /// = true sets every plate to normal.
        /// </summary>
        void UpdatePinBoxUIPlateState(bool disable = false)
        {
            for (int i = 0; i < pinBoxCount; i++)
            {
                if(!disable && i == pinBoxUIPlateFocusedIndex)
                {
                    SetPinBoxUIPlateToFocusState(i);
                }
                else
                {
                    SetPinBoxUIPlateToNormalState(i);
                }
            }
        }

        /// <summary>
        /// Subscribed only while the component has focus, together with the exclusive XF86More
        /// grab, so this key opens the pad in its "more_key" launch mode.
        /// </summary>
        private void OnKeyEventFromWindow(object sender, Tizen.NUI.Window.KeyEventArgs e)
        {
            if(e.Key.State == Key.StateType.Down && e.Key.KeyPressedName == "XF86More")
            {
                FluxLogger.Info("Show NumberPad by press XF86More");
                ShowNumberPad(MOREKEY);
            }
        }

        /// <summary>
        /// Consumes every touch on a plate. A press marks the plate as touched, and a release
        /// clears the mark, moves focus to this component if needed and opens the pad.
        /// </summary>
        private bool OnUIPlateTouchEvent(object source, Tizen.NUI.BaseComponents.View.TouchEventArgs e)
        {
            if(e.Touch.GetMouseButton(0) != MouseButton.Primary)
            {
                return true;
            }

            if(source is UIPlate uIPlate)
            {
                if(e.Touch.GetState(0) == PointStateType.Down)
                {
                    uIPlate.Touched = true;
                }
                else if(e.Touch.GetState(0) == PointStateType.Up)
                {
                    uIPlate.Touched = false;
                    if(!IsFocused)
                    {
                        Tizen.NUI.FocusManager.Instance.SetCurrentFocusView(this);
                    }
                    ShowNumberPad();
                }
            }

            return true;
        }

        internal void OnTextRelayout(object sender, EventArgs e)
        {
            // Copies the root layout's unit size onto the component after relayout, so its size
            // follows its content.
            if(GetElement("RootLayout") is Layout rootLayout)
            {
                rootLayout.UpdateLayout();
                this.UnitSizeWidth = rootLayout.UnitSizeWidth;
                this.UnitSizeHeight = rootLayout.UnitSizeHeight;
            }
        }

        /// <summary>
        /// Makes each existing plate focusable and touchable. GrabTouchAfterLeave keeps the release
        /// delivered to the plate even when the finger has moved off it.
        /// </summary>
        internal void AddActionToUIPlate()
        {
            // add action to UIPlate after set theme color
            for (int i = 0; i < pinBoxCount; i++)
            {
                var uIPlate = GetPinBoxUIPlate(i);
                if(uIPlate != null)
                {
                    uIPlate.DefaultFocusMotionEnabled = true;
                    uIPlate.Focusable = true;
                    uIPlate.GrabTouchAfterLeave = true;
                    uIPlate.TouchEvent += OnUIPlateTouchEvent;
                }
            }
        }

        /// <summary>
        /// In both pressed states the plane colour for the current state is applied through the
        /// theme colour. Every other state makes the background transparent.
        /// </summary>
        internal override void ApplyComponentStateSpec(string currentState)
        {
            string colorChip = ColorPresetManager.GetColorPreset("CP_Plane200")?.ColorPresetSet[currentState];
            if(currentState == "NormalPressed" || currentState == "NormalFocusedPressed")
            {
                ThemeColor[PlaneThemeColor].ColorChip = colorChip;
            }
            else
            {
                this.BackgroundColor = Color.Transparent;
            }
        }

        /// <summary>
        /// Slot written most recently, and the slot BackSpace clears next.
        /// </summary>
        private int previousIndex;
        /// <summary>
        /// Slot the next digit is written to; it stays on the last slot once that slot is filled.
        /// </summary>
        private int currentIndex;
        /// <summary>
        /// 0-based plate to highlight; it can equal pinBoxCount, in which case no plate is
        /// highlighted.
        /// </summary>
        private int pinBoxUIPlateFocusedIndex;

        /// <summary>
        /// Index = 0: pinBoxCount - 1, BackSpace = -1
        /// </summary>
        private int[] inputtedPins;
        /// <summary>
        /// Backing delegate for PinInputEvent; it is invoked after each accepted digit or
        /// BackSpace.
        /// </summary>
        private EventHandler<int> pinInputHandler;
        /// <summary>
        /// Set to true after the first focus gain; until then ShowNumberPad adds the "tts" extra.
        /// </summary>
        private bool isFirsttimeFocusGained;

        /// <summary>
        /// Passed as keyName by the XF86More handler and forwarded as the "launch_mode" extra.
        /// </summary>
        private const string MOREKEY = "more_key";

        /// <summary>
        /// number of pin box rows
        /// </summary>
        internal uint pinBoxRowCount;

        /// <summary>
        /// number of pin boxes per row
        /// </summary>
        internal uint pinBoxCountPerRow;

        /// <summary>
        /// number of pin boxes total
        /// </summary>
        internal uint pinBoxCount;
    }

    /// <summary>
    /// PopupDefaultValues contains the fit scale value based on normal or enlarge.
    /// </summary>
    public static class PopupDefaultValues
    {
        /// <summary>
        /// Gets and sets the Popup Normal Portrait Scale Value.
        /// </summary>
        /// <since_tizen> 9 </since_tizen>
        public static float NormalPortraitScale = Constant.NORMAL_POPUP_SCALE_VALUE_PORTRAIT;

        /// <summary>
        /// Gets the Popup Enlarge Portrait Scale Value.
        /// </summary>
        /// <since_tizen> 9 </since_tizen>
        public static float EnlargePortraitScale = Constant.ENLARGE_POPUP_SCALE_VALUE_PORTRAIT;

        /// <summary>
        /// Gets the Popup Normal Landscape Scale Value.
        /// </summary>
        /// <since_tizen> 9 </since_tizen>
        public static float NormalLandscapeScale = Constant.NORMAL_POPUP_SCALE_VALUE_LANDSCAPE;

        /// <summary>
        /// Gets the Popup Enlarge Landscape Scale Value.
        /// </summary>
        /// <since_tizen> 9 </since_tizen>
        public static float EnlargeLandscapeScale = Constant.ENLARGE_POPUP_SCALE_VALUE_LANDSCAPE;
    }

    /// <summary>
    /// Plays popup appear and disappear animations on a FluxView. The two players exist only when
    /// FeatureManager reports animation support; otherwise opacity and scale are set directly to
    /// their end values. The target scale depends on orientation and on the accessibility enlarge
    /// setting.
    /// </summary>
    internal class PopupUtility : IDisposable
    {
        private FluxAnimationPlayer appearAnimationPlayer;
        private FluxAnimationPlayer disappearAnimationPlayer;

        internal PopupUtility()
        {
            if(FeatureManager.IsSupportFluxAnimation)
            {
                // Both players are created together, so Reset can use either one whenever an
                // animation path runs.
                appearAnimationPlayer = new FluxAnimationPlayer(MotionTypes.Undefined);
                disappearAnimationPlayer = new FluxAnimationPlayer(MotionTypes.Undefined);
            }
        }

        public void Dispose()
        {
            DestroyUtility.DestroyFluxAnimationPlayer<FluxAnimationPlayer>(ref appearAnimationPlayer);
            DestroyUtility.DestroyFluxAnimationPlayer<FluxAnimationPlayer>(ref disappearAnimationPlayer);
        }

        internal void PlayAppearAnimation(FluxView view)
        {
            float normalScaleValue = 0f;

            if(FeatureManager.IsPortrait())
            {
                // The enlarge factor multiplies the normal scale only when enlarge is on;
                // otherwise the factor is 1.
                normalScaleValue = PopupDefaultValues.NormalPortraitScale * (AccessibilityManager.Instance.Enlarge ? PopupDefaultValues.EnlargePortraitScale : 1);
            }
            else
            {
                normalScaleValue = PopupDefaultValues.NormalLandscapeScale * (AccessibilityManager.Instance.Enlarge ? PopupDefaultValues.EnlargeLandscapeScale : 1);
            }

            if(FeatureManager.IsSupportFluxAnimation && appearAnimationPlayer != null)
            {
                // The view starts hidden and shrunk by SCALE_APPEAR_01 relative to its target
                // scale, so the fade-in and the scale motion grow it to its final look.
                view.Opacity = Constant.OPACITY_HIDE;
                view.Scale = new Vector3(normalScaleValue * Constant.SCALE_APPEAR_01, normalScaleValue * Constant.SCALE_APPEAR_01, 1);

                // Stops both players at their final values, so an unfinished appear or disappear
                // animation cannot keep animating the same view.
                Reset();

                appearAnimationPlayer.AnimateTo(view, MotionTypes.FadeIn_02);

                // The scale motion is added only when the spec table has an Appear_01 entry; its
                // start time, end time and curve come from that entry.
                if(MotionSpec.specTable.TryGetValue(MotionTypes.Appear_01, out MotionSpec motionSpec))
                {
                    appearAnimationPlayer.AnimateTo(view, "Scale", new Vector3(normalScaleValue, normalScaleValue, 1), motionSpec.StartTime, motionSpec.EndTime, motionSpec.Curve);
                }

                appearAnimationPlayer.Play();
            }
            else
            {
                // Without animation the view jumps straight to full opacity and the target scale.
                view.Opacity = Constant.OPACITY_ORIGINAL;
                view.Scale = new Vector3(normalScaleValue, normalScaleValue, 1);
            }
        }

        internal void PlayDisappearAnimation(FluxView view)
        {
            if(FeatureManager.IsSupportFluxAnimation && disappearAnimationPlayer != null)
            {
                Reset();

                disappearAnimationPlayer.AnimateTo(view, MotionTypes.FadeOut_02);
                disappearAnimationPlayer.AnimateTo(view, MotionTypes.Disappear_01);

                disappearAnimationPlayer.Play();
            }
            else
            {
                // Without animation the view is hidden at once and its scale reset to
                // SCALE_ORIGINAL.
                view.Opacity = Constant.OPACITY_HIDE;
                view.Scale = new Vector3(Constant.SCALE_ORIGINAL, Constant.SCALE_ORIGINAL, 1);
            }
        }

        private void Reset()
        {
            appearAnimationPlayer.Reset(FluxAnimationPlayer.EndActions.StopFinal);
            disappearAnimationPlayer.Reset(FluxAnimationPlayer.EndActions.StopFinal);
        }
    }
}
