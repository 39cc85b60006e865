/*
 * Fills the inherited text-color and stroke-color tables for the Normal, Focused, Selected,
 * Disabled and DisableFocused states, then sets the font family and point size for this preset.
 */
namespace Tizen.TV.NUI
{
    /// <summary>
    /// Defines RWhiteTextBody2 Color Preset
    /// Text : 24 pt 400 weight
    /// FocusOutStroke : 0 inch, CC_basic_210
    /// FocusInStroke : 0 pt, CC_basic_200
    /// </summary>
    public class RWhiteTextBody2 : ColorPreset
    {
        /// <summary>
        /// RWhiteTextBody2 constructor
        /// </summary>
        public RWhiteTextBody2()
        {
            // These values match RBlackTextBody2 and RWhiteTextBody3 state for state, so the white
            // and black body presets here hold the same colors.
            ColorPresetSet[Utility.Normal] = "CC_Basic180";
            ColorPresetSet[Utility.Focused] = "CC_Basic280";
            ColorPresetSet[Utility.Selected] = "CC_Point390";
            ColorPresetSet[Utility.Disabled] = "CC_Basic120";
            ColorPresetSet[Utility.DisableFocused] = "CC_Basic240";
            OutStrokeColorPresetSet[Utility.Normal] = "CC_Basic210";
            OutStrokeColorPresetSet[Utility.Selected] = "CC_Basic210";
            OutStrokeColorPresetSet[Utility.Disabled] = "CC_Basic210";
            OutStrokeColorPresetSet[Utility.Focused] = "CC_Basic200";
            OutStrokeColorPresetSet[Utility.DisableFocused] = "CC_Basic200";
            FontFamily = "QuavilorOneUI_400";
            PointSize = 24;
        }
    }
}
