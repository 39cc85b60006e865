/*
 * Sets up a color preset that maps eighteen view states to background color names: unfocused
 * states use CC_BG220, except selected ones, which use CC_BG240, and every focused state uses
 * CC_BG1100.
 */
namespace Tizen.TV.FLUX.Component
{
    public class CPPlane220 : ColorPreset
    {
        public new const string Name = "CP_Plane220";

        public CPPlane220()
        {
            ColorPresetSet[StateUtility.Normal] = "CC_BG220";
            // Selected and SelectedChecked differ from Normal, so a selected item has its own
            // unfocused background; once focused, selection no longer changes the color.
            ColorPresetSet[StateUtility.Selected] = "CC_BG240";
            ColorPresetSet[StateUtility.Disabled] = "CC_BG220";
            ColorPresetSet[StateUtility.NormalFocused] = "CC_BG1100";
            ColorPresetSet[StateUtility.SelectedFocused] = "CC_BG1100";
            ColorPresetSet[StateUtility.DisabledFocused] = "CC_BG1100";
            ColorPresetSet[StateUtility.NormalChecked] = "CC_BG220";
            ColorPresetSet[StateUtility.SelectedChecked] = "CC_BG240";
            ColorPresetSet[StateUtility.DisabledChecked] = "CC_BG220";
            ColorPresetSet[StateUtility.NormalFocusedChecked] = "CC_BG1100";
            ColorPresetSet[StateUtility.SelectedFocusedChecked] = "CC_BG1100";
            ColorPresetSet[StateUtility.DisabledFocusedChecked] = "CC_BG1100";
            // All six pressed combinations are assigned, and they depend only on focus:
            // CC_Pressed250 without focus, CC_Pressed3100 with it.
            ColorPresetSet[StateUtility.NormalPressed] = "CC_Pressed250";
            ColorPresetSet[StateUtility.NormalFocusedPressed] = "CC_Pressed3100";
            ColorPresetSet[StateUtility.SelectedPressed] = "CC_Pressed250";
            ColorPresetSet[StateUtility.SelectedFocusedPressed] = "CC_Pressed3100";
            ColorPresetSet[StateUtility.DisabledPressed] = "CC_Pressed250";
            ColorPresetSet[StateUtility.DisabledFocusedPressed] = "CC_Pressed3100";
        }
    }
}
