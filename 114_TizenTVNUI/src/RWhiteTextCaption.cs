/*
 * Fills the inherited text-color and stroke-color tables for the Normal, Focused, Selected,
 * Disabled and DisableFocused states, then sets the font family and point size for this preset.
 */
namespace Tizen.TV.NUI
{
    /// <summary>
    /// Defines RWhiteTextCaption Color Preset
    /// Text : 20 pt 400 weight
    /// FocusOutStroke : 0 inch, CC_basic_210
    /// FocusInStroke : 0 pt, CC_basic_210
    /// </summary>
    public class RWhiteTextCaption : ColorPreset
    {
        /// <summary>
        /// RWhiteTextCaption constructor
        /// </summary>
        public RWhiteTextCaption()
        {
            // Every state gets CC_Basic150 text and CC_Basic210 stroke, as in RBlackTextCaption,
            // so the caption color does not vary with state.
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
