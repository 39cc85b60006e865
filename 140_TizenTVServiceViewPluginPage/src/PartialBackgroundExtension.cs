/*
 * Plain settable values for a partial background: a full_mode flag that defaults to true, plus a
 * menu color chip name and an arrow URL. The last two default to empty strings, so they are not
 * null unless assigned.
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
    internal class PartialBackgroundExtension
    {
        public bool full_mode { get; set; } = true;
        public string menu_colorchip { get; set; } = "";
        public string arrow_url { get; set; } = "";
    }
}
