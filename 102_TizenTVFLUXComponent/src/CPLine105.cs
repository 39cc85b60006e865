namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// CPLine105 is a class defined ColorPreset
    /// </summary>
    public class CPLine105 : ColorPreset
    {
        /// <summary>
        /// Name of CPLine105
        /// </summary>
        public new const string Name = "CP_Line105";

        /// <summary>
        /// Constructor of CPLine105.
        /// Color name is registered in ColorPresetSet by view state.
        /// Unfocused states use CC_Basic105 and focused states use CC_Basic220.
        /// </summary>
        public CPLine105()
        {
            // Every state that includes focus maps to CC_Basic220, and every other state maps to
            // CC_Basic105.
            ColorPresetSet[StateUtility.Normal] = "CC_Basic105";
            ColorPresetSet[StateUtility.Selected] = "CC_Basic105";
            ColorPresetSet[StateUtility.Disabled] = "CC_Basic105";
            ColorPresetSet[StateUtility.NormalFocused] = "CC_Basic220";
            ColorPresetSet[StateUtility.SelectedFocused] = "CC_Basic220";
            ColorPresetSet[StateUtility.DisabledFocused] = "CC_Basic220";
            ColorPresetSet[StateUtility.NormalChecked] = "CC_Basic105";
            ColorPresetSet[StateUtility.SelectedChecked] = "CC_Basic105";
            ColorPresetSet[StateUtility.DisabledChecked] = "CC_Basic105";
            ColorPresetSet[StateUtility.NormalFocusedChecked] = "CC_Basic220";
            ColorPresetSet[StateUtility.SelectedFocusedChecked] = "CC_Basic220";
            ColorPresetSet[StateUtility.DisabledFocusedChecked] = "CC_Basic220";
            // Only the Normal pressed states are assigned here, so Selected and Disabled pressed
            // states get no entry from this preset.
            ColorPresetSet[StateUtility.NormalPressed] = "CC_Basic105";
            ColorPresetSet[StateUtility.NormalFocusedPressed] = "CC_Basic220";
        }
    }
}
