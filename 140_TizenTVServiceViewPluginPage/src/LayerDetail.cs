/*
 * Holds the display settings of one layer as plain get/set properties, each with a default, most
 * taken from VPGUIConfig constants. The object has no logic or validation, so any value a caller
 * assigns is kept as is, including negative sizes. The portrait_ properties form a separate group
 * whose defaults are -1, or null for portrait_scroll_type, rather than config constants.
 */
namespace Tizen.TV.Service.ViewPlugin.Page
{
    public class LayerDetail
    {
        public bool group_divider { get; set; } = false;           // decoration for clock
        public int layer_height { get; set; } = 0;                  // Layer height
        public string layer_colorchip { get; set; } = VPGUIConfig.DEFAULT_LAYER_COLORCHIP;      // can be override in komui
        public int content_height { get; set; } = VPGUIConfig.DEFAULT_CONTENT_HEIGHT;
        public int title_height { get; set; } = VPGUIConfig.DEFAULT_TITLE_HEIGHT;
        public string title_color_chip { get; set; } = VPGUIConfig.DEFAULT_TITLE_COLOR_CHIP;
        public int title_font_size { get; set; } = VPGUIConfig.DEFAULT_TITLE_FONT_SIZE;           // can be override in komui
        public string title_weight { get; set; } = VPGUIConfig.DEFAULT_TITLE_WEIGHT;
        public string title_type { get; set; } = VPGUIConfig.DEFAULT_TITLE_TYPE;
        public string layer_focus_type { get; set; } = VPGUIConfig.DEFAULT_FOCUS_TYPE;
        public string description_type { get; set; } = VPGUIConfig.DEFAULT_DESCRIPTION_TYPE;
        public string layer_type { get; set; } = VPGUIConfig.DEFAULT_LAYER_TYPE;
        /// <summary>
        /// A literal default, not a VPGUIConfig constant, so it does not follow config changes.
        /// </summary>
        public string layer_style { get; set; } = "none";
        public bool notify_add_group { get; set; } = false;
        public float focused_scale { get; set; } = VPGUIConfig.DEFAULT_FOCUSED_SCALE;
        public float selected_scale { get; set; } = VPGUIConfig.DEFAULT_SELECTED_SCALE;
        public string scroll_type { get; set; } = VPGUIConfig.DEFAULT_SCROLL_TYPE;
        public int scroll_offset { get; set; } = VPGUIConfig.DEFAULT_SCROLL_OFFSET;
        public int group_gap { get; set; } = VPGUIConfig.DEFAULT_GROUP_GAP;
        public int list_top_padding { get; set; } = VPGUIConfig.DEFAULT_LIST_TOP_PADDING;
        public int list_left_padding { get; set; } = VPGUIConfig.DEFAULT_LIST_LEFT_PADDING;
        public int title_gap { get; set; } = VPGUIConfig.DEFAULT_TITLE_GAP;
        public int item_gap { get; set; } = VPGUIConfig.DEFAULT_ITEM_GAP;
        public bool remind_enabled { get; set; } = VPGUIConfig.DEFAULT_REMIND_ENABLED;
        public string title_show_attribute { get; set; } = VPGUIConfig.DEFAULT_TITLE_SHOW_ATTRIBUTE;
        public int subtitle_height { get; set; } = VPGUIConfig.DEFAULT_SUBTITLE_HEIGHT;
        public string subtitle_color_chip { get; set; } = VPGUIConfig.DEFAULT_SUBTITLE_COLOR_CHIP;
        public int subtitle_font_size { get; set; } = VPGUIConfig.DEFAULT_SUBTITLE_FONT_SIZE;           // can be override in komui
        public string subtitle_weight { get; set; } = VPGUIConfig.DEFAULT_SUBTITLE_WEIGHT;
        /// <summary>
        /// Defaults to false, as do group_divider and notify_add_group; the other flag,
        /// remind_enabled, takes its default from config.
        /// </summary>
        public bool urgent_layer { get; set; } = false;
        /// <summary>
        /// Starts at -1, which differs from every non-negative gap, height or size, so an
        /// unassigned portrait value can be told apart from an assigned one; the same holds for
        /// each portrait_ int and float below.
        /// </summary>
        public int portrait_item_gap { get; set; } = -1;
        public int portrait_group_gap { get; set; } = -1;
        public int portrait_list_top_padding { get; set; } = -1;
        public int portrait_scroll_offset { get; set; } = -1;
        public int portrait_reduce_top_gap { get; set; } = -1;
        public int portrait_reduce_bottom_gap { get; set; } = -1;
        /// <summary>
        /// null serves the same purpose here as -1 does for the numeric portrait values.
        /// </summary>
        public string portrait_scroll_type { get; set; } = null;
        public float portrait_focused_scale { get; set; } = -1;
        public int portrait_title_height { get; set; } = -1;
        public int portrait_title_font_size { get; set; } = -1;
        public int portrait_content_height { get; set; } = -1;
        public int portrait_layer_height { get; set; } = -1;
        public int portrait_title_gap { get; set; } = -1;
        /// <summary>
        /// Also a literal rather than a VPGUIConfig constant, so it stays 43 whatever the config
        /// values are.
        /// </summary>
        public int expected_width { get; set; } = 43;   // default width is 320px/7.42px(XGA) ~= 43
    }
}
