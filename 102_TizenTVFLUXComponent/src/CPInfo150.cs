namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// Colour preset CP_Info150: every state shows the chip of the same name, CC_Info150.
    /// </summary>
    public class CPInfo150 : ColorPreset
    {
        public new const string Name = "CP_Info150";

        public CPInfo150()
        {
            ColorPresetSet[StateUtility.Normal] = "CC_Info150";
            ColorPresetSet[StateUtility.Selected] = "CC_Info150";
            ColorPresetSet[StateUtility.Disabled] = "CC_Info150";
            ColorPresetSet[StateUtility.NormalFocused] = "CC_Info150";
            ColorPresetSet[StateUtility.SelectedFocused] = "CC_Info150";
            ColorPresetSet[StateUtility.DisabledFocused] = "CC_Info150";
        }
    }
}
