/*
 * Fills the inherited text-color and stroke-color tables for the Normal, Focused, Selected,
 * Disabled and DisableFocused states, then sets the font family and point size that go with this
 * preset.
 */
namespace Tizen.TV.NUI
{
    /// <summary>
    /// Defines RBlackTextBody2 Color Preset
    /// Text : 24 pt 400 weight
    /// FocusOutStroke : 0 inch, CC_basic_210
    /// FocusInStroke : 0 pt, CC_basic_200
    /// </summary>
    public class RBlackTextBody2 : ColorPreset
    {
        /// <summary>
        /// RBlackTextBody2 constructor
        /// </summary>
        public RBlackTextBody2()
        {
            // Every value from here to the point size matches RBlackTextBody3, so only the class
            // names tell these two presets apart.
            ColorPresetSet[Utility.Normal] = "CC_Basic180";
            ColorPresetSet[Utility.Focused] = "CC_Basic280";
            ColorPresetSet[Utility.Selected] = "CC_Point390";
            ColorPresetSet[Utility.Disabled] = "CC_Basic120";
            ColorPresetSet[Utility.DisableFocused] = "CC_Basic240";
            OutStrokeColorPresetSet[Utility.Normal] = "CC_Basic210";
            OutStrokeColorPresetSet[Utility.Focused] = "CC_Basic200";
            OutStrokeColorPresetSet[Utility.Selected] = "CC_Basic210";
            OutStrokeColorPresetSet[Utility.Disabled] = "CC_Basic210";
            OutStrokeColorPresetSet[Utility.DisableFocused] = "CC_Basic200";
            FontFamily = "QuavilorOneUI_400";
            PointSize = 24;
        }
    }
}
