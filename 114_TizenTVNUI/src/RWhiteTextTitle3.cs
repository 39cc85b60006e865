/*
 * Fills the inherited text-color and stroke-color tables for the Normal, Focused, Selected,
 * Disabled and DisableFocused states, then sets the font family and point size. The class is
 * internal, so only its own assembly can create it.
 */
namespace Tizen.TV.NUI
{
    /// <summary>
    /// Defines RWhiteTextTitle3 Color Preset
    /// Text : 30 pt 600 weight
    /// FocusOutStroke : 0 inch, CC_basic_210
    /// FocusInStroke : 0 pt, CC_basic_200
    /// </summary>
    internal class RWhiteTextTitle3 : ColorPreset
    {
        /// <summary>
        /// RWhiteTextTitle3 constructor
        /// </summary>
        public RWhiteTextTitle3()
        {
            // Normal uses CC_Basic2100, the same as Focused, so focusing does not change the text
            // color. RWhiteTextTitle2, with the same font and size, uses CC_Basic1100 for Normal
            // instead.
            ColorPresetSet[Utility.Normal] = "CC_Basic2100";
            ColorPresetSet[Utility.Focused] = "CC_Basic2100";
            ColorPresetSet[Utility.Selected] = "CC_Point3100";
            ColorPresetSet[Utility.Disabled] = "CC_Basic120";
            ColorPresetSet[Utility.DisableFocused] = "CC_Basic240";
            OutStrokeColorPresetSet[Utility.Normal] = "CC_Basic210";
            OutStrokeColorPresetSet[Utility.Focused] = "CC_Basic200";
            OutStrokeColorPresetSet[Utility.Selected] = "CC_Basic210";
            OutStrokeColorPresetSet[Utility.Disabled] = "CC_Basic210";
            OutStrokeColorPresetSet[Utility.DisableFocused] = "CC_Basic200";
            FontFamily = "QuavilorOneUI_600";
            PointSize = 30;
        }
    }
}
