/*
 * Defines the data shape that a tile element's UI extension JSON is converted into; the property
 * names follow the JSON keys, each string defaults to empty and is_icon_overlay defaults to true,
 * so a key absent from the JSON keeps its default.
 */
using System.Collections.Concurrent;

namespace Tizen.Tv.App.CoBA.Edenview.NUI
{
    class SideBarUtil
    {
        internal class SideBarExtension
        {
            public string color_table { get; set; } = "";
            public string sidebar_fold_colorchip { get; set; } = "";
            public string sidebar_spread_colorchip { get; set; } = "";
            public string sidebar_system_colorpreset { get; set; } = "";
            public string sidebar_system_color_normal { get; set; } = "";
            public string sidebar_system_color_selected { get; set; } = "";
            public string sidebar_system_color_disabled { get; set; } = "";
            public string selected_icon { get; set; } = "";
            public string loading_icon { get; set; } = "";
            public bool is_icon_overlay { get; set; } = true;
        }
    }
}
