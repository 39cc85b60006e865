/*
 * Fills the inherited text-color and stroke-color tables for every state, then sets the font
 * family and point size for this preset. The states are assigned in a different order from the
 * body presets.
 */
namespace Tizen.TV.NUI
{
    /// <summary>
    /// Defines RBlackTextDisplay Color Preset
    /// Text : 74 pt 700 weight
    /// FocusOutStroke : 0 inch, CC_basic_110
    /// FocusInStroke : 0 pt, CC_basic_110
    /// </summary>
    public class RBlackTextDisplay : ColorPreset
    {
        /// <summary>
        /// RBlackTextDisplay constructor
        /// </summary>
        public RBlackTextDisplay()
        {
            // Each state shares one text color, CC_Basic1100, and one stroke, CC_Basic110. This is
            // the only black preset here whose stroke is CC_Basic110.
            ColorPresetSet[Utility.Normal] = "CC_Basic1100";
            ColorPresetSet[Utility.Selected] = "CC_Basic1100";
            ColorPresetSet[Utility.Disabled] = "CC_Basic1100";
            ColorPresetSet[Utility.Focused] = "CC_Basic1100";
            ColorPresetSet[Utility.DisableFocused] = "CC_Basic1100";
            OutStrokeColorPresetSet[Utility.Normal] = "CC_Basic110";
            OutStrokeColorPresetSet[Utility.Selected] = "CC_Basic110";
            OutStrokeColorPresetSet[Utility.Disabled] = "CC_Basic110";
            OutStrokeColorPresetSet[Utility.Focused] = "CC_Basic110";
            OutStrokeColorPresetSet[Utility.DisableFocused] = "CC_Basic110";
            FontFamily = "QuavilorOneUI_700";
            PointSize = 74;
        }
    }
}
