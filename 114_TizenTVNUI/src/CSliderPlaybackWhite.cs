/*
 * Builds the attributes for a horizontal playback slider by taking the common SliderStyle setup
 * and adding a 100 x 48 text indicator and a tooltip placed at the top. MainTextStyle is read on
 * every GetStyleAttribute call, so a value set after construction takes effect on the next call.
 */
using Tizen.NUI;
using Tizen.TV.UIFW.UIConfig;
using static Tizen.NUI.BaseComponents.ControlWrapper;

namespace Tizen.TV.NUI
{
    /// <summary>
    /// The CSliderPlaybackWhite class is defined as sub-class of slider.
    /// </summary>
    public class CSliderPlaybackWhite : SliderStyle
    {
        public CSliderPlaybackWhite() : base()
        {
            MainTextStyle = "R_BLACKTEXT_TITLE2";
        }

        public string MainTextStyle { set; get; }
        internal override Control.Attributes GetStyleAttribute(Size newSize,
            bool enlargeState, EnlargeType enlargeType, bool highContrastState)
        {
            // The cast expects a Slider.Attributes, which SliderStyle provides by creating a new
            // one on each call.
            Slider.Attributes sliderAttribute = base.GetStyleAttribute(newSize, enlargeState,
                enlargeType, highContrastState) as Slider.Attributes;
            sliderAttribute.style = Slider.StyleType.SliderPlayback_White;


            sliderAttribute.Direction = Slider.DirectionType.Horizontal;


            sliderAttribute.IndicatorSize = new Size(100.0f, 48.0f);

            sliderAttribute.indicatorStyle = Slider.IndicatorStyle.Text;

            sliderAttribute.TooltipPos = Slider.TooltipPosition.Top;
            sliderAttribute.textStyle = MainTextStyle;
            sliderAttribute.IndicatorTextAttrs = new TextAttributes()
            {
                VerticalAlignment = VerticalAlignment.Center
            };

            // Unlike CSliderWhiteFull, this style also sets an 8-unit gap to the sub text and
            // leaves the indicator text's horizontal alignment unset.
            sliderAttribute.spaceBetweenTrackAndSubText = 8.0f;
            sliderAttribute.SpaceBetweenTrackAndIndicator = 16.0f;

            return sliderAttribute;
        }
    }
}
