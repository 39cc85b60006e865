/*
 * Sets up a color preset that maps view states to color names: unfocused normal, selected,
 * disabled, checked and pressed states use CC_Basic120, and every focused variant uses
 * CC_Basic220.
 */
namespace Tizen.TV.FLUX.Component
{
    public class CPLine120 : ColorPreset
    {
        /// <summary>
        /// Hides the inherited Name with this preset's identifier, CP_Line120.
        /// </summary>
        public new const string Name = "CP_Line120";

        public CPLine120()
        {
            ColorPresetSet[StateUtility.Normal] = "CC_Basic120";
            ColorPresetSet[StateUtility.Selected] = "CC_Basic120";
            ColorPresetSet[StateUtility.Disabled] = "CC_Basic120";
            ColorPresetSet[StateUtility.NormalFocused] = "CC_Basic220";
            ColorPresetSet[StateUtility.SelectedFocused] = "CC_Basic220";
            ColorPresetSet[StateUtility.DisabledFocused] = "CC_Basic220";
            ColorPresetSet[StateUtility.NormalChecked] = "CC_Basic120";
            ColorPresetSet[StateUtility.SelectedChecked] = "CC_Basic120";
            ColorPresetSet[StateUtility.DisabledChecked] = "CC_Basic120";
            ColorPresetSet[StateUtility.NormalFocusedChecked] = "CC_Basic220";
            ColorPresetSet[StateUtility.SelectedFocusedChecked] = "CC_Basic220";
            ColorPresetSet[StateUtility.DisabledFocusedChecked] = "CC_Basic220";
            // Only the normal pressed pair is assigned; no selected or disabled pressed state is
            // set here.
            ColorPresetSet[StateUtility.NormalPressed] = "CC_Basic120";
            ColorPresetSet[StateUtility.NormalFocusedPressed] = "CC_Basic220";
        }
    }
}
