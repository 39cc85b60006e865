/*
 * Fills the inherited text-color and stroke-color tables for the Normal, Focused, Selected,
 * Disabled and DisableFocused states, then sets the font family and point size. It also writes
 * those two settings to the platform log.
 */
namespace Tizen.TV.NUI
{
    /// <summary>
    /// Defines RWhiteTextBody1 Color Preset
    /// Text : 30 pt 600 weight
    /// FocusOutStroke : 0 inch, CC_basic_210
    /// FocusInStroke : 0 pt, CC_basic_200
    /// </summary>
    public class RWhiteTextBody1 : ColorPreset
    {
        /// <summary>
        /// RWhiteTextBody1 constructor
        /// </summary>
        public RWhiteTextBody1()
        {
            // The values match RBlackTextBody1 state for state, along with its font family and
            // point size.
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
            // Runs on every construction and logs at error level under the "TV.NUI.Component" tag,
            // using the font family and point size assigned just above.
            Tizen.Log.Error("TV.NUI.Component", $"RWhiteTextBody1 fontfamily :{FontFamily}, pointsize :{PointSize}");
        }
    }
}
