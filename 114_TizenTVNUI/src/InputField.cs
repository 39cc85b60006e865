/*
 * Declares the public surface of a focusable text-entry control. The control wraps either a
 * single-line TextField or a multi-line TextEditor inside a background ImageView, and the choice
 * is fixed once at construction by isMultiline. Most properties forward to whichever inner control
 * exists, and several of them throw for the multi-line variant. Nested enums and the Attributes
 * class describe per-state background images; OnUpdate copies these into backgroundAttrsArray,
 * which UpdateState reads on every state change. The public events only store subscriber delegates
 * in private fields, and the private focus, key and input-method handlers raise them.
 */
using System;
using System.Collections.Generic;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
namespace Tizen.TV.NUI
{
    /// <summary>
    /// This is a control that user can insert some text by typing.
    /// </summary>
    public partial class InputField : Control
    {
        /// <summary>
        /// States.
        /// </summary>
        public enum States
        {
            /// <summary>
            /// These values double as array indexes: backgroundAttrsArray and
            /// Attributes.BackgroundAttrsArry are sized by StateAll, so Normal to Selected map to
            /// slots 0 to 4, and StateAll (5) is the slot count rather than a state to pass to
            /// UpdateState.
            /// </summary>
            Normal = 0,
            Focused,
            /// <summary>
            /// Dimmed is used when the field still has focus but is disabled, and Disabled when it
            /// is both unfocused and disabled; see IsEnabled and OnFocusGained.
            /// </summary>
            Dimmed,
            Disabled,
            Selected,
            StateAll,
        }

        /// <summary>
        /// Event arguments for StateChangedEvent.
        /// </summary>
        public class StateChangedEventArgs : EventArgs
        {
            private readonly States previousState;
            private readonly States currentState;

            /// <summary>
            /// Event arguments for StateChangedEvent.
            /// </summary>
            /// <param name="previousState">The previous state.</param>
            /// <param name="currentState">The current state.</param>
            public StateChangedEventArgs(States previousState, States currentState)
            {
                this.previousState = previousState;
                this.currentState = currentState;
            }

            /// <summary>
            /// The current state.
            /// </summary>
            public States CurrentState => currentState;

            /// <summary>
            /// The previous state.
            /// </summary>
            public States PreviousState => previousState;
        }

        /// <summary>
        /// Event arguments for TextChangedEvent.
        /// </summary>
        public class TextChangedEventArgs : EventArgs
        {
            /// <summary>
            /// Event arguments for TextChangedEvent
            /// </summary>
            public TextChangedEventArgs() : base()
            {
            }
        }

        /// <summary>
        /// Event arguments for InputPanelSpecificCommandevent.
        /// </summary>
        public class InputPanelSpecificCommandEventArgs : EventArgs
        {
            /// <summary>
            /// Holds the command string that OnInputPanelEventReceived takes from the
            /// private-command event data of the input method context.
            /// </summary>
            private readonly string command;

            /// <summary>
            /// Event argument
            /// </summary>
            /// <param name="command">Command</param>
            public InputPanelSpecificCommandEventArgs(string command)
            {
                this.command = command;
            }

            /// <summary>
            /// Command
            /// </summary>
            public string Command => command;
        }

        /// <summary>
        /// Event arguments for InputPanelLayoutChangedEvent
        /// </summary>
        public class InputPanelLayoutChangedEventArgs : EventArgs
        {
            /// <summary>
            /// previousLayout is the layout reported by the last raised resize event, or an empty
            /// Rectangle the first time the event is raised.
            /// </summary>
            private readonly Rectangle previousLayout;
            private readonly Rectangle newLayout;

            /// <summary>
            /// Event argument
            /// </summary>
            /// <param name="previousLayout">The previous input panel layout</param>
            /// <param name="newLayout">The new input panel layout</param>
            public InputPanelLayoutChangedEventArgs(Rectangle previousLayout, Rectangle newLayout)
            {
                this.previousLayout = previousLayout;
                this.newLayout = newLayout;
            }

            /// <summary>
            /// The previous input panel layout
            /// </summary>
            public Rectangle PreviousLayout => previousLayout;

            /// <summary>
            /// The new input panel layout
            /// </summary>
            public Rectangle NewLayout => newLayout;
        }

        /// <summary>
        /// Event arguments for InputPanelInputEvent
        /// </summary>
        public class InputPanelInputEventArgs : EventArgs
        {
            private readonly InputPanelMetaKey key;

            /// <summary>
            /// Event argument
            /// </summary>
            /// <param name="key">MetaKey</param>
            public InputPanelInputEventArgs(InputPanelMetaKey key)
            {
                this.key = key;
            }

            /// <summary>
            /// MetaKey
            /// </summary>
            public InputPanelMetaKey MetaKey => key;
        }

        /// <summary>
        /// Event arguments for InputPanelVisibleEvent
        /// </summary>
        public class InputPanelVisibleEventArgs : EventArgs
        {
            /// <summary>
            /// OnInputPanelVisibilityChanged sets this to true for both the Show and WillShow panel
            /// states, and to false for Hide.
            /// </summary>
            private readonly bool isInputPanelVisible;

            /// <summary>
            /// Event arguments
            /// </summary>
            /// <param name="visibility">InputPanel visibility</param>
            public InputPanelVisibleEventArgs(bool visibility)
            {
                this.isInputPanelVisible = visibility;
            }

            /// <summary>
            /// InputPanel visibility
            /// </summary>
            public bool IsInputPanelVisible => isInputPanelVisible;
        }

        /// <summary>
        /// MaximumLengthOfTextReachedEvent arguments.
        /// </summary>
        public class MaximumLengthTextReachedEventArgs : EventArgs
        {
            /// <summary>
            /// MaximumLengthOfTextReachedEvent arguments.
            /// </summary>
            public MaximumLengthTextReachedEventArgs() : base()
            {
            }
        }

        /// <summary>
        /// Attributes.
        /// </summary>
        public class Attributes : Control.Attributes
        {
            /// <summary>
            /// background image attributes.
            /// </summary>
            public ImageAttributes BackgroundAttrs;

            /// <summary>
            /// Holds one slot per state, indexed by (int)States. SetAttributes replaces any null
            /// slot with BackgroundAttrs when it copies these into the control.
            /// </summary>
            internal ImageAttributes[] BackgroundAttrsArry = new ImageAttributes[(int)InputField.States.StateAll];

            /// <summary>
            /// Attributes.
            /// </summary>
            public Attributes() : base()
            {
            }

            /// <summary>
            /// Attributes. A copy constructor.
            /// </summary>
            public Attributes(Attributes attrs) : base(attrs)
            {
                // A null source leaves BackgroundAttrs null and keeps the freshly allocated, empty
                // per-state array.
                if (attrs == null) return;
                if (attrs.BackgroundAttrs != null)
                {
                    // The default background is copied through its own Clone rather than shared by
                    // reference.
                    BackgroundAttrs = attrs.BackgroundAttrs.Clone() as ImageAttributes;
                }
                if (attrs.BackgroundAttrsArry != null)
                {
                    // Array.Clone is shallow: the copy gets its own array, but each per-state
                    // ImageAttributes element is the same object as in the source.
                    BackgroundAttrsArry = attrs.BackgroundAttrsArry.Clone() as ImageAttributes[];
                }
            }

            /// <summary>
            /// Clone me.
            /// </summary>
            public override Control.Attributes Clone()
            {
                // Uses the copy constructor, so the per-state slots are copied as described there.
                return new Attributes(this);
            }
        }

        /// <summary>
        /// The background images of the states, by the index of their States slot (the overlay is
        /// the Dimmed one: a focused field that got disabled); NUM is the number of slots.
        /// </summary>
        public enum BackgroundIndex
        {
            /// <summary>
            /// Each member equals the matching States value, so (int)BackgroundIndex can index
            /// backgroundAttrsArray directly.
            /// </summary>
            NORMAL_IMAGE = States.Normal,
            FOCUSED_IMAGE = States.Focused,
            OVERLAY_IMAGE = States.Dimmed,
            DISABLED_IMAGE = States.Disabled,
            SELECTED_IMAGE = States.Selected,
            NUM = States.StateAll,
        }

        /// <summary>
        /// MetaKey type
        /// </summary>
        public enum InputPanelMetaKey
        {
            /// <summary>
            /// OnIMEKeyEvent raises Done and Cancel from the inner control's keys. Enter is the
            /// only key that EnableMetaKeyAtInputPanel accepts.
            /// </summary>
            Done = 0,
            Cancel,
            LanguageChanged,
            Enter,
        }

        /// <summary>
        /// InputMethod type
        /// </summary>
        public enum InputMethodType
        {
            Normal = 0,
            Password,
            URL,
            Email
        }

        /// <summary>
        /// AutoCapital type
        /// </summary>
        public enum AutoCapitalTypes
        {
            None = 0,
            Word,
            Sentence,
            AllCharacter,
        }

        /// <summary>
        /// Parent of the inner text control; UpdateState applies a per-state image to it, which
        /// frames the text.
        /// </summary>
        private Tizen.NUI.BaseComponents.ImageView backgroundImage;
        /// <summary>
        /// Per-state background attributes filled by SetAttributes. The array reference never
        /// changes, but its slots are replaced on each attribute update.
        /// </summary>
        private readonly ImageAttributes[] backgroundAttrsArray = new ImageAttributes[(int)States.StateAll];
        /// <summary>
        /// Maps a (previous, new) state pair to the motion to play. Pairs that are not present play
        /// nothing.
        /// </summary>
        private Dictionary<KeyValuePair<States, States>, Action> stateActionTable;
        /// <summary>
        /// Focus-in and focus-out motions; each one cancels the other before it plays.
        /// </summary>
        private AnimationPlayer focusInAniPlayer;
        private AnimationPlayer focusOutAniPlayer;
        /// <summary>
        /// Drives the cursor fade. The timer ticks every 10 ms until selectedAniCurrentTime passes
        /// selectedAniDuration.
        /// </summary>
        private Timer selectedAni;
        private int selectedAniCurrentTime;
        private int selectedAniDuration;
        private float selectedAniTargetValue;
        /// <summary>
        /// The layout reported as the previous one on the next InputPanelLayoutChangedEvent.
        /// </summary>
        private Rectangle previousLayoutOfInputPanel;
        /// <summary>
        /// The last text reported through TextChangedEvent, used to suppress duplicate
        /// notifications.
        /// </summary>
        private string previousText;
        private bool autoChangeFocusedStateToSelectedState;
        private char passwordChar;
        public static readonly char EmptyPasswordChar = '\0';
        /// <summary>
        /// Only UpdateState writes this field after Initialize sets it to Normal.
        /// </summary>
        private States currentState;
        private EventHandler<StateChangedEventArgs> stateChangedHandler;
        private EventHandler<TextChangedEventArgs> textChangedHandler;
        private EventHandler<InputPanelInputEventArgs> inputPanelInputHandler;
        private EventHandler<InputPanelVisibleEventArgs> inputPanelVisibleHandler;
        private EventHandler<InputPanelSpecificCommandEventArgs> inputPanelSpecificCommandHandler;
        private EventHandler<InputPanelLayoutChangedEventArgs> inputPanelLayoutChangedHandler;
        private EventHandler<MaximumLengthTextReachedEventArgs> maxLengthOfTextReachedHandler;
        /// <summary>
        /// Subscriber for key events from the inner text control. Its return value decides whether
        /// the key is consumed, unless an arrow key has already moved focus.
        /// </summary>
        private EventHandlerWithReturnType<object, View.KeyEventArgs, bool> keyEventHandler;
        private bool isEnabled;
        private bool isMultiline;
        private TextField single;
        private TextEditor multi;
        private InputMethodType inputMethodType;
        private AutoCapitalTypes autoCapitalType;
        private InputMethodContext imf;
        /// <summary>
        /// True while the input panel is shown or about to show. It blocks arrow-key focus moves
        /// and stops ShowImf and HideImf from repeating themselves.
        /// </summary>
        private bool isImfVisible;
        private bool isFocused;
        /// <summary>
        /// Set when focus moves into the inner text control, so that the outer control's FocusLost
        /// is ignored.
        /// </summary>
        private bool hasInternalControlFocus;
        private bool enableAutoInputPanel;
        private bool enableBlockPlayTts;
        private bool showPasswordEnabled;

        /// <summary>
        /// The default MaxLength that Initialize gives the single-line control.
        /// </summary>
        private static readonly int specToSetMaximumLengthOfText = 255;
        /// <summary>
        /// The CursorWidth used when the cursor is enabled; a width of 0 hides the cursor.
        /// </summary>
        private static readonly int specCursorWidth = 2;

        /// <summary>
        /// Create a InputField
        /// </summary>
        public InputField() : base()
        {
            // Always creates a single-line field with the base control's default attributes.
            Initialize(false);
        }

        /// <summary>
        /// Create a InputField
        /// </summary>
        /// <param name="attr">Attributes for UI component. If null is given, method calls sets default attributes.</param>
        /// <param name="isMultiline">Determine about multiline support</param>
        public InputField(bool isMultiline = false, Attributes attr = null) : base(attr)
        {
            // The mode is fixed here. Every property checks isMultiline to choose between single
            // and multi, and only the chosen one is ever created.
            Initialize(isMultiline);
        }

        public InputField(string style) : base(style)
        {
            // Only these two style names are accepted. base(style) has already run, so an unknown
            // name throws after the base construction.
            switch (style)
            {
                case "C_InputField_White":
                    Initialize(false);
                    break;
                case "C_InputField_WhiteMultiline":
                    Initialize(true);
                    break;
                default:
                    throw new NotSupportedException(style + "is not supported");
            }
        }

        /// <summary>
        /// Only explicit disposal unhooks handlers and frees the child objects; the disposed flag
        /// turns repeated calls into no-ops.
        /// </summary>
        protected override void Dispose(DisposeTypes type)
        {
            if (disposed)
                return;

            if (type == DisposeTypes.Explicit)
            {
                // Handlers are detached before the objects are disposed, so no callback reaches a
                // control that is partly torn down.
                FocusGained -= OnFocusGained;
                FocusLost -= OnFocusLost;
                base.KeyEvent -= OnKeyEvent;
                // imf belongs to whichever inner control was created, so it is unhooked before
                // that control is disposed below.
                imf.Resized -= OnInputPanelResized;
                imf.EventReceived -= OnInputPanelEventReceived;
                imf.StatusChanged -= OnInputPanelVisibilityChanged;

                if (isMultiline == false)
                {
                    single.TextChanged -= OnSinglelineTextChanged;
                    single.KeyEvent -= OnIMEKeyEvent;
                    single.FocusLost -= OnTextFocusLost;
                    single.MaxLengthReached -= OnMaxLengthReached;

                    // The child is removed from the background before it is disposed, and the
                    // field is nulled afterwards.
                    backgroundImage.Remove(single);
                    single.Dispose();
                    single = null;
                }
                else
                {
                    multi.TextChanged -= OnMultilineTextChanged;
                    multi.KeyEvent -= OnIMEKeyEvent;
                    multi.FocusLost -= OnTextFocusLost;

                    backgroundImage.Remove(multi);
                    multi.Dispose();
                    multi = null;
                }

                Remove(backgroundImage);
                backgroundImage.Dispose();
                backgroundImage = null;

                if (focusInAniPlayer != null)
                {
                    focusInAniPlayer.Dispose();
                    focusInAniPlayer = null;
                }
                if (focusOutAniPlayer != null)
                {
                    focusOutAniPlayer.Dispose();
                    focusOutAniPlayer = null;
                }
                // Initialize always creates selectedAni, so unlike the animation players it needs
                // no null check.
                selectedAni.Tick -= OnSelectedAni;
                selectedAni.Dispose();
                selectedAni = null;

            }
            base.Dispose(type);
        }

        /// <summary>
        /// The first call adopts and applies the given attributes. Later calls apply them only when
        /// they are a different Attributes instance. In both cases the current state is reapplied,
        /// so the background reflects the new slots.
        /// </summary>
        protected override void OnUpdate(Control.Attributes attrs)
        {
            if (this.attrs == null)
            {
                this.attrs = attrs;
                // The cast yields null for attributes of another type, and SetAttributes then does
                // nothing.
                SetAttributes(attrs as Attributes);
            }
            else
            {
                Attributes curAttrs = this.attrs as Attributes;
                Attributes newAttrs = attrs as Attributes;
                if (newAttrs != null && !object.ReferenceEquals(curAttrs, newAttrs))
                {
                    SetAttributes(newAttrs);
                }
            }
            UpdateState(currentState);
        }

        /// <summary>
        /// For each state slot, uses that state's own image if one is set, otherwise the shared
        /// BackgroundAttrs, which may itself be null; UpdateState skips null slots. Example: if
        /// only Focused is set, slot 1 gets it and slots 0, 2, 3 and 4 get BackgroundAttrs.
        /// </summary>
        private void SetAttributes(Attributes attrs)
        {
            if (attrs == null)
                return;

            for (int i = 0; i < (int)States.StateAll; i++)
            {
                backgroundAttrsArray[i] = new ImageAttributes();
                if (attrs.BackgroundAttrsArry[i] != null)
                {
                    backgroundAttrsArray[i] = attrs.BackgroundAttrsArry[i];
                }
                else
                {
                    backgroundAttrsArray[i] = attrs.BackgroundAttrs;
                }
            }
        }

        /// <summary>
        /// StateChanged event.
        /// </summary>
        public event EventHandler<StateChangedEventArgs> StateChangedEvent
        {
            // Subscribers are kept in stateChangedHandler. OnStateChange invokes them after every
            // UpdateState, even when the state did not change.
            add
            {
                stateChangedHandler += value;
            }
            remove
            {
                stateChangedHandler -= value;
            }
        }

        /// <summary>
        /// TextChanged event.
        /// </summary>
        public event EventHandler<TextChangedEventArgs> TextChangedEvent
        {
            // Raised from OnTextChanged only when the text differs from the last reported value.
            add
            {
                textChangedHandler += value;
            }
            remove
            {
                textChangedHandler -= value;
            }
        }

        /// <summary>
        /// InputPanelInput event.
        /// </summary>
        public event EventHandler<InputPanelInputEventArgs> InputPanelInputEvent
        {
            // Raised by OnIMEKeyEvent for the Select and Cancel keys and for a keypad Enter.
            add
            {
                inputPanelInputHandler += value;
            }
            remove
            {
                inputPanelInputHandler -= value;
            }
        }

        /// <summary>
        /// InputPanelVisible event
        /// </summary>
        public event EventHandler<InputPanelVisibleEventArgs> InputPanelVisibleEvent
        {
            add
            {
                inputPanelVisibleHandler += value;
            }
            remove
            {
                inputPanelVisibleHandler -= value;
            }
        }

        /// <summary>
        /// InputPanelPrivateCommand event.
        /// </summary>
        public event EventHandler<InputPanelSpecificCommandEventArgs> InputPanelSpecificCommandEvent
        {
            // Raised only for PrivateCommand events from the input method context.
            add
            {
                inputPanelSpecificCommandHandler += value;
            }
            remove
            {
                inputPanelSpecificCommandHandler -= value;
            }
        }

        /// <summary>
        /// InputPanelLayoutChanged event.
        /// </summary>
        public event EventHandler<InputPanelLayoutChangedEventArgs> InputPanelLayoutChangedEvent
        {
            add
            {
                inputPanelLayoutChangedHandler += value;
            }
            remove
            {
                inputPanelLayoutChangedHandler -= value;
            }
        }

        /// <summary>
        /// MaximumLengthOfTextReaced event.
        /// </summary>
        public event EventHandler<MaximumLengthTextReachedEventArgs> MaximumLengthOfTextReachedEvent
        {
            // Raised only by the single-line control, because the multi-line editor never hooks
            // MaxLengthReached.
            add
            {
                maxLengthOfTextReachedHandler += value;
            }
            remove
            {
                maxLengthOfTextReachedHandler -= value;
            }
        }

        /// <summary>
        /// KeyEvent
        /// </summary>
        public event EventHandlerWithReturnType<object, View.KeyEventArgs, bool> KeyEvent
        {
            // This is separate from the base View.KeyEvent, which the class uses for its own
            // OnKeyEvent. This event receives keys from the inner text control instead.
            add
            {
                keyEventHandler += value;
            }
            remove
            {
                keyEventHandler -= value;
            }
        }

        /// <summary>
        /// text among input field UI components.
        /// </summary>
        public string Text
        {
            get
            {
                return GetText();
            }
            set
            {
                SetText(value);
            }
        }

        /// <summary>
        /// Text color in InputField
        /// </summary>
        public Color TextColor
        {
            get
            {
                if (isMultiline)
                {
                    // TextEditor exposes its colour as a Vector4, so a new Color is built from its
                    // channels. Changes to the returned object do not reach the control.
                    return new Color(multi.TextColor.R, multi.TextColor.G, multi.TextColor.B, multi.TextColor.A);
                }
                else
                {
                    return single.TextColor;
                }
            }
            set
            {
                if (isMultiline)
                {
                    Color color = value;
                    // Converted to the Vector4 form that the editor's TextColor uses.
                    multi.TextColor = new Vector4(color.R, color.G, color.B, color.A);
                }
                else
                {
                    single.TextColor = value;
                }
            }
        }

        /// <summary>
        /// Text point size in Input Control
        /// </summary>
        public float TextPointSize
        {
            get
            {
                if (isMultiline)
                {
                    return multi.PointSize;
                }
                else
                {
                    return single.PointSize;
                }
            }
            set
            {
                if (isMultiline)
                {
                    multi.PointSize = value;
                }
                else
                {
                    single.PointSize = value;
                }
            }
        }

        /// <summary>
        /// Text font family name
        /// </summary>
        public string TextFontFamily
        {
            get
            {
                if (isMultiline)
                {
                    return multi.FontFamily;
                }
                else
                {
                    return single.FontFamily;
                }
            }
            set
            {
                if (isMultiline)
                {
                    multi.FontFamily = value;
                }
                else
                {
                    single.FontFamily = value;
                }
            }
        }

        /// <summary>
        /// Gets/Sets the horizontal alignment.
        /// </summary>
        /// The horizontal alignment.
        public HorizontalAlignment TextHorizontalAlignment
        {
            get
            {
                if (isMultiline)
                {
                    return multi.HorizontalAlignment;
                }
                else
                {
                    return single.HorizontalAlignment;
                }
            }
            set
            {
                if (isMultiline)
                {
                    multi.HorizontalAlignment = value;
                }
                else
                {
                    single.HorizontalAlignment = value;
                }
            }
        }

        /// <summary>
        /// Gets/Sets the vertical alignment.
        /// </summary>
        /// The vertical alignment.
        public VerticalAlignment TextVerticalAlignment
        {
            get
            {
                if (isMultiline)
                {
                    // The multi-line editor has no vertical alignment, so both accessors throw
                    // instead of ignoring the call.
                    throw new InvalidOperationException("Multiline couldn't have the vertical alignment");
                }
                return single.VerticalAlignment;
            }
            set
            {
                if (isMultiline)
                {
                    throw new InvalidOperationException("Multiline couldn't have the vertical alignment");
                }
                single.VerticalAlignment = value;
            }
        }

        /// <summary>
        /// Set AutoChangeFocusedStateToSelectedState that is whether input field automatically change focused state to selected when get focus. (Default : true)
        /// </summary>
        public bool AutoChangeFocusedStateToSelectedState
        {
            // Read only on focus gain, on enable and on Return presses, so changing it does not
            // alter the current state.
            get
            {
                return autoChangeFocusedStateToSelectedState;
            }
            set
            {
                autoChangeFocusedStateToSelectedState = value;
            }
        }

        /// <summary>
        /// hint text among input field UI components
        /// </summary>
        public string HintText
        {
            get
            {
                if (isMultiline)
                {
                    throw new NotImplementedException("C_InputField_WhiteMultiline style doesn't support this");
                }
                // Hint text is single-line only; a multi-line field throws for both read and
                // write.
                return single.PlaceholderText;
            }
            set
            {
                if (isMultiline)
                {
                    throw new NotImplementedException("C_InputField_WhiteMultiline style doesn't support this");
                }
                // Both placeholders get the same string, so the hint reads the same whether or not
                // the field has focus.
                single.PlaceholderText = value;
                single.PlaceholderTextFocused = value;
            }
        }

        /// <summary>
        /// hint text resource id among input field UI components.
        /// </summary>
        public string TranslatableHintText
        {
            get
            {
                if (isMultiline)
                {
                    return multi.TranslatablePlaceholderText;
                }
                else
                {
                    return single.TranslatablePlaceholderText;
                }
            }
            set
            {
                if (isMultiline)
                {
                    multi.TranslatablePlaceholderText = value;
                }
                else
                {
                    single.TranslatablePlaceholderText = value;
                }
            }
        }

        /// <summary>
        /// hint text color among input field UI components.
        /// </summary>
        public Color HintTextColor
        {
            get
            {
                if (isMultiline)
                {
                    throw new NotImplementedException("C_InputField_WhiteMultiline doesn't support this");
                }
                return single.PlaceholderTextColor;
            }
            set
            {
                if (isMultiline)
                {
                    throw new NotImplementedException("C_InputField_WhiteMultiline doesn't support this");
                }
                single.PlaceholderTextColor = value;
            }
        }

        /// <summary>
        /// Get and set whether the cursor will be showing.
        /// </summary>
        public bool IsCursorEnabled
        {
            get
            {
                if (isMultiline)
                {
                    // Any non-zero width counts as enabled, not only specCursorWidth.
                    return multi.CursorWidth != 0 ? true : false;
                }
                else
                {
                    return single.CursorWidth != 0 ? true : false;
                }
            }
            set
            {
                if (isMultiline)
                {
                    // Disabling sets the width to 0. Enabling restores specCursorWidth, replacing
                    // any other width set directly on the inner control.
                    multi.CursorWidth = value ? specCursorWidth : 0;
                }
                else
                {
                    single.CursorWidth = value ? specCursorWidth : 0;
                }
            }
        }

        /// <summary>
        /// Get and set whether the control is enable or not.
        /// </summary>
        public bool IsEnabled
        {
            get { return isEnabled; }
            set
            {
                // The same value is a no-op, so no StateChangedEvent is raised.
                if (isEnabled == value) return;

                isEnabled = value;
                if (isEnabled)
                {
                    // isFocused, not currentState, decides the target state: a focused field goes
                    // to Focused, and then to Selected when auto-selection is on; an unfocused
                    // field goes to Normal. Example: re-enabling a focused field from Dimmed with
                    // auto-selection on raises two events, Dimmed→Focused then Focused→Selected.
                    // It plays no motion, because neither pair is in stateActionTable, and it
                    // moves focus into the text control.
                    if (isFocused)
                    {
                        if (autoChangeFocusedStateToSelectedState)
                        {
                            UpdateState(States.Focused);
                            UpdateState(States.Selected);
                        }
                        else
                        {
                            UpdateState(States.Focused);
                        }
                    }
                    else
                    {
                        UpdateState(States.Normal);
                    }
                }
                else
                {
                    // A disabled field shows Dimmed if it still has focus and Disabled otherwise.
                    if (isFocused)
                    {
                        UpdateState(States.Dimmed);
                    }
                    else
                    {
                        UpdateState(States.Disabled);
                    }
                }
            }
        }

        /// <summary>
        /// Get and set whether the text is ellipsised or not.
        /// </summary>
        public bool Ellipsis
        {
            get
            {
                // Multi-line fields have no ellipsis: the getter reports false and the setter is
                // ignored.
                if (!isMultiline && single != null)
                {
                    return single.Ellipsis;
                }
                return false;
            }
            set
            {
                if (!isMultiline && single != null)
                {
                    single.Ellipsis = value;
                }
            }
        }

        /// <summary>
        /// Request to show input panel
        /// </summary>
	public void ShowInputPanel()
        {
            // Does nothing if the panel is already marked visible.
            ShowImf();
        }

        /// <summary>
        /// Request to hide input panel
        /// </summary>
        public void HideInputPanel()
        {
            HideImf();
        }

        /// <summary>
        /// Enable or disable MetaKey at platform InputPanel
        /// </summary>
        public void EnableMetaKeyAtInputPanel(bool enable, InputPanelMetaKey key)
        {
            // Only Enter maps to a panel setting, the return-key state; every other key throws.
            switch (key)
            {
                case InputPanelMetaKey.Enter:
                    imf.SetReturnKeyState(enable);
                    break;
                default:
                    throw new NotSupportedException(key.ToString() + "is not supported");
            }
        }

        /// <summary>
        /// Send private command with specific protocol field
        /// </summary>
        public void SendSpecificDataToInputPanel(string protocol)
        {
            // Passed unchanged to the input method context as panel user data.
            imf.SetInputPanelUserData(protocol);
        }

        /// <summary>
        /// Set input method of input panel
        /// </summary>
        public InputMethodType InputMethodOfInputPanel
        {
            get
            {
                return inputMethodType;
            }
            set
            {
                // Single-line only for writes. The getter still works for a multi-line field and
                // returns Normal, the value Initialize sets.
                if (isMultiline)
                {
                    throw new NotSupportedException("C_InputField_WhiteMultiline style doesn't support this");
                }

                // Returns early for the same value, so the hidden-input settings are not rebuilt.
                if (inputMethodType == value) return;
                InputMethod inputMethod = new InputMethod();
                PropertyMap prop = new PropertyMap();
                TNLog.I("value = " + value.ToString());
                // Each case sets a panel layout. Only Password hides input, and it goes through
                // UpdatePropertyMapForPassword so that it honours ShowPasswordEnabled; the other
                // cases turn hiding off.
                switch (value)
                {
                    case InputMethodType.Normal:
                        inputMethod.PanelLayout = InputMethod.PanelLayoutType.Normal;
                        prop.Insert(HiddenInputProperty.Mode, new PropertyValue((int)HiddenInputModeType.HideNone));
                        break;
                    case InputMethodType.Password:
                        inputMethod.PanelLayout = InputMethod.PanelLayoutType.Password;
                        UpdatePropertyMapForPassword(ref prop);
                        break;
                    case InputMethodType.URL:
                        inputMethod.PanelLayout = InputMethod.PanelLayoutType.URL;
                        prop.Insert(HiddenInputProperty.Mode, new PropertyValue((int)HiddenInputModeType.HideNone));
                        break;
                    case InputMethodType.Email:
                        inputMethod.PanelLayout = InputMethod.PanelLayoutType.Email;
                        prop.Insert(HiddenInputProperty.Mode, new PropertyValue((int)HiddenInputModeType.HideNone));
                        break;
                }
                // Both settings maps are written to the TextField before inputMethodType records
                // the new value.
                single.InputMethodSettings = inputMethod.OutputMap;
                single.HiddenInputSettings = prop;
                inputMethodType = value;
                // Writes the text back unchanged after the settings, so the existing content is
                // set again under them.
                single.Text = single.Text;
            }
        }

        /// <summary>
        /// Set to view or hide input text
        /// </summary>
        public bool ShowPasswordEnabled
        {
            get
            {
                return showPasswordEnabled;
            }
            set
            {
                // Ignored unless the field is single-line and in Password mode. In any other case
                // showPasswordEnabled is not even stored, so setting this before switching to
                // Password has no effect.
                if (inputMethodType == InputMethodType.Password && single != null)
                {
                    showPasswordEnabled = value;
                    TNLog.I("showPasswordEnabled = " + showPasswordEnabled.ToString());

                    PropertyMap prop = new PropertyMap();
                    // With true the map turns hiding off; with false it shows only the last typed
                    // character for a time.
                    UpdatePropertyMapForPassword(ref prop);

                    single.HiddenInputSettings = prop;
                    single.Text = single.Text;
                }
            }
        }

        /// <summary>
        /// Get and set auto capital type at InputField
        /// </summary>
        public AutoCapitalTypes AutoCapitalType
        {
            get
            {
                return autoCapitalType;
            }
            set
            {
                // A fresh InputMethod carries only the auto-capital choice.
                InputMethod inputMethod = new InputMethod();
                switch (value)
                {
                    case AutoCapitalTypes.None:
                        inputMethod.AutoCapital = InputMethod.AutoCapitalType.None;
                        break;
                    case AutoCapitalTypes.Word:
                        inputMethod.AutoCapital = InputMethod.AutoCapitalType.Word;
                        break;
                    case AutoCapitalTypes.Sentence:
                        inputMethod.AutoCapital = InputMethod.AutoCapitalType.Sentence;
                        break;
                    case AutoCapitalTypes.AllCharacter:
                        inputMethod.AutoCapital = InputMethod.AutoCapitalType.Allcharacter;
                        break;
                }
                // A multi-line field only stores the value; nothing is sent to the editor.
                if (single != null)
                {
                    single.InputMethodSettings = inputMethod.OutputMap;
                }
                autoCapitalType = value;
            }
        }

        /// <summary>
        /// Maximum length of text which can be entered by user.
        /// </summary>
        public int MaximumLengthOfText
        {
            get
            {
                if (isMultiline)
                {
                    throw new NotSupportedException("C_InputField_WhiteMultiline doesn't support this");
                }
                return single.MaxLength;
            }
            set
            {
                // Single-line only; the initial value is specToSetMaximumLengthOfText (255), set
                // in Initialize.
                if (isMultiline)
                {
                    throw new NotSupportedException("C_InputField_WhiteMultiline doesn't support this");
                }
                single.MaxLength = value;
            }
        }

        /// <summary>
        /// Gets/Sets whether input panel is enabled automatically when Input field gets focus.
        /// </summary>
        public bool StateEnableAutoInputPanel
        {
            get
            {
                return enableAutoInputPanel;
            }
            set
            {
                // Applied to the input method immediately. ShowImf also reapplies it each time the
                // panel is shown, and HideImf turns it off.
                if (enableAutoInputPanel == value) return;
                enableAutoInputPanel = value;
                TNLog.I("enableAutoInputPanel = " + enableAutoInputPanel.ToString());
                imf.AutoEnableInputPanel(enableAutoInputPanel);
            }
        }

        /// <summary>
        /// Gets/Sets whether TTS playback is blocked when Input field gets text change.
        /// </summary>
        public bool StateEnabelBlockPlayTts
        {
            get
            {
                return enableBlockPlayTts;
            }
            set
            {
                // When true, OnTextChanged skips text-to-speech for changed text.
                if (enableBlockPlayTts == value) return;
                TNLog.I("enableBlockPlayTts = " + enableBlockPlayTts.ToString());
                enableBlockPlayTts = value;
            }
        }
    }
}
