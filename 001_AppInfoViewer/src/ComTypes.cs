/*
 * Fixed layout numbers and resource paths for the main panel and for a notification-center layout.
 * The panel is split vertically into title, list and info areas, and all three take the full
 * screen width. Static readonly fields initialize in textual order, so SCREEN_W and SCREEN_H are
 * set before the widths and heights derived from them.
 */
using Tizen.NUI;

using Tizen.TV.NUI.GraphicsProcessingUnit;
using Tizen.TV.NUI.Components;

namespace AppInfoViewer
{
    public static class ComData
    {
        public const string FONT_ONSCREENUI_300 = "QuavilorOneUI_300";
        public const string FONT_ONSCREENUI_400 = "QuavilorOneUI_400";
        public const string FONT_ONSCREENUI_600 = "QuavilorOneUI_600";

        public static readonly string ITEM_DIVLINE_IMAGE_PATH = ComDef.ResPath + "sn_devide_line01.png";
        public static readonly int SCREEN_W = 1800;
        public static readonly int SCREEN_H = 1050;
        public static readonly int TITLEAREA_W = SCREEN_W;
        public static readonly int TITLEAREA_H = 50;
        public static readonly int INFOAREA_W = SCREEN_W;
        public static readonly int INFOAREA_H = 210;
        public static readonly int LISTAREA_W = SCREEN_W;
        /// <summary>
        /// 1050 - 50 - 210 = 790 is the height left for the list; at LISTITEM_H of 40 this fits 19
        /// full rows (19 × 40 = 760), with 30 pixels spare.
        /// </summary>
        public static readonly int LISTAREA_H = SCREEN_H - TITLEAREA_H - INFOAREA_H;
        public static readonly int LISTITEM_W = SCREEN_W;
        public static readonly int LISTITEM_H = 40;
    }

    public static class NotificationCenterData
    {
        public const int SIZE_W = 585;
        public const int SIZE_H = 1035;
        /// <summary>
        /// TITLE_H + BODY_H = 107 + 928 = 1035, which equals SIZE_H, so the title and body together
        /// fill the full height.
        /// </summary>
        public const int TITLE_H = 107;
        public const int BODY_H = 928;
        public const int LIST_SCROLL_SHADOW_W = 585;
        public const int LIST_SCROLL_SHADOW_H = 36;
        /// <summary>
        /// The icon is square and matches the title height of 107.
        /// </summary>
        public const int ICON_SIZE_W = 107;
        public const int ICON_SIZE_H = 107;
        public const int BUTTON_RETURN_SIZE_W = 375;
        public const int BUTTON_RETURN_SIZE_H = 40;

        public static readonly string TITLE_SHADOW_PATH = ComDef.ResPath + "sn_title_shadow.png";
        public static readonly int TITLE_SHADOW_SIZE_H = 15;

        /// <summary>
        /// Each icon comes as a pair: a normal image (_n) and a focused image (_f).
        /// </summary>
        public static readonly string ICON_DELETE_NORMAL_PATH = ComDef.ResPath + "delete_icon_n.png";
        public static readonly string ICON_DELETE_FOCUSED_PATH = ComDef.ResPath + "delete_icon_f.png";
        public static readonly string ICON_SETTING_NORMAL_PATH = ComDef.ResPath + "setting_icon_n.png";
        public static readonly string ICON_SETTING_FOCUSED_PATH = ComDef.ResPath + "setting_icon_f.png";

        public static readonly string SCROLLBAR_IMAGE_PATH = ComDef.ResPath + "sn_title_line01.png";

        public static readonly string BADGE_IMAGE_PATH = ComDef.ResPath + "sn_list_title_badge.png";
    }
}
