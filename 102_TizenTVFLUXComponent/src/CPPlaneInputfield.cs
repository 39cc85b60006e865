/*
 * Fills the inherited ColorPresetSet with chip names for eighteen states, pressed Selected and
 * Disabled variants included. Each unfocused non-pressed state uses CC_BG3100 and each focused one
 * CC_Basic1100, so selection, disabling and checking leave the color unchanged. Pressed states
 * follow the same focus split, using CC_Pressed250 and CC_Pressed3100.
 */
using Tizen.NUI;
using Tizen.TV.UIFW.UIConfig;

namespace Tizen.TV.FLUX.Component
{
    public class CPPlaneInputfield : ColorPreset
    {
        /// <summary>
        /// Public preset identifier with the CP_ prefix.
        /// </summary>
        public const string Name = "CP_PlaneInputfield";

        public CPPlaneInputfield() : base()
        {
            ColorPresetSet[StateUtility.Normal] = "CC_BG3100";
            ColorPresetSet[StateUtility.Selected] = "CC_BG3100";
            ColorPresetSet[StateUtility.Disabled] = "CC_BG3100";
            ColorPresetSet[StateUtility.NormalFocused] = "CC_Basic1100";
            ColorPresetSet[StateUtility.SelectedFocused] = "CC_Basic1100";
            ColorPresetSet[StateUtility.DisabledFocused] = "CC_Basic1100";
            ColorPresetSet[StateUtility.NormalChecked] = "CC_BG3100";
            ColorPresetSet[StateUtility.SelectedChecked] = "CC_BG3100";
            ColorPresetSet[StateUtility.DisabledChecked] = "CC_BG3100";
            ColorPresetSet[StateUtility.NormalFocusedChecked] = "CC_Basic1100";
            ColorPresetSet[StateUtility.SelectedFocusedChecked] = "CC_Basic1100";
            ColorPresetSet[StateUtility.DisabledFocusedChecked] = "CC_Basic1100";
            ColorPresetSet[StateUtility.NormalPressed] = "CC_Pressed250";
            ColorPresetSet[StateUtility.NormalFocusedPressed] = "CC_Pressed3100";
            // The Selected and Disabled pressed entries reuse the Normal pressed chips, matching
            // the pressed set in CPPlaneDropdown.
            ColorPresetSet[StateUtility.SelectedPressed] = "CC_Pressed250";
            ColorPresetSet[StateUtility.SelectedFocusedPressed] = "CC_Pressed3100";
            ColorPresetSet[StateUtility.DisabledPressed] = "CC_Pressed250";
            ColorPresetSet[StateUtility.DisabledFocusedPressed] = "CC_Pressed3100";
        }
    }
}
