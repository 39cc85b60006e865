/*
 * Holds preview fields and decides, through IsMenuOn, whether the menu is available on hotel or
 * B2B sets. IsMenuOn reads the lazily cached IsHotelTV and IsB2BTV flags, then the admin-mode
 * system key, then a vconf value. Any exception inside IsMenuOn makes it answer true, while the
 * two flag properties answer false when their own read fails.
 */
using System;
using Tizen.TV.Service.CoBA.Common;

namespace Tizen.Tv.App.CoBA.Components.Setting
{
	public class ResourceCommon
	{
		public string title = null;
		public string subtitle = null;
        public string focused_icon = null;
        public string unfocused_icon = null;
        public string focused_bg_icon = null;
        public string unfocused_bg_icon = null;
		public string type = null;
        public bool item_separator = false;
		public bool default_focus = false;
        public int select_loading_time = 0;
        /// <summary>
        /// Unset fields keep these defaults: null strings, false flags, a loading time of 0 and the
        /// mode "visible".
        /// </summary>
        public string select_loading_mode = "visible";
        /// <summary>
        /// Null means the value has not been read yet. A successful read is kept for later calls,
        /// while a read that throws leaves it null so the next access tries again.
        /// </summary>
        static int? isHotelTV;
        private static bool? isB2BTV;

        public static bool IsMenuOn()
        {
            try
            {
                // Sets that are neither hotel nor B2B always have the menu. On other sets, admin
                // mode alone is enough.
                if (false == IsHotelTV && false == IsB2BTV) return true;

                bool isAdminMode = Tizen.TV.System.Config.system_info.GetBoolean(Tizen.TV.System.Config.SystemInfoKeye.ADMINMODE);
                if (isAdminMode)
                {
                    return true;
                }
                else
                {
                    int hotelMenu;
                    // Without admin mode, the menu is available only when this vconf value is
                    // exactly 1.
                    Tizen.TV.System.Vconf.GetInt("memory/ephotel/hotelmenu/setting_admin_mode", out hotelMenu);
                    return hotelMenu == 1;
                }
            }
            catch (Exception)
            {
                return true;
            }
        }

        private static bool IsHotelTV
        {
            get
            {
                try
                {
                    if (null == isHotelTV)
                    {
                        // Only an EPHOTEL_MODE value of 1 counts as a hotel TV; any other value
                        // reads as false.
                        isHotelTV = Tizen.TV.System.Config.system_info.GetInt(Tizen.TV.System.Config.SystemInfoKeye.EPHOTEL_MODE);
                        FSLogger.InfoC("isHotelTV? : %d1", (int)isHotelTV);
                    }
                    return isHotelTV == 1;
                }
                catch (Exception e)
                {
                    FSLogger.Exception(e);
                }
                return false;
            }
        }

        public static bool IsB2BTV
        {
            get
            {
                try
                {
                    if (null == isB2BTV)
                    {
                        // The config flag is copied into the cache only after GetConfigBool
                        // returns, so an exception leaves the cache null.
                        FSConfigAdapter.GetInstance().GetConfigBool(FSConfigAdapter.BoolKey.IS_DEID_ON, out bool isB2B);
                        isB2BTV = isB2B;
                        FSLogger.InfoC("isB2BTV? : %s1", 9999999, 9999999, 9999999, 9999999, 9999999, isB2BTV.Value ? "T" : "F");
                    }
                    return isB2BTV.Value;
                }
                catch (Exception e)
                {
                    FSLogger.Exception(e);
                }
                return false;
            }
        }
	}
}
