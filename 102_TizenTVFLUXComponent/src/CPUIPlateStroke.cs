/*
 * Fills the inherited ColorPresetSet for fourteen states with two chips picked by focus alone:
 * CC_Point11100 when unfocused and CC_Basic1100 when focused. Selection, disabling and checking do
 * not change the chip, so SelectedChecked gives CC_Point11100 and DisabledFocused gives
 * CC_Basic1100.
 */
using Tizen.NUI;
using Tizen.TV.UIFW.UIConfig;

namespace Tizen.TV.FLUX.Component
{
    internal class CPUIPlateStroke : ColorPreset
    {
        /// <summary>
        /// Preset identifier, in the CP_Internal_ form used by the internal presets.
        /// </summary>
        internal const string Name = "CP_Internal_UIPlateStroke";

        internal CPUIPlateStroke()
        {
            ColorPresetSet[StateUtility.Normal] = "CC_Point11100";
            ColorPresetSet[StateUtility.Selected] = "CC_Point11100";
            ColorPresetSet[StateUtility.Disabled] = "CC_Point11100";
            ColorPresetSet[StateUtility.NormalFocused] = "CC_Basic1100";
            ColorPresetSet[StateUtility.SelectedFocused] = "CC_Basic1100";
            ColorPresetSet[StateUtility.DisabledFocused] = "CC_Basic1100";
            ColorPresetSet[StateUtility.NormalChecked] = "CC_Point11100";
            ColorPresetSet[StateUtility.SelectedChecked] = "CC_Point11100";
            ColorPresetSet[StateUtility.DisabledChecked] = "CC_Point11100";
            ColorPresetSet[StateUtility.NormalFocusedChecked] = "CC_Basic1100";
            ColorPresetSet[StateUtility.SelectedFocusedChecked] = "CC_Basic1100";
            ColorPresetSet[StateUtility.DisabledFocusedChecked] = "CC_Basic1100";
            // Pressed states follow the same focus split rather than using a pressed chip.
            ColorPresetSet[StateUtility.NormalPressed] = "CC_Point11100";
            ColorPresetSet[StateUtility.NormalFocusedPressed] = "CC_Basic1100";
        }
    }
}
