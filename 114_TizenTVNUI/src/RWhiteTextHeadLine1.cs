/*
 * Fills the inherited text-color and stroke-color tables for the Normal, Selected, Disabled,
 * Focused and DisableFocused states, then sets the font family and point size for this preset.
 */
namespace Tizen.TV.NUI
{
    /// <summary>
    /// Defines RWhiteTextHeadLine1 Color Preset
    /// Text : 52 pt 700 weight
    /// FocusOutStroke : 0 inch, CC_basic_210
    /// FocusInStroke : 0 pt, CC_basic_210
    /// </summary>
    public class RWhiteTextHeadLine1 : ColorPreset
    {
        /// <summary>
        /// RWhiteTextHeadLine1 constructor
        /// </summary>
        public RWhiteTextHeadLine1()
        {
            // All states share CC_Basic180 text and CC_Basic210 stroke, as in RBlackTextHeadLine1.
            // RWhiteTextTitle1 has the same size and font but CC_Basic1100 text.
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
            PointSize = 52;
        }
    }
}
