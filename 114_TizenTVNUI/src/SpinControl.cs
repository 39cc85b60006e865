using System.Collections.Generic;
using System.Globalization;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;

namespace Tizen.TV.NUI
{
    /// <summary>
    /// Control to display a number or text string selected from a list, and then increase or decrease the number using the + and - buttons.
    /// </summary>
    /// <since_tizen> 6 </since_tizen>
    public partial class SpinControl : Button
    {
        /// <summary>
        /// SpinControl Attributes include some attributes of button.
        /// </summary>
        /// <since_tizen> 6 </since_tizen>
        public new class Attributes : Button.Attributes
        {
            /// <summary>
            /// MinValueilecontrol attribute.
            /// </summary>
            /// <since_tizen> 6 </since_tizen>
            public int? MinValue = null;

            /// <summary>
            /// MaxValue spintype attribute.
            /// </summary>
            /// <since_tizen> 6 </since_tizen>
            public int? MaxValue = null;

            /// <summary>
            /// CurrentValue spintype attribute.
            /// </summary>
            /// <since_tizen> 6 </since_tizen>
            public int? CurrentValue = null;

            /// <summary>
            /// Step spintype attribute.
            /// </summary>
            /// <since_tizen> 6 </since_tizen>
            public int? Step = null;

            /// <summary>
            /// TextMargin spintype attribute.
            /// </summary>
            /// <since_tizen> 6 </since_tizen>
            public float? TextMargin = null;

            /// <summary>
            /// MaskTextMargin spintype attribute.
            /// </summary>
            /// <since_tizen> 6 </since_tizen>
            public float? MaskTextMargin = null;

            /// <summary>
            /// DefaultTextValue spintype attribute.
            /// </summary>
            /// <since_tizen> 6 </since_tizen>
            public string DefaultTextValue = null;

            /// <summary>
            /// DefaultNumberValue spintype attribute
            /// </summary>
            /// <since_tizen> 6 </since_tizen>
            public string DefaultNumberValue = null;

            /// <summary>
            /// UpImageAttrs array attribute has 5 elements.
            /// If there exists element that is null, UpImageAttrs[(int)Button.States.Normal] would be applied.
            /// If UpButton doesn't have animation, UpImageAttrs[(int)Button.States.Normal] would be needed.
            /// If UpButton has animation, UpImageAttrs[(int)Button.States.Focused] would also ne needed.
            /// UpImageAttrs[(int)Button.States.Pressed], UpImageAttrs[(int)Button.States.Disabled] and
            /// UpImageAttrs[(int)Button.States.Disabled_focused] are optional.
            /// </summary>
            /// <since_tizen> 6 </since_tizen>
            public ImageAttributes[] UpImageAttrs = new ImageAttributes[5];

            /// <summary>
            /// DownImageAttrs array attribute has 5 elements.
            /// If there exists element that is null, DownImageAttrs[(int)Button.States.Normal] would be applied.
            /// If DownButton doesn't have animation, DownImageAttrs[(int)Button.States.Normal] would be needed.
            /// If DownButton has animation, DownImageAttrs[(int)Button.States.Focused] would also ne needed.
            /// DownImageAttrs[(int)Button.States.Pressed], DownImageAttrs[(int)Button.States.Disabled] and
            /// DownImageAttrs[(int)Button.States.Disabled_focused] are optional.
            /// </summary>
            /// <since_tizen> 6 </since_tizen>
            public ImageAttributes[] DownImageAttrs = new ImageAttributes[5];

            /// <summary>
            /// MaskTextAttrs attribute. The text content of mask TextLabel.
            /// </summary>
            /// <since_tizen> 6 </since_tizen>
            public TextAttributes MaskTextAttrs = null;

            /// <summary>
            /// TextAttrs array attribute has 5 elements. The text content of spincontrol TextLabel.
            /// If there exists element that is null, TextAttrs[(int)Button.States.Normal] would be applied.
            /// If TextAttrs doesn't have animation, TextAttrs[(int)Button.States.Normal] would be needed.
            /// If TextAttrs has animation, TextAttrs[(int)Button.States.Focused] would also ne needed.
            /// TextAttrs[(int)Button.States.Pressed], TextAttrs[(int)Button.States.Disabled] and
            /// TextAttrs[(int)Button.States.Disabled_focused] are optional.
            /// </summary>
            /// <since_tizen> 6 </since_tizen>
            public TextAttributes[] TextAttrs = new TextAttributes[5];

            /// <summary>
            /// The constructor of the Attributes.
            /// </summary>
            /// <since_tizen> 6 </since_tizen>
            public Attributes() : base()
            {
            }

            /// <summary>
            /// The copy constructor of the Attributes class, which will copy all attributes from attrs.
            /// </summary>
            /// <since_tizen> 6 </since_tizen>
            /// <param name="attrs"> Copy attributes from attrs. </param>
            public Attributes(SpinControl.Attributes attrs) : base(attrs)
            {
                TNLog.D("Initialize SpinControl by Attributes!");

                if (attrs == null)
                {
                    return;
                }

#if (TV_NUI_DEBUG)
                TNLog.D("Initialize SpinControl by Attributes!");
#endif

                for (int i = 0; i < 5; ++i)
                {
                    if (attrs.UpImageAttrs[i] != null)
                    {
                        UpImageAttrs[i] = attrs.UpImageAttrs[i].Clone() as ImageAttributes;
                    }

                    if (attrs.DownImageAttrs[i] != null)
                    {
                        DownImageAttrs[i] = attrs.DownImageAttrs[i].Clone() as ImageAttributes;
                    }

                    if (attrs.TextAttrs != null && attrs.TextAttrs[i] != null)
                    {
                        TextAttrs[i] = attrs.TextAttrs[i].Clone() as TextAttributes;
                    }
                }

                if (attrs.MaskTextAttrs != null)
                {
                    MaskTextAttrs = attrs.MaskTextAttrs.Clone() as TextAttributes;
                }

                if (attrs.MinValue != null)
                {
                    MinValue = attrs.MinValue;
                }

                if (attrs.MaxValue != null)
                {
                    MaxValue = attrs.MaxValue;
                }

                if (attrs.CurrentValue != null)
                {
                    CurrentValue = attrs.CurrentValue;
                }

                if (attrs.Step != null)
                {
                    Step = attrs.Step;
                }

                if (attrs.TextMargin != null)
                {
                    TextMargin = attrs.TextMargin;
                }

                if (attrs.MaskTextMargin != null)
                {
                    MaskTextMargin = attrs.MaskTextMargin;
                }

                if (attrs.DefaultTextValue != null)
                {
                    DefaultTextValue = attrs.DefaultTextValue;
                }

                if (attrs.DefaultNumberValue != null)
                {
                    DefaultNumberValue = attrs.DefaultNumberValue;
                }

#if (TV_NUI_DEBUG)

                TNLog.D("Initialize SpinControl by Attributes!");
#endif
            }

            /// <summary>
            /// Cloning a new Attributes instance which copied from 'this'.
            /// </summary>
            /// <since_tizen> 6 </since_tizen>
            /// <returns> A new Attributes instance </returns>
            public override Control.Attributes Clone()
            {
                return new SpinControl.Attributes(this);
            }
        }

        /// <summary>
        /// Specifies the defined types of SpinControl.
        /// </summary>
        /// <since_tizen> 6 </since_tizen>
        public enum SpinTypes
        {
            /// <summary>
            /// None (disabled).
            /// </summary>
            /// <since_tizen> 6 </since_tizen>
            NONE,

            /// <summary>
            /// Text type.
            /// </summary>
            /// <since_tizen> 6 </since_tizen>
            Text,

            /// <summary>
            /// Number type.
            /// </summary>
            /// <since_tizen> 6 </since_tizen>
            Number,
        }

        private string previousTextValue;
        private AnimationPlayer selectInAniPlayer;
        private AnimationPlayer selectOutAniPlayer;
        private AnimationPlayer dimInAniPlayer;
        private AnimationPlayer dimOutAniPlayer;
        private AnimationPlayer arrowDimInAniPlayer;
        private AnimationPlayer arrowDimOutAniPlayer;
        private AnimationPlayer upPressArrowAniPlayer;
        private AnimationPlayer downPressArrowAniPlayer;
        private AnimationPlayer upPressTextAniPlayer;
        private AnimationPlayer downPressTextAniPlayer;
        private bool firstInsert;
        private SpinControl.Attributes spinControlAttrs = null;
        private int? minValue = null;
        private int? maxValue = null;
        private int? currentValue = null;
        private int? stepValue = null;
        private string textValue = "";
        private string[] textArray = null;
        private ImageView upImage = null;
        private ImageView downImage = null;
        private TextLabel textContent = null;
        private TextLabel previousTextContent = null;
        private TextLabel maskTextContent = null;
        private bool upEnable = true;
        private bool downEnable = true;
        private SpinControl.SpinTypes? spinType = null;
        private bool isEnable = true;

        /// <summary>
        /// Constructor of SpinControl with style.
        /// </summary>
        /// <since_tizen> 6 </since_tizen>
        /// <param name="style"> The style of SpinControl </param>
        public SpinControl(string style) : base(style)
        {
#if (TV_NUI_DEBUG)
            TNLog.D("Initialize SpinControl by style!");
#endif
            Initialize();
        }

        /// <summary>
        /// Constructor of SpinControl.
        /// </summary>
        /// <since_tizen> 6 </since_tizen>
        /// <param name="attributes"> The attributes of SpinControl. </param>
        public SpinControl(SpinControl.Attributes attributes = null) : base(attributes)
        {
#if (TV_NUI_DEBUG)

            TNLog.D("Initialize SpinControl by Attributes!");
#endif
            Initialize();
        }

        /// <summary>
        /// TextFormat of SpinControl. Specifies the format that should be used for displaying the current index.
        /// </summary>
        /// <since_tizen> 6 </since_tizen>
        public string TextFormat { get; set; }

        /// <summary>
        /// The spintype of spincontrol, effected at text and lcd.
        /// </summary>
        /// <since_tizen> 6 </since_tizen>
        public SpinControl.SpinTypes SpinType
        {
            get => this.spinType == null ? SpinControl.SpinTypes.NONE : this.spinType.Value;
            set
            {
                this.spinType = value;
                this.UpdateTextValue();
                this.minValue = null;
                this.maxValue = null;
                this.stepValue = null;
                this.UpDownEnable();
            }
        }
        /// <summary>
        /// The property of string array textarray, save some text and used for text spintype.
        /// </summary>
        /// <since_tizen> 6 </since_tizen>
        public string[] TextArray
        {
            get => (string[])this.textArray.Clone();

            set
            {
                this.textArray = value;
                this.minValue = 0;
                this.maxValue = this.textArray?.Length - 1;
                this.stepValue = 1;
                this.UpdateTextValue();
            }
        }

        /// <summary>
        /// The textvalue shown on the textlable.
        /// </summary>
        /// <since_tizen> 6 </since_tizen>
        public string TextValue
        {
            get => this.textValue;
            set
            {
                this.previousTextValue = this.textValue;
                this.textValue = value;

                if (this.textValue != null)
                {
                    this.textContent.Text = this.textValue;
                }
            }
        }

        /// <summary>
        /// The min value used for selected by calculating.
        /// </summary>
        /// <since_tizen> 6 </since_tizen>
        public int? MinValue
        {
            get => this.spinControlAttrs.MinValue;

            set
            {
                this.minValue = value;
                if (this.spinType == SpinControl.SpinTypes.Number && this.spinControlAttrs != null)
                {
                    this.spinControlAttrs.MinValue = value;
                    this.UpDownEnable();
                }
            }
        }

        /// <summary>
        /// The max value used for selected by calculating.
        /// </summary>
        /// <since_tizen> 6 </since_tizen>
        public int? MaxValue
        {
            get => this.spinControlAttrs.MaxValue;
            set
            {
                this.maxValue = value;
                if (this.spinType == SpinControl.SpinTypes.Number && this.spinControlAttrs != null)
                {
                    this.spinControlAttrs.MaxValue = value;
                    this.UpDownEnable();
                }
            }
        }

        /// <summary>
        /// The currentvalue of spincontrol, returns a integer value that is the current value of the SpinControl.
        /// </summary>
        /// <since_tizen> 6 </since_tizen>
        public int? CurrentValue
        {
            get => this.spinControlAttrs.CurrentValue;
            set
            {
                this.currentValue = value;
                if (this.spinControlAttrs != null)
                {
                    this.spinControlAttrs.CurrentValue = value;
                    this.UpdateTextValue();
                    this.UpDownEnable();
                }
            }
        }

        /// <summary>
        /// The property of int step for sum or minus value.
        /// </summary>
        /// <since_tizen> 6 </since_tizen>
        public int? Step
        {
            get => this.spinControlAttrs.Step;
            set
            {
                this.stepValue = value;
                if (this.spinType == SpinControl.SpinTypes.Number && this.spinControlAttrs != null)
                {
                    this.spinControlAttrs.Step = value;
                }
            }
        }

        /// <summary>
        /// Property support spinControl increase or decrease by cliking => and <=.
        /// </summary>
        /// <since_tizen> 6 </since_tizen>
        public bool StateEnable
        {
            get => this.isEnable;
            set
            {
                this.isEnable = value;
                base.StateEnable = value;
                this.UpDownEnable();
            }
        }

        /// <summary>
        /// The override OnFocusGained function of SpinControl.
        /// SpinControl changes to type of selectInAniPlayer animation.
        /// </summary>
        /// <since_tizen> 6 </since_tizen>
        public override void OnFocusGained()
        {
#if (TV_NUI_DEBUG)

            TNLog.D("OnFocusGained enable flag is " + this.isEnable);
#endif

            AudioFeedback.Instance.Play(AudioFeedback.Pattern.MoveNavigation);

            if (this.isEnable)
            {
                UpdateState(States.Focused);
            }
            else
            {
                UpdateState(States.Disabled_focused);
            }

            this.firstInsert = true;
            UpDownEnable();
        }

        /// <summary>
        /// The override OnFocusLost function of SpinControl.
        /// SpinControl changes to type of selectOutAniPlayer animation.
        /// </summary>
        /// <since_tizen> 6 </since_tizen>
        public override void OnFocusLost()
        {
#if (TV_NUI_DEBUG)

            TNLog.D("OnFocusLost enable flag is " + this.isEnable);
#endif

            if (this.isEnable)
            {
                UpdateState(States.Normal);
            }
            else
            {
                UpdateState(States.Disabled);
            }

            if (this.textValue != "" && this.spinType == SpinControl.SpinTypes.Number)
            {
                try
                {
                    int.TryParse(this.textValue, NumberStyles.Integer, CultureInfo.CurrentCulture, out int res);
                    this.CurrentValue = res;
                }
                catch
                {
                    this.CurrentValue = this.spinControlAttrs?.CurrentValue;
                }
            }
            else
            {
                this.CurrentValue = this.spinControlAttrs?.CurrentValue;
            }
        }

        /// <summary>
        /// The override function tp dispose views(child view) resources.
        /// </summary>
        /// <since_tizen> 6 </since_tizen>
        /// <param name="type"> dispose type(DisposeTypes) that is Dispose() function used. </param>
        protected override void Dispose(Tizen.NUI.DisposeTypes type)
        {
            if (this.disposed)
            {
                return;
            }

            if (type == Tizen.NUI.DisposeTypes.Explicit)
            {
                if (this.selectInAniPlayer != null)
                {
                    this.selectInAniPlayer.Stop(AnimationPlayer.EndActions.Cancel);
                    this.selectInAniPlayer.Clear();
                    this.selectInAniPlayer.Dispose();
                    this.selectInAniPlayer = null;
                }

                if (this.selectOutAniPlayer != null)
                {
                    this.selectOutAniPlayer.Stop(AnimationPlayer.EndActions.Cancel);
                    this.selectOutAniPlayer.Clear();
                    this.selectOutAniPlayer.Dispose();
                    this.selectOutAniPlayer = null;
                }

                if (this.arrowDimInAniPlayer != null)
                {
                    this.arrowDimInAniPlayer.Stop(AnimationPlayer.EndActions.Cancel);
                    this.arrowDimInAniPlayer.Clear();
                    this.arrowDimInAniPlayer.Dispose();
                    this.arrowDimInAniPlayer = null;
                }

                if (this.arrowDimOutAniPlayer != null)
                {
                    this.arrowDimOutAniPlayer.Stop(AnimationPlayer.EndActions.Cancel);
                    this.arrowDimOutAniPlayer.Clear();
                    this.arrowDimOutAniPlayer.Dispose();
                    this.arrowDimOutAniPlayer = null;
                }

                if (this.dimInAniPlayer != null)
                {
                    this.dimInAniPlayer.Stop(AnimationPlayer.EndActions.Cancel);
                    this.dimInAniPlayer.Clear();
                    this.dimInAniPlayer.Dispose();
                    this.dimInAniPlayer = null;
                }

                if (this.dimOutAniPlayer != null)
                {
                    this.dimOutAniPlayer.Stop(AnimationPlayer.EndActions.Cancel);
                    this.dimOutAniPlayer.Clear();
                    this.dimOutAniPlayer.Dispose();
                    this.dimOutAniPlayer = null;
                }

                if (this.upPressArrowAniPlayer != null)
                {
                    this.upPressArrowAniPlayer.Stop(AnimationPlayer.EndActions.Cancel);
                    this.upPressArrowAniPlayer.Clear();
                    this.upPressArrowAniPlayer.Dispose();
                    this.upPressArrowAniPlayer = null;
                }

                if (this.downPressArrowAniPlayer != null)
                {
                    this.downPressArrowAniPlayer.Stop(AnimationPlayer.EndActions.Cancel);
                    this.downPressArrowAniPlayer.Clear();
                    this.downPressArrowAniPlayer.Dispose();
                    this.downPressArrowAniPlayer = null;
                }

                if (this.upPressTextAniPlayer != null)
                {
                    this.upPressTextAniPlayer.Stop(AnimationPlayer.EndActions.Cancel);
                    this.upPressTextAniPlayer.Clear();
                    this.upPressTextAniPlayer.Dispose();
                    this.upPressTextAniPlayer = null;
                }

                if (this.downPressTextAniPlayer != null)
                {
                    this.downPressTextAniPlayer.Stop(AnimationPlayer.EndActions.Cancel);
                    this.downPressTextAniPlayer.Clear();
                    this.downPressTextAniPlayer.Dispose();
                    this.downPressTextAniPlayer = null;
                }

                if (this.upImage != null)
                {
                    this.Remove(this.upImage);
                    this.upImage.Dispose();
                    this.upImage = null;
                }

                if (this.downImage != null)
                {
                    this.Remove(this.downImage);
                    this.downImage.Dispose();
                    this.downImage = null;
                }

                if (this.textContent != null)
                {
                    maskTextContent.Remove(this.textContent);
                    this.textContent.Dispose();
                    this.textContent = null;
                }

                if (this.previousTextContent != null)
                {
                    maskTextContent.Remove(this.previousTextContent);
                    this.previousTextContent.Dispose();
                    this.previousTextContent = null;
                }

                if (this.maskTextContent != null)
                {
                    this.Remove(this.maskTextContent);
                    this.maskTextContent.Dispose();
                    this.maskTextContent = null;
                }
            }

            base.Dispose(type);
        }

        /// <summary>
        /// Property support input keyboard number keys data and jump to next state.
        /// </summary>
        /// <since_tizen> 6 </since_tizen>
        public bool AutoJumpEnable { get; set; }

        /// <summary>
        /// The VerifyData function of SpinControl.
        /// Returns whether the data is legal by comparing the max and min value.
        /// </summary>
        /// <since_tizen> 6 </since_tizen>
        /// <returns> whether the data is legal. </returns>
        public bool VerifyData()
        {
            if (this.spinType == SpinControl.SpinTypes.Number)
            {
                int.TryParse(this.TextValue, NumberStyles.Integer, CultureInfo.CurrentCulture, out int tempValue);

                if (tempValue > this.MaxValue)
                {
                    this.CurrentValue = this.spinControlAttrs.CurrentValue;
                    return false;
                }
                else if (tempValue < this.MinValue)
                {
                    this.CurrentValue = this.spinControlAttrs.CurrentValue;
                    return false;
                }
                else
                {
                    this.CurrentValue = tempValue;
                }
            }

            return true;
        }
    }
}
