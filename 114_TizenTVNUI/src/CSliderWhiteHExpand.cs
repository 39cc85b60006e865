/*
 * Reuses every CSliderWhiteH setting, including the arrow and sign images and the 11-unit
 * indicator gap, and only replaces the style type afterwards.
 */
using Tizen.NUI;
using Tizen.TV.UIFW.UIConfig;
using static Tizen.NUI.BaseComponents.ControlWrapper;

namespace Tizen.TV.NUI
{
    /// <summary>
    /// The SliderWhiteHExpand class is defined as sub-class of slider.
    /// </summary>
    public class CSliderWhiteHExpand : CSliderWhiteH
    {
        public CSliderWhiteHExpand() : base()
        {
        }

        internal override Control.Attributes GetStyleAttribute(Size newSize, bool enlargeState, EnlargeType enlargeType, bool highContrastState)
        {
            Slider.Attributes sliderAttribute = base.GetStyleAttribute(newSize, enlargeState, enlargeType, highContrastState) as Slider.Attributes;

            // This is set after the base call so that it overwrites Slider_WhiteH; assigning it
            // earlier would be lost.
            sliderAttribute.style = Slider.StyleType.Slider_WhiteH_Expand;
            return sliderAttribute;
        }
    }
}
