namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// Colour preset CP_Info170: every state shows the chip of the same name, CC_Info170.
    /// </summary>
    public class CPInfo170 : ColorPreset
    {
        public new const string Name = "CP_Info170";

        public CPInfo170()
        {
            ColorPresetSet[StateUtility.Normal] = "CC_Info170";
            ColorPresetSet[StateUtility.Selected] = "CC_Info170";
            ColorPresetSet[StateUtility.Disabled] = "CC_Info170";
            ColorPresetSet[StateUtility.NormalFocused] = "CC_Info170";
            ColorPresetSet[StateUtility.SelectedFocused] = "CC_Info170";
            ColorPresetSet[StateUtility.DisabledFocused] = "CC_Info170";
        }
    }
}
