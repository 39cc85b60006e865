using System;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;

namespace Tizen.TV.NUI
{
    /// <summary>
    /// StepIndicator shows where a step stands among the steps of a flow: a step number between
    /// a left and a right arrow with their texts, in the look its style (C_StepIndicator_*) gives.
    /// It is inherited from Control.
    /// </summary>
    public class StepIndicator : Control
    {
        private StepIndicator.Attributes stepAttrs = null;
        private ImageView leftArrow = null;
        private ImageView rightArrow = null;
        private TextLabel leftText = null;
        private TextLabel rightText = null;
        private TextLabel stepText = null;

        /// <summary>
        /// Create an instance of StepIndicator.
        /// </summary>
        public StepIndicator() : this((Attributes)null)
        {
        }

        /// <summary>
        /// Create an instance of StepIndicator with style accord values in theme.
        /// </summary>
        /// <param name="style">element's style in theme.</param>
        public StepIndicator(string style) : base(style, "StepIndicator")
        {
            Initialize();
        }

        /// <summary>
        /// Create an instance of StepIndicator with Attributes.
        /// </summary>
        /// <param name="attrs">component attributes.</param>
        public StepIndicator(Attributes attrs) : base(attrs, "StepIndicator")
        {
            Initialize();
        }

        private void Initialize()
        {
            leftArrow = new ImageView();
            rightArrow = new ImageView() { ParentOrigin = Tizen.NUI.ParentOrigin.TopRight, PivotPoint = Tizen.NUI.PivotPoint.TopRight, PositionUsesPivotPoint = true };
            leftText = new TextLabel();
            rightText = new TextLabel() { ParentOrigin = Tizen.NUI.ParentOrigin.TopRight, PivotPoint = Tizen.NUI.PivotPoint.TopRight, PositionUsesPivotPoint = true };
            stepText = new TextLabel() { ParentOrigin = Tizen.NUI.ParentOrigin.TopCenter, PivotPoint = Tizen.NUI.PivotPoint.TopCenter, PositionUsesPivotPoint = true };
            foreach (View view in new View[] { leftArrow, rightArrow, leftText, rightText, stepText })
            {
                Add(view);
            }
        }

        public override void OnFocusGained()
        {
            base.OnFocusGained();
            ApplyStepText();
        }

        public override void OnFocusLost()
        {
            base.OnFocusLost();
            ApplyStepText();
        }

        protected override void OnUpdate(Control.Attributes attributes)
        {
            base.OnUpdate(attributes);
            if (!(attributes is Attributes attrs))
            {
                return;
            }
            stepAttrs = attrs.Clone() as Attributes;
            ApplyAttributes(this, stepAttrs);
            ApplyAttributes(leftArrow, stepAttrs.LeftArrowIconAttr);
            ApplyAttributes(rightArrow, stepAttrs.RightArrowIconAttr);
            ApplyAttributes(leftText, stepAttrs.LeftTextAttr);
            ApplyAttributes(rightText, stepAttrs.RightTextAttr);
            if (stepAttrs.StepSize != null)
            {
                stepText.Size = stepAttrs.StepSize;
            }
            ApplyStepText();
        }

        /// <summary>
        /// The step number takes the focused text look while the indicator has focus.
        /// </summary>
        private void ApplyStepText()
        {
            if (stepAttrs == null)
            {
                return;
            }
            ApplyAttributes(stepText, IsFocused ? stepAttrs.FocusStepTextAttr : stepAttrs.NormalStepTextAtr);
        }

        protected override void Dispose(DisposeTypes type)
        {
            if (type == DisposeTypes.Explicit)
            {
                foreach (View view in new View[] { leftArrow, rightArrow, leftText, rightText, stepText })
                {
                    view?.Dispose();
                }
            }
            base.Dispose(type);
        }

        /// <summary>
        /// The attributes of StepIndicator.
        /// </summary>
        public new class Attributes : Control.Attributes
        {
            public TextAttributes NormalStepTextAtr = null;
            public TextAttributes FocusStepTextAttr = null;
            public ImageAttributes LeftArrowIconAttr = null;
            public ImageAttributes RightArrowIconAttr = null;
            public TextAttributes LeftTextAttr = null;
            public TextAttributes RightTextAttr = null;
            /// <summary>
            /// The check images of the steps.
            /// </summary>
            public string[] CheckImageArray = null;
            public Size StepSize = null;

            public Attributes() : base()
            {
            }

            public Attributes(Attributes attrs) : base(attrs)
            {
                if (attrs == null)
                {
                    return;
                }
                NormalStepTextAtr = attrs.NormalStepTextAtr?.Clone() as TextAttributes;
                FocusStepTextAttr = attrs.FocusStepTextAttr?.Clone() as TextAttributes;
                LeftArrowIconAttr = attrs.LeftArrowIconAttr?.Clone() as ImageAttributes;
                RightArrowIconAttr = attrs.RightArrowIconAttr?.Clone() as ImageAttributes;
                LeftTextAttr = attrs.LeftTextAttr?.Clone() as TextAttributes;
                RightTextAttr = attrs.RightTextAttr?.Clone() as TextAttributes;
                CheckImageArray = attrs.CheckImageArray?.Clone() as string[];
                StepSize = attrs.StepSize;
            }

            public override Control.Attributes Clone()
            {
                return new Attributes(this);
            }
        }
    }
}
