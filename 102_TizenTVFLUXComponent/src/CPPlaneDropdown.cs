/*
 * Fills the inherited ColorPresetSet with chip names for eighteen states, pressed Selected and
 * Disabled variants included. Unfocused states use CC_BG8100, or CC_BG4100 when selected, with or
 * without checking. Each focused non-pressed state uses CC_Basic1100. For example, SelectedChecked
 * gives CC_BG4100 but SelectedFocusedChecked gives CC_Basic1100.
 */
using Tizen.NUI;
using Tizen.TV.UIFW.UIConfig;

namespace Tizen.TV.FLUX.Component
{
    public class CPPlaneDropdown : ColorPreset
    {
        /// <summary>
        /// Public preset identifier with the CP_ prefix.
        /// </summary>
        public const string Name = "CP_PlaneDropdown";

        public CPPlaneDropdown() : base()
        {
            ColorPresetSet[StateUtility.Normal] = "CC_BG8100";
            ColorPresetSet[StateUtility.Selected] = "CC_BG4100";
            ColorPresetSet[StateUtility.Disabled] = "CC_BG8100";
            ColorPresetSet[StateUtility.NormalFocused] = "CC_Basic1100";
            ColorPresetSet[StateUtility.SelectedFocused] = "CC_Basic1100";
            ColorPresetSet[StateUtility.DisabledFocused] = "CC_Basic1100";
            ColorPresetSet[StateUtility.NormalChecked] = "CC_BG8100";
            ColorPresetSet[StateUtility.SelectedChecked] = "CC_BG4100";
            ColorPresetSet[StateUtility.DisabledChecked] = "CC_BG8100";
            ColorPresetSet[StateUtility.NormalFocusedChecked] = "CC_Basic1100";
            ColorPresetSet[StateUtility.SelectedFocusedChecked] = "CC_Basic1100";
            ColorPresetSet[StateUtility.DisabledFocusedChecked] = "CC_Basic1100";
            // Pressed chips depend only on focus, for Normal, Selected and Disabled alike:
            // CC_Pressed250 when unfocused and CC_Pressed3100 when focused.
            ColorPresetSet[StateUtility.NormalPressed] = "CC_Pressed250";
            ColorPresetSet[StateUtility.NormalFocusedPressed] = "CC_Pressed3100";
            ColorPresetSet[StateUtility.SelectedPressed] = "CC_Pressed250";
            ColorPresetSet[StateUtility.SelectedFocusedPressed] = "CC_Pressed3100";
            ColorPresetSet[StateUtility.DisabledPressed] = "CC_Pressed250";
            ColorPresetSet[StateUtility.DisabledFocusedPressed] = "CC_Pressed3100";
        }
    }
}
