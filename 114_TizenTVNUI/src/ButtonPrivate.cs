/*
 * Holds the internal machinery behind the button's public surface. Initialize builds the
 * background, icon and text views and the animation players, fills the transition table, and wires
 * the window, direction and tap events; explicit Dispose unwires and releases the same objects.
 * UpdateState hands each (from, to) pair to PlayMotion, which runs the matching motion from the
 * table and does nothing for unlisted pairs. Other helpers apply the per-state text style and its
 * auto-scroll rule, create and remove the tooltip, place the tooltip in parent coordinates
 * relative to the button, and mirror child X positions for right-to-left layouts.
 */
using System;
using System.Collections.Generic;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;

namespace Tizen.TV.NUI
{
    // Implement the private method for Button class which is not accessible from other classes in this assembly
    public partial class Button : Control
    {
        private void Initialize()
        {
            TNLog.I($"[{Name}] enter into button Initialize");
            // With no pivot and a TopLeft origin, Position is the button's top-left corner in the
            // parent, so GetTopLeftPosition reduces to Position for a default button.
            base.PositionUsesPivotPoint = false;
            base.ParentOrigin = ParentOrigin.TopLeft;
            base.PivotPoint = PivotPoint.Center;
            // The starting direction comes from the system; OnUIDirectionChangedEvent replaces it
            // later.
            isRTL = (SystemProperty.Instance.UIDirection == UIDirection.RTL) ? true : false;

            // Keyed by the exact (from, to) pair. Pairs not listed, such as Normal to Selected,
            // Selected to Normal or any state to itself, change styles without playing a motion.
            stateActionTable = new Dictionary<KeyValuePair<States, States>, Action>() {
                {new KeyValuePair<States, States>(States.Normal, States.Focused),
                    new Action(PlayFocusInMotion)},
                {new KeyValuePair<States, States>(States.Focused, States.Normal),
                    new Action(PlayFocusOutMotion)},
                {new KeyValuePair<States, States>(States.Normal, States.Disabled),
                    new Action(PlayDimInMotion)},
                {new KeyValuePair<States, States>(States.Disabled, States.Normal),
                    new Action(PlayDimOutMotion)},
                {new KeyValuePair<States, States>(States.Selected, States.Disabled),
                    new Action(PlayDimInMotion)},
                {new KeyValuePair<States, States>(States.Focused, States.Selected),
                    new Action(PlaySelectedInMotion)},
                {new KeyValuePair<States, States>(States.Selected, States.Focused),
                    new Action(PlaySelectedOutMotion)},
                {new KeyValuePair<States, States>(States.Focused, States.Disabled_focused),
                    new Action(PlayDimInMotion)},
                {new KeyValuePair<States, States>(States.Disabled_focused, States.Focused),
                    new Action(PlayDimOutMotion)},
                {new KeyValuePair<States, States>(States.Disabled, States.Disabled_focused),
                    new Action(PlayFocusInMotion)},
                {new KeyValuePair<States, States>(States.Disabled_focused, States.Disabled),
                    new Action(PlayFocusOutMotion)},
            };

            // The background is added first so it sits below the icon and text. CreateAnimation
            // must follow CreateText and CreateIcon because the dim players are built over those
            // two views.
            CreateBgImage();
            CreateIcon();
            CreateText();
            CreateAnimation();

            // Tooltip attachment waits until the button is on a window and therefore has a parent.
            AddedToWindow += OnWindowConnection;
            UIDirectionChangedEvent += OnUIDirectionChangedEvent;

            // Taps are detected on the button itself and routed to OnTapGestureDetected.
            tapGestureDetector = new TapGestureDetector();
            tapGestureDetector.Attach(this);
            tapGestureDetector.Detected += OnTapGestureDetected;
        }

        // Pressed action
        /// <summary>
        /// Defines what the Button implementation should do when the Button is touch up.
        /// Can be overridden in the derived classes.
        /// </summary>
        internal virtual void OnTap(States currentState)
        {
        }

        // Press event, use both in key and touch case
        private void OnTapGestureDetected(object source, TapGestureDetector.DetectedEventArgs e)
        {
            // Taps are blocked in both Disabled and Disabled_focused, since StateEnable is false
            // in both.
            if (false == StateEnable) // May have a problem if disable state is playing animation now.
            {
                return;
            }

            OnTap(currentState);
            // start consider ClickEventArgs
            ClickEventArgs args = new ClickEventArgs()
            {
                clickType = ClickType.Touch,
            };
            // Focus is requested only after OnTap, so OnTap receives the pre-tap state; the click
            // args for a tap carry no key.
            TouchFocusManager.Instance.SetFocus(this, 0, 0);
            ClickHandler(args);
        }

        // Create background image component
        private void CreateBgImage()
        {
            TNLog.I($"[{Name}] enter into button CreateBgImage");
            bgImage = new ImageView()
            {
                Name = "button background"
            };

            this.Add(bgImage);
        }

        // Create icon component
        private void CreateIcon()
        {
            TNLog.I($"[{Name}] enter into button CreateIcon");
            // Removing an existing icon first keeps a repeated call from leaving two icons in the
            // button.
            if (btnIcon != null)
            {
                this.Remove(btnIcon);
            }

            btnIcon = new ImageView()
            {
                Name = "button icon"
            };

            this.Add(btnIcon);
        }

        // Create text component
        private void CreateText()
        {
            TNLog.I($"[{Name}] enter into button CreateText");
            if (btnText != null)
            {
                // Same removal rule as for the icon.
                this.Remove(btnText);
            }

            // The label follows the system text direction; its X position is mirrored separately
            // by GetViewPositionX.
            btnText = new TextLabel()
            {
                Name = "button text",
                MatchSystemLanguageDirection = true
            };

            this.Add(btnText);
        }

        // Create animation components
        private void CreateAnimation()
        {
            TNLog.I($"[{Name}] enter into button CreateAnimation");
            // Focus motions animate the whole button.
            focusInAniPlayer = new AnimationPlayer(this, TVMotionType.FocusIn, AnimatorType.NUIAnimator);
            focusOutAniPlayer = new AnimationPlayer(this, TVMotionType.FocusOut, AnimatorType.NUIAnimator);

            // Enlarged focus motions are prepared only when EnlargeType is All; OnEnlargeChanged
            // refreshes them under the same rule.
            if (this.EnlargeType == EnlargeType.All)
            {
                focusInAniPlayer.EnlargeUpdate(AccessibilityManager.Instance.Enlarge);
                focusOutAniPlayer.EnlargeUpdate(AccessibilityManager.Instance.Enlarge);
            }
            List<View> childrenView = new List<View>();
            childrenView.Add(btnText);
            childrenView.Add(btnIcon);
            // Dim motions cover only text and icon, so the background keeps its opacity while
            // disabled.
            dimInAniPlayer = new AnimationPlayer(childrenView, TVMotionType.DimIn, AnimatorType.NUIAnimator);
            dimOutAniPlayer = new AnimationPlayer(childrenView, TVMotionType.DimOut, AnimatorType.NUIAnimator);
            childrenView.Clear();
            pressFeedbackAniPlayer = new AnimationPlayer(this, TVMotionType.PressFeedback, AnimatorType.NUIAnimator);
        }

        // Playe animation
        private void PlayMotion(States srcState, States targetState)
        {
            TNLog.D($"[play motion : {srcState} -> {targetState}]");
            // Example: Focused to Disabled_focused finds PlayDimInMotion; Selected to Normal finds
            // nothing and plays no motion.
            var stateKV = new KeyValuePair<States, States>(srcState, targetState);
            if (stateActionTable.ContainsKey(stateKV))
            {
                stateActionTable[stateKV].Invoke();
            }
        }

        // Stop player for resetting animation
        private void StopPlayer(AnimationPlayer player)
        {
            // An idle player is left alone; a playing one is cancelled.
            if (player != null && player.State == AnimationPlayer.States.Playing)
            {
                player.Stop(AnimationPlayer.EndActions.Cancel);
            }
        }

        // The style of ActionList: If there is a conflict with the style of another animation, it will override the other animation.
        // For example, if you play FocusIn animation during the PreseedFeedback animation, it will stop immediately PreseedFeedback animation and play FocusIn animation.
        // If it doesn’t want to stop another animation, I think you would better to create a new one which contains all necessary animations and play it.

        // Focus in style action list
        private void PlayFocusInMotion()
        {
            TNLog.I($"[{Name}] enter into button PlayFocusInMotion");
            // Stopping focus-in before Play restarts it from the beginning on repeated focus, and
            // stopping focus-out keeps the two from running together.
            StopPlayer(focusInAniPlayer);
            StopPlayer(focusOutAniPlayer);
            // A hook for derived classes to end a selected motion; the base version does nothing.
            StopSelectedMotion(Animation.EndActions.Cancel);
            focusInAniPlayer.Play();
        }

        // Focus out style action list
        private void PlayFocusOutMotion()
        {
            TNLog.I($"[{Name}] enter into button PlayFocusOutMotion");
            StopPlayer(focusInAniPlayer);
            StopPlayer(focusOutAniPlayer);
            // Focus-out also cancels press feedback, which focus-in does not.
            StopPlayer(pressFeedbackAniPlayer);
            StopSelectedMotion(Animation.EndActions.Cancel);
            focusOutAniPlayer.Play();
        }

        // Pressedfeedback style action list
        private void PlayPressFeedbackMotion()
        {
            TNLog.I($"[{Name}] enter into button PlayPressFeedbackMotion");
            // Only focus-in is cancelled; a running focus-out keeps playing alongside the
            // feedback.
            StopPlayer(focusInAniPlayer);
            pressFeedbackAniPlayer.Play();
        }

        /// <summary>
        /// Stop PressFeedback motion.
        /// </summary>
        /// <param name="action">Animation.EndActions : the action to do when animation stop.</param>
        private void StopPressFeedbackMotion(AnimationPlayer.EndActions action = AnimationPlayer.EndActions.Cancel)
        {
            // Unlike StopPlayer, this lets the caller choose the end action.
            if (pressFeedbackAniPlayer != null && pressFeedbackAniPlayer.State == AnimationPlayer.States.Playing)
            {
                pressFeedbackAniPlayer.Stop(action);
            }
        }

        // Setting button's foreground infomation
        private void UpdateTextAttrsArry(States targetState)
        {
            // A state whose text slot is null leaves the label as it is.
            if (textAttrsArry[(int)targetState] != null)
            {
                TNLog.I($"[{this.Name}] UpdateState TextAttr targetState : {targetState}");
                TextAttributes ta = textAttrsArry[(int)targetState];
                if (ta != null)
                {
                    // Fix A button text
                    if (btnText.Text != null && btnText.Text != "")
                    {
                        TNLog.I($"[" + Name + "] UpdateState TextAttr btnText.Text : " + btnText.Text);
                        ta.Text = btnText.Text;
                    }
                    ApplyAttributes(btnText, ta);
                    // Reapplies RTL mirroring to the X position that the style has just set.
                    btnText.PositionX = GetViewPositionX(btnText, btnText.PositionX);
                    TNLog.I($"[{this.Name}] UpdateState TextAttr btnText.Text : {btnText.Text}, btnText.PointSize : {btnText.PointSize}");
                    // When called from UpdateState, currentState already equals targetState
                    // because it is assigned first. Auto-scroll is managed only when the style
                    // sets EnableAutoScroll.
                    if ((currentState == States.Focused || currentState == States.Disabled_focused) && ta.EnableAutoScroll != null)
                    {
                        float naturalWidth = btnText.NaturalSize.Width;
                        float settingWidth = btnText.SizeWidth;

                        TNLog.I($"[{Name}] UpdateState TextAttr naturalWidth : {naturalWidth}, settingWidth : {settingWidth}, ta.EnableAutoScroll.Value : {ta.EnableAutoScroll.Value}");
                        // High contrast or enlarge mode always turns scrolling off, whatever the
                        // widths are.
                        if (SystemProperty.Instance.HighContrast || SystemProperty.Instance.Enlarge == true)
                        {
                            ta.EnableAutoScroll = false;
                            btnText.EnableAutoScroll = false;
                        }
                        else if (naturalWidth > settingWidth && settingWidth > 0.000001)
                        {
                            // Example: natural width 300 in a label 200 wide scrolls; a label
                            // width of 0 or 300 does not.
                            ta.EnableAutoScroll = true;
                            btnText.EnableAutoScroll = true;
                        }
                        else // button size greater than/equal to text width or setting width is 0.
                        {
                            ta.EnableAutoScroll = false;
                            btnText.EnableAutoScroll = false;
                        }
                    }
                    else if ((currentState == States.Normal || currentState == States.Disabled || currentState == States.Selected) && ta.EnableAutoScroll != null)
                    {
                        TNLog.I($"[{this.Name}] UpdateState TextAttr targetState : {targetState}");
                        // Unfocused states never scroll.
                        ta.EnableAutoScroll = false;
                        btnText.EnableAutoScroll = false;
                    }
                }
            }
        }

        // State change handler
        private void StatesChangeHandler(object sender, StatesChangeEventArgs e)
        {
            // Null means no subscribers, so nothing is raised.
            if (statesChangeHandler != null)
            {
                TNLog.I($"[{Name}] enter into button StatesChangeHandler");
                statesChangeHandler(sender, e);
            }
        }

        // Click handler
        private void ClickHandler(ClickEventArgs _eventArgs)
        {
            if (clickCallbacks != null)
            {
                TNLog.I($"[{Name}] enter into button ClickHandler");
                // Subscribers run synchronously with the button as sender.
                clickCallbacks(this, _eventArgs);
            }
        }

        // Create tooltip
        private void CreateTooltip()
        {
            if (toolTip == null)
            {
                toolTip = new Tooltip()
                {
                    Name = "button tooltip"
                };
                // If there is no parent yet, OnWindowConnection adds the tooltip later.
                if (this.GetParent() != null)
                {
                    this.GetParent().Add(toolTip);
                }
                TNLog.I($"[" + Name + "] create tooltip!");
            }
        }

        // Destroy tooltip
        private void DisposeTooltip()
        {
            if (toolTip != null)
            {
                // The tooltip is detached from its parent before disposal, and the field is
                // cleared so TooltipsText creates a fresh one next time.
                if (toolTip.GetParent() != null)
                {
                    toolTip.GetParent().Remove(toolTip);
                }

                toolTip.Dispose();
                toolTip = null;
            }
        }

        // Calculat the top left point based on pivot property , position and so on.
        private Position2D GetTopLeftPosition()
        {
            // The ParentOrigin fraction times the parent size gives the origin point in the
            // parent; with no parent the product is null and falls back to 0.
            int parentDistanceX = (int)((base.ParentOrigin.X * Parent?.SizeWidth) ?? 0.0f);
            int parentDistanceY = (int)((base.ParentOrigin.Y * Parent?.SizeHeight) ?? 0.0f);

            // The pivot offset counts only when PositionUsesPivotPoint is set. Example: centre
            // pivot, size 200x80, position (100,50) and TopLeft origin give a top-left of (0,10);
            // results are truncated to int.
            int pivotDistanceX = (base.PositionUsesPivotPoint) ? (int)((float)base.PivotPoint.X * base.SizeWidth) : 0;
            int pivotDistanceY = (base.PositionUsesPivotPoint) ? (int)((float)base.PivotPoint.Y * base.SizeHeight) : 0;

            // btn.X = (btn.X + placePos.Width) mod placePos.Width
            // btn.Y = (btn.Y + placePos.Height) mod placePos.Height
            Position2D topLeftPos = new Position2D(parentDistanceX + (this.Position2D).X - pivotDistanceX, parentDistanceY + this.Position2D.Y - pivotDistanceY);

            return topLeftPos;
        }

        // Set tooltip position by PositionKind
        private void SetTooltipPosition(TooltipPosition tooltipPos)
        {
            /* Calculate relative position of Tooltip */
            Position2D topLeftPos = GetTopLeftPosition();

            // Set Tooltip arrow image position
            switch (tooltipPos)
            {
                // Show tooltip on top side
                case TooltipPosition.TopCenter:
                    // Callers here only call this with a tooltip present. The tooltip's pivot is
                    // centred, so Position is its centre: x is the button's horizontal middle, and
                    // y puts the tooltip's bottom edge a gap above the button. Example: top 50,
                    // gap 10, tooltip height 40 give y 20 and a bottom edge at 40.
                    toolTip.ArrowPosition = Tooltip.ArrowImagePosition.BottomCenter;
                    toolTip.PositionUsesPivotPoint = true;
                    toolTip.ParentOrigin = ParentOrigin.TopLeft;
                    toolTip.PivotPoint = PivotPoint.Center;
                    toolTip.Position = new Position(topLeftPos.X + SizeWidth / 2, (topLeftPos.Y - (tooltipGapToBtn + (toolTip.SizeHeight) / 2)), 0.0f);
                    break;

                // Show tooltip on bottom side
                case TooltipPosition.BottomCenter:
                    TNLog.I(Name + " [------enter into button BottomCenter ------]");
                    toolTip.ArrowPosition = Tooltip.ArrowImagePosition.TopCenter;
                    toolTip.PositionUsesPivotPoint = true;
                    toolTip.ParentOrigin = ParentOrigin.TopLeft;
                    toolTip.PivotPoint = PivotPoint.Center;
                    {
                        // This puts the tooltip's centre below the button. Example: top 50, gap
                        // 10, button height 80, tooltip height 40 give y 160.
                        float y = topLeftPos.Y + tooltipGapToBtn + SizeHeight + toolTip.SizeHeight / 2;
                        if (EnlargeEnable)
                        {
                            if (this.EnlargeType == EnlargeType.All && AccessibilityManager.Instance.Enlarge)
                            {
                                // The enlarged layout scales the gap and the tooltip's half-height
                                // by 1.2 and the button height by 1.1; the same example gives 174.
                                y = topLeftPos.Y + tooltipGapToBtn * 1.2f + SizeHeight * 1.1f + toolTip.SizeHeight / 2 * 1.2f;
                            }
                        }

                        toolTip.Position = new Position(topLeftPos.X + SizeWidth / 2, y, 0.0f);
                    }

                    TNLog.I(Name + " [------enter into button BottomCenter ------]" + "ParentOrigin[" + ParentOrigin.X.ToString() + ", " + ParentOrigin.Y.ToString() + "] " +
                              "PivotPoint[" + PivotPoint.X.ToString() + " " + PivotPoint.Y.ToString() + "] " +
                              "Box[" + this.PositionX.ToString() + ", " + this.PositionY.ToString() + ", " + SizeWidth.ToString() + ", " + SizeHeight.ToString());

                    TNLog.I(Name + " [------enter into button BottomCenter ------]" + "ParentOrigin[" + toolTip.ParentOrigin.X.ToString() + ", " + toolTip.ParentOrigin.Y.ToString() + "] " +
                              "PivotPoint[" + toolTip.PivotPoint.X.ToString() + " " + toolTip.PivotPoint.Y.ToString() + "] " +
                              "Box[" + toolTip.PositionX.ToString() + ", " + toolTip.PositionY.ToString() + ", " +
                              toolTip.Size.Width.ToString() + ", " + toolTip.Size.Height.ToString());

                    break;
            }
        }

        // layoutContents: contents layout related with RTL
        // Arguments: isRTL state
        private void LayoutContents(bool isRTL)
        {
            // update text position according to rtl mode when attribute (TextAttrsArry[0]) is present.
            Button.Attributes ba = attrs as Button.Attributes;
            // Only the Normal-state (index 0) icon and text positions serve as the unmirrored X,
            // whatever state is current.
            if (ba != null)
            {
                if (btnIcon != null && ba.IconAttrsArry[0]?.Position != null)
                {
                    btnIcon.PositionX = GetViewPositionX(btnIcon, ba.IconAttrsArry[0].Position.X);
                }
                if (btnText != null && ba.TextAttrsArry[0]?.Position != null)
                {
                    btnText.PositionX = GetViewPositionX(btnText, ba.TextAttrsArry[0].Position.X);
                }
            }
        }

        /// <summary>
        /// Called after UI language is changed.
        /// </summary>
        private void OnUIDirectionChangedEvent(object sender, ControlBase.DirectionChangedEventArgs e)
        {
            // The direction now comes from the parent's direction in the event, replacing the
            // system value read in Initialize.
            isRTL = (e.ParentUIDirection == UIDirection.RTL) ? true : false;
            LayoutContents(isRTL);
        }

        // Calculate x position of view as RTL mode
        private float GetViewPositionX(Tizen.NUI.BaseComponents.View view, float posX)
        {
            float realPosX = 0.0f;

            // Left-to-right layouts return posX unchanged.
            if (!isRTL)
            {
                realPosX = posX;
            }
            else
            {
                View parent = (view != null) ? view.GetParent() as View : null; // get parent
                if (parent != null)
                {
                    // Without a pivot, the view is mirrored inside its parent. Example: parent
                    // 400, view 100, posX 20 give 280.
                    if (!view.PositionUsesPivotPoint)
                    {
                        realPosX = parent.SizeWidth - view.SizeWidth - posX;
                    }
                    else
                    {
                        if (view.PivotPoint.X < 0.000001f && view.ParentOrigin.X < 0.000001f)
                        {
                            // case PivotPoint.TopLeft + ParentOrigin.TopLeft
                            realPosX = parent.SizeWidth - view.SizeWidth - posX;
                        }
                        else if (Math.Abs(view.PivotPoint.X - 0.5f) < 0.000001f && Math.Abs(view.ParentOrigin.X - 0.5f) < 0.000001f)
                        {
                            // case PivotPoint.Center + ParentOrigin.Center
                            realPosX = posX;
                        }

                        // For pivot-positioned views, this cascade sets the result by matching
                        // PivotPoint.X and ParentOrigin.X to 0, to 0.5, or to anything else,
                        // within 0.000001. Example: centre pivot, TopLeft origin, parent 400, posX
                        // 50 give 350.
                        if (view.PivotPoint.X < 0.000001f)
                        {
                            // case PivotPoint.TopLeft + ParentOrigin.TopLeft
                            if (view.ParentOrigin.X < 0.000001f)
                            {
                                realPosX = parent.SizeWidth - view.SizeWidth - posX;
                            }
                            // case PivotPoint.TopLeft + ParentOrigin.Center
                            else if (Math.Abs(view.ParentOrigin.X - 0.5f) < 0.000001f)
                            {
                                realPosX = -(posX + view.SizeWidth);
                            }
                            // case PivotPoint.TopLeft + ParentOrigin.BottomRight
                            else
                            {
                                realPosX = -(parent.SizeWidth + posX + view.SizeWidth);
                            }
                        }
                        // case PivotPoint.Center
                        else if (Math.Abs(view.PivotPoint.X - 0.5f) < 0.000001f)
                        {
                            // case PivotPoint.Center + ParentOrigin.TopLeft
                            if (view.ParentOrigin.X < 0.000001f)
                            {
                                realPosX = parent.SizeWidth - posX;
                            }
                            // case PivotPoint.Center + ParentOrigin.Center
                            else if (Math.Abs(view.ParentOrigin.X - 0.5f) < 0.000001f)
                            {
                                realPosX = -posX;
                            }
                            // case PivotPoint.Center + ParentOrigin.BottomRight
                            else
                            {
                                realPosX = -(parent.SizeWidth + posX);
                            }
                        }
                        // case PivotPoint.BottomRight
                        else
                        {
                            // case PivotPoint.BottomRight + ParentOrigin.TopLeft
                            if (view.ParentOrigin.X < 0.000001f)
                            {
                                realPosX = parent.SizeWidth + view.SizeWidth - posX;
                            }
                            // case PivotPoint.BottomRight + ParentOrigin.Center
                            else if (Math.Abs(view.ParentOrigin.X - 0.5f) < 0.000001f)
                            {
                                realPosX = view.SizeWidth / 2 - posX;
                            }
                            // case PivotPoint.BottomRight + ParentOrigin.BottomRight
                            else
                            {
                                realPosX = view.SizeWidth - parent.SizeWidth - posX;
                            }
                        }
                    }
                }
                else
                {
                    // With no parent the result stays 0.
                    TNLog.E("parent or view is null");
                }
            }

            TNLog.I(" posX : " + posX.ToString() + " realPosX : " + realPosX.ToString());

            return realPosX;
        }

        // Enlarge changed event for accessibility
        protected override void OnEnlargeChanged(object sender, EventArgs e)
        {
            // The tooltip is placed again because SetTooltipPosition uses different offsets while
            // enlarged.
            base.OnEnlargeChanged(sender, e);
            if (toolTip != null)
            {
                SetTooltipPosition(tooltipPosition);
            }

            if (this.EnlargeType == EnlargeType.All)
            {
                focusInAniPlayer.EnlargeUpdate(AccessibilityManager.Instance.Enlarge);
                focusOutAniPlayer.EnlargeUpdate(AccessibilityManager.Instance.Enlarge);
            }
        }

        /// <summary>
        /// Override dispose
        /// </summary>
        /// <param name="type"> DisposeTypes = [Dispose | Finalizer]</param>
        protected override void Dispose(DisposeTypes type)
        {
            // Repeated calls return at once.
            if (disposed)
            {
                return;
            }

            // Handlers and children are released only on explicit disposal; a finalizer pass goes
            // straight to the base.
            if (type == DisposeTypes.Explicit)
            {
                // Handlers are removed first so no window, direction or tap callback reaches a
                // half-released button.
                AddedToWindow -= OnWindowConnection;
                UIDirectionChangedEvent -= OnUIDirectionChangedEvent;

                tapGestureDetector.Detected -= OnTapGestureDetected;
                tapGestureDetector.Detach(this);
                tapGestureDetector.Dispose();

                if (focusInAniPlayer != null)
                {
                    // Each player is stopped with Cancel, cleared, disposed and nulled, in that
                    // order.
                    focusInAniPlayer.Stop(AnimationPlayer.EndActions.Cancel);
                    focusInAniPlayer.Clear();
                    focusInAniPlayer.Dispose();
                    focusInAniPlayer = null;
                }
                if (focusOutAniPlayer != null)
                {
                    focusOutAniPlayer.Stop(AnimationPlayer.EndActions.Cancel);
                    focusOutAniPlayer.Clear();
                    focusOutAniPlayer.Dispose();
                    focusOutAniPlayer = null;
                }
                if (dimInAniPlayer != null)
                {
                    dimInAniPlayer.Stop(AnimationPlayer.EndActions.Cancel);
                    dimInAniPlayer.Clear();
                    dimInAniPlayer.Dispose();
                    dimInAniPlayer = null;
                }
                if (dimOutAniPlayer != null)
                {
                    dimOutAniPlayer.Stop(AnimationPlayer.EndActions.Cancel);
                    dimOutAniPlayer.Clear();
                    dimOutAniPlayer.Dispose();
                    dimOutAniPlayer = null;
                }
                if (pressFeedbackAniPlayer != null)
                {
                    pressFeedbackAniPlayer.Stop(AnimationPlayer.EndActions.Cancel);
                    pressFeedbackAniPlayer.Clear();
                    pressFeedbackAniPlayer.Dispose();
                    pressFeedbackAniPlayer = null;
                }
                if (bgImage != null)
                {
                    // Each child view is removed from the button before it is disposed.
                    this.Remove(bgImage);
                    bgImage.Dispose();
                    bgImage = null;
                }
                if (btnText != null)
                {
                    this.Remove(btnText);
                    btnText.Dispose();
                    btnText = null;
                }
                if (btnIcon != null)
                {
                    this.Remove(btnIcon);
                    btnIcon.Dispose();
                    btnIcon = null;
                }

                // This also removes the tooltip from the button's parent.
                DisposeTooltip();
            }

            // Base disposal runs last, for both dispose types.
            base.Dispose(type);
        }
    }
}
