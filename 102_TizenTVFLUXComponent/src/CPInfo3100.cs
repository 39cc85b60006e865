namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// Colour preset CP_Info3100: every state shows the chip of the same name, CC_Info3100.
    /// </summary>
    public class CPInfo3100 : ColorPreset
    {
        public new const string Name = "CP_Info3100";

        public CPInfo3100()
        {
            ColorPresetSet[StateUtility.Normal] = "CC_Info3100";
            ColorPresetSet[StateUtility.Selected] = "CC_Info3100";
            ColorPresetSet[StateUtility.Disabled] = "CC_Info3100";
            ColorPresetSet[StateUtility.NormalFocused] = "CC_Info3100";
            ColorPresetSet[StateUtility.SelectedFocused] = "CC_Info3100";
            ColorPresetSet[StateUtility.DisabledFocused] = "CC_Info3100";
        }
    }
}
