/*
 * Fills the inherited ColorPresetSet with one color chip name per widget state to form a
 * background preset. Unfocused states map to CC_BG220 and focused ones to CC_BG200, so a focused
 * checked tile gets CC_BG200 and an unfocused selected one gets CC_BG220.
 */
using Tizen.NUI;
using Tizen.TV.UIFW.UIConfig;

namespace Tizen.TV.FLUX.Component
{
    internal class CPImageTileCommonBG : ColorPreset
    {
        /// <summary>
        /// Preset identifier; the internal presets carry the CP_Internal_ prefix.
        /// </summary>
        internal const string Name = "CP_Internal_ImageTileCommonBG";

        internal CPImageTileCommonBG()
        {
            ColorPresetSet[StateUtility.Normal] = "CC_BG220";
            ColorPresetSet[StateUtility.Selected] = "CC_BG220";
            ColorPresetSet[StateUtility.Disabled] = "CC_BG220";
            ColorPresetSet[StateUtility.NormalFocused] = "CC_BG200";
            ColorPresetSet[StateUtility.SelectedFocused] = "CC_BG200";
            ColorPresetSet[StateUtility.DisabledFocused] = "CC_BG200";
            ColorPresetSet[StateUtility.NormalChecked] = "CC_BG220";
            ColorPresetSet[StateUtility.SelectedChecked] = "CC_BG220";
            ColorPresetSet[StateUtility.DisabledChecked] = "CC_BG220";
            ColorPresetSet[StateUtility.NormalFocusedChecked] = "CC_BG200";
            ColorPresetSet[StateUtility.SelectedFocusedChecked] = "CC_BG200";
            ColorPresetSet[StateUtility.DisabledFocusedChecked] = "CC_BG200";
            // Pressed entries exist only for the Normal and NormalFocused cases; no Selected or
            // Disabled pressed state is assigned here.
            ColorPresetSet[StateUtility.NormalPressed] = "CC_Pressed250";
            ColorPresetSet[StateUtility.NormalFocusedPressed] = "CC_Pressed3100";
        }
    }
}
