/*
 * Holds the fields Newtonsoft.Json fills when EntityParse converts an element's UI JSON. Property
 * names match the JSON keys directly, and nested objects stay as raw JObjects.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Tizen.Tv.App.CoBA.VRView.NUI
{
    public class UIData
    {
        public string title { get; set; }
        public string subtitle { get; set; }
        public string subtitle2 { get; set; }
        public string description { get; set; }
        public string title_icon { get; set; }
        public string focused_icon { get; set; }
        public string unfocused_icon { get; set; }
        public string focused_bg_icon { get; set; }
        public string unfocused_bg_icon { get; set; }
        public string type { get; set; }
        /// <summary>
        /// Keeps its true initializer when the JSON omits focusable, while the other bools default
        /// to false.
        /// </summary>
        public bool focusable { get; set; } = true;
        public bool item_separator { get; set; }
        public bool fixed_position { get; set; }
        public bool default_focus { get; set; }
        public string bg_color { get; set; }
        public JObject extra_data { get; set; }
        public JObject @extension { get; set; }
        public JObject public_extra { get; set; }
        public JObject content_detail { get; set; }
    }
}
