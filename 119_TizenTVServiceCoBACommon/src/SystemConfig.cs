/*
 * Translates adapter-level keys of three types (bool, int, string) into SystemInfoKeye identifiers
 * and reads the matching values through system_info. The constructor fills three lookup
 * dictionaries once. Each getter first checks its dictionary. If the key is not mapped, it logs
 * the key and returns false with a default out value. Otherwise it reads the value from
 * system_info on every call, logs it and returns true.
 */
using System.Collections.Generic;
using Tizen.TV.System.Config;

namespace Tizen.TV.Service.CoBA.Common
{
    /// <summary>
    /// @brief Reads system configuration values mapped from adapter keys
    /// </summary>
#pragma warning disable CS0649
    internal sealed class SystemConfig
    {
        // BOOL TYPE KEY
        private Dictionary<FSConfigAdapter.BoolKey, SystemInfoKeye> systemBoolKey = null;
        // INTEGER TYPE KEY
        private Dictionary<FSConfigAdapter.IntKey, SystemInfoKeye> systemIntKey = null;
        // STRING TYPE KEY
        private Dictionary<FSConfigAdapter.StrKey, SystemInfoKeye> systemStrKey = null;

        /// <summary>
        /// All three maps must exist before any getter runs, because the getters dereference the
        /// dictionaries without a null check; building them here guarantees that.
        /// </summary>
        public SystemConfig()
        {
            InitializeBoolKey();
            InitializeIntKey();
            InitializeStrKey();
        }
        /// <summary>
        /// The return value reports whether the key is mapped, not the setting itself. An unmapped
        /// BoolKey gives false with value false. A mapped key whose setting is off gives true with
        /// value false, so callers must check both.
        /// </summary>
        public bool GetConfigBool(FSConfigAdapter.BoolKey key, out bool value)
        {
            // The out parameter must be assigned on every path, and false is what callers see when
            // the key is unmapped.
            value = false;
            if (!this.systemBoolKey.ContainsKey(key))
            {
                FSLogger.DebugC("Can't find the systemBoolKey: %s1", s1: FSLogger.GetEnumName(key));
                return false;
            }
            else
            {
                // The dictionary is indexed again here and in the log call below; this cannot
                // throw because ContainsKey was checked just before.
                value = system_info.GetBoolean(systemBoolKey[key]);
                FSLogger.DebugC("GetConfigBool key: %s1 / value: %s2",
                                s1: FSLogger.GetEnumName(systemBoolKey[key]),
                                s2: value ? "T" : "F");
                return true;
            }
        }
        /// <summary>
        /// Follows the same pattern as GetConfigBool. An unmapped IntKey returns false with value
        /// 0, so a real setting of 0 can only be told apart by the return value.
        /// </summary>
        public bool GetConfigInt(FSConfigAdapter.IntKey key, out int value)
        {
            value = 0;
            if (!this.systemIntKey.ContainsKey(key))
            {
                FSLogger.DebugC("Can't find the systemIntKey: %s1", s1: FSLogger.GetEnumName(key));
                return false;
            }
            else
            {
                // The value is read from system_info on each call rather than stored in this
                // class, so a change in the setting shows up on the next call.
                value = system_info.GetInt(systemIntKey[key]);
                FSLogger.DebugC("GetConfigInt key: %s1 / value: %d1",
                                s1: FSLogger.GetEnumName(systemIntKey[key]),
                                d1: value);
                return true;
            }
        }
        /// <summary>
        /// Follows the same pattern with an empty string as the default. An empty value with a true
        /// return means the mapped setting itself is empty.
        /// </summary>
        public bool GetConfigStr(FSConfigAdapter.StrKey key, out string value)
        {
            value = "";
            if (!this.systemStrKey.ContainsKey(key))
            {
                FSLogger.DebugC("Can't find the systemStrKey: %s1", s1: FSLogger.GetEnumName(key));
                return false;
            }
            else
            {
                value = system_info.GetString(systemStrKey[key]);
                FSLogger.DebugC("GetConfigStr key: %s1 / value: %s2",
                                s1: FSLogger.GetEnumName(systemStrKey[key]),
                                s2: value);
                return true;
            }
        }


        /// <summary>
        /// The null check makes this method run only once per instance. Dictionary.Add throws on a
        /// duplicate key, so each BoolKey may appear in only one Add call below.
        /// </summary>
        private void InitializeBoolKey()
        {
            if (this.systemBoolKey != null)
                return;

            this.systemBoolKey = new Dictionary<FSConfigAdapter.BoolKey, SystemInfoKeye>();
            this.systemBoolKey.Add(FSConfigAdapter.BoolKey.HotelDataReset, SystemInfoKeye.hotemode_p_join_ln_power);

            this.systemBoolKey.Add(FSConfigAdapter.BoolKey.HotelMenuDisplay, SystemInfoKeye.hotelmode_menu_display);
            this.systemBoolKey.Add(FSConfigAdapter.BoolKey.AppsDownloadable, SystemInfoKeye.hotelmode_def_downloadable_app_block);
            this.systemBoolKey.Add(FSConfigAdapter.BoolKey.UsbEnable, SystemInfoKeye.usb_enable);
            this.systemBoolKey.Add(FSConfigAdapter.BoolKey.HotelAmbientEditable, SystemInfoKeye.hotemode_editable_ambient);
            this.systemBoolKey.Add(FSConfigAdapter.BoolKey.HotelClockTimerType, SystemInfoKeye.hotemode_time_display_type);
            this.systemBoolKey.Add(FSConfigAdapter.BoolKey.HotelGenreTVOnOff, SystemInfoKeye.hotelmode_category_select);
            this.systemBoolKey.Add(FSConfigAdapter.BoolKey.HotelSecurityModeHdmiEnable, SystemInfoKeye.hotelmode_security_mode_hdmi_enable);
            this.systemBoolKey.Add(FSConfigAdapter.BoolKey.HotelPictureMenuLock, SystemInfoKeye.hotelmode_picture_menu_locker);
        }
        /// <summary>
        /// Uses the same once-only guard as the bool map; an IntKey missing from this list makes
        /// GetConfigInt return false for it.
        /// </summary>
        private void InitializeIntKey()
        {
            if (this.systemIntKey != null)
                return;

            this.systemIntKey = new Dictionary<FSConfigAdapter.IntKey, SystemInfoKeye>();
            this.systemIntKey.Add(FSConfigAdapter.IntKey.InfoLinkServerType, SystemInfoKeye.stope_438_support_tuners);

            this.systemIntKey.Add(FSConfigAdapter.IntKey.RegionKind, SystemInfoKeye.stope_438_region_kind);
            this.systemIntKey.Add(FSConfigAdapter.IntKey.NumberOfTuner, SystemInfoKeye.signal_tuner);
            this.systemIntKey.Add(FSConfigAdapter.IntKey.NumberOfDtv, SystemInfoKeye.signal_dtv);
            this.systemIntKey.Add(FSConfigAdapter.IntKey.NumberOfAtv, SystemInfoKeye.signal_atv);

            this.systemIntKey.Add(FSConfigAdapter.IntKey.ErrorPopupOnOff, SystemInfoKeye.file_info_error_popup);

            this.systemIntKey.Add(FSConfigAdapter.IntKey.RegionKindEnum, SystemInfoKeye.stope_285_region_kind);
            this.systemIntKey.Add(FSConfigAdapter.IntKey.VirtualChannelSupport, SystemInfoKeye.virtual_channel_support);
            this.systemIntKey.Add(FSConfigAdapter.IntKey.NumberOfDisplay, SystemInfoKeye.number_of_display);
            this.systemIntKey.Add(FSConfigAdapter.IntKey.PlatformSmartType, SystemInfoKeye.platform_smart_type);
            this.systemIntKey.Add(FSConfigAdapter.IntKey.GameMode, SystemInfoKeye.game_mode);
            this.systemIntKey.Add(FSConfigAdapter.IntKey.DtvType, SystemInfoKeye.hotelmode_dtv_type);
            this.systemIntKey.Add(FSConfigAdapter.IntKey.NumberOfHdmi, SystemInfoKeye.hotelmode_hdmi_input_source_count);
            this.systemIntKey.Add(FSConfigAdapter.IntKey.HotelMode, SystemInfoKeye.system_hotel_mode);
            // Adding a new IntKey needs one more Add line here; listing the same adapter key twice
            // would throw when the class is constructed.
            this.systemIntKey.Add(FSConfigAdapter.IntKey.DOWNLOAD_APPLICATIONS_SUPPORT, SystemInfoKeye.SystemInfoKeyAppsDownloadable);
        }
        /// <summary>
        /// Builds the string map with the same guard; only the keys added here are readable through
        /// GetConfigStr.
        /// </summary>
        private void InitializeStrKey()
        {
            if (this.systemStrKey != null)
                return;

            this.systemStrKey = new Dictionary<FSConfigAdapter.StrKey, SystemInfoKeye>();
            this.systemStrKey.Add(FSConfigAdapter.StrKey.LocalSet, SystemInfoKeye.localset);

            this.systemStrKey.Add(FSConfigAdapter.StrKey.SwVersion, SystemInfoKeye.stope_438_sw_version);
            this.systemStrKey.Add(FSConfigAdapter.StrKey.SwVersionModel, SystemInfoKeye.stope_438_sw_version_model);
            this.systemStrKey.Add(FSConfigAdapter.StrKey.BuildString, SystemInfoKeye.tcpclient_f_build_string);
            // Any StrKey not listed above falls through to the unmapped branch of GetConfigStr and
            // returns an empty string.
            this.systemStrKey.Add(FSConfigAdapter.StrKey.TizenVersion, SystemInfoKeye.tizen_version);
        }
    }
}
