using System.Collections.Generic;
using System.Globalization;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using static Tizen.TV.NUI.Constants;
using static Tizen.TV.NUI.PropertyMapGenerator;

namespace Tizen.TV.NUI
{
    public partial class SpinControl
    {
        /// <summary>
        /// The private onUpdate function of SpinControl to update the attributes.
        /// </summary>
        /// <param name="attrs"> new attributes </param>
        /// <since_tizen> 6 </since_tizen>
        protected override void OnUpdate(Control.Attributes attrs)
        {
            TNLog.D("OnUpdate();");
            this.spinControlAttrs = attrs as SpinControl.Attributes;

            if (this.spinControlAttrs == null)
            {
                TNLog.D("spinControlAttrs is null! ");
                return;
            }

            if (this.minValue != null)
            {
                this.spinControlAttrs.MinValue = this.minValue;
            }

            if (this.maxValue != null)
            {
                this.spinControlAttrs.MaxValue = this.maxValue;
            }

            if (this.currentValue != null)
            {
                this.spinControlAttrs.CurrentValue = this.currentValue;
            }

            if (this.stepValue != null)
            {
                this.spinControlAttrs.Step = this.stepValue;
            }

            base.OnUpdate(this.spinControlAttrs);
            ApplyAttributes();
        }

        /// <summary>
        /// The private updateState function of SpinControl to update the states and applies attributes.
        /// </summary>
        /// <param name="targetState"> new state </param>
        /// <since_tizen> 6 </since_tizen>
        protected override void UpdateState(States targetState)
        {
#if (TV_NUI_DEBUG)
            TNLog.D("targetState is " + targetState);
#endif

            if (this.spinControlAttrs == null)
            {
                TNLog.D("spinControlAttrs is null.");
                base.UpdateState(targetState);
                return;
            }

            Control.ApplyAttributes(textContent, this.spinControlAttrs.TextAttrs[(int)targetState]);
            Control.ApplyAttributes(previousTextContent, this.spinControlAttrs.TextAttrs[(int)targetState]);

            if (this.spinControlAttrs.TextAttrs[(int)this.CurrentState]?.Size != null)
            {
                this.previousTextContent.PositionY = -this.spinControlAttrs.TextAttrs[(int)this.CurrentState].Size.Height;
            }

            UpDownEnable();
            base.UpdateState(targetState);
        }

        private void UpdateUpImageAttrs(States targetState)
        {
            if (this.spinControlAttrs?.UpImageAttrs[(int)targetState] != null)
            {
                Control.ApplyAttributes(this.upImage, this.spinControlAttrs.UpImageAttrs[(int)targetState]);
            }
        }

        private void UpdateDownImageAttrs(States targetState)
        {
            if (this.spinControlAttrs?.DownImageAttrs[(int)targetState] != null)
            {
                Control.ApplyAttributes(this.downImage, this.spinControlAttrs.DownImageAttrs[(int)targetState]);
            }
        }

        /// <summary>
        /// Button's private function. Base class of SpinControl uses this function to play selectInAniPlayer.
        /// </summary>
        /// <since_tizen> 6 </since_tizen>
        protected override void PlaySelectedInMotion()
        {
#if (TV_NUI_DEBUG)
            TNLog.D(" [------enter into SpinCpntrol playSelectInMotion ------]");
#endif

            if (this.selectOutAniPlayer != null)
            {
                if (this.selectOutAniPlayer.State == AnimationPlayer.States.Playing)
                {
#if (TV_NUI_DEBUG)
                    TNLog.D(" [------enter into SpinCpntrol selectOutAniPlayer ------]");
#endif
                    this.selectOutAniPlayer.Stop(AnimationPlayer.EndActions.Cancel);
                }
            }

            this.selectInAniPlayer.Play();

#if (TV_NUI_DEBUG)
            TNLog.D(" [------enter into SpinCpntrol playSelectInMotion selectInAniPlayer Play end ------]");
#endif
        }

        /// <summary>
        /// Button's private function. Base class of SpinControl uses this function to play selectOutAniPlayer.
        /// </summary>
        /// <since_tizen> 6 </since_tizen>
        protected override void PlaySelectedOutMotion()
        {
#if (TV_NUI_DEBUG)
            TNLog.D(" [------enter into SpinCpntrol playSelectOutMotion ------]");
#endif

            if (this.selectInAniPlayer != null)
            {
                if (this.selectInAniPlayer.State == AnimationPlayer.States.Playing)
                {
#if (TV_NUI_DEBUG)
                    TNLog.D(" [------enter into SpinCpntrol playSelectOutMotion ------]");
#endif
                    this.selectInAniPlayer.Stop(AnimationPlayer.EndActions.Cancel);
                }
            }

            this.selectOutAniPlayer.Play();

#if (TV_NUI_DEBUG)
            TNLog.D(" [------enter into SpinCpntrol playSelectOutMotion selectOutAniPlayer Play ------]");
#endif
        }

        /// <summary>
        /// Button's private function. Base class of SpinControl uses this function to stop animation player.
        /// </summary>
        /// <param name="action"> stop action action </param>
        /// <since_tizen> 6 </since_tizen>
        protected override void StopSelectedMotion(Tizen.NUI.Animation.EndActions action = Tizen.NUI.Animation.EndActions.Cancel)
        {
            if (this.selectInAniPlayer != null)
            {
                if (this.selectInAniPlayer.State == AnimationPlayer.States.Playing)
                {
                    this.selectInAniPlayer.Stop(action);
                    this.selectInAniPlayer.Clear();
                }
            }

            if (this.selectOutAniPlayer != null)
            {
                if (this.selectOutAniPlayer.State == AnimationPlayer.States.Playing)
                {
                    this.selectOutAniPlayer.Stop(action);
                    this.selectOutAniPlayer.Clear();
                }
            }
        }

        /// <summary>
        /// Button's private function. Base class of SpinControl uses this function to play dimInAniPlayer.
        /// </summary>
        /// <since_tizen> 6 </since_tizen>
        protected override void PlayDimInMotion()
        {
#if (TV_NUI_DEBUG)
            TNLog.D(" [------enter into spinControl PlayDimInMotion ------]");
#endif

            StopPlayer(this.dimOutAniPlayer);
            this.dimInAniPlayer.Play();
        }

        /// <summary>
        /// Button's private function. Base class of SpinControl uses this function to play dimOutAniPlayer.
        /// </summary>
        /// <since_tizen> 6 </since_tizen>
        protected override void PlayDimOutMotion()
        {
#if (TV_NUI_DEBUG)
            TNLog.D(" [------enter into spinControl PlayDimOutMotion ------]");
#endif

            StopPlayer(this.dimInAniPlayer);
            this.dimOutAniPlayer.Play();
        }

        private void ApplyAttributes()
        {
            if (this.spinControlAttrs == null)
            {
                TNLog.D("spinControlAttrs is null");
                return;
            }

            if (this.spinControlAttrs.TextAttrs != null)
            {
                if (this.textContent.NaturalSize.Width <= this.textContent.Size.Width)
                {
                    this.spinControlAttrs.TextAttrs[(int)this.CurrentState].EnableAutoScroll = false;
                }
                else
                {
                    this.spinControlAttrs.TextAttrs[(int)this.CurrentState].EnableAutoScroll = true;
                }

                Control.ApplyAttributes(this.textContent, this.spinControlAttrs.TextAttrs[(int)this.CurrentState]);
                Control.ApplyAttributes(this.previousTextContent, this.spinControlAttrs.TextAttrs[(int)this.CurrentState]);

                if (this.spinControlAttrs.TextAttrs != null && this.spinControlAttrs.TextAttrs[(int)this.CurrentState]?.Size != null)
                {
                    this.previousTextContent.PositionY = -this.spinControlAttrs.TextAttrs[(int)this.CurrentState].Size.Height;
                }
            }

            if (this.spinControlAttrs.MaskTextAttrs != null)
            {
                if (this.textContent.NaturalSize.Width <= this.textContent.Size.Width)
                {
                    this.spinControlAttrs.MaskTextAttrs.EnableAutoScroll = false;
                }
                else
                {
                    this.spinControlAttrs.MaskTextAttrs.EnableAutoScroll = true;
                }

                Control.ApplyAttributes(this.maskTextContent, this.spinControlAttrs.MaskTextAttrs);
            }

            if (this.spinControlAttrs.TextMargin != null)
            {
                this.textContent.Size.Width = this.Size.Width - (float)this.spinControlAttrs.TextMargin;
                this.previousTextContent.Size.Width = this.Size.Width - (float)this.spinControlAttrs.TextMargin;
            }

            if (this.spinControlAttrs.MaskTextMargin != null)
            {
                this.maskTextContent.Size.Width = this.Size.Width - (float)this.spinControlAttrs.MaskTextMargin;
            }

            if (this.spinControlAttrs.TextAttrs != null && this.spinControlAttrs.TextAttrs[(int)this.CurrentState]?.Text != null)
            {
                this.TextValue = this.spinControlAttrs.TextAttrs[(int)this.CurrentState].Text;
            }

            if (this.spinControlAttrs.CurrentValue != null)
            {
                this.CurrentValue = this.spinControlAttrs.CurrentValue;
            }
            else
            {
                if (this.spinType == SpinControl.SpinTypes.Text && this.spinControlAttrs.DefaultTextValue != null)
                {
                    this.TextValue = this.spinControlAttrs.DefaultTextValue;
                }
                else if (this.spinType == SpinControl.SpinTypes.Number && this.spinControlAttrs.DefaultNumberValue != null)
                {
                    this.TextValue = this.spinControlAttrs.DefaultNumberValue;
                }

                TNLog.D(" TextValue is " + this.TextValue);
            }

            UpdateState(this.CurrentState);

            this.maskTextContent.RaiseToTop();
            this.textContent.RaiseToTop();
            this.upImage.RaiseToTop();
            this.downImage.RaiseToTop();
        }

        private void CreateUpImage()
        {
            this.upImage = new ImageView()
            {
                Name = "spinControl upImage"
            };

            this.Add(this.upImage);
        }

        private void CreateDownImage()
        {
            this.downImage = new ImageView()
            {
                Name = "spinControl downImage"
            };
            this.Add(this.downImage);
        }

        private void CreateTextContent()
        {
            this.maskTextContent = new TextLabel()
            {
                MatchSystemLanguageDirection = true
            };

            this.textContent = new TextLabel()
            {
                MatchSystemLanguageDirection = true
            };

            this.previousTextContent = new TextLabel()
            {
                MatchSystemLanguageDirection = true
            };

            this.maskTextContent.Name = "spinControl maskTextContent";
            this.textContent.Name = "spinControl textContent";
            this.previousTextContent.Name = "spincontrol previousTextContent";

            this.maskTextContent.Add(this.textContent);
            this.maskTextContent.Add(this.previousTextContent);

            //set clipping mode
            this.maskTextContent.ClippingMode = ClippingModeType.ClipToBoundingBox;

            this.Add(this.maskTextContent);
        }

        /// <summary>
        /// Override Button's OnKey to handle input type as keyboard event key and calc value.
        /// It will play slide motion to left when "<=", right motion when "=>".
        /// If input keyboard number keys, it will adjust the value according the lcd digit.
        /// </summary>
        /// <since_tizen> 6 </since_tizen>
        /// <param name="key"></param>
        /// <returns> The result of OnKey. </returns>
        public override bool OnKey(Key key)
        {
            if (!this.isEnable || !this.spinType.HasValue || key.State != Key.StateType.Down)
            {
                return false;
            }

            string name = key.KeyPressedNameInVerticalDirection();
            if (string.Compare(name, "Down") == 0 && this.CurrentState == States.Focused)
            {
                if (this.downEnable == true)
                {
                    this.CurrentValue = this.CurrentValue - this.Step;
                    PlayDownImageMotion();
                    PlayDownTextMotion();
                    this.UpDownEnable();
                }

                return true;
            }

            if (string.Compare(name, "Up") == 0 && this.CurrentState == States.Focused)
            {
                if (this.upEnable == true)
                {
                    this.CurrentValue = this.CurrentValue + this.Step;
                    PlayUpImageMotion();
                    PlayUpTextMotion();
                    this.UpDownEnable();
                }

                return true;
            }

            if (string.Compare(name, "Return") == 0)
            {
                AudioFeedback.Instance.Play(AudioFeedback.Pattern.Select);

                if (this.CurrentState == States.Focused)
                {
                    UpdateState(States.Selected);
                    this.firstInsert = true;
                }
                else if (this.CurrentState == States.Selected)
                {
                    UpdateState(States.Focused);
                    if (this.textValue != "" && this.spinType == SpinControl.SpinTypes.Number)
                    {
                        try
                        {
                            int.TryParse(this.textValue, NumberStyles.Integer, CultureInfo.CurrentCulture, out int res);
                            this.CurrentValue = res;
                        }
                        catch
                        {
                            this.CurrentValue = this.spinControlAttrs.CurrentValue;
                        }
                    }
                    else
                    {
                        this.CurrentValue = this.spinControlAttrs.CurrentValue;
                    }
                }

                return true;
            }

            if (string.Compare(name, "d") == 0)
            {
                if (this.CurrentState == States.Selected)
                {
                    if (this.firstInsert == false)
                    {
                        if (this.textValue.Length == 1)
                        {
                            this.TextValue = "";
                            this.firstInsert = true;
                        }
                        else
                        {
                            this.TextValue = this.textValue.Substring(0, this.textValue.Length - 1);
                        }
                    }
                }

                return true;
            }

            if (name != null && name.Length == 1 && name.CompareTo("0") >= 0 && name.CompareTo("9") <= 0)
            {
                OnKeyForOtherKeyPressedName(name);
                return true;
            }

            return false;
        }

        private void OnKeyForOtherKeyPressedName(string keyPressedName)
        {
            int.TryParse(keyPressedName, NumberStyles.Integer, CultureInfo.CurrentCulture, out int temp);

            if (this.firstInsert == true)
            {
                this.TextValue = temp.ToString();
                this.firstInsert = false;
            }
            else
            {
                if (this.spinType == SpinControl.SpinTypes.Number && this.textValue.Length < this.MaxValue.ToString().Length || this.spinType != SpinControl.SpinTypes.Number)
                {
                    this.TextValue = this.textValue + temp.ToString();
                }

                if (this.TextValue.Length == this.MaxValue.ToString().Length)
                {
                    int.TryParse(this.TextValue, NumberStyles.Integer, CultureInfo.CurrentCulture, out int tempValue);
                    if (tempValue > this.MaxValue)
                    {
                        this.CurrentValue = this.CurrentValue;
                    }
                    else if (tempValue < this.MinValue)
                    {
                        this.CurrentValue = this.CurrentValue;
                    }
                    else
                    {
                        this.CurrentValue = tempValue;
                        if (this.AutoJumpEnable)
                        {
                            UpdateState(States.Selected);
                        }
                    }

                    this.firstInsert = true;
                }
            }
        }

        private void UpDownEnable()
        {
            this.upEnable = true;
            this.downEnable = true;

            if (this.spinControlAttrs?.CurrentValue != null)
            {
                if (this.spinControlAttrs?.MaxValue != null)
                {
                    if (this.CurrentValue >= this.MaxValue)
                    {
                        this.upEnable = false;
                    }
                    else
                    {
                        this.upEnable = true;
                    }
                }
                else
                {
                    this.upEnable = false;
                }

                if (this.spinControlAttrs?.MinValue != null)
                {
                    if (this.CurrentValue <= this.MinValue)
                    {
                        this.downEnable = false;
                    }
                    else
                    {
                        this.downEnable = true;
                    }
                }
                else
                {
                    this.downEnable = false;
                }
            }

            UpdateArrowImageAttrs(upImage);
            UpdateArrowImageAttrs(downImage);
        }

        private void UpdateArrowImageAttrs(ImageView arrowImage)
        {
            if (arrowImage != null && arrowImage == this.upImage)
            {
                UpdateUpImageAttrs(this.CurrentState);
                if (this.upEnable == true)
                {
                    PlayArrowImageDimOutMotion(this.upImage);
                }
                else
                {
                    PlayArrowImageDimInMotion(this.upImage);
                }
                this.upImage.RaiseToTop();
            }
            else if (arrowImage != null && arrowImage == this.downImage)
            {
                UpdateDownImageAttrs(this.CurrentState);
                if (this.downEnable == true)
                {
                    PlayArrowImageDimOutMotion(this.downImage);
                }
                else
                {
                    PlayArrowImageDimInMotion(this.downImage);
                }
                this.downImage.RaiseToTop();
            }
            else
            {
                return;
            }
        }

        private void StopPlayer(AnimationPlayer player)
        {
            if (player != null)
            {
                if (player.State == AnimationPlayer.States.Playing)
                {
                    player.Stop(AnimationPlayer.EndActions.StopFinal);
                }
            }
        }

        private void PlayUpImageMotion()
        {
#if (TV_NUI_DEBUG)
            TNLog.D(" [------enter into SpinControl PlayUpImageMotion ------]");
#endif
            if (this.upPressArrowAniPlayer == null)
            {
                this.upPressArrowAniPlayer = new AnimationPlayer(AnimatorType.NUIAnimator);
                this.upPressArrowAniPlayer.AnimateTo(this.upImage, "position",
                    new Vector3(-14, -7, 0), 0,
                    DURATION_SPINCONTROL_PRESS, AnimationCurve.Linear);
                this.upPressArrowAniPlayer.AnimateTo(this.upImage, "position",
                    new Vector3(-14, -4, 0), DURATION_SPINCONTROL_PRESS,
                    DURATION_SPINCONTROL_RELEASE, AnimationCurve.Linear);
            }

            StopPlayer(this.upPressArrowAniPlayer);
            this.upPressArrowAniPlayer.Play();
        }
        private void PlayDownImageMotion()
        {
#if (TV_NUI_DEBUG)
            TNLog.D(" [------enter into SpinControl PlayDownImageMotion ------]");
#endif
            if (this.downPressArrowAniPlayer == null)
            {
                this.downPressArrowAniPlayer = new AnimationPlayer(this.downImage, TVMotionType.UserDefine, AnimatorType.NUIAnimator);
                this.downPressArrowAniPlayer.AnimateTo(this.downImage, "position",
                    new Vector3(-14, 7, 0), 0,
                    DURATION_SPINCONTROL_PRESS, AnimationCurve.Linear);
                this.downPressArrowAniPlayer.AnimateTo(this.downImage, "position",
                    new Vector3(-14, 4, 0), DURATION_SPINCONTROL_PRESS,
                    DURATION_SPINCONTROL_RELEASE, AnimationCurve.Linear);
            }

            StopPlayer(this.downPressArrowAniPlayer);
            this.downPressArrowAniPlayer.Play();
        }

        private void PlayUpTextMotion()
        {
#if (TV_NUI_DEBUG)
            TNLog.D(" [------enter into SpinControl PlayUpTextMotion ------]");
#endif
            this.previousTextContent.PositionY = 0;
            this.previousTextContent.Text = this.previousTextValue;
            this.textContent.PositionY = -45;

            StopPlayer(this.upPressTextAniPlayer);
            if (this.upPressTextAniPlayer == null)
            {
                this.upPressTextAniPlayer = new AnimationPlayer(DURATION_20FRAME, AnimatorType.NUIAnimator);
                this.upPressTextAniPlayer.AnimateTo(this.textContent, "PositionY", ORIGIN_POSITIONY, AnimationCurve.Basic);
                this.upPressTextAniPlayer.AnimateTo(this.previousTextContent, "PositionY", SPINCONTROL_POSITIONY_OFFSET, AnimationCurve.Basic);
            }

            this.upPressTextAniPlayer.Play();
        }

        private void PlayDownTextMotion()
        {
#if (TV_NUI_DEBUG)
            TNLog.D(" [------enter into SpinControl PlayDownTextMotion ------]");
#endif
            this.previousTextContent.PositionY = 0;
            this.previousTextContent.Text = this.previousTextValue;

            this.textContent.PositionY = 45;

            StopPlayer(this.downPressTextAniPlayer);
            if (this.downPressTextAniPlayer == null)
            {
                this.downPressTextAniPlayer = new AnimationPlayer(DURATION_20FRAME, AnimatorType.NUIAnimator);
                this.downPressTextAniPlayer.AnimateTo(this.textContent, "PositionY", ORIGIN_POSITIONY, AnimationCurve.Basic);
                this.downPressTextAniPlayer.AnimateTo(this.previousTextContent, "PositionY", -SPINCONTROL_POSITIONY_OFFSET, AnimationCurve.Basic);
            }

            this.downPressTextAniPlayer.Play();
        }

        private void PlayArrowImageDimInMotion(Tizen.NUI.BaseComponents.ImageView image)
        {
            StopPlayer(this.arrowDimOutAniPlayer);
            this.arrowDimInAniPlayer.Clear();
            this.arrowDimInAniPlayer.AnimateTo(image, "Opacity", OPACITY_DIM, 0, DURATION_DIM_IN, AnimationCurve.Basic);
            this.arrowDimInAniPlayer.Play();
        }

        private void PlayArrowImageDimOutMotion(Tizen.NUI.BaseComponents.ImageView image)
        {
            StopPlayer(this.arrowDimInAniPlayer);
            this.arrowDimOutAniPlayer.Clear();
            this.arrowDimOutAniPlayer.AnimateTo(image, "Opacity", OPACITY_ORIGINAL, 0, DURATION_DIM_OUT, AnimationCurve.Basic);
            this.arrowDimOutAniPlayer.Play();
        }

        private void Initialize()
        {
            this.previousTextValue = this.textValue;
            this.upEnable = false;
            this.downEnable = false;

            CreateDownImage();
            CreateUpImage();
            CreateTextContent();

            this.selectInAniPlayer = new AnimationPlayer(this, TVMotionType.SelectIn, AnimatorType.NUIAnimator);
            this.selectOutAniPlayer = new AnimationPlayer(this, TVMotionType.SelectOut, AnimatorType.NUIAnimator);

            List<Tizen.NUI.BaseComponents.View> elements = new List<Tizen.NUI.BaseComponents.View>
            {
                this.textContent,
                this.upImage,
                this.downImage
            };

            this.dimInAniPlayer = new AnimationPlayer(elements, TVMotionType.DimIn, AnimatorType.NUIAnimator);
            this.dimOutAniPlayer = new AnimationPlayer(elements, TVMotionType.DimOut, AnimatorType.NUIAnimator);

            elements.Clear();
            elements.Add(this.upImage);
            elements.Add(this.downImage);

            this.arrowDimInAniPlayer = new AnimationPlayer(elements, TVMotionType.DimIn, AnimatorType.NUIAnimator);
            this.arrowDimOutAniPlayer = new AnimationPlayer(elements, TVMotionType.DimOut, AnimatorType.NUIAnimator);
            elements.Clear();
        }

        private void UpdateTextValue()
        {
            if (this.spinControlAttrs == null)
            {
                TNLog.D("spinControlAttrs is null.");
                return;
            }

            if (this.minValue != null)
            {
                this.spinControlAttrs.MinValue = this.minValue;
            }

            if (this.maxValue != null)
            {
                this.spinControlAttrs.MaxValue = this.maxValue;
            }

            if (this.stepValue != null)
            {
                this.spinControlAttrs.Step = this.stepValue;
            }

            switch (this.spinType)
            {
                case SpinControl.SpinTypes.Number:
                {
                    if (!this.spinControlAttrs.CurrentValue.HasValue)
                    {
                        if (this.spinControlAttrs.MaxValue.HasValue)
                        {
                            int tempMax = this.spinControlAttrs.MaxValue.Value;
                            while (tempMax / 10 > 0)
                            {
                                this.spinControlAttrs.DefaultNumberValue += this.spinControlAttrs.DefaultNumberValue;
                                tempMax = tempMax % 10;
                            }
                        }

                        TNLog.D("DefaultNumberValue is " + this.spinControlAttrs.DefaultNumberValue);
                        this.TextValue = this.spinControlAttrs.DefaultNumberValue;
                    }
                    else
                    {
                        if (this.spinControlAttrs.CurrentValue < this.MinValue)
                        {
                            this.spinControlAttrs.CurrentValue = this.MinValue;
                        }
                        else if (this.spinControlAttrs.CurrentValue > this.MaxValue)
                        {
                            this.spinControlAttrs.CurrentValue = this.MaxValue;
                        }
                        this.TextValue = this.spinControlAttrs.CurrentValue.Value.ToString(this.TextFormat);
                    }
                }
                break;
                case SpinControl.SpinTypes.Text:
                {
                    if (this.spinControlAttrs.CurrentValue.HasValue &&
                         this.textArray != null && this.spinControlAttrs.CurrentValue.Value < this.textArray.Length)
                    {
                        this.TextValue = this.textArray[this.spinControlAttrs.CurrentValue.Value];
                    }
                    else
                    {
                        this.TextValue = this.spinControlAttrs.DefaultTextValue;
                    }
                }
                break;
            }
        }
    }
}
