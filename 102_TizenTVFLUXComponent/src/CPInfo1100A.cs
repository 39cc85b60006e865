namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// Colour preset CP_Info1100A: every state shows the chip of the same name, CC_Info1100A.
    /// </summary>
    public class CPInfo1100A : ColorPreset
    {
        public new const string Name = "CP_Info1100A";

        public CPInfo1100A()
        {
            ColorPresetSet[StateUtility.Normal] = "CC_Info1100A";
            ColorPresetSet[StateUtility.Selected] = "CC_Info1100A";
            ColorPresetSet[StateUtility.Disabled] = "CC_Info1100A";
            ColorPresetSet[StateUtility.NormalFocused] = "CC_Info1100A";
            ColorPresetSet[StateUtility.SelectedFocused] = "CC_Info1100A";
            ColorPresetSet[StateUtility.DisabledFocused] = "CC_Info1100A";
        }
    }
}
