/*
 * Defines a chip's color preset by mapping each of twelve visual states to a named color key. The
 * plain normal, selected and disabled states share one key, and every state that is focused,
 * checked, or both uses a second key.
 */
using Tizen.TV.FLUX.Component;

namespace Tizen.Tv.App.CoBA.VRView.NUI
{
    public class ColorChipDef : ColorPreset
    {
        public ColorChipDef()
        {
            ColorPresetSet[StateUtility.Normal] = "CC_Control_UI_Option_Key";
            ColorPresetSet[StateUtility.Selected] = "CC_Control_UI_Option_Key";
            ColorPresetSet[StateUtility.Disabled] = "CC_Control_UI_Option_Key";
            // Once a state is focused or checked, its underlying normal, selected or disabled base
            // no longer changes the color.
            ColorPresetSet[StateUtility.NormalFocused] = "CC_BG1100";
            ColorPresetSet[StateUtility.SelectedFocused] = "CC_BG1100";
            ColorPresetSet[StateUtility.DisabledFocused] = "CC_BG1100";
            ColorPresetSet[StateUtility.NormalChecked] = "CC_BG1100";
            ColorPresetSet[StateUtility.SelectedChecked] = "CC_BG1100";
            ColorPresetSet[StateUtility.DisabledChecked] = "CC_BG1100";
            ColorPresetSet[StateUtility.NormalFocusedChecked] = "CC_BG1100";
            ColorPresetSet[StateUtility.SelectedFocusedChecked] = "CC_BG1100";
            ColorPresetSet[StateUtility.DisabledFocusedChecked] = "CC_BG1100";
        }
    }
}
