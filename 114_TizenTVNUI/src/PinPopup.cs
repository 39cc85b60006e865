using System;
using System.Collections.Generic;
using System.ComponentModel;

using Tizen.NUI;
using Tizen.NUI.BaseComponents;

using Tizen.TV.System;
using Tizen.TV.System.Information;

using Tizen.Applications;
using Tizen.Applications.Exceptions;

using NUIWindow = Tizen.NUI.Window;

namespace Tizen.TV.NUI
{
    /// <summary>
    /// PinPopup is a Pin Popup. It supports various settings. <br />
    /// User can set ContentsText, BodyText, Pin1LineText(the MAX is 13 ëŒ€ë¬Ź with Korean font), Pin2LineText(the MAX is 18 ëŒ€ë¬Ź with Korean font), TitleText, ButtonText etc. <br />
    /// It supports two types, they are single line(4pin) and double line(8pin). <br />
    /// Also it supports focus states(Normal, Focused and Selected). <br />
    /// It is possible to input PIN by pressing the number keys on a remote controller. <br />
    /// </summary>
    /// Please do not edit this line.
    /// @ingroup TizenTVNUIComponent
    public class PinPopup : Control
    {
        //private means inner state of a PinPopup component
        private enum StateType
        {
            Normal = 0,
            Focused = 1 << 0,
            Selected = 1 << 1
        };

        //private means reset enable state of a PinPopup component
        private PinPopup.Attributes attributes = null;

        //private means events of a PinPopup component
        private EventHandler<PinPopup.PinInputEventArgs> pinInputHandler;
        private EventHandler<PinPopup.PinInputCompletedEventArgs> pinInputCompletedHandler;
        private EventHandler<PinPopup.ButtonClickEventArgs> buttonClickHandler;
        private EventHandler<PinPopup.FocusChangedEventArgs> focusChangedHandler;

        //private means updating
        private TextAttributes contentsProperty;
        private TextAttributes bodyProperty;
        private TextAttributes pin1LineProperty;
        private TextAttributes pin2LineProperty;

        //number of rows, 1 and 2 are supported
        private int numberOfRow;

        //number of pins per row, 2, 3 and 4 are supported
        private int numberOfPinsPerRow;

        //private means previous focused pin index
        private int previousFocusedIndex;

        //private means focused pin index
        private int focusedPinIndex;

        //private means specific Pin values
        private int[] inputtedPins;

        //private means resetPin key value
        private const int resetPinKeyValue = -1;

        //private means pin field area height
        private readonly float pinFieldInnerGabHeight = 8f; //pixel
        private readonly float pinFieldAreaHeight = 120f; //pixel

        //private paddings
        private readonly float contentsViewPaddingHeight = 16f; //pixel
        private readonly float pinFieldPaddingHeight = 16f; //pixel
        private readonly float popupTitleAreaHeight = 136f;  //pixel
        private readonly float popupButtonAreaHeight = 160f; //pixel
        private readonly float popupShadowAreaHeight = 48f; //pixel

        //contents height
        private float contentsTextHeight;

        //private means no focused state on contentsLabel title
        private View contentLabelView;
        private TextLabel contentLabel;

        //private means components
        private View containerView;
        private ImageView[] pinBgImageArray;
        private ImageView[] pinAsteriskImageArray;
        private TextLabel bodyLabel;
        private TextLabel pin1LineLabel;
        private TextLabel pin2LineLabel;
        //private means buttonText
        private Popup popup;

        //private means number pad
        private const string numberPadKeyValue = "memory/function-osd/number_pad_show";
        //private means keyName when click more key
        private const string moreKey = "more_key";

        //private means the settings key of the saved pins
        private static readonly SystemSettingsKey pinKey = SystemSettingsKey.SYSTEM_SETTINGS_KEY_MENU_SYSTEM_CHANGE_PIN;

        //private means animations
        private AnimationPlayer[] selectedAniArray = null;
        private AnimationPlayer[] normalAniArray = null;
        private AnimationPlayer[] focusedAniArray = null;
        private AnimationPlayer[] asteriskShowAniArray = null;
        private AnimationPlayer[] asteriskHideAniArray = null;

        //private means whether event block state
        private bool isEventBlock = false;

        // private means whether focusChanged event is processed
        private bool isFocusChangedEventProcessed = false;

        private bool isPinGainedFocusFromUpPress;

        private Timer timer;

        /// <summary>
        /// Construct of PinPopup. The number of visible pins per row is 4. The default value is 1 Line. <br />
        /// </summary>
        /// Please do not edit this line.
        /// @ingroup TizenTVNUIComponent
        public PinPopup() : base()
        {
            if (attributes == null)
            {
                attributes = new PinPopup.Attributes();
            }
            Initialize(1, 4);
        }

        /// <summary>
        /// Construct of PinPopup. The number of visible pins per row(1 line or 2 line).
        /// </summary>
        /// <param name="style">Predefined pinpopup style name</param>
        /// Please do not edit this line.
        /// @ingroup TizenTVNUIComponent
        /// @param[in] numberOfPinsPerRow  the number of visible pins per row
        public PinPopup(string style, int numberOfPinsPerRow = 4) : base(style, null)
        {
            TNLog.D("style = " + style + ", numberOfPinsPerRow = " + numberOfPinsPerRow);

            if (attributes == null)
            {
                attributes = new PinPopup.Attributes();
            }
            switch (style)
            {
                case "C_PIN1Line_White":
                    Initialize(1, 4);
                    break;
                case "C_PIN2Line_White":
                    Initialize(2, 4);
                    break;
                default:
                    throw new ArgumentException(style + "is not supported.");
            }
        }

        /// <summary>
        /// Occurs when focus changed.
        /// </summary>
        /// Please do not edit this line.
        /// @ingroup TizenTVNUIComponent
        public event EventHandler<PinPopup.FocusChangedEventArgs> FocusChangedEvent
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

        /// <summary>
        /// Occurs when button is clicked.
        /// </summary>
        /// Please do not edit this line.
        /// @ingroup TizenTVNUIComponent
        public event EventHandler<PinPopup.ButtonClickEventArgs> ButtonClickEvent
        {
            add
            {
                buttonClickHandler += value;
            }
            remove
            {
                buttonClickHandler -= value;
            }
        }

        /// <summary>
        /// Occurs when pin is inputted.
        /// </summary>
        /// Please do not edit this line.
        /// @ingroup TizenTVNUIComponent
        public event EventHandler<PinPopup.PinInputEventArgs> PinInputEvent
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

        /// <summary>
        /// Occurs when last pin is inputted.
        /// </summary>
        /// Please do not edit this line.
        /// @ingroup TizenTVNUIComponent
        public event EventHandler<PinPopup.PinInputCompletedEventArgs> PinInputCompletedEvent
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

        /// <summary>
        /// Gets the inputted pins.
        /// </summary>
        /// <returns>int type array.</returns>
        public int[] GetInputtedPins()
        {
            return inputtedPins;
        }

        /// <summary>
        /// Gets the saved pins.
        /// If it is set 1234 in PinPopup component and saved it beforeï¼Œ
        /// it will return int[] {1,2,3,4}.
        /// </summary>
        /// <returns>int type array.</returns>
        public int[] GetSavedPins()
        {
            string pinString = GetPinsFromVconf();
            TNLog.I("pins.Length = " + pinString.Length);

            int[] pins = new int[pinString.Length];

            for (int i = 0; i < pinString.Length; i++)
            {
                pins[i] = pinString[i] - '0';
                TNLog.I("i = " + i);
            }

            return pins;
        }

        /// <summary>
        /// Save the inputted pins.           
        /// </summary>
        public void SaveInputtedPins()
        {
            string pinString = string.Empty;
            for (int i = 0; i < 4; i++)
            {
                pinString += (char)(inputtedPins[i] + '0');
            }
            SystemSettings.SetValueString(pinKey, pinString);
        }

        /// <summary>
        /// Resets the pins.
        /// After reset, the inputted pins will be cleared.
        /// </summary>
        /// <remarks>
        /// Pleas use Vconf API before.
        /// </remarks>
        public void ResetPins()
        {
            TNLog.D("reset pins");

            previousFocusedIndex = 0;
            focusedPinIndex = 0;
            isEventBlock = false;

            if (inputtedPins != null)
            {
                for (int i = 0, len = inputtedPins.Length; i < len; i++)
                {
                    inputtedPins[i] = -1;
                }
            }

            ApplyPinBgImageAttrs();
            ApplyPinAsteriskImageAttrs();

            bool isFocusState = CheckNumberPadState();

            int pinCount = pinBgImageArray.Length;
            for (int i = 0; i < pinCount; i++)
            {
                if (i == 0)
                {
                    if (isFocusState)
                    {
                        pinBgImageArray[i].ScaleX = 1.1f;
                        pinBgImageArray[i].ScaleY = 1.1f;
                    }
                    else
                    {
                        pinBgImageArray[i].ScaleX = 1.05f;
                        pinBgImageArray[i].ScaleY = 1.05f;
                    }
                }
                else
                {
                    pinBgImageArray[i].ScaleX = 1f;
                    pinBgImageArray[i].ScaleY = 1f;
                }
            }
        }

        /// <summary>
        /// Gets and sets the title text.
        /// </summary>
        public string TitleText
        {
            set
            {
                TNLog.D("value = " + value);

                if (popup != null)
                {
                    popup.TitleText = value;
                }
            }
        }

        /// <summary>
        /// Gets and sets the body text when the single line is used.
        /// </summary>
        public string BodyText
        {
            set
            {
                TNLog.I("value = " + value);

                if (bodyLabel != null)
                {
                    bodyLabel.Text = value;
                }
                UpdateComponentsPosition();
            }
        }

        /// <summary>
        /// Gets and sets the contents text.
        /// </summary>
        public string ContentsText
        {
            set
            {
                TNLog.I("value = " + value);

                if (contentLabel != null)
                {
                    contentLabel.Text = value;
                }
                UpdateComponentsPosition();
                ApplyComponents();
            }
        }

        /// <summary>
        /// Gets and sets the 1st Line Text when the double line is used.
        /// </summary>
        public string Pin1LineText
        {
            set
            {
                TNLog.I("value = " + value);

                if (pin1LineLabel != null)
                {
                    pin1LineLabel.Text = value;
                }
                UpdateComponentsPosition();
                ApplyComponents();
            }
        }

        /// <summary>
        /// Gets and sets the 2st Line Text when the double line is used.
        /// </summary>
        public string Pin2LineText
        {
            set
            {
                TNLog.I("value = " + value);

                if (pin2LineLabel != null)
                {
                    pin2LineLabel.Text = value;
                }
                UpdateComponentsPosition();
                ApplyComponents();
            }
        }

        /// <summary>
        /// Gets and sets the count of buttonText.<br />
        /// </summary>
        public int ButtonCount
        {
            set
            {
                if (value <= 0 || value >= 4)
                {
                    throw new ArgumentException("UX principle doesn't allow more than 4 button or less than 0 button");
                }
                popup.ButtonCount = value;
            }
        }

        /// <summary>
        /// Sets the text of buttonText.<br />
        /// </summary>
        public void SetButtonText(int index, string text)
        {
            popup.SetButtonText(index, text);
        }

        /// <summary>
        /// Gets the text of buttonText.<br />
        /// </summary>
        public string GetButtonText(int index)
        {
            return popup.GetButtonText(index);
        }

        /// <summary>
        /// Gets and sets the text of buttonText.<br />
        /// </summary>
        /// <remarks>
        /// If you want to update text of button then please use SetButtonText API
        /// </remarks>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Obsolete("Please do not use! This will be deprecated! Please use SetButtonText API")]
        public string ButtonText
        {
            set
            {
                TNLog.D("value = " + value);

                if (popup != null)
                {
                    popup.SetButtonText(0, value);
                }
            }
        }

        /// <summary>
        /// Apply the properties of contents.<br />
        /// </summary>
        public TextAttributes ContentsTextProperty
        {
            get
            {
                return contentsProperty;
            }
            set
            {
                contentsProperty = value;
                ApplyAttributes(contentLabel, contentsProperty);
            }
        }

        /// <summary>
        /// Apply the properties of body text when the single line is used.<br />
        /// </summary>
        public TextAttributes BodyTextProperty
        {
            get
            {
                return bodyProperty;
            }
            set
            {
                bodyProperty = value;
                ApplyAttributes(bodyLabel, bodyProperty);
            }
        }

        /// <summary>
        /// Apply the properties of 1st line text when the double line is used.<br />
        /// </summary>
        public TextAttributes Pin1LineTextProperty
        {
            get
            {
                return pin1LineProperty;
            }
            set
            {
                pin1LineProperty = value;
                ApplyAttributes(pin1LineLabel, pin1LineProperty);
            }
        }

        /// <summary>
        /// Apply the properties of 2nd line text when the double line is used.<br />
        /// </summary>
        public TextAttributes Pin2LineTextProperty
        {
            get
            {
                return pin2LineProperty;
            }
            set
            {
                pin2LineProperty = value;
                ApplyAttributes(pin2LineLabel, pin2LineProperty);
            }
        }

        /// <summary>
        /// Called when this PinPopup has obtained focus.
        /// </summary>
        /// Please do not edit this line.
        /// @ingroup TizenTVNUIComponent
        /// @brief when this PinPopup has obtained focus, you can override this
        /// function to update the UI and process some logic.
        public override void OnFocusGained()
        {
            TNLog.I("on focus gained, isPinGainedFocusFromUpPress = " + isPinGainedFocusFromUpPress);

            UpdateFocusedPinBetweenNormalAndFocused(true);
            SendFocusChangeEvent(false);

            if (isPinGainedFocusFromUpPress)
            {
                isPinGainedFocusFromUpPress = false;
            }
            else
            {
                if (timer != null)
                {
                    timer.Start();
                }
            }
            TVWindow.GrabKey(Window.Instance, "XF86More", TVKeyGrabModes.Exclusive);
        }

        /// <summary>
        /// Called when this PinPopup has lost focus.
        /// </summary>
        /// Please do not edit this line.
        /// @ingroup TizenTVNUIComponent
        /// @brief when this PinPopup has lost focus, you can override this
        /// function to update the UI and process some logic.
        public override void OnFocusLost()
        {
            TNLog.I("on focus lost");

            if (timer != null)
            {
                timer.Stop();
            }

            TVWindow.UnGrabKey(Window.Instance, "XF86More", TVKeyGrabModes.Exclusive);
        }

        /// <summary>
        /// Overwrite function (Use commonly within UIComponents)
        /// </summary>
        protected override void OnUpdate(Control.Attributes attrs)
        {
            PinPopup.Attributes attrsEx = attrs as PinPopup.Attributes;
            if (attrsEx != null)
            {
                TNLog.D("update with attributes");

                UpdateAttributes(attrsEx);
                ApplyComponents();
            }
        }

        /// <summary>
        /// Disposing the Component including any property belonged to the Component.
        /// </summary>
        protected override void Dispose(DisposeTypes type)
        {
            // Release your own managed resources here.
            // You should release all of your own disposable objects here.
            if (disposed)
            {
                return; // We've already run.
            }

            if (type == DisposeTypes.Explicit)
            {
                HideNumberPad();
                TVWindow.UnGrabKey(Window.Instance, "XF86More", TVKeyGrabModes.Exclusive);

                Window.Instance.KeyEvent -= OnKeyEventFromWindow;

                if (timer != null)
                {
                    timer.Tick -= OnTimerTick;
                    timer.Stop();
                    timer.Dispose();
                    timer = null;
                }

                DisposeArray();
                DisposeOthers();
                KeyEvent -= OnKeyEvent;

                Vconf.IgnoreKeyChanged(numberPadKeyValue, NumberPadStateVConfCB);
            }

            base.Dispose(type);
        }

        private void DisposeArray()
        {
            DisposeArray1();
            DisposeArray2();
        }

        private void DisposeArray1()
        {
            if (normalAniArray != null)
            {
                for (int i = normalAniArray.Length, j = 0; j < i; j++)
                {
                    if (normalAniArray[j] != null)
                    {
                        normalAniArray[j].Stop(AnimationPlayer.EndActions.Cancel);
                        normalAniArray[j].Dispose();
                        normalAniArray[j] = null;
                    }
                }
                normalAniArray = null;
            }

            if (focusedAniArray != null)
            {
                for (int i = focusedAniArray.Length, j = 0; j < i; j++)
                {
                    if (focusedAniArray[j] != null)
                    {
                        focusedAniArray[j].Stop(AnimationPlayer.EndActions.Cancel);
                        focusedAniArray[j].Dispose();
                        focusedAniArray[j] = null;
                    }
                }
                focusedAniArray = null;
            }

            if (selectedAniArray != null)
            {
                for (int i = selectedAniArray.Length, j = 0; j < i; j++)
                {
                    if (selectedAniArray[j] != null)
                    {
                        selectedAniArray[j].Stop(AnimationPlayer.EndActions.Cancel);    //must do this to avoid crash
                        selectedAniArray[j].Dispose();
                        selectedAniArray[j] = null;
                    }
                }
                selectedAniArray = null;
            }
        }

        private void DisposeArray2()
        {
            if (asteriskShowAniArray != null)
            {
                for (int i = asteriskShowAniArray.Length, j = 0; j < i; j++)
                {
                    if (asteriskShowAniArray[j] != null)
                    {
                        asteriskShowAniArray[j].Stop(AnimationPlayer.EndActions.Cancel);
                        asteriskShowAniArray[j].Dispose();
                        asteriskShowAniArray[j] = null;
                    }
                }
                asteriskShowAniArray = null;
            }

            if (asteriskHideAniArray != null)
            {
                for (int i = asteriskHideAniArray.Length, j = 0; j < i; j++)
                {
                    if (asteriskHideAniArray[j] != null)
                    {
                        asteriskHideAniArray[j].Stop(AnimationPlayer.EndActions.Cancel);
                        asteriskHideAniArray[j].Dispose();
                        asteriskHideAniArray[j] = null;
                    }
                }
                asteriskHideAniArray = null;
            }

            if (pinAsteriskImageArray != null)
            {
                for (int i = pinAsteriskImageArray.Length, j = 0; j < i; j++)
                {
                    if (pinAsteriskImageArray[j] != null)
                    {
                        pinBgImageArray[j].Remove(pinAsteriskImageArray[j]);
                        pinAsteriskImageArray[j].Dispose();
                        pinAsteriskImageArray[j] = null;
                    }
                }
                pinAsteriskImageArray = null;
            }

            if (pinBgImageArray != null)
            {
                for (int i = pinBgImageArray.Length, j = 0; j < i; j++)
                {
                    if (pinBgImageArray[j] != null)
                    {
                        containerView.Remove(pinBgImageArray[j]);
                        pinBgImageArray[j].Dispose();
                        pinBgImageArray[j] = null;
                    }
                }
                pinBgImageArray = null;
            }
        }

        private void DisposeOthers()
        {
            if (contentLabel != null)
            {
                contentLabelView.Remove(contentLabel);
                contentLabel.Dispose();
                contentLabel = null;
            }

            if (bodyLabel != null)
            {
                containerView.Remove(bodyLabel);
                bodyLabel.Dispose();
                bodyLabel = null;
            }

            if (pin1LineLabel != null)
            {
                containerView.Remove(pin1LineLabel);
                pin1LineLabel.Dispose();
                pin1LineLabel = null;
            }

            if (pin2LineLabel != null)
            {
                containerView.Remove(pin2LineLabel);
                pin2LineLabel.Dispose();
                pin2LineLabel = null;
            }

            if (contentLabelView != null)
            {
                containerView.Remove(contentLabelView);
                contentLabelView.Dispose();
                contentLabelView = null;
            }

            if (containerView != null)
            {
                containerView.TouchEvent -= OnTouchEvent;
                popup.Remove(containerView);
                containerView.Dispose();
                containerView = null;
            }

            if (popup != null)
            {
                popup.FocusGained -= OnButtonFocusGained;
                popup.PopupEvent -= OnButtonClickEvent;
                popup.FocusChangedEvent -= OnButtonFocusChangedEvent;
                Remove(popup);
                popup.Dispose();
                popup = null;
            }
        }

        private void ShowNumberPad(string keyName = "")
        {
            try
            {
                AppControl appControl = new AppControl() { ApplicationId = "org.tizen.function-osd" };
                if (appControl != null)
                {
                    appControl.ExtraData?.Add("type", "NUM_PIN");
                    appControl.ExtraData?.Add("tts", "skip");

                    if (keyName == moreKey)
                    {
                        TNLog.I("keyName = more_key");
                        appControl.ExtraData?.Add("launch_mode", keyName);
                    }

                    AppControl.SendLaunchRequest(appControl);
                }

                TNLog.I("show number pad");
            }
            catch (Tizen.Applications.Exceptions.LaunchRejectedException e)
            {
                TNLog.E("Applications.Exceptions.LaunchRejectedException = " + e);
            }
        }

        private void HideNumberPad()
        {
            try
            {
                AppControl appControl = new AppControl() { ApplicationId = "org.tizen.function-osd" };
                if (appControl != null)
                {
                    appControl.ExtraData?.Add("cmd", "hide");
                    AppControl.SendLaunchRequest(appControl);
                }

                TNLog.I("hide number pad");
            }
            catch (Tizen.Applications.Exceptions.LaunchRejectedException e)
            {
                TNLog.E("Applications.Exceptions.LaunchRejectedException = " + e);
            }
        }

        // Initialize the internal structure
        private void Initialize(int numberOfRow, int numberOfPinsPerRow)
        {
            TNLog.D("initial components, numberOfRow = " + numberOfRow + ", numberOfPinsPerRow = " + numberOfPinsPerRow);

            this.numberOfRow = numberOfRow;
            if (numberOfPinsPerRow <= 0)
            {
                numberOfPinsPerRow = 4;
            }
            this.numberOfPinsPerRow = numberOfPinsPerRow;
            previousFocusedIndex = 0;
            focusedPinIndex = 0;

            Focusable = true;
            isEventBlock = false;
            Name = "PinPopup";

            isPinGainedFocusFromUpPress = false;
            timer = new Timer(200);
            timer.Tick += OnTimerTick;

            popup = new Popup("C_PopupBasic_WhiteBottom")
            {
                Focusable = true,
                PositionUsesPivotPoint = true,
                ParentOrigin = ParentOrigin.Center,
                PivotPoint = PivotPoint.Center,
                ButtonCount = 1,
                FocusedButtonIndex = 0,
                WidthResizePolicy = ResizePolicyType.FillToParent,
                HeightResizePolicy = ResizePolicyType.FillToParent
            };
            popup.PopupEvent += OnButtonClickEvent;
            popup.FocusGained += OnButtonFocusGained;
            Add(popup);

            containerView = new View()
            {
                PositionUsesPivotPoint = true,
                ParentOrigin = ParentOrigin.TopCenter,
                PivotPoint = PivotPoint.TopCenter
            };
            popup.Add(containerView);
            containerView.RaiseToTop();
            containerView.TouchEvent += OnTouchEvent;

            contentLabelView = new View()
            {
                PositionUsesPivotPoint = true,
                ParentOrigin = ParentOrigin.TopCenter,
                PivotPoint = PivotPoint.TopCenter,
                Position2D = new Position2D(0, 20)
            };
            containerView.Add(contentLabelView);

            contentLabel = new TextLabel()
            {
                PositionUsesPivotPoint = true,
                ParentOrigin = ParentOrigin.Center,
                PivotPoint = PivotPoint.Center,
                MultiLine = true,
                HorizontalAlignment = HorizontalAlignment.Center,
                MatchSystemLanguageDirection = true
            };
            contentLabelView.Add(contentLabel);

            if (numberOfRow == 1)
            {
                bodyLabel = new TextLabel()
                {
                    PositionUsesPivotPoint = true,
                    ParentOrigin = ParentOrigin.TopCenter,
                    PivotPoint = PivotPoint.TopCenter,
                    MultiLine = true,
                    HorizontalAlignment = HorizontalAlignment.Center,
                    MatchSystemLanguageDirection = true
                };
                containerView.Add(bodyLabel);
            }
            else if (numberOfRow == 2)
            {
                pin1LineLabel = new TextLabel()
                {
                    PositionUsesPivotPoint = true,
                    ParentOrigin = ParentOrigin.BottomCenter,
                    PivotPoint = PivotPoint.TopCenter,
                    MultiLine = true,
                    HorizontalAlignment = HorizontalAlignment.Center,
                    MatchSystemLanguageDirection = true
                };
                contentLabel.Add(pin1LineLabel);

                pin2LineLabel = new TextLabel()
                {
                    PositionUsesPivotPoint = true,
                    ParentOrigin = ParentOrigin.BottomCenter,
                    PivotPoint = PivotPoint.TopCenter,
                    MultiLine = true,
                    HorizontalAlignment = HorizontalAlignment.Center,
                    MatchSystemLanguageDirection = true
                };
                pin1LineLabel.Add(pin2LineLabel);
            }

            int pinCount = this.numberOfRow * this.numberOfPinsPerRow; //default: 2x4=8

            inputtedPins = new int[pinCount];

            pinBgImageArray = new ImageView[pinCount]; //background images
            pinAsteriskImageArray = new ImageView[pinCount]; //asterisk images

            normalAniArray = new AnimationPlayer[pinCount];
            focusedAniArray = new AnimationPlayer[pinCount];
            selectedAniArray = new AnimationPlayer[pinCount];
            asteriskShowAniArray = new AnimationPlayer[pinCount];
            asteriskHideAniArray = new AnimationPlayer[pinCount];

            for (int i = 0; i < pinCount; i++)
            {
                inputtedPins[i] = -1;

                pinBgImageArray[i] = new ImageView()
                {
                    PositionUsesPivotPoint = true,
                    ParentOrigin = ParentOrigin.BottomCenter,
                    PivotPoint = PivotPoint.Center
                };
                if (numberOfRow == 1)
                {
                    bodyLabel.Add(pinBgImageArray[i]);
                }
                else if (numberOfRow == 2)
                {
                    if (i < 4)
                    {
                        pin1LineLabel.Add(pinBgImageArray[i]);
                    }
                    else
                    {
                        pin2LineLabel.Add(pinBgImageArray[i]);
                    }
                }
                pinBgImageArray[i].RaiseToTop();

                pinAsteriskImageArray[i] = new ImageView()
                {
                    PositionUsesPivotPoint = true,
                    ParentOrigin = ParentOrigin.Center,
                    PivotPoint = PivotPoint.Center
                };
                pinBgImageArray[i].Add(pinAsteriskImageArray[i]);
                pinAsteriskImageArray[i].RaiseToTop();

                normalAniArray[i] = new AnimationPlayer(AnimatorType.NUIAnimator);
                focusedAniArray[i] = new AnimationPlayer(AnimatorType.NUIAnimator);
                selectedAniArray[i] = new AnimationPlayer(AnimatorType.NUIAnimator);
                asteriskShowAniArray[i] = new AnimationPlayer(AnimatorType.NUIAnimator);
                asteriskHideAniArray[i] = new AnimationPlayer(AnimatorType.NUIAnimator);
            }

            bool isEnlargeOn = SystemProperty.Instance.Enlarge;
            bool isHighContrastOn = SystemProperty.Instance.HighContrast;

            contentsProperty = FontStyle.GetAttribute("R_BLACKTEXT_BODY1", "Normal", isEnlargeOn, EnlargeType.TextOnly, isHighContrastOn);
            bodyProperty = FontStyle.GetAttribute("R_BLACKTEXT_BODY1", "Normal", isEnlargeOn, EnlargeType.TextOnly, isHighContrastOn);
            pin1LineProperty = FontStyle.GetAttribute("R_BLACKTEXT_BODY1", "Normal", isEnlargeOn, EnlargeType.TextOnly, isHighContrastOn);
            pin2LineProperty = FontStyle.GetAttribute("R_BLACKTEXT_BODY1", "Normal", isEnlargeOn, EnlargeType.TextOnly, isHighContrastOn);

            Window.Instance.KeyEvent += OnKeyEventFromWindow;
            KeyEvent += OnKeyEvent;

            Vconf.NotifyKeyChanged(numberPadKeyValue, NumberPadStateVConfCB, IntPtr.Zero);
        }

        // Changed when the focus is changed
        private void OnButtonFocusChangedEvent(object sender, Popup.FocusChangedEventArgs e)
        {
            if (focusChangedHandler != null)
            {
                int pinCount = 0;
                if (inputtedPins != null)
                {
                    pinCount = inputtedPins.Length;
                }

                PinPopup.FocusChangedEventArgs args = new PinPopup.FocusChangedEventArgs();

                args.FromIndex = previousFocusedIndex;

                if (e.ToIndex >= 0)
                {
                    args.ToIndex = pinCount + e.ToIndex;
                }
                else
                {
                    // Unregister this Event
                    args.ToIndex = focusedPinIndex;
                    popup.FocusChangedEvent -= OnButtonFocusChangedEvent;
                    isFocusChangedEventProcessed = true;
                }
                previousFocusedIndex = args.ToIndex; //update to=from
                focusChangedHandler(this, args);
            }
        }

        private void UpdateAttributes(PinPopup.Attributes attrs)
        {
            TNLog.D("update Attributes");

            if (attrs == null)
            {
                return;
            }

            if (attrs.PinBgImageAttrs != null)
            {
                attributes.PinBgImageAttrs = attrs.PinBgImageAttrs.Clone() as ImageAttributes[];
            }

            if (attrs.PinAsteriskImageAttrs != null)
            {
                attributes.PinAsteriskImageAttrs = attrs.PinAsteriskImageAttrs.Clone() as ImageAttributes[];
            }

            if (attrs.PinPosition != null)
            {
                attributes.PinPosition = attrs.PinPosition.Clone() as Position[];
            }

            if (attrs.ContentsTextAttrs != null)
            {
                attributes.ContentsTextAttrs = attrs.ContentsTextAttrs.Clone() as TextAttributes;
            }

            if (attrs.BodyTextAttrs != null)
            {
                attributes.BodyTextAttrs = attrs.BodyTextAttrs.Clone() as TextAttributes;
            }

            if (attrs.Pin1LineTextAttrs != null)
            {
                attributes.Pin1LineTextAttrs = attrs.Pin1LineTextAttrs.Clone() as TextAttributes;
            }

            if (attrs.Pin2LineTextAttrs != null)
            {
                attributes.Pin2LineTextAttrs = attrs.Pin2LineTextAttrs.Clone() as TextAttributes;
            }

            if (attrs.AnimationAttrs != null)
            {
                attributes.AnimationAttrs = attrs.AnimationAttrs.Clone();
            }

            if (attrs.containViewAttrs != null)
            {
                attributes.containViewAttrs = attrs.containViewAttrs.Clone();
            }

            if (attrs.pinHeight.HasValue)
            {
                attributes.pinHeight = attrs.pinHeight;
            }

            if (attrs.pinAreaHeight.HasValue)
            {
                attributes.pinAreaHeight = attrs.pinAreaHeight;
            }

            if (attrs.enlargeState.HasValue)
            {
                attributes.enlargeState = attrs.enlargeState;
            }

            if (attrs.highContrastState.HasValue)
            {
                attributes.highContrastState = attrs.highContrastState;
            }

            if (attrs.textStyle != null)
            {
                attributes.textStyle = attrs.textStyle;
            }
        }

        private void ApplyComponents()
        {
            TNLog.D("apply components");

            ApplyContainerViewAttrs();
            ApplyContentsTextAttrs();
            ApplyBodyTextAttrs();
            ApplyPin1TextAttrs();
            ApplyPin2TextAttrs();
            ApplyPinPositionAttrs();
            ApplyPinBgImageAttrs();
            ApplyPinAsteriskImageAttrs();
            ApplyAnimationAttrs();

            // update popup size
            float containerViewSizeHeight = 0f;
            if (numberOfRow == 1)
            {
                containerViewSizeHeight = contentsViewPaddingHeight +
                                          bodyLabel.LineCount * bodyLabel.PointSize + pinFieldInnerGabHeight + pinFieldAreaHeight + pinFieldPaddingHeight +
                                          contentsTextHeight +
                                          popupShadowAreaHeight;
            }
            else if (numberOfRow == 2)
            {
                containerViewSizeHeight = contentsViewPaddingHeight +
                                          pin1LineLabel.LineCount * pin1LineLabel.PointSize + pinFieldInnerGabHeight + pinFieldAreaHeight + contentsViewPaddingHeight +
                                          pin2LineLabel.LineCount * pin2LineLabel.PointSize + pinFieldInnerGabHeight + pinFieldAreaHeight + contentsViewPaddingHeight + pinFieldPaddingHeight +
                                          contentsTextHeight;
            }
            containerView.SizeHeight = containerViewSizeHeight;
            popup.Size = new Size(popup.Size.Width, popupTitleAreaHeight + containerViewSizeHeight + popupButtonAreaHeight);
        }

        private void ApplyAnimationAttrs()
        {
            if (attributes.AnimationAttrs == null)
            {
                return;
            }

            TNLog.D("apply animation");

            int pinCount = pinBgImageArray.Length;

            for (int i = 0; i < pinCount; i++)
            {
                if (attributes.AnimationAttrs.NormalAniDuration.HasValue)
                {
                    int normalAniDuration = (int)attributes.AnimationAttrs.NormalAniDuration.Value;
                    normalAniArray[i].Duration = normalAniDuration;
                }

                if (attributes.AnimationAttrs.NormalAniScaleRatio.HasValue)
                {
                    float normalAniScaleRatio = attributes.AnimationAttrs.NormalAniScaleRatio.Value;
                    normalAniArray[i].AnimateTo(pinBgImageArray[i], "Scale", new Vector3(normalAniScaleRatio, normalAniScaleRatio, 0f), AnimationCurve.Out);
                }

                if (attributes.AnimationAttrs.FocusedAniDuration.HasValue)
                {
                    int focusedAniDuration = (int)attributes.AnimationAttrs.FocusedAniDuration.Value;
                    focusedAniArray[i].Duration = focusedAniDuration;
                }

                if (attributes.AnimationAttrs.FocusedAniScaleRatio.HasValue)
                {
                    float focusedAniScaleRatio = attributes.AnimationAttrs.FocusedAniScaleRatio.Value;
                    focusedAniArray[i].AnimateTo(pinBgImageArray[i], "Scale", new Vector3(focusedAniScaleRatio, focusedAniScaleRatio, 0f), AnimationCurve.Elastic);
                }

                if (attributes.AnimationAttrs.SelectedAniDuration.HasValue)
                {
                    int selectedAniDuration = (int)attributes.AnimationAttrs.SelectedAniDuration.Value;
                    selectedAniArray[i].Duration = selectedAniDuration;
                }

                if (attributes.AnimationAttrs.SelectedAniScaleRatio.HasValue)
                {
                    float selectedAniScaleRatio = attributes.AnimationAttrs.SelectedAniScaleRatio.Value;
                    selectedAniArray[i].AnimateTo(pinBgImageArray[i], "Scale", new Vector3(selectedAniScaleRatio, selectedAniScaleRatio, 0f), AnimationCurve.Basic);
                }

                if (attributes.AnimationAttrs.ShowAsteriskAniDuration.HasValue)
                {
                    int asteriskShowAniDuration = (int)attributes.AnimationAttrs.ShowAsteriskAniDuration.Value;
                    asteriskShowAniArray[i].Duration = asteriskShowAniDuration;
                }

                if (attributes.AnimationAttrs.ShowAsteriskAniScaleRatio.HasValue)
                {
                    float asteriskShowAniScaleRatio = attributes.AnimationAttrs.ShowAsteriskAniScaleRatio.Value;
                    asteriskShowAniArray[i].AnimateTo(pinAsteriskImageArray[i], "Scale", new Vector3(asteriskShowAniScaleRatio, asteriskShowAniScaleRatio, 0f), AnimationCurve.Basic);
                }

                if (attributes.AnimationAttrs.HideAsteriskAniDuration.HasValue)
                {
                    int asteriskHideAniDuration = (int)attributes.AnimationAttrs.HideAsteriskAniDuration.Value;
                    asteriskHideAniArray[i].Duration = asteriskHideAniDuration;
                }

                if (attributes.AnimationAttrs.HideAsteriskAniScaleRatio.HasValue)
                {
                    float asteriskHideAniScaleRatio = attributes.AnimationAttrs.HideAsteriskAniScaleRatio.Value;
                    asteriskHideAniArray[i].AnimateTo(pinAsteriskImageArray[i], "Scale", new Vector3(asteriskHideAniScaleRatio, asteriskHideAniScaleRatio, 0f), AnimationCurve.Basic);
                }
            }
        }

        private void ApplyContainerViewAttrs()
        {
            if (attributes.containViewAttrs == null)
            {
                return;
            }

            TNLog.D("apply containerView");

            if (attributes.containViewAttrs.Size != null)
            {
                int w = (int)attributes.containViewAttrs.Size.Width;
                int h = (int)attributes.containViewAttrs.Size.Height;

                containerView.Size2D = new Size2D(w, h);
                popup.MinimumSize = new Size2D(w, h + (int)(popupTitleAreaHeight + popupButtonAreaHeight));
            }

            if (attributes.containViewAttrs.Position != null)
            {
                var x = attributes.containViewAttrs.Position.X;
                var y = attributes.containViewAttrs.Position.Y;
                containerView.PositionY = y;
            }
        }

        private void ApplyPinBgImageAttrs()
        {
            if (attributes.PinBgImageAttrs == null || pinBgImageArray == null)
            {
                return;
            }

            bool isFocusState = CheckNumberPadState();

            int count = pinBgImageArray.Length;
            TNLog.D("apply pinBgImage, count = " + count);

            for (int i = 0; i < count; i++)
            {
                if (i == focusedPinIndex)
                {
                    if (isFocusState)
                    {
                        UpdatePinBgImageBetweenStates(i, StateType.Selected);
                    }
                    else
                    {
                        UpdatePinBgImageBetweenStates(i, StateType.Focused);
                    }
                }
                else
                {
                    UpdatePinBgImageBetweenStates(i, StateType.Normal);
                }
            }
        }

        private void ApplyPinAsteriskImageAttrs()
        {
            if (attributes.PinAsteriskImageAttrs == null)
            {
               return;
            }

            int count = pinAsteriskImageArray.Length;
            TNLog.D("apply pinAsterishImage, count = " + count);

            for (int i = 0; i < count; i++)
            {
                //When the last PIN is focused initially, should not show it's asterisk image
                if (focusedPinIndex == count - 1)
                {
                    UpdatePinAsteriskImageBetweenNormalAndFocused(i, false, true);//from normal(true) to focused(false), update size
                }
                else
                {
                    if (i < focusedPinIndex)
                    {
                        UpdatePinAsteriskImageBetweenNormalAndFocused(i, false, true);
                    }
                    else
                    {
                        UpdatePinAsteriskImageBetweenNormalAndFocused(i, false, false);
                    }
                }
            }
        }

        private void ApplyPinPositionAttrs()
        {
            if (attributes.PinPosition == null)
            {
                return;
            }

            int pinCount = pinBgImageArray.Length;
            TNLog.D("count = " + pinCount);

            float halfPinBgImageHeight = attributes.PinBgImageAttrs[0].Size.Height / 2f;
            for (int i = 0; i < pinCount; i++)
            {
                if (attributes.PinPosition[i] != null)
                {
                    float x = attributes.PinPosition[i].X;
                    float y = attributes.PinPosition[i].Y + halfPinBgImageHeight;
                    pinBgImageArray[i].Position = new Position(x, y, 0f);
                }
            }

            UpdateComponentsPosition();
        }

        private void ApplyContentsTextAttrs()
        {
            if (attributes.ContentsTextAttrs == null || contentLabel == null)
            {
                return;
            }

            if (attributes.ContentsTextAttrs.Size != null)
            {
                float w = attributes.ContentsTextAttrs.Size.Width;

                contentLabel.SizeWidth = w;
            }

            if (attributes.ContentsTextAttrs.Position != null)
            {
                float x = attributes.ContentsTextAttrs.Position.X;
                float y = attributes.ContentsTextAttrs.Position.Y;
                contentLabel.Position = new Position(x, y, 0f);
            }

            bool isEnlargeOn = false;
            if (attributes.enlargeState.HasValue)
            {
                isEnlargeOn = attributes.enlargeState.Value;
            }

            bool isHighContrastOn = false;
            if (attributes.highContrastState.HasValue)
            {
                isHighContrastOn = attributes.highContrastState.Value;
            }

            string style = string.Empty;
            if (attributes.textStyle != null)
            {
                style = attributes.textStyle;
            }

            TNLog.I("style = " + style + ", enlargeState = " + isEnlargeOn + ", highContrastState = " + isHighContrastOn);

            contentsProperty = FontStyle.GetAttribute(style, "Normal", isEnlargeOn, EnlargeType.TextOnly, isHighContrastOn);
            ApplyAttributes(contentLabel, contentsProperty);
        }

        private void ApplyBodyTextAttrs()
        {
            if (attributes.BodyTextAttrs == null || bodyLabel == null)
            {
                return;
            }

            if (attributes.BodyTextAttrs.Size != null)
            {
                float w = attributes.BodyTextAttrs.Size.Width;

                bodyLabel.SizeWidth = w;
            }

            if (attributes.BodyTextAttrs.Position != null)
            {
                float x = attributes.BodyTextAttrs.Position.X;
                float y = attributes.BodyTextAttrs.Position.Y + contentsTextHeight + 30; //Contents' height + padding
                bodyLabel.Position = new Position(x, y, 0f);
            }

            bool isEnlargeOn = false;
            if (attributes.enlargeState.HasValue)
            {
                isEnlargeOn = attributes.enlargeState.Value;
            }

            bool isHighContrastOn = false;
            if (attributes.highContrastState.HasValue)
            {
                isHighContrastOn = attributes.highContrastState.Value;
            }

            string style = string.Empty;
            if (attributes.textStyle != null)
            {
                style = attributes.textStyle;
            }

            TNLog.I("style = " + style + ", enlargeState = " + isEnlargeOn + ", highContrastState = " + isHighContrastOn);

            bodyProperty = FontStyle.GetAttribute(style, "Normal", isEnlargeOn, EnlargeType.TextOnly, isHighContrastOn);
            ApplyAttributes(bodyLabel, bodyProperty);
        }

        private void ApplyPin1TextAttrs()
        {
            if (attributes.Pin1LineTextAttrs == null || pin1LineLabel == null)
            {
                return;
            }

            bool isEnlargeOn = false;
            if (attributes.enlargeState.HasValue)
            {
                isEnlargeOn = attributes.enlargeState.Value;
            }

            bool isHighContrastOn = false;
            if (attributes.highContrastState.HasValue)
            {
                isHighContrastOn = attributes.highContrastState.Value;
            }

            string style = string.Empty;
            if (attributes.textStyle != null)
            {
                style = attributes.textStyle;
            }

            TNLog.I("style = " + style + ", enlargeState = " + isEnlargeOn + ", highContrastState = " + isHighContrastOn);

            pin1LineProperty = FontStyle.GetAttribute(style, "Normal", isEnlargeOn, EnlargeType.TextOnly, isHighContrastOn);
            ApplyAttributes(pin1LineLabel, pin1LineProperty);
        }

        private void ApplyPin2TextAttrs()
        {
            if (attributes.Pin2LineTextAttrs == null || pin2LineLabel == null)
            {
                return;
            }

            bool isEnlargeOn = false;
            if (attributes.enlargeState.HasValue)
            {
                isEnlargeOn = attributes.enlargeState.Value;
            }

            bool isHighContrastOn = false;
            if (attributes.highContrastState.HasValue)
            {
                isHighContrastOn = attributes.highContrastState.Value;
            }

            string style = string.Empty;
            if (attributes.textStyle != null)
            {
                style = attributes.textStyle;
            }

            TNLog.I("style = " + style + ", enlargeState = " + isEnlargeOn + ", highContrastState = " + isHighContrastOn);

            pin2LineProperty = FontStyle.GetAttribute(style, "Normal", isEnlargeOn, EnlargeType.TextOnly, isHighContrastOn);
            ApplyAttributes(pin2LineLabel, pin2LineProperty);
        }

        // When the focus gained on the button
        private void OnButtonFocusGained(object sender, EventArgs e)
        {
            TNLog.D("on button focus gained");

            UpdateFocusedPinBetweenNormalAndFocused(false);
            SendFocusChangeEvent(true);
        }

        // When the button is clicked
        private void OnButtonClickEvent(object sender, Popup.PopupEventArgs e)
        {
            TNLog.D("on buttom click event");

            if (e.PopupEventType == Popup.EventType.ButtonClicked)
            {
                TNLog.D("on buttom click event, call buttonClickHandler");

                ButtonClickEventArgs args = new PinPopup.ButtonClickEventArgs()
                {
                    ButtonIndex = e.ButtonIndex
                };
                buttonClickHandler?.Invoke(this, args);
            }
        }

        private void UpdatePinByBackSpaceKeyInput()
        {
            TNLog.D("update pins, focusedPinIndex = " + focusedPinIndex);

            previousFocusedIndex = focusedPinIndex;
            if (focusedPinIndex > 0)
            {
                focusedPinIndex--;
            }
            UpdatePinComponentStateByKeyInput();
            SendFocusChangeEvent(false);
        }

        private void UpdatePinByNumberKeyInput()
        {
            if (attributes == null)
            {
                return;
            }

            TNLog.I("update pins, focusedPinIndex = " + focusedPinIndex);

            previousFocusedIndex = focusedPinIndex;

            PinPopup.PinInputEventArgs pinInputArgs = new PinPopup.PinInputEventArgs()
            {
                NumberOfPins = pinBgImageArray.Length,
                NumberOfPinsPerRow = numberOfPinsPerRow,
                PinIndex = focusedPinIndex,
                PinNumber = inputtedPins[focusedPinIndex]
            };

            PinPopup.PinInputCompletedEventArgs pinInputCompletedArgs = null;

            int pinCount = pinBgImageArray.Length;
            if (focusedPinIndex < pinCount - 1) //pin is not the last pin.
            {
                focusedPinIndex++; // goto next pin
            }
            else if (focusedPinIndex == pinCount - 1) //last pin
            {
                isEventBlock = true;

                pinInputCompletedArgs = new PinPopup.PinInputCompletedEventArgs(); //contains pin input compare results

                //If inputted all PINs, will compare inputted pin and Vconf saved pin or first inputted pin
                //Not inputted PINs, will check next input
                if (pinCount == 4) //1 line,set pin is not allowed, second pin is compared with saved pin
                {
                    int[] savedPins = GetSavedPins();
                    if (IsSequenceEqual(inputtedPins, savedPins) == true)
                    {
                        pinInputCompletedArgs.AreInputtedPinsCorrect = true;
                    }
                    else
                    {
                        pinInputCompletedArgs.AreInputtedPinsCorrect = false;
                    }
                }
                else if (pinCount == 8) //2 line, the first pin is compared with the second pin.
                {
                    int[] firstPins = new int[4];
                    for (int i = 0; i < 4; i++)
                    {
                        firstPins[i] = inputtedPins[i];
                        TNLog.I("i = " + i);
                    }
                    int[] secondPins = new int[4];
                    for (int i = 0; i < 4; i++)
                    {
                        secondPins[i] = inputtedPins[4 + i];
                        TNLog.I("i = " + i);
                    }
                    if (IsSequenceEqual(firstPins, secondPins) == true)
                    {
                        pinInputCompletedArgs.AreInputtedPinsCorrect = true;
                    }
                    else
                    {
                        pinInputCompletedArgs.AreInputtedPinsCorrect = false;
                    }
                }
            }

            UpdatePinComponentStateByKeyInput();
            SendFocusChangeEvent(false);
            OnPinInputEvent(this, pinInputArgs);

            if (pinInputCompletedArgs != null)
            {
                OnPinInputCompletedEvent(this, pinInputCompletedArgs);
            }
        }

        private void UpdatePinComponentStateByKeyInput()
        {
            bool isFocusState = CheckNumberPadState();
            int pinCount = pinBgImageArray.Length;
            if (pinCount <= 0)
            {
                return;
            }

            //When the last PIN is focused initially, key events does not happen
            if (previousFocusedIndex == pinCount - 1 && focusedPinIndex == pinCount -1)
            {
                PlayShowAnimationOnAsteriskImage(focusedPinIndex);
                return;
            }

            for (int i = 0; i < pinCount; i++)
            {
                if (i == focusedPinIndex)
                {
                    if (isFocusState)
                    {
                        UpdatePinBgImageBetweenStates(i, StateType.Selected);
                    }
                    else
                    {
                        UpdatePinBgImageBetweenStates(i, StateType.Focused);
                    }
                }
                else
                {
                    UpdatePinBgImageBetweenStates(i, StateType.Normal);
                }

                if (previousFocusedIndex < focusedPinIndex) //focus to next pin
                {
                    if (i < previousFocusedIndex)
                    {
                        UpdatePinAsteriskImageBetweenNormalAndFocused(i, false, true);//from normal to focused, update size
                    }
                    else
                    {
                        UpdatePinAsteriskImageBetweenNormalAndFocused(i, false, false);
                    }
                }
                else if (previousFocusedIndex > focusedPinIndex) // back space current pin
                {
                    if (i <= focusedPinIndex)
                    {
                        UpdatePinAsteriskImageBetweenNormalAndFocused(i, false, true);
                    }
                    else
                    {
                        UpdatePinAsteriskImageBetweenNormalAndFocused(i, false, false);
                    }
                }
            }

            if (isFocusState)
            {
                PlaySelectedAnimation();
            }
            else
            {
                PlayFocusedAnimation();
            }

            if (previousFocusedIndex < focusedPinIndex)
            {
                PlayShowAnimationOnAsteriskImage(previousFocusedIndex);
            }
            else if (previousFocusedIndex > focusedPinIndex)
            {
                PlayHideAnimationOnAsteriskImage(focusedPinIndex);
            }
        }

        private void PlaySelectedAnimation()
        {
            TNLog.D("previousFocusedPinIndex = " + previousFocusedIndex + ", focusedPinIndex = " + focusedPinIndex);

            selectedAniArray[focusedPinIndex].Play();
            if (focusedPinIndex != previousFocusedIndex)
            {
                normalAniArray[previousFocusedIndex].Play();
            }
        }

        private void PlayFocusedAnimation()
        {
            TNLog.D("previousFocusedPinIndex = " + previousFocusedIndex + ", focusedPinIndex = " + focusedPinIndex);

            focusedAniArray[focusedPinIndex].Play();
            if (focusedPinIndex != previousFocusedIndex)
            {
                normalAniArray[previousFocusedIndex].Play();
            }
        }

        private void PlayShowAnimationOnAsteriskImage(int index)
        {
            TNLog.D("previousFocusedPinIndex = " + previousFocusedIndex + ", focusedPinIndex = " + focusedPinIndex + ", index = " + index);

            asteriskShowAniArray[index].Play();
        }

        private void PlayHideAnimationOnAsteriskImage(int index)
        {
            TNLog.D("previousFocusedPinIndex = " + previousFocusedIndex + ", focusedPinIndex = " + focusedPinIndex + ", index = " + index);

            asteriskHideAniArray[index].Play();
        }

        //update only size change between normal and focused state
        private void UpdatePinBgImageBetweenStates(int index, StateType targetState)
        {
            if (attributes.PinBgImageAttrs == null || pinBgImageArray == null)
            {
                return;
            }

            int count = pinBgImageArray.Length;
            if (index < 0 || index > count - 1)
            {
                return;
            }

            if (pinBgImageArray[index] == null)
            {
                return;
            }

            if (attributes.PinBgImageAttrs[(int)targetState] != null)
            {
                if (attributes.PinBgImageAttrs[(int)targetState].Size != null)
                {
                    float w = attributes.PinBgImageAttrs[(int)targetState].Size.Width;
                    float h = attributes.PinBgImageAttrs[(int)targetState].Size.Height;
                    pinBgImageArray[index].Size2D = new Size2D((int)w, (int)h);
                }

                if (attributes.PinBgImageAttrs[(int)targetState].Border != null)
                {
                    Rectangle border = attributes.PinBgImageAttrs[(int)targetState].Border;

                    int top = border.X;
                    int right = border.Y;
                    int bottom = border.Width;
                    int left = border.Height;
                    pinBgImageArray[index].Border = new Rectangle(top, right, bottom, left);
                }

                if (attributes.PinBgImageAttrs[(int)targetState].ResourceURL != null)
                {
                    string imageUrl = attributes.PinBgImageAttrs[(int)targetState].ResourceURL;
                    pinBgImageArray[index].ResourceUrl = imageUrl;
                }

                if (targetState == StateType.Focused)
                {
                    pinBgImageArray[index].RaiseToTop();
                }
            }
        }

        private void UpdatePinAsteriskImageBetweenNormalAndFocused(int index, bool isFromNormalToFocused, bool isShow)
        {
            if (attributes.PinAsteriskImageAttrs == null || pinAsteriskImageArray == null)
            {
                return;
            }

            int count = pinAsteriskImageArray.Length;
            if (index < 0 || index > count - 1)
            {
                return;
            }

            if (pinAsteriskImageArray[index] == null)
            {
                return;
            }

            float w = 0f;
            float h = 0f;
            string resourceUrl = string.Empty;

            if (isFromNormalToFocused)
            {
                if (attributes.PinAsteriskImageAttrs[1] != null)
                {
                    if (attributes.PinAsteriskImageAttrs[1].Size != null)
                    {
                        w = attributes.PinAsteriskImageAttrs[1].Size.Width;
                        h = attributes.PinAsteriskImageAttrs[1].Size.Height;
                    }

                    if (attributes.PinAsteriskImageAttrs[1].ResourceURL != null)
                    {
                        resourceUrl = attributes.PinAsteriskImageAttrs[1].ResourceURL;
                    }
                }
            }
            else
            {
                if (attributes.PinAsteriskImageAttrs[0] != null)
                {
                    if (attributes.PinAsteriskImageAttrs[0].Size != null)
                    {
                        w = attributes.PinAsteriskImageAttrs[0].Size.Width;
                        h = attributes.PinAsteriskImageAttrs[0].Size.Height;
                    }

                    if (attributes.PinAsteriskImageAttrs[0].ResourceURL != null)
                    {
                        resourceUrl = attributes.PinAsteriskImageAttrs[0].ResourceURL;
                    }
                }
            }

            pinAsteriskImageArray[index].Size2D = new Size2D((int)w, (int)h);
            pinAsteriskImageArray[index].ResourceUrl = resourceUrl;

            if (isShow)
            {
                pinAsteriskImageArray[index].ScaleX = 1f;
                pinAsteriskImageArray[index].ScaleY = 1f;
            }
            else
            {
                pinAsteriskImageArray[index].ScaleX = 0f;
                pinAsteriskImageArray[index].ScaleY = 0f;
            }
        }

        private void OnPinInputEvent(object sender, PinPopup.PinInputEventArgs e)
        {
            TNLog.D("on pin input event");

            if(pinInputHandler != null)
            {
                pinInputHandler(sender, e);
            }
        }

        private void OnPinInputCompletedEvent(object sender, PinPopup.PinInputCompletedEventArgs e)
        {
            TNLog.D("on pin input complete event");

            if (pinInputCompletedHandler != null)
            {
                pinInputCompletedHandler(sender, e);
            }
        }

        private string GetPinsFromVconf()
        {
            string pins;
            SystemSettings.GetValueString(pinKey, out pins);
            return pins;
        }

        private bool IsSequenceEqual(int[] array1, int[] array2)
        {
            if (array2.Length < array1.Length)
            {
                return false;
            }

            for (int i = 0; i < array1.Length; i++)
            {
                if (array1[i] != array2[i])
                {
                    return false;
                }
            }

            return true;
        }


        #region NumberPadState

        private bool CheckNumberPadState()
        {
            bool isNumberPadShow = false;

            int isShow = 0;
            Vconf.GetInt(numberPadKeyValue, out isShow);
            TNLog.D("NumberPad show/hide state. 1 indicate show; !1 indicate hide. value = " + isShow);

            if (isShow == 1)
            {
                isNumberPadShow = true;
            }

            return isNumberPadShow;
        }

        private void NumberPadStateVConfCB(IntPtr nodePtr, IntPtr userData)
        {
            int isShow = 0;
            Vconf.GetInt(numberPadKeyValue, out isShow);
            TNLog.D("NumberPad show/hide state. 1 indicate show; !1 indicate hide. value = " + isShow);


            if (pinBgImageArray == null)
            {
                return;
            }

            int pinCount = pinBgImageArray.Length;
            if (focusedPinIndex < 0 || focusedPinIndex > pinCount - 1)
            {
                return;
            }

            for (int i = 0; i < pinCount; i++)
            {
                if (i == focusedPinIndex)
                {
                    if (isShow == 1)
                    {
                        UpdatePinBgImageBetweenStates(i, StateType.Selected); //it means select
                    }
                    else
                    {
                        UpdatePinBgImageBetweenStates(i, StateType.Focused); //it means focus
                    }
                }
                else
                {
                    UpdatePinBgImageBetweenStates(i, StateType.Normal);
                }
            }

            if (isShow == 1)
            {
                selectedAniArray[focusedPinIndex].Play();
            }
            else
            {
                focusedAniArray[focusedPinIndex].Play();
            }
        }

        #endregion

        #region KeyEvent
        private bool OnKeyEvent(object source, KeyEventArgs e)
        {
            TNLog.I("---, on key event, e.Key.State = " + e.Key.State);

            switch(e.Key.State)
            {
                case Key.StateType.Down:
                {
                    if (isEventBlock == true)
                    {
                        //when inputs fully completed, blocks event
                        return false;
                    }

                    if (e.Key.KeyPressedName == "Return")
                    {
                        //when pin component is focused, if press enter key, will launch number pad
                        //but while button is focused, the enter key should be the default.
                        if (IsFocused)
                        {
                            TNLog.D("---, this is focused, when receive return key, should show numberpad");
                            ShowNumberPad();
                        }
                    }
                    else if (e.Key.KeyPressedName == "Up")
                    {
                        isPinGainedFocusFromUpPress = true;
                        FocusManager.Instance.SetCurrentFocusView(this);
                    }
                    else if (e.Key.KeyPressedName == "Down")
                    {
                        FocusManager.Instance.SetCurrentFocusView(popup);
                    }
                    else if (e.Key.KeyPressedName == "BackSpace")
                    {
                        TNLog.D("---, receive BackSpace, focusedPinIndex = " + focusedPinIndex);

                        inputtedPins[focusedPinIndex] = resetPinKeyValue;
                        UpdatePinByBackSpaceKeyInput();

						return true;
                    }
                    else if (e.Key.KeyPressedName == "0"
                        || e.Key.KeyPressedName == "1"
                        || e.Key.KeyPressedName == "2"
                        || e.Key.KeyPressedName == "3"
                        || e.Key.KeyPressedName == "4"
                        || e.Key.KeyPressedName == "5"
                        || e.Key.KeyPressedName == "6"
                        || e.Key.KeyPressedName == "7"
                        || e.Key.KeyPressedName == "8"
                        || e.Key.KeyPressedName == "9"
                        || e.Key.KeyPressedName == "KP_0"
                        || e.Key.KeyPressedName == "KP_1"
                        || e.Key.KeyPressedName == "KP_2"
                        || e.Key.KeyPressedName == "KP_3"
                        || e.Key.KeyPressedName == "KP_4"
                        || e.Key.KeyPressedName == "KP_5"
                        || e.Key.KeyPressedName == "KP_6"
                        || e.Key.KeyPressedName == "KP_7"
                        || e.Key.KeyPressedName == "KP_8"
                        || e.Key.KeyPressedName == "KP_9"
                        || e.Key.LogicalKey == "KP_0"
                        || e.Key.LogicalKey == "KP_1"
                        || e.Key.LogicalKey == "KP_2"
                        || e.Key.LogicalKey == "KP_3"
                        || e.Key.LogicalKey == "KP_4"
                        || e.Key.LogicalKey == "KP_5"
                        || e.Key.LogicalKey == "KP_6"
                        || e.Key.LogicalKey == "KP_7"
                        || e.Key.LogicalKey == "KP_8"
                        || e.Key.LogicalKey == "KP_9")
                    {
                        if (IsFocused)
                        {
                            int value = 0;
                            if (e.Key.KeyPressedName == "0"
                        || e.Key.KeyPressedName == "1"
                        || e.Key.KeyPressedName == "2"
                        || e.Key.KeyPressedName == "3"
                        || e.Key.KeyPressedName == "4"
                        || e.Key.KeyPressedName == "5"
                        || e.Key.KeyPressedName == "6"
                        || e.Key.KeyPressedName == "7"
                        || e.Key.KeyPressedName == "8"
                        || e.Key.KeyPressedName == "9")
                            {
                                value = e.Key.KeyPressedName[0] - '0';
                            }
                            else if (e.Key.KeyPressedName == "KP_0"
                        || e.Key.KeyPressedName == "KP_1"
                        || e.Key.KeyPressedName == "KP_2"
                        || e.Key.KeyPressedName == "KP_3"
                        || e.Key.KeyPressedName == "KP_4"
                        || e.Key.KeyPressedName == "KP_5"
                        || e.Key.KeyPressedName == "KP_6"
                        || e.Key.KeyPressedName == "KP_7"
                        || e.Key.KeyPressedName == "KP_8"
                        || e.Key.KeyPressedName == "KP_9")
                            {
                                value = e.Key.KeyPressedName[3] - '0';
                            }
                            else if (e.Key.LogicalKey == "KP_0"
                     || e.Key.LogicalKey == "KP_1"
                     || e.Key.LogicalKey == "KP_2"
                     || e.Key.LogicalKey == "KP_3"
                     || e.Key.LogicalKey == "KP_4"
                     || e.Key.LogicalKey == "KP_5"
                     || e.Key.LogicalKey == "KP_6"
                     || e.Key.LogicalKey == "KP_7"
                     || e.Key.LogicalKey == "KP_8"
                     || e.Key.LogicalKey == "KP_9")
                            {
                                value = e.Key.LogicalKey[3] - '0';
                            }

                            TNLog.I("---, focusedPinIndex = " + focusedPinIndex);

                            inputtedPins[focusedPinIndex] = value;
                            UpdatePinByNumberKeyInput();
                        }
                    }

                    return false;
                }
                default:
                {
                    return false;
                }
            }
        }
        #endregion

        private void UpdateFocusedPinBetweenNormalAndFocused(bool isFromNormalToFocused)
        {
            if (pinBgImageArray == null || focusedPinIndex < 0)
            {
                return;
            }

            int count = pinBgImageArray.Length;
            if (focusedPinIndex > count - 1)
            {
                return;
            }

            if (pinBgImageArray[focusedPinIndex] == null)
            {
                return;
            }

            if (isFromNormalToFocused)
            {
                UpdatePinBgImageBetweenStates(focusedPinIndex, StateType.Focused); //change size
                if (focusedAniArray[focusedPinIndex] != null)
                {
                    TNLog.D("focusedPinIndex = " + focusedPinIndex + ", play normal to focused animation");
                    focusedAniArray[focusedPinIndex].Play();
                }
            }
            else
            {
                UpdatePinBgImageBetweenStates(focusedPinIndex, StateType.Normal); //change size
                if (normalAniArray[focusedPinIndex] != null)
                {
                    TNLog.D("focusedPinIndex = " + focusedPinIndex + ", play focused to normal animation");
                    normalAniArray[focusedPinIndex].Play();
                }
            }
        }

        private void SendFocusChangeEvent(bool isFocusChangedFromPinToButton)
        {

            if (focusChangedHandler != null)
            {
                PinPopup.FocusChangedEventArgs args = new PinPopup.FocusChangedEventArgs();

                if (isFocusChangedFromPinToButton)
                {
                    args.FromIndex = focusedPinIndex;

                    int pinCount = 0;
                    if (inputtedPins != null)
                    {
                        pinCount = inputtedPins.Length;
                    }
                    args.ToIndex = pinCount + popup.FocusedButtonIndex;
                    TNLog.D("isFocusChangedFromPinToButton == true, FromIndex = " + args.FromIndex + ", ToIndex = " + args.ToIndex);

                    previousFocusedIndex = args.ToIndex;

                    // Unregister this Event
                    popup.FocusChangedEvent -= OnButtonFocusChangedEvent;
                    popup.FocusChangedEvent += OnButtonFocusChangedEvent;
                }
                else
                {
                    // to avoid duplicate event occur when developers set focus by themselves after one transition change
                    if (isFocusChangedEventProcessed)
                    {
                        isFocusChangedEventProcessed = false;
                        return;
                    }

                    args.FromIndex = previousFocusedIndex;
                    args.ToIndex = focusedPinIndex;
                    TNLog.D("isFocusChangedFromPinToButton == false, FromIndex = " + args.FromIndex + ", ToIndex = " + args.ToIndex);
                }
                focusChangedHandler(this, args);
            }
        }

        private void UpdateComponentsPosition()
        {
            if (pinBgImageArray == null)
            {
                return;
            }

            int count = pinBgImageArray.Length;

            if (contentLabel.Text.Length != 0)
            {
                contentsTextHeight = contentLabel.LineCount * contentLabel.PointSize;
            }
            else
            {
                contentsTextHeight = 0;
            }

            UpdateComponentsPositionForContentsText();

            if(count == 4) //1 line
            {
                UpdateComponentsPositionFor1Line();
            }
            else if(count == 8) // 2 lines
            {
                UpdateComponentsPositionFor2Line();
            }
        }

        private void UpdateComponentsPositionForContentsText()
        {
            if (attributes.ContentsTextAttrs != null)
            {
                if (contentLabel != null)
                {
                    if (contentLabel.Text != null)
                    {
                        // update contentLabel actual height by calculated width
                        float contentTextWidth = 0;
                        contentTextWidth = attributes.ContentsTextAttrs.Size.Width;
                        contentLabel.Size2D = new Size2D((int)contentTextWidth, (int)contentLabel.GetHeightForWidth(contentTextWidth));
                        contentLabelView.Size2D = new Size2D((int)contentTextWidth, (int)contentsTextHeight);
                    }
                }
            }
        }

        private void UpdateComponentsPositionFor1Line()
        {
            TNLog.I("update pin position");

            if (attributes == null)
            {
                return;
            }

            float bodyTextHeight = 0;
            if (attributes.BodyTextAttrs != null)
            {
                if (attributes.BodyTextAttrs.Size != null)
                {
                    var w = attributes.BodyTextAttrs.Size.Width;
                    TNLog.I("bodyTextWidth = " + w);

                    if (bodyLabel != null)
                    {
                        // update bodyText actual height by calculated width
                        bodyTextHeight = bodyLabel.GetHeightForWidth(w);
                        bodyLabel.SizeHeight = bodyTextHeight;
                    }
                }
            }

            float containerHeight = 0;
            if (attributes.containViewAttrs != null)
            {
                if (attributes.containViewAttrs.Size != null)
                {
                    containerHeight = attributes.containViewAttrs.Size.Height;
                }
            }

            float pinAreaHeight = 0;
            if (attributes.pinHeight.HasValue)
            {
                pinAreaHeight = (float)attributes.pinHeight.Value;
            }
        }

        private void UpdateComponentsPositionFor2Line()
        {
            if (attributes == null)
            {
                return;
            }

            float containerHeight = 0;
            if (attributes.containViewAttrs != null)
            {
                if (attributes.containViewAttrs.Size != null)
                {
                    containerHeight = attributes.containViewAttrs.Size.Height;
                }
            }

            float pin1LineTextHeight = 0;
            if (attributes.Pin1LineTextAttrs != null)
            {
                if (attributes.Pin1LineTextAttrs.Size != null)
                {
                    var w = attributes.Pin1LineTextAttrs.Size.Width;

                    if (pin1LineLabel != null)
                    {
                        // update 1st pinText actual height by calculated width
                        pin1LineTextHeight = pin1LineLabel.GetHeightForWidth(w);
                        pin1LineLabel.Size2D = new Size2D((int)w, (int)pin1LineTextHeight);

                        // update 1st pinText position
                        pin1LineLabel.Position = new Position(0, 20, 0);
                    }
                }
            }

            float pin2LineTextHeight = 0;
            if (attributes.Pin2LineTextAttrs != null)
            {
                if (attributes.Pin2LineTextAttrs.Size != null)
                {
                    var w = attributes.Pin2LineTextAttrs.Size.Width;

                    if (pin2LineLabel != null)
                    {
                        // update 2nd pinText actual height by calculated width
                        pin2LineTextHeight = pin2LineLabel.GetHeightForWidth(w);
                        pin2LineLabel.Size2D = new Size2D((int)w, (int)pin2LineTextHeight);

                        // update 2nd pinText position
                        var y = pinFieldAreaHeight + pinFieldInnerGabHeight;
                        pin2LineLabel.Position = new Position(0, y, 0);
                    }
                }
            }

            float pinHeight = 0;
            if (attributes.pinHeight.HasValue)
            {
                pinHeight = (float)attributes.pinHeight.Value;
            }

            float pinAreaHeight = 0;
            if (attributes.pinAreaHeight.HasValue)
            {
                pinAreaHeight = (float)attributes.pinAreaHeight.Value;
            }
        }

        private bool OnTimerTick(object source, Timer.TickEventArgs e)
        {
            TNLog.I("Show NumberPad");
            ShowNumberPad();
            if (timer != null)
            {
                timer.Stop();
            }
            return false;
        }

        private void OnKeyEventFromWindow(object sender, Window.KeyEventArgs e)
        {
            if (e.Key.State == Key.StateType.Down)
            {
                TNLog.I("Show NumberPad again, KeyName: XF86More");
                if (e.Key.KeyPressedName == "XF86More")
                {
                    ShowNumberPad(moreKey);
                }
            }
        }

        private bool OnTouchEvent(object source, View.TouchEventArgs e)
        {
            var pointState = e.Touch.GetState(0);
            if (pointState == PointStateType.Down)
            {
                TNLog.I("show number pad");
                bool isNumberPadShow = CheckNumberPadState();
                TNLog.I("is numberpad show state = " + isNumberPadShow);
                if (!isNumberPadShow)
                {
                    ShowNumberPad();
                }
            }
            return false;
        }


        /// <summary>
        /// Component's animation attributes that set and return PinPopup component's animation of PIN(bg image and asterisk image only) and asterisk animation <br />
        /// It can be set animation attributes like Normal animation duration and scale ratio, Focused animation duration and scale ratio, Selected animation duration and scale ratio. <br />
        /// Animation ratio can be set between 0 and 1.
        /// </summary>
        /// Please do not edit this line.
        /// @ingroup TizenTVNUIComponent
        public class AnimationAttributes
        {
            /// <summary>
            /// Normal animation Duration in milliseconds. <br />
            /// </summary>
            public uint? NormalAniDuration = null;
            /// <summary>
            /// Normal animation scale ratio. Set as a value - 0.1~2. <br />
            /// '1' is "No Scale Change". <br />
            /// </summary>
            public float? NormalAniScaleRatio = null;
            /// <summary>
            /// Focused animation Duration in milliseconds. <br />
            /// </summary>
            public uint? FocusedAniDuration = null;
            /// <summary>
            /// Focused animation scale ratio. Set as a value - 0.1~2. <br />
            /// '1' is "No Scale Change". <br />
            /// </summary>
            public float? FocusedAniScaleRatio = null;
            /// <summary>
            /// Selected animation Duration in milliseconds. <br />
            /// </summary>
            public uint? SelectedAniDuration = null;
            /// <summary>
            /// Selected animation scale ratio. Set as a value - 0.1~2. <br />
            /// '1' is "No Scale Change". <br />
            /// </summary>
            public float? SelectedAniScaleRatio = null;

            /// <summary>
            /// Show asterisk animation Duration in milliseconds. <br />
            /// </summary>
            public uint? ShowAsteriskAniDuration = null;
            /// <summary>
            /// Show asterisk animation scale ratio. Set as a value - 0.1~2. <br />
            /// '1' is "No Scale Change". <br />
            /// </summary>
            public float? ShowAsteriskAniScaleRatio = null;

            /// <summary>
            /// Hide asterisk animation Duration in milliseconds. <br />
            /// </summary>
            public uint? HideAsteriskAniDuration = null;
            /// <summary>
            /// Hide asterisk animation scale ratio. Set as a value - 0.1~2. <br />
            /// '1' is "No Scale Change". <br />
            /// </summary>
            public float? HideAsteriskAniScaleRatio = null;

            /// <summary>
            /// Construct of animation attributes.
            /// </summary>
            public AnimationAttributes()
            {
            }

            /// <summary>
            /// Construct of animation attributes by copying the other one.
            /// </summary>
            /// <param name="attrs">The other AnimationAttributes</param>
            public AnimationAttributes(PinPopup.AnimationAttributes attrs)
            {
                if (attrs == null)
                {
                    return;
                }

                this.NormalAniDuration = attrs.NormalAniDuration;
                this.NormalAniScaleRatio = attrs.NormalAniScaleRatio;
                this.FocusedAniDuration = attrs.FocusedAniDuration;
                this.FocusedAniScaleRatio = attrs.FocusedAniScaleRatio;
                this.SelectedAniDuration = attrs.SelectedAniDuration;
                this.SelectedAniScaleRatio = attrs.SelectedAniScaleRatio;
                this.ShowAsteriskAniDuration = attrs.ShowAsteriskAniDuration;
                this.ShowAsteriskAniScaleRatio = attrs.ShowAsteriskAniScaleRatio;
                this.HideAsteriskAniDuration = attrs.HideAsteriskAniDuration;
                this.HideAsteriskAniScaleRatio = attrs.HideAsteriskAniScaleRatio;
            }

            /// <summary>
            /// Clones the attributes.
            /// </summary>
            /// <returns>New struct.</returns>
            public virtual PinPopup.AnimationAttributes Clone()
            {
                return new PinPopup.AnimationAttributes(this);
            }
        }

        /// <summary>
        /// It is Attributes struct which can be set when need.<br />
        /// Supports predefined styles() which are pre-defined in TVThemeManager.<br />
        /// It can be set image Attributes, animation Attributes, text Attributes and some other attributes.
        /// </summary>
        /// Please do not edit this line.
        /// @ingroup TizenTVNUIComponent
        public class Attributes : Control.Attributes
        {
            /// <summary>
            /// Default PIN background image attributes(0:normal, 1:focused).<br />
            /// The array of ImageAttributes.
            /// </summary>
            public ImageAttributes[] PinBgImageAttrs = null;
            /// <summary>
            /// Default PIN asterisk image attributes(0:normal, 1:focused).<br />
            /// The array of ImageAttributes.
            /// </summary>
            public ImageAttributes[] PinAsteriskImageAttrs = null;
            /// <summary>
            /// Default pin position attribute.<br />
            /// The array of Positions.
            /// </summary>
            public Position[] PinPosition = null;
            /// <summary>
            /// Contents text TextAttributes.
            /// </summary>
            /// Please do not edit this line.
            /// @ingroup TizenTVNUIComponent
            /// @see TextAttributes
            public TextAttributes ContentsTextAttrs = null;
            /// <summary>
            /// Body text TextAttributes in case of the single line.<br />
            /// </summary>
            /// Please do not edit this line.
            /// @ingroup TizenTVNUIComponent
            /// @see TextAttributes
            public TextAttributes BodyTextAttrs = null;
            /// <summary>
            /// PIN 1 line text TextAttributes in case of the double line.<br />
            /// </summary>
            /// Please do not edit this line.
            /// @ingroup TizenTVNUIComponent
            /// @see TextAttributes
            public TextAttributes Pin1LineTextAttrs = null;
            /// <summary>
            /// PIN 2 line text TextAttributes in case of the double line.<br />
            /// </summary>
            /// Please do not edit this line.
            /// @ingroup TizenTVNUIComponent
            /// @see TextAttributes
            public TextAttributes Pin2LineTextAttrs = null;
            /// <summary>
            /// AnimationAttributes.<br />
            /// It should be included up source, in case of not using this property don't set this property.
            /// </summary>
            /// Please do not edit this line.
            /// @ingroup TizenTVNUIComponent
            /// @see AnimationAttributes
            public PinPopup.AnimationAttributes AnimationAttrs = null;
            /// <summary>
            /// Inner struct of ViewAttributes
            /// </summary>
            /// Please do not edit this line.
            /// @ingroup TizenTVNUIComponent
            /// @see ViewAttributes
            internal ViewAttributes containViewAttrs = null;
            /// <summary>
            /// Inner value
            /// </summary>
            /// Please do not edit this line.
            /// @ingroup TizenTVNUIComponent
            internal float? pinHeight = null;
            /// <summary>
            /// Inner value
            /// </summary>
            /// Please do not edit this line.
            /// @ingroup TizenTVNUIComponent
            internal float? pinAreaHeight = null;
            /// <summary>
            /// Inner value
            /// </summary>
            /// Please do not edit this line.
            /// @ingroup TizenTVNUIComponent
            internal bool? enlargeState = null;
            /// <summary>
            /// Inner value
            /// </summary>
            /// Please do not edit this line.
            /// @ingroup TizenTVNUIComponent
            internal bool? highContrastState = null;
            /// <summary>
            /// Inner value
            /// </summary>
            /// Please do not edit this line.
            /// @ingroup TizenTVNUIComponent
            internal string textStyle = null;
            
            /// <summary>
            /// Construct of PinPopup attributes.
            /// </summary>
            /// Please do not edit this line.
            /// @ingroup TizenTVNUIComponent
            public Attributes() : base()
            {
            }

            /// <summary>
            /// Construct of PinPopup attributes by copying the other one.
            /// </summary>
            /// <param name="attrs">The other Attributes</param>
            /// Please do not edit this line.
            /// @ingroup TizenTVNUIComponent
            public Attributes(PinPopup.Attributes attrs) : base(attrs)
            {
                if (attrs == null)
                {
                    return;
                }

                if(attrs.PinBgImageAttrs != null)
                {
                    PinBgImageAttrs = attrs.PinBgImageAttrs.Clone() as ImageAttributes[];
                }

                if (attrs.PinAsteriskImageAttrs != null)
                {
                    PinAsteriskImageAttrs = attrs.PinAsteriskImageAttrs.Clone() as ImageAttributes[];
                }

                if (attrs.PinPosition != null)
                {
                    PinPosition = attrs.PinPosition.Clone() as Position[];
                }

                if (attrs.ContentsTextAttrs != null)
                {
                    ContentsTextAttrs = attrs.ContentsTextAttrs.Clone() as TextAttributes;
                }

                if (attrs.BodyTextAttrs != null)
                {
                    BodyTextAttrs = attrs.BodyTextAttrs.Clone() as TextAttributes;
                }

                if (attrs.Pin1LineTextAttrs != null)
                {
                    Pin1LineTextAttrs = attrs.Pin1LineTextAttrs.Clone() as TextAttributes;
                }

                if (attrs.Pin2LineTextAttrs != null)
                {
                    Pin2LineTextAttrs = attrs.Pin2LineTextAttrs.Clone() as TextAttributes;
                }

                if (attrs.AnimationAttrs != null)
                {
                    AnimationAttrs = attrs.AnimationAttrs.Clone();
                }

                if (attrs.containViewAttrs != null)
                {
                    containViewAttrs = attrs.containViewAttrs.Clone();
                }

                if (attrs.pinHeight.HasValue)
                {
                    pinHeight = attrs.pinHeight;
                }

                if (attrs.pinAreaHeight.HasValue)
                {
                    pinAreaHeight = attrs.pinAreaHeight;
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

            /// <summary>
            /// Clones the attributes.
            /// </summary>
            /// <returns>New struct.</returns>
            /// <remarks>String type struct are immutable types, so we can use that as copying as 'a' to 'b' way. But let us use consistency way.</remarks>
            public override Control.Attributes Clone()
            {
                TNLog.D("Clone Attributes;");
                return new PinPopup.Attributes(this);
            }
        }

        /// <summary>
        /// The PIN focus change event arguments.
        /// </summary>
        /// Please do not edit this line.
        /// @ingroup TizenTVNUIComponent
        public class FocusChangedEventArgs : EventArgs
        {
            /// <summary>
            /// From Pin Index.
            /// </summary>
            public int FromIndex;
            /// <summary>
            /// To Pin Index.
            /// </summary>
            public int ToIndex;
        }

        /// <summary>
        /// The button click event arguments.
        /// </summary>
        /// Please do not edit this line.
        /// @ingroup TizenTVNUIComponent
        public class ButtonClickEventArgs : View.KeyEventArgs
        {
            /// <summary>
            /// Clicked button index.
            /// </summary>
            public int ButtonIndex;
        }

        /// <summary>
        /// The pin input event arguments.
        /// </summary>
        /// Please do not edit this line.
        /// @ingroup TizenTVNUIComponent
        public class PinInputEventArgs : EventArgs
        {
            /// <summary>
            /// Focused pin index.
            /// </summary>
            public int PinIndex;
            /// <summary>
            /// Focused pin number.
            /// </summary>
            public int PinNumber;
            /// <summary>
            /// Number of pins per row.
            /// </summary>
            public int NumberOfPinsPerRow;
            /// <summary>
            /// Count of pins.
            /// </summary>
            public int NumberOfPins;
        }

        /// <summary>
        /// The pin input completed event arguments.
        /// </summary>
        /// Please do not edit this line.
        /// @ingroup TizenTVNUIComponent
        public class PinInputCompletedEventArgs : EventArgs
        {
            ///<summary>
            /// Weather all pins are inputted.
            /// True means all pins are inputted. False means maybe there is not enough pin.
            ///</summary>
            public bool AreInputtedPinsCorrect;
        }
    }

}
