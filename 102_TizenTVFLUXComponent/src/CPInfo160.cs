namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// Colour preset CP_Info160: every state shows the chip of the same name, CC_Info160.
    /// </summary>
    public class CPInfo160 : ColorPreset
    {
        public new const string Name = "CP_Info160";

        public CPInfo160()
        {
            ColorPresetSet[StateUtility.Normal] = "CC_Info160";
            ColorPresetSet[StateUtility.Selected] = "CC_Info160";
            ColorPresetSet[StateUtility.Disabled] = "CC_Info160";
            ColorPresetSet[StateUtility.NormalFocused] = "CC_Info160";
            ColorPresetSet[StateUtility.SelectedFocused] = "CC_Info160";
            ColorPresetSet[StateUtility.DisabledFocused] = "CC_Info160";
        }
    }
}
