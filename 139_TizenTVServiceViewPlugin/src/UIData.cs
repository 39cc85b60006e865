/*
 * Two property bags that System.Text.Json fills from JSON. UIData holds an element's titles, icon
 * paths, background icons, bp_id and a raw extension value. HomeExtension is parsed in a second
 * pass from that extension's text and carries home-screen flags, progress, display texts, lock
 * state and app identifiers. The property names must match the JSON keys as written.
 */
using System;

namespace Tizen.TV.Service.ViewPlugin
{
    class UIData
    {
        public string title { get; set; } = null;
        public string subtitle { get; set; } = null;
        public string subtitle2 { get; set; } = null;
        public string title_icon { get; set; } = null;
        public string focused_icon { get; set; } = null;
        public string unfocused_icon { get; set; } = null;
        public string focused_bg_icon { get; set; } = null;
        public string unfocused_bg_icon { get; set; } = null;
        public string bp_id { get; set; } = null;
        /// <summary>
        /// Typed as Object, so the deserializer stores a JsonElement here; its ToString gives the
        /// text that GetHomeExtension parses again.
        /// </summary>
        public Object extension { get; set; } = null;
    }

    class HomeExtension
    {
        public bool dim { get; set; }
        public string progress_image { get; set; }
        /// <summary>
        /// These flags are strings, so the JSON must hold them as strings; a JSON true or false
        /// makes the whole extension parse fail.
        /// </summary>
        public string is_playable { get; set; }
        public string is_progress { get; set; }
        /// <summary>
        /// Defaults to -1 when the key is absent, so a missing percent can be told apart from an
        /// explicit 0.
        /// </summary>
        public int percent { get; set; } = -1;
        public string display_from { get; set; }
        public string display_until { get; set; }
        public string display_current { get; set; }
        public string title_display_mode { get; set; }
        public string subtitle_display_mode { get; set; }
        public string channel_name { get; set; }
        public string displayText { get; set; }
        public string tooltip_msg { get; set; }
        public bool icon_downscale { get; set; }
        public int badge_number { get; set; }
        public string btn_text { get; set; }
        public bool is_lock { get; set; } = false;
        public string guide_text { get; set; }
        public string app_id { get; set; }
        public string app_store_id { get; set; }
        public string lock_focused_icon { get; set; }
        public string wide_bg_icon { get; set; }
    }
}
