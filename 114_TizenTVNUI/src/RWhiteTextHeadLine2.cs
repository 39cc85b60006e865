/*
 * Fills the inherited text-color and stroke-color tables for the Normal, Selected, Disabled,
 * Focused and DisableFocused states, then sets the font family and point size for this preset.
 */
namespace Tizen.TV.NUI
{
    /// <summary>
    /// Defines RWhiteTextHeadLine2 Color Preset
    /// Text : 46 pt 700 weight
    /// FocusOutStroke : 0 inch, CC_basic_210
    /// FocusInStroke : 0 pt, CC_basic_210
    /// </summary>
    public class RWhiteTextHeadLine2 : ColorPreset
    {
        /// <summary>
        /// RWhiteTextHeadLine2 constructor
        /// </summary>
        public RWhiteTextHeadLine2()
        {
            // The values match RWhiteTextHeadLine1 with a smaller size, at 46 against 52. Every
            // state uses the same color and stroke, so focus or selection leaves the text
            // unchanged.
            ColorPresetSet[Utility.Normal] = "CC_Basic180";
            ColorPresetSet[Utility.Selected] = "CC_Basic180";
            ColorPresetSet[Utility.Disabled] = "CC_Basic180";
            ColorPresetSet[Utility.Focused] = "CC_Basic180";
            ColorPresetSet[Utility.DisableFocused] = "CC_Basic180";
            OutStrokeColorPresetSet[Utility.Normal] = "CC_Basic210";
            OutStrokeColorPresetSet[Utility.Focused] = "CC_Basic210";
            OutStrokeColorPresetSet[Utility.Selected] = "CC_Basic210";
            OutStrokeColorPresetSet[Utility.Disabled] = "CC_Basic210";
            OutStrokeColorPresetSet[Utility.DisableFocused] = "CC_Basic210";
            FontFamily = "QuavilorOneUI_700";
            PointSize = 46;
        }
    }
}
