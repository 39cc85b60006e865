/*
 * Fills the inherited text-color and stroke-color tables for the Normal, Focused, Selected,
 * Disabled and DisableFocused states, then sets the font family and point size for this preset.
 */
namespace Tizen.TV.NUI
{
    /// <summary>
    /// Defines RBlackTextCaption Color Preset
    /// Text : 20 pt 400 weight
    /// FocusOutStroke : 0 inch, CC_basic_210
    /// FocusInStroke : 0 pt, CC_basic_210
    /// </summary>
    public class RBlackTextCaption : ColorPreset
    {
        /// <summary>
        /// RBlackTextCaption constructor
        /// </summary>
        public RBlackTextCaption()
        {
            // All five states get the same text color and all five the same stroke color. The
            // tables therefore give one look whether the text is focused, selected or disabled.
            ColorPresetSet[Utility.Normal] = "CC_Basic150";
            ColorPresetSet[Utility.Focused] = "CC_Basic150";
            ColorPresetSet[Utility.Selected] = "CC_Basic150";
            ColorPresetSet[Utility.Disabled] = "CC_Basic150";
            ColorPresetSet[Utility.DisableFocused] = "CC_Basic150";
            OutStrokeColorPresetSet[Utility.Normal] = "CC_Basic210";
            OutStrokeColorPresetSet[Utility.Focused] = "CC_Basic210";
            OutStrokeColorPresetSet[Utility.Selected] = "CC_Basic210";
            OutStrokeColorPresetSet[Utility.Disabled] = "CC_Basic210";
            OutStrokeColorPresetSet[Utility.DisableFocused] = "CC_Basic210";
            FontFamily = "QuavilorOneUI_400";
            PointSize = 20;
        }
    }
}
