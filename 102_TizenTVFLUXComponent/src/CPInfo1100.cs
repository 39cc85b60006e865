namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// Colour preset CP_Info1100: every state shows the chip of the same name, CC_Info1100.
    /// </summary>
    public class CPInfo1100 : ColorPreset
    {
        public new const string Name = "CP_Info1100";

        public CPInfo1100()
        {
            ColorPresetSet[StateUtility.Normal] = "CC_Info1100";
            ColorPresetSet[StateUtility.Selected] = "CC_Info1100";
            ColorPresetSet[StateUtility.Disabled] = "CC_Info1100";
            ColorPresetSet[StateUtility.NormalFocused] = "CC_Info1100";
            ColorPresetSet[StateUtility.SelectedFocused] = "CC_Info1100";
            ColorPresetSet[StateUtility.DisabledFocused] = "CC_Info1100";
        }
    }
}
