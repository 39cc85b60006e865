/*
 * Implements the behaviour behind InputField. Initialize builds the background and the inner text
 * control, wires the focus, key and input-method handlers and sets defaults, and it must run
 * before any property is used. The focus and key handlers drive UpdateState, which moves framework
 * focus into the inner control on Selected, applies that state's background, plays a motion for
 * listed transitions and raises StateChangedEvent. Input-method callbacks track panel visibility
 * in isImfVisible, which ShowImf, HideImf and arrow-key focus moves consult, and forward panel
 * events to subscribers. A 10 ms timer fades the cursor colour in or out.
 */
using System;
using System.Collections.Generic;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;

namespace Tizen.TV.NUI
{
    public partial class InputField : Control
    {
        /// <summary>
        /// Sets every field to its default before building the children, since later handlers and
        /// property accessors read them. Each constructor calls this once.
        /// </summary>
        private void Initialize(bool isMultiline)
        {
            previousLayoutOfInputPanel = new Rectangle();
            this.isMultiline = isMultiline;
            currentState = States.Normal;
            isEnabled = true;
            isFocused = false;
            passwordChar = EmptyPasswordChar;
            // The defaults are: auto-selection on, Normal input method, sentence capitalisation,
            // automatic input panel on (applied by ShowImf) and TTS allowed.
            autoChangeFocusedStateToSelectedState = true;
            inputMethodType = InputMethodType.Normal;
            autoCapitalType = AutoCapitalTypes.Sentence;
            previousText = "";
            enableAutoInputPanel = true;
            enableBlockPlayTts = false;

            Name = "InputField";
            ParentOrigin = Tizen.NUI.ParentOrigin.TopLeft;
            PivotPoint = Tizen.NUI.PivotPoint.Center;
            Focusable = true;
            FocusGained += OnFocusGained;
            FocusLost += OnFocusLost;
            // base.KeyEvent is the View event; this class's own KeyEvent is a separate subscriber
            // list for keys from the inner control.
            base.KeyEvent += OnKeyEvent;

            // Only three transitions animate: Normal→Focused plays focus-in, while Focused→Normal
            // and Selected→Normal play focus-out. Example: gaining focus with auto-selection goes
            // Normal→Focused (focus-in) and then Focused→Selected (nothing).
            stateActionTable = new Dictionary<KeyValuePair<States, States>, Action>()
            {
                { new KeyValuePair<States, States>(States.Normal, States.Focused), PlayFocusInMotion },
                { new KeyValuePair<States, States>(States.Focused, States.Normal), PlayFocusOutMotion },
                {new KeyValuePair<States, States>(States.Selected, States.Normal), PlayFocusOutMotion }
            };
            backgroundImage = new ImageView()
            {
                Name = "InputField.Background",
                PositionUsesPivotPoint = true,
            };
            Add(backgroundImage);

            if (this.isMultiline == false)
            {
                // A fixed-offset width with factor -44 makes the text 44 units narrower than the
                // background and centred in it, while the height fills the parent.
                single = new TextField()
                {
                    Name = "InputField.SinglelineText",
                    TextColor = Color.Black,
                    FontFamily = "QuavilorOneUI_600",
                    HorizontalAlignment = Tizen.NUI.HorizontalAlignment.Begin,
                    VerticalAlignment = Tizen.NUI.VerticalAlignment.Center,
                    PointSize = 30,
                    Focusable = true,
                    EnableCursorBlink = true,
                    CursorWidth = specCursorWidth,
                    PrimaryCursorColor = Utility.Hex2Color(0x020202, 1.0f),
                    SecondaryCursorColor = Utility.Hex2Color(0x020202, 1.0f),
                    PlaceholderTextColor = Utility.Hex2Color(0x00000000, 0.5f),
                    WidthResizePolicy = ResizePolicyType.SizeFixedOffsetFromParent,
                    HeightResizePolicy = ResizePolicyType.FillToParent,
                    SizeModeFactor = new Vector3(-44.0f, 0.0f, 0.0f),
                    PositionUsesPivotPoint = true,
                    ParentOrigin = Tizen.NUI.ParentOrigin.Center,
                    PivotPoint = Tizen.NUI.PivotPoint.Center,
                    EnableSelection = true,
                    Ellipsis = false,
                    MatchSystemLanguageDirection = true
                };

                backgroundImage.Add(single);
                single.TextChanged += OnSinglelineTextChanged;
                single.KeyEvent += OnIMEKeyEvent;
                single.FocusLost += OnTextFocusLost;
                single.MaxLengthReached += OnMaxLengthReached;
                // The default character limit; MaximumLengthOfText can change it later.
                single.MaxLength = specToSetMaximumLengthOfText;
                // imf is taken from the chosen inner control, so every panel call targets that
                // control's input method context.
                imf = single.GetInputMethodContext();
            }
            else
            {
                // The multi-line editor gets no vertical alignment, selection setting or
                // max-length hook, and its offset is 40 units rather than 44.
                multi = new TextEditor()
                {
                    Name = "InputField.MultilineText",
                    TextColor = Color.Black,
                    FontFamily = "QuavilorOneUI_600",
                    HorizontalAlignment = Tizen.NUI.HorizontalAlignment.Begin,
                    PointSize = 30,
                    Focusable = true,
                    EnableCursorBlink = true,
                    CursorWidth = specCursorWidth,
                    PrimaryCursorColor = Utility.Hex2Color(0x020202, 1.0f),
                    SecondaryCursorColor = Utility.Hex2Color(0x020202, 1.0f),
                    PlaceholderTextColor = Utility.Hex2Color(0x00000000, 0.5f),
                    WidthResizePolicy = ResizePolicyType.SizeFixedOffsetFromParent,
                    HeightResizePolicy = ResizePolicyType.FillToParent,
                    SizeModeFactor = new Vector3(-40.0f, 0.0f, 0.0f),
                    MatchSystemLanguageDirection = true
                };
                backgroundImage.Add(multi);
                multi.TextChanged += OnMultilineTextChanged;
                multi.KeyEvent += OnIMEKeyEvent;
                multi.FocusLost += OnTextFocusLost;
                imf = multi.GetInputMethodContext();
            }

            // A 10 ms interval, matching the 10 that each tick adds to selectedAniCurrentTime; a
            // duration of 500 makes one fade.
            selectedAni = new Timer(10);
            selectedAni.Tick += OnSelectedAni;
            selectedAniDuration = 500;
            focusInAniPlayer = new AnimationPlayer(this, TVMotionType.FocusIn, AnimatorType.NUIAnimator);
            focusOutAniPlayer = new AnimationPlayer(this, TVMotionType.FocusOut, AnimatorType.NUIAnimator);

            // Auto-enable starts off. ShowImf turns it on with enableAutoInputPanel when the panel
            // is shown explicitly.
            imf.AutoEnableInputPanel(false);
            imf.StatusChanged += OnInputPanelVisibilityChanged;
            imf.EventReceived += OnInputPanelEventReceived;
            imf.Resized += OnInputPanelResized;
            isImfVisible = false;
            hasInternalControlFocus = false;
            showPasswordEnabled = false;
        }

        /// <summary>
        /// Does nothing without a subscriber, and then also leaves previousLayoutOfInputPanel
        /// unchanged. The previous layout is therefore the one from the last raised event, starting
        /// from an empty Rectangle.
        /// </summary>
        private void OnInputPanelResized(object sender, EventArgs e)
        {
            if (inputPanelLayoutChangedHandler != null)
            {
                Rectangle newLayoutOfInputPanel = imf.GetInputMethodArea();
                inputPanelLayoutChangedHandler(this, new InputPanelLayoutChangedEventArgs(previousLayoutOfInputPanel, newLayoutOfInputPanel));
                previousLayoutOfInputPanel = newLayoutOfInputPanel;
            }
        }

        /// <summary>
        /// Only PrivateCommand is forwarded, with the command text read from PredictiveString.
        /// Returning null sends no callback data back.
        /// </summary>
        private InputMethodContext.CallbackData OnInputPanelEventReceived(object source, InputMethodContext.EventReceivedEventArgs e)
        {
            TNLog.D(e.EventData.PredictiveString);
            switch (e.EventData.EventName)
            {
                case InputMethodContext.EventType.PrivateCommand:
                    inputPanelSpecificCommandHandler?.Invoke(this, new InputPanelSpecificCommandEventArgs(e.EventData.PredictiveString));
                    break;
            }
            return null;
        }

        /// <summary>
        /// Reads the current panel state instead of the event arguments. WillShow already counts as
        /// visible, so focus moves are blocked while the panel opens.
        /// </summary>
        private void OnInputPanelVisibilityChanged(object sender, InputMethodContext.StatusChangedEventArgs e)
        {
            TNLog.E(imf.GetInputPanelState().ToString());
            switch (imf.GetInputPanelState())
            {
                case InputMethodContext.State.Hide:
                    isImfVisible = false;
                    this.OnInputPanelVisible(this, new InputPanelVisibleEventArgs(false));
                    break;
                case InputMethodContext.State.Show:
                case InputMethodContext.State.WillShow:
                    isImfVisible = true;
                    this.OnInputPanelVisible(this, new InputPanelVisibleEventArgs(true));
                    break;
            }
        }

        private void OnMaxLengthReached(object sender, TextField.MaxLengthReachedEventArgs e)
        {
            maxLengthOfTextReachedHandler?.Invoke(this, new MaximumLengthTextReachedEventArgs());
        }

        /// <summary>
        /// A Return press while Focused with auto-selection off advances the field to Selected and
        /// consumes the key; every other key passes on.
        /// </summary>
        private bool OnKeyEvent(object source, View.KeyEventArgs e)
        {
            switch (e.Key.State)
            {
                case Key.StateType.Down:
                    {
                        if (e.Key.KeyPressedName == "Return")
                        {
                            if (currentState == States.Focused && autoChangeFocusedStateToSelectedState == false)
                            {
                                UpdateState(States.Selected);
                                return true;
                            }
                        }
                        break;
                    }
                default:
                    break;
            }
            return false;
        }

        /// <summary>
        /// The inner control lost focus: this clears the flag that SetFocus set and falls back to
        /// Normal or Disabled.
        /// </summary>
        private void OnTextFocusLost(object sender, EventArgs e)
        {
            hasInternalControlFocus = false;
            LoseFocus();
        }

        private void LoseFocus()
        {
            isFocused = false;
            if (isEnabled)
            {
                UpdateState(States.Normal);
            }
            else
            {
                UpdateState(States.Disabled);
            }
        }

        /// <summary>
        /// Losing outer focus because SetFocus moved it into the inner control is ignored; the
        /// state then changes only when the inner control loses focus.
        /// </summary>
        private void OnFocusLost(object sender, EventArgs e)
        {
            if (hasInternalControlFocus)
            {
                return;
            }

            LoseFocus();
        }

        /// <summary>
        /// With auto-selection on, two updates run: Focused, which plays focus-in from Normal, then
        /// Selected, which moves focus into the text control. A disabled field shows Dimmed
        /// instead.
        /// </summary>
        private void OnFocusGained(object sender, EventArgs e)
        {
            isFocused = true;
            if (isEnabled)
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
                UpdateState(States.Dimmed);
            }
        }

        /// <summary>
        /// Key handler for the inner text control. On key-down, Select raises Done, Cancel clears
        /// the text and raises Cancel, the arrows try to leave the field, and a keypad Enter also
        /// raises Done. The subscriber's result is returned unless an arrow has already moved
        /// focus, in which case true is returned.
        /// </summary>
        private bool OnIMEKeyEvent(object source, View.KeyEventArgs e)
        {
            TNLog.E(e.Key.DeviceClass.ToString() + "    " + e.Key.DeviceName + "     " + e.Key.State.ToString() + "     "
                + e.Key.KeyPressedName + ", logicalkey = " + e.Key.LogicalKey);
            bool moved = false;
            if (e.Key.State == Key.StateType.Down)
            {
                switch (e.Key.KeyPressedName)
                {
                    case "Select":
                        OnInputPanelInput(this, new InputPanelInputEventArgs(InputPanelMetaKey.Done));
                        break;
                    case "Cancel":
                        // Clearing goes through the Text property, so TextChangedEvent may fire
                        // before Cancel is raised.
                        Text = "";
                        OnInputPanelInput(this, new InputPanelInputEventArgs(InputPanelMetaKey.Cancel));
                        break;
                    case "Up":
                        moved = MoveFocusTo(UpFocusableView);
                        break;
                    case "Down":
                        moved = MoveFocusTo(DownFocusableView);
                        break;
                    case "Left":
                        moved = MoveFocusTo(LeftFocusableView);
                        break;
                    case "Right":
                        moved = MoveFocusTo(RightFocusableView);
                        break;
                }

                // Checked apart from the switch and by logical key name, so it runs alongside any
                // pressed-name case.
                if (e.Key.LogicalKey == "KP_Enter")
                {
                    OnInputPanelInput(this, new InputPanelInputEventArgs(InputPanelMetaKey.Done));
                }
            }

            // A move that counts as handled consumes the key without asking the subscriber.
            if (keyEventHandler != null && !moved)
            {
                return keyEventHandler(this, e);
            }

            return moved;
        }

        /// <summary>
        /// Returns whether the key counts as handled: false when the panel is visible or there is
        /// no neighbour, and true without moving when the neighbour is a disabled InputField. In
        /// every other case it returns the focus manager's result.
        /// </summary>
        private bool MoveFocusTo(View target)
        {
            if (isImfVisible || target == null)
            {
                return false;
            }

            if (target is InputField inputTarget)
            {
                if (!inputTarget.IsEnabled)
                {
                    // Focus stays where it is but the key is treated as consumed, so a disabled
                    // neighbouring field stops the move.
                    return true;
                }
            }

            return FocusManager.Instance.SetCurrentFocusView(target);
        }

        private void OnStateChange(object sender, StateChangedEventArgs e)
        {
            stateChangedHandler?.Invoke(sender, e);
        }

        private void OnSinglelineTextChanged(object sender, TextField.TextChangedEventArgs e)
        {
            OnTextChanged();
        }

        private void OnMultilineTextChanged(object sender, TextEditor.TextChangedEventArgs e)
        {
            OnTextChanged();
        }

        /// <summary>
        /// Runs only when there is a subscriber and the text really changed. previousText is
        /// updated only here, so while nobody subscribes it keeps the last reported text.
        /// </summary>
        private void OnTextChanged()
        {
            if ((textChangedHandler != null) && (previousText != Text))
            {
                TextChangedEventArgs e = new TextChangedEventArgs();
                textChangedHandler(this, e);
                previousText = Text;
                // Reads the new text aloud unless TTS is blocked or the field is in Password mode.
                if(!enableBlockPlayTts){
                    if (previousText != null && InputMethodOfInputPanel != InputMethodType.Password) {
                        TtsService.GetInstance().Play(previousText);
                    }
                }
            }
        }

        private void OnInputPanelInput(object sender, InputPanelInputEventArgs e)
        {
            inputPanelInputHandler?.Invoke(sender, e);
        }

        private void OnInputPanelVisible(object sender, InputPanelVisibleEventArgs e)
        {
            inputPanelVisibleHandler?.Invoke(sender, e);
        }

        /// <summary>
        /// Looks up the (source, target) pair. Transitions that are not listed, including
        /// same-state updates, play nothing.
        /// </summary>
        private void PlayMotion(States source, States target)
        {
            KeyValuePair<States, States> item = new KeyValuePair<States, States>(source, target);
            if (stateActionTable.ContainsKey(item))
            {
                stateActionTable[item].Invoke();
            }
        }

        /// <summary>
        /// Cancels a running focus-out first, so that the two motions do not overlap.
        /// </summary>
        private void PlayFocusInMotion()
        {
            if (focusOutAniPlayer != null && focusOutAniPlayer.State == AnimationPlayer.States.Playing)
            {
                focusOutAniPlayer.Stop(AnimationPlayer.EndActions.Cancel);
            }

            focusInAniPlayer.Play();
        }

        private void PlayFocusOutMotion()
        {
            if (focusInAniPlayer != null && focusInAniPlayer.State == AnimationPlayer.States.Playing)
            {
                focusInAniPlayer.Stop(AnimationPlayer.EndActions.Cancel);
            }

            focusOutAniPlayer.Play();
        }

        /// <summary>
        /// Starts the cursor invisible and fades it in over selectedAniDuration. The time resets to
        /// 0 even if a fade is already running.
        /// </summary>
        private void PlaySelectedInMotion()
        {
            SetCursorAlpha(0.0f);
            selectedAniTargetValue = 1.0f;
            selectedAniCurrentTime = 0;
            selectedAni.Start();
        }

        private void PlaySelectedOutMotion()
        {
            SetCursorAlpha(1.0f);
            selectedAniTargetValue = 0.0f;
            selectedAniCurrentTime = 0;
            selectedAni.Start();
        }

        /// <summary>
        /// Each 10 ms tick sets the alpha to elapsed divided by duration (or 1 minus that when
        /// fading out) and then advances the time. Example with 500: the ticks see 0, 10, …, 500
        /// and give alphas 0, 0.02, …, 1.0 over 51 ticks. After the tick at 500 the time is 510, so
        /// returning false stops the timer.
        /// </summary>
        private bool OnSelectedAni(object source, Timer.TickEventArgs e)
        {
            float currentAlpha = ((float)selectedAniCurrentTime / (float)selectedAniDuration);
            selectedAniCurrentTime += 10;

            if (selectedAniTargetValue != 1.0f)
            {
                currentAlpha = 1.0f - currentAlpha;
            }

            SetCursorAlpha(currentAlpha);

            if (selectedAniCurrentTime > selectedAniDuration)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Clamps the alpha to [0, 1] and applies it to both the primary and secondary cursor
        /// colours of whichever inner control exists.
        /// </summary>
        private void SetCursorAlpha(float alpha)
        {
            if (alpha > 1.0f)
            {
                alpha = 1.0f;
            }

            if (alpha < 0.0f)
            {
                alpha = 0.0f;
            }

            if (isMultiline)
            {
                multi.PrimaryCursorColor = Utility.Hex2Color(0x020202, alpha);
                multi.SecondaryCursorColor = Utility.Hex2Color(0x020202, alpha);
            }
            else
            {
                single.PrimaryCursorColor = Utility.Hex2Color(0x020202, alpha);
                single.SecondaryCursorColor = Utility.Hex2Color(0x020202, alpha);
            }
        }

        /// <summary>
        /// Only Selected moves framework focus into the text control. The flag is set first, so the
        /// outer FocusLost that the move fires is ignored.
        /// </summary>
        private void SetFocus(States newState)
        {
            if (newState == States.Selected)
            {
                hasInternalControlFocus = true;
                if (isMultiline)
                {
                    FocusManager.Instance.SetCurrentFocusView(multi);
                }
                else
                {
                    FocusManager.Instance.SetCurrentFocusView(single);
                }
            }
        }

        /// <summary>
        /// Every call raises StateChangedEvent, even when newState equals currentState. The order
        /// is: focus moves first, then the state's background is applied, then currentState
        /// changes, the transition motion plays, and subscribers are told the old and new states.
        /// </summary>
        private void UpdateState(States newState)
        {
            SetFocus(newState);
            States previousState;
            StateChangedEventArgs e;
            // Slots are null until attributes are applied, or when no background is configured;
            // the background then keeps its previous image.
            if (backgroundAttrsArray[(int)newState] != null)
            {
                ImageAttributes Attrs = backgroundAttrsArray[(int)newState];
                if (Attrs != null)
                    ApplyAttributes(backgroundImage, Attrs);
            }

            previousState = currentState;
            currentState = newState;
            PlayMotion(previousState, newState);
            e = new StateChangedEventArgs(previousState, newState);
            OnStateChange(this, e);
        }

        private void SetText(string text)
        {
            if (this.isMultiline)
            {
                multi.Text = text;
            }
            else
            {
                single.Text = text;
            }
        }

        private string GetText()
        {
            string text;
            if (isMultiline)
            {
                text = multi.Text;
            }
            else
            {
                text = single.Text;
            }
            return text;
        }

        /// <summary>
        /// isImfVisible makes a repeated request do nothing. After activating and showing the
        /// panel, auto-enable is restored to the StateEnableAutoInputPanel setting.
        /// </summary>
        private void ShowImf()
        {
            TNLog.E(String.Format("Request to show input panel ImfVisible[{0}]", isImfVisible));
            if (isImfVisible)
            {
                return;
            }

            imf.Activate();
            imf.ShowInputPanel();
            imf.AutoEnableInputPanel(enableAutoInputPanel);
            isImfVisible = true;
        }

        /// <summary>
        /// Mirrors ShowImf and also turns auto-enable off until the next ShowImf.
        /// </summary>
        private void HideImf()
        {
            TNLog.E(String.Format("Request to hide input panel ImfVisible[{0}]", isImfVisible));
            if (!isImfVisible)
            {
                return;
            }

            imf.Deactivate();
            imf.HideInputPanel();
            imf.AutoEnableInputPanel(false);
            isImfVisible = false;
        }

        /// <summary>
        /// When the password is hidden, the map selects show-last-character mode with a duration of
        /// 2000; when it is shown, hiding is turned off. The caller's map is changed in place.
        /// </summary>
        private void UpdatePropertyMapForPassword(ref PropertyMap propertyMap)
        {
            if (!showPasswordEnabled)
            {
                propertyMap.Add(HiddenInputProperty.Mode, new PropertyValue((int)HiddenInputModeType.ShowLastCharacter));
                propertyMap.Add(HiddenInputProperty.ShowLastCharacterDuration, new PropertyValue(2000));
            }
            else
            {
                propertyMap.Insert(HiddenInputProperty.Mode, new PropertyValue((int)HiddenInputModeType.HideNone));
            }
        }
    }
}
