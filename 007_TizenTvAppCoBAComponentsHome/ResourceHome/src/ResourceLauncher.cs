/*
 * Maps launcher text and image enums to resource lookups through ResourceHelper.
 */
namespace Tizen.Tv.App.CoBA.Components.Home
{
    /// <summary>
    /// The texts and images of the home screen's launcher row (its tooltip, edit toast and sign-in tile).
    /// </summary>
    public static class ResourceLauncher
    {
        public enum TextType
        {
            TOOLTIP_MSG,
            MediaMenuToastPopup,
            LOGIN_TV_ACCOUNT,
            LOGIN_CLICK_TO_SIGN_IN
        }

        public enum ImageType
        {
            LAUNCHER_LIST_NORMAL,
            CELL_TV_ACCOUNT_FOCUSED,
            CELL_TV_ACCOUNT_FOCUSED_RTL
        }

        /// <summary>
        /// Indexed by the TextType value, so this order must match the enum: TOOLTIP_MSG is 0 and
        /// takes the first key. A TextType member without a key here makes Text throw
        /// IndexOutOfRangeException.
        /// </summary>
        private static readonly string[] keys =
        {
            "TV_SID_HOME_CCAUG_PRESS_BUTTON_LAUNCH_QUICK_SETTINGS",
            "TV_SID_HOME_CCJAN_EDIT_LIST_PRESS_HOLD_SELECT_BUTTON",
            "COM_TV_SID_HOME",
            "COM_STR_SETUP"
        };

        public static string Text(TextType type)
        {
            return ResourceHelper.Text(keys[(int)type]);
        }

        public static string Image(ImageType type)
        {
            // The image key is the enum member's name, for example LAUNCHER_LIST_NORMAL.
            return ResourceHelper.Image(type.ToString());
        }
    }
}
