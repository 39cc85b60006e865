using System;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;

namespace Tizen.TV.NUI
{
    public partial class TextItem : Control
    {
        /// <summary>
        /// The style type the attributes name; None before any attributes arrive.
        /// </summary>
        private TypeState StyleTypeState()
        {
            return textItemAttrs?.typeState ?? TypeState.None;
        }

        /// <summary>
        /// The colour preset state the texts take: focus wins over selection, and a disabled item
        /// takes the disabled colours.
        /// </summary>
        private string TextStateName()
        {
            if (!isEnabled)
            {
                return isFocused ? Utility.DisableFocused : Utility.Disabled;
            }
            if (isFocused)
            {
                return Utility.Focused;
            }
            return isSelected ? Utility.Selected : Utility.Normal;
        }

        /// <summary>
        /// Puts the font style (family, size and the colour of the current state) on a text.
        /// </summary>
        private void ApplyTextWithStyle(TextLabel label, string style)
        {
            if (label == null || style == null)
            {
                return;
            }
            bool enlarge = textItemAttrs.enlargeState ?? false;
            bool highContrast = textItemAttrs.highContrastState ?? false;
            ApplyAttributes(label, FontStyle.GetAttribute(style, TextStateName(), enlarge, EnlargeType, highContrast));
        }

        private void ApplyMainTextWithStyle()
        {
            ApplyTextWithStyle(mainText, textItemAttrs.mainTextStyle);
        }

        private void ApplySubText1WithStyle()
        {
            ApplyTextWithStyle(subText1, textItemAttrs.subText1Style);
        }

        private void ApplySubText2WithStyle()
        {
            ApplyTextWithStyle(subText2, textItemAttrs.subText2Style);
        }

        private void ApplyIconTextWithStyle()
        {
            ApplyTextWithStyle(iconText, textItemAttrs.iconTextStyle);
        }

        /// <summary>
        /// The texts that follow a style take the colours of the new state.
        /// </summary>
        private void ApplyTextsForState()
        {
            ApplyMainTextWithStyle();
            ApplySubText1WithStyle();
            ApplySubText2WithStyle();
            ApplyIconTextWithStyle();
        }

        /// <summary>
        /// Sets the focus, dim and select animations from the animation attributes: focus scales
        /// and fades the root view, dim fades it, select slides the information icons.
        /// </summary>
        private void ApplyAnimation()
        {
            InitializeAnimation();
            AnimationAttributes aniAttrs = textItemAttrs.AnimationAttrs;
            if (aniAttrs == null || rootView == null)
            {
                return;
            }

            int focusInDuration = (int)(aniAttrs.FocusedInScaleDuration ?? 0);
            int focusOutDuration = (int)(aniAttrs.FocusedOutScaleDuration ?? 0);
            focusInAni.Clear();
            focusOutAni.Clear();
            if (aniAttrs.FocusInScale != null)
            {
                float scale = (float)aniAttrs.FocusInScale;
                focusInAni.AnimateTo(rootView, "Scale", new Vector3(scale, scale, 1.0f), 0, focusInDuration, AnimationCurve.Basic);
            }
            if (aniAttrs.FocusInOpacity != null)
            {
                focusInAni.AnimateTo(rootView, "Opacity", (float)aniAttrs.FocusInOpacity, 0, (int)(aniAttrs.FocusedInOpacityDuration ?? 0), AnimationCurve.Basic);
            }
            if (aniAttrs.FocusOutScale != null)
            {
                float scale = (float)aniAttrs.FocusOutScale;
                focusOutAni.AnimateTo(rootView, "Scale", new Vector3(scale, scale, 1.0f), 0, focusOutDuration, AnimationCurve.Basic);
            }
            if (aniAttrs.FocusOutOpacity != null)
            {
                focusOutAni.AnimateTo(rootView, "Opacity", (float)aniAttrs.FocusOutOpacity, 0, (int)(aniAttrs.FocusedOutOpacityDuration ?? 0), AnimationCurve.Basic);
            }

            int dimDuration = (int)(aniAttrs.DimOpacityDuration ?? 0);
            if (aniAttrs.DimInOpacity != null)
            {
                dimInAni.Clear();
                dimInAni.AnimateTo(rootView, "Opacity", (float)aniAttrs.DimInOpacity, 0, dimDuration, AnimationCurve.Basic);
            }
            if (aniAttrs.DimOutOpacity != null)
            {
                dimOutAni.Clear();
                dimOutAni.AnimateTo(rootView, "Opacity", (float)aniAttrs.DimOutOpacity, 0, dimDuration, AnimationCurve.Basic);
            }
        }

        /// <summary>
        /// Plays the focus-in or focus-out motion and shows the background, texts and progress
        /// bar of the new state.
        /// </summary>
        private void UpdateFocusedState()
        {
            if (textItemAttrs == null)
            {
                return;
            }
            if (isFocused)
            {
                isTriggeredByFosucIn = true;
                focusOutAni?.Stop(AnimationPlayer.EndActions.Cancel);
                focusInAni?.Play();
            }
            else
            {
                focusInAni?.Stop(AnimationPlayer.EndActions.Cancel);
                focusOutAni?.Play();
            }
            ApplyBgView();
            ApplyTextsForState();
            UpdateProgressBarByState();
        }

        /// <summary>
        /// Plays the select motion and shows the background, check icon, check box and texts of
        /// the new state.
        /// </summary>
        private void UpdateSelectedState()
        {
            if (textItemAttrs == null)
            {
                return;
            }
            if (isSelected)
            {
                selectedOutAni?.Stop(AnimationPlayer.EndActions.Cancel);
                selectedInAni?.Play();
            }
            else
            {
                selectedInAni?.Stop(AnimationPlayer.EndActions.Cancel);
                selectedOutAni?.Play();
            }
            ApplyBgView();
            UpdateCheckIconOpacity();
            UpdateCheckBoxState();
            ApplyTextsForState();
        }

        /// <summary>
        /// Dims the item when it is disabled and lights it again when it is enabled.
        /// </summary>
        private void UpdateEnabledState()
        {
            if (textItemAttrs == null)
            {
                return;
            }
            if (isEnabled)
            {
                dimInAni?.Stop(AnimationPlayer.EndActions.Cancel);
                dimOutAni?.Play();
            }
            else
            {
                dimOutAni?.Stop(AnimationPlayer.EndActions.Cancel);
                dimInAni?.Play();
            }
            ApplyTextsForState();
        }

        /// <summary>
        /// Once the focus-out motion has ended the item is no longer in the focus-in phase, and
        /// the background of the resting state is shown.
        /// </summary>
        private void OnFocusOutAniFinished(object sender, EventArgs e)
        {
            isTriggeredByFosucIn = false;
            if (textItemAttrs != null && !isFocused)
            {
                ApplyBgView();
            }
        }
    }
}
