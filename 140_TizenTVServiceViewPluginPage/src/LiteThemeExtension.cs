/*
 * Holds theme values converted from a page tile's UI extension. PartialUIBackground tints its blur
 * with the color chip named by lite_system_bg_colorchip, and falls back to a chip chosen by tile
 * ID when that name is blank.
 */
using Newtonsoft.Json;
using Tizen.Applications;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.TV.FLUX;
using Tizen.TV.FLUX.Component;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core;
using Tizen.TV.Service.ViewPlugin.Common;
using Tizen.TV.UIFW.UIConfig;
using ColorChipTable = Tizen.TV.UIFW.UIConfig.ColorChipTable;

namespace Tizen.TV.Service.ViewPlugin.Page
{
    internal class LiteThemeExtension
    {
        public string lite_system_bg_colorchip { get; set; }
        public string lighting_url { get; set; } = "";
        public string lighting_url_portrait { get; set; } = "";
    }
}
