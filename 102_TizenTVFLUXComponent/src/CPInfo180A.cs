namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// Colour preset CP_Info180A: every state shows the chip of the same name, CC_Info180A.
    /// </summary>
    public class CPInfo180A : ColorPreset
    {
        public new const string Name = "CP_Info180A";

        public CPInfo180A()
        {
            ColorPresetSet[StateUtility.Normal] = "CC_Info180A";
            ColorPresetSet[StateUtility.Selected] = "CC_Info180A";
            ColorPresetSet[StateUtility.Disabled] = "CC_Info180A";
            ColorPresetSet[StateUtility.NormalFocused] = "CC_Info180A";
            ColorPresetSet[StateUtility.SelectedFocused] = "CC_Info180A";
            ColorPresetSet[StateUtility.DisabledFocused] = "CC_Info180A";
        }
    }
}
