namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// CPPlane200 is a class defined ColorPreset.
    /// CPPlane200 is a ColorPreset of CC_BG200 color.
    /// </summary>
    public class CPPlane200 : ColorPreset
    {
        /// <summary>
        /// Name of CPPlane200
        /// </summary>
        public new const string Name = "CP_Plane200";

        /// <summary>
        /// Constructor of CPPlane200.
        /// Color names are registered in ColorPresetSet by view state.
        /// As a feature of this ColorPreset, unfocused states use cc_bg200 or cc_bg220 depending on the view state.
        /// </summary>
        public CPPlane200()
        {
            // Selected states use CC_BG220, and Normal and Disabled use CC_BG200. Checked states
            // repeat the same split.
            ColorPresetSet[StateUtility.Normal] = "CC_BG200";
            ColorPresetSet[StateUtility.Selected] = "CC_BG220";
            ColorPresetSet[StateUtility.Disabled] = "CC_BG200";
            // Any focused state, whether checked or not, uses CC_BG1100 regardless of Normal,
            // Selected or Disabled.
            ColorPresetSet[StateUtility.NormalFocused] = "CC_BG1100";
            ColorPresetSet[StateUtility.SelectedFocused] = "CC_BG1100";
            ColorPresetSet[StateUtility.DisabledFocused] = "CC_BG1100";
            ColorPresetSet[StateUtility.NormalChecked] = "CC_BG200";
            ColorPresetSet[StateUtility.SelectedChecked] = "CC_BG220";
            ColorPresetSet[StateUtility.DisabledChecked] = "CC_BG200";
            ColorPresetSet[StateUtility.NormalFocusedChecked] = "CC_BG1100";
            ColorPresetSet[StateUtility.SelectedFocusedChecked] = "CC_BG1100";
            ColorPresetSet[StateUtility.DisabledFocusedChecked] = "CC_BG1100";
            // Pressed colors depend only on focus: CC_Pressed250 when unfocused and CC_Pressed3100
            // when focused. Unlike the line presets, all six pressed states are assigned.
            ColorPresetSet[StateUtility.NormalPressed] = "CC_Pressed250";
            ColorPresetSet[StateUtility.NormalFocusedPressed] = "CC_Pressed3100";
            ColorPresetSet[StateUtility.SelectedPressed] = "CC_Pressed250";
            ColorPresetSet[StateUtility.SelectedFocusedPressed] = "CC_Pressed3100";
            ColorPresetSet[StateUtility.DisabledPressed] = "CC_Pressed250";
            ColorPresetSet[StateUtility.DisabledFocusedPressed] = "CC_Pressed3100";
        }
    }
}
