namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// Colour preset CP_Plane110: every state shows the chip of the same name, CC_Plane110.
    /// </summary>
    public class CPPlane110 : ColorPreset
    {
        public new const string Name = "CP_Plane110";

        public CPPlane110()
        {
            ColorPresetSet[StateUtility.Normal] = "CC_Plane110";
            ColorPresetSet[StateUtility.Selected] = "CC_Plane110";
            ColorPresetSet[StateUtility.Disabled] = "CC_Plane110";
            ColorPresetSet[StateUtility.NormalFocused] = "CC_Plane110";
            ColorPresetSet[StateUtility.SelectedFocused] = "CC_Plane110";
            ColorPresetSet[StateUtility.DisabledFocused] = "CC_Plane110";
        }
    }
}
