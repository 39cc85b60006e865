/*
 * Fills the inherited text-color and stroke-color tables for the Normal, Focused, Selected,
 * Disabled and DisableFocused states, then sets the font family and point size for this preset.
 */
namespace Tizen.TV.NUI
{
    /// <summary>
    /// Defines RBlackTextTitle2 Color Preset
    /// Text : 30 pt 600 weight
    /// FocusOutStroke : 0 inch, CC_basic_210
    /// FocusInStroke : 0 pt, CC_basic_200
    /// </summary>
    public class RBlackTextTitle2 : ColorPreset
    {
        /// <summary>
        /// RBlackTextTitle2 constructor
        /// </summary>
        public RBlackTextTitle2()
        {
            // Each state has a distinct text color. Every value, the font and the size match
            // RBlackTextBody1, although here the stroke lines set Focused after Disabled.
            ColorPresetSet[Utility.Normal] = "CC_Basic1100";
            ColorPresetSet[Utility.Focused] = "CC_Basic2100";
            ColorPresetSet[Utility.Selected] = "CC_Point3100";
            ColorPresetSet[Utility.Disabled] = "CC_Basic120";
            ColorPresetSet[Utility.DisableFocused] = "CC_Basic240";
            OutStrokeColorPresetSet[Utility.Normal] = "CC_Basic210";
            OutStrokeColorPresetSet[Utility.Selected] = "CC_Basic210";
            OutStrokeColorPresetSet[Utility.Disabled] = "CC_Basic210";
            OutStrokeColorPresetSet[Utility.Focused] = "CC_Basic200";
            OutStrokeColorPresetSet[Utility.DisableFocused] = "CC_Basic200";
            FontFamily = "QuavilorOneUI_600";
            PointSize = 30;
        }
    }
}
