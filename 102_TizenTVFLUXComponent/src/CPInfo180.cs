namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// Colour preset CP_Info180: every state shows the chip of the same name, CC_Info180.
    /// </summary>
    public class CPInfo180 : ColorPreset
    {
        public new const string Name = "CP_Info180";

        public CPInfo180()
        {
            ColorPresetSet[StateUtility.Normal] = "CC_Info180";
            ColorPresetSet[StateUtility.Selected] = "CC_Info180";
            ColorPresetSet[StateUtility.Disabled] = "CC_Info180";
            ColorPresetSet[StateUtility.NormalFocused] = "CC_Info180";
            ColorPresetSet[StateUtility.SelectedFocused] = "CC_Info180";
            ColorPresetSet[StateUtility.DisabledFocused] = "CC_Info180";
        }
    }
}
