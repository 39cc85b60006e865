/*
 * Fixed integer layout measures for notification banners, grouped by banner variant (basic, icon,
 * rich, progress) plus shared title, description and button sizes. Several widths come from one
 * private common width, so changing it moves all of them together.
 */
using Tizen.Applications.Notifications;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.NUI.Constants;

namespace Com.Quavilor.TV.NotificationApp
{
    /// <summary>
    /// Placement choice for a banner, declared next to the measures but not referenced by them.
    /// </summary>
    public enum BannerDisplayLocation { Center, TopRight }
    public static class BannerData
    {
        /// <summary>
        /// Shared width of 345, reused for the rich thumbnail, progress bar, title, description and
        /// button widths.
        /// </summary>
        private const int COMPONENT_COMMOM_SIZE_W = 345;

        public const int BUTTON_VIEWALL_SIZE_W = 554;
        public const int BUTTON_VIEWALL_SIZE_H = 46;
        public const int BUTTON_VIEWALL_MARGIN = 12;

        /// <summary>
        /// Divider width equals the full banner width SIZE_W; both are 585.
        /// </summary>
        public const int ITEM_DIVLINE_SIZE_W = 585;
        public const int ITEM_DIVLINE_SIZE_H = 2;

        public const int BANNER_ICON1_POSITION_X = 23;
        public const int BANNER_ICON_POSITION_Y = 20;
        public const int BANNER_ICON1_SIZE_W = 163;
        public const int BANNER_ICON1_SIZE_H = 136;
        public const int BASICBANNER_ICON1_RIGHT_MARGIN = 20;
        public const int BASICBANNER_TITLE_POS_Y = 12;

        public const int ICONBANNER_TITLE_POSITION_Y = 33;
        public const int ICONBANNER_ICON_RIGHT_MARGIN = 20;
        public const int ICONBANNER_ICON_TOP_MARGIN = 20;

        public const int RICHBANNER_DESC_BUTTONGAP = 20;
        public const int RICHBANNER_THUMBNAIL_SIZE_W = COMPONENT_COMMOM_SIZE_W;
        public const int RICHBANNER_THUMBNAIL_SIZE_H = 196;
        public const int RICHBANNER_THUMBNAIL_TITLEGAP = 12;

        public const int PROGRESSBANNER_TITLE_POS_Y = 12;
        public const int PROGRESSBANNER_SUBTEXT_LINE_SIZE_H = 30;
        public const int PROGRESSBANNER_PROGRESSBAR_TOP_MARGIN = 15;
        public const int PROGRESSBANNER_SUBTEXT_AND_PROGRESSBAR_GAP = 6;
        public const int PROGRESSBANNER_SUBTEXT_AND_BUTTTON_GAP = 10;
        public const int PROGRESSBANNER_PROGRESSBAR_SIZE_W = COMPONENT_COMMOM_SIZE_W;
        public const int PROGRESSBANNER_PROGRESSBAR_SIZE_H = 3;


        /// <summary>
        /// Same 163 by 136 size as BANNER_ICON1_SIZE_W/H, but a separate constant, so changing one
        /// leaves the other as is.
        /// </summary>
        public const int ICON_2_W = 163;
        public const int ICON_2_H = 136;

        public const int TITLE_SIZE_W = COMPONENT_COMMOM_SIZE_W;
        public const int TITLE_SIZE_H = 36;
        /// <summary>
        /// Follows the icon column: 23 icon X + 163 icon width + 20 right margin = 206. The
        /// 345-wide title then ends at 551, which leaves 34 inside the 585 banner.
        /// </summary>
        public const int TITLE_POS_X = 206;

        public const int DESCRIPTION_SIZE_W = COMPONENT_COMMOM_SIZE_W;
        public const int DESCRIPTION_SIZE_H = 36;
        public const int DESCRIPTION_LINESPACING = 0;

        public const int BUTTON_SIZE_W = COMPONENT_COMMOM_SIZE_W;
        public const int BUTTON_SIZE_H = 44;
        public const int BUTTON_GAP = 5;
        public const int BUTTON_MARGIN_DESCRIPTION = 22;

        public const int SIZE_W = 585;
        public const int BANNER_ONELINETEXT_GAP = 24;
    }
}
