/*
 * Fills the inherited ColorPresetSet with a chip name for the eighteen states it covers, including
 * pressed variants of Selected and Disabled. Unfocused states use CC_BG230, except selected ones,
 * which use CC_BG250. Each focused non-pressed state uses CC_BG1100 whatever its selection.
 * Pressed states split only on focus: CC_Pressed250 without it and CC_Pressed3100 with it.
 */
using Tizen.NUI;
using Tizen.TV.UIFW.UIConfig;

namespace Tizen.TV.FLUX.Component
{
    public class CPPlane230 : ColorPreset
    {
        /// <summary>
        /// Public preset identifier with the CP_ prefix.
        /// </summary>
        public const string Name = "CP_Plane230";

        public CPPlane230() : base()
        {
            ColorPresetSet[StateUtility.Normal] = "CC_BG230";
            ColorPresetSet[StateUtility.Selected] = "CC_BG250";
            ColorPresetSet[StateUtility.Disabled] = "CC_BG230";
            ColorPresetSet[StateUtility.NormalFocused] = "CC_BG1100";
            ColorPresetSet[StateUtility.SelectedFocused] = "CC_BG1100";
            ColorPresetSet[StateUtility.DisabledFocused] = "CC_BG1100";
            ColorPresetSet[StateUtility.NormalChecked] = "CC_BG230";
            ColorPresetSet[StateUtility.SelectedChecked] = "CC_BG250";
            ColorPresetSet[StateUtility.DisabledChecked] = "CC_BG230";
            ColorPresetSet[StateUtility.NormalFocusedChecked] = "CC_BG1100";
            ColorPresetSet[StateUtility.SelectedFocusedChecked] = "CC_BG1100";
            ColorPresetSet[StateUtility.DisabledFocusedChecked] = "CC_BG1100";
            ColorPresetSet[StateUtility.NormalPressed] = "CC_Pressed250";
            ColorPresetSet[StateUtility.NormalFocusedPressed] = "CC_Pressed3100";
            // The Selected and Disabled pressed entries repeat the Normal pressed chips, so focus
            // alone picks the pressed color.
            ColorPresetSet[StateUtility.SelectedPressed] = "CC_Pressed250";
            ColorPresetSet[StateUtility.SelectedFocusedPressed] = "CC_Pressed3100";
            ColorPresetSet[StateUtility.DisabledPressed] = "CC_Pressed250";
            ColorPresetSet[StateUtility.DisabledFocusedPressed] = "CC_Pressed3100";
        }
    }
}
