/*
 * Fills the inherited ColorPresetSet so that each of the fourteen states it assigns, pressed ones
 * included, maps to the same chip CC_BG200. Focus, selection, checking and pressing therefore make
 * no difference to the color this preset gives.
 */
using Tizen.NUI;
using Tizen.TV.UIFW.UIConfig;

namespace Tizen.TV.FLUX.Component
{
    internal class CPImageTileTransparentBG : ColorPreset
    {
        /// <summary>
        /// Preset identifier, in the CP_Internal_ form used by the internal presets.
        /// </summary>
        internal const string Name = "CP_Internal_ImageTileTransparentBG";

        internal CPImageTileTransparentBG()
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
            // Unlike CPImageTileCommonBG, the pressed states keep the plain background chip rather
            // than a CC_Pressed one.
            ColorPresetSet[StateUtility.NormalPressed] = "CC_BG200";
            ColorPresetSet[StateUtility.NormalFocusedPressed] = "CC_BG200";
        }
    }
}
