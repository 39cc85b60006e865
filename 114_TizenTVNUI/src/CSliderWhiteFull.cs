/*
 * Configures a horizontal slider with a text indicator and a tooltip placed at the top, on top of
 * the common SliderStyle attributes. Apart from its style type, it matches the playback style,
 * except that the indicator text is aligned to the end and no sub-text gap is set.
 */
using Tizen.NUI;
using Tizen.TV.UIFW.UIConfig;
using static Tizen.NUI.BaseComponents.ControlWrapper;

namespace Tizen.TV.NUI
{
    /// <summary>
    /// The CSliderWhiteFull class is defined as sub-class of slider.
    /// </summary>
    public class CSliderWhiteFull : SliderStyle
    {
        public CSliderWhiteFull() : base()
        {
            // This is the default text style name; a caller can replace it before
            // GetStyleAttribute copies it into textStyle.
            MainTextStyle = "R_BLACKTEXT_TITLE2";
        }

        public string MainTextStyle { set; get; }
        internal override Control.Attributes GetStyleAttribute(Size newSize,
            bool enlargeState, EnlargeType enlargeType, bool highContrastState)
        {
            Slider.Attributes sliderAttribute = base.GetStyleAttribute(newSize, enlargeState,
                enlargeType, highContrastState) as Slider.Attributes;
            sliderAttribute.style = Slider.StyleType.Slider_WhiteFull;


            sliderAttribute.Direction = Slider.DirectionType.Horizontal;


            sliderAttribute.IndicatorSize = new Size(100.0f, 48.0f);

            sliderAttribute.indicatorStyle = Slider.IndicatorStyle.Text;

            sliderAttribute.TooltipPos = Slider.TooltipPosition.Top;
            sliderAttribute.textStyle = MainTextStyle;
            sliderAttribute.IndicatorTextAttrs = new TextAttributes()
            {
                HorizontalAlignment = HorizontalAlignment.End,
                VerticalAlignment = VerticalAlignment.Center
            };

            // Only the gap between track and indicator is set here; spaceBetweenTrackAndSubText is
            // left untouched.
            sliderAttribute.SpaceBetweenTrackAndIndicator = 16.0f;

            return sliderAttribute;
        }
    }
}
