using System;
using Tizen.NUI.BaseComponents;
using Tizen.NUI.Binding;
using Tizen.NUI;

namespace Tizen.TV.NUI
{
    /// <summary>
    /// A flex PIN popup can de included several components.(Such as PinField, FlexPopup, Buttons and so on.) You can add PinField and buttons into FlexPinPopup.<br />
    /// A FlexPIN popup there are various types and styles.Emerging PIN fields and can use numbers.
    /// </summary>
    /// <since_tizen> 4 </since_tizen>
    /// <feature>http://tizen.org/feature/tv.window.form_type.flex_popup</feature>
    /// <seealso cref="Tizen.TV.NUI.PinField" />
    /// <seealso cref="Tizen.TV.NUI.FlexPopup" />
    /// <remarks> This class can be used.Main purpose of this class is to receive the PIN input from the user, and to perform an operation (like a confirmation) on the popup.And it is composed of PinField and Buttons.</remarks>
    public class FlexPinPopup : Control
    {
        private Attributes flexpinpopupAttrs;

        private TextLabel bodyText;

        private FlexPopup flexPopup;
        private PinField pinField;

        //Save the attributes that are delivered from the UI configuration.
        #region SavedAttributes

        // The attributes of body text.
        private TextAttributes bodyProperty;

        #endregion

        // size of body text.
        private readonly int bodyTextWidht = 838;
        private readonly int bodyTextHeight = 182;

        // padding attribute of body text.
        private readonly ushort bodyTextTopPadding = 30;

        /// <summary>
        /// The EventHandler of focus changed.
        /// </summary>
        /// <param name="FromIndex">Before focused index.</param>
        /// <param name="ToIndex">After focused index.</param>
        /// <since_tizen> 4 </since_tizen>
        /// <seealso cref="Tizen.TV.NUI.FlexPinPopup.FocusChangedEvent" />
        public class FocusChangedEventArgs : EventArgs
        {
            /// <summary>
            /// Before focused index.
            /// </summary>
            /// <since_tizen> 4 </since_tizen>
            public int FromIndex;
            /// <summary>
            /// After focused index.
            /// </summary>
            /// <since_tizen> 4 </since_tizen>
            public int ToIndex;
        }

        /// <summary>
        /// The EventArgs for PIN input events.
        /// </summary>
        /// <since_tizen> 4 </since_tizen>
        /// <seealso cref="Tizen.TV.NUI.FlexPinPopup.PinInputEvent" />
        public class PinInputEventArgs
        {
            /// <summary>
            /// Pin index that has been typed.
            /// </summary>
            /// <since_tizen> 4 </since_tizen>
            public int PinIndex;
            /// <summary>
            /// The typed pin number.
            /// </summary>
            /// <since_tizen> 4 </since_tizen>
            public int PinNumber;
            /// <summary>
            /// The number of PINs per row.
            /// </summary>
            /// <since_tizen> 4 </since_tizen>
            public int NumberOfPinsPerRow;
            /// <summary>
            /// The total number of PINs.
            /// </summary>
            /// <since_tizen> 4 </since_tizen>
            public int NumberOfPins;
        }

        /// <summary>
        /// The EventArgs for input end event.
        /// </summary>
        /// <since_tizen> 4 </since_tizen>
        /// <seealso cref="Tizen.TV.NUI.FlexPinPopup.PinInputCompletedEvent" />
        public class PinInputCompletedEventArgs : EventArgs
        {
            /// <summary>
            /// Correct or incorrect on the PINs input.
            /// </summary>
            /// <since_tizen> 4 </since_tizen>
            /// <seealso cref="Tizen.TV.NUI.PinField.PinInputCompletedEventArgs.AreInputtedPinsCorrect" />
            public bool? AreInputtedPinsCorrect;

            /// <summary>
            /// PIN input row number.
            /// </summary>
            /// <since_tizen> 4 </since_tizen>
            public int numberOfRows;

            /// <summary>
            /// Due to the total number of PIN currently entered.
            /// </summary>
            /// <since_tizen> 4 </since_tizen>
            public int numberOftotalPins;

            /// <summary>
            /// A list of currently entered PIN.
            /// </summary>
            /// <since_tizen> 4 </since_tizen>
            public int[] inputtedPins;
        }

        EventHandler<FocusChangedEventArgs> focusChangedHandler = null;

        /// <summary>
        /// The EventHandler of focus changed.
        /// </summary>
        /// <since_tizen> 4 </since_tizen>
        /// <seealso cref="Tizen.TV.NUI.FlexPinPopup.FocusChangedEventArgs.FromIndex" />
        /// <seealso cref="Tizen.TV.NUI.FlexPinPopup.FocusChangedEventArgs.ToIndex" />
        public event EventHandler<FocusChangedEventArgs> FocusChangedEvent
        {
            add
            {
                focusChangedHandler += value;
            }
            remove
            {
                focusChangedHandler -= value;
            }
        }

        private EventHandler<PinInputEventArgs> pinInputHandler;

        /// <summary>
        /// The EventHandler of the pin input.
        /// </summary>
        /// <since_tizen> 4 </since_tizen>
        /// <seealso cref="Tizen.TV.NUI.FlexPinPopup.PinInputEventArgs" />
        public event EventHandler<PinInputEventArgs> PinInputEvent
        {
            add
            {
                pinInputHandler += value;
            }
            remove
            {
                pinInputHandler -= value;
            }
        }

        private EventHandler<PinInputCompletedEventArgs> pinInputCompletedHandler;

        /// <summary>
        /// The EventHandler that called when input is finished.
        /// </summary>
        /// <since_tizen> 4 </since_tizen>
        /// <seealso cref="Tizen.TV.NUI.FlexPinPopup.PinInputCompletedEventArgs" />
        public event EventHandler<PinInputCompletedEventArgs> PinInputCompletedEvent
        {
            add
            {
                pinInputCompletedHandler += value;
            }
            remove
            {
                pinInputCompletedHandler -= value;
            }
        }

        EventHandler<FlexPopupEventArgs> clickCallbacks = null;

        /// <summary>
        /// Event of flexpopup.
        /// </summary>
        /// <since_tizen> 4 </since_tizen>
        /// <seealso cref="Tizen.TV.NUI.FlexPinPopup.FlexPopupEventArgs" />
        public event EventHandler<FlexPopupEventArgs> FlexPopupEvent
        {
            add
            {
                clickCallbacks += value;
            }
            remove
            {
                clickCallbacks -= value;
            }
        }

        /// <summary>
        /// Event arguments which hold event information about FlexPopup.
        /// </summary>
        /// <since_tizen> 4 </since_tizen>
        /// <seealso cref="Tizen.TV.NUI.FlexPinPopup.FlexPopupEvent" />
        /// <seealso cref="Tizen.TV.NUI.FlexPopup.FlexPopupEventType" />
        public class FlexPopupEventArgs : View.KeyEventArgs
        {
            /// <summary>
            /// The event source that occurs the Event.
            /// </summary>
            /// <since_tizen> 4 </since_tizen>
            /// <seealso cref="Tizen.TV.NUI.FlexPopup.FlexPopupEventArgs.FlexPopupEventType" />
            /// <seealso cref="Tizen.TV.NUI.FlexPopup.EventType" />
            public FlexPopup.EventType FlexPopupEventType;

            /// <summary>
            /// The Button number that caused the color key event.<br />
            /// default value is 0(first button).
            /// </summary>
            /// <since_tizen> 4 </since_tizen>
            public int ButtonIndex = 0;
        }

        /// <summary>
        /// Set the button number.
        /// </summary>
        /// <since_tizen> 4 </since_tizen>
        /// <seealso cref="Tizen.TV.NUI.FlexPopup.ButtonCount" />
        public int ButtonCount { set { flexPopup.ButtonCount = value; } }

        /// <summary>
        /// Set the index of button to focus.
        /// </summary>
        /// <since_tizen> 4 </since_tizen>
        /// <seealso cref="Tizen.TV.NUI.FlexPopup.FocusedButtonIndex" />
        public int FocusedButtonIndex { set { flexPopup.FocusedButtonIndex = value; } get { return flexPopup.FocusedButtonIndex; }}

        /// <summary>
        /// Set the text of title below the PIN field.
        /// </summary>
        /// <since_tizen> 4 </since_tizen>
        /// <seealso cref="Tizen.TV.NUI.FlexPopup.TitleText" />
        public string TitleText { set { flexPopup.TitleText = value; } }

        /// <summary>
        /// Set the text of the button.
        /// </summary>
        /// <param name="index"> Index of button for set text. </param>
        /// <param name="text"> Text of button. </param>
        /// <since_tizen> 4 </since_tizen>
        /// <seealso cref="Tizen.TV.NUI.FlexPopup.SetButtonText" />
        public void SetButtonText(int index, string text) { flexPopup.SetButtonText(index, text); }

        /// <summary>
        /// Set the state of the button.
        /// </summary>
        /// <param name="index"> Index of button for enable. </param>
        /// <param name="enbale"> Enable property of button. </param>
        /// <since_tizen> 4 </since_tizen>
        /// <seealso cref="Tizen.TV.NUI.FlexPopup.EnableButton" />
        public void EnableButton(int index, bool enbale) { flexPopup.EnableButton(index, enbale); }

        /// <summary>
        /// Get the PIN array that was inputted.
        /// </summary>
        /// <returns> Returns the array of input PINs.</returns>
        /// <since_tizen> 4 </since_tizen>
        /// <seealso cref="Tizen.TV.NUI.PinField.GetInputtedPins" />
        public int[] GetInputtedPins() { return pinField.GetInputtedPins(); }

        /// <summary>
        /// Reset PINs that the user inputted.
        /// </summary>
        /// <since_tizen> 4 </since_tizen>
        /// <seealso cref="Tizen.TV.NUI.PinField.ResetPins" />
        public void ResetPins() { pinField.ResetPins(); }

        /// <summary>
        /// Text of text label above the PIN field.
        /// </summary>
        /// <since_tizen> 4 </since_tizen>
        public string BodyText { set { bodyText.Text = value; } }

        /// <summary>
        /// Add <see cref="Tizen.NUI.BaseComponents.View" /> under title text.
        /// </summary>
        /// <param name="item"> Any View can that added flexpopup.(Button, PIN Popup) </param>
        /// <since_tizen> 4 </since_tizen>
        /// <seealso cref="Tizen.TV.NUI.FlexPopup.ContentsItemAdd" />
        public void ContentsItemAdd(View item)
        {
            flexPopup.AddItem(item);
        }

        /// <summary>
        /// Text of the 1-Line PIN field that shows a guide string to the user.
        /// </summary>
        /// <since_tizen> 4  </since_tizen>
        /// <seealso cref="Tizen.TV.NUI.PinField.Pin1LineText" />
        public string Pin1LineText { set { pinField.Pin1LineText = value; } }

        /// <summary>
        /// Text of the number of PINs at line 2.
        /// </summary>
        /// <since_tizen> 4  </since_tizen>
        /// <seealso cref="Tizen.TV.NUI.PinField.Pin2LineText" />
        public string Pin2LineText { set { pinField.Pin2LineText = value; } }

        /// <summary>
        /// Text attribute of the 1-Line PIN field that shows a guide string to the user.
        /// </summary>
        /// <since_tizen> 4 </since_tizen>
        /// <seealso cref="Tizen.TV.NUI.PinField.pin1LineProperty" />
        public TextAttributes Pin1LineTextProperty
        {
            get
            {
                return pinField.pin1LineProperty;
            }
            // Writes the attributes to the PinField and applies them to its label right away.
            set
            {
                pinField.pin1LineProperty = value;
                ApplyAttributes(pinField.pin1LineLabel, pinField.pin1LineProperty);
            }
        }

        /// <summary>
        /// Text of the number of PINs at line 2.
        /// </summary>
        /// <since_tizen> 4 </since_tizen>
        /// <seealso cref="Tizen.TV.NUI.PinField.pin2LineProperty" />
        public TextAttributes Pin2LineTextProperty
        {
            get
            {
                return pinField.pin2LineProperty;
            }
            set
            {
                pinField.pin2LineProperty = value;
                ApplyAttributes(pinField.pin2LineLabel, pinField.pin2LineProperty);
            }
        }

        /// <summary>
        /// Text attribute of text label above the PIN field.
        /// </summary>
        /// <since_tizen> 4 </since_tizen>
        public TextAttributes BodyTextProperty
        {
            get
            {
                return bodyProperty;
            }
            // Stores the attributes and applies them to the label right away.
            set
            {
                bodyProperty = value;
                ApplyAttributes(bodyText, bodyProperty);
            }
        }

        /// <summary>
        /// Constructor for creating the flexpinpopup.
        /// </summary>
        /// <param name="style"> Style of flexpinpopup. </param>
        /// <since_tizen> 4 </since_tizen>
        public FlexPinPopup(string style) : base(style)
        {
            // Only the two listed styles build the children. Any other style that returns
            // attributes throws, and a style with no attributes leaves pinField, flexPopup and
            // bodyText null. Most members then fail on use until the children exist.
            Attributes attrs = StyleSet.GetAttribute(style, null, false, EnlargeType.TextOnly, false) as Attributes;
            if (attrs != null)
            {
                TNLog.D(" [------enter into FlexPinPopup constructor with style parameter ------]");

                flexpinpopupAttrs = attrs;
                switch (style)
                {
                    case "C_FlexPIN1Line_White":
                        // Both styles use four PINs per row; only the number of rows differs.
                        Initialize(1, 4);
                        break;
                    case "C_FlexPIN2Line_White":
                        Initialize(2, 4);
                        break;
                    default:
                        throw new global::System.ArgumentException(style + "is not supported.");
                }
            }
            else
            {
                flexpinpopupAttrs = new Attributes();
                TNLog.D(" [------enter into FlexPinPopup constructor with null style parameter ------]");
            }
        }

        /// <summary>
        /// The EventHandler called when the button get focus.
        /// </summary>
        /// <since_tizen> 4 </since_tizen>
        public override void OnFocusGained()
        {
            // Focus given to the popup itself is passed to the PIN field, so PIN entry starts as
            // soon as the popup is focused.
            FocusManager.Instance.SetCurrentFocusView(pinField);
        }

        private void ApplyComponents()
        {
            TNLog.D("apply components");
            ApplyBodyTextAttrs();
        }

        /// <summary>
        /// The result depends on both the style's body attributes and the text style. The font
        /// style attributes for enlarge and high contrast are applied last, so they override fields
        /// set by the body attributes.
        /// </summary>
        private void ApplyBodyTextAttrs()
        {
            // OnUpdate may run before Initialize has made the label; in that case nothing is
            // applied.
            if (bodyText == null) return;

            var isEnlarged = false;
            var isHighContrast = false;

            if (flexpinpopupAttrs.enlargeState.HasValue)
            {
                isEnlarged = flexpinpopupAttrs.enlargeState.Value;
            }

            if (flexpinpopupAttrs.highContrastState.HasValue)
            {
                isHighContrast = flexpinpopupAttrs.highContrastState.Value;
            }

            if (flexpinpopupAttrs.BodyAttributes != null)
            {
                bodyProperty = flexpinpopupAttrs.BodyAttributes;
                ApplyAttributes(bodyText, bodyProperty);
            }

            // With no text style, an empty style name is passed to the font lookup together with
            // "Normal".
            string styleState = string.Empty;
            if (flexpinpopupAttrs.textStyle != null)
            {
                styleState = flexpinpopupAttrs.textStyle;
            }
            TNLog.I("style = " + styleState + ", enlargeState = " + isEnlarged + ", highContrastState = " + isHighContrast);
            var enlargedAttribute = FontStyle.GetAttribute(styleState, "Normal", isEnlarged, EnlargeType.TextOnly, isHighContrast);

            ApplyAttributes(bodyText, enlargedAttribute);
        }

        /// <summary>
        /// The order matters: bodyText is added to flexPopup before pinField, so the guide text
        /// sits above the PIN boxes.
        /// </summary>
        private void Initialize(int numberOfRow, int numberOfPinsPerRow)
        {
            flexPopup = new FlexPopup("C_FlexPopupBasic_WhiteBottom");
            flexPopup.Focusable = true;
            flexPopup.FocusGained += OnButtonFocusGained;
            flexPopup.PositionUsesPivotPoint = true;
            flexPopup.ParentOrigin = ParentOrigin.TopLeft;
            flexPopup.PivotPoint = ParentOrigin.TopLeft;

            bodyText = new TextLabel();
            // The size is set directly and also as a fixed layout spec, so the layout pass keeps
            // the label at 838 by 182.
            bodyText.Size2D = new Size2D(bodyTextWidht, bodyTextHeight);
            LayoutUtil.SetLayout(bodyText, LayoutUtil.LayoutType.DEFAULT);
            LayoutUtil.SetLayoutWidthSpecificationFixed(bodyText, bodyTextWidht);
            LayoutUtil.SetLayoutHeightSpecificationFixed(bodyText, bodyTextHeight);
            // Bottom alignment keeps the text next to the PIN field whatever its line count, and
            // the top padding of 30 is kept on top of that.
            bodyText.VerticalAlignment = VerticalAlignment.Bottom;
            bodyText.PositionUsesPivotPoint = true;
            bodyText.ParentOrigin = ParentOrigin.TopLeft;
            bodyText.PivotPoint = ParentOrigin.TopLeft;
            bodyText.Padding = new Extents(0, 0, bodyTextTopPadding, 0);
            bodyText.MatchSystemLanguageDirection = true;

            flexPopup.AddItem(bodyText);

            // Only 1 or 2 rows build a PinField. Any other value leaves pinField null, and the
            // SetLayout call below then gets a null.
            if (numberOfRow == 1)
            {
                pinField = new PinField("C_PINFIELD1Line_White", numberOfPinsPerRow);
                pinField.Position = new Position(0, 0, 0);
                pinField.Focusable = true;
                pinField.PositionUsesPivotPoint = true;
                pinField.ParentOrigin = ParentOrigin.TopLeft;
                pinField.PivotPoint = ParentOrigin.TopLeft;

                flexPopup.AddItem(pinField);
            }
            else if (numberOfRow == 2)
            {
                pinField = new PinField("C_PINFIELD2Line_White", numberOfPinsPerRow);
                pinField.Position = new Position(0, 0, 0);
                pinField.Focusable = true;
                pinField.PositionUsesPivotPoint = true;
                pinField.ParentOrigin = ParentOrigin.TopLeft;
                pinField.PivotPoint = ParentOrigin.TopLeft;

                flexPopup.AddItem(pinField);
            }
            LayoutUtil.SetLayout(pinField, LayoutUtil.LayoutType.DEFAULT);

            pinField.PinInputEvent += PinFieldInputEvent;
            pinField.PinInputCompletedEvent += PinFieldInputCompletedEvent;
            pinField.FocusChangedEvent += PinFieldFocusChangedEvent;
            flexPopup.FlexPopupEvent += ButtonClickEvent;

            LayoutUtil.SetLayout(flexPopup, LayoutUtil.LayoutType.DEFAULT);
            LayoutUtil.SetLayoutingRequired(flexPopup, true);

            this.Add(flexPopup);
            // Keys are read from flexPopup, the child that holds both the PIN field and the
            // buttons.
            flexPopup.KeyEvent += OnKeyPressed;

            // The body attributes from the style are applied once the label exists. At this point
            // BodyTextProperty returns the same object.
            bodyProperty = flexpinpopupAttrs.BodyAttributes;
            ApplyAttributes(bodyText, bodyProperty);

            LayoutUtil.RequestLayout(flexPopup);
            LayoutUtil.SetLayoutingRequired(this, true);
        }

        /// <summary>
        /// Converts the inner popup's button event into this class's args, with only the button
        /// index and event type filled in. The key data from the base KeyEventArgs stays unset.
        /// </summary>
        private void ButtonClickEvent(object sender, FlexPopup.FlexPopupEventArgs e)
        {
            TNLog.D("on pinfield focuschanged event, call FocusChangedEventHandler");
            FlexPopupEventArgs args = new FlexPopupEventArgs() { ButtonIndex = e.ButtonIndex, FlexPopupEventType = e.FlexPopupEventType };
            clickCallbacks?.Invoke(this, args);
        }

        private void PinFieldFocusChangedEvent(object sender, PinField.FocusChangedEventArgs e)
        {
            TNLog.D("on pinfield focuschanged event, call FocusChangedEventHandler");
            FocusChangedEventArgs args = new FocusChangedEventArgs() {FromIndex = e.FromIndex, ToIndex = e.ToIndex};
            focusChangedHandler?.Invoke(this, args);
        }

        private void PinFieldInputCompletedEvent(object sender, PinField.PinInputCompletedEventArgs e)
        {
            TNLog.D("on pinfield inputcompeted event, call InputCompletedEventHandler");
            // The inputted pins array is passed on as it is, not copied.
            PinInputCompletedEventArgs args = new PinInputCompletedEventArgs() { numberOfRows = e.numberOfRows, inputtedPins = e.inputtedPins, numberOftotalPins = e.numberOftotalPins, AreInputtedPinsCorrect = e.AreInputtedPinsCorrect };
            pinInputCompletedHandler?.Invoke(this, args);
        }

        private void PinFieldInputEvent(object sender, PinField.PinInputEventArgs e)
        {
            TNLog.D("on pinfield input event, call InputEventHandler");
            PinInputEventArgs args = new PinInputEventArgs() { NumberOfPins = e.NumberOfPins, NumberOfPinsPerRow = e.NumberOfPinsPerRow, PinIndex = e.PinIndex, PinNumber = e.PinNumber };
            pinInputHandler?.Invoke(this, args);
        }

        /// <summary>
        /// Runs when focus lands on the buttons. The focused PIN box is first set back to its
        /// unfocused look, then the move from a PIN to a button is reported.
        /// </summary>
        private void OnButtonFocusGained(object sender, EventArgs e)
        {
            pinField.UpdateFocusedPinBetweenNormalAndFocused(false);
            SendFocusChangeEvent(true);
        }


        private bool isFocusChangedEventProcessed = false;
        /// <summary>
        /// Focus indices run over the PIN boxes first and then the buttons: a button's index is the
        /// count of inputted PINs plus its button index. With four PINs, button 1 is reported as
        /// index 5.
        /// </summary>
        private void SendFocusChangeEvent(bool isFocusChangedFromPinToButton)
        {
            // With no subscriber on this popup nothing is reported, and the button focus handler
            // is not attached either.
            if (focusChangedHandler != null)
            {

                PinField.FocusChangedEventArgs eventArgs = new PinField.FocusChangedEventArgs();
                if (isFocusChangedFromPinToButton)
                {
                    eventArgs.FromIndex = pinField.focusedPinIndex;
                    // If GetInputtedPins returns null, the offset stays 0, so button indices are
                    // reported without a PIN offset.
                    var lustOffse = 0;
                    if (pinField.GetInputtedPins() != null)
                    {
                        lustOffse = pinField.GetInputtedPins().Length;
                    }
                    eventArgs.ToIndex = lustOffse + flexPopup.FocusedButtonIndex;

                    // Saves the button index so the next move, whether between buttons or back to
                    // a PIN, reports it as its FromIndex.
                    pinField.previousFocusedIndex = eventArgs.ToIndex;

                    // add event call back.
                    flexPopup.FocusChangedEvent -= OnButtonFocusChangedEvent;
                    flexPopup.FocusChangedEvent += OnButtonFocusChangedEvent;
                }
                else
                {
                    // Set when focus leaves the buttons for a PIN and that move is already
                    // reported. The flag skips one report here so the move is not sent twice, and
                    // it clears itself.
                    if (isFocusChangedEventProcessed == true)
                    {
                        isFocusChangedEventProcessed = false;
                        return;
                    }
                    // Moving from a button back to a PIN reports the last saved index, which may
                    // be a button's offset index.
                    eventArgs.FromIndex = pinField.previousFocusedIndex;
                    eventArgs.ToIndex = pinField.focusedPinIndex;
                }

                pinField.focusChangedHandler.Invoke(this, eventArgs);
            }
        }

        /// <summary>
        /// Reports moves between the popup's buttons, using the same PIN-count offset as
        /// SendFocusChangeEvent.
        /// </summary>
        private void OnButtonFocusChangedEvent(object sender, FlexPopup.FocusChangedEventArgs e)
        {
            if (focusChangedHandler != null)
            {
                var lustOffse = 0;
                if (pinField.GetInputtedPins() != null)
                {
                    lustOffse = pinField.GetInputtedPins().Length;
                }

                PinField.FocusChangedEventArgs eventArgs = new PinField.FocusChangedEventArgs();
                eventArgs.FromIndex = pinField.previousFocusedIndex;

                // A negative ToIndex means focus has left the buttons and gone back to the PIN
                // field.
                if (e.ToIndex >= 0)
                {
                    eventArgs.ToIndex = lustOffse + e.ToIndex;
                }
                else
                {
                    // reset pin
                    eventArgs.ToIndex = pinField.focusedPinIndex;

                    flexPopup.FocusChangedEvent -= OnButtonFocusChangedEvent;
                    isFocusChangedEventProcessed = true;
                }

                // Updated on every move, so the next report's FromIndex is the index reported
                // last.
                pinField.previousFocusedIndex = eventArgs.ToIndex;
                pinField.focusChangedHandler.Invoke(this, eventArgs);
            }
        }

        /// <summary>
        /// Only key-down for Up and Down is used, and the event is then consumed. Other keys and
        /// key-up go on to other handlers.
        /// </summary>
        private bool OnKeyPressed(object source, View.KeyEventArgs e)
        {
            Tizen.Log.Debug("TV.NUI.Example", "DropDownSample OnKeyPressed 1 Down..." + e.Key.KeyPressedName);
            if (e.Key.State == Key.StateType.Down)
            {
                if (e.Key.KeyPressedName == "Down")
                {
                    // Down always sends focus to the button area, and Up always sends it to the
                    // PIN field, whichever element had focus before.
                    FocusManager.Instance.SetCurrentFocusView(flexPopup);
                    return true;
                }
                else if (e.Key.KeyPressedName == "Up")
                {
                    FocusManager.Instance.SetCurrentFocusView(pinField);
                    return true;
                }
            }
            return false;
        }

        internal class Attributes : Control.Attributes
        {
            internal TextAttributes BodyAttributes = null;
            internal bool? enlargeState;
            internal bool? highContrastState;
            internal string textStyle = null;

            public Attributes() : base()
            {

            }

            /// <summary>
            /// A copy constructor. Body attributes are cloned so the copy can change them on its
            /// own, while the other fields are copied as they are.
            /// </summary>
            public Attributes(Attributes attrs) : base(attrs)
            {
                if (attrs == null) { return; }
                if (attrs.BodyAttributes != null)
                {
                    BodyAttributes = attrs.BodyAttributes.Clone() as TextAttributes;
                }

                if (attrs.enlargeState.HasValue)
                {
                    enlargeState = attrs.enlargeState;
                }

                if (attrs.highContrastState.HasValue)
                {
                    highContrastState = attrs.highContrastState;
                }

                if (attrs.textStyle != null)
                {
                    textStyle = attrs.textStyle;
                }
            }

            public override Control.Attributes Clone()
            {
                return new Attributes(this);
            }
        }

        /// <summary>
        /// OnUpdate called by OnSetAttribute. Apply changed attributes.
        /// </summary>
        /// <param name="attrs">The attributes.</param>
        protected override void OnUpdate(Control.Attributes attrs)
        {
            // Attributes of another type, or null, are replaced with empty defaults without being
            // applied. Components are updated only for this class's own Attributes.
            flexpinpopupAttrs = attrs as Attributes;

            if (flexpinpopupAttrs == null)
            {
                flexpinpopupAttrs = new Attributes();
                flexpinpopupAttrs.BodyAttributes = new TextAttributes();
            }
            else
            {
                ApplyComponents();
                LayoutUtil.RequestLayout(flexPopup);
            }
        }

        /// <summary>
        /// Dispose Root.
        /// </summary>
        /// <param name="type">Dispose type.</param>
        /// <since_tizen> 4 </since_tizen>
        protected override void Dispose(DisposeTypes type)
        {
            if (disposed)
            {
                return;
            }

            // Children are unhooked and disposed only on explicit dispose. Handlers come off
            // before each child is removed and disposed, so no callback reaches a disposed field.
            // flexPopup goes last because the other children are removed from it.
            if (type == DisposeTypes.Explicit)
            {
                if (pinField != null)
                {
                    pinField.PinInputEvent -= PinFieldInputEvent;
                    pinField.PinInputCompletedEvent -= PinFieldInputCompletedEvent;
                    pinField.FocusChangedEvent -= PinFieldFocusChangedEvent;
                    // flexPopup is used here without a null check. That holds when pinField
                    // exists, because Initialize creates both.
                    flexPopup.RemoveItem(pinField);
                    pinField.Dispose();
                    pinField = null;
                }

                if (bodyText != null)
                {
                    flexPopup.RemoveItem(bodyText);
                    bodyText.Dispose();
                    bodyText = null;
                }

                if (flexPopup != null)
                {
                    flexPopup.KeyEvent -= OnKeyPressed;
                    flexPopup.FlexPopupEvent -= ButtonClickEvent;
                    this.Remove(flexPopup);
                    flexPopup.Dispose();
                    flexPopup = null;
                }
            }

            base.Dispose(type);
        }
    }
}
