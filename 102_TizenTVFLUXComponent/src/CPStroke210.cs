/*
 * Fills the inherited ColorPresetSet for fourteen states with two chips chosen by focus alone:
 * CC_Basic210 when unfocused and CC_Basic200 when focused. Selection, disabling and checking make
 * no difference, so DisabledChecked and Normal both give CC_Basic210.
 */
using Tizen.NUI;
using Tizen.TV.UIFW.UIConfig;

namespace Tizen.TV.FLUX.Component
{
    public class CPStroke210 : ColorPreset
    {
        /// <summary>
        /// Public preset identifier with the CP_ prefix.
        /// </summary>
        public const string Name = "CP_Stroke210";

        public CPStroke210() : base()
        {
            ColorPresetSet[StateUtility.Normal] = "CC_Basic210";
            ColorPresetSet[StateUtility.Selected] = "CC_Basic210";
            ColorPresetSet[StateUtility.Disabled] = "CC_Basic210";
            ColorPresetSet[StateUtility.NormalFocused] = "CC_Basic200";
            ColorPresetSet[StateUtility.SelectedFocused] = "CC_Basic200";
            ColorPresetSet[StateUtility.DisabledFocused] = "CC_Basic200";
            ColorPresetSet[StateUtility.NormalChecked] = "CC_Basic210";
            ColorPresetSet[StateUtility.SelectedChecked] = "CC_Basic210";
            ColorPresetSet[StateUtility.DisabledChecked] = "CC_Basic210";
            ColorPresetSet[StateUtility.NormalFocusedChecked] = "CC_Basic200";
            ColorPresetSet[StateUtility.SelectedFocusedChecked] = "CC_Basic200";
            ColorPresetSet[StateUtility.DisabledFocusedChecked] = "CC_Basic200";
            // Pressing keeps the same focus split instead of switching to a separate pressed chip.
            ColorPresetSet[StateUtility.NormalPressed] = "CC_Basic210";
            ColorPresetSet[StateUtility.NormalFocusedPressed] = "CC_Basic200";
        }
    }
}
