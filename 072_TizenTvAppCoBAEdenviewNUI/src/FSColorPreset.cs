/*
 * Registers the app's presets with the UI framework and defines the colour presets it uses.
 * RegisterPresets registers two tile view preset types and eight colour preset objects under fixed
 * names. The two Register... helpers add system-icon colour presets and colour-chip JSON tables on
 * demand, and skip any name already recorded. Each ColorPreset subclass maps all twelve focus,
 * selection, disable and check states to a colour chip name in its constructor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Tizen.TV.FLUX.Component;
using static Tizen.TV.FLUX.Component.StateUtility;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Core;
using Tizen.NUI.BaseComponents;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.UIFW.UIConfig;
using Tizen.NUI.Components;

namespace Tizen.Tv.App.CoBA.Edenview.NUI
{
    public class PresetController
    {
        /// <summary>
        /// For register preset when settingColor
        /// ex) iconArray or EdenProductLogo has session for normal, selected, disabled
        /// To use it, evaluate preset in constructor of view instance
        /// need to call add preset with View's constructor
        /// </summary>
        public static void RegisterPresets()
        {

            /// 가벼운 구조
            PresetManager.RegisterPreset("SideBarItemTileViewPreset", typeof(SideBarItemTileViewPreset));//SideBarTile에서 Find해옴
            PresetManager.RegisterPreset("VendorLogoTileViewPreset", typeof(VendorLogoTileViewPreset));


            // Create ColorPreset and register colorPreset
            // colorPreset name is used attribute of preset under ColorPreset tag of UiTheme.json file
            // default value : colorPresetSet each state
            ColorPresetManager.RegisterColorPreset("CP_Eden_Info_8100", new FSColorPresetInfo8100());
            ColorPresetManager.RegisterColorPreset("CP_Eden_Info_130", new FSColorPresetInfo130());
            ColorPresetManager.RegisterColorPreset("CP_Eden_Info_230", new FSColorPresetInfo230());
            ColorPresetManager.RegisterColorPreset("CP_Eden_Info_330", new FSColorPresetInfo330());
            ColorPresetManager.RegisterColorPreset("CP_Eden_Info_430", new FSColorPresetInfo430());
            ColorPresetManager.RegisterColorPreset("CP_Eden_Info_530", new FSColorPresetInfo530());
            ColorPresetManager.RegisterColorPreset("CP_Eden_Info_1100", new FSColorPresetInfo1100());
            ColorPresetManager.RegisterColorPreset("CP_Eden_OverlayColor", new FSIconOverlayColor());			//Overlay color preset

        }

        /// <summary>
        /// One list records both system-icon preset names and chip-table file paths. A string
        /// registered through either method therefore blocks the same string in the other method.
        /// </summary>
        static List<string> colorTableList = new List<string>();
        /// <summary>
        /// A null or empty name, or a name registered before, does nothing. The first registration
        /// of a name fixes its normal, selected and disabled values, and later calls with other
        /// colours are ignored.
        /// </summary>
        public static void RegisterSystemIconColorPreSet(string colorPreset, string normal = null, string selected = null, string disabled = null)
        {
            if (!string.IsNullOrEmpty(colorPreset) && colorTableList.Contains(colorPreset) == false)
            {
                FSLogger.Info("Register ColorPreset : " + colorPreset);
                ColorPresetManager.RegisterColorPreset(colorPreset, new FSColorPresetSystemIcon(normal, selected, disabled));		//For system icon
                colorTableList.Add(colorPreset);
            }
        }

        /// <summary>
        /// Loads the chip table from the given JSON file into the shared ColorChipTable at most
        /// once per path. An empty or repeated path is skipped.
        /// </summary>
        public static void RegisterColorChipTable(string jsonFilePath)
        {
            if (!string.IsNullOrEmpty(jsonFilePath) && colorTableList.Contains(jsonFilePath) == false)
            {
                FSLogger.Info("Register ColorChipTable : " + jsonFilePath);
                ColorChipTable.Instance.UpdateColorChipTable(jsonFilePath);
                colorTableList.Add(jsonFilePath);
            }
        }
    }

    /// <summary>
    /// Normal uses CC_Basic1100 and Disabled uses CC_Basic120. Selected and any focused state that
    /// is not disabled use CC_Eden_Basic_8100, and DisabledFocused uses CC_Eden_Basic_840. Each
    /// Checked state repeats its unchecked counterpart.
    /// </summary>
    public class FSColorPresetInfo8100 : ColorPreset
    {
        public FSColorPresetInfo8100()
        {
            ColorPresetSet[StateUtility.Normal] = "CC_Basic1100";
            ColorPresetSet[StateUtility.Selected] = "CC_Eden_Basic_8100";
            ColorPresetSet[StateUtility.Disabled] = "CC_Basic120";
            ColorPresetSet[StateUtility.NormalFocused] = "CC_Eden_Basic_8100";
            ColorPresetSet[StateUtility.SelectedFocused] = "CC_Eden_Basic_8100";
            ColorPresetSet[StateUtility.DisabledFocused] = "CC_Eden_Basic_840";
            ColorPresetSet[StateUtility.NormalChecked] = "CC_Basic1100";
            ColorPresetSet[StateUtility.SelectedChecked] = "CC_Eden_Basic_8100";
            ColorPresetSet[StateUtility.DisabledChecked] = "CC_Basic120";
            ColorPresetSet[StateUtility.NormalFocusedChecked] = "CC_Eden_Basic_8100";
            ColorPresetSet[StateUtility.SelectedFocusedChecked] = "CC_Eden_Basic_8100";
            ColorPresetSet[StateUtility.DisabledFocusedChecked] = "CC_Eden_Basic_840";
        }
    }



    /// <summary>
    /// Only Normal, Disabled and their Checked forms keep the dim CC_Eden_Info_130 chip. Selected
    /// and every focused state, including DisabledFocused, switch to CC_Eden_Info_1100.
    /// </summary>
    public class FSColorPresetInfo130 : ColorPreset
    {
        public FSColorPresetInfo130()
        {
            ColorPresetSet[StateUtility.Normal] = "CC_Eden_Info_130";
            ColorPresetSet[StateUtility.Selected] = "CC_Eden_Info_1100";
            ColorPresetSet[StateUtility.Disabled] = "CC_Eden_Info_130";
            ColorPresetSet[StateUtility.NormalFocused] = "CC_Eden_Info_1100";
            ColorPresetSet[StateUtility.SelectedFocused] = "CC_Eden_Info_1100";
            ColorPresetSet[StateUtility.DisabledFocused] = "CC_Eden_Info_1100";
            ColorPresetSet[StateUtility.NormalChecked] = "CC_Eden_Info_130";
            ColorPresetSet[StateUtility.SelectedChecked] = "CC_Eden_Info_1100";
            ColorPresetSet[StateUtility.DisabledChecked] = "CC_Eden_Info_130";
            ColorPresetSet[StateUtility.NormalFocusedChecked] = "CC_Eden_Info_1100";
            ColorPresetSet[StateUtility.SelectedFocusedChecked] = "CC_Eden_Info_1100";
            ColorPresetSet[StateUtility.DisabledFocusedChecked] = "CC_Eden_Info_1100";
        }
    }


    /// <summary>
    /// Follows the same pattern as the 130 preset with the 2 series. The dim chip CC_Eden_Info_230
    /// is used for Normal and Disabled, and CC_Eden_Info_2100 is used for selected and focused
    /// states.
    /// </summary>
    public class FSColorPresetInfo230 : ColorPreset
    {
        public FSColorPresetInfo230()
        {
            ColorPresetSet[StateUtility.Normal] = "CC_Eden_Info_230";
            ColorPresetSet[StateUtility.Selected] = "CC_Eden_Info_2100";
            ColorPresetSet[StateUtility.Disabled] = "CC_Eden_Info_230";
            ColorPresetSet[StateUtility.NormalFocused] = "CC_Eden_Info_2100";
            ColorPresetSet[StateUtility.SelectedFocused] = "CC_Eden_Info_2100";
            ColorPresetSet[StateUtility.DisabledFocused] = "CC_Eden_Info_2100";
            ColorPresetSet[StateUtility.NormalChecked] = "CC_Eden_Info_230";
            ColorPresetSet[StateUtility.SelectedChecked] = "CC_Eden_Info_2100";
            ColorPresetSet[StateUtility.DisabledChecked] = "CC_Eden_Info_230";
            ColorPresetSet[StateUtility.NormalFocusedChecked] = "CC_Eden_Info_2100";
            ColorPresetSet[StateUtility.SelectedFocusedChecked] = "CC_Eden_Info_2100";
            ColorPresetSet[StateUtility.DisabledFocusedChecked] = "CC_Eden_Info_2100";
        }
    }
}
