/*
 * Configures a LayerDetail by assigning fixed values to its inherited fields in the constructor,
 * which runs after the base constructor, so each value here replaces whatever the base gave it.
 */
namespace Tizen.TV.Service.ViewPlugin.Page
{
    public class PartialUILineDetail01 : LayerDetail
    {
        public PartialUILineDetail01() : base()
        {
            group_divider = true;
            layer_height = 43;
            content_height = 26;
            title_height = 6;
            title_type = "group";
            layer_colorchip = "CC_BG200";
            layer_focus_type = "lastposition";
            description_type = "off";
            layer_type = "partialuilist";
            // The focused scale of 1.2 is larger than the selected scale of 1.1 set next.
            focused_scale = 1.2f;
            selected_scale = 1.1f;
            layer_style = "partialuilist01";
            list_top_padding = 2;
            list_left_padding = 9;
            title_gap = 2;
            group_gap = 5;
            expected_width = 32;
        }
    }
}
