/*
 * Presets the inherited LayerDetail fields for a list layer with fixed focus, a layer-level title
 * and offset scrolling; only the description type and layer style vary by caller.
 */
namespace Tizen.TV.Service.ViewPlugin.Page
{
    public class MediaBigContentLineDetail : LayerDetail
    {
        public MediaBigContentLineDetail(string descriptionType, string layerStyle)
        {
            this.group_divider = false;
            //layer information
            this.layer_height = 55;
            this.layer_colorchip = VPGUIConfig.DEFAULT_LAYER_COLORCHIP;
            //content view information under layer
            this.content_height = 36;
            this.title_height = 6;
            this.title_color_chip = VPGUIConfig.DEFAULT_TITLE_COLOR_CHIP;
            this.title_font_size = VPGUIConfig.DEFAULT_TITLE_FONT_SIZE;
            this.title_weight = VPGUIConfig.DEFAULT_TITLE_WEIGHT;
            this.title_type = "layer";
            this.layer_focus_type = "fixed";
            this.description_type = descriptionType;
            this.layer_type = "list";
            // Focused items scale to 1.2, above the 1.1 used for selected items.
            this.focused_scale = 1.2f;
            this.selected_scale = 1.1f;
            this.scroll_type = "offset";
            this.scroll_offset = 24;
            // Portrait mode uses its own scroll offset, 57 rather than 24.
            this.portrait_scroll_offset = 57;
            // The chained assignment gives both portrait gaps the same value, 6.
            this.portrait_reduce_top_gap = this.portrait_reduce_bottom_gap = 6;
            this.layer_style = layerStyle;
            //layer padding
            this.list_top_padding = 6; //Title padding
            this.item_gap = 2;
        }
    }
}
