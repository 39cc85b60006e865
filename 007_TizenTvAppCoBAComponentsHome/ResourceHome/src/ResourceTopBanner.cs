/*
 * Resolves top banner texts and images through ResourceHelper. Texts go through a dictionary from
 * TextType to a string key, and images use the ImageType member's name as the key.
 */
using System.Collections.Generic;

namespace Tizen.Tv.App.CoBA.Components.Home
{
    /// <summary>
    /// The texts and images of the home screen's top banner (its set-up and default tiles).
    /// </summary>
    public static class ResourceTopBanner
    {
        public enum TextType
        {
            TOP_BANNER_TITLE,
            TOP_BANNER_SUBTITLE,
            TOP_BANNER_BUTTON_TEXT_SETUP,
            TOP_BANNER_GUIDE_TEXT_SET_UP,
            TOP_BANNER_SUBTITLE_SUPPORT_SMARTHINGS,
            TOP_BANNER_SUBTITLE_SUPPORT_BIXBY,
            TOP_BANNER_SUBTITLE_SUPPORT_ALL,
            TOP_BANNER_SUBTITLE_SUPPORT_NONE_1,
            TOP_BANNER_SUBTITLE_SUPPORT_NONE_2,
            KP_MessageText_Home_CONT,
            KP_MessageText_Home_CONT_1
        }

        /// <summary>
        /// Each member name is itself the image key. The RTL_ members are separate entries, because
        /// Image does no direction switching of its own.
        /// </summary>
        public enum ImageType
        {
            TOP_BANNER_FOCUSED_BG_IMAGE,
            TOP_BANNER_SETTING_12_BY_5_BACKGROUND,
            TOP_BANNER_SETTING_4_BY_5_BACKGROUND,
            RTL_TOP_BANNER_FOCUSED_BG_IMAGE,
            RTL_TOP_BANNER_SETTING_12_BY_5_BACKGROUND,
            RTL_TOP_BANNER_SETTING_4_BY_5_BACKGROUND,
            KN_content_banner_bg_biztv,
            KP_content_banner_home_bg,
            KP_content_banner_home_bg_wide_off
        }

        /// <summary>
        /// Unlike ResourceLauncher's array, this map does not depend on enum order, but every
        /// TextType needs an entry or Text throws KeyNotFoundException. Different types may share a
        /// key: TOP_BANNER_BUTTON_TEXT_SETUP uses COM_STR_SETUP, the same key ResourceLauncher
        /// gives LOGIN_CLICK_TO_SIGN_IN.
        /// </summary>
        private static readonly Dictionary<TextType, string> keys = new Dictionary<TextType, string>
        {
            { TextType.TOP_BANNER_TITLE, "TV_SID_HOME_CBAUG_MAKE_YOUR_SCREEN_SMART" },
            { TextType.TOP_BANNER_SUBTITLE, "TV_SID_HOME_CBAUG_PLENTY_OF_SMART_SERVICE_AGREE_TNC" },
            { TextType.TOP_BANNER_BUTTON_TEXT_SETUP, "COM_STR_SETUP" },
            { TextType.TOP_BANNER_GUIDE_TEXT_SET_UP, "COM_TV_SID_EDEN_TERMS_AND_POLISH_SETUP" },
            { TextType.TOP_BANNER_SUBTITLE_SUPPORT_SMARTHINGS, "TV_SID_HOME_CBOCT_CONNECT_MULTIPLE_DEVICES_HOME_IOT_HUB" },
            { TextType.TOP_BANNER_SUBTITLE_SUPPORT_BIXBY, "TV_SID_HOME_CBOCT_SEARCH_CONTROL_SCREEN_EFFORTLESS_VA" },
            { TextType.TOP_BANNER_SUBTITLE_SUPPORT_ALL, "TV_SID_HOME_CBNOV_EVERYTHING_HERE_ENJOY_MSG" },
            { TextType.TOP_BANNER_SUBTITLE_SUPPORT_NONE_1, "TV_SID_HOME_CBOCT_DISCOVER_DIFF_APPS_SUCH_AS" },
            { TextType.TOP_BANNER_SUBTITLE_SUPPORT_NONE_2, "TV_SID_HOME_CBOCT_ENJOY_VARIOUS_CONTETN_FROM_FAVORITE_CONTETN" },
            { TextType.KP_MessageText_Home_CONT, "TV_SID_HOME_CBNOV_EXPLORE_FAVORITE_CONTENT_QUICKLY_EASILY" },
            { TextType.KP_MessageText_Home_CONT_1, "TV_SID_HOME_CBNOV_EVERYTHINGS_ORGANIZED_FOR_YOU_ABBR_IMG" }
        };

        public static string Text(TextType type)
        {
            // The map is static and built once when the class is first used. Text only reads it
            // through the indexer.
            return ResourceHelper.Text(keys[type]);
        }

        public static string Image(ImageType type)
        {
            return ResourceHelper.Image(type.ToString());
        }
    }
}
