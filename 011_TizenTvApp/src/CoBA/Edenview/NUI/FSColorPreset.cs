/*
 * Registers UI presets with the FLUX preset managers and supplies color presets that map control
 * states to color-chip names. RegisterPresets registers a fixed list.
 * RegisterSystemIconColorPreSet and RegisterColorChipTable add entries on demand and share one
 * static colorTableList that remembers what is already registered. Each FSColorPresetInfo class
 * below only fills ColorPresetSet in its constructor, one chip name for each of twelve states, so
 * its colors are fixed once the instance is registered.
 */
using System.Collections.Generic;
using Tizen.TV.FLUX.Component;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core;
using Tizen.TV.UIFW.UIConfig;

namespace Tizen.Tv.App.CoBA.Edenview.NUI
{
    /// <summary>
    /// Has only static members, so the registry state lasts for the whole process.
    /// </summary>
    public class PresetController
    {
        /// <summary>
        /// Holds both system icon preset names and color-chip JSON paths; entries are only added,
        /// never removed.
        /// </summary>
        private static List<string> colorTableList = new List<string>();

        /// <summary>
        /// Registers two tile view presets by type and the fixed Eden info and overlay color
        /// presets by instance. There is no duplicate check here, so a second call passes the same
        /// names to the managers again.
        /// </summary>
        public static void RegisterPresets()
        {
            // TileView preset
            PresetManager.RegisterPreset("SideBarItemTileViewPreset", typeof(SideBarItemTileViewPreset));
            PresetManager.RegisterPreset("VendorLogoTileViewPreset", typeof(VendorLogoTileViewPreset));
            //Register ColorPresets
            ColorPresetManager.RegisterColorPreset("CP_Eden_Info_8100", new FSColorPresetInfo8100());
            ColorPresetManager.RegisterColorPreset("CP_Eden_Info_130", new FSColorPresetInfo130());
            ColorPresetManager.RegisterColorPreset("CP_Eden_Info_230", new FSColorPresetInfo230());
            ColorPresetManager.RegisterColorPreset("CP_Eden_Info_330", new FSColorPresetInfo330());
            ColorPresetManager.RegisterColorPreset("CP_Eden_Info_430", new FSColorPresetInfo430());
            ColorPresetManager.RegisterColorPreset("CP_Eden_Info_530", new FSColorPresetInfo530());
            ColorPresetManager.RegisterColorPreset("CP_Eden_Info_1100", new FSColorPresetInfo1100());
            ColorPresetManager.RegisterColorPreset("CP_Eden_OverlayColor", new FSIconOverlayColor());
        }

        /// <summary>
        /// Registers a system icon preset once per name. Null or empty names and names already
        /// listed are skipped, so a later call with other colors for the same name has no effect.
        /// normal, selected and disabled are passed on as given, null included.
        /// </summary>
        public static void RegisterSystemIconColorPreSet(string colorPreset, string normal=null, string selected=null, string disabled=null)
        {
            if (string.IsNullOrEmpty(colorPreset) == false && colorTableList.Contains(colorPreset) == false)
            {
                FSLogger.InfoC("Register ColorPreset : %s1", colorPreset);
                ColorPresetManager.RegisterColorPreset(colorPreset, new FSColorPresetSystemIcon(normal, selected, disabled));
                colorTableList.Add(colorPreset);
            }
        }

        /// <summary>
        /// Loads a color-chip table from a JSON path, timed by CheckTime. A null or empty path
        /// returns at once. A repeated path is skipped only if it also contains the theme-resource
        /// package name. Any other path is reloaded on every call but added to the list only once.
        /// </summary>
        public static void RegisterColorChipTable(string jsonFilePath)
        {
            using (var ct = new CheckTime("RegisterColorChipTable"))
            {
                if (string.IsNullOrEmpty(jsonFilePath)
                    || (colorTableList.Contains(jsonFilePath) && jsonFilePath.Contains("com.quavilor.tv.theme-resource")))
                    return;

                FSLogger.InfoC("Register ColorChipTable : %s1", jsonFilePath);
                ColorChipTable.Instance.UpdateColorChipTable(jsonFilePath);
                if (colorTableList.Contains(jsonFilePath) == false)
                {
                    colorTableList.Add(jsonFilePath);
                }
            }
        }
    }

    /// <summary>
    /// Normal and Disabled use basic chips (CC_Basic1100, CC_Basic120). Selected, NormalFocused and
    /// SelectedFocused use CC_Eden_Basic_8100. DisabledFocused uses CC_Eden_Basic_840.
    /// </summary>
    public class FSColorPresetInfo8100 : ColorPreset
    {
        public FSColorPresetInfo8100()
        {
            // Keys come from StateUtility; each assignment sets the chip name for one state.
            ColorPresetSet[StateUtility.Normal] = "CC_Basic1100";
            ColorPresetSet[StateUtility.Selected] = "CC_Eden_Basic_8100";
            ColorPresetSet[StateUtility.Disabled] = "CC_Basic120";
            ColorPresetSet[StateUtility.NormalFocused] = "CC_Eden_Basic_8100";
            ColorPresetSet[StateUtility.SelectedFocused] = "CC_Eden_Basic_8100";
            ColorPresetSet[StateUtility.DisabledFocused] = "CC_Eden_Basic_840";

            // The checked states repeat the six unchecked values in the same order.
            ColorPresetSet[StateUtility.NormalChecked] = "CC_Basic1100";
            ColorPresetSet[StateUtility.SelectedChecked] = "CC_Eden_Basic_8100";
            ColorPresetSet[StateUtility.DisabledChecked] = "CC_Basic120";
            ColorPresetSet[StateUtility.NormalFocusedChecked] = "CC_Eden_Basic_8100";
            ColorPresetSet[StateUtility.SelectedFocusedChecked] = "CC_Eden_Basic_8100";
            ColorPresetSet[StateUtility.DisabledFocusedChecked] = "CC_Eden_Basic_840";
        }
    }

    /// <summary>
    /// The 130 to 530 classes follow one pattern. Normal, Disabled and their checked forms use the
    /// N30 chip, and every other state uses N100. Here N is 1, so Selected maps to
    /// CC_Eden_Info_1100 and Normal to CC_Eden_Info_130.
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
            // Unlike the 8100 preset, disabled-focused here shares the selected chip instead of
            // having its own.
            ColorPresetSet[StateUtility.DisabledFocused] = "CC_Eden_Info_1100";

            // Checked states copy the unchecked mapping, so a checked control shows no extra color
            // here.
            ColorPresetSet[StateUtility.NormalChecked] = "CC_Eden_Info_130";
            ColorPresetSet[StateUtility.SelectedChecked] = "CC_Eden_Info_1100";
            ColorPresetSet[StateUtility.DisabledChecked] = "CC_Eden_Info_130";
            ColorPresetSet[StateUtility.NormalFocusedChecked] = "CC_Eden_Info_1100";
            ColorPresetSet[StateUtility.SelectedFocusedChecked] = "CC_Eden_Info_1100";
            ColorPresetSet[StateUtility.DisabledFocusedChecked] = "CC_Eden_Info_1100";
        }
    }

    /// <summary>
    /// Same layout as the 130 preset with N = 2: CC_Eden_Info_230 for normal and disabled states,
    /// CC_Eden_Info_2100 for all others.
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

    /// <summary>
    /// Same layout with N = 3: CC_Eden_Info_330 for normal and disabled states, CC_Eden_Info_3100
    /// for all others.
    /// </summary>
    public class FSColorPresetInfo330 : ColorPreset
    {
        public FSColorPresetInfo330()
        {
            ColorPresetSet[StateUtility.Normal] = "CC_Eden_Info_330";
            ColorPresetSet[StateUtility.Selected] = "CC_Eden_Info_3100";
            ColorPresetSet[StateUtility.Disabled] = "CC_Eden_Info_330";
            ColorPresetSet[StateUtility.NormalFocused] = "CC_Eden_Info_3100";
            ColorPresetSet[StateUtility.SelectedFocused] = "CC_Eden_Info_3100";
            ColorPresetSet[StateUtility.DisabledFocused] = "CC_Eden_Info_3100";

            ColorPresetSet[StateUtility.NormalChecked] = "CC_Eden_Info_330";
            ColorPresetSet[StateUtility.SelectedChecked] = "CC_Eden_Info_3100";
            ColorPresetSet[StateUtility.DisabledChecked] = "CC_Eden_Info_330";
            ColorPresetSet[StateUtility.NormalFocusedChecked] = "CC_Eden_Info_3100";
            ColorPresetSet[StateUtility.SelectedFocusedChecked] = "CC_Eden_Info_3100";
            ColorPresetSet[StateUtility.DisabledFocusedChecked] = "CC_Eden_Info_3100";
        }
    }

    /// <summary>
    /// Same layout with N = 4: CC_Eden_Info_430 for normal and disabled states, CC_Eden_Info_4100
    /// for all others.
    /// </summary>
    public class FSColorPresetInfo430 : ColorPreset
    {
        public FSColorPresetInfo430()
        {
            ColorPresetSet[StateUtility.Normal] = "CC_Eden_Info_430";
            ColorPresetSet[StateUtility.Selected] = "CC_Eden_Info_4100";
            ColorPresetSet[StateUtility.Disabled] = "CC_Eden_Info_430";
            ColorPresetSet[StateUtility.NormalFocused] = "CC_Eden_Info_4100";
            ColorPresetSet[StateUtility.SelectedFocused] = "CC_Eden_Info_4100";
            ColorPresetSet[StateUtility.DisabledFocused] = "CC_Eden_Info_4100";

            ColorPresetSet[StateUtility.NormalChecked] = "CC_Eden_Info_430";
            ColorPresetSet[StateUtility.SelectedChecked] = "CC_Eden_Info_4100";
            ColorPresetSet[StateUtility.DisabledChecked] = "CC_Eden_Info_430";
            ColorPresetSet[StateUtility.NormalFocusedChecked] = "CC_Eden_Info_4100";
            ColorPresetSet[StateUtility.SelectedFocusedChecked] = "CC_Eden_Info_4100";
            ColorPresetSet[StateUtility.DisabledFocusedChecked] = "CC_Eden_Info_4100";
        }
    }

    /// <summary>
    /// Same layout with N = 5: CC_Eden_Info_530 for normal and disabled states, CC_Eden_Info_5100
    /// for all others.
    /// </summary>
    public class FSColorPresetInfo530 : ColorPreset
    {
        public FSColorPresetInfo530()
        {
            ColorPresetSet[StateUtility.Normal] = "CC_Eden_Info_530";
            ColorPresetSet[StateUtility.Selected] = "CC_Eden_Info_5100";
            ColorPresetSet[StateUtility.Disabled] = "CC_Eden_Info_530";
            ColorPresetSet[StateUtility.NormalFocused] = "CC_Eden_Info_5100";
            ColorPresetSet[StateUtility.SelectedFocused] = "CC_Eden_Info_5100";
            ColorPresetSet[StateUtility.DisabledFocused] = "CC_Eden_Info_5100";

            ColorPresetSet[StateUtility.NormalChecked] = "CC_Eden_Info_530";
            ColorPresetSet[StateUtility.SelectedChecked] = "CC_Eden_Info_5100";
            ColorPresetSet[StateUtility.DisabledChecked] = "CC_Eden_Info_530";
            ColorPresetSet[StateUtility.NormalFocusedChecked] = "CC_Eden_Info_5100";
            ColorPresetSet[StateUtility.SelectedFocusedChecked] = "CC_Eden_Info_5100";
            // As in the other info presets, disabled-focused and checked take the N100 chip, here
            // CC_Eden_Info_5100.
            ColorPresetSet[StateUtility.DisabledFocusedChecked] = "CC_Eden_Info_5100";
        }
    }
}
