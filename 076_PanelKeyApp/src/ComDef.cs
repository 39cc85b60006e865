/*
 * Shared string and integer constants: view (banner) names handed to view constructors, button
 * names compared against a button's Name, panel key names, and timeouts. The TIMEOUT_SEC values
 * are in seconds and are multiplied by 1000 where milliseconds are needed, as StartView does with
 * TIMEOUT_SEC_SHOW. Only TIMEOUT_MSEC_KEY_INTERVAL is already in milliseconds.
 */
namespace PanelKeyApp
{
    public static class ComDef
    {
        public const string BANNER_DEFAULT = "default";
        public const string BANNER_START = "start";
        public const string BANNER_ONEWAY = "oneway";
        public const string BANNER_FIVEWAY_CONTROL = "control";
        public const string BANNER_GUIDE = "guide";

        public const string POWER_BTN = "power";
        public const string CHANNEL_UP_BTN = "channelUp";
        public const string CHANNEL_DOWN_BTN = "channelDown";
        public const string VOLUME_UP_BTN = "volumeUp";
        public const string VOLUME_DOWN_BTN = "volumeDown";
        public const string SOURCE_BTN = "source";
        public const string HOME_BTN = "home";
        public const string SETTING_BTN = "settings";
        public const string RETURN_BTN = "return";

        public const string PANEL_ENTER = "XF86PanelEnter";
        public const string PANEL_EXIT = "XF86PanelExit";
        public const string PANEL_UP = "XF86PanelUp";
        public const string PANEL_DOWN = "XF86PanelDown";
        /// <summary>
        /// Left and right map to the Minus and Plus panel key names, not to names containing Left
        /// or Right.
        /// </summary>
        public const string PANEL_LEFT = "XF86PanelMinus";
        public const string PANEL_RIGHT = "XF86PanelPlus";

        public const int TIMEOUT_SEC_SHOW = 10;
        public const int TIMEOUT_SEC_TTS_SHOW = 20;
        public const int TIMEOUT_SEC_DEFAULT_WAIT = 15;
        public const int TIMEOUT_SEC_SWITCH_SOURCE = 2;
        public const int TIMEOUT_MSEC_KEY_INTERVAL = 250;
    }
}
