/*
 * Defines a horizontal slider whose indicator is drawn with arrow and sign images instead of text.
 * The constructor fills four two-state ImageURL holders with normal and high-contrast resource
 * paths. GetStyleAttribute then picks one path from each holder by highContrastState, on top of
 * the common SliderStyle attributes. Because the holders are public fields, a caller can swap a
 * path between construction and the next GetStyleAttribute call. CSliderWhiteHExpand reuses all of
 * this and changes only the style type.
 */
using Tizen.NUI;
using Tizen.TV.UIFW.UIConfig;
using static Tizen.NUI.BaseComponents.ControlWrapper;

namespace Tizen.TV.NUI
{
    /// <summary>
    /// The SliderWhiteH class is defined as sub-class of slider.
    /// </summary>
    public class CSliderWhiteH : SliderStyle
    {
        /// <summary>
        /// Left and right arrow images; each holder keeps a normal path under false and a
        /// high-contrast path under true.
        /// </summary>
        public ImageURL IndicatorLowArrowImageURL;
        public ImageURL IndicatorHighArrowImageURL;
        /// <summary>
        /// Minus and plus sign images, with the same paths CSliderWhiteV uses.
        /// </summary>
        public ImageURL IndicatorLowSignImageURL;
        public ImageURL IndicatorHighSignImageURL;
        public CSliderWhiteH() : base()
        {
            // Both keys are filled for every holder, because an ImageURL key that was never
            // assigned reads back as null and would be copied into the attributes as null.
            IndicatorLowArrowImageURL = new ImageURL();
            IndicatorLowArrowImageURL[false] = ResourceUtility.GetCommonResourcePath("component/c_slider/c_slider_white_arrow_left.png");
            IndicatorLowArrowImageURL[true] = ResourceUtility.GetCommonResourcePath("component/c_slider/c_slider_highcontrast_white_arrow_left.png");
            IndicatorHighArrowImageURL = new ImageURL();
            IndicatorHighArrowImageURL[false] = ResourceUtility.GetCommonResourcePath("component/c_slider/c_slider_white_arrow_right.png");
            IndicatorHighArrowImageURL[true] = ResourceUtility.GetCommonResourcePath("component/c_slider/c_slider_highcontrast_white_arrow_right.png");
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
            sliderAttribute.style = Slider.StyleType.Slider_WhiteH;

            sliderAttribute.Direction = Slider.DirectionType.Horizontal;

            // This is a square 42 x 42 indicator, smaller than the 100 x 48 box that the
            // text-indicator styles use.
            sliderAttribute.IndicatorSize = new Size(42.0f, 42.0f);
            sliderAttribute.IndicatorType = Slider.IndicatorTypes.Arrow;

            sliderAttribute.indicatorStyle = Slider.IndicatorStyle.Image;
            sliderAttribute.TooltipPos = Slider.TooltipPosition.Top;

            // Using highContrastState as the key selects
            // c_slider_highcontrast_white_arrow_left.png when it is true and
            // c_slider_white_arrow_left.png when it is false; the other three holders follow the
            // same pattern.
            sliderAttribute.IndicatorLowArrowImageURL = IndicatorLowArrowImageURL[highContrastState];
            sliderAttribute.IndicatorHighArrowImageURL = IndicatorHighArrowImageURL[highContrastState];
            sliderAttribute.IndicatorLowSignImageURL = IndicatorLowSignImageURL[highContrastState];
            sliderAttribute.IndicatorHighSignImageURL = IndicatorHighSignImageURL[highContrastState];

            sliderAttribute.SpaceBetweenTrackAndIndicator = 11.0f;
            return sliderAttribute;
        }
    }
}
