/*
 * Builds a playback-style horizontal slider as a left-to-right row: the state icon, the
 * current-time title, the left arrow, the slider, the right arrow and the total-time title, in
 * keys "1-1" to "1-6". It reuses the base titles and arrows but registers each widget once, under
 * a time or arrow name only. It adds a state icon that the basic presets lack. Both arrows start
 * hidden and the tooltip defaults to the top.
 */
using Tizen.NUI.Utility;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.TV.UIFW.UIConfig;

namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// The preset class to create a horizontally arragned slider, playback play time, state icon, and display a tooltip.
    /// </summary>
    public class CPlaybackSlider01 : SliderPresetBase
    {
        /// <summary>
        /// A constructor to create a new instance of <see cref="CPlaybackSlider01"/>.
        /// </summary>
        public CPlaybackSlider01() : base()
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

            // The state icon is 5 by 5 units with Reserved sizing, like the titles. It starts
            // hidden and dims to OPACITY_DIM when disabled.
            StateIcon = new ImageBox { UnitSizeWidth = 5, UnitSizeHeight = 5 };
            StateUtility.UpdateDisabledOpacityValue(StateIcon, Constant.OPACITY_DIM);
            StateIcon.LayoutParam.WidthResizePolicy = ResizePolicyTypes.Reserved;
            StateIcon.LayoutParam.HeightResizePolicy = ResizePolicyTypes.Reserved;
            StateIcon.Hide();
            AddToElementTree("1-1", StateIcon, "StateIcon");

            TitleFront.HorizontalAlign = HorizontalAlignment.End;
            TitleFront.VerticalAlign = VerticalAlignment.Center;
            AddToElementTree("1-2", TitleFront, "CurrentTime");

            // Hide the indicator to display the 0
            IndicatorFront.Hide();
            AddToElementTree("1-3", IndicatorFront, "IndicatorLeft");

            // As in the basic horizontal preset, the slider takes the Shared width between the
            // Reserved titles and the Fixed arrows.
            this.Slider = new Slider(Constant.HORIZONTAL);
            this.Slider.LayoutParam.WidthResizePolicy = ResizePolicyTypes.Shared;
            this.Slider.LayoutParam.HeightResizePolicy = ResizePolicyTypes.MatchParent;
            AddToElementTree("1-4", this.Slider, "Slider");

            // The back arrow is still rotated 180 degrees so it points opposite the front arrow if
            // it is shown later.
            IndicatorBack.Orientation = new Rotation(new Radian(new Degree(180.0f)), Vector3.ZAxis);
            // Hide the indicator to display the Max
            IndicatorBack.Hide();
            AddToElementTree("1-5", IndicatorBack, "IndicatorRight");

            TitleBack.HorizontalAlign = HorizontalAlignment.Begin;
            TitleBack.VerticalAlign = VerticalAlignment.Center;
            AddToElementTree("1-6", TitleBack, "TotalTime");

            this.tooltipPositionType = TooltipPositionTypes.Top;
        }
    }
}
