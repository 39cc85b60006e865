/*
 * Builds a horizontal slider as a left-to-right flex row: the minus-side title, the minus-side
 * arrow, the slider, the plus-side arrow and the plus-side title. The base constructor runs before
 * Initialize and has already created the titles and arrows, so this code only aligns them and
 * registers them under their tree keys. The slider itself is created here. The tooltip side
 * defaults to the top and is read later, when the tooltip is first created.
 */
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.TV.UIFW.UIConfig;

namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// The preset class to create a horizontally arranged slider, view the numeric value and display a tooltip.
    /// </summary>
    public class CBasicSliderH01: SliderPresetBase
    {
        /// <summary>
        /// A constructor to create a new instance of <see cref="CBasicSliderH01"/>.
        /// </summary>
        public CBasicSliderH01() : base()
        {
            Initialize();
        }

        private void Initialize()
        {
            this.RootLayout = new Layout(LayoutTypes.FlexH);
            this.RootLayout.LayoutParam.ItemGap = 2;
            this.RootLayout.LayoutParam.Rearrange = RearrangeRules.Off;
            this.RootLayout.LayoutParam.Align = Aligns.CenterLeft;
            this.RootLayout.LayoutParam.EnableRTL = false;
            AddToElementTree("1", this.RootLayout, "RootLayout");

            TitleFront.HorizontalAlign = HorizontalAlignment.End;
            TitleFront.VerticalAlign = VerticalAlignment.Center;
            // The same widget is registered under the same key twice, once with a position name
            // and once with a minus or plus name.
            AddToElementTree("1-1", TitleFront, "TitleLeft");
            AddToElementTree("1-1", TitleFront, "TitleMinus");

            AddToElementTree("1-2", IndicatorFront, "IndicatorLeft");
            AddToElementTree("1-2", IndicatorFront, "MinusIndicator");

            this.Slider = new Slider(Constant.HORIZONTAL);
            // The slider is the only child in this row with a Shared width. The base gives the
            // titles Reserved sizing and the arrows Fixed sizing.
            this.Slider.LayoutParam.WidthResizePolicy = ResizePolicyTypes.Shared;
            this.Slider.LayoutParam.HeightResizePolicy = ResizePolicyTypes.MatchParent;
            AddToElementTree("1-3", this.Slider, "Slider");

            // Both arrows load the same image folder, so the back arrow is turned 180 degrees
            // about Z to point away from the front arrow.
            IndicatorBack.Orientation = new Rotation(new Radian(new Degree(180.0f)), Vector3.ZAxis);
            AddToElementTree("1-4", IndicatorBack, "IndicatorRight");
            AddToElementTree("1-4", IndicatorBack, "PlusIndicator");

            TitleBack.HorizontalAlign = HorizontalAlignment.Begin;
            TitleBack.VerticalAlign = VerticalAlignment.Center;
            AddToElementTree("1-5", TitleBack, "TitleRight");
            AddToElementTree("1-5", TitleBack, "TitlePlus");

            // Top is read only when the tooltip is lazily created, through UpdateTooltipProperty.
            this.tooltipPositionType = TooltipPositionTypes.Top;
        }
    }
}
