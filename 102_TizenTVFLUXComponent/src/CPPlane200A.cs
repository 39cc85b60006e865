namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// CPPlane200A is a class defined ColorPreset.
    /// CPPlane200A is a ColorPreset of CC_BG200 color.
    /// </summary>
    public class CPPlane200A : ColorPreset
    {
        /// <summary>
        /// Name of CPPlane200A
        /// </summary>
        public new const string Name = "CP_Plane200A";

        /// <summary>
        /// Constructor of CPPlane200A.
        /// Color names are registered in ColorPresetSet by view state.
        /// Some view state have the same color.
        /// </summary>
        public CPPlane200A()
        {
            // This preset differs from CPPlane200 only in that Selected uses CC_BG200 instead of
            // CC_BG220, so the unfocused states cannot be told apart by color.
            ColorPresetSet[StateUtility.Normal] = "CC_BG200";
            ColorPresetSet[StateUtility.Selected] = "CC_BG200";
            ColorPresetSet[StateUtility.Disabled] = "CC_BG200";
            // Focused states use CC_BG1100, the same as in CPPlane200.
            ColorPresetSet[StateUtility.NormalFocused] = "CC_BG1100";
            ColorPresetSet[StateUtility.SelectedFocused] = "CC_BG1100";
            ColorPresetSet[StateUtility.DisabledFocused] = "CC_BG1100";
            ColorPresetSet[StateUtility.NormalChecked] = "CC_BG200";
            ColorPresetSet[StateUtility.SelectedChecked] = "CC_BG200";
            ColorPresetSet[StateUtility.DisabledChecked] = "CC_BG200";
            ColorPresetSet[StateUtility.NormalFocusedChecked] = "CC_BG1100";
            ColorPresetSet[StateUtility.SelectedFocusedChecked] = "CC_BG1100";
            ColorPresetSet[StateUtility.DisabledFocusedChecked] = "CC_BG1100";
            // Pressed colors depend only on focus: CC_Pressed250 when unfocused and CC_Pressed3100
            // when focused, across all six pressed states.
            ColorPresetSet[StateUtility.NormalPressed] = "CC_Pressed250";
            ColorPresetSet[StateUtility.NormalFocusedPressed] = "CC_Pressed3100";
            ColorPresetSet[StateUtility.SelectedPressed] = "CC_Pressed250";
            ColorPresetSet[StateUtility.SelectedFocusedPressed] = "CC_Pressed3100";
            ColorPresetSet[StateUtility.DisabledPressed] = "CC_Pressed250";
            ColorPresetSet[StateUtility.DisabledFocusedPressed] = "CC_Pressed3100";
        }
    }
}
