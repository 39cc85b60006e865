/*
 * Fills the inherited text-color and stroke-color tables for the Normal, Selected, Disabled,
 * Focused and DisableFocused states, then sets the font family and point size for this preset.
 */
namespace Tizen.TV.NUI
{
    /// <summary>
    /// Defines RWhiteTextTitle1 Color Preset
    /// Text : 52 pt 700 weight
    /// FocusOutStroke : 0 inch, CC_basic_210
    /// FocusInStroke : 0 pt, CC_basic_210
    /// </summary>
    public class RWhiteTextTitle1 : ColorPreset
    {
        /// <summary>
        /// RWhiteTextTitle1 constructor
        /// </summary>
        public RWhiteTextTitle1()
        {
            // All states share CC_Basic1100 text and CC_Basic210 stroke. This is the same as
            // RBlackTextTitle1 and differs from RWhiteTextHeadLine1 only in the text color.
            ColorPresetSet[Utility.Normal] = "CC_Basic1100";
            ColorPresetSet[Utility.Selected] = "CC_Basic1100";
            ColorPresetSet[Utility.Disabled] = "CC_Basic1100";
            ColorPresetSet[Utility.Focused] = "CC_Basic1100";
            ColorPresetSet[Utility.DisableFocused] = "CC_Basic1100";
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
