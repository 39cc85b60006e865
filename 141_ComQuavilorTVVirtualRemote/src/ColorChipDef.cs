/*
 * Defines a FLUX color preset for a chip-style control, mapping each of the twelve visual state
 * combinations to a named palette color. States that are neither focused nor checked share one
 * color name, and every focused or checked state shares another.
 */
using Newtonsoft.Json;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.TV.FLUX.Component;
using tizen = Tizen;
using Tizen.TV.FLUX;

namespace Com.Quavilor.TV.VirtualRemote{
    public class ColorChipDef :Tizen.TV.FLUX.Component.ColorPreset
    {
        /// <summary>
        /// Assigns a preset name to every state key so that no state is left unmapped. Normal,
        /// Selected and Disabled take the option-key color, and the nine focused or checked
        /// combinations all take the same second color.
        /// </summary>
        public ColorChipDef()
        {
            this.ColorPresetSet[StateUtility.Normal] = "CC_Control_UI_Option_Key";
            this.ColorPresetSet[StateUtility.Selected] = "CC_Control_UI_Option_Key";
            this.ColorPresetSet[StateUtility.Disabled] = "CC_Control_UI_Option_Key";
            this.ColorPresetSet[StateUtility.NormalFocused] = "CC_BG1100";
            this.ColorPresetSet[StateUtility.SelectedFocused] = "CC_BG1100";
            this.ColorPresetSet[StateUtility.DisabledFocused] = "CC_BG1100";
            this.ColorPresetSet[StateUtility.NormalChecked] = "CC_BG1100";
            this.ColorPresetSet[StateUtility.SelectedChecked] = "CC_BG1100";
            this.ColorPresetSet[StateUtility.DisabledChecked] = "CC_BG1100";
            this.ColorPresetSet[StateUtility.NormalFocusedChecked] = "CC_BG1100";
            this.ColorPresetSet[StateUtility.SelectedFocusedChecked] = "CC_BG1100";
            this.ColorPresetSet[StateUtility.DisabledFocusedChecked] = "CC_BG1100";
        }
    }
}
