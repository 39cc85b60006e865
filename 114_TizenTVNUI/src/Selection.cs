using System;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;

namespace Tizen.TV.NUI
{
    /// <summary>
    /// Selection is an abstract class that can be changed between Check and Uncheck states.
    /// </summary>
    public abstract partial class Selection : Control
    {
        /// <summary>
        /// Enumerated type of selection event.
        /// </summary>
        public enum SelectionEventType {
            /// <summary>
            /// Event type CheckChanged.
            /// </summary>
            CheckChanged,

            /// <summary>
            /// Event type StateChanged.
            /// </summary>
            StateChanged,
        }

        /// <summary>
        /// Enum type of selection status.
        /// </summary>
        public enum States {
            /// <summary>
            /// Normal state.
            /// </summary>
            Normal = 0,

            /// <summary>
            /// Focused state.
            /// </summary>
            Focused = 1,

            /// <summary>
            /// Disabled state.
            /// </summary>
            Disabled = 2,

            /// <summary>
            /// Disabled and Focused.
            /// </summary>
            DisabledFocused = 3,

            /// <summary>
            /// All states.
            /// </summary>
            All = 4,
        }

        /// <summary>
        /// Target size applied through the Size setter at the end of Initialize. A null value
        /// leaves the current size.
        /// </summary>
        Size boxSize;

        Color bgColor;

        int id;

        StateChangeEventArgs eventArgs;

        TapGestureDetector tapGestrueDector;

        protected SelectionGroup itemGroup = null;

        /// <summary>
        /// One entry per state, indexed by (int)States from Normal (0) to DisabledFocused (3). All
        /// (4) has no slot.
        /// </summary>
        TextAttributes[] textAttr = new TextAttributes[4];

        ImageAttributes checkImgAttr = new ImageAttributes();

        ImageAttributes unCheckImgAttr = new ImageAttributes();

        ImageAttributes disabledCheckImgAttr = new ImageAttributes();

        ImageAttributes disabledUnCheckImgAttr = new ImageAttributes();

        /// <summary>
        /// Indexed by (int)States like textAttr. A null entry keeps the current background image
        /// for that state.
        /// </summary>
        ImageAttributes[] bgImgAttr = null;

        /// <summary>
        /// Per state, four extents {left, right, top, bottom} by which the background grows past
        /// the control bounds.
        /// </summary>
        float[][] bgImgSpritSize = null;

        string[] checkInAniImgsUrl = null;

        string[] checkOutAniImgsUrl = null;

        /// <summary>
        /// Order is {start, end, top, bottom}. Start and end swap sides in right-to-left layout.
        /// </summary>
        float[] padding = new float[4];

        float spacing = 0.0f;

        bool enableMultiline = false;

        ImageView bgImg = null;

        TextLabel selectionText = null;

        ImageView selectionImg = null;

        ImageView frameImg = null;

        States currentState = States.Normal;

        bool isFocused = false;

        bool isChecked = false;

        /// <summary>
        /// Check value already reflected on screen. UpdateState compares it with isChecked to
        /// decide whether to redraw the icon and raise CheckChanged.
        /// </summary>
        bool oldCheckState = false;

        bool isEnable = true;

        /// <summary>
        /// Enable value already reflected on screen. UpdateCheck compares it with isEnable to pick
        /// the enabled or disabled icon.
        /// </summary>
        bool oldStateEnable = true;

        EventHandler<StateChangeEventArgs> stateChangeHandlers = null;

        FrameAnimation frameAni = null;

        AnimationPlayer focusInAniPlayer = null;

        AnimationPlayer focusOutAniPlayer = null;

        AnimationPlayer pressFeedbackAniPlayer = null;

        Size scaleFactor = null;

        UIDirection uiDirection = UIDirection.LTR;

        /// <summary>
        /// Selection derived constructor. Initializes object with null values.
        /// </summary>
        protected Selection()
        {
            TNLog.I("Selection create with null");
            // No attributes are read, so no background view is created and the check icon uses the
            // default empty ImageAttributes.
            Initialize();
        }

        /// <summary>
        ///  Selection derived constructor. Initializes object with the attributes set in Selection's Attributes class.
        ///  The values set in StyleSet are overriden with the values in Attributes object.
        /// </summary>
        /// <param name="attrs">Attributes to initialize selection contents. This refers to Attributes class of Selection.</param>
        /// <param name="name">The name of the control.</param>
        protected Selection(Attributes attrs = null, string name = null) : base(attrs, name)
        {
            TNLog.I("Selection create with attributes");
            // Attributes must be copied in before Initialize, because Initialize decides from them
            // whether to create the background view.
            InitialAttributes(attrs);
            Initialize();
        }

        /// <summary>
        /// Selection derived constructor. Initializes object with attributes set in StyleSet object for the given style.
        /// The values set in StyleSet are overriden with the values in Attributes object.
        /// </summary>
        /// <param name="style">The style to initialize the object. This style is defined in StyleSet object.</param>
        /// <param name="name">The name of the control.</param>
        protected Selection(string style, string name = null) : base(style, name)
        {
            TNLog.I("Selection create with sytle " + style);
            // Style attributes become the base. The Control base constructor has already received
            // the same style.
            InitialAttributes(StyleSet.GetAttribute(style, null, false, EnlargeType.TextOnly, false) as Attributes);
            Initialize();
        }

        /// <summary>
        /// Selection derived Size, the Size of the View's width, height and depth.
        /// </summary>
        public new Size Size
        {
            get
            {
                return base.Size;
            }

            set
            {
                if (value == null)
                {
                    TNLog.I("Error! Size is null");
                    return;
                }

                // Layout runs again only when the size actually changes. Assigning an equal size
                // does nothing.
                if (base.Size.NotEqualTo(value))
                {
                    base.Size = value;
                    TNLog.I("size is changed");
                    UpdateState(currentState, false, true);
                }
            }
        }

        /// <summary>
        /// The identifier of given Selection object. The identifier comes from custom layout.
        /// </summary>
        public int Id
        {
            get
            {
                return id;
            }

            set
            {
                id = value;
            }
        }

        /// <summary>
        /// The index of the selection object in linked layout. This attribute is read only.
        /// </summary>
        public int Index
        {
            get
            {
                if (itemGroup != null)
                {
                    return itemGroup.GetIndex(this);
                }
                // -1 means the selection belongs to no SelectionGroup.
                return -1;
            }
        }

        /// <summary>
        /// The binary state of the selection.
        /// </summary>
        public bool CheckState
        {
            get
            {
                return isChecked;
            }

            set
            {
                // Ignored while disabled, so a disabled selection keeps its check value and raises
                // no event.
                if (isEnable)
                {
                    // Remembering the previous value lets UpdateState detect the change and raise
                    // CheckChanged.
                    oldCheckState = isChecked;
                    isChecked = value;
                    UpdateState(currentState, false, true);
                }
            }
        }

        /// <summary>
        /// The enable state of the selection.
        /// </summary>
        public bool StateEnable
        {
            get
            {
                return isEnable;
            }

            set
            {
                // The target state keeps the current focus. For example, disabling a focused
                // selection moves it to DisabledFocused.
                oldStateEnable = isEnable;
                isEnable = value;
                if (!isEnable)
                {
                    if (isFocused == false)
                    {
                        UpdateState(States.Disabled, false, true);
                    }
                    else
                    {
                        UpdateState(States.DisabledFocused, false, true);
                    }
                }
                else
                {
                    if (isFocused == false)
                    {
                        UpdateState(States.Normal, false, true);
                    }
                    else
                    {
                        UpdateState(States.Focused, false, true);
                    }
                }
            }
        }

        /// <summary>
        /// The state of the selection. This refers to States.
        /// </summary>
        public States CurrentState
        {
            get
            {
                return currentState;
            }

            set
            {
                // Stores the value only. No visuals are refreshed and no event is raised. Use
                // StateEnable, focus or UpdateState for that.
                currentState = value;
            }
        }

        /// <summary>
        /// The text displayed by the text label.
        /// </summary>
        /// <exception cref="InvalidOperationException">Thrown when unable to set text value.</exception>
        /// <remarks>
        /// If there is already text being displayed, the original text will be replaced by the new text.
        /// If UTF-8/UTF-16/UTF-32 standard is used in internationalization, it should pay attention to:
        ///  - The font should support the encoding language.
        ///  - The script should be consistent with the text writing direction.
        /// </remarks>
        public string Text
        {
            get
            {
                if (selectionText != null)
                {
                    return selectionText.Text;
                }
                TNLog.W("Fail to get text.");
                return null;
            }

            set
            {
                if (selectionText != null)
                {
                    selectionText.Text = value;
                    // Reapplies the current state's font attributes, because the new text may need
                    // a different height and position.
                    UpdateText(selectionText, textAttr[(int)currentState]);
                    UpdateTextPosSize();

                    // Voice control now recognises only the new text.
                    VoiceTexts = new[] { value };
                }
                else
                {
                    TNLog.W("Text label is not initialized");
                }
            }
        }

        /// <summary>
        /// The text displayed by the text label (It is not support for internationalization).
        /// The translatable id for internationalization is used to generate the text for full feature support.
        /// </summary>
        /// <exception cref="InvalidOperationException">Thrown when unable to set translatable text.</exception>
        public string TranslatableText
        {
            get
            {
                if (selectionText == null)
                {
                    // Empty string, not null, when no label exists. Text returns null in the same
                    // case.
                    return string.Empty;
                }
                return selectionText.TranslatableText;
            }

            set
            {
                if (selectionText == null)
                {
                    return;
                }
                selectionText.TranslatableText = value;
            }
        }

        /// <summary>
        /// State change event handler. This event will be emitted when selection completes check state.
        /// </summary>
        public event EventHandler<StateChangeEventArgs> StateChangeEvent
        {
            add
            {
                stateChangeHandlers += value;
            }

            remove
            {
                stateChangeHandlers -= value;
            }
        }

        /// <summary>
        /// An event arguments class for the event that is used to notify the check state change
        /// for a check button. The event type, number of times that the check button has been clicked,
        /// current check state, and all attributes will be provided in this class.
        /// </summary>
        public class StateChangeEventArgs : EventArgs
        {
            /// <summary>
            /// Selection event type of the event arguments.
            /// Refer to SelectionEventType.
            /// </summary>
            public SelectionEventType EventType;

            /// <summary>
            /// Identifier of Selection object.
            /// </summary>
            public int Id;

            /// <summary>
            /// Check state of Selection object.
            /// </summary>
            public bool CheckState;

            /// <summary>
            /// Current state of Selection object.
            /// Refer to States.
            /// </summary>
            public States CurrentState;

            /// <summary>
            /// StateChangeEventArgs constructor. Initializes object with the values from Selection object.
            /// </summary>
            /// <param name="checkControl">Instance of Selection type object.</param>
            public StateChangeEventArgs(Selection checkControl)
            {
                // Values are copied when the object is built. Later changes to the selection do
                // not update this instance.
                Id = checkControl.Id;
                CheckState = checkControl.CheckState;
                CurrentState = checkControl.CurrentState;
            }
        }

        /// <summary>
        /// Attributes class for Selection. Defines theme related attributes for each state of Selection, such as background color, background image, check image, uncheck image, font family, font size.
        /// </summary>
        public class Attributes : Control.Attributes
        {
            public Color BackgroundColor;

            public Size BoxSize;

            public int FocusOutOpacityDuration;

            public int ClickScaleDownDuration;

            public int ClickScaleUpDuration;

            /// <summary>
            /// Indexed by (int)States and needs an entry for each of Normal, Focused, Disabled and
            /// DisabledFocused. The array is copied, but its elements are shared.
            /// </summary>
            public TextAttributes[] TextAttributes = null;

            /// <summary>
            /// When true, the text wraps and the control's height follows the text. When false, the
            /// text is a single line that may auto-scroll while focused.
            /// </summary>
            public bool EnableMultilineTextState = false;

            public Position TextPosition = null;

            public ImageAttributes CheckImageAttributes = null;

            public ImageAttributes UnCheckImageAttributes = null;

            public ImageAttributes DisabledCheckImageAttributes = null;

            public ImageAttributes DisabledUnCheckImageAttributes = null;

            /// <summary>
            /// Indexed by (int)States. A background view is created only when this is non-null.
            /// </summary>
            public ImageAttributes[] BackgroundImageAttributes = null;

            /// <summary>
            /// Per state {left, right, top, bottom} extension of the background beyond the control
            /// bounds.
            /// </summary>
            public float[][] BackgroundImageSpritSize = null;

            /// <summary>
            /// Frame images played on check. When null, the static check image is shown instead.
            /// </summary>
            public string[] CheckInImageArray = null;

            public string[] CheckOutImageArray = null;

            /// <summary>
            /// {start, end, top, bottom}. Top and bottom apply only in multiline mode.
            /// </summary>
            public float[] Padding = new float[4];

            /// <summary>
            /// Gap between the check icon and the text.
            /// </summary>
            public float Spacing = 0.0f;

            public Size ScaleFactor = null;

            public AnimationAttributes FocusInScaleAnimationAttributes = null;

            public AnimationAttributes FocusInOpacityAnimationAttributes = null;

            public AnimationAttributes FocusOutScaleAnimationAttributes = null;

            public AnimationAttributes FocusOutOpacityAnimationAttributes = null;

            public AnimationAttributes ClickAnimationAttributes = null;

            protected Attributes()
            {

            }

            protected Attributes(Attributes attrs) : base(attrs)
            {
            }
        }
    }
}
