/*
 * Fills the inherited ColorPresetSet for fourteen states, using CC_Point3100 when unfocused and
 * CC_Point4100 when focused. Disabled states switch to CC_Point340 or CC_Point440 respectively.
 * Among these states, selection and checking do not change the chip.
 */
using Tizen.NUI;
using Tizen.TV.UIFW.UIConfig;

namespace Tizen.TV.FLUX.Component
{
    public class CPPoint3100 : ColorPreset
    {
        /// <summary>
        /// Public preset identifier with the CP_ prefix.
        /// </summary>
        public const string Name = "CP_Point3100";

        public CPPoint3100() : base()
        {
            ColorPresetSet[StateUtility.Normal] = "CC_Point3100";
            ColorPresetSet[StateUtility.Selected] = "CC_Point3100";
            ColorPresetSet[StateUtility.Disabled] = "CC_Point340";
            ColorPresetSet[StateUtility.NormalFocused] = "CC_Point4100";
            ColorPresetSet[StateUtility.SelectedFocused] = "CC_Point4100";
            ColorPresetSet[StateUtility.DisabledFocused] = "CC_Point440";
            ColorPresetSet[StateUtility.NormalChecked] = "CC_Point3100";
            ColorPresetSet[StateUtility.SelectedChecked] = "CC_Point3100";
            ColorPresetSet[StateUtility.DisabledChecked] = "CC_Point340";
            ColorPresetSet[StateUtility.NormalFocusedChecked] = "CC_Point4100";
            ColorPresetSet[StateUtility.SelectedFocusedChecked] = "CC_Point4100";
            ColorPresetSet[StateUtility.DisabledFocusedChecked] = "CC_Point440";
            // Pressed states reuse the disabled chips: NormalPressed gives CC_Point340 and
            // NormalFocusedPressed gives CC_Point440, the same as Disabled and DisabledFocused.
            ColorPresetSet[StateUtility.NormalPressed] = "CC_Point340";
            ColorPresetSet[StateUtility.NormalFocusedPressed] = "CC_Point440";
        }
    }
}
