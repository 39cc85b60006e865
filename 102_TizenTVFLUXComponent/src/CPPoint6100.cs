/*
 * Fills the inherited ColorPresetSet for fourteen states using only two chips. Normal, Selected
 * and checked states use CC_Point6100 with or without focus, while each Disabled state uses
 * CC_Point640, so focus does not change the color here.
 */
using Tizen.NUI;
using Tizen.TV.UIFW.UIConfig;

namespace Tizen.TV.FLUX.Component
{
    public class CPPoint6100 : ColorPreset
    {
        /// <summary>
        /// Public preset identifier with the CP_ prefix.
        /// </summary>
        public const string Name = "CP_Point6100";

        public CPPoint6100() : base()
        {
            ColorPresetSet[StateUtility.Normal] = "CC_Point6100";
            ColorPresetSet[StateUtility.Selected] = "CC_Point6100";
            ColorPresetSet[StateUtility.Disabled] = "CC_Point640";
            ColorPresetSet[StateUtility.NormalFocused] = "CC_Point6100";
            ColorPresetSet[StateUtility.SelectedFocused] = "CC_Point6100";
            ColorPresetSet[StateUtility.DisabledFocused] = "CC_Point640";
            ColorPresetSet[StateUtility.NormalChecked] = "CC_Point6100";
            ColorPresetSet[StateUtility.SelectedChecked] = "CC_Point6100";
            ColorPresetSet[StateUtility.DisabledChecked] = "CC_Point640";
            ColorPresetSet[StateUtility.NormalFocusedChecked] = "CC_Point6100";
            ColorPresetSet[StateUtility.SelectedFocusedChecked] = "CC_Point6100";
            ColorPresetSet[StateUtility.DisabledFocusedChecked] = "CC_Point640";
            // Both pressed states take CC_Point640, the same chip as the disabled states, whether
            // or not the item is focused.
            ColorPresetSet[StateUtility.NormalPressed] = "CC_Point640";
            ColorPresetSet[StateUtility.NormalFocusedPressed] = "CC_Point640";
        }
    }
}
