/*
 * Configures a LayerDetail with fixed field values set in the constructor after base() runs, so
 * they replace any value the base gave them.
 */
namespace Tizen.TV.Service.ViewPlugin.Page
{
    public class SystemTopMenuLineDetail : LayerDetail
    {
        public SystemTopMenuLineDetail() : base()
        {
            group_divider = false;
            layer_height = 21;
            content_height = 9;
            // Title height is zero, matching the zero title gap and the "none" title type.
            title_height = 0;
            title_type = "none";
            layer_focus_type = "lastposition";
            description_type = "off";
            layer_type = "systemcommonlist";
            // Both scales stay at 1.0, unlike the 1.2 and 1.1 used by PartialUILineDetail01.
            focused_scale = 1.0f;
            selected_scale = 1.0f;
            layer_style = "systemtopmenu";
            list_top_padding = 6;
            list_left_padding = 9;
            item_gap = 8;
            title_gap = 0;
            expected_width = 9;
        }
    }
}
