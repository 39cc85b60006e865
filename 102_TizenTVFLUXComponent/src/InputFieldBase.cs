extern alias TVNUI;
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Text.Json;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.NUI.Binding;
using static Tizen.NUI.InputMethod;
using Tizen.NUI.Text;
using Tizen.TV.UIFW.UIConfig;
using TtsService = TVNUI::Tizen.TV.NUI.TtsService;

namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// The InputFieldBase is a class that has input field<br />
    /// This is made by changing the css file of the InputFiled.<br />
    /// This component is one of built-in components using in the
    /// applications.
    /// </summary>
    ///<since_tizen>5</since_tizen>
    ///<feature>http://tizen.org/feature/tv.inputdevice.pointing</feature>
    ///<feature>http://tizen.org/feature/tv.inputdevice.wheel</feature>
    ///<feature>http://tizen.org/feature/screen.size.all</feature>
    public class InputFieldBase : Component
    {
        /// <summary>
        /// Theme Setting Key for using Input Text Color
        /// </summary>
        public const string HintTextThemeColor = "HintTextColor";
        /// <summary>
        /// Theme Setting Key for using Input Text Color
        /// </summary>
        public const string InputTextThemeColor = "InputTextColor";
        /// <summary>
        /// Theme Setting Key for using Cursor Color
        /// </summary>
        public const string CursorThemeColor = "CursorColorInternal";

        /// <summary>
        /// Backing store for TTSEnabled. The value is kept here and not forwarded to the Inputbox.
        /// Its initial true becomes the property default through defaultValueCreator, so text is
        /// spoken unless turned off.
        /// </summary>
        private bool privateTTSEnabled { get; set; } = true;
        /// <summary>
        /// These scales are internal so derived fields can change the Selected and Focused sizes.
        /// PlayAnimation reads them on each motion, so a new value applies from the next state
        /// change.
        /// </summary>
        internal float SelectedScaleValue { get; set; } = SCALE_SELECTED_INPUTFIELD;
        internal float FocusedScaleValue { get; set; } = Constant.SCALE_FOCUS_IN;

        private EventHandler<string> inputPanelKeyEventHander;
        private EventHandler<bool> focusChangedEventHandler;
        /// <summary>
        /// Each public event stores its listeners in its own delegate field. The forwarders replace
        /// the Inputbox as sender with this component.
        /// </summary>
        private EventHandler<string> textChangedEventHandler;
        private EventHandler<int> maxLengthReachedHandler;
        private EventHandler<Rectangle> inputPanelAreaInfoChangedEventHandler;
        private EventHandler<bool> inputPanelVisibilityChangedEventHandler;
        private EventHandler<string> inputPanelSpecificCommandReceivedEventHandler;
        private bool enableChangeStateFromFocusedToSelectedAutomatically;
        private bool isLostFocusCausedByInternalFocusChanged;
        internal CInputFieldBase inputFieldBasePreset = null;
        /// <summary>
        /// Reused by the UnitPosition overload. It holds the last pixel position given to the
        /// keyboard.
        /// </summary>
        private readonly Position2D inputPanelPosition = new Position2D(0, 0);
        private Window currentWindow = null;
        /// <summary>
        /// The excluded-touch list is owned here and copied from whatever the caller sets. Later
        /// changes to the caller's list are not seen.
        /// </summary>
        private List<ComponentBase> itemList = new List<ComponentBase>();

        private FluxAnimationPlayer scaleAnimator;
        private const float SCALE_SELECTED_INPUTFIELD = 1.04f;

        /// <summary>
        /// Initialize the InputFieldBase component.
        /// </summary>
        ///<since_tizen>5</since_tizen>
        public InputFieldBase() : base()
        {
            Initialize();
        }

        /// <summary>
        /// Initialize the InputFieldBase component with presetName.
        /// </summary>
        /// <param name="presetName">preset name, the component will get the size type through the preset name.</param>
        /// <since_tizen>5</since_tizen>
        public InputFieldBase(string presetName) :base(presetName)
        {
            Initialize();
        }

        /// <inheritdoc/>
        public override void OnFocusLost()
        {
            FluxLogger.Info("--- InputField lost focus");
            // Consumes the marker left by OnFocusGained or OnKeyEvent, so only the one expected
            // focus loss is treated as internal.
            if (isLostFocusCausedByInternalFocusChanged)
            {
                isLostFocusCausedByInternalFocusChanged = false;
            }
        }

        /// <inheritdoc/>
        public override void OnFocusGained()
        {
            FluxLogger.Info($"--- InputField gained focus, {nameof(enableChangeStateFromFocusedToSelectedAutomatically)} = {Convert.ToInt32(enableChangeStateFromFocusedToSelectedAutomatically)}");
             // A disabled field keeps focus on itself and never passes it to the Inputbox.
             if (Disabled)
             {
                 return;
             }

            if (enableChangeStateFromFocusedToSelectedAutomatically)
            {
                isLostFocusCausedByInternalFocusChanged = true;
                // Inputbox is used without a null check here, so automatic mode assumes the preset
                // always provides one.
                Tizen.NUI.FocusManager.Instance.SetCurrentFocusView(inputFieldBasePreset.Inputbox);
            }
        }

        /// <inheritdoc/>
        public override void UpdateLayout()
        {
            base.UpdateLayout();
        }

        /// <summary>
        /// Shows the screen(virtual) keyboard.
        /// </summary>
        /// <since_tizen>5</since_tizen>
        public void ShowInputPanel()
        {
            // Each ShowInputPanel overload also starts watching window touches, so a touch outside
            // the field hides the keyboard. With no Inputbox, only the touch watching happens.
            inputFieldBasePreset.Inputbox?.ShowInputPanel();
            RegisterInterceptTouchEvent();
        }

        /// <summary>
        /// Show the screen(virtual) keyboard.
        /// </summary>
        /// <param name="position">The input panel pops up in the designated position. It is not supported.</param>
        /// <since_tizen>5</since_tizen>
        public void ShowInputPanel(Position2D position)
        {
            inputFieldBasePreset.Inputbox?.ShowInputPanel(position);
            RegisterInterceptTouchEvent();
        }

        /// <summary>
        /// Show the screen(virtual) keyboard with x, y specified position in unit such as pt, px, etc.
        /// The specified position is used only inside Component. Be careful when using this API.
        /// InputField keeps the position set.
        /// </summary>
        /// <param name="position">
        /// The input panel pops up in the designated position. It is not supported.
        /// </param>
        /// <since_tizen>5</since_tizen>
        public void ShowInputPanel(UnitPosition position)
        {
            // Unit values are turned into pixels for the current display before they go to the
            // Inputbox. The same object is sent each time, so the last position stays stored here.
            inputPanelPosition.X = DisplayMetrics.Instance.UnitToPixel(position.X);
            inputPanelPosition.Y = DisplayMetrics.Instance.UnitToPixel(position.Y);
            inputFieldBasePreset.Inputbox?.ShowInputPanel(inputPanelPosition);
            RegisterInterceptTouchEvent();

        }

        /// <summary>
        /// Hide the screen(virtual) keyboard.
        /// </summary>
        /// <since_tizen>5</since_tizen>
        public void HideInputPanel()
        {
            // Stops watching window touches even when there is no Inputbox to hide.
            inputFieldBasePreset.Inputbox?.HideInputPanel();
            UnregisterInterceptTouchEvent();
        }

        /// <inheritdoc/>
        ///<since_tizen>5</since_tizen>
        public override bool SetColorByPropertyInternal(string property, Tizen.NUI.Color color)
        {
            // The three theme keys are handled here. Any other key goes to the base class. The
            // result is false only when neither knows the key, so theme code can tell that a color
            // was not applied.
            switch (property)
            {
                case InputTextThemeColor:
                    InputTextColor = color;
                    return true;
                case HintTextThemeColor:
                    HintTextColor = color;
                    return true;
                case CursorThemeColor:
                    CursorColorInternal = color;
                    return true;
                default:
                    if(base.SetColorByPropertyInternal(property, color))
                    {
                        return true;
                    }
                    break;
            }

            return false;
        }

        /// <summary>
        /// In the default state or other states, <br />
        /// Sets or gets AutoCapitalType for the first letter of the word.
        /// </summary>
        /// <value>The auto capital type</value>
        /// <since_tizen> 5 </since_tizen>
        public InputBox.AutoCapitalTypes AutoCapitalType
        {
            get { return (InputBox.AutoCapitalTypes)GetValue(AutoCapitalTypeProperty); }
            set { SetValue(AutoCapitalTypeProperty, value); }
        }

        /// <summary>
        /// In the default state or other states, <br />
        /// Sets or gets the types of input method.
        /// </summary>
        /// <since_tizen> 5 </since_tizen>
        /// <value>The input method type.</value>
        public InputBox.InputMethodTypes InputMethodType
        {
            get { return (InputBox.InputMethodTypes)GetValue(InputMethodTypeProperty); }

            set { SetValue(InputMethodTypeProperty, value); }
        }

        /// <summary>
        /// In the default state or other states, <br />
        /// Sets or gets the action button type.
        /// </summary>
        /// <since_tizen> 5 </since_tizen>
        /// <value>The action button title type.</value>
        public ActionButtonTitleType ActionButton
        {
            get { return (ActionButtonTitleType)GetValue(ActionButtonProperty); }

            set { SetValue(ActionButtonProperty, value); }
        }

        /// <summary>
        /// In the default state or other states, <br />
        /// Sets or gets the show password status.
        /// </summary>
        /// <since_tizen> 5 </since_tizen>
        /// <value>true if password is shown</value>
        public bool ShowPasswordEnabled
        {
            get { return (bool)GetValue(ShowPasswordEnabledProperty);}

            set { SetValue(ShowPasswordEnabledProperty, value);}
        }

        /// <summary>
        /// In the default state or other states, <br />
        /// Sets or gets the maximum input text length.
        /// </summary>
        /// <since_tizen> 5 </since_tizen>
        /// <value>The maximum length that can be inputted</value>
        public int MaximumInputtedTextLength
        {
            get { return (int)GetValue(MaximumInputtedTextLengthProperty); }

            set { SetValue(MaximumInputtedTextLengthProperty, value);
            }
        }

        /// <summary>
        /// In the default state or other states, <br />
        /// Sets or gets the icon font size as specified unit.
        /// </summary>
        /// <since_tizen> 5 </since_tizen>
        /// <value>The icon size</value>
        public UnitSize IconUnitSize
        {
            get { return (UnitSize)GetValue(IconUnitSizeProperty); }
            set { SetValue(IconUnitSizeProperty, value); }
        }

        /// <summary>
        /// In the default state or other states, <br />
        /// Sets or gets the resource URL of the icon.<br />
        /// Visibility of InputIcon would be changed depending on resource URL.<br />
        /// InputIcon's visibility would be hidden when the URL is null,
        /// visible when the URL is not null.
        /// </summary>
        /// <since_tizen> 5 </since_tizen>
        /// <value>The input icon's resource URL</value>
        public virtual string IconResourceURL
        {
            get { return (string)GetValue(IconResourceURLProperty); }
            set { SetValue(IconResourceURLProperty, value); }
        }

        /// <summary>
        /// In the default state or other states, <br />
        /// Sets or gets the input text of the InputField.
        /// </summary>
        /// <since_tizen> 5 </since_tizen>
        /// <value>The input field input text</value>
        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        /// <summary>
        /// In the default state or other states, <br />
        /// Sets or gets the InputTextFont size in points.
        /// </summary>
        /// <since_tizen> 5 </since_tizen>
        /// <value>The size of the input text point</value>
        public float InputTextPointSize
        {
            get { return (float)GetValue(InputTextPointSizeProperty); }

            set { SetValue(InputTextPointSizeProperty, value); }
        }
        /// <summary>
        /// In the default state or other states, <br />
        /// Sets or gets the HintText that is invisible.
        /// </summary>
        /// <since_tizen> 5 </since_tizen>
        /// <value>The Input field hint text</value>
        public string HintText
        {
            get { return (string) GetValue(HintTextProperty); }
            set { SetValue(HintTextProperty, value); }
        }

        /// <summary>
        /// In the default state or other states, <br />
        /// Sets or gets the HintTextFont size in points.
        /// </summary>
        /// <since_tizen> 5 </since_tizen>
        /// <value>The size of the hint text point</value>
        public float HintTextPointSize
        {
            get { return (float)GetValue(HintTextPointSizeProperty); }

            set { SetValue(HintTextPointSizeProperty, value);}
        }

        /// <summary>
        /// In the default state or other states, <br />
        /// Sets or gets the Label Text for corresponding InputField.
        /// </summary>
        /// <since_tizen> 5 </since_tizen>
        /// <value>The input field label text</value>
        public string LabelText
        {
            get { return (string) GetValue(LabelTextProperty); }
            set { SetValue(LabelTextProperty, value); }
        }

        /// <summary>
        /// In the default state or other states, <br />
        /// Sets or gets the state label enabled.
        /// </summary>
        /// <since_tizen> 5 </since_tizen>
        /// <value>true if  the state label is enabled</value>
        public bool StateLabelEnabled
        {
            get { return (bool) GetValue(StateLabelEnabledProperty); }
            set { SetValue(StateLabelEnabledProperty, value); }
        }

        /// <summary>
        /// In the default state or other states, <br />
        /// Sets InputFilter object to set allowed character through
        /// the inputtype from attribute you can specify list of allowed
        /// input types.
        /// </summary>
        /// <param name="value">A collection of object that is defined in
        /// <see cref="Tizen.NUI.Text.InputFilter.AllowedInputType"/> .</param>.
        /// <since_tizen> 5 </since_tizen>
        public InputFilter InputFilter
        {
            set { SetValue(InputFilterProperty, value); }
        }

        /// <summary>
        /// In the default state or other states, <br />
        /// Sets or gets the Label's property map.
        /// </summary>
        /// <since_tizen> 5 </since_tizen>
        /// <value>The label property map</value>
        public Dictionary<string, object> LabelPropertyMap
        {
            get { return (Dictionary<string, object>) GetValue(LabelPropertyMapProperty); }

            set { SetValue(LabelPropertyMapProperty, value); }
        }

        /// <summary>
        /// In the default state or other states, <br />
        /// Sets the icon's property map.
        /// </summary>
        /// <since_tizen> 5 </since_tizen>
        /// <value>The input icon property map</value>
        public Dictionary<string, object> InputIconPropertyMap
        {
            set { SetValue(InputIconPropertyMapProperty, value); }
        }

        /// <summary>
        /// In the default state or other states, <br />
        /// Sets the layout item's gap size in unit for the InputField.
        /// </summary>
        /// <since_tizen> 5 </since_tizen>
        public int RootLayoutItemGap
        {
            set { SetValue(RootLayoutItemGapProperty, value); }
        }

        /// <summary>
        /// In the default state or other states, <br />
        /// Sets the MainInfoArea's layout alignment for the InputField.
        /// </summary>
        /// <since_tizen> 5 </since_tizen>
        public Aligns MainInfoAreaAlignment
        {
            set { SetValue(MainInfoAreaAlignmentProperty, value); }
        }

        /// <summary>
        /// In the default state or other states, <br />
        /// Sets the MainInfoArea's layout item gap size in unit for the InputField.
        /// </summary>
        /// <since_tizen> 5 </since_tizen>
        public int MainInfoAreaItemGap
        {
            set { SetValue(MainInfoAreaItemGapProperty, value);}
        }

        /// <summary>
        /// Sets or gets whether or not the state will be changed from focused to selected status automatically
        ///  in association with the Focus and the key event.
        /// If this property's value is true: <br />
        /// InputField will receive the key event, when the InputField gain the focus.<br />
        /// When the InputField receive the Return the key event, the InputField will changed the state to selected,
        ///  and the focus will be moved from InputField to it's Inputbox.<br />
        /// Inputbox will receive the Return key event ,when Inputbox emits the event to InputPanel and InputPanel
        ///  emit the event to Inputbox.<br />
        /// If this API value is false, focus will lose from InputField when focus lost causes internal focus change
        ///  to InputBox.
        /// </summary>
        /// <since_tizen> 5 </since_tizen>
        /// <value>true if the state will be changed from focused to selected status automatically</value>
        public bool EnableChangeStateFromFocusedToSelectedAutomatically
        {
            get { return (bool)GetValue(EnableChangeStateFromFocusedToSelectedAutomaticallyProperty); }
            set { SetValue(EnableChangeStateFromFocusedToSelectedAutomaticallyProperty, value); }
        }

        /// <summary>
        /// In the default state or other states, <br />
        /// Enables the stateAutoInputPanel for internal InputBox.
        /// </summary>
        /// <since_tizen> 5 </since_tizen>
        /// <value>true if stateAutoInputPanel is enabled</value>
        public bool StateEnableAutoInputPanel
        {
            get { return (bool)GetValue(StateEnableAutoInputPanelProperty); }

            set { SetValue(StateEnableAutoInputPanelProperty, value); }
        }

        /// <summary>
        /// In the default state or other states, <br />
        /// Enables the text predictions for internal InputBox.
        /// </summary>
        /// <since_tizen> 5 </since_tizen>
        /// <value>true if text predictions are enabled</value>
        public bool TextPredictionEnabled
        {
            get { return (bool)GetValue(TextPredictionEnabledProperty); }

            set { SetValue(TextPredictionEnabledProperty, value); }
        }

        /// <summary>
        /// Sets user data to notify which kind of data the InputBox is using.
        /// </summary>
        /// <since_tizen> 5 </since_tizen>
        public string InputPanelUserData
        {
            set { SetValue(InputPanelUserDataProperty, value); }
        }

        /// <summary>
        /// In the default state or other states, <br />
        /// Enables the TTS(Text to speech) for internal InputBox.
        /// </summary>
        /// <since_tizen> 5 </since_tizen>
        /// <value>true if TTS(Text to speech) is enabled</value>
        public bool TTSEnabled
        {
            get { return (bool)GetValue(TTSEnabledProperty); }

            set { SetValue(TTSEnabledProperty, value); }
        }

        /// <summary>
        /// In the default state or other states, <br />
        /// Gets or sets the horizontal alignment of a HorizontalAlignment.
        /// </summary>
        /// <value>HorizontalAlignment</value>
        /// <since_tizen> 5 </since_tizen>
        public HorizontalAlignment HorizontalAlignment
        {
            get { return (HorizontalAlignment)GetValue(HorizontalAlignmentProperty); }

            set { SetValue(HorizontalAlignmentProperty, value); }
        }

        /// <summary>
        /// In the default state or other states, <br />
        /// Gets or sets the direction based on system language.
        /// If you set <see cref="MatchSystemLanguageDirection"/> to <code>true</code>,
        /// view will match the direction based on system language automatically. <br/>
        /// If you set <see cref="MatchSystemLanguageDirection"/> to <code>false</code>,
        /// view will not match the direction with system language direction. <br/>
        /// </summary>
        /// <since_tizen> 5 </since_tizen>
        /// <value>True(MatchSystemLanugageDirction is Set)</value>
        public bool MatchSystemLanguageDirection
        {
            get { return (bool)GetValue(MatchSystemLanguageDirectionProperty); }

            set { SetValue(MatchSystemLanguageDirectionProperty, value);}
        }

        /// <summary>
        ///  Get or Set the cursor position. <br/>
        ///  You can also move the focus to specific position by setting the cursor position.<br/>
        ///  The pre-condition is that the cursor position should be within the range of the input text. <br/>
        ///  If not, the cursor position will not be updated. <br/>
        /// </summary>
        /// <since_tizen> 5 </since_tizen>
        /// <value>The primary(real) cursor's position</value>
        public int PrimaryCursorPosition
        {
            get { return (int)GetValue(PrimaryCursorPositionProperty); }
            set { SetValue(PrimaryCursorPositionProperty, value); }
        }

        /// <summary>
        /// http://tizen.org/feature/tv.inputdevice.pointing <br />
        /// http://tizen.org/feature/tv.inputdevice.wheel <br />
        /// http://tizen.org/feature/screen.size.all
        /// </summary>
        ///<since_tizen>5</since_tizen>
        ///<feature>http://tizen.org/feature/tv.inputdevice.pointing</feature>
        ///<feature>http://tizen.org/feature/tv.inputdevice.wheel</feature>
        ///<feature>http://tizen.org/feature/screen.size.all</feature>
        public List<ComponentBase> WindowTouchExcludingArea
        {
            get { return (List<ComponentBase>)GetValue(WindowTouchExcludingAreaProperty); }
            set { SetValue(WindowTouchExcludingAreaProperty, value); }
        }


        /// <summary>
        /// In the default state or other states, <br />
        /// Enables meta key to favourable with keyboard's <see cref="InputBox.InputPanelMetaKey"/> key.
        /// </summary>
        /// <since_tizen> 5 </since_tizen>
        /// <param name="enable">If true is passed as a parameter then the meta key is enabled. False is passed
        /// to disable it.
        /// </param>
        /// <param name="key"> The input method meta key, <see cref="InputBox.InputPanelMetaKey"/>.</param>
        public void EnableMetaKeyAtInputPanel(bool enable, InputBox.InputPanelMetaKey key)
        {
            inputFieldBasePreset.Inputbox?.EnableMetaKeyAtInputPanel(enable, key);
        }

        /// <summary>
        /// Sends a string as a PrivateMessage to notify which kind of data the InputBox is using.
        /// This function is same as the <see cref="InputPanelUserData"/>
        /// The only difference is the user can specify the data they want to send.
        /// </summary>
        /// <since_tizen> 8 </since_tizen>
        /// <param name="specificData">The data to be sent. It should be primitive data not an object.</param>
        public void SendSpecificDataToInputPanel(string specificData)
        {
            inputFieldBasePreset.Inputbox?.SendSpecificDataToInputPanel(specificData);
        }

        /// <summary>
        /// This event is triggered when a user uses InputPanel key.
        /// </summary>
        ///<since_tizen>5</since_tizen>
        ///<feature>http://tizen.org/feature/tv.inputdevice.pointing</feature>
        ///<feature>http://tizen.org/feature/tv.inputdevice.wheel</feature>
        ///<feature>http://tizen.org/feature/screen.size.all</feature>
        public event EventHandler<string> InputPanelKey
        {
            add
            {
                inputPanelKeyEventHander += value;
            }
            remove
            {
                inputPanelKeyEventHander -= value;
            }
        }

        //Using event rather than the InputFieldFocus state
        //Because the InputFieldFocus state will be changed by the internal Inputbox FocusState
        /// <summary>
        /// This event occurs when the focus state is changed.
        /// </summary>
        ///<since_tizen>8</since_tizen>
        ///<feature>http://tizen.org/feature/tv.inputdevice.pointing</feature>
        ///<feature>http://tizen.org/feature/tv.inputdevice.wheel</feature>
        ///<feature>http://tizen.org/feature/screen.size.all</feature>
        public event EventHandler<bool> FocusChanged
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
        /// This event is triggered when the text is changed.
        /// </summary>
        ///<since_tizen>5</since_tizen>
        ///<feature>http://tizen.org/feature/tv.inputdevice.pointing</feature>
        ///<feature>http://tizen.org/feature/tv.inputdevice.wheel</feature>
        ///<feature>http://tizen.org/feature/screen.size.all</feature>
        public event EventHandler<string> TextChanged
        {
            add
            {
                textChangedEventHandler += value;
            }
            remove
            {
                textChangedEventHandler -= value;
            }
        }

        /// <summary>
        /// This event is triggered when the input text is exceed maximum length.
        /// </summary>
        ///<since_tizen>5</since_tizen>
        ///<feature>http://tizen.org/feature/tv.inputdevice.pointing</feature>
        ///<feature>http://tizen.org/feature/tv.inputdevice.wheel</feature>
        ///<feature>http://tizen.org/feature/screen.size.all</feature>
        public event EventHandler<int> MaxLengthReached
        {
            add
            {
                maxLengthReachedHandler += value;
            }
            remove
            {
                maxLengthReachedHandler -= value;
            }
        }

        /// <summary>
        /// This event is triggered when the area information is changed in InputPanel.
        /// </summary>
        ///<since_tizen>5</since_tizen>
        ///<feature>http://tizen.org/feature/tv.inputdevice.pointing</feature>
        ///<feature>http://tizen.org/feature/tv.inputdevice.wheel</feature>
        ///<feature>http://tizen.org/feature/screen.size.all</feature>
        public event EventHandler<Rectangle> InputPanelAreaInfoChanged
        {
            add
            {
                inputPanelAreaInfoChangedEventHandler += value;
            }
            remove
            {
                inputPanelAreaInfoChangedEventHandler -= value;
            }
        }

        /// <summary>
        /// This event is triggered when the InputPanel's visibilty was changed.
        /// </summary>
        ///<since_tizen>5</since_tizen>
        ///<feature>http://tizen.org/feature/tv.inputdevice.pointing</feature>
        ///<feature>http://tizen.org/feature/tv.inputdevice.wheel</feature>
        ///<feature>http://tizen.org/feature/screen.size.all</feature>
        public event EventHandler<bool> InputPanelVisibilityChanged
        {
            add
            {
                inputPanelVisibilityChangedEventHandler += value;
            }
            remove
            {
                inputPanelVisibilityChangedEventHandler -= value;
            }
        }

        /// <summary>
        /// This event is triggered when the specific command is received from the input panel application.
        /// UX can be conditionally specified according to the parameter value.
        /// </summary>
        ///<since_tizen>8</since_tizen>
        ///<feature>http://tizen.org/feature/tv.inputdevice.pointing</feature>
        ///<feature>http://tizen.org/feature/tv.inputdevice.wheel</feature>
        ///<feature>http://tizen.org/feature/screen.size.all</feature>
        public event EventHandler<string> InputPanelSpecificCommandReceived
        {
            add
            {
                inputPanelSpecificCommandReceivedEventHandler += value;
            }
            remove
            {
                inputPanelSpecificCommandReceivedEventHandler -= value;
            }
        }
        /// <summary>
        /// In the default state or other states, <br />
        /// Sets the root layout's match based on system setting.
        /// </summary>
        /// <since_tizen> 5 </since_tizen>
        public Aligns RootLayoutAlignment
        {
            set { SetValue(RootLayoutAlignmentProperty, value); }
        }
        /// <summary>
        /// In the default state or other states, <br />
        /// Sets the background's property map.
        /// </summary>
        /// <since_tizen> 5 </since_tizen>
        public Dictionary<string, object> BackgroundPropertyMap
        {
            set { SetValue(BackgroundPropertyMapProperty, value); }
        }

        /// <summary>
        /// Each of these private properties forwards to the preset part and is the target of one
        /// bindable property. The getters are used as defaultValueCreator, so a property that was
        /// never set reads the inner control's value. When the part is missing, the getter returns
        /// the fallback in its code and the setter does nothing.
        /// </summary>
        private InputBox.AutoCapitalTypes privateAutoCapitalType
        {
            get
            {
                return inputFieldBasePreset.Inputbox != null ? inputFieldBasePreset.Inputbox.AutoCapitalType : InputBox.AutoCapitalTypes.None;
            }
            set
            {
                if (inputFieldBasePreset.Inputbox != null)
                {
                    inputFieldBasePreset.Inputbox.AutoCapitalType = value;
                }
            }
        }

        private InputBox.InputMethodTypes privateInputMethodType
        {
            get
            {
                return inputFieldBasePreset.Inputbox != null ? inputFieldBasePreset.Inputbox.InputMethodType :
                    InputBox.InputMethodTypes.Normal;
            }
            set
            {
                if (inputFieldBasePreset.Inputbox != null)
                {
                    inputFieldBasePreset.Inputbox.InputMethodType = value;
                }
            }
        }

        private ActionButtonTitleType privateActionButton
        {
            get
            {
                return inputFieldBasePreset.Inputbox != null ? inputFieldBasePreset.Inputbox.ActionButton :
                    ActionButtonTitleType.Default;
            }
            set
            {
                if (inputFieldBasePreset.Inputbox != null)
                {
                    inputFieldBasePreset.Inputbox.ActionButton = value;
                }
            }
        }

        private bool privateShowPasswordEnabled
        {
            get
            {
                return inputFieldBasePreset.Inputbox != null ? inputFieldBasePreset.Inputbox.ShowPasswordEnabled : default(bool);
            }
            set
            {
                if (inputFieldBasePreset.Inputbox != null)
                {
                    inputFieldBasePreset.Inputbox.ShowPasswordEnabled = value;
                }
            }
        }

        private int privateMaximumInputtedTextLength
        {
            get
            {
                return inputFieldBasePreset.Inputbox != null ? inputFieldBasePreset.Inputbox.MaximumInputtedTextLength : default(int);
            }
            set
            {
                if (inputFieldBasePreset.Inputbox != null)
                {
                    inputFieldBasePreset.Inputbox.MaximumInputtedTextLength = value;
                }
            }
        }

        private UnitSize privateIconUnitSize
        {
            get
            {
                return inputFieldBasePreset.InputIcon?.UnitSize;
            }
            set
            {
                if (inputFieldBasePreset.InputIcon != null)
                {
                    inputFieldBasePreset.InputIcon.UnitSize = value;
                }
            }
        }

        private string privateIconResourceURL
        {
            get
            {
                // Null when there is no icon part, which the setter below treats as hide.
                return inputFieldBasePreset.InputIcon?.ResourceUrl;
            }
            set
            {
                // Set default icon visibility as the value of ResourceUrl
                if (inputFieldBasePreset.InputIcon != null)
                {
                    // Visibility follows the URL. A non-null URL shows the icon and null hides it.
                    // Show and Hide are called only when the visibility actually changes. The URL
                    // is set after the visibility is updated.
                    if (value != null)
                    {
                        if (!inputFieldBasePreset.InputIcon.Visibility)
                        {
                            inputFieldBasePreset.InputIcon?.Show();
                        }
                    }
                    else
                    {
                        if (inputFieldBasePreset.InputIcon.Visibility)
                        {
                            inputFieldBasePreset.InputIcon?.Hide();
                        }
                    }
                    inputFieldBasePreset.InputIcon.ResourceUrl = value;
                }
            }
        }

        private string privateText
        {
            get
            {
                return inputFieldBasePreset.Inputbox?.Text;
            }
            set
            {
                if (inputFieldBasePreset.Inputbox != null)
                {
                    inputFieldBasePreset.Inputbox.Text = value;
                }
            }
        }

        private float privateInputTextPointSize
        {
            get
            {
                // With no Inputbox, the default size is Constant.T28 scaled by the display factor.
                // For example, a factor of 1.5 gives one and a half times T28.
                return inputFieldBasePreset.Inputbox != null ? inputFieldBasePreset.Inputbox.InputTextPointSize : Constant.T28 * DisplayMetrics.Instance.ScaleFactor;
            }
            set
            {
                if (inputFieldBasePreset.Inputbox != null)
                {
                    inputFieldBasePreset.Inputbox.InputTextPointSize = value;
                }
            }
        }

        private string privateHintText
        {
            get
            {
                return inputFieldBasePreset.Inputbox?.HintText;
            }
            set
            {
                if (inputFieldBasePreset.Inputbox != null)
                {
                    inputFieldBasePreset.Inputbox.HintText = value;
                }
            }
        }

        private float privateHintTextPointSize
        {
            get
            {
                return inputFieldBasePreset.Inputbox != null ? inputFieldBasePreset.Inputbox.HintTextPointSize : Constant.T28 * DisplayMetrics.Instance.ScaleFactor;
            }
            set
            {
                if (inputFieldBasePreset.Inputbox != null)
                {
                    inputFieldBasePreset.Inputbox.HintTextPointSize = value;
                }
            }
        }

        private string privateLabelText
        {
            get
            {
                return inputFieldBasePreset.Label?.Text;
            }
            set
            {
                if (inputFieldBasePreset.Label != null)
                {
                    inputFieldBasePreset.Label.Text = value;
                }
            }
        }

        private bool privateStateLabelEnabled
        {
            get
            {
                return inputFieldBasePreset.Label != null ? inputFieldBasePreset.Label.Visibility : default(bool);
            }
            set
            {
                // The label is shown or hidden even without a layout change, and then only this
                // element's positions are recalculated, so the other items close the gap or make
                // room.
                if (value)
                {
                    inputFieldBasePreset.Label?.Show();
                }
                else
                {
                    inputFieldBasePreset.Label?.Hide();
                }
                // Update positions just this element
                UpdateLayoutWithoutSize();
            }
        }

        private InputFilter privateInputFilter
        {
            set
            {
                if (inputFieldBasePreset.Inputbox != null)
                {
                    inputFieldBasePreset.Inputbox.InputFilter = value;
                }
            }
        }

        private Dictionary<string, object> privateLabelPropertyMap
        {
            set
            {
                if (value == null)
                {
                    return;
                }
                if (inputFieldBasePreset.Label != null)
                {
                    // Keys the label reports as not changeable are dropped before SetProperty.
                    // Removal works on the passed dictionary itself, so the caller's map is
                    // changed too.
                    foreach (KeyValuePair<string, object> keypair in value)
                    {
                        if (!inputFieldBasePreset.Label.CanBeChanged(keypair.Key))
                        {
                            value.Remove(keypair.Key);
                        }
                    }
                    inputFieldBasePreset.Label.SetProperty(value);
                }
            }
        }

        private Dictionary<string, object> privateInputIconPropertyMap
        {
            set
            {
                if (value == null)
                {
                    return;
                }
                if (inputFieldBasePreset.InputIcon != null)
                {
                    foreach (KeyValuePair<string, object> keypair in value)
                    {
                        if (!inputFieldBasePreset.InputIcon.CanBeChanged(keypair.Key))
                        {
                            value.Remove(keypair.Key);
                        }
                    }
                    inputFieldBasePreset.InputIcon.SetProperty(value);
                }
            }
        }

        private int privateRootLayoutItemGap
        {
            set
            {
                // The root layout is looked up by element name. When the preset has no
                // "RootLayout" element, the gap is ignored.
                var rootLayout = GetElement("RootLayout") as Layout;
                if (rootLayout != null)
                {
                    rootLayout.LayoutParam.ItemGap = value;
                }
            }
        }

        private Aligns privateMainInfoAreaAlignment
        {
            set
            {
                // Layout122 is the preset part called MainInfoArea in the public properties.
                // Alignment and gap apply only when it exists.
                if (inputFieldBasePreset.Layout122 != null)
                {
                    inputFieldBasePreset.Layout122.LayoutParam.Align = value;
                }
            }
        }

        private int privateMainInfoAreaItemGap
        {
            set
            {
                if (inputFieldBasePreset.Layout122 != null)
                {
                    inputFieldBasePreset.Layout122.LayoutParam.ItemGap = value;
                }
            }
        }

        /// <summary>
        /// Kept in a plain field so OnFocusGained, OnKeyEvent and OnInputPanelKey can read the mode
        /// without going through the binding.
        /// </summary>
        private bool privateEnableChangeStateFromFocusedToSelectedAutomatically
        {
            get
            {
                return enableChangeStateFromFocusedToSelectedAutomatically;
            }
            set
            {
                enableChangeStateFromFocusedToSelectedAutomatically = value;
            }
        }
        private bool privateStateEnableAutoInputPanel
        {
            get
            {
                return inputFieldBasePreset.Inputbox != null ? inputFieldBasePreset.Inputbox.StateEnableAutoInputPanel : default(bool);
            }
            set
            {
                // The value is logged as 0 or 1 before the Inputbox is checked, so the log shows
                // the request even when there is no Inputbox.
                FluxLogger.Info($"value = {Convert.ToInt32(value)}");
                if (inputFieldBasePreset.Inputbox != null)
                {
                    inputFieldBasePreset.Inputbox.StateEnableAutoInputPanel = value;
                }
            }
        }

        private bool privateTextPredictionEnabled
        {
            get
            {
                // With no Inputbox, prediction reads as on. The same holds for
                // MatchSystemLanguageDirection below.
                return inputFieldBasePreset.Inputbox != null ? inputFieldBasePreset.Inputbox.TextPredictionEnabled : true;
            }
            set
            {
                if (inputFieldBasePreset.Inputbox != null)
                {
                    inputFieldBasePreset.Inputbox.TextPredictionEnabled = value;
                }
            }
        }

        /// <summary>
        /// There is no getter. Every set sends the data to the keyboard at once, the same as
        /// SendSpecificDataToInputPanel.
        /// </summary>
        private string privateInputPanelUserData
        {
            set
            {
                inputFieldBasePreset.Inputbox?.SendSpecificDataToInputPanel(value);
            }
        }

        private HorizontalAlignment privateHorizontalAlignment
        {
            get
            {
                return inputFieldBasePreset.Inputbox != null ? inputFieldBasePreset.Inputbox.HorizontalAlignment : HorizontalAlignment.Begin;
            }
            set
            {
                if (inputFieldBasePreset.Inputbox != null)
                {
                    inputFieldBasePreset.Inputbox.HorizontalAlignment = value;
                }
            }
        }

        private bool privateMatchSystemLanguageDirection
        {
            get
            {
                return inputFieldBasePreset.Inputbox != null ? inputFieldBasePreset.Inputbox.MatchSystemLanguageDirection : true;
            }
            set
            {
                if (inputFieldBasePreset.Inputbox != null)
                {
                    inputFieldBasePreset.Inputbox.MatchSystemLanguageDirection = value;
                }
            }
        }

        private int privatePrimaryCursorPosition
        {
            get
            {
                if (inputFieldBasePreset.Inputbox != null)
                {
                    return inputFieldBasePreset.Inputbox.PrimaryCursorPosition;
                }
                else
                {
                    // With no Inputbox, the cursor reads as position 0.
                    return 0;
                }
            }
            set
            {
                if (inputFieldBasePreset.Inputbox != null)
                {
                    inputFieldBasePreset.Inputbox.PrimaryCursorPosition = value;
                }
            }
        }

        private List<ComponentBase> privateWindowTouchExcludingArea
        {
            get { return itemList; }
            set
            {
                // Setting replaces the whole list. Null leaves the list empty, so every outside
                // touch hides the keyboard. The getter hands out the internal list, so changes
                // made to it apply directly.
                itemList?.Clear();
                if (value == null)
                {
                    return;
                }

                foreach (var item in value)
                {
                    itemList?.Add(item);
                }
            }
        }

        private Aligns privateRootLayoutAlignment
        {
            set
            {
                // Same name lookup as the item gap. It is a no-op without a "RootLayout" element.
                var rootLayout = GetElement("RootLayout") as Layout;
                if (rootLayout != null)
                {
                    rootLayout.LayoutParam.Align = value;
                }
            }
        }

        private Dictionary<string, object> privateBackgroundPropertyMap
        {
            set
            {
                if (value == null)
                {
                    return;
                }
                if (inputFieldBasePreset.uiplate != null)
                {
                    foreach (KeyValuePair<string, object> keypair in value)
                    {
                        // As with the label map, keys uiplate does not accept are removed from the
                        // caller's dictionary before SetProperty.
                        if (!inputFieldBasePreset.uiplate.CanBeChanged(keypair.Key))
                        {
                            value.Remove(keypair.Key);
                        }
                    }
                    inputFieldBasePreset.uiplate.SetProperty(value);
                }
                }
        }
        /// <summary>
        /// Dispose InputFieldBase
        /// </summary>
        protected override void Dispose(DisposeTypes type)
        {
            // A second Dispose does nothing.
            if (disposed)
            {
                return;
            }
            // Handlers and the touch watch are removed only on explicit disposal. They are removed
            // before base.Dispose so that no Inputbox or window event reaches a half-disposed
            // field.
            if (type == DisposeTypes.Explicit)
            {
                KeyEvent -= OnKeyEvent;
                UnregisterInterceptTouchEvent();
                // Passed by ref so the field is cleared along with the player, and a later
                // PlayAnimation would make a new one.
                DestroyUtility.DestroyFluxAnimationPlayer(ref scaleAnimator);
                // These removals must match the subscriptions in InitializeComponent one for one.
                if (inputFieldBasePreset.Inputbox != null)
                {
                    inputFieldBasePreset.Inputbox.InputBoxFocusChanged -= OnInputBoxFocusChanged;
                    inputFieldBasePreset.Inputbox.InputPanelKey -= OnInputPanelKey;
                    inputFieldBasePreset.Inputbox.TextChanged -= OnTextChanged;
                    inputFieldBasePreset.Inputbox.MaxLengthReached -= OnMaxLengthReached;
                    inputFieldBasePreset.Inputbox.InputPanelAreaInfoChanged -= OnInputPanelAreaInfoChanged;
                    inputFieldBasePreset.Inputbox.InputPanelVisibilityChanged -= OnInputPanelVisibilityChanged;
                    inputFieldBasePreset.Inputbox.InputPanelSpecificCommandReceived -= OnInputPanelSpecificCommandReceived;
                    inputFieldBasePreset.Inputbox.InputBoxExecute -= OnInputBoxExecute;
                }
                itemList?.Clear();
                // itemList is null after disposal. The touch handler and the
                // WindowTouchExcludingArea setter check for null for this reason.
                itemList = null;
            }

            base.Dispose(type);
            // The preset is dropped for every dispose type, after base.Dispose has run. Members
            // that use it must not be called after disposal.
            inputFieldBasePreset = null;
        }

        /// <summary>
        /// Gets <see cref="InputBox"/>
        /// </summary>
        protected InputBox GetInputBox()
        {
            return inputFieldBasePreset.Inputbox;
        }

        /// <summary>
        /// These colors live on the inner Inputbox. They read as null and ignore sets when it is
        /// missing.
        /// </summary>
        internal Tizen.NUI.Color InputTextColor
        {
            get { return GetInputBox()?.InputTextColor; }
            set
            {
                var inputBox = GetInputBox();
                if (inputBox != null)
                {
                    inputBox.InputTextColor = value;
                }
            }
        }
        internal Tizen.NUI.Color HintTextColor
        {
            get { return GetInputBox()?.HintTextColor; }
            set
            {
                var inputBox = GetInputBox();
                if (inputBox != null)
                {
                    inputBox.HintTextColor = value;
                }
            }
        }
        internal Tizen.NUI.Color CursorColorInternal
        {
            get { return GetInputBox()?.CursorColor; }
            set
            {
                var inputBox = GetInputBox();
                if (inputBox != null)
                {
                    inputBox.CursorColor = value;
                }
            }
        }

        internal override Tizen.NUI.Color GetPlaneColor()
        {
            return this.BackgroundColor;
        }

        /// <summary>
        /// The plane color goes to uiplate. GetPlaneColor instead returns this view's
        /// BackgroundColor, so the two can differ.
        /// </summary>
        internal override void SetPlaneColor(Tizen.NUI.Color color)
        {
            if (inputFieldBasePreset?.uiplate != null)
            {
                inputFieldBasePreset.uiplate.PlaneColorInternal = color;
            }
        }

         /// <summary>
         /// Wires the inner Inputbox events to this component's forwarders. Dispose removes exactly
         /// this set, so any handler added here must also be removed there. Theme colors are
         /// applied after the wiring, and only when the preset has the expected type.
         /// </summary>
         internal override void InitializeComponent(PresetBase preset)
        {
            inputFieldBasePreset = preset as CInputFieldBase;
            if (inputFieldBasePreset != null)
            {
                //Should add the itemFromPreset directly
                if (inputFieldBasePreset.Inputbox != null)
                {
                    inputFieldBasePreset.Inputbox.InputBoxFocusChanged += OnInputBoxFocusChanged;
                    inputFieldBasePreset.Inputbox.InputPanelKey += OnInputPanelKey;
                    inputFieldBasePreset.Inputbox.TextChanged += OnTextChanged;
                    inputFieldBasePreset.Inputbox.MaxLengthReached += OnMaxLengthReached;
                    inputFieldBasePreset.Inputbox.InputPanelAreaInfoChanged += OnInputPanelAreaInfoChanged;
                    inputFieldBasePreset.Inputbox.InputPanelVisibilityChanged += OnInputPanelVisibilityChanged;
                    inputFieldBasePreset.Inputbox.InputPanelSpecificCommandReceived += OnInputPanelSpecificCommandReceived;
                    inputFieldBasePreset.Inputbox.InputBoxExecute += OnInputBoxExecute;
                }
                inputFieldBasePreset.InitializeThemeColor(this);
            }
        }

        /// <summary>
        /// A confirm from the inner Inputbox is passed on as this component's execute event.
        /// </summary>
        private void OnInputBoxExecute(object sender, ExecuteEventArgs e)
        {
            FluxLogger.Info("OnInputBoxExecute");
            SendExecuteEvent();
        }

        /// <summary>
        /// Shared by both constructors. It runs after the base constructor, and the preset must
        /// already be set by then. If InitializeComponent did not receive a CInputFieldBase, this
        /// throws, because every other member reads inputFieldBasePreset without a null check.
        /// </summary>
        private void Initialize()
        {
            FluxLogger.Info($"pressName = {presetName}");
            if (inputFieldBasePreset == null)
            {
                throw new ArgumentNullException($"preset was wrong : {preset}");
            }
            //Can't override the key event, because focus is in internal Inputbox
            KeyEvent += OnKeyEvent;

            // Goes through the bindable property, so its propertyChanged callback sets the private
            // field that OnFocusGained and OnKeyEvent read. Automatic mode is therefore the
            // default for every instance.
            EnableChangeStateFromFocusedToSelectedAutomatically = true;
            // Starts with no internal focus move pending.
            isLostFocusCausedByInternalFocusChanged = false;

            // Add specific scale animation action for InputField
            State.AddStateAction(StateUtility.StateAll, StateActionForScale);

            // Touch input is turned on so that touching the field can focus it.
            InputEnabler["Touch"] = true;
        }

        /// <summary>
        /// Runs for every touch on the window while the keyboard is shown. It always returns false,
        /// so the touch still reaches the views under it and this handler only watches. A
        /// primary-button press hides the keyboard unless it lands on this field, its inner text
        /// view or one of the excluded items. A press with no hit view also hides it. Moves and
        /// releases are ignored.
        /// </summary>
        private bool OnWindowInterceptTouchEvent(object source, Window.TouchEventArgs e)
        {
            if (e.Touch.GetMouseButton(0) == MouseButton.Primary && e.Touch.GetState(0) == PointStateType.Down)
            {
                Tizen.NUI.BaseComponents.View hitView = e.Touch.GetHitView(0);
                if (hitView != null)
                {
                    // Touches on the field itself or its inner TextField or TextEditor keep the
                    // keyboard open, so the user can move the cursor without closing the panel.
                    if (hitView == this || hitView == inputFieldBasePreset.Inputbox?.TextField || hitView == inputFieldBasePreset.Inputbox?.TextEditor)
                    {
                        return false;
                    }
                    // The items come from WindowTouchExcludingArea. Only an exact match with the
                    // hit view counts, so a touch on a child of a listed item still hides the
                    // keyboard.
                    if (itemList != null)
                    {
                        foreach (var item in itemList)
                        {
                            if (hitView == item)
                            {
                                return false;
                            }
                        }
                    }
                }
                // Hiding also removes this handler from the window, so the window stops watching
                // touches until the keyboard is shown again.
                HideInputPanel();
            }
            return false;
        }

        /// <summary>
        /// Removes the handler from the window it was last attached to before attaching it again.
        /// Calling ShowInputPanel twice therefore never registers it twice, and if the field has
        /// moved to another window, the old window stops notifying it.
        /// </summary>
        private void RegisterInterceptTouchEvent()
        {
            if (currentWindow != null)
            {
                currentWindow.InterceptTouchEvent -= OnWindowInterceptTouchEvent;
            }
            // Window.Get can return null when the field is not on a window yet. In that case no
            // handler is attached, and touching elsewhere will not hide the keyboard.
            currentWindow = Window.Get(this);
            if (currentWindow != null)
            {
                currentWindow.InterceptTouchEvent += OnWindowInterceptTouchEvent;
            }
        }

        /// <summary>
        /// Clearing currentWindow makes a second call harmless. Dispose relies on this when the
        /// keyboard was never shown.
        /// </summary>
        private void UnregisterInterceptTouchEvent()
        {
            if (currentWindow != null)
            {
                currentWindow.InterceptTouchEvent -= OnWindowInterceptTouchEvent;
                currentWindow = null;
            }
        }

        /// <summary>
        /// Listeners always get the key first. In manual mode, Cancel or Select from the keyboard
        /// then returns focus from the Inputbox to the field, so the user leaves editing. In
        /// automatic mode focus is left where it is.
        /// </summary>
        private void OnInputPanelKey(object sender, string keyName)
        {
            inputPanelKeyEventHander?.Invoke(this, keyName);
            if (keyName == "Cancel" || keyName =="Select")
            {
                if (!enableChangeStateFromFocusedToSelectedAutomatically)
                {
                    FluxLogger.Info($"--- receive the {keyName} , will set focus to the InputField.");
                    Tizen.NUI.FocusManager.Instance.SetCurrentFocusView(this);
                }
            }
        }

        /// <summary>
        /// Text is spoken only when it is not null and TTS is on, and never when the input method
        /// is Password, so typed passwords are not read aloud. Listeners get every change,
        /// including null.
        /// </summary>
        private void OnTextChanged(object sender, string text)
        {
            if (text != null && TTSEnabled)
            {
                //Just to avoid the password read out
                if (InputMethodType != InputBox.InputMethodTypes.Password)
                {
                    TtsService.Instance.Play(text);
                }
            }
            textChangedEventHandler?.Invoke(this, text);
        }
        private void OnMaxLengthReached(object sender, int currentLength)
        {
            maxLengthReachedHandler?.Invoke(this, currentLength);
        }
        private void OnInputPanelAreaInfoChanged(object sender, Rectangle rectangle )
        {
             inputPanelAreaInfoChangedEventHandler?.Invoke( this, rectangle);
        }
        private void OnInputPanelVisibilityChanged(object sender, bool visibility )
        {
            inputPanelVisibilityChangedEventHandler?.Invoke( this, visibility);
        }

        private void OnInputPanelSpecificCommandReceived(object sender, string specificCommand)
        {
            inputPanelSpecificCommandReceivedEventHandler?.Invoke(this, specificCommand);
        }
        /// <summary>
        /// Selected follows the inner Inputbox focus. This drives the state machine and so the
        /// Select_In or Select_Out scale motion in StateActionForScale. The FocusChanged event
        /// reports the Inputbox focus, not the field's own focus.
        /// </summary>
        private void OnInputBoxFocusChanged(object sender, bool isFocused)
        {
            FluxLogger.Info($"--- isFocused = {Convert.ToInt32(isFocused)}");
            Selected = isFocused;

            focusChangedEventHandler?.Invoke(this, isFocused);
         }

        /// <summary>
        /// Subscribed in Initialize instead of overriding the key handler, because key events
        /// arrive here while the field itself holds focus. After focus moves to the Inputbox, keys
        /// go there instead.
        /// </summary>
        private bool OnKeyEvent(object sender, KeyEventArgs e)
        {
            if (e.Key.State == Key.StateType.Down)
            {
                FluxLogger.Info($"--- e.Key.KeyPressedName = {e.Key.KeyPressedName}");
                // Return is consumed (returns true) whenever the field is enabled, even when focus
                // is not moved. That stops Return from reaching other handlers while the field is
                // focused.
                if (e.Key.KeyPressedName == "Return")
                {
                    if (Disabled)
                    {
                        // When disabled, Return is not consumed, so other handlers can still act
                        // on it.
                        return false;
                    }
                    FluxLogger.Info($"--- currentStatus = {State.CurrentState},{nameof(enableChangeStateFromFocusedToSelectedAutomatically)} = {Convert.ToInt32(enableChangeStateFromFocusedToSelectedAutomatically)}");
                    // Only in manual mode does Return move focus into the Inputbox. In automatic
                    // mode this already happened in OnFocusGained.
                    if (IsFocused && !enableChangeStateFromFocusedToSelectedAutomatically)
                    {
                        isLostFocusCausedByInternalFocusChanged = true;
                        Tizen.NUI.FocusManager.Instance.SetCurrentFocusView(inputFieldBasePreset.Inputbox);
                    }
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Registered for every state change. In LimitedPointing mode no scale motion is played.
        /// Focus changes are checked before selection changes. For example, a change that both
        /// gains Focused and gains Selected plays only FocusIn_01. A change that keeps focus and
        /// only gains selection plays Select_In.
        /// </summary>
        private void StateActionForScale(string from, string to)
        {
            if (UIConfig.SupportPointingMode == UIConfig.PointingMode.LimitedPointing)
            {
                return;
            }
            // State names are matched with Contains, so combined state names count as both Focused
            // and Selected.
            bool fromSelected = from.Contains(StateUtility.Selected);
            bool toSelected = to.Contains(StateUtility.Selected);
            bool fromFocus = from.Contains(StateUtility.Focused);
            bool toFocus = to.Contains(StateUtility.Focused);
            MotionTypes? motionType = null;
            if (!fromFocus && toFocus)
            {
                motionType = MotionTypes.FocusIn_01;
            }
            else if (fromFocus && !toFocus)
            {
                motionType = MotionTypes.FocusOut_01;
            }
            else if (!fromSelected && toSelected)
            {
                motionType = MotionTypes.Select_In;
            }
            else if (fromSelected && !toSelected)
            {
                motionType = MotionTypes.Select_Out;
            }

            // When neither focus nor selection changed, nothing is played and a running motion
            // keeps going.
            if (motionType.HasValue)
            {
                PlayAnimation(motionType.Value);
            }
        }

        /// <summary>
        /// Without InputBoxRootLayout there is nothing to scale, and the player is not even
        /// created.
        /// </summary>
        private void PlayAnimation(MotionTypes motionType)
        {
            if (inputFieldBasePreset.InputBoxRootLayout == null)
            {
                return;
            }
            if (scaleAnimator == null)
            {
                scaleAnimator = new FluxAnimationPlayer();
            }

            // A running motion is cancelled before the player is reused, so a quick focus-in then
            // select-in does not leave two scale animations fighting over the same target.
            scaleAnimator.Reset(FluxAnimationPlayer.EndActions.Cancel);
            scaleAnimator.MotionType = motionType;
            if (motionType == MotionTypes.Select_In)
            {
                // Select_In scales the inner layout in x and y to SelectedScaleValue, which is
                // 1.04 unless changed. For a 400 by 80 box that gives about 416 by 83.2. z stays
                // at SCALE_ORIGINAL.
                scaleAnimator.AnimateTo(inputFieldBasePreset.InputBoxRootLayout, "Scale",  new Vector3(SelectedScaleValue, SelectedScaleValue, Constant.SCALE_ORIGINAL));
                scaleAnimator.Play();
            }
            else if (motionType == MotionTypes.FocusIn_01)
            {
                // FocusIn_01 uses FocusedScaleValue, which starts at Constant.SCALE_FOCUS_IN.
                scaleAnimator.AnimateTo(inputFieldBasePreset.InputBoxRootLayout, "Scale",  new Vector3(FocusedScaleValue, FocusedScaleValue, Constant.SCALE_ORIGINAL));
                scaleAnimator.Play();
            }
            else
            {
                // FocusOut_01 and Select_Out are played by motion type only, without an explicit
                // target scale.
                scaleAnimator.Play(inputFieldBasePreset.InputBoxRootLayout);
            }
        }

        #region BindableProperty

        /// <summary>
        /// Identifies the <see cref="AutoCapitalType"/> property.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty AutoCapitalTypeProperty = BindableProperty.Create(nameof(AutoCapitalType), typeof(InputBox.AutoCapitalTypes),
            typeof(InputFieldBase), default(InputBox.AutoCapitalTypes), propertyChanged:
            (bindable, oldValue, newValue) =>
            {
                // Every bindable property follows the same pattern. propertyChanged pushes the new
                // value into the matching private property, and where present, defaultValueCreator
                // reads it back from the inner part. The value a property reports before any set
                // therefore comes from the preset, not from the default given here.
                InputFieldBase obj = (InputFieldBase) bindable;
                obj.privateAutoCapitalType = (InputBox.AutoCapitalTypes)newValue;
            },
            defaultValueCreator:
            (bindable) =>
            {
                InputFieldBase obj = (InputFieldBase) bindable;
                return obj.privateAutoCapitalType;
            });

        /// <summary>
        /// Identifies the <see cref="InputMethodType"/> property.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
            public static readonly BindableProperty InputMethodTypeProperty = BindableProperty.Create(nameof(InputMethodType), typeof(InputBox.InputMethodTypes),
                typeof(InputFieldBase), default(InputBox.InputMethodTypes), propertyChanged:
                (bindable, oldValue, newValue) =>
                {
                    InputFieldBase obj = (InputFieldBase) bindable;
                    obj.privateInputMethodType = (InputBox.InputMethodTypes)newValue;
                },
                defaultValueCreator:
                (bindable) =>
                {
                    InputFieldBase obj = (InputFieldBase) bindable;
                    return obj.privateInputMethodType;
                });

            /// <summary>
            /// Identifies the <see cref="ActionButton"/> property.
            /// </summary>
            [EditorBrowsable(EditorBrowsableState.Never)]
            public static readonly BindableProperty ActionButtonProperty = BindableProperty.Create(nameof(ActionButton), typeof(ActionButtonTitleType),
                typeof(InputFieldBase), default(ActionButtonTitleType), propertyChanged:
                (bindable, oldValue, newValue) =>
                {
                    InputFieldBase obj = (InputFieldBase) bindable;
                    obj.privateActionButton = (ActionButtonTitleType)newValue;
                },
                defaultValueCreator:
                (bindable) =>
                {
                    InputFieldBase obj = (InputFieldBase) bindable;
                    return obj.privateActionButton;
                });

            /// <summary>
            /// Identifies the <see cref="ShowPasswordEnabled"/> property.
            /// </summary>
            [EditorBrowsable(EditorBrowsableState.Never)]
            public static readonly BindableProperty ShowPasswordEnabledProperty = BindableProperty.Create(nameof(ShowPasswordEnabled), typeof(bool),
                typeof(InputFieldBase), default(bool), propertyChanged:
                (bindable, oldValue, newValue) =>
                {
                    InputFieldBase obj = (InputFieldBase) bindable;
                    obj.privateShowPasswordEnabled = (bool)newValue;
                },
                defaultValueCreator:
                (bindable) =>
                {
                    InputFieldBase obj = (InputFieldBase) bindable;
                    return obj.privateShowPasswordEnabled;
                });

            /// <summary>
            /// Identifies the <see cref="MaximumInputtedTextLength"/> property.
            /// </summary>
            [EditorBrowsable(EditorBrowsableState.Never)]
            public static readonly BindableProperty MaximumInputtedTextLengthProperty = BindableProperty.Create(nameof(MaximumInputtedTextLength), typeof(int),
                typeof(InputFieldBase), default(int), propertyChanged:
                (bindable, oldValue, newValue) =>
                {
                    InputFieldBase obj = (InputFieldBase) bindable;
                    obj.privateMaximumInputtedTextLength = (int)newValue;
                },
                defaultValueCreator:
                (bindable) =>
                {
                    InputFieldBase obj = (InputFieldBase) bindable;
                    return obj.privateMaximumInputtedTextLength;
                });

            /// <summary>
            /// Identifies the <see cref="IconUnitSize"/> property.
            /// </summary>
            [EditorBrowsable(EditorBrowsableState.Never)]
            public static readonly BindableProperty IconUnitSizeProperty = BindableProperty.Create(nameof(IconUnitSize), typeof(UnitSize),
                typeof(InputFieldBase), default(UnitSize), propertyChanged:
                (bindable, oldValue, newValue) =>
                {
                    InputFieldBase obj = (InputFieldBase)bindable;
                    obj.privateIconUnitSize = (UnitSize)newValue;
                },
                defaultValueCreator:
                (bindable) =>
                {
                    InputFieldBase obj = (InputFieldBase)bindable;
                    return obj.privateIconUnitSize;
                });

            /// <summary>
            /// Identifies the <see cref="IconResourceURL"/> property.
            /// </summary>
            [EditorBrowsable(EditorBrowsableState.Never)]
            public static readonly BindableProperty IconResourceURLProperty = BindableProperty.Create(nameof(IconResourceURL), typeof(string),
                typeof(InputFieldBase), default(string), propertyChanged:
                (bindable, oldValue, newValue) =>
                {
                    InputFieldBase obj = (InputFieldBase)bindable;
                    obj.privateIconResourceURL = (string)newValue;
                },
                defaultValueCreator:
                (bindable) =>
                {
                    InputFieldBase obj = (InputFieldBase)bindable;
                    return obj.privateIconResourceURL;
                });

            /// <summary>
            /// Identifies the <see cref="Text"/> property.
            /// </summary>
            [EditorBrowsable(EditorBrowsableState.Never)]
            public static readonly BindableProperty TextProperty = BindableProperty.Create(nameof(Text), typeof(
                string), typeof(InputFieldBase), default(string), propertyChanged: (bindable, oldValue, newValue) =>
                    {
                        InputFieldBase obj = (InputFieldBase)bindable;
                        obj.privateText = (string)newValue;
                    },
                    defaultValueCreator:
                    (bindable) =>
                    {
                        InputFieldBase obj = (InputFieldBase)bindable;
                        return obj.privateText;
                    });

            /// <summary>
            /// Identifies the <see cref="HintText"/> property.
            /// </summary>
            [EditorBrowsable(EditorBrowsableState.Never)]
            public static readonly BindableProperty HintTextProperty = BindableProperty.Create(nameof(HintText), typeof(
                string), typeof(InputFieldBase), default(string), propertyChanged:
                    (bindable, oldValue, newValue) =>
                            {
                                InputFieldBase obj = (InputFieldBase)bindable;
                                obj.privateHintText = (string) newValue;
                            },
                    defaultValueCreator:
                    (bindable) =>
                    {
                        InputFieldBase obj = (InputFieldBase)bindable;
                        return obj.privateHintText;
                    });

            /// <summary>
            /// Identifies the <see cref="HintTextPointSize"/> property.
            /// </summary>
            [EditorBrowsable(EditorBrowsableState.Never)]
            public static readonly BindableProperty HintTextPointSizeProperty = BindableProperty.Create(nameof(HintTextPointSize), typeof(float),
                typeof(InputFieldBase), default(float), propertyChanged:
                (bindable, oldValue, newValue) =>
                {
                    InputFieldBase obj = (InputFieldBase) bindable;
                    obj.privateHintTextPointSize = (float)newValue;
                },
                defaultValueCreator:
                (bindable) =>
                {
                    InputFieldBase obj = (InputFieldBase) bindable;
                    return obj.privateHintTextPointSize;
                });

            /// <summary>
            /// Identifies the <see cref="InputTextPointSize"/> property.
            /// </summary>
            [EditorBrowsable(EditorBrowsableState.Never)]
            public static readonly BindableProperty InputTextPointSizeProperty = BindableProperty.Create(nameof(InputTextPointSize), typeof(float),
                typeof(InputFieldBase), default(float), propertyChanged:
                (bindable, oldValue, newValue) =>
                {
                    InputFieldBase obj = (InputFieldBase) bindable;
                    obj.privateInputTextPointSize = (float)newValue;
                },
                defaultValueCreator:
                (bindable) =>
                {
                    InputFieldBase obj = (InputFieldBase) bindable;
                    return obj.privateInputTextPointSize;
                });

            /// <summary>
            /// Identifies the <see cref="LabelText"/> property.
            /// </summary>
            [EditorBrowsable(EditorBrowsableState.Never)]
            public static readonly BindableProperty LabelTextProperty = BindableProperty.Create(nameof(LabelText), typeof(
                string), typeof(InputFieldBase), default(string), propertyChanged: (bindable, oldValue, newValue) =>
                    {
                        InputFieldBase obj = (InputFieldBase)bindable;
                        obj.privateLabelText = (string)newValue;
                    },
                    defaultValueCreator:
                    (bindable) =>
                    {
                        InputFieldBase obj = (InputFieldBase)bindable;
                        return obj.privateLabelText;
                    });

            /// <summary>
            /// Identifies the <see cref="StateLabelEnabled"/> property.
            /// </summary>
            [EditorBrowsable(EditorBrowsableState.Never)]
            public static readonly BindableProperty StateLabelEnabledProperty = BindableProperty.Create(nameof(StateLabelEnabled), typeof(bool),
                typeof(InputFieldBase), default(bool), propertyChanged:
                (bindable, oldValue, newValue) =>
                {
                    InputFieldBase obj = (InputFieldBase) bindable;
                    obj.privateStateLabelEnabled = (bool)newValue;
                },
                defaultValueCreator:
                (bindable) =>
                {
                    InputFieldBase obj = (InputFieldBase) bindable;
                    return obj.privateStateLabelEnabled;
                });

            /// <summary>
            /// Identifies the <see cref="LabelPropertyMap"/> property.
            /// </summary>
            [EditorBrowsable(EditorBrowsableState.Never)]
            public static readonly BindableProperty LabelPropertyMapProperty = BindableProperty.Create(nameof(LabelPropertyMap),
                typeof(Dictionary<string, object>), typeof(InputFieldBase),
                default(Dictionary<string, object>), propertyChanged:
                (bindable, oldValue, newValue) =>
                {
                    InputFieldBase obj = (InputFieldBase) bindable;
                    // This property has no defaultValueCreator, because the private map has no
                    // getter. Reading it returns null until it is set, and after a set it returns
                    // the same dictionary, with any keys the label refused removed.
                    obj.privateLabelPropertyMap = (Dictionary<string, object>) newValue;
                });

            /// <summary>
            /// Identifies the <see cref="InputIconPropertyMap"/> property.
            /// </summary>
            [EditorBrowsable(EditorBrowsableState.Never)]
            public static readonly BindableProperty InputIconPropertyMapProperty = BindableProperty.Create(nameof(InputIconPropertyMap),
                typeof(Dictionary<string, object>), typeof(InputFieldBase),
                default(Dictionary<string, object>), propertyChanged:
                (bindable, oldValue, newValue) =>
                {
                    InputFieldBase obj = (InputFieldBase) bindable;
                    obj.privateInputIconPropertyMap = (Dictionary<string, object>) newValue;
                });

            /// <summary>
            /// Identifies the <see cref="RootLayoutItemGap"/> property
            /// </summary>
            [EditorBrowsable(EditorBrowsableState.Never)]
            public static readonly BindableProperty RootLayoutItemGapProperty = BindableProperty.Create(nameof(RootLayoutItemGap),
                typeof(int), typeof(InputFieldBase),
                default(int), propertyChanged:
                (bindable, oldValue, newValue) =>
                {
                    InputFieldBase obj = (InputFieldBase) bindable;
                    obj.privateRootLayoutItemGap = (int) newValue;
                });

            /// <summary>
            /// Identifies the <see cref="MainInfoAreaAlignment"/> property
            /// </summary>
            [EditorBrowsable(EditorBrowsableState.Never)]
            public static readonly BindableProperty MainInfoAreaAlignmentProperty =
                BindableProperty.Create(nameof(MainInfoAreaAlignment),
                typeof(Aligns), typeof(InputFieldBase),
                default(Aligns), propertyChanged:
                (bindable, oldValue, newValue) =>
                {
                    InputFieldBase obj = (InputFieldBase) bindable;
                    obj.privateMainInfoAreaAlignment = (Aligns) newValue;
                });

            /// <summary>
            /// Identifies the <see cref="MainInfoAreaItemGap"/> property
            /// </summary>
            [EditorBrowsable(EditorBrowsableState.Never)]
            public static readonly BindableProperty MainInfoAreaItemGapProperty = BindableProperty.Create(nameof(MainInfoAreaItemGap),
                typeof(int), typeof(InputFieldBase),
                default(int), propertyChanged:
                (bindable, oldValue, newValue) =>
                {
                    InputFieldBase obj = (InputFieldBase) bindable;
                    obj.privateMainInfoAreaItemGap = (int) newValue;
                });
            /// <summary>
            /// Identifies the <see cref="EnableChangeStateFromFocusedToSelectedAutomatically"/> property
            /// </summary>
            [EditorBrowsable(EditorBrowsableState.Never)]
            public static readonly BindableProperty EnableChangeStateFromFocusedToSelectedAutomaticallyProperty = BindableProperty.Create(nameof(EnableChangeStateFromFocusedToSelectedAutomatically),
                typeof(bool),
                typeof(InputFieldBase), default(bool),
                propertyChanged: (bindable, oldValue, newValue) =>
                {
                    InputFieldBase obj = (InputFieldBase)bindable;
                    obj.privateEnableChangeStateFromFocusedToSelectedAutomatically = (bool)newValue;
                },
                defaultValueCreator:
                (bindable) =>
                {
                    InputFieldBase obj = (InputFieldBase)bindable;
                    return obj.privateEnableChangeStateFromFocusedToSelectedAutomatically;
                });

            /// <summary>
            /// Identifies the <see cref="StateEnableAutoInputPanel"/> property.
            /// </summary>
            [EditorBrowsable(EditorBrowsableState.Never)]
            public static readonly BindableProperty StateEnableAutoInputPanelProperty = BindableProperty.Create(nameof(StateEnableAutoInputPanel),
                typeof(bool), typeof(InputFieldBase), default(
                    bool), propertyChanged:
                (bindable, oldValue, newValue) =>
                {
                    InputFieldBase obj = (InputFieldBase) bindable;
                    obj.privateStateEnableAutoInputPanel = (bool)newValue;
                },
                defaultValueCreator:
                (bindable) =>
                {
                    InputFieldBase obj = (InputFieldBase) bindable;
                    return obj.privateStateEnableAutoInputPanel;
                });

            /// <summary>
            /// Identifies the <see cref="TextPredictionEnabled"/> property.
            /// </summary>
            [EditorBrowsable(EditorBrowsableState.Never)]
            public static readonly BindableProperty TextPredictionEnabledProperty = BindableProperty.Create(nameof(TextPredictionEnabled),
                typeof(bool), typeof(InputFieldBase), default(
                    bool), propertyChanged:
                (bindable, oldValue, newValue) =>
                {
                    InputFieldBase obj = (InputFieldBase) bindable;
                    obj.privateTextPredictionEnabled = (bool)newValue;
                },
                defaultValueCreator:
                (bindable) =>
                {
                    InputFieldBase obj = (InputFieldBase) bindable;
                    return obj.privateTextPredictionEnabled;
                });

            /// <summary>
            /// Identifies the <see cref="InputPanelUserData"/> property.
            /// </summary>
            [EditorBrowsable(EditorBrowsableState.Never)]
            public static readonly BindableProperty InputPanelUserDataProperty =
                BindableProperty.Create(nameof(InputPanelUserData),
                typeof(string), typeof(InputFieldBase), default(
                    string), propertyChanged:
                (bindable, oldValue, newValue) =>
                {
                    InputFieldBase obj = (InputFieldBase) bindable;
                    // Set-only side effect. Setting the same string again does not send it again,
                    // because the binding does not raise propertyChanged for an equal value.
                    obj.privateInputPanelUserData = (string) newValue;
                });

            /// <summary>
            /// Identifies the <see cref="TTSEnabled"/> property.
            /// </summary>
            [EditorBrowsable(EditorBrowsableState.Never)]
            public static readonly BindableProperty TTSEnabledProperty =
                BindableProperty.Create(nameof(TTSEnabled),
                typeof(bool), typeof(InputFieldBase), default(
                    bool), propertyChanged:
                (bindable, oldValue, newValue) =>
                {
                    InputFieldBase obj = (InputFieldBase)bindable;
                    // Unlike most properties here, this stores the value in a field instead of
                    // forwarding it. OnTextChanged reads it through TTSEnabled.
                    obj.privateTTSEnabled = (bool)newValue;
                },
                defaultValueCreator:
                (bindable) =>
                {
                    InputFieldBase obj = (InputFieldBase)bindable;
                    return obj.privateTTSEnabled;
                });

            /// <summary>
            /// Identifies the <see cref="HorizontalAlignment"/> property.
            /// </summary>
            [EditorBrowsable(EditorBrowsableState.Never)]
            public static readonly BindableProperty HorizontalAlignmentProperty = BindableProperty.Create(nameof(
                    HorizontalAlignment),
                typeof(HorizontalAlignment), typeof(InputFieldBase), default(
                    HorizontalAlignment), propertyChanged:
                (bindable, oldValue, newValue) =>
                {
                    InputFieldBase obj = (InputFieldBase)bindable;
                    obj.privateHorizontalAlignment = (HorizontalAlignment)newValue;
                },
                defaultValueCreator:
                (bindable) =>
                {
                    InputFieldBase obj = (InputFieldBase)bindable;
                    return obj.privateHorizontalAlignment;
                });

            /// <summary>
            /// Identifies the <see cref="MatchSystemLanguageDirection"/> property.
            /// </summary>
            [EditorBrowsable(EditorBrowsableState.Never)]
            public static readonly BindableProperty MatchSystemLanguageDirectionProperty = BindableProperty.Create(nameof(
                    MatchSystemLanguageDirection),
                typeof(bool), typeof(InputFieldBase), default(
                    bool), propertyChanged:
                (bindable, oldValue, newValue) =>
                {
                    InputFieldBase obj = (InputFieldBase) bindable;
                    obj.privateMatchSystemLanguageDirection = (bool)newValue;
                },
                defaultValueCreator:
                (bindable) =>
                {
                    InputFieldBase obj = (InputFieldBase) bindable;
                    return obj.privateMatchSystemLanguageDirection;
                });

        /// <summary>
        /// Identifies the <see cref="PrimaryCursorPosition"/> property.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty PrimaryCursorPositionProperty =
            BindableProperty.Create(nameof(PrimaryCursorPosition),
            typeof(int), typeof(InputFieldBase),
            default(int), propertyChanged:
            (bindable, oldValue, newValue) =>
            {
                InputFieldBase obj = (InputFieldBase) bindable;
                // The Inputbox decides whether a position is in range. The bound value is stored
                // before that, so it can differ from the real cursor position.
                obj.privatePrimaryCursorPosition = (int) newValue;
            },
            defaultValueCreator:
            (bindable) =>
            {
                InputFieldBase obj = (InputFieldBase) bindable;
                return obj.privatePrimaryCursorPosition;
            });

        /// <summary>
        /// Identifies the <see cref="InputFilter"/> property.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty InputFilterProperty = BindableProperty.Create(
            nameof(InputFilter), typeof(InputFilter), typeof(InputFieldBase),
            default(InputFilter), propertyChanged:
            (bindable, oldValue, newValue) =>
            {
                InputFieldBase obj = (InputFieldBase) bindable;
                // Set-only. The filter is handed to the Inputbox and not kept here.
                obj.privateInputFilter = (InputFilter) newValue;
            });

        /// <summary>
        /// Identifies the <see cref="WindowTouchExcludingArea"/> property.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty WindowTouchExcludingAreaProperty = BindableProperty.Create(nameof(WindowTouchExcludingArea),
            typeof(List<ComponentBase>), typeof(InputFieldBase), default(List<ComponentBase>), propertyChanged:
            (bindable, oldValue, newValue) =>
            {
                InputFieldBase obj = (InputFieldBase)bindable;
                // The new list is copied into itemList. The default comes from the internal list,
                // so reading before any set returns that empty list, not null.
                obj.privateWindowTouchExcludingArea = (List<ComponentBase>)newValue;
            },
            defaultValueCreator:
            (bindable) =>
            {
                InputFieldBase obj = (InputFieldBase)bindable;
                return obj.privateWindowTouchExcludingArea;
            });

        /// <summary>
        /// Identifies the <see cref="RootLayoutAlignment"/> property.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty RootLayoutAlignmentProperty = BindableProperty.Create(nameof(
            RootLayoutAlignment), typeof(Aligns),
            typeof(InputFieldBase), default(Aligns), propertyChanged:
            (bindable, oldValue, newValue) =>
            {
                InputFieldBase obj = (InputFieldBase)bindable;
                obj.privateRootLayoutAlignment = (Aligns)newValue;
            });

        /// <summary>
        /// Identifies the <see cref="BackgroundPropertyMap"/> property.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty BackgroundPropertyMapProperty = BindableProperty.Create(
            nameof(BackgroundPropertyMap), typeof(Dictionary<string, object>),
            typeof(InputFieldBase), default(Dictionary<string, object>),
            propertyChanged: (bindable, oldValue, newValue) =>
            {
                InputFieldBase obj = (InputFieldBase) bindable;
                obj.privateBackgroundPropertyMap = (Dictionary<string, object>) newValue;
            });
        #endregion //BindableProperty
    }
}
