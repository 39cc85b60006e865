/*
 * Sets up a text preset by filling two state-keyed tables inherited from ColorPreset. One table
 * holds the text color and the other the outline stroke color, each for the Normal, Focused,
 * Selected, Disabled and DisableFocused states. The constructor then fixes the font family and
 * point size.
 */
namespace Tizen.TV.NUI
{
    /// <summary>
    /// Defines RBlackTextBody1 Color Preset
    /// Text : 30 pt 600 weight
    /// FocusOutStroke : 0 inch, CC_basic_210
    /// FocusInStroke : 0 pt, CC_basic_200
    /// </summary>
    public class RBlackTextBody1 : ColorPreset
    {
        /// <summary>
        /// RBlackTextBody1 constructor
        /// </summary>
        public RBlackTextBody1()
        {
            // Each of the five states gets a different text color here. The stroke table below
            // uses one value for Focused and DisableFocused and another value for the other three
            // states.
            ColorPresetSet[Utility.Normal] = "CC_Basic1100";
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
