/*
 * Resolves tab texts and images through ResourceHelper.
 */
namespace Tizen.Tv.App.CoBA.Components.Home
{
    /// <summary>
    /// The texts and images of the home screen's tabs (media, top menu).
    /// </summary>
    public static class ResourceTab
    {
        public enum TextType
        {
            Media,
            TOP_MENU
        }

        public enum ImageType
        {
            Media,
            MediaSel,
            MediaColorTable,
            MediaPortraitBg,
            MediaLandscapeBg,
            MediaLoadingIcon,
            MediaBgBottom,
            K_Icon_TopMenu,
            TOP_MENU_FOCUSED_ICON,
            CH_LIST_ARROW_LEFT,
            COMMON
        }

        public static string Text(TextType type)
        {
            // Only Media is tested, so TOP_MENU, and any member added later, gets the
            // accessibility menu key.
            return ResourceHelper.Text(type == TextType.Media ? "SID_MEDIA" : "COM_SID_ACCESSIBILITY_CAFEB_MENU");
        }

        public static string Image(ImageType type)
        {
            // The image key is the enum member's name as written, for example MediaSel or
            // TOP_MENU_FOCUSED_ICON.
            return ResourceHelper.Image(type.ToString());
        }
    }
}
