/*
 * Fills the inherited ColorPresetSet for fourteen states, using CC_Point1100 when unfocused and
 * CC_Point2100 when focused. Disabled states switch to CC_Point140 or CC_Point240 respectively.
 * Among these states, selection and checking do not change the chip.
 */
using Tizen.NUI;
using Tizen.TV.UIFW.UIConfig;

namespace Tizen.TV.FLUX.Component
{
    public class CPPoint1100 : ColorPreset
    {
        /// <summary>
        /// Public preset identifier with the CP_ prefix.
        /// </summary>
        public const string Name = "CP_Point1100";

        public CPPoint1100() : base()
        {
            ColorPresetSet[StateUtility.Normal] = "CC_Point1100";
            ColorPresetSet[StateUtility.Selected] = "CC_Point1100";
            ColorPresetSet[StateUtility.Disabled] = "CC_Point140";
            ColorPresetSet[StateUtility.NormalFocused] = "CC_Point2100";
            ColorPresetSet[StateUtility.SelectedFocused] = "CC_Point2100";
            ColorPresetSet[StateUtility.DisabledFocused] = "CC_Point240";
            ColorPresetSet[StateUtility.NormalChecked] = "CC_Point1100";
            ColorPresetSet[StateUtility.SelectedChecked] = "CC_Point1100";
            ColorPresetSet[StateUtility.DisabledChecked] = "CC_Point140";
            ColorPresetSet[StateUtility.NormalFocusedChecked] = "CC_Point2100";
            ColorPresetSet[StateUtility.SelectedFocusedChecked] = "CC_Point2100";
            ColorPresetSet[StateUtility.DisabledFocusedChecked] = "CC_Point240";
            // Pressed states reuse the disabled chips: NormalPressed gives CC_Point140 and
            // NormalFocusedPressed gives CC_Point240, the same as Disabled and DisabledFocused.
            ColorPresetSet[StateUtility.NormalPressed] = "CC_Point140";
            ColorPresetSet[StateUtility.NormalFocusedPressed] = "CC_Point240";
        }
    }
}
