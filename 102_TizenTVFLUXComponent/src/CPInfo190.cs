namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// Colour preset CP_Info190: every state shows the chip of the same name, CC_Info190.
    /// </summary>
    public class CPInfo190 : ColorPreset
    {
        public new const string Name = "CP_Info190";

        public CPInfo190()
        {
            ColorPresetSet[StateUtility.Normal] = "CC_Info190";
            ColorPresetSet[StateUtility.Selected] = "CC_Info190";
            ColorPresetSet[StateUtility.Disabled] = "CC_Info190";
            ColorPresetSet[StateUtility.NormalFocused] = "CC_Info190";
            ColorPresetSet[StateUtility.SelectedFocused] = "CC_Info190";
            ColorPresetSet[StateUtility.DisabledFocused] = "CC_Info190";
        }
    }
}
