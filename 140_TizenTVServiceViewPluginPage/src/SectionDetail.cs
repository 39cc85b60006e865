/*
 * Holds one section's item size, whose height default is the constant LayerDetail.content_height
 * also uses, plus a color preset name.
 */
namespace Tizen.TV.Service.ViewPlugin.Page
{
    public class SectionDetail
    {
        public string dummy_background_colorpreset { get; set; } = "CP_Plane220";           // for test GridView 
        public int item_height { get; set; } = VPGUIConfig.DEFAULT_CONTENT_HEIGHT;
        public int item_width { get; set; } = VPGUIConfig.DEFAULT_CONTENT_WIDTH;
    }
}
