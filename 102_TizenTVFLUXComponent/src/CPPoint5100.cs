/*
 * Fills the inherited ColorPresetSet for fourteen states using only two chips. Normal, Selected
 * and checked states use CC_Point5100 with or without focus, while each Disabled state uses
 * CC_Point540, so focus does not change the color here.
 */
using Tizen.NUI;
using Tizen.TV.UIFW.UIConfig;

namespace Tizen.TV.FLUX.Component
{
    public class CPPoint5100 : ColorPreset
    {
        /// <summary>
        /// Public preset identifier with the CP_ prefix.
        /// </summary>
        public const string Name = "CP_Point5100";

        public CPPoint5100() : base()
        {
            ColorPresetSet[StateUtility.Normal] = "CC_Point5100";
            ColorPresetSet[StateUtility.Selected] = "CC_Point5100";
            ColorPresetSet[StateUtility.Disabled] = "CC_Point540";
            ColorPresetSet[StateUtility.NormalFocused] = "CC_Point5100";
            ColorPresetSet[StateUtility.SelectedFocused] = "CC_Point5100";
            ColorPresetSet[StateUtility.DisabledFocused] = "CC_Point540";
            ColorPresetSet[StateUtility.NormalChecked] = "CC_Point5100";
            ColorPresetSet[StateUtility.SelectedChecked] = "CC_Point5100";
            ColorPresetSet[StateUtility.DisabledChecked] = "CC_Point540";
            ColorPresetSet[StateUtility.NormalFocusedChecked] = "CC_Point5100";
            ColorPresetSet[StateUtility.SelectedFocusedChecked] = "CC_Point5100";
            ColorPresetSet[StateUtility.DisabledFocusedChecked] = "CC_Point540";
            // Both pressed states take CC_Point540, the same chip as the disabled states, whether
            // or not the item is focused.
            ColorPresetSet[StateUtility.NormalPressed] = "CC_Point540";
            ColorPresetSet[StateUtility.NormalFocusedPressed] = "CC_Point540";
        }
    }
}
