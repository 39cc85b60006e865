/*
 * Provides the public side of a TV button control: it tracks the current state and exposes
 * properties and events, and it turns focus changes, enable changes and Enter-key presses into
 * state transitions. Every transition goes through UpdateState, which applies that state's
 * background, text and icon styles, plays the matching transition motion and raises
 * StateChangedEvent. Clicks come from Enter on a focused button or from taps, and both reach
 * ClickedEvent subscribers. The tooltip is created on demand by TooltipsText and lives in the
 * button's parent rather than in the button. Focus changes show and hide it unless ShowTooltip has
 * pinned it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Timers;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;

namespace Tizen.TV.NUI
{
    /// <summary>
    /// The button UI component.
    /// </summary>
    public partial class Button : Control
    {
        /// <summary>
        /// The states of the button.
        /// </summary>
        public enum States
        {
            /// <summary>
            /// Values 0 to 4 double as indexes into the per-state style arrays; StateAll (5) is
            /// only their length and never a state the button enters.
            /// </summary>
            Normal = 0,
            Focused,
            Disabled,
            Disabled_focused,
            Selected,
            StateAll
        }

        /// <summary>
        /// The position of the tooltips.
        /// </summary>
        public enum TooltipPosition
        {
            /// <summary>
            /// TopCenter places the tooltip above the button with its arrow at the bottom;
            /// BottomCenter places it below with the arrow on top.
            /// </summary>
            TopCenter = 0,
            BottomCenter
        }

        /// <summary>
        /// The Attributes used in the Button.
        /// When constructing Button object, attributes can be transferred by using this property.
        /// </summary>
        public class Attributes : Control.Attributes
        {
            /// <summary>
            /// Fallback styles: SetAttributes uses BGAttrs, TextAttrs and IconAttrs for any state
            /// whose slot in the matching per-state array is null.
            /// </summary>
            public ImageAttributes BGAttrs;
            public TextAttributes TextAttrs;
            public ImageAttributes IconAttrs;
            /// <summary>
            /// Passed to the tooltip's Update only if a tooltip already exists when the attributes
            /// are set.
            /// </summary>
            public Tooltip.Attributes TooltipAttrs;
            /// <summary>
            /// Nullable so that leaving it null keeps the button's current gap instead of resetting
            /// it.
            /// </summary>
            public float? TooltipGapToButton;
            /// <summary>
            /// One slot per state, indexed by (int)States; a non-null slot takes precedence over
            /// the single fallback field.
            /// </summary>
            internal ImageAttributes[] BGAttrsArry = new ImageAttributes[(int)States.StateAll];
            internal TextAttributes[] TextAttrsArry = new TextAttributes[(int)States.StateAll];
            internal ImageAttributes[] IconAttrsArry = new ImageAttributes[(int)States.StateAll];

            /// <summary>
            /// Constructor
            /// </summary>
            public Attributes() : base()
            {
            }

            /// <summary>
            /// Copy constructor: a null source yields default attributes. The single style objects
            /// are copied through their own Clone, but Array.Clone on the per-state arrays is
            /// shallow, so the copy shares every per-state entry with the source.
            /// </summary>
            public Attributes(Button.Attributes attrs) : base(attrs)
            {
                if (attrs == null)
                {
                    return;
                }

                if (attrs.BGAttrs != null)
                {
                    this.BGAttrs = (attrs.BGAttrs.Clone() as ImageAttributes);
                }

                if (attrs.TextAttrs != null)
                {
                    this.TextAttrs = (attrs.TextAttrs.Clone() as TextAttributes);
                }

                if (attrs.IconAttrs != null)
                {
                    this.IconAttrs = (attrs.IconAttrs.Clone() as ImageAttributes);
                }

                if (attrs.TooltipAttrs != null)
                {
                    this.TooltipAttrs = (attrs.TooltipAttrs.Clone() as Tooltip.Attributes);
                }

                // Copied unconditionally, so a null gap stays null in the copy.
                this.TooltipGapToButton = attrs.TooltipGapToButton;

                if (attrs.BGAttrsArry != null)
                {
                    this.BGAttrsArry = (attrs.BGAttrsArry.Clone() as ImageAttributes[]);
                }

                if (attrs.TextAttrsArry != null)
                {
                    this.TextAttrsArry = (attrs.TextAttrsArry.Clone() as TextAttributes[]);
                }

                if (attrs.IconAttrsArry != null)
                {
                    this.IconAttrsArry = (attrs.IconAttrsArry.Clone() as ImageAttributes[]);
                }
            }

            /// <summary>
            /// Goes through the copy constructor, so per-state entries stay shared with this
            /// instance.
            /// </summary>
            public override Control.Attributes Clone()
            {
                return new Attributes(this);
            }
        };

        /// <summary>
        /// The event arguments of StatesChange.
        /// </summary>
        public class StatesChangeEventArgs : EventArgs
        {
            /// <summary>
            /// UpdateState fills these with the states before and after the call; they can be
            /// equal, because UpdateState raises the event even when the target matches the current
            /// state.
            /// </summary>
            public States PreviousState;
            public States CurrentState;
        }

        /// <summary>
        /// The event arguments of Clicked.
        /// </summary>
        public class ClickEventArgs : EventArgs
        {
            /// <summary>
            /// Set only for Enter-key clicks from OnKey; tap clicks leave it null.
            /// </summary>
            public Key EventKey;

            /// <summary>
            /// Key for clicks from OnKey, Touch for clicks from a tap.
            /// </summary>
            internal ClickType clickType;
        }

        // Press event + Selected change event
        private EventHandler<ClickEventArgs> clickCallbacks;
        // State changes event
        private EventHandler<StatesChangeEventArgs> statesChangeHandler;

        // State define
        private States currentState = States.Normal;
        /// <summary>
        /// Kept separate from currentState: the focus handlers read it to pick the enabled or
        /// disabled variant of the new state.
        /// </summary>
        private bool isEnable = true;

        /// <summary>
        /// Read by GetViewPositionX to decide whether child X positions are mirrored; updated on UI
        /// direction changes.
        /// </summary>
        private bool isRTL;

        /// <summary>
        /// Per-state styles that SetAttributes resolves and UpdateState applies; each array has
        /// StateAll slots indexed by (int)States.
        /// </summary>
        private ImageAttributes[] bgAttrsArry = new ImageAttributes[(int)States.StateAll];
        private TextAttributes[] textAttrsArry = new TextAttributes[(int)States.StateAll];
        private ImageAttributes[] iconAttrsArry = new ImageAttributes[(int)States.StateAll];

        // Constructor helper. To get style correctly
        private Dictionary<KeyValuePair<States, States>, Action> stateActionTable;
        /// <summary>
        /// Set by ShowTooltip and cleared by HideTooltip; while it is set, the focus-driven
        /// ShowTooltips and HideTooltips leave the tooltip as it is.
        /// </summary>
        private bool isShowTooltip = false;

        // Action components
        private AnimationPlayer focusInAniPlayer;
        private AnimationPlayer focusOutAniPlayer;
        private AnimationPlayer dimInAniPlayer;
        private AnimationPlayer dimOutAniPlayer;
        private AnimationPlayer pressFeedbackAniPlayer;

        private ImageView bgImage = null;
        private ImageView btnIcon = null;
        private TextLabel btnText = null;
        /// <summary>
        /// Created on demand by TooltipsText and added to the button's parent, so its Position is
        /// in the parent's coordinates.
        /// </summary>
        private Tooltip toolTip = null;
        /// <summary>
        /// Vertical distance between the button edge and the tooltip edge used by
        /// SetTooltipPosition; taken from TooltipGapToButton.
        /// </summary>
        private float tooltipGapToBtn = 0.0f;
        /// <summary>
        /// Passed unchanged to Tooltip.Show when focus reveals the tooltip.
        /// </summary>
        private uint tooltipDuration = 0;
        private TooltipPosition tooltipPosition = TooltipPosition.BottomCenter; // setting from outside

        // Event controller
        private TapGestureDetector tapGestureDetector;

        /// <summary>
        /// Constructor
        /// </summary>
        public Button() : base()
        {
            // Builds the child views, animations and event wiring; each constructor ends with this
            // call.
            Initialize();
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="attrs"></param>
        public Button(Attributes attrs = null) : base(attrs)
        {
            TNLog.I($"[{Name}] [------enter into button constructor with attribute parameter");
            Initialize();
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="style"></param>
        public Button(string style) : base(style)
        {
            TNLog.I($"[{Name}] [------enter into button constructor with style : " + style);
            Initialize();
        }

        /// <summary>
        /// The event for the key event or "touch up" event or the selected change event.
        /// </summary>
        public event EventHandler<ClickEventArgs> ClickedEvent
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
        /// The event of state changed.
        /// </summary>
        public event EventHandler<StatesChangeEventArgs> StateChangedEvent
        {
            add
            {
                statesChangeHandler += value;
            }
            remove
            {
                statesChangeHandler -= value;
            }
        }

        /// <summary>
        /// Enable or disable the button.
        /// </summary>
        public bool StateEnable
        {
            get
            {
                return isEnable;
            }
            set
            {
                // UpdateState is always called, even when the value is unchanged, so styles are
                // reapplied and StateChangedEvent fires again. Example: disabling a focused button
                // moves Focused to Disabled_focused, which plays the dim-in motion.
                if (value == true)
                {
                    isEnable = true;
                    if (IsFocused == true)
                    {
                        UpdateState(States.Focused);
                    }
                    else
                    {
                        UpdateState(States.Normal);
                    }
                }
                else
                {
                    isEnable = false;
                    if (IsFocused == true)
                    {
                        UpdateState(States.Disabled_focused);
                    }
                    else
                    {
                        UpdateState(States.Disabled);
                    }
                }
            }
        }

        /// <summary>
        /// The current state of the button.
        /// </summary>
        public States CurrentState
        {
            get
            {
                return currentState;
            }
        }

        /// <summary>
        /// The text of the button.
        /// </summary>
        public string Text
        {
            get
            {
                return btnText.Text;
            }
            set
            {
                if (btnText != null)
                {
                    btnText.Text = value;
                    // Reapplies the current state's text style; that step copies the new text into
                    // the style, so a later state change does not bring back older text.
                    UpdateTextAttrsArry(currentState);
                    // Keeps the spoken text in step with the visible text.
                    VoiceTexts = new string[] { value };
                }
            }
        }

        /// <summary>
        /// Enable markup rendering of a text.
        /// </summary>
        public bool EnableTextMarkup
        {
            get
            {
                return btnText.EnableMarkup;
            }
            set
            {
                if (btnText != null)
                {
                    btnText.EnableMarkup = value;
                }
            }
        }

        /// <summary>
        /// The translatable resource ID of TextLabel's text.
        /// </summary>
        public string TranslatableText
        {
            get
            {
                return btnText.TranslatableText;
            }
            set
            {
                btnText.TranslatableText = value;
            }
        }

        /// <summary>
        /// The ResourceURL of the button's icon.
        /// </summary>
        public string IconURL
        {
            get
            {
                return btnIcon.ResourceUrl;
            }
            set
            {
                if (btnIcon != null)
                {
                    btnIcon.ResourceUrl = value;
                }
            }
        }

        /// <summary>
        /// The size of the icon.
        /// </summary>
        public Size IconSize
        {
            get
            {
                return btnIcon.Size;
            }
            set
            {
                // A null size throws instead of being ignored.
                if (value == null)
                {
                    TNLog.E("Set null value to the size of icon!");
                    throw new InvalidOperationException("Wrong size value of icon. It should be a not-null value!");
                }

                if (btnIcon != null)
                {
                    // Depth is forced to 0. UpdateState copies a non-zero icon size into the icon
                    // style of each state it enters, so the size survives state changes.
                    btnIcon.Size = new Size(value.Width, value.Height, 0);
                    TNLog.I($"[{this.Name}] UpdateState TextAttr  btnIcon.SizeHeight : {btnIcon.SizeHeight}  btnIcon.SizeWidth : {btnIcon.SizeWidth}");
                }
            }
        }

        /// <summary>
        /// The text of the button's tooltips.
        /// When setting a new text, if there is no exist tooltip component, create a tooltip component automatically.
        /// </summary>
        public string TooltipsText
        {
            get
            {
                if (toolTip != null)
                {
                    return toolTip.Text;
                }
                else
                {
                    return null;
                }
            }
            set
            {
                // Cases: the same text as now does nothing; null or empty removes an existing
                // tooltip; with no tooltip, null or empty does nothing; otherwise a tooltip is
                // created if needed, starts hidden, and is positioned.
                if (toolTip != null)
                {
                    if (toolTip.Text == value)
                    {
                        return;
                    }

                    if (value == "" || value == null)
                    {
                        DisposeTooltip();
                        return;
                    }
                }
                else
                {
                    if (value == "" || value == null)
                    {
                        return;
                    }

                    CreateTooltip();
                    // A new tooltip stays hidden until focus or ShowTooltip reveals it.
                    toolTip?.Hide();
                    TNLog.I($"[" + Name + "] enter into button TooltipsText");
                }

                toolTip.Text = value;
                toolTip.IsNaturalWidth = true;
                TNLog.I($"[" + Name + "] enter into button TooltipText toolTip.Text : " + toolTip.Text);
                // Placement reads the tooltip's current size, so it runs after the text and
                // natural-width settings.
                SetTooltipPosition(tooltipPosition);
            }
        }

        /// <summary>
        /// The default position to show the tooltip.
        /// </summary>
        public TooltipPosition TooltipsPosition
        {
            get
            {
                return tooltipPosition;
            }
            set
            {
                // The value is kept even without a tooltip, so a tooltip created later is placed
                // with it.
                tooltipPosition = value;
                TNLog.I($"[{Name}] enter into button TooltipsPosition tooltipPosition : {tooltipPosition}");
                if (toolTip != null)
                {
                    SetTooltipPosition(tooltipPosition);
                }
            }
        }

        /// <summary>
        /// The time to show the tooltips.
        /// </summary>
        public uint TooltipDuration
        {
            get
            {
                return tooltipDuration;
            }
            set
            {
                tooltipDuration = value;
                TNLog.I($"[{Name}] enter into button  tooltipDuration : {tooltipDuration}");
            }
        }

        /// <summary>
        /// The type of enlarge method.
        /// </summary>
        public new EnlargeType EnlargeType
        {
            get
            {
                return base.EnlargeType;
            }
            set
            {
                // Also forwarded to the tooltip, if one exists at this moment.
                base.EnlargeType = value;

                if (toolTip != null)
                {
                    toolTip.EnlargeType = value;
                }
            }
        }

        /// <summary>
        /// Show tooltips.
        /// </summary>
        public void ShowTooltip()
        {
            if (toolTip != null)
            {
                // Pins the tooltip: focus changes stop hiding or re-showing it until HideTooltip
                // is called.
                isShowTooltip = true;
                toolTip.Show();
            }
        }

        /// <summary>
        /// Hide Tooltips.
        /// </summary>
        public void HideTooltip()
        {
            if (toolTip != null)
            {
                isShowTooltip = false;
                toolTip.Hide();
            }
        }

        /// <summary>
        /// Called when loses focus.
        /// </summary>
        public override void OnFocusLost()
        {
            TNLog.I($"[{Name}] enter into button OnFocusLost");
            // isEnable chooses between Normal and Disabled, so an enabled Selected button that
            // loses focus also becomes Normal.
            if (isEnable)
            {
                UpdateState(States.Normal);
            }
            else
            {
                UpdateState(States.Disabled);
            }

            // Hidden only when ShowTooltip has not pinned it.
            HideTooltips();
        }

        /// <summary>
        /// Called when gains the focus.
        /// </summary>
        public override void OnFocusGained()
        {
            TNLog.I($"[{Name}] enter into button OnFocusGained");
            // The navigation sound plays on every focus gain, whether the button is enabled or
            // not.
            AudioFeedback.Instance.Play(AudioFeedback.Pattern.MoveNavigation);
            if (isEnable)
            {
                UpdateState(States.Focused);
            }
            else
            {
                UpdateState(States.Disabled_focused);
            }

            // Shown for tooltipDuration unless it is already pinned visible.
            ShowTooltips();
        }

        /// <summary>
        /// Called when the Key button is pressed.
        /// </summary>
        /// <param name="key">The pressed key.</param>
        /// <returns>True if a button has click event, otherwise false.</returns>
        public override bool OnKey(Key key)
        {
            TNLog.I($"[{Name}] enter into button OnKey");
            // Only key-down of Return or keypad Enter is handled; all other keys and key-ups pass
            // through.
            switch (key.State)
            {
                case Key.StateType.Down:
                    if (key.KeyPressedName == "Return" || key.LogicalKey == "KP_Enter")
                    {
                        TNLog.I($"[{Name}] enter into button OnKey Return");
                        // Only the Focused state clicks: a Disabled_focused or Selected button
                        // ignores Enter.
                        if (currentState == States.Focused)
                        {
                            // The press sound and motion run before click subscribers are
                            // notified.
                            OnEnterKey(currentState);

                            // start consider ClickEventArgs
                            ClickEventArgs e = new ClickEventArgs
                            {
                                EventKey = key,
                                clickType = ClickType.Key
                            };
                            ClickHandler(e);
                        }
                    }

                    break;
            }

            // Always returns false, so the key is never reported as consumed, even after a click.
            return false;
        }

        /// <summary>
        /// Called when the Button is added to the Window's stage.
        /// </summary>
        /// <param name="sender">The message sender.</param>
        /// <param name="e">The event argument.</param>
        public void OnWindowConnection(object sender, EventArgs e)
        {
            TNLog.I($"[{Name}] enter into button OnStageConnection");
            // The tooltip sits beside the button in its parent, so it can only be attached once
            // the button has a parent.
            Tizen.NUI.Container parent = this.GetParent();
            if (parent == null)
            {
                TNLog.E($"[{Name}] parent is null, abnormal!!");
            }
            else if (toolTip != null)
            {
                parent.Add(toolTip);
            }
        }
    }
}
