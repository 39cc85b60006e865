namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// Colour preset CP_Info2100: every state shows the chip of the same name, CC_Info2100.
    /// </summary>
    public class CPInfo2100 : ColorPreset
    {
        public new const string Name = "CP_Info2100";

        public CPInfo2100()
        {
            ColorPresetSet[StateUtility.Normal] = "CC_Info2100";
            ColorPresetSet[StateUtility.Selected] = "CC_Info2100";
            ColorPresetSet[StateUtility.Disabled] = "CC_Info2100";
            ColorPresetSet[StateUtility.NormalFocused] = "CC_Info2100";
            ColorPresetSet[StateUtility.SelectedFocused] = "CC_Info2100";
            ColorPresetSet[StateUtility.DisabledFocused] = "CC_Info2100";
        }
    }
}
