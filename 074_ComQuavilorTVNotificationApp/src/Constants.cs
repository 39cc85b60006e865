/*
 * Shared constants for the app: an instance lifecycle enum, layout measures for the notification
 * center panel and the setting popup, screen-state and notification-type strings, timeouts and
 * sentinel codes. The return button size is taken from BannerData, so it changes with the banner
 * button.
 */
using Com.Quavilor.TV.NotificationApp.UI;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.TV.FLUX;
using Com.Quavilor.TV.NotificationApp.Common;

namespace Com.Quavilor.TV.NotificationApp
{
    /// <summary>
    /// Destroyed is pinned to 0, so Created is 1 and a default-initialised value reads as
    /// Destroyed.
    /// </summary>
    public enum InstanceState { Destroyed = 0, Created }
    public static class NotificationCenterData
    {
        public const int NPATCH_OFFSET = 20;

        public const int SIZE_W = 585;

        public const int SIZE_H = 864;
        public const int TITLE_H = 107;
        public const int BODY_H = 928;

        public const int LIST_SCROLL_SHADOW_W = SIZE_W;
        public const int LIST_SCROLL_SHADOW_H = 36;

        public const int ICON_SIZE_W = 107;
        public const int ICON_SIZE_H = 126;

        /// <summary>
        /// Reuses the banner button size, 345 by 44.
        /// </summary>
        public const int BUTTON_RETURN_SIZE_W = BannerData.BUTTON_SIZE_W;
        public const int BUTTON_RETURN_SIZE_H = BannerData.BUTTON_SIZE_H;

        /// <summary>
        /// 60 * 1000 = 60000 milliseconds, the same span as TIMEOUT_SEC_USERRQ given in seconds.
        /// </summary>
        public const int TIMEOUT_MS = 60 * 1000;
        /// <summary>
        /// Badge X 20 + badge width 54 + gap 4 = 78, so with a badge the text starts right after
        /// it.
        /// </summary>
        public const int TITLE_TEXT_POS_X_WITH_BADGE = 78;
        public const int TITLE_TEXT_POS_X_WITHOUT_BADGE = 43;
        public const int TITLE_BADGE_POS_X = 20;
        public const int TITLE_BADGE_SIZE_W = 54;
        public const int TITLE_BADGE_GAP_WITH_TITLETEXT = 4;

        public const int TITLE_SHADOW_SIZE_H = 15;
    }

    public static class BixbyDefine
    {
        /// <summary>
        /// Identifier strings that differ only in their numeric suffix, paired as allow and release
        /// entries for all notifications and for a single service.
        /// </summary>
        public const string ALLOW_ALL_NOTI_6 = "TVNotificationCenterApp_6";
        public const string RELEASE_ALL_NOTI_7 = "TVNotificationCenterApp_7";
        public const string ALLOW_SERVICE_NOTI_16 = "TVNotificationCenterApp_16";
        public const string RELEASE_SERVICE_NOTI_17 = "TVNotificationCenterApp_17";
    }

    public static class ComDef
    {
        public const string SCREEN_STATE_NOTI_CENTER = "NotiCenterHome";
        public const string SCREEN_STATE_SETTING = "NotiCenterSetting";
        public const string SCREEN_STATE_INFORMATION = "Information";
        public const string SCREEN_STATE_BANNER = "Banner";

        public const string NOTIFICATION_TYPE_USERREQ = "user_requested";
        public const string NOTIFICATION_TYPE_SYSTEM = "system";
        public const string NOTIFICATION_TYPE_APP = "app";

        public const string KEY_EXPIRED_NOTIFICATION = "expired_notification";

        public const int TIMEOUT_SEC_USERRQ = 60;
        public const int TIMEOUT_SEC_SYSTEM_AND_APP = 10;

        public const int MAX_NOTIFICAITON_COUNT = 99;

        /// <summary>
        /// NOT_FOUND and DELETED share -1, so a caller cannot tell them apart by value; UNDEFINED
        /// uses -99 to stay distinct from both.
        /// </summary>
        public const int UNDEFINED = -99;
        public const int NOT_FOUND = -1;
        public const int DELETED = -1;

        public const int SSO_LOGIN_SUCCESS = 0;
        public const int SSO_LOGIN_FAIL = -1;
    }

    public static class PopupData
    {
        public const string POPUP_STYLE_NAME = "C_PopupBasic_WhiteBottom";
        public const int TIMEOUT_MS = 60 * 1000;
        public const int BASICPOPUP_PRINCIPLE_GAP = 24;

        public const int SETTING_POPUP_SIZE_W = 1384;
        public const int SETTING_POPUP_SIZE_H = 713;
        /// <summary>
        /// 85 lower than the full 713 height, for the popup without the 77-high sound area.
        /// </summary>
        public const int SETTING_POPUP_SIZE_H_WITHOUT_SOUNDAREA = 628;

        public const int SETTING_OBJECT_START_POS_X = 28;

        public const int SETTING_SOUNDAREA_SIZE_W = 1280;
        public const int SETTING_SOUNDAREA_SIZE_H = 77;
        public const int SETTING_SOUNDAREA_POSITION_X = 52;
        public const int SETTING_SOUNDAREA_POSITION_Y = 134;
        public const int SETTING_SERVICEAREA_SIZEAREA_W = 1280;
        public const int SETTING_SERVICEAREA_SIZEAREA_H = 353;
        public const int SETTING_SERVICEAREA_POSITION_X = 52;
        /// <summary>
        /// Starts 18 below the sound area's bottom edge (134 + 77 = 211) and shares its X of 52.
        /// </summary>
        public const int SETTING_SERVICEAREA_POSITION_Y = 229;
        public const int SETTING_IMAGE_ITEM_SIZE_W = 134;
        public const int SETTING_IMAGE_ITEM_SIZE_H = 194;
        public const int SETTING_SERVICE_LIST_SIZE_W = 1260;
        /// <summary>
        /// Exactly as tall as one 194-high image item, so the list shows a single row.
        /// </summary>
        public const int SETTING_SERVICE_LIST_SIZE_H = SETTING_IMAGE_ITEM_SIZE_H;
    }
}
