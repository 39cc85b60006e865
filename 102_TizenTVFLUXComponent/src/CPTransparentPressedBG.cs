/*
 * Fills the inherited ColorPresetSet so that all twelve non-pressed states it assigns map to
 * CC_BG200 and only the two pressed states differ. Focus, selection and checking do not change the
 * chip; only pressing does.
 */
using Tizen.NUI;
using Tizen.TV.UIFW.UIConfig;

namespace Tizen.TV.FLUX.Component
{
    internal class CPTransparentPressedBG : ColorPreset
    {
        /// <summary>
        /// Preset identifier, in the CP_Internal_ form used by the internal presets.
        /// </summary>
        internal const string Name = "CP_Internal_TransparentPressedBG";

        internal CPTransparentPressedBG()
        {
            ColorPresetSet[StateUtility.Normal] = "CC_BG200";
            ColorPresetSet[StateUtility.Selected] = "CC_BG200";
            ColorPresetSet[StateUtility.Disabled] = "CC_BG200";
            ColorPresetSet[StateUtility.NormalFocused] = "CC_BG200";
            ColorPresetSet[StateUtility.SelectedFocused] = "CC_BG200";
            ColorPresetSet[StateUtility.DisabledFocused] = "CC_BG200";
            ColorPresetSet[StateUtility.NormalChecked] = "CC_BG200";
            ColorPresetSet[StateUtility.SelectedChecked] = "CC_BG200";
            ColorPresetSet[StateUtility.DisabledChecked] = "CC_BG200";
            ColorPresetSet[StateUtility.NormalFocusedChecked] = "CC_BG200";
            ColorPresetSet[StateUtility.SelectedFocusedChecked] = "CC_BG200";
            ColorPresetSet[StateUtility.DisabledFocusedChecked] = "CC_BG200";
            // Both pressed states use CC_Pressed250. Unlike CPImageTileCommonBG, the focused
            // pressed state does not switch to CC_Pressed3100.
            ColorPresetSet[StateUtility.NormalPressed] = "CC_Pressed250";
            ColorPresetSet[StateUtility.NormalFocusedPressed] = "CC_Pressed250";
        }
    }
}
