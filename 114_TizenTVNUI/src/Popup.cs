using System;

using Tizen.TV.NUI.Components;
using static Tizen.TV.NUI.ControlBase;

namespace Tizen.TV.NUI
{
    /// <summary>
    /// Popup is a control which contains title and buttons.
    /// You can change its background color or image, text in title and buttons.
    /// You can change style of popup layout with Attributes.ButtonStyle.
    /// You can change text in title and button with Popup.TitleText and Popup.SetButtonText();
    /// @note Popup supports easy change UI attributes. Please refer Attributes.
    /// </summary>
    public partial class Popup : Control
    {
        /// <summary>
        /// The position style of buttons.
        /// </summary>
        public enum ButtonPositionStyle
        {
            /// <summary>
            /// The popup with buttons set at bottom.
            /// </summary>
            ButtonBottom,
            /// <summary>
            /// The popup with buttons set at right.
            /// </summary>
            ButtonRight,
        }

        /// <summary>
        /// event type
        /// </summary>
        public enum EventType
        {
            ButtonKeyUp, /**< KeyUp is pressed on a button */
            ButtonKeyDown,  /**< KeyDown is pressed on a button */
            ButtonKeyLeft,  /**< KeyLeft is pressed on a button */
            ButtonKeyRight, /**< KeyRight is pressed on a button */
            ButtonClicked,  /**< Click event is raised on a button */
        };

        /// <summary>
        /// The attributes of popup
        /// </summary>
        public class Attributes : Control.Attributes
        {
            /// <summary>
            /// Attributes's ButtonWidth
            /// </summary>
            public float?[] ButtonWidth;
            /// <summary>
            /// Attributes's BgImageAttrs
            /// </summary>
            public ImageAttributes BgImageAttrs = null;
            /// <summary>
            /// Attributes's ColorPickMaskImageAttrs
            /// </summary>
            public ImageAttributes ColorPickMaskImageAttrs = null;
            /// <summary>
            /// Attributes's TitleAttrs
            /// </summary>
            public TextAttributes TitleAttrs = null;
            /// <summary>
            /// Attributes's ButtonAttrs
            /// </summary>
            public Button.Attributes ButtonAttrs = null;
            /// <summary>
            /// Attributes's ButtonStyle
            /// </summary>
            public Popup.ButtonPositionStyle? ButtonStyle = null;
            /// <summary>
            /// Attributes's ButtonHeight
            /// </summary>
            public float? ButtonHeight = null;
            /// <summary>
            /// Attributes's TitleHeight
            /// </summary>
            public float? TitleHeight = null;
            /// <summary>
            /// Attributes's ButtonGap
            /// </summary>
            public int? ButtonGap = null;
            /// <summary>
            /// Attributes's ButtonBottomOffsetY
            /// </summary>
            public int? ButtonBottomOffsetY = null;
            /// <summary>
            /// Attributes's ButtonRightOffsetX
            /// </summary>
            public int? ButtonRightOffsetX = null;

            /// <summary>
            /// Constructor
            /// </summary>
            public Attributes() : base()
            {
            }

            /// <summary>
            /// Constructor
            /// </summary>
            /// <param name="attrs">Attributes to copy</param>
            public Attributes(Popup.Attributes attrs) : base(attrs)
            {
                // A null source leaves every field at its default, so copying from null gives the
                // same result as the parameterless constructor.
                if (attrs == null) return;

                // Nested attribute objects are cloned so that changing the copy never alters the
                // source; the value-type fields below are plain assignments.
                if (attrs.BgImageAttrs != null) this.BgImageAttrs = attrs.BgImageAttrs.Clone() as ImageAttributes;
                if (attrs.ColorPickMaskImageAttrs != null) this.ColorPickMaskImageAttrs = attrs.ColorPickMaskImageAttrs.Clone() as ImageAttributes;
                if (attrs.TitleAttrs != null) this.TitleAttrs = attrs.TitleAttrs.Clone() as TextAttributes;
                if (attrs.ButtonAttrs != null) this.ButtonAttrs = attrs.ButtonAttrs.Clone() as Button.Attributes;
                this.ButtonStyle = attrs.ButtonStyle;
                this.ButtonHeight = attrs.ButtonHeight;
                this.TitleHeight = attrs.TitleHeight;
                this.ButtonGap = attrs.ButtonGap;
                this.ButtonBottomOffsetY = attrs.ButtonBottomOffsetY;
                this.ButtonRightOffsetX = attrs.ButtonRightOffsetX;
                if (attrs.ButtonWidth != null) this.ButtonWidth = attrs.ButtonWidth.Clone() as float?[];
            }
            /// <summary>
            /// Clone
            /// </summary>
            /// <returns>Return Clone Object</returns>
            public override Control.Attributes Clone() { return new Popup.Attributes(this); }
        }

        #region PopupEventArgs and FocusChangedEventArgs

        /// <summary>
        /// Arguments.
        /// </summary>
        public class PopupEventArgs : Tizen.NUI.BaseComponents.View.KeyEventArgs
        {
            /// <summary>
            /// Names which key or click produced the event; ButtonIndex is the focused button at
            /// that moment.
            /// </summary>
            public Popup.EventType PopupEventType;
            public int ButtonIndex = 0;

        }

        /// <summary>
        /// Arguments.
        /// </summary>
        public class FocusChangedEventArgs : EventArgs
        {
            /// <summary>
            /// -1 in FromIndex means focus came from outside the popup, and -1 in ToIndex means
            /// focus left it.
            /// </summary>
            public int FromIndex;
            public int ToIndex;

        }

        #endregion

        /// <summary>
        /// Holds the current attributes; OnUpdate replaces the whole object and never merges into
        /// it.
        /// </summary>
        Popup.Attributes popupAttrs;

        Tizen.NUI.BaseComponents.ImageView bgImage;
        Tizen.NUI.BaseComponents.View colorPickMask;
        ColorBlendEffect colorBlendEffect;
        Tizen.NUI.BaseComponents.TextLabel titleText;
        Button[] popupButton;

        /// <summary>
        /// Kept only so FocusChangedCallback can report where focus came from.
        /// </summary>
        int previousFocusedIndex = 0;
        int focusedIndex = 0;
        int buttonCount = 0;

        float buttonSize = 0;
        /// <summary>
        /// Horizontal margin kept on each side of a bottom button row; UpdateButton counts it twice
        /// when deciding whether buttons must shrink.
        /// </summary>
        int leftPadding = 48;

        EventHandler<Popup.PopupEventArgs> clickCallbacks;
        EventHandler<Popup.FocusChangedEventArgs> focusChangedCbs;
        bool rtlEnable;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="attr">Attributes used for Popup</param>
        // Constructor
        public Popup(Popup.Attributes attr) : base(attr)
        {
            // Subscribed here and removed in Dispose, so a disposed popup no longer relays
            // direction changes.
            UIDirectionChangedEvent += OnUIDirectionChagned;
            // The starting direction comes from the system setting; later changes arrive through
            // OnUIDirectionChagned.
            rtlEnable = SystemProperty.Instance.UIDirection == UIDirection.Rtl;
            TNLog.D(" [------enter into Popup constructor with attribute parameter ------]");
            // With null attributes no child views are created, so later members that touch
            // titleText or the mask would have nothing to work on.
            if (attr != null)
            {
                this.popupAttrs = attr;
                Initialize();
            }
            else
            {
                TNLog.D(" [------enter into Popup constructor with null attribute parameter ------]");
            }
        }
        /// <summary>
        /// Constructor
        /// </summary>
        public Popup(string style) : base(style)
        {
            UIDirectionChangedEvent += OnUIDirectionChagned;
            rtlEnable = SystemProperty.Instance.UIDirection == UIDirection.Rtl;
            // The attributes are read from the shared style set; when the style is not found, an
            // empty attribute set is stored but no child views are built.
            Attributes attrs = StyleSet.GetAttribute(style, null, false, Tizen.TV.NUI.EnlargeType.TextOnly, false) as Attributes;

            if (attrs != null)
            {
                TNLog.D(" [------enter into Popup constructor with style parameter ------]");
                this.popupAttrs = attrs;
                Initialize();
            }
            else
            {
                this.popupAttrs = new Popup.Attributes();
                TNLog.D(" [------enter into Popup constructor with null style parameter ------]");
            }
        }

        /// <summary>
        /// The count of the button to be show.
        /// </summary>
        public int ButtonCount
        {
            set
            {
                // Setting the same count keeps the existing buttons and their texts; any other
                // value rebuilds every button and loses text, voice texts and enabled state.
                if (buttonCount == value) return;

                // Reset focus for safe.
                FocusedControl = null;

                // Runs over the old count before buttonCount is updated, so exactly the buttons
                // that were created are removed.
                for (int i = 0; i < buttonCount; i++)
                {
                    Remove(popupButton[i]);
                    popupButton[i].Dispose();
                    popupButton[i] = null;
                }

                buttonCount = value;
                // The index goes back to the first button because the old index may be beyond the
                // new count.
                focusedIndex = 0;
                CreateButton();
                UpdateButton();
            }
        }

        /// <summary>
        /// The index of focused button.
        /// @note index should set with buttonCount's range. 0 <= index <= buttonCount - 1
        /// </summary>
        public int FocusedButtonIndex
        {
            get
            {
                return focusedIndex;
            }
            set
            {
                // Out-of-range values are only logged and ignored, which makes stepping past
                // either end a no-op.
                if (value >= buttonCount || value < 0)
                {
                    TNLog.E("index = " + value + ". Wrong index value. It should be set between 0 and (ButtonCount -1).");
                    return;
                }
                // The index is stored even while the popup is unfocused, so OnFocusGained later
                // focuses this button.
                previousFocusedIndex = focusedIndex;
                focusedIndex = value;

                // Focus moves and the event fires only while the popup itself has focus; otherwise
                // only the index changes.
                if (this.IsFocused)
                {
                    FocusedControl = popupButton[focusedIndex];
                    // Raised so its focus visuals draw over neighbouring buttons.
                    popupButton[focusedIndex].RaiseToTop();
                    FocusChangedCallback(previousFocusedIndex, focusedIndex);
                }
            }
        }

        /// <summary>
        /// The text in the title.
        /// </summary>
        public string TitleText
        {
            set
            {
                // Stored in the attributes as well, so a later OnUpdate re-applies the same text.
                popupAttrs.TitleAttrs.Text = value;
                UpdateTitleText();
            }
        }

        /// <summary>
        /// The color applied to the color pick mask.
        /// </summary>
        public Tizen.NUI.Color ColorPickColor
        {
            set
            {
                // Does nothing until the mask attributes include a size.
                if (popupAttrs == null || popupAttrs.ColorPickMaskImageAttrs == null || popupAttrs.ColorPickMaskImageAttrs.Size == null) return;

                // A zero size or empty resource means there is no mask to tint, so any earlier
                // tint effect is taken off.
                if (popupAttrs.ColorPickMaskImageAttrs.Size.EqualTo(new Tizen.NUI.Size(0.0f, 0.0f, 0.0f)) || popupAttrs.ColorPickMaskImageAttrs.ResourceURL == "")
                {
                    TVView.RemoveEffect(colorPickMask, colorBlendEffect);
                    return;
                }

                colorBlendEffect.SetColor(value);
                TVView.ApplyEffect(colorPickMask, colorBlendEffect);
            }
        }

        /// <summary>
        /// Change button text
        /// </summary>
        /// <param name="index">index of button</param>
        /// <param name="text">button text</param>
        public void SetButtonText(int index, string text)
        {
            if (index >= buttonCount || index < 0)
            {
                TNLog.E("index = " + index + ". Wrong index value. It should be set between 0 and (ButtonCount -1).");
                return;
            }

            if (popupButton[index] != null)
            {
                if (popupAttrs.ButtonAttrs != null)
                {
                    // All buttons share the ButtonAttrs object, so this also changes the stored
                    // text used for buttons created later.
                    popupAttrs.ButtonAttrs.TextAttrs.Text = text;
                }
                popupButton[index].Text = text;
            }
        }

        /// <summary>
        /// Get button text
        /// </summary>
        /// <param name="index">index of button</param>
        /// <returns>button text</returns>
        public string GetButtonText(int index)
        {
            if (index >= buttonCount || index < 0)
            {
                TNLog.E("index = " + index + ". Wrong index value. It should be set between 0 and (ButtonCount -1).");
                // Both invalid indexes and missing buttons return an empty string, so the caller
                // cannot tell the two cases apart.
                return "";
            }

            if (popupButton[index] != null)
            {
                return popupButton[index].Text;
            }
            return "";
        }

        /// <summary>
        /// Enable or disable button
        /// </summary>
        /// <param name="index">index of button</param>
        /// <param name="enbale">true to enable</param>
        public void EnableButton(int index, bool enbale)
        {
            if (index >= buttonCount || index < 0)
            {
                TNLog.E("index = " + index + ". Wrong index value. It should be set between 0 and (ButtonCount -1).");
                return;
            }
            popupButton[index].StateEnable = enbale;
        }

        /// <summary>
        /// Whether button is enabled
        /// </summary>
        /// <param name="index">index of button</param>
        /// <returns>button enabled state</returns>
        public bool IsButtonEnabled(int index)
        {
            // An invalid index reports the button as enabled.
            bool result = true;
            if (index >= buttonCount || index < 0)
            {
                TNLog.E("index = " + index + ". Wrong index value. It should be set between 0 and (ButtonCount -1).");
                return result;
            }
            result = popupButton[index].StateEnable;
            return result;
        }

        /// <summary>
        /// Focus changed Event occurs.
        /// </summary>
        public event EventHandler<Popup.FocusChangedEventArgs> FocusChangedEvent
        {
            add
            {
                focusChangedCbs += value;
            }
            remove
            {
                focusChangedCbs -= value;
            }
        }

        /// <summary>
        /// Popup Event occurs.
        /// </summary>
        public event EventHandler<Popup.PopupEventArgs> PopupEvent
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
        /// @brief Raised when popup is focused.
        /// <pre>
        /// If ButtonCount is larger than 0, FocusedControl is changed from Popup to Popup Buttons
        /// For focus moving between popup buttons, use FocusedButtonIndex
        /// </pre>
        /// @since_tizen 5
        /// </summary>
        public override void OnFocusGained()
        {
            // The navigation sound plays even when the popup has no buttons.
            AudioFeedback.Instance.Play(AudioFeedback.Pattern.MoveNavigation);

            // With no buttons focus stays on the popup itself and no focus-changed event is
            // raised.
            if (buttonCount > 0)
            {
                FocusedControl = popupButton[focusedIndex];
                popupButton[focusedIndex].RaiseToTop();
                // -1 as the source index marks focus entering the popup from outside.
                FocusChangedCallback(-1, focusedIndex);
            }
        }

        /// <summary>
        /// @brief Raised when popup is unfocused.
        /// <pre>
        /// If ButtonCount is larger than 0, FocusedControl is changed from Popup Buttons to Popup.
        /// For focus moving between popup buttons, use FocusedButtonIndex
        /// </pre>
        /// @since_tizen 5
        /// </summary>
        public override void OnFocusLost()
        {
            FocusedControl = null;
            // -1 as the target index marks focus leaving the popup; focusedIndex is kept for the
            // next time it gains focus.
            FocusChangedCallback(focusedIndex, -1);
        }

        /// <summary>
        /// Set voice texts of button.
        /// Default texts (Button text) will be replaced.
        /// </summary>
        /// <param name="index">index of button</param>
        /// <param name="voiceCommands">A string array that contains voice texts</param>
        public void SetButtonVoiceTexts(int index, string[] voiceCommands)
        {
            if (index >= buttonCount || index < 0)
            {
                TNLog.E("index = " + index + ". Wrong index value. It should be set between 0 and (ButtonCount -1).");
                return;
            }

            if (popupButton[index] != null)
            {
                // Replaces the button's default voice text, which is its label.
                popupButton[index].VoiceTexts = voiceCommands;
            }
        }

        /// <summary>
        /// Set voice texts of button.
        /// Default texts (Button text) will be replaced.
        /// You can add translatable text that exists in translationTable of Voice Control service
        /// If two texts are added, text added by translatable function will be operated.
        /// </summary>
        /// <param name="index">index of button</param>
        /// <param name="translateIds">A string array that contains translation IDs</param>
        public void SetButtonTranslateTexts(int index, string[] translateIds)
        {
            if (index >= buttonCount || index < 0)
            {
                TNLog.E("index = " + index + ". Wrong index value. It should be set between 0 and (ButtonCount -1).");
                return;
            }

            if (popupButton[index] != null)
            {
                popupButton[index].TranslatableVoiceTexts = translateIds;
            }
        }

        /// <summary>
        /// Allows a control to handle the key event.
        /// @since_tizen 5
        /// </summary>
        /// <param name="e">The key.</param>
        /// <returns>
        /// True, if the event is consumed by the control.
        /// </returns>
        public override bool OnKey(Tizen.NUI.Key e)
        {
            TNLog.D("[-----OnKeyPressed--------]");

            // Only key presses are handled; key releases pass on to other handlers unconsumed.
            if (e.State != Tizen.NUI.Key.StateType.Down) return false;

            string keyName = e.KeyPressedName;
            // In a vertical column the key name is read through a vertical-direction mapping, so
            // in this layout Up and Down drive focus.
            if (popupAttrs.ButtonStyle == ButtonPositionStyle.ButtonRight)
            {
                keyName = TVKeyExtension.KeyPressedNameInVerticalDirection(e);
            }
            if (keyName == "Right")
            {
                TNLog.D("[-------right--------before focusedIndex =" + focusedIndex + "----]");
                if (popupAttrs.ButtonStyle == ButtonPositionStyle.ButtonBottom)
                {
                    // In right-to-left layout the buttons are placed in reverse order, so Right
                    // moves focus to a lower index. At the last button the key is not consumed and
                    // focus can leave the popup.
                    if (focusedIndex < buttonCount - 1 && !rtlEnable)
                    {
                        FocusedButtonIndex += 1;
                        return true;
                    }
                    else if (focusedIndex > 0 && rtlEnable)
                    {
                        FocusedButtonIndex -= 1;
                        return true;
                    }
                }
            }
            else if (keyName == "Left")
            {
                TNLog.D("[-------Left--------before focusedIndex =" + focusedIndex + "----]");
                if (popupAttrs.ButtonStyle == ButtonPositionStyle.ButtonBottom)
                {

                    if (focusedIndex > 0 && !rtlEnable)
                    {
                        FocusedButtonIndex -= 1;
                        return true;
                    }
                    else if (focusedIndex < buttonCount - 1 && rtlEnable)
                    {
                        FocusedButtonIndex += 1;
                        return true;
                    }
                }
                else
                {
                    // In a column layout Left is reported to listeners but still returns false, so
                    // the key also passes on.
                    PopupEventArgs buttonData = new PopupEventArgs
                    {
                        ButtonIndex = focusedIndex,
                        PopupEventType = Popup.EventType.ButtonKeyLeft,
                        Key = e
                    };
                    clickCallbacks?.Invoke(this, buttonData);
                }

            }
            else if (keyName == "Up")
            {
                TNLog.D("[-------Up--------before focusedIndex =" + focusedIndex + "----]");
                if (popupAttrs.ButtonStyle == ButtonPositionStyle.ButtonRight)
                {
                    if (focusedIndex > 0)
                    {
                        FocusedButtonIndex -= 1;
                        return true;
                    }
                }
                else
                {
                    // Up in a row layout is reported to listeners only and not consumed, so the
                    // key can still move focus out of the popup.
                    if (clickCallbacks != null)
                    {
                        Popup.PopupEventArgs buttonData = new Popup.PopupEventArgs
                        {
                            ButtonIndex = focusedIndex,
                            PopupEventType = Popup.EventType.ButtonKeyUp,
                            Key = e
                        };
                        clickCallbacks(this, buttonData);
                    }
                }
            }
            else if (keyName == "Down")
            {
                TNLog.D("[-------Down--------before focusedIndex =" + focusedIndex + "----]");

                if (popupAttrs.ButtonStyle == ButtonPositionStyle.ButtonRight)
                {
                    if (focusedIndex < buttonCount - 1)
                    {
                        FocusedButtonIndex += 1;
                        return true;
                    }
                }
            }
            else if (keyName == "Return" || e.LogicalKey == "KP_Enter")
            {
                // Enter is forwarded only when a popup button really holds focus; the button's own
                // key handling then raises ClickedEvent.
                if (FocusedControl != null && FocusedControl == popupButton[focusedIndex])
                {
                    AudioFeedback.Instance.Play(AudioFeedback.Pattern.Select);
                    return FocusedControl.OnKey(e);
                }
            }
            return false;
        }

        /// <summary>
        /// @brief Called when internal attributes must be updated after an external change to those attributes.
        /// <pre>
        /// Before update attributes, all fields which could have been modified (ex: TitleText) need to be synced to attributes on OnUpdate.
        /// After sync, UpdateXXX will be called to update view properties on OnUpdate.
        /// </pre>
        /// </summary>
        /// <param name="attrs">The attributes to be applied, in which a null value for an attribute empty (not assigned) attribute.</param>
        protected override void OnUpdate(Control.Attributes attrs)
        {
            // A cast failure, including a base-class attribute set, replaces the attributes with
            // empty defaults and skips every view update.
            popupAttrs = attrs as Popup.Attributes;

            if (popupAttrs == null)
            {
                popupAttrs = new Popup.Attributes { BgImageAttrs = new ImageAttributes(), TitleAttrs = new TextAttributes(), ColorPickMaskImageAttrs = new ImageAttributes() };
                return;
            }

            // Title text set on the label is copied back first so that applying the new attributes
            // does not clear it.
            if (titleText.Text != null) popupAttrs.TitleAttrs.Text = titleText.Text;
            
            // The title is laid out from this.Size and the buttons from the current count, so
            // these updates follow the size already applied to the popup.
            UpdateBackgroundImage();
            UpdateColorPickMask();
            UpdateTitleText();
            UpdateButton();
        }

        /// <summary>
        /// Dispose popup.
        /// </summary>
        /// <param name="type">dispose type</param>
        protected override void Dispose(Tizen.NUI.DisposeTypes type)
        {
            // Repeated Dispose calls return early, so each child is released only once.
            if (disposed)
            {
                return;
            }

            // Child views are released only on explicit disposal; the base class handles the rest
            // in every case.
            if (type == Tizen.NUI.DisposeTypes.Explicit)
            {
                if (bgImage != null)
                {
                    Remove(bgImage);
                    bgImage.Dispose();
                    bgImage = null;
                }
                if (colorPickMask != null)
                {
                    Remove(colorPickMask);
                    colorPickMask.Dispose();
                    colorPickMask = null;
                }
                if (titleText != null)
                {
                    Remove(titleText);
                    titleText.Dispose();
                    titleText = null;
                }
                // Unsubscribed before the buttons go, so a direction change cannot call
                // UpdateButton on disposed buttons.
                UIDirectionChangedEvent -= OnUIDirectionChagned;
                if (popupButton != null)
                {
                    // Buttons are removed and disposed but their array slots are not cleared here.
                    foreach(Button button in popupButton)
                    {
                        if (button != null)
                        {
                            Remove(button);
                            button.Dispose();
                        }
                    }
                }
            }

            base.Dispose(type);
        }
    }
}
