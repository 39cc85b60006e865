/*
 * Fills the inherited text-color and stroke-color tables for every state, then sets the font
 * family and point size for this preset. This is the largest text size among these presets.
 */
namespace Tizen.TV.NUI
{
    /// <summary>
    /// Defines RWhiteTextDisplay Color Preset
    /// Text : 74 pt 700 weight
    /// FocusOutStroke : 0 inch, CC_basic_110
    /// FocusInStroke : 0 pt, CC_basic_110
    /// </summary>
    public class RWhiteTextDisplay : ColorPreset
    {
        /// <summary>
        /// RWhiteTextDisplay constructor
        /// </summary>
        public RWhiteTextDisplay()
        {
            // All states share CC_Basic1100 text and CC_Basic110 stroke. That matches
            // RBlackTextDisplay, although the stroke lines here are written in a different state
            // order.
            ColorPresetSet[Utility.Normal] = "CC_Basic1100";
            ColorPresetSet[Utility.Selected] = "CC_Basic1100";
            ColorPresetSet[Utility.Disabled] = "CC_Basic1100";
            ColorPresetSet[Utility.Focused] = "CC_Basic1100";
            ColorPresetSet[Utility.DisableFocused] = "CC_Basic1100";
            OutStrokeColorPresetSet[Utility.Normal] = "CC_Basic110";
            OutStrokeColorPresetSet[Utility.Focused] = "CC_Basic110";
            OutStrokeColorPresetSet[Utility.Selected] = "CC_Basic110";
            OutStrokeColorPresetSet[Utility.Disabled] = "CC_Basic110";
            OutStrokeColorPresetSet[Utility.DisableFocused] = "CC_Basic110";
            FontFamily = "QuavilorOneUI_700";
            PointSize = 74;
        }
    }
}
