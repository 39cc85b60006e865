using Tizen.NUI;
using Tizen.NUI.BaseComponents;

namespace Tizen.TV.NUI
{
    // Implement the protected method for Button class which is not accessible from TV library other assembly
    // It can be overridden in the derived classes
    public partial class Button : Control
    {
        /// <summary>
        /// Update the ImageView's attr by new attr.
        /// </summary>
        protected override void OnUpdate(Control.Attributes attrs)
        {
            TNLog.I($"[{this.Name}] enter into button  OnUpdate");
            // The first attributes are stored and applied directly. EnsureDim is needed because a
            // button that starts disabled has run no dim motion.
            if (this.attrs == null)
            {
                TNLog.I($"[{this.Name}] this.attrs == null");
                this.attrs = attrs;
                // Setting new attrs to make effect at once.
                SetAttributes(attrs as Attributes);

                EnsureDim();
            }
            else
            {
                TNLog.I($"[{this.Name}] this.attrs != null");
                // Setting new attrs to make effect at once.
                Button.Attributes oldAttrs = this.attrs as Button.Attributes;
                Button.Attributes newAttrs = attrs as Button.Attributes;
                if (newAttrs != null)
                {
                    // This compares references. Passing the same object again, even after changing
                    // it, does not re-apply it.
                    if (oldAttrs != newAttrs)
                    {
                        this.attrs = newAttrs;
                        SetAttributes(newAttrs);
                    }
                }
            }

            // Re-applying the current state repaints with the new attributes. Source and target
            // are equal, so no motion plays, but StateChangedEvent still fires.
            UpdateState(currentState);
            TNLog.I($"[{this.Name}] enter into button  OnUpdate finished!");
        }

        // Update ButtonState and bgImage, text, icon property based on attribute
        // Inlcude two cases: update by animation, update directly
        /// <summary>
        /// Defines the action when the button receives event while in "idle" state.
        /// Can be overridden in the derived classes.
        /// </summary>
        /// <param name="targetState">Target button state</param>
        protected virtual void UpdateState(States targetState)
        {
            TNLog.I($"[{Name}][{ID}] enter into UpdateState  targetState : {targetState}");
            // The source state is captured before it is overwritten. currentState must be updated
            // before UpdateTextAttrsArry, which reads it.
            States srcState = currentState;
            // Update button text and icon image attributes
            currentState = targetState;

            // Update background image attributes
            if (bgAttrsArry[(int)targetState] != null)
            {
                ImageAttributes bgAttrs = bgAttrsArry[(int)targetState];
                if (bgAttrs != null)
                {
                    TNLog.I($"[" + Name + "]UpdateState BackgroundInfo  bgImage.ResourceUrl : " + bgImage.ResourceUrl);
                    ApplyAttributes(bgImage, bgAttrs);
                }
            }

            // Update foreground text attributes
            UpdateTextAttrsArry(targetState);

            // Update foreground icon attributes
            if (iconAttrsArry[(int)targetState] != null)
            {
                TNLog.I($"[{this.Name}] UpdateState IconAttr");
                ImageAttributes ia = iconAttrsArry[(int)targetState];
                if (ia != null)
                {
                    // Fix A button icon
                    if (btnIcon.ResourceUrl != null && btnIcon.ResourceUrl != "")
                    {
                        TNLog.I($"[" + Name + "] btnIcon.ResourceUrl  : " + btnIcon.ResourceUrl);
                        // Keeps an icon set through IconURL from being replaced by the styled URL.
                        ia.ResourceURL = btnIcon.ResourceUrl;
                    }
                    // Keeps a size set through IconSize. A zero width or height falls back to the
                    // styled size.
                    if (btnIcon.Size != null && btnIcon.SizeHeight != 0 && btnIcon.SizeWidth != 0)
                    {
                        TNLog.I($"[{this.Name}] btnIcon.SizeHeigh : {btnIcon.SizeHeight}, btnIcon.SizeWidth : {btnIcon.SizeWidth}");
                        ia.Size = new Size(btnIcon.SizeWidth, btnIcon.SizeHeight, 0.0f);
                    }

                    ApplyAttributes(btnIcon, ia);
                    btnIcon.PositionX = GetViewPositionX(btnIcon, btnIcon.PositionX);
                }
            }

            // Keeps the icon drawn above the text, whatever order the views were added in.
            btnIcon.RaiseToTop();

            // Play animation
            PlayMotion(srcState, targetState);
            TNLog.I($"[{this.Name}] end button  UpdateState!");

            TNLog.I($"[{this.Name}] StateChangedEvent before");
            StatesChangeEventArgs e = new StatesChangeEventArgs
            {
                PreviousState = srcState,
                CurrentState = targetState
            };
            // Raised on every call, including when the state does not change.
            StatesChangeHandler(this, e);

            TNLog.I($"[{this.Name}] StateChangedEvent end!!");
        }

        /// <summary>
        /// Update the Attributes
        /// </summary>
        protected void SetAttributes(Button.Attributes attrs)
        {
            TNLog.I($"[{this.Name}] enter into button SetAttribute");
            // background attrs
            for (int i = 0; i < (int)States.StateAll; i++)
            {
                // Each state uses its own entry if there is one, otherwise the shared attribute. A
                // null shared attribute leaves the slot null, and UpdateState then skips that
                // view. Entries are references to the passed attributes, not copies.
                bgAttrsArry[i] = new ImageAttributes();
                if (attrs != null)
                {
                    // The length check allows arrays shorter than the number of states.
                    if (attrs.BGAttrsArry.Length > i && attrs.BGAttrsArry[i] != null)
                    {
                        bgAttrsArry[i] = attrs.BGAttrsArry[i];
                    }
                    else
                    {
                        bgAttrsArry[i] = attrs.BGAttrs;
                    }
                }

                // text attrs
                textAttrsArry[i] = new TextAttributes();
                if (attrs != null)
                {
                    if (attrs.TextAttrsArry.Length > i && attrs.TextAttrsArry[i] != null)
                    {
                        textAttrsArry[i] = attrs.TextAttrsArry[i];
                    }
                    else
                    {
                        textAttrsArry[i] = attrs.TextAttrs;
                    }
                }

                // icon attrs
                iconAttrsArry[i] = new ImageAttributes();
                if (attrs != null)
                {
                    if (attrs.IconAttrsArry.Length > i && attrs.IconAttrsArry[i] != null)
                    {
                        iconAttrsArry[i] = attrs.IconAttrsArry[i];
                    }
                    else
                    {
                        iconAttrsArry[i] = attrs.IconAttrs;
                    }
                }
            }

            // tooltips attrs
            if (attrs != null && attrs.TooltipAttrs != null && toolTip != null)
            {
                // Tooltip attributes reach only a tooltip that already exists. One created later
                // does not get them.
                toolTip.Update(attrs.TooltipAttrs);
                toolTip.RaiseToTop();
            }

            // gap between button and tooltips
            if (attrs != null && attrs.TooltipGapToButton != null)
            {
                // A null value keeps the previous gap.
                tooltipGapToBtn = attrs.TooltipGapToButton.Value;
                TNLog.I($"[{Name}] enter into button BottomCenter tooltipGapToBtn : {tooltipGapToBtn}");
            }

            if (toolTip != null)
            {
                SetTooltipPosition(tooltipPosition);
            }
            TNLog.I($"[{this.Name}] enter into button SetAttribute end");
        }

        /// <summary>
        /// Called when pressed the Enter key.
        /// Can be overridden in the derived classes.
        /// </summary>
        /// <param name="currentState">Current button state</param>
        protected virtual void OnEnterKey(States currentState)
        {
            TNLog.I($"[{Name}] enter into button OnEnterKey");
            AudioFeedback.Instance.Play(AudioFeedback.Pattern.Select);

            PlayPressFeedbackMotion();
        }

        /// <summary>
        /// Hide tooltip component
        /// </summary>
        protected void HideTooltips()
        {
            TNLog.I($"[{Name}] enter into button HideTooltips");
            // An explicitly shown tooltip stays visible after focus is lost.
            if (isShowTooltip == false)
            {
                if (toolTip != null)
                {
                    toolTip.Hide(true);
                }
            }
        }

        /// <summary>
        /// Show tooltip component
        /// </summary>
        protected void ShowTooltips()
        {
            TNLog.I($"[{Name}] enter into button ShowTooltips");
            if (toolTip != null)
            {
                if (isShowTooltip == false)
                {
                    // The tooltip is not shown again over an explicit show. tooltipDuration is
                    // passed through unchanged.
                    toolTip.Show(tooltipDuration, false, 34);
                }
            }
        }

        /// <summary>
        /// Stop FocuseIn animation.
        /// </summary>
        /// <param name="action">Animation.EndActions : the action to do when animation stop.</param>
        protected void StopFocusInMotion(Animation.EndActions action = Animation.EndActions.Cancel)
        {
            if (focusInAniPlayer != null && focusInAniPlayer.State == AnimationPlayer.States.Playing)
            {
                focusInAniPlayer.Stop(AnimationPlayer.EndActions.Cancel);
            }
        }

        /// <summary>
        /// Stop FocuseOut animation.
        /// </summary>
        /// <param name="action">Animation.EndActions : the action to do when animation stop.</param>
        protected void StopFocusOutMotion(Animation.EndActions action = Animation.EndActions.Cancel)
        {
            if (focusOutAniPlayer != null && focusOutAniPlayer.State == AnimationPlayer.States.Playing)
            {
                focusOutAniPlayer.Stop(AnimationPlayer.EndActions.Cancel);
            }
        }

        // For derived button need to keep dim when disable
        internal virtual void EnsureDim()
        {
            // Sets the dim opacity directly with no animation. The background is not dimmed,
            // matching the dim motions.
            if (isEnable == false)
            {
                btnIcon.Opacity = Constants.OPACITY_DIM;
                btnText.Opacity = Constants.OPACITY_DIM;
            }
        }

        /// <summary>
        /// Play SelectedIn animation.
        /// </summary>
        protected virtual void PlaySelectedInMotion()
        {
            TNLog.I($"[{Name}] enter into button PlaySelectedInMotion");
        }

        /// <summary>
        /// Stop Selected animation.
        /// </summary>
        /// <param name="action">Animation.EndActions : the action to do when animation stop.</param>
        protected virtual void StopSelectedMotion(Animation.EndActions action = Animation.EndActions.Cancel)
        {
            // Does nothing in this class. Derived buttons override it to cancel their selected
            // motion.
            return;
        }

        /// <summary>
        /// Play SelectedOut animation.
        /// </summary>
        protected virtual void PlaySelectedOutMotion()
        {
            TNLog.I($"[{Name}] enter into button PlaySelectedOutMotion");
        }

        /// <summary>
        /// Play DimIn animation.
        /// </summary>
        protected virtual void PlayDimInMotion()
        {
            TNLog.I($"[{Name}] enter into button PlayDimInMotion");
            // Stop the opposite dim motion first so the two opacity animations don't overlap.
            StopPlayer(dimOutAniPlayer);
            dimInAniPlayer.Play();
        }

        /// <summary>
        /// Play DinOut animation.
        /// </summary>
        protected virtual void PlayDimOutMotion()
        {
            TNLog.I($"[{Name}] enter into button PlayDimOutMotion");
            StopPlayer(dimInAniPlayer);
            dimOutAniPlayer.Play();
        }
    }
}
