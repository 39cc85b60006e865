/*
 * Builds a vertical slider as a top-to-bottom flex column: the plus-side title, the plus-side
 * arrow, the slider, the minus-side arrow and the minus-side title. Unlike the horizontal preset,
 * the back (plus-named) widgets take the first keys, so they sit at the top. The slider is created
 * before any registration and is then added in column order at "1-3". The tooltip is set to appear
 * to the right of the slider.
 */
using Tizen.NUI.Utility;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.TV.UIFW.UIConfig;

namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// The preset class to create a vertically arranged slider, view the numeric value and display a tooltip.
    /// </summary>
    public class CBasicSliderV01 : SliderPresetBase
    {
        /// <summary>
        /// A constructor to create a new instance of <see cref="CBasicSliderV01"/>.
        /// </summary>
        public CBasicSliderV01() : base()
        {
            Initialize();
        }

        private void Initialize()
        {
            this.RootLayout = new Layout(LayoutTypes.FlexV);
            this.RootLayout.LayoutParam.ItemGap = 2;
            this.RootLayout.LayoutParam.Align = Aligns.TopCenter;
            AddToElementTree("1", this.RootLayout, "RootLayout");

            TitleFront.HorizontalAlign = HorizontalAlignment.Center;
            TitleFront.VerticalAlign = VerticalAlignment.Center;

            this.Slider = new Slider(Constant.VERTICAL);
            // The axes are swapped compared with the horizontal preset: the width matches the
            // parent and the height is the Shared one.
            this.Slider.LayoutParam.WidthResizePolicy = ResizePolicyTypes.MatchParent;
            this.Slider.LayoutParam.HeightResizePolicy = ResizePolicyTypes.Shared;

            TitleBack.HorizontalAlign = HorizontalAlignment.Center;
            TitleBack.VerticalAlign = VerticalAlignment.Center;
            AddToElementTree("1-1", TitleBack, "TitleTop");
            AddToElementTree("1-1", TitleBack, "TitlePlus");

            // Same arrow image, two rotations: 90 degrees for the upper (plus) arrow and 270 for
            // the lower (minus) arrow. The horizontal preset uses 180 for the back arrow and no
            // rotation for the front one.
            IndicatorBack.Orientation = new Rotation(new Radian(new Degree(90.0f)), Vector3.ZAxis);
            AddToElementTree("1-2", IndicatorBack, "IndicatorUp");
            AddToElementTree("1-2", IndicatorBack, "PlusIndicator");

            AddToElementTree("1-3", this.Slider, "Slider");

            IndicatorFront.Orientation = new Rotation(new Radian(new Degree(270.0f)), Vector3.ZAxis);
            AddToElementTree("1-4", IndicatorFront, "IndicatorDown");
            AddToElementTree("1-4", IndicatorFront, "MinusIndicator");

            AddToElementTree("1-5", TitleFront, "TitleBottom");
            AddToElementTree("1-5", TitleFront, "TitleMinus");

            // When the slider's UIDirection is RTL, UpdateTooltipPosition turns Right into the
            // left side.
            this.tooltipPositionType = TooltipPositionTypes.Right;
        }
    }
}
