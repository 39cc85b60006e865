/*
 * Vertical counterpart of CSliderWhiteH. The constructor stores normal and high-contrast paths for
 * the low and high arrow images and for the minus and plus sign images. GetStyleAttribute lays
 * these onto the common SliderStyle attributes, choosing each path by highContrastState. The low
 * arrow uses the bottom and down images, the high arrow uses the top images, and the tooltip sits
 * to the right instead of at the top.
 */
using Tizen.NUI;
using Tizen.TV.UIFW.UIConfig;
using static Tizen.NUI.BaseComponents.ControlWrapper;

namespace Tizen.TV.NUI
{
    /// <summary>
    /// The SliderWhiteV class is defined as sub-class of slider.
    /// </summary>
    public class CSliderWhiteV : SliderStyle
    {
        /// <summary>
        /// There are four public holders, each keyed false for normal and true for high contrast;
        /// they can be replaced before GetStyleAttribute reads them.
        /// </summary>
        public ImageURL IndicatorLowArrowImageURL;
        public ImageURL IndicatorHighArrowImageURL;
        public ImageURL IndicatorLowSignImageURL;
        public ImageURL IndicatorHighSignImageURL;
        public CSliderWhiteV() : base()
        {
            // Paths are resolved once here through ResourceUtility, so each GetStyleAttribute call
            // only reads the stored strings.
            IndicatorLowArrowImageURL = new ImageURL();
            IndicatorLowArrowImageURL[false] = ResourceUtility.GetCommonResourcePath("component/c_slider/c_slider_white_arrow_bottom.png");
            IndicatorLowArrowImageURL[true] = ResourceUtility.GetCommonResourcePath("component/c_slider/c_slider_highcontrast_white_arrow_down.png");
            IndicatorHighArrowImageURL = new ImageURL();
            IndicatorHighArrowImageURL[false] = ResourceUtility.GetCommonResourcePath("component/c_slider/c_slider_white_arrow_top.png");
            IndicatorHighArrowImageURL[true] = ResourceUtility.GetCommonResourcePath("component/c_slider/c_slider_highcontrast_white_arrow_top.png");
            IndicatorLowSignImageURL = new ImageURL();
            IndicatorLowSignImageURL[false] = ResourceUtility.GetCommonResourcePath("component/c_slider/c_slider_white_arrow_minus.png");
            IndicatorLowSignImageURL[true] = ResourceUtility.GetCommonResourcePath("component/c_slider/c_slider_highcontrast_white_arrow_minus.png");
            IndicatorHighSignImageURL = new ImageURL();
            IndicatorHighSignImageURL[false] = ResourceUtility.GetCommonResourcePath("component/c_slider/c_slider_white_arrow_plus.png");
            IndicatorHighSignImageURL[true] = ResourceUtility.GetCommonResourcePath("component/c_slider/c_slider_highcontrast_white_arrow_plus.png");
        }

        internal override Control.Attributes GetStyleAttribute(Size newSize, bool enlargeState, EnlargeType enlargeType, bool highContrastState)
        {
            Slider.Attributes sliderAttribute = base.GetStyleAttribute(newSize, enlargeState, enlargeType, highContrastState) as Slider.Attributes;

            sliderAttribute.style = Slider.StyleType.Slider_WhiteV;

            // The vertical direction pairs with TooltipPosition.Right below; the indicator size,
            // type, style and the 11-unit gap match CSliderWhiteH.
            sliderAttribute.Direction = Slider.DirectionType.Vertical;

            sliderAttribute.IndicatorSize = new Size(42.0f, 42.0f);
            sliderAttribute.IndicatorType = Slider.IndicatorTypes.Arrow;

            sliderAttribute.indicatorStyle = Slider.IndicatorStyle.Image;
            sliderAttribute.TooltipPos = Slider.TooltipPosition.Right;

            // When highContrastState is true, all four paths come from the high-contrast entries,
            // and when it is false, all four come from the normal entries, so one call never mixes
            // the two sets.
            sliderAttribute.IndicatorLowArrowImageURL = IndicatorLowArrowImageURL[highContrastState];
            sliderAttribute.IndicatorHighArrowImageURL = IndicatorHighArrowImageURL[highContrastState];
            sliderAttribute.IndicatorLowSignImageURL = IndicatorLowSignImageURL[highContrastState];
            sliderAttribute.IndicatorHighSignImageURL = IndicatorHighSignImageURL[highContrastState];

            sliderAttribute.SpaceBetweenTrackAndIndicator = 11.0f;
            return sliderAttribute;
        }
    }
}
