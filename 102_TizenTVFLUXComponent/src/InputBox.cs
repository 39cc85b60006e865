extern alias TVSystem;
using System;
using System.Runtime.InteropServices;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.NUI.Binding;

namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// InputBox is a component that wrap NUI.BaseComponent.TextField and NUI.BaseComponent.TextEditor,
    ///  supply some attri&methods for operating TextField&TextEditor simply.
    /// 
    /// All APIs of this class are only used by InputField component itself currently,
    ///  isn't provided to developer for using directly, and suggest developer to use InputField instead,
    ///  hence, all the APIs are declared internally.
    /// 
    /// Prompt: process UI via Text&Hint(PlaceHolderText) instead of TextField.Text&HintText!!!
    /// </summary>
    public class InputBox : Component
    {
        /// <summary>
        /// This enumeration of InputMethodTypes for auto capital type.
        /// </summary>
        public enum AutoCapitalTypes
        {
            /// <summary>
            /// For NORMAL.
            /// </summary>
            None,

            /// <summary>
            /// Only first character of each word capitalized.
            /// </summary>
            Word,

            /// <summary>
            /// Only first character of sentence capitalized.
            /// </summary>
            Sentence,

            /// <summary>
            /// All characters are capitalized.
            /// </summary>
            AllCharacter,

        };

        /// <summary>
        /// This enumeration of InputMethodTypes for input method panel.
        /// </summary>
        public enum InputMethodTypes
        {
            /// <summary>
            /// Normal will open Alphabet for input.
            /// </summary>
            Normal,

            /// <summary>
            /// Password will open Alphabet for input and bullet to hide the text.
            /// </summary>
            Password,

            /// <summary>
            /// URL will open URL Alphabet for input.
            /// </summary>
            URL,

            /// <summary>
            /// Email will open E-mail Alphabet for input.
            /// </summary>
            Email,

            /// <summary>
            /// ENGLIGH input only. (Only Keypad non-floating IMEs.)
            /// </summary>
            SpecificLanguage_English,

            /// <summary>
            /// Hardware input.
            /// </summary>
            Number,
            // Names the home presentation (072 with 011's src/CoBA) uses.
            Text = Normal,
        };

        private TapGestureDetector tapGestureDetector = null;

        //EventHandler for explicit InputBox flow: OnInputBoxTapped -> InputField.OnExecuteTriggered.
        private EventHandler<ExecuteEventArgs> inputBoxExecuteEventHandler;
        private TextField textField = null;
        private TextEditor textEditor = null;
        private InputMethodContext imf = null;

        //Local event handler for InputField.
        private EventHandler<bool> inputBoxFocusChanged;
        private EventHandler<string> inputPanelKeyEvent;
        private EventHandler<string> textChangedEventHandler;
        private EventHandler<int> maxLengthReachedHandler;
        private EventHandler<Rectangle> inputPanelAreaInfoChangedEventHandler;
        private EventHandler<bool> inputPanelVisibilityChangedEventHandler;
        private EventHandler<string> inputPanelSpecificCommandReceivedEventHandler;

        //Current property values: avoiding redundant in settings.
        private AutoCapitalTypes autoCapitalType;
        private InputMethodTypes inputMethodType;
        private NUI.InputMethod.ActionButtonTitleType actionButtonTitletype;
        private bool enableAutoInputPanel;
        private bool showPasswordEnabled;
        private float hintTextPointSize;
        private float inputTextPointSize;

        //for password state(normal mode,show password mode): configr from vconf
        private TVSystem::Tizen.TV.System.Vconf.VconfCallBack passwordConfigChangedCallback;

        /// <summary>
        /// Create InputBox
        /// </summary>
        /// <param name="isSingleLine">Change this paramater to false will host TextEditor(which support MultiLine), else host TextField(Single Line)</param>
        internal InputBox(bool isSingleLine = true)
        {
            Initialize(isSingleLine);
        }

        #region overrides

        protected override void Dispose(DisposeTypes type)
        {
            if (disposed)
            {
                return;
            }

            if (type == DisposeTypes.Explicit)
            {
                // Release your own managed resources here.
                // You should release all of your own disposable objects here.
                tapGestureDetector.Detected -= OnInputBoxTapped;
                tapGestureDetector.DetachAll();
                tapGestureDetector.Dispose();
                tapGestureDetector = null;

                //remove subscribe for vconf
                TVSystem::Tizen.TV.System.Vconf.IgnoreKeyChanged("memory/elementary/password/config", passwordConfigChangedCallback);
                passwordConfigChangedCallback = null;

                // Release imf
                imf.StatusChanged -= OnInputPanelVisibilityChanged;
                imf.EventReceived -= OnInputPanelEventReceived;
                imf.Resized -= OnInputPanelAreaChanged;
                // Only the handlers are removed from imf. The context itself belongs to the hosted
                // view, which is destroyed below.
                imf = null;

                // Release textfield
                if (textField != null)
                {
                    textField.FocusGained -= OnFocusGained;
                    textField.FocusLost -= OnFocusLost;
                    textField.TextChanged -= OnTextChangedSingleLine;
                    textField.KeyEvent -= OnKeyEvent;
                    textField.MaxLengthReached -= OnMaxLengthReached;
                    // Every handler added in Initialize is removed before the view is destroyed.
                    // The TextField also has MaxLengthReached, which the TextEditor branch never
                    // subscribed.
                    DestroyUtility.DestroyView(ref textField);
                }

                // Release textEditor
                if (textEditor != null)
                {
                    textEditor.FocusGained -= OnFocusGained;
                    textEditor.FocusLost -= OnFocusLost;
                    textEditor.TextChanged -= OnTextChangedMultiLine;
                    textEditor.KeyEvent -= OnKeyEvent;
                    DestroyUtility.DestroyView(ref textEditor);
                }
            }

            // Runs for every dispose type. The managed release above happens only on an explicit
            // dispose.
            base.Dispose(type);
        }

        public override void OnFocusLost()
        {
            // Only logged here. The InputField hears about focus changes through the hosted view's
            // FocusLost handler instead.
            FluxLogger.Fatal(" ----- the InputBox lost focus -----");
        }

        public override void OnFocusGained()
        {
            FluxLogger.Fatal(" ----- the InputBox gained focus, will transfer the focus to NUI.BaseComponent.TextField/TextEditor -----");
            if (textField != null)
            {
                // The container itself never keeps focus. Key input goes to the hosted view, and
                // OnFocusGained below then reports the change to the InputField.
                FocusManager.Instance.SetCurrentFocusView(textField);
            }
            else if (textEditor != null)
            {
                FocusManager.Instance.SetCurrentFocusView(textEditor);
            }
        }
        #endregion overrides

        #region internal methods

        /// <summary>
        /// Show ImfPanel.
        /// No recommendation: Please control IMF in the framework.
        /// </summary>
        /// <param name="position">X & Y of floating IME box.</param>
        internal void ShowInputPanel(Position2D position = null)
        {
            FluxLogger.Info("show Input panel");
            // The context is activated first, then the optional position and the show request
            // follow, and auto-enable is re-applied last from the cached flag.
            imf.Activate();
            if (position != null)
            {
                // The casts to uint assume non-negative coordinates. A negative X or Y wraps to a
                // very large value.
                uint x = (uint)(position.X);
                uint y = (uint)(position.Y);
                FluxLogger.Info("x:[%d1], y:[%d2]", x, y);
                imf.SetInputPanelPosition(x, y);
            }

            imf.ShowInputPanel();
            // After the panel has been shown once this way, enableAutoInputPanel decides whether
            // later focus changes bring it up on their own.
            imf.AutoEnableInputPanel(enableAutoInputPanel);
        }

        /// <summary>
        /// Hide ImfPanel.
        /// No recommendation: Please control IMF in the framework.
        /// </summary>
        internal void HideInputPanel()
        {
            FluxLogger.Info("hide Input panel");
            // Besides hiding the panel, this turns auto-enable off without changing the cached
            // flag. The next ShowInputPanel restores the flag.
            imf.Deactivate();
            imf.HideInputPanel();
            imf.AutoEnableInputPanel(false);
        }

        /// <summary>
        /// Enable meta key function in KeyPad non-floating IME.
        /// <para>
        /// No recommendation: Please control IMF in the framework.
        /// </para>
        /// </summary>
        /// <param name="enable">Enable/Disable Enter Key.</param>
        /// <param name="key">Key action.</param>
        internal void EnableMetaKeyAtInputPanel(bool enable, InputPanelMetaKey key)
        {
            // Enter is the only meta key this method supports. Done, Cancel and LanguageChanged
            // all reach the default branch and throw.
            switch (key)
            {
                case InputPanelMetaKey.Enter:
                    {
                        imf.SetReturnKeyState(enable);
                        break;
                    }
                default:
                    {
                        // The key name and the message are joined without a space.
                        throw new NotSupportedException(key.ToString() + "is not supported");
                    }
            }
        }

        /// <summary>
        /// Send specific action from framework to application.
        /// <para>
        /// No recommendation: Please control IMF in the framework.
        /// </para>
        /// </summary>
        /// <param name="specificData">The specific action from fw to app.</param>
        internal void SendSpecificDataToInputPanel(string specificData)
        {
            imf.SetInputPanelUserData(specificData);
        }
        #endregion internal methods

        #region internal propertys

        /// <summary>
        /// <list type="number">
        /// <listheader><term><c>Ellipsis</c> getter:</term></listheader>
        /// <item><description>
        /// Returns whether ellipsis will be shown when the text is truncated.
        /// </description></item>
        /// <item><description>
        /// If invoked by InputBox that hosts TextEditor, will throw InvalidOperationException,
        /// cause TextEditor doesn't support Ellipsis.
        /// </description></item>
        /// </list>
        /// <list type="number">
        /// <listheader><term><c>Ellipsis</c> setter:</term></listheader>
        /// <item><description>
        /// Sets whether ellipsis will be shown when the text is trunk.
        /// </description></item>
        /// <item><description>
        /// If invoked by InputBox that hosts TextEditor, setter will throw InvalidOperationException,
        /// cause TextEditor doesn't support Ellipsis.
        /// </description></item>
        /// </list>
        /// </summary>
        public bool Ellipsis
        {
            get
            {
                return (bool)GetValue(EllipsisProperty);
            }
            set
            {
                SetValue(EllipsisProperty, value);
            }
        }

        private bool privateEllipsis
        {
            get
            {
                if (textField != null)
                {
                    return textField.Ellipsis;
                }
                else
                {
                    // Reached whenever no TextField is hosted. In practice that means the
                    // multi-line case, because the constructor always creates exactly one of the
                    // two views.
                    throw new InvalidOperationException("Multiline InputField doesn't support Ellipsis.");
                }
            }
            set
            {
                // The TextField branch applies the value. The TextEditor branch below rejects it,
                // so a multi-line box never accepts an Ellipsis value, even false.
                if (textField != null)
                {
                    textField.Ellipsis = value;
                }
                if (textEditor != null)
                {
                    throw new InvalidOperationException("Multiline InputField doesn't support Ellipsis.");
                }
            }
        }
        #endregion internal propertys

        #region internal events

        //Local event handler for InputField.
        internal event EventHandler<bool> InputBoxFocusChanged
        {
            add
            {
                inputBoxFocusChanged += value;
            }
            remove
            {
                inputBoxFocusChanged -= value;
            }
        }

        //Local event handler for InputField.
        internal event EventHandler<string> InputPanelKey
        {
            add
            {
                inputPanelKeyEvent += value;
            }
            remove
            {
                inputPanelKeyEvent -= value;
            }
        }

        //Local event handler for InputField.
        internal event EventHandler<string> TextChanged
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

        //Local event handler for InputField.
        internal event EventHandler<int> MaxLengthReached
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

        //Local event handler for InputField.
        internal event EventHandler<Rectangle> InputPanelAreaInfoChanged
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

        //Local event handler for InputField.
        internal event EventHandler<bool> InputPanelVisibilityChanged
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

        //Local event handler for InputField.
        internal event EventHandler<string> InputPanelSpecificCommandReceived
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

        //explicit InputBox flow: OnInputBoxTapped -> InputField.OnExecuteTriggered.
        internal event EventHandler<ExecuteEventArgs> InputBoxExecute
        {
            add
            {
                inputBoxExecuteEventHandler += value;
            }
            remove
            {
                inputBoxExecuteEventHandler -= value;
            }
        }
        #endregion  internal events

        #region internal interface methods

        /// <summary>
        /// Whether to follow System Language Direction.
        /// </summary>
        internal bool MatchSystemLanguageDirection
        {
            get
            {
                if (textField != null)
                {
                    return textField.MatchSystemLanguageDirection;
                }
                else if (textEditor != null)
                {
                    return textEditor.MatchSystemLanguageDirection;
                }
                else
                {
                    // Fallbacks used when neither view exists. With the constructor shown, one
                    // view always exists.
                    return true;
                }
            }
            set
            {
                if (textField != null)
                {
                    textField.MatchSystemLanguageDirection = value;
                }
                else if (textEditor != null)
                {
                    textEditor.MatchSystemLanguageDirection = value;
                }
            }

        }

        /// <summary>
        /// The index of the cursor in Text&HintText.
        /// </summary>
        internal int PrimaryCursorPosition
        {
            get
            {
                if (textField != null)
                {
                    return textField.PrimaryCursorPosition;
                }
                else if (textEditor != null)
                {
                    return textEditor.PrimaryCursorPosition;
                }
                else
                {
                    return 0;
                }
            }
            set
            {
                if (textField != null)
                {
                    textField.PrimaryCursorPosition = value;
                }
                else if (textEditor != null)
                {
                    textEditor.PrimaryCursorPosition = value;
                }
            }
        }

        /// <summary>
        /// Sets the horizontal alignment of Text&HintText.
        /// </summary>
        internal HorizontalAlignment HorizontalAlignment
        {
            get
            {
                if (textField != null)
                {
                    return textField.HorizontalAlignment;
                }
                else if (textEditor != null)
                {
                    return textEditor.HorizontalAlignment;
                }
                else
                {
                    return HorizontalAlignment.Begin;
                }
            }
            set
            {
                if (textField != null)
                {
                    textField.HorizontalAlignment = value;
                }
                else if (textEditor != null)
                {
                    textEditor.HorizontalAlignment = value;
                }
            }
        }

        /// <summary>
        /// Sets the color of the Text.
        /// </summary>
        internal Color InputTextColor
        {
            get
            {
                if (textField != null)
                {
                    return textField.TextColor;
                }
                else if (textEditor != null)
                {
                    return textEditor.TextColor;
                }
                else
                {
                    return null;
                }
            }
            set
            {
                if (textField != null)
                {
                    textField.TextColor = value;
                }
                else if (textEditor != null)
                {
                    textEditor.TextColor = value;
                }
            }
        }

        /// <summary>
        /// Sets the color of the HintText.
        /// </summary>
        internal Color HintTextColor
        {
            get
            {
                if (textField != null)
                {
                    return textField.PlaceholderTextColor;
                }
                else if (textEditor != null)
                {
                    return textEditor.PlaceholderTextColor;
                }
                else
                {
                    return null;
                }
            }
            set
            {
                if (textField != null)
                {
                    textField.PlaceholderTextColor = value;
                }
                else if (textEditor != null)
                {
                    textEditor.PlaceholderTextColor = value;
                }
            }
        }

        /// <summary>
        /// Set the color of the Cursor. 
        /// Set the secondaryCursor to the same as primaryCursor, cause InputField dosen't display multiple cursors.
        /// </summary>
        internal Color CursorColor
        {
            get
            {
                if (textField != null)
                {
                    return textField.PrimaryCursorColor;
                }
                else if (textEditor != null)
                {
                    return textEditor.PrimaryCursorColor;
                }
                else
                {
                    return null;
                }
            }
            set
            {
                if (textField != null)
                {
                    textField.PrimaryCursorColor = value;
                    // Both cursors get the same color so that any secondary cursor looks the same
                    // as the primary one.
                    textField.SecondaryCursorColor = value;
                }
                else if (textEditor != null)
                {
                    textEditor.PrimaryCursorColor = value;
                    textEditor.SecondaryCursorColor = value;
                }
            }
        }

        /// <summary>
        /// Sets the text to be displayed.
        /// <para>
        /// Suggest user to use "Text" in processing UI,
        /// because user could change the process for displaying in the near future.
        ///  </para>
        /// </summary>
        internal string Text
        {
            get
            {
                if (textField != null)
                {
                    return textField.Text;
                }
                else if (textEditor != null)
                {
                    return textEditor.Text;
                }
                else
                {
                    return String.Empty;
                }
            }
            set
            {
                if (textField != null)
                {
                    textField.Text = value;
                }
                else if (textEditor != null)
                {
                    textEditor.Text = value;
                }
            }
        }

        /// <summary>
        /// Sets the text to be displayed under HintMode.
        /// <para>
        /// Suggest to use "HintText" in processing UI,
        /// cause we will display the new value in HintMode.
        /// </para>
        /// </summary>
        internal string HintText
        {
            get
            {
                if (textField != null)
                {
                    return textField.PlaceholderText;
                }
                else if (textEditor != null)
                {
                    return textEditor.PlaceholderText;
                }
                else
                {
                    return String.Empty;
                }
            }

            set
            {
                if (textField != null)
                {
                    textField.PlaceholderText = value;
                    // The focused placeholder is set to the same text, so the hint does not change
                    // when the field gains focus. TextEditor has only the unfocused placeholder
                    // here.
                    textField.PlaceholderTextFocused = value;
                }
                else if (textEditor != null)
                {
                    textEditor.PlaceholderText = value;
                }
            }
        }

        /// <summary>
        /// Sets the point size for the text font.
        /// </summary>
        internal float InputTextPointSize
        {
            get
            {
                return inputTextPointSize;
            }
            set
            {
                // The unscaled value is cached; the view receives it multiplied by the display
                // scale factor. For example, 28 at a scale of 1.5 becomes 42.
                inputTextPointSize = value;
                if (textField != null)
                {
                    textField.PointSize = (value * DisplayMetrics.Instance.ScaleFactor);
                }
                else if (textEditor != null)
                {
                    textEditor.PointSize = (value * DisplayMetrics.Instance.ScaleFactor);
                }
            }
        }

        /// <summary>
        /// Sets the auto capital type that you want user to display.
        /// </summary>
        internal AutoCapitalTypes AutoCapitalType
        {
            get
            {
                return autoCapitalType;
            }
            set
            {
                // Applies only to a single-line box. On a TextEditor the value is ignored and the
                // cached type is not updated, so the getter keeps returning the old value.
                if (textField == null)
                {
                    return;
                }
                // Repeating the current value is a no-op. Because of this, the first assignment of
                // the default (Sentence) never reaches the TextField.
                if (autoCapitalType == value)
                {
                    return;
                }


                InputMethod inputMethodSetting = new InputMethod();
                switch (value)
                {
                    case AutoCapitalTypes.None:
                        {
                            inputMethodSetting.AutoCapital = InputMethod.AutoCapitalType.None;
                            break;
                        }
                    case AutoCapitalTypes.Word:
                        {
                            inputMethodSetting.AutoCapital = InputMethod.AutoCapitalType.Word;
                            break;
                        }
                    case AutoCapitalTypes.Sentence:
                        {
                            inputMethodSetting.AutoCapital = InputMethod.AutoCapitalType.Sentence;
                            break;
                        }
                    case AutoCapitalTypes.AllCharacter:
                        {
                            inputMethodSetting.AutoCapital = InputMethod.AutoCapitalType.Allcharacter;
                            break;
                        }
                    default:
                        {
                            inputMethodSetting.AutoCapital = InputMethod.AutoCapitalType.None;
                            break;
                        }
                }

                // The auto-capital entry is sent together with the current panel layout and action button.
                ApplyInputMethodSettings(inputMethodSetting);
                // The cache is updated only after the setting is applied.
                autoCapitalType = value;
            }
        }

        /// <summary>
        /// Set input method type, cause the inputField is protected in the model
        /// </summary>
        internal InputMethodTypes InputMethodType
        {
            get
            {
                return inputMethodType;
            }
            set
            {
                if (textField == null)
                {
                    return;
                }
                if (inputMethodType == value)
                {
                    return;
                }


                InputMethod inputMethodSetting = new InputMethod();
                inputMethodSetting.PanelLayout = GetPanelLayout(value);
                PropertyMap hiddenInputSettings = CreateHiddenInputSettings(value);
                if (value == InputMethodTypes.SpecificLanguage_English)
                {
                    // The English-only request goes to the panel as user data at the
                    // moment the type is set. The panel layout itself stays Normal.
                    SendSpecificDataToInputPanel("action=specific_language_english");
                }

                // You should reset all the input and hidden attriubtes, cause sometimes you change from Password to others
                textField.InputMethodSettings = inputMethodSetting.OutputMap;
                // You must reset the hidden attributes, because they will be clear, when you set InputMethodSettings
                textField.HiddenInputSettings = hiddenInputSettings;
                // The cached type is updated only after both maps are applied. If either
                // assignment throws, a later call with the same value is still applied.
                inputMethodType = value;

                //password to text is display character happen, so reset the text to make sure clear all the character
                textField.Text = textField.Text;
            }
        }

        /// <summary>
        /// Sets the button type of the input method panel.
        /// </summary>
        internal InputMethod.ActionButtonTitleType ActionButton
        {
            get
            {
                return actionButtonTitletype;
            }
            set
            {
                // Ignored on a multi-line box and when the value is unchanged. In both cases the
                // cached value stays as it was.
                if ((value == actionButtonTitletype) || (null == textField))
                {
                    return;
                }
                actionButtonTitletype = value;
                InputMethod inputMethodSetting = new InputMethod();
                inputMethodSetting.ActionButton = actionButtonTitletype;
                // The action button entry is sent together with the current panel layout.
                ApplyInputMethodSettings(inputMethodSetting);
            }
        }

        /// <summary>
        /// Set the useful action type on inputField,
        /// will only work when the inputbox type is password. 
        /// </summary>
        internal bool ShowPasswordEnabled
        {
            get
            {
                return showPasswordEnabled;
            }
            set
            {
                // Ignored unless the type is already Password, so InputMethodType must be set
                // before this. A value set earlier is dropped and not replayed when the type later
                // becomes Password.
                if ((inputMethodType != InputMethodTypes.Password) || (textField == null))
                {
                    return;
                }
                showPasswordEnabled = value;
                // The logged value is 1 for enabled and 0 for disabled.
                FluxLogger.Fatal("showPasswordEnabled = %d1",Convert.ToInt32(showPasswordEnabled));

                //reset the hidden properties
                PropertyMap hiddenInputSettings = new PropertyMap();
                // The map is rebuilt from scratch, so the result reflects both this flag and the
                // current system setting.
                UpdatePropertyMapForPassword(ref hiddenInputSettings);
                textField.HiddenInputSettings = hiddenInputSettings;
                // Re-assigning the same text re-renders it under the new hidden mode, switching
                // already-typed characters between masked and plain.
                textField.Text = textField.Text;

            }
        }

        /// <summary>
        /// Set the input filter.
        /// </summary>
        internal NUI.Text.InputFilter InputFilter
        {
            set
            {
                if (textField != null)
                {
                    // Write-only. The filter goes to whichever view is hosted.
                    textField.SetInputFilter(value);
                }
                else if (textEditor != null)
                {
                    textEditor.SetInputFilter(value);
                }
            }
        }

        /// <summary>
        /// Set the maxlength of inputted text.
        /// </summary>
        internal int MaximumInputtedTextLength
        {
            get
            {
                if (textField != null)
                {
                    return textField.MaxLength;
                }
                else if (textEditor != null)
                {
                    return textEditor.MaxLength;
                }
                else
                {
                    return 0;
                }
            }
            set
            {
                if (textField != null)
                {
                    textField.MaxLength = value;
                }
                else if (textEditor != null)
                {
                    textEditor.MaxLength = value;
                }
            }
        }

        /// <summary>
        /// Set the auto enable State of InputPanel.
        /// </summary>
        internal bool StateEnableAutoInputPanel
        {
            get
            {
                return enableAutoInputPanel;
            }
            set
            {
                enableAutoInputPanel = value;
                FluxLogger.Fatal("enableAutoInputPanel = %d1",Convert.ToInt32(enableAutoInputPanel));
                // Takes effect immediately, unlike the initial value, which waits for
                // ShowInputPanel.
                imf.AutoEnableInputPanel(enableAutoInputPanel);
            }
        }

        /// <summary>
        /// Set the predictive of inputPanel.
        /// </summary>
        internal bool TextPredictionEnabled
        {
            get
            {
                return imf.TextPrediction;
            }
            set
            {
                imf.TextPrediction = value;
            }
        }

        /// <summary>
        /// Sets the point size for the hintxt(PlaceHolder) font.
        /// </summary>
        internal float HintTextPointSize
        {
            get
            {
                return hintTextPointSize;
            }
            set
            {
                // The same scaling applies to the hint: the getter returns the unscaled value, and
                // the placeholder map receives the scaled one.
                hintTextPointSize = value;
                if (textField != null)
                {
                    PropertyMap placeholderMap = new PropertyMap();
                    placeholderMap.Add("pointSize", new PropertyValue(value * DisplayMetrics.Instance.ScaleFactor));
                    textField.Placeholder = placeholderMap;
                }
                if (textEditor != null)
                {
                    PropertyMap placeholderMap = new PropertyMap();
                    placeholderMap.Add("pointSize", new PropertyValue(value * DisplayMetrics.Instance.ScaleFactor));
                    textEditor.Placeholder = placeholderMap;
                }
            }
        }

        /// <summary>
        /// Get the TextField for Fw to do some management to the view.
        /// , like: add to the root container.
        /// </summary>
        internal TextField TextField
        {
            get
            {
                return textField;
            }
        }

        /// <summary>
        /// Get the TextEditor for Fw to do some management to the view.
        /// , like: add to the root container.
        /// </summary>
        internal TextEditor TextEditor
        {
            get
            {
                return textEditor;
            }
        }
        #endregion internal interface methods

        /// <summary>
        /// Bindable backing for Ellipsis. The default value is read from privateEllipsis, so the
        /// first read on an InputBox that hosts a TextEditor throws, the same as a direct read.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty EllipsisProperty = BindableProperty.Create(nameof(Ellipsis), typeof(bool), typeof(InputBox), default(bool), BindingMode.TwoWay,
            propertyChanged: (bindable, oldValue, newValue) =>
            {
                InputBox inputField = (InputBox)bindable;
                // Forwards every bound or set value to the hosted view. A multi-line box throws
                // here instead of storing the value.
                inputField.privateEllipsis = (bool)newValue;
            },
            defaultValueCreator: (bindable) =>
            {
                InputBox inputField = (InputBox)bindable;
                return inputField.privateEllipsis;
            });

        /// <summary>
        /// This enumeration of Input method panel meta key.
        /// </summary>
        public enum InputPanelMetaKey
        {
            /// <summary>
            /// Done(Sets the input method panel meta key to Done)
            /// </summary>
            Done,
            /// <summary>
            /// Cancel(Sets the input method panel meta key to Cancel)
            /// </summary>
            Cancel,
            /// <summary>
            /// Language(Sets the input method panel meta key to Language)
            /// </summary>
            LanguageChanged,
            /// <summary>
            /// Enter(Show 'Enter' to other return key of InputPanel)
            /// </summary>
            Enter
        };

        /// <summary>
        /// Initialize InputField
        /// </summary>
        private void Initialize(bool isSingleLine)
        {
            Focusable = true;
            // The cached defaults must match what the setters compare against. Because
            // autoCapitalType starts as Sentence, assigning Sentence later is skipped and applies
            // no InputMethodSettings.
            this.autoCapitalType = AutoCapitalTypes.Sentence;
            this.inputMethodType = InputMethodTypes.Normal;
            this.actionButtonTitletype = NUI.InputMethod.ActionButtonTitleType.Default;
            // Only the cached value; the IMF itself is switched off further down.
            this.enableAutoInputPanel = true;

            tapGestureDetector = new TapGestureDetector();
            tapGestureDetector.Detected += OnInputBoxTapped;
            // Exactly one of textField or textEditor is created. Every accessor below relies on
            // that by checking textField first and falling back to textEditor.
            if (isSingleLine)
            {
                textField = new TextField()
                {
                    Name = "TextField",
                    MatchSystemLanguageDirection = true,
                    WidthResizePolicy = ResizePolicyType.FillToParent,
                    HeightResizePolicy = ResizePolicyType.FillToParent,
                    HorizontalAlignment = HorizontalAlignment.Begin,
                    VerticalAlignment = VerticalAlignment.Center,
                    CursorWidth = 2,
                    PointSize = Constant.T28 * DisplayMetrics.Instance.ScaleFactor,
                    Ellipsis = false,
                    EnableGrabHandle = false,
                    Focusable = true
                };

                Add(textField);
                imf = textField.GetInputMethodContext();
                textField.FocusGained += OnFocusGained;
                textField.FocusLost += OnFocusLost;

                textField.TextChanged += OnTextChangedSingleLine;
                textField.KeyEvent += OnKeyEvent;
                textField.MaxLengthReached += OnMaxLengthReached;

                // Taps on the hosted view, not on this container, drive OnInputBoxTapped.
                tapGestureDetector.Attach(textField);
            }
            else
            {
                textEditor = new TextEditor()
                {
                    Name = "TextEditor",
                    WidthResizePolicy = ResizePolicyType.FillToParent,
                    HeightResizePolicy = ResizePolicyType.FillToParent,
                    HorizontalAlignment = HorizontalAlignment.Begin,
                    CursorWidth = 2,
                    PointSize = Constant.T28 * DisplayMetrics.Instance.ScaleFactor,
                    EnableGrabHandle = false,
                    Focusable = true
                };
                Add(textEditor);
                imf = textEditor.GetInputMethodContext();
                // Tells the input method that this context edits multi-line text. Only the
                // TextEditor branch does this; the TextField context keeps its single-line
                // default.
                imf.NotifyTextInputMultiLine(true);
                textEditor.FocusGained += OnFocusGained;
                textEditor.FocusLost += OnFocusLost;

                textEditor.TextChanged += OnTextChangedMultiLine;
                textEditor.KeyEvent += OnKeyEvent;

                tapGestureDetector.Attach(textEditor);
            }

            // The panel starts with auto-enable off even though enableAutoInputPanel is true. The
            // cached flag is applied only by ShowInputPanel or by StateEnableAutoInputPanel, so
            // focus alone does not pop up the keyboard.
            imf.AutoEnableInputPanel(false);
            // The three IMF subscriptions are made once, on whichever context the hosted view
            // returned. Dispose removes exactly these three before dropping imf.
            imf.StatusChanged += OnInputPanelVisibilityChanged;
            imf.EventReceived += OnInputPanelEventReceived;
            imf.Resized += OnInputPanelAreaChanged;

            showPasswordEnabled = false;
            this.inputTextPointSize = Constant.T28;
            this.hintTextPointSize = Constant.T28;

            // The delegate is kept in a field so the native vconf layer holds a callback that
            // stays reachable for the life of this box. Dispose passes the same instance to
            // IgnoreKeyChanged.
            this.passwordConfigChangedCallback = PasswordConfigChangedCB;
            // From here on, a change to the system password display key re-applies hidden-input
            // settings, but only while the type is Password (see PasswordConfigChangedCB).
            TVSystem::Tizen.TV.System.Vconf.NotifyKeyChanged("memory/elementary/password/config", passwordConfigChangedCallback, IntPtr.Zero);
        }

        /// <summary>
        /// Update the ProxerrtyMap, cause user want to change the showPassword state
        /// </summary>
        void UpdatePropertyMapForPassword(ref PropertyMap propertyMap)
        {
            // The showPasswordEnabled flag overrides the system setting. When it is on, the text
            // is shown plainly whatever vconf says.
            if (!showPasswordEnabled)
            {
                int ret, getValue; //1:on, 0:off
                // A non-zero return means the read failed. The value is then treated as 1, the
                // show-last-character mode.
                ret = TVSystem::Tizen.TV.System.Vconf.GetInt("memory/elementary/password/config", out getValue);
                if(ret != 0)
                {
                    //default value = 1 == on;
                    getValue = 1;
                }
                // Only 1 and 0 are handled. Any other stored value adds no Mode entry, and the map
                // is applied empty.
                if(getValue == 1)
                {
                    //password_show_last mode
                    propertyMap.Add(HiddenInputProperty.Mode, new PropertyValue((int)HiddenInputProperty.ModeType.ShowLastCharacter));
                    // In ShowLastCharacter mode, each newly typed character stays visible for 2000
                    // ms before it is hidden.
                    propertyMap.Add(HiddenInputProperty.ShowLastCharacterDuration, new PropertyValue(2000));
                }
                else if(getValue == 0)
                {
                    //password mode
                    propertyMap.Insert(HiddenInputProperty.Mode, new PropertyValue((int)HiddenInputProperty.ModeType.HideAll));
                }
            }
            else
            {
                // Show-password mode: nothing is masked.
                propertyMap.Insert(HiddenInputProperty.Mode, new PropertyValue((int)HiddenInputProperty.ModeType.HideNone));
            }
        }
        /// <summary>
        /// Apply the input method settings with the current panel layout and action button,
        /// then reset the hidden attributes, because they are cleared by InputMethodSettings.
        /// </summary>
        private void ApplyInputMethodSettings(InputMethod inputMethodSetting)
        {
            inputMethodSetting.PanelLayout = GetPanelLayout(inputMethodType);
            inputMethodSetting.ActionButton = actionButtonTitletype;
            textField.InputMethodSettings = inputMethodSetting.OutputMap;
            textField.HiddenInputSettings = CreateHiddenInputSettings(inputMethodType);
        }

        /// <summary>
        /// The panel layout for an input method type. SpecificLanguage_English and any other
        /// type not listed use the Normal layout.
        /// </summary>
        private static InputMethod.PanelLayoutType GetPanelLayout(InputMethodTypes type)
        {
            switch (type)
            {
                case InputMethodTypes.Password:
                    return InputMethod.PanelLayoutType.Password;
                case InputMethodTypes.URL:
                    return InputMethod.PanelLayoutType.URL;
                case InputMethodTypes.Email:
                    return InputMethod.PanelLayoutType.Email;
                case InputMethodTypes.Number:
                    return InputMethod.PanelLayoutType.Number;
                default:
                    return InputMethod.PanelLayoutType.Normal;
            }
        }

        /// <summary>
        /// A new hidden-input map for an input method type. Password is the only type whose hiding
        /// depends on showPasswordEnabled and the system setting. Every other type sets HideNone
        /// explicitly, so switching away from Password unmasks the text.
        /// </summary>
        private PropertyMap CreateHiddenInputSettings(InputMethodTypes type)
        {
            PropertyMap hiddenInputSettings = new PropertyMap();
            if (type == InputMethodTypes.Password)
            {
                UpdatePropertyMapForPassword(ref hiddenInputSettings);
            }
            else
            {
                hiddenInputSettings.Insert(HiddenInputProperty.Mode, new PropertyValue((int)HiddenInputProperty.ModeType.HideNone));
            }
            return hiddenInputSettings;
        }

        /// <summary>
        /// Handle password config change triggered
        /// Cover the setttings, cause we want the changed value can effect on next settings.
        /// </summary>
        void PasswordConfigChangedCB(IntPtr node, IntPtr userData)
        {
            // Only a single-line Password box reacts. Other types keep the HideNone settings
            // chosen in InputMethodType.
            if ((inputMethodType != InputMethodTypes.Password) || (textField == null))
            {
                return;
            }
            
            //You must reset the hidden attributes, because they will be clear, when you set InputMethodSettings
            PropertyMap hiddenInputSettings = new PropertyMap();
            UpdatePropertyMapForPassword(ref hiddenInputSettings);
            // This applies only the hidden settings, leaving InputMethodSettings untouched, so the
            // panel layout stays Password. Unlike ShowPasswordEnabled, the text is not re-assigned
            // here.
            textField.HiddenInputSettings = hiddenInputSettings;
        }

        /// <summary>
        /// Handle InputBox tapped triggered
        /// </summary>
        void OnInputBoxTapped(object source, TapGestureDetector.DetectedEventArgs e)
        {
            // Only taps with the primary mouse button count. Other buttons neither move focus nor
            // fire InputBoxExecute.
            if (!GestureDetector.Instance.IsPrimaryMouseButton(e.TapGesture))
            {
                return;
            }

            FluxLogger.Info("OnInputBoxTapped");
            // Only a single tap triggers. Double and multi-taps are ignored.
            if (e.TapGesture.NumberOfTaps == 1)
            {
                //Change focus to InputBox
                FocusedByPointing = true;
                // FocusedByPointing is true only around this call, so the focus handling can tell
                // that focus came from pointing. OnFocusGained then passes focus on to the hosted
                // view.
                FocusManager.Instance.SetCurrentFocusView(this);
                FocusedByPointing = false;
                //handle explicit InputBox flow: OnInputBoxTapped -> InputField.OnExecuteTriggered.
                ExecuteEventArgs eventArgs = new ExecuteEventArgs();
                // The execute event fires after focus has moved. Subscribers therefore see the box
                // already focused.
                inputBoxExecuteEventHandler?.Invoke(this, eventArgs);
            }
        }

        //set faked FocusGained and FocusLost to update InputBox, and send out event to InputField
        void OnFocusGained(object sender, EventArgs e)
        {
            FluxLogger.Fatal(" -----+++++ NUI.BaseComponent.TextField/TextEditor gained focus +++++-----");
            //关键：if no this code； inputBox just can use to show and edit，can't use YES & NO key status
            //In order that, pressed Yes/No key from downupKeybutton to active inputfiled 
            View view = sender as View;
            if (view != null)
            {
                // Re-asserting focus on the hosted view makes the focus manager treat it as
                // current. Without this, the box could be shown and edited, but the Yes/No keys
                // would not activate the input field.
                FocusManager.Instance.SetCurrentFocusView(view);
            }

            // The sender passed on is the hosted TextField or TextEditor, not this InputBox.
            inputBoxFocusChanged?.Invoke(sender, true);
        }

        void OnFocusLost(object sender, EventArgs e)
        {
            FluxLogger.Fatal(" -----+++++ NUI.BaseComponent.TextField/TextEditor lost focus +++++-----");

            inputBoxFocusChanged?.Invoke(sender, false);
        }

        void OnTextChangedSingleLine(object sender, TextField.TextChangedEventArgs e)
        {
            SendTextChanged();
        }

        void OnTextChangedMultiLine(object sender, TextEditor.TextChangedEventArgs e)
        {
            SendTextChanged();
        }

        void SendTextChanged()
        {
            if (textField != null)
            {
                // In Password mode the log shows a fixed mask instead of the text.
                FluxLogger.Fatal("textField.Text = %s1", inputMethodType == InputMethodTypes.Password ? "***" : textField.Text);
                textChangedEventHandler?.Invoke(this, textField.Text);
            }
            else if (textEditor != null)
            {
                textChangedEventHandler?.Invoke(this, textEditor.Text);
            }
        }

        void OnInputPanelAreaChanged(object sender, EventArgs e)
        {
            // The rectangle is read from the context when the event arrives, not taken from the
            // event arguments.
            inputPanelAreaInfoChangedEventHandler?.Invoke(this, imf.GetInputMethodArea());
        }

        void OnInputPanelVisibilityChanged(object sender, InputMethodContext.StatusChangedEventArgs e)
        {
            // The state is read from the context, not from the event arguments.
            var state = imf.GetInputPanelState();
            FluxLogger.Fatal("visibility state = %s1",FluxLogger.EnumToString(state));

            switch (state)
            {
                case InputMethodContext.State.Hidden:
                    inputPanelVisibilityChangedEventHandler?.Invoke(this, false);
                    break;
                // Shown and Edit both count as visible. Any other state raises no event.
                case InputMethodContext.State.Shown:
                case InputMethodContext.State.Edit:
                    inputPanelVisibilityChangedEventHandler?.Invoke(this, true);
                    break;
            }
        }

        void OnMaxLengthReached(object sender, TextField.MaxLengthReachedEventArgs e)
        {
            // Reports the current text length, which at this point equals the reached limit. Only
            // the TextField subscribes to this event.
            maxLengthReachedHandler?.Invoke(this, textField.Text.Length);
        }

        private InputMethodContext.CallbackData OnInputPanelEventReceived(object sender, InputMethodContext.EventReceivedEventArgs e)
        {
            var datatype = e.EventData.EventName;
            //意向输入法面板
            FluxLogger.Fatal("e.EventData.PredictiveString = %s1", inputMethodType == InputMethodTypes.Password ? "***" : e.EventData.PredictiveString);

            if (datatype == InputMethodContext.EventType.PrivateCommand)
            {
                // For a private command, PredictiveString carries the command text that is passed
                // on to the InputField.
                inputPanelSpecificCommandReceivedEventHandler?.Invoke(this, e.EventData.PredictiveString);
            }
            // Returns no callback data, so nothing is written back to the input method.
            return null;
        }

        // OnKeyEvent is invoked by the emulator or device
        private bool OnKeyEvent(object sender, View.KeyEventArgs e)
        {
            //collect interal key codes for the repeat key manager
            if (e.Key.KeyPressedName == "Down" || e.Key.KeyPressedName == "Up" || e.Key.KeyPressedName == "Left" || e.Key.KeyPressedName == "Right")
            {
                // Arrow key presses and releases are both sent to the repeat manager. Other keys
                // never reach it.
                if (e.Key.State == Key.StateType.Down)
                {
                    RepeatKeyManager.Instance.KeyPressed(e.Key);
                }
                else if (e.Key.State == Key.StateType.Up)
                {
                    RepeatKeyManager.Instance.KeyReleased(e.Key);
                }
            }

            if (e.Key.State == Key.StateType.Down)
            {
                FluxLogger.Fatal("key name = %s1",e.Key.KeyPressedName);
                // Only key-down events are forwarded, and the sender is the hosted view.
                inputPanelKeyEvent?.Invoke(sender, e.Key.KeyPressedName);
            }
            //Key either from input field, handle it there, or ignore
            return false;
        }
    }
}
