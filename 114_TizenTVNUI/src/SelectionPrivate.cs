/*
 * Implements the visible behaviour of a Tizen TV check-style control built from up to four
 * children: an optional background ImageView (bgImg), the check image (selectionImg), an overlay
 * (frameImg) that plays frame-by-frame check animations, and an optional TextLabel. Focus, tap,
 * key and property changes all go through UpdateState, which stores the new state and then
 * re-applies the background image, text attributes, check image and layout in a fixed order before
 * raising StateChangeEvent. InitialAttributes copies style data into fields and must run before
 * Initialize, because Initialize decides which children to create from those fields. Focus changes
 * also drive opacity animations on bgImg, and direction changes mirror child X positions.
 */
using System;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.Uix.VoiceControlWidget;
using Tizen.Uix.Tts;

namespace Tizen.TV.NUI
{
    public abstract partial class Selection : Control
    {
        /// <summary>
        /// Central refresh path: toState indexes the per-state arrays (textAttr, bgImgAttr,
        /// bgImgSpritSize) as 0..3, so States.All (4) is never used as an index. forceUpdate makes
        /// UpdateCheck re-pick the check image even if nothing changed, and isBgUpdate=false leaves
        /// the background image and its geometry untouched.
        /// </summary>
        void UpdateState(States toState, bool forceUpdate = false, bool isBgUpdate = true)
        {
            TNLog.I("Change to " + toState.ToString());
            // fromState is kept only to tell whether a StateChanged event is due.
            States fromState = currentState;
            // currentState is assigned before the guards below, so even when a guard returns early
            // the stored state already equals toState.
            currentState = toState;

            if (toState == States.All)
            {
                return;
            }
            else
            {
                // A disabled state is refused while the control is enabled, and the next guard
                // refuses an enabled state while it is disabled, so isEnable must be set before
                // UpdateState is called (StateEnable does this).
                if ((toState == States.Disabled || toState == States.DisabledFocused) && isEnable == true)
                {
                    return;
                }

                if ((toState == States.Disabled || toState == States.DisabledFocused) == false && isEnable == false)
                {
                    return;
                }

                if (isBgUpdate)
                {
                    UpdateBGImg(toState);
                }
                TextAttributes tAttr = textAttr?[(int)toState];
                UpdateText(selectionText, tAttr);

                // UpdateCheck compares oldCheckState with isChecked, so it has to run before both
                // are synced at the end of this method.
                UpdateCheck(forceUpdate);

                UpdateTextPosSize(isBgUpdate);

                UpdateImgPosSize(isBgUpdate);

                if (stateChangeHandlers != null)
                {
                    TNLog.I("Send stateChange event");
                    eventArgs = new StateChangeEventArgs(this);
                    // CheckChanged takes priority: if the check state and the visual state both
                    // changed in one call, only one event is raised, of type CheckChanged.
                    if (oldCheckState != isChecked)
                    {
                        eventArgs.EventType = SelectionEventType.CheckChanged;
                        stateChangeHandlers(this, eventArgs);
                    }
                    else if (fromState != currentState)
                    {
                        eventArgs.EventType = SelectionEventType.StateChanged;
                        stateChangeHandlers(this, eventArgs);
                    }
                }
                // Syncing the "old" copies here makes the next UpdateState report only changes
                // made after this call.
                oldCheckState = isChecked;
                oldStateEnable = isEnable;
            }
        }

        void PlayCheckAni(string[] imgArray)
        {
            // frameImg is raised above selectionImg so the animation frames cover the static check
            // image while they play.
            frameImg.RaiseToTop();
            // Any running sequence is cancelled before the image list is swapped, so a quick
            // check/uncheck restarts cleanly with the new frames.
            frameAni.Stop(Animation.EndActions.Cancel);
            frameAni.ImageArray = imgArray;
            frameImg.Show();
            frameAni.Play();
        }

        void ShowCheckInImg(ImageAttributes imgAttr)
        {
            if (imgAttr.ResourceURL != null)
            {
                selectionImg.Size = imgAttr.Size;
                selectionImg.ResourceUrl = imgAttr.ResourceURL;
                selectionImg.Show();
            }
        }

        /// <summary>
        /// Sizes bgImg to the control, or in multiline mode to the text height plus top and bottom
        /// padding, then grows it by the per-state sprite margins [left, right, top, bottom].
        /// Example: control 300x60 with margins {10, 10, 5, 5} puts bgImg at (-10, -5) with size
        /// 320x70.
        /// </summary>
        void UpdateBgPosSize()
        {
            if (bgImg != null)
            {
                float x = 0;
                float y = 0;
                float width = SizeWidth;
                float height = SizeHeight;
                if (enableMultiline && selectionText != null)
                {
                    // padding is read as [left, right, top, bottom]: indices 2 and 3 add vertical
                    // padding around the wrapped text.
                    height = selectionText.GetHeightForWidth(selectionText.SizeWidth) + padding[2] + padding[3];
                }

                if (bgImgSpritSize != null && bgImgSpritSize[(int)currentState] != null)
                {
                    x = -bgImgSpritSize[(int)currentState][0];
                    y = -bgImgSpritSize[(int)currentState][2];
                    width = width + bgImgSpritSize[(int)currentState][0] + bgImgSpritSize[(int)currentState][1];
                    height = height + bgImgSpritSize[(int)currentState][2] + bgImgSpritSize[(int)currentState][3];
                }

                bgImg.Position = new Position(x, y, 0);
                bgImg.Size = new Size(width, height, 0);
            }
        }

        /// <summary>
        /// The text starts after left padding, check image width and spacing, and fills the width
        /// up to right padding. Example: padding {20, 20, 10, 10}, image 40 wide, spacing 12,
        /// control 400 wide gives x = 72 and width = 308; in right-to-left the label goes to 400 -
        /// 72 - 308 = 20.
        /// </summary>
        void UpdateTextPosSize(bool isUpdateBg = true)
        {
            if (selectionText != null)
            {
                float x = padding[0] + selectionImg.SizeWidth + spacing;
                float y = 0;
                float width = SizeWidth - x - padding[1];
                // The height comes from the label's own wrapping at the computed width, so Text
                // must be set before the layout is meaningful.
                float height = selectionText.GetHeightForWidth(width);

                selectionText.Size = new Size(width, height, 0);
                if (enableMultiline)
                {
                    y = padding[2];

                    // In multiline mode the background height depends on the text height, so the
                    // background is re-laid here after the text has been sized.
                    if (isUpdateBg == true)
                    {
                        UpdateBgPosSize();
                    }
                }
                else
                {
                    // Single-line text is centred vertically in the control.
                    y = (SizeHeight - height) / 2.0f;
                }
                selectionText.Position = uiDirection == UIDirection.LTR ? new Position(x, y, 0) : new Position(SizeWidth - x - selectionText.SizeWidth, y, 0);

                // Auto-scroll is re-evaluated after each resize, because it depends on whether the
                // text now overflows its width.
                EnableSelectTextScroll();
            }
        }

        /// <summary>
        /// Lays out the background (optional), check image and animation overlay; all three share
        /// the left padding, and in right-to-left they are mirrored against the control width.
        /// </summary>
        void UpdateImgPosSize(bool isUpdateBg = true)
        {
            if (isUpdateBg == true)
            {
                UpdateBgPosSize();
            }

            if (selectionImg != null)
            {
                float x = padding[0];
                float y = 0.0f;
                if (enableMultiline)
                {
                    y = padding[2];
                }
                else
                {
                    // Outside multiline mode the check image is centred vertically, e.g. control
                    // height 60 and image height 40 gives y = 10.
                    y = (SizeHeight - selectionImg.SizeHeight) / 2;
                }

                selectionImg.Position = uiDirection == UIDirection.LTR ? new Position(x, y, 0) : new Position(SizeWidth - x - selectionImg.SizeWidth, y, 0);
            }

            if (frameImg != null)
            {
                float frameX = padding[0];
                float selectImgHeight = 0.0f;
                if (selectionImg != null)
                {
                    selectImgHeight = selectionImg.SizeHeight;
                }
                // The overlay uses the check image height so animation frames line up with the
                // static image; with no selectionImg it is centred on a zero height.
                float frameY = (SizeHeight - selectImgHeight) / 2;
                if (enableMultiline)
                {
                    frameY = padding[2];
                }
                frameImg.Position = uiDirection == UIDirection.LTR ? new Position(frameX, frameY, 0) : new Position(SizeWidth - frameX - (selectionImg != null ? selectionImg.SizeWidth : 0), frameY, 0);
            }
        }

        /// <summary>
        /// Applies the state's text style and dims the label to 40% opacity in both disabled
        /// states; returns without change when either argument is null.
        /// </summary>
        void UpdateText(TextLabel textLabel, TextAttributes attr)
        {
            if (attr == null)
            {
                TNLog.I("TextAttributes is null");
                return;
            }

            if (textLabel == null)
            {
                TNLog.I("TextLabel is null");
                return;
            }

            ApplyAttributes(textLabel, attr);
            // currentState is read rather than a parameter, which works because UpdateState stores
            // toState before calling this.
            if (currentState == States.Disabled || currentState == States.DisabledFocused)
            {
                textLabel.Opacity = 0.4f;
            }
            else
            {
                textLabel.Opacity = 1.0f;
            }
            selectionText.HorizontalAlignment = HorizontalAlignment.Begin;
        }

        /// <summary>
        /// Marquee scrolling applies only in single-line mode and only while Focused, when the
        /// text's natural width exceeds the label width and the style sets EnableAutoScroll; in
        /// every other case scrolling is turned off.
        /// </summary>
        void EnableSelectTextScroll()
        {
            if (!enableMultiline)
            {
                if (currentState == States.Focused &&
                    selectionText.NaturalSize2D.Width > selectionText.Size2D.Width &&
                    textAttr[(int)currentState].EnableAutoScroll != null)
                {
                    selectionText.EnableAutoScroll = textAttr[(int)currentState].EnableAutoScroll.Value;
                }
                else
                {
                    selectionText.EnableAutoScroll = false;
                }
            }
        }

        /// <summary>
        /// Swaps the background image and nine-patch border to the target state's entry; a null URL
        /// or Border keeps the previous value, so states may share assets by leaving fields null.
        /// </summary>
        void UpdateBGImg(States toState)
        {
            if (bgImgAttr == null)
            {
                TNLog.I("Background image attribute is null");
                return;
            }

            ImageAttributes toStateImgAttr = bgImgAttr[(int)toState];
            if (toStateImgAttr == null)
            {
                TNLog.I("Target state background image attribute is null");
                return;
            }

            if (bgImg == null)
            {
                TNLog.I("Background image is null");
                return;
            }

            if (toStateImgAttr.ResourceURL != null)
            {
                bgImg.ResourceUrl = toStateImgAttr.ResourceURL;
            }

            if (toStateImgAttr.Border != null)
            {
                bgImg.Border = toStateImgAttr.Border;
            }
        }

        /// <summary>
        /// Shows a static check image and hides the animation overlay; a null Size or URL leaves
        /// the current value in place.
        /// </summary>
        void UpdateSelectionImg(ImageAttributes attr)
        {
            if (attr == null)
            {
                TNLog.I("Selection image attribute is null");
                return;
            }

            if (selectionImg == null)
            {
                TNLog.W("Selection image is null");
                return;
            }

            if (attr.Size != null)
            {
                selectionImg.Size = attr.Size;
            }

            if (attr.ResourceURL != null)
            {
                selectionImg.ResourceUrl = attr.ResourceURL;
            }

            if (frameImg != null)
            {
                frameImg.Hide();
            }
            selectionImg.Show();
            selectionImg.RaiseToTop();
        }

        /// <summary>
        /// Two independent passes: the first reacts to a check toggle, preferring a frame animation
        /// when one is configured; the second reacts to an enable change or forceUpdate and picks
        /// one of the four static images.
        /// </summary>
        void UpdateCheck(bool forceUpdate = false)
        {
            if (oldCheckState != isChecked)
            {
                TNLog.I("update check state = " + isChecked.ToString());

                if (isChecked)
                {
                    if (checkInAniImgsUrl != null)
                    {
                        // The static image is hidden so only the animation frames are visible
                        // while the sequence plays.
                        selectionImg.Hide();
                        PlayCheckAni(checkInAniImgsUrl);
                    }
                    else
                    {
                        UpdateSelectionImg(checkImgAttr);
                    }
                }
                else
                {
                    if (checkOutAniImgsUrl != null)
                    {
                        selectionImg.Hide();
                        PlayCheckAni(checkOutAniImgsUrl);
                    }
                    else
                    {
                        UpdateSelectionImg(unCheckImgAttr);
                    }
                }
            }

            // If check button is disabled, it should be displayed as Disabled when it is checked.
            if (oldStateEnable != isEnable || forceUpdate == true)
            {
                // If both passes run, this one runs last, so its UpdateSelectionImg call hides
                // frameImg and leaves the static image on top.
                TNLog.I("update enable state = " + isEnable.ToString());
                if (isChecked)
                {
                    if (isEnable)
                    {
                        UpdateSelectionImg(checkImgAttr);
                    }
                    else
                    {
                        UpdateSelectionImg(disabledCheckImgAttr);
                    }

                }
                else
                {
                    if (isEnable)
                    {
                        UpdateSelectionImg(unCheckImgAttr);
                    }
                    else
                    {
                        UpdateSelectionImg(disabledUnCheckImgAttr);
                    }
                }
            }
        }

        /// <summary>
        /// It is a method to play animation by clicking CheckButton.
        /// </summary>
        protected void PlayClickMotion()
        {
            TNLog.D("Enter");
            if (bgImg == null)
            {
                return;
            }
            StopAnimationPlayer(pressFeedbackAniPlayer);
            if (pressFeedbackAniPlayer == null)
            {
                pressFeedbackAniPlayer = new AnimationPlayer(this, TVMotionType.PressFeedback, AnimatorType.NUIAnimator);
            }
            pressFeedbackAniPlayer.Play();
        }

        /// <summary>
        /// Disposes of the CheckButton.
        /// </summary>
        /// <param name="type">Dispose type.</param>
        protected override void Dispose(DisposeTypes type)
        {
            // Guard against a second dispose; managed children and handlers are released only for
            // explicit disposal, and base.Dispose runs in both cases.
            if (disposed)
            {
                return;
            }
            if (type == DisposeTypes.Explicit)
            {
                frameAni?.Stop(Animation.EndActions.Cancel);
                frameAni = null;

                if (focusOutAniPlayer != null)
                {
                    focusOutAniPlayer.Stop(AnimationPlayer.EndActions.Cancel);
                    focusOutAniPlayer.Clear();
                    focusOutAniPlayer.Dispose();
                    focusOutAniPlayer = null;
                }

                if (focusInAniPlayer != null)
                {
                    focusInAniPlayer.Stop(AnimationPlayer.EndActions.Cancel);
                    focusInAniPlayer.Clear();
                    focusInAniPlayer.Dispose();
                    focusInAniPlayer = null;
                }

                if (pressFeedbackAniPlayer != null)
                {
                    pressFeedbackAniPlayer.Stop(AnimationPlayer.EndActions.Cancel);
                    pressFeedbackAniPlayer.Clear();
                    pressFeedbackAniPlayer.Dispose();
                    pressFeedbackAniPlayer = null;
                }

                // Detaching handlers before disposing the detector keeps callbacks from reaching a
                // half-disposed control.
                this.UIDirectionChangedEvent -= OnUIDirectionChangedEvent;
                if (tapGestrueDector != null)
                {
                    tapGestrueDector.Detected -= OnTapGestrueDetected;
                    tapGestrueDector.Dispose();
                    tapGestrueDector = null;
                }
            }
            base.Dispose(type);
        }

        /// <summary>
        /// The method called for updating attributes of Selection.
        /// </summary>
        /// <param name="attrs">Whole attributes for Selection (Control scope's + Selection scope)</param>
        protected override void OnUpdate(Control.Attributes attrs)
        {
            // The first attributes received are adopted directly; later ones are applied only when
            // they are a different object of this Attributes type, and in both cases the full
            // state is re-applied with forceUpdate so the check image is redrawn.
            if (this.attrs == null)
            {
                TNLog.I("Set new attributes");
                this.attrs = attrs;
                InitialAttributes(attrs as Attributes);
                UpdateState(currentState, true, true);
            }
            else
            {
                Attributes oldAttrs = this.attrs as Attributes;
                Attributes newAttrs = attrs as Attributes;

                if (newAttrs != null && oldAttrs != newAttrs)
                {
                    TNLog.I("Change attributes");
                    this.attrs = attrs;
                    InitialAttributes(newAttrs);
                    UpdateState(currentState, true, true);
                }
            }
        }

        /// <summary>
        /// A method called when the control is selected.
        /// </summary>
        protected virtual void OnSelected()
        {
        }

        /// <summary>
        /// Stops a player only while it is playing, cancelling rather than completing it; a null
        /// player is ignored.
        /// </summary>
        void StopAnimationPlayer(AnimationPlayer player)
        {
            if (player != null && player.State == AnimationPlayer.States.Playing)
            {
                player.Stop(AnimationPlayer.EndActions.Cancel);
            }
        }

        /// <summary>
        /// The fade-in player is built once with its bgImg opacity target and replayed on later
        /// focus gains; the opposite fade-out is stopped first so the two never fight over opacity.
        /// </summary>
        void PlayFocusInMotion()
        {
            TNLog.I("Enter");

            if (bgImg == null)
            {
                TNLog.I("Background image is null");
                return;
            }

            StopAnimationPlayer(focusOutAniPlayer);

            if (focusInAniPlayer == null)
            {
                focusInAniPlayer = new AnimationPlayer(this, TVMotionType.FocusIn, AnimatorType.NUIAnimator);
                focusInAniPlayer.AnimateTo(bgImg, "Opacity", Constants.OPACITY_ORIGINAL, 0, Constants.DURATION_APPEAR_OPACITY, AnimationCurve.Basic);
            }
            focusInAniPlayer.Play();
        }

        void PlayFocusOutMotion()
        {
            TNLog.I("Enter");

            if (bgImg == null)
            {
                return;
            }

            StopAnimationPlayer(focusInAniPlayer);

            if (focusOutAniPlayer == null)
            {
                focusOutAniPlayer = new AnimationPlayer(this, TVMotionType.FocusOut, AnimatorType.NUIAnimator);
                focusOutAniPlayer.AnimateTo(bgImg, "Opacity", Constants.OPACITY_HIDE, 0, Constants.DURATION_APPEAR_OPACITY, AnimationCurve.Basic);
            }
            focusOutAniPlayer.Play();
        }


        /// <summary>
        /// Applies the current state's background image and geometry once the fade-out has ended,
        /// since OnFocusLost skips the background update while bgImg is fading.
        /// </summary>
        void OnFocusOutFinished(object sender, EventArgs e)
        {
            UpdateBGImg(currentState);
            UpdateBgPosSize();
        }
        void OnFocusGained(object sender, EventArgs e)
        {
            TNLog.I("Enter");
            AudioFeedback.Instance.Play(AudioFeedback.Pattern.MoveNavigation);

            // Syncing oldCheckState here stops a focus change from being reported as CheckChanged.
            oldCheckState = CheckState;
            isFocused = true;
            States toState;
            if (isEnable == false)
            {
                toState = States.DisabledFocused;
            }
            else
            {
                toState = States.Focused;
            }
            UpdateState(toState, false, true);

            if (bgImg != null)
            {
                // bgImg is set to transparent before the fade-in, so the new background appears
                // gradually from zero opacity.
                bgImg.Opacity = 0.0f;
                PlayFocusInMotion();
            }
        }

        void OnFocusLost(object sender, EventArgs e)
        {
            TNLog.I("Enter");

            oldCheckState = CheckState;
            isFocused = false;
            States toState;
            if (isEnable == false)
            {
                toState = States.Disabled;
            }
            else
            {
                toState = States.Normal;
            }

            // With a background, the image is not swapped during the fade-out, so the focused look
            // stays visible while it fades.
            if (bgImg != null)
            {
                UpdateState(toState, false, false);
            }
            else
            {
                UpdateState(toState, false, true);
            }

            if (bgImg != null)
            {
                PlayFocusOutMotion();
            }
        }

        /// <summary>
        /// Return on key-down plays the select sound even when disabled, but only an enabled
        /// control runs OnSelected; returning false leaves the event to other handlers.
        /// </summary>
        bool OnKeyEvent(object o, View.KeyEventArgs e)
        {
            switch (e.Key.State)
            {
                case Key.StateType.Down:
                    if (e.Key.KeyPressedName == "Return")
                    {
                        TNLog.I("Return key pressed");
                        AudioFeedback.Instance.Play(AudioFeedback.Pattern.Select);
                        if (isEnable == true)
                        {
                            OnSelected();
                        }
                    }
                    break;
            }
            return false;
        }

        /// <summary>
        /// Copies the style into fields; a null entry keeps the current field value, except
        /// EnableMultilineTextState and Spacing, which are overwritten every time. Arrays are
        /// copied with Array.Clone, a shallow copy: the outer arrays are new, but their elements
        /// are still shared with the style.
        /// </summary>
        void InitialAttributes(Attributes attr)
        {
            if (attr == null)
            {
                TNLog.E("attr is null");
                return;
            }

            if (attr.BoxSize != null)
            {
                boxSize = attr.BoxSize;
            }

            if (attr.BackgroundColor != null)
            {
                bgColor = attr.BackgroundColor;
            }

            if (attr.TextAttributes != null)
            {
                // textAttr is indexed by States (0..3), so a supplied array needs an entry for
                // each state used, or UpdateState will index past its end.
                textAttr = (TextAttributes[])attr.TextAttributes.Clone();
            }
            enableMultiline = attr.EnableMultilineTextState;

            if (attr.CheckImageAttributes != null)
            {
                checkImgAttr = ((ImageAttributes)attr.CheckImageAttributes.Clone());
            }

            if (attr.UnCheckImageAttributes != null)
            {
                unCheckImgAttr = ((ImageAttributes)attr.UnCheckImageAttributes.Clone());
            }

            if (attr.DisabledCheckImageAttributes != null)
            {
                disabledCheckImgAttr = ((ImageAttributes)attr.DisabledCheckImageAttributes.Clone());
            }

            if (attr.DisabledUnCheckImageAttributes != null)
            {
                disabledUnCheckImgAttr = ((ImageAttributes)attr.DisabledUnCheckImageAttributes.Clone());
            }

            if (attr.BackgroundImageAttributes != null)
            {
                bgImgAttr = (ImageAttributes[])attr.BackgroundImageAttributes.Clone();
            }

            if (attr.BackgroundImageSpritSize != null)
            {
                bgImgSpritSize = (float[][])attr.BackgroundImageSpritSize.Clone();
            }

            if (attr.CheckInImageArray != null)
            {
                checkInAniImgsUrl = (string[])attr.CheckInImageArray.Clone();
            }

            if (attr.CheckOutImageArray != null)
            {
                checkOutAniImgsUrl = (string[])attr.CheckOutImageArray.Clone();
            }

            if (attr.Padding != null)
            {
                padding = (float[])attr.Padding.Clone();
            }

            if (attr.ScaleFactor != null)
            {
                scaleFactor = attr.ScaleFactor;
            }

            spacing = attr.Spacing;
        }

        /// <summary>
        /// Builds the children in z-order, background first, then check image, overlay and text,
        /// and hooks focus, key, tap and direction events. Whether a background or text label
        /// exists is fixed here from the fields set by InitialAttributes.
        /// </summary>
        void Initialize()
        {
            this.PivotPoint = PivotPoint.Center;

            uiDirection = SystemProperty.Instance.UIDirection;

            if (bgImgAttr != null)
            {
                bgImg = new ImageView();
                this.Add(bgImg);
                // The control is made focusable only when a background is configured.
                Focusable = true;
            }

            selectionImg = new ImageView();
            this.Add(selectionImg);
            // The unchecked image is applied before any state update, so a new control starts in
            // the unchecked look.
            UpdateSelectionImg(unCheckImgAttr);
            selectionImg.RaiseToTop();

            frameImg = new ImageView();
            this.Add(frameImg);

            if (bgColor != null)
            {
                this.BackgroundColor = bgColor;
            }

            if (textAttr != null)
            {
                selectionText = new TextLabel();
                selectionText.MatchSystemLanguageDirection = true;
                this.Add(selectionText);

                tapGestrueDector = new TapGestureDetector();
                tapGestrueDector.Attach(this);
                tapGestrueDector.Detected += OnTapGestrueDetected;
            }

            frameAni = new FrameAnimation();
            frameAni.Attach(frameImg);

            this.FocusGained += OnFocusGained;
            this.FocusLost += OnFocusLost;

            this.KeyEvent += OnKeyEvent;

            // The initial refresh runs before boxSize is applied; setting Size afterwards re-runs
            // the layout only if the size actually changes.
            UpdateState(States.Normal, false, true);

            if (boxSize != null)
            {
                Size = boxSize;
            }

            this.UIDirectionChangedEvent += OnUIDirectionChangedEvent;
        }
        /// <summary>
        /// Only single taps select; multi-tap gestures are ignored, as are taps on a disabled
        /// control.
        /// </summary>
        void OnTapGestrueDetected(object source, TapGestureDetector.DetectedEventArgs e)
        {
            TapGesture gesture = e.TapGesture;
            if (gesture.NumberOfTaps == 1)
            {
                if (isEnable == true)
                {
                    OnSelected();
                }
            }
        }

        /// <summary>
        /// Mirrors only the X positions; Y values set by the layout methods are kept. Example in
        /// right-to-left with width 400, left padding 20 and image width 40: selectionImg moves to
        /// 340, and the overlay follows it.
        /// </summary>
        void LayoutContents(UIDirection direction)
        {
            if (direction == UIDirection.LTR)
            {
                if (selectionText != null)
                    selectionText.PositionX = padding[0] + selectionImg.SizeWidth + spacing;
                selectionImg.PositionX = padding[0];
                frameImg.PositionX = selectionImg.PositionX;
            }
            else
            {
                if (selectionText != null)
                    selectionText.PositionX = Size.Width - padding[0] - selectionImg.SizeWidth - spacing - selectionText.SizeWidth;
                selectionImg.PositionX = Size.Width - padding[0] - selectionImg.SizeWidth;
                frameImg.PositionX = selectionImg.PositionX;
            }
        }
        void OnUIDirectionChangedEvent(object sender, DirectionChangedEventArgs e)
        {
            // Repeated notifications with the same direction are ignored, so layout runs only on a
            // real change.
            if (uiDirection == e.ParentUIDirection)
                return;
            uiDirection = e.ParentUIDirection;
            TNLog.I($"UIDirection callback, uiDirection = {uiDirection.ToString()}");
            LayoutContents(uiDirection);
        }
    }
}
