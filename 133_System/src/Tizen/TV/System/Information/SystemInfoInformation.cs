using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace Tizen.TV.System.Information
{
    /// <summary>
    ///  Represents the runtime information keys.
    ///  These keys are used to retrieve the specific system information.
    ///
    ///  More detailed explanations of runtime_info.h
    /// </summary>
    public enum RuntimeInfoKeyE
    {
        /// Language setting
        RUNTIME_INFO_KEY_LANGUAGE = 1,
        /// Bluetooth status
        RUNTIME_INFO_KEY_BLUETOOTH_ENABLED = 2,
        /// Wi-Fi hotspot status\n
        RUNTIME_INFO_KEY_WIFI_HOTSPOT_ENABLED = 3,
        /// Bluetooth tethering status\n
        RUNTIME_INFO_KEY_BLUETOOTH_TETHERING_ENABLED = 4,
        /// USB Tethering status\n
        RUNTIME_INFO_KEY_USB_TETHERING_ENABLED = 5,
        /// Packet data status\n
        RUNTIME_INFO_KEY_PACKET_DATA_ENABLED = 9,
        /// Data roaming status\n
        RUNTIME_INFO_KEY_DATA_ROAMING_ENABLED = 10,
        /// Vibration status\n
        RUNTIME_INFO_KEY_VIBRATION_ENABLED = 12,
        /// Audio jack connected status for supporting only 3-pole earphone\n
        RUNTIME_INFO_KEY_AUDIO_JACK_CONNECTED = 17,
        /// GPS status\n
        RUNTIME_INFO_KEY_GPS_STATUS = 18,
        /// Battery charging status\n
        RUNTIME_INFO_KEY_BATTERY_IS_CHARGING = 19,
        /// TV out status\n
        RUNTIME_INFO_KEY_TV_OUT_CONNECTED = 20,
        /// Audio jack status supporting both 3-pole and 4-pole earphone
        RUNTIME_INFO_KEY_AUDIO_JACK_STATUS = 21,
        /// PC USB cable connected status\n
        RUNTIME_INFO_KEY_USB_CONNECTED = 23,
        /// Charger connected status\n
        RUNTIME_INFO_KEY_CHARGER_CONNECTED = 24,
        /// Screen orientation setting status (auto rotation)\n
        RUNTIME_INFO_KEY_AUTO_ROTATION_ENABLED = 26,

        /// Preferred Language setting
        RUNTIME_INFO_KEY_BROADCASTING_PREFFERED_LANGUAGE = 10001,
        /// Locked program rating
        RUNTIME_INFO_KEY_BROADCASTING_PROGRAM_RATING_LOCK = 10002,
        /// System Menu Language setting
        RUNTIME_INFO_KEY_SYSTEM_MENU_LANGUAGE = 10003,
        /// System Clock Mode setting
        RUNTIME_INFO_KEY_SYSTEM_CLOCK_MODE = 10004,
        /// System No Signal Power Off setting
        RUNTIME_INFO_KEY_SYSTEM_NO_SIGNAL_POWER_OFF = 10005,
        /// System Auto Power Off setting
        RUNTIME_INFO_KEY_SYSTEM_AUTO_POWER_OFF = 10006,
        /// System Auto Protection Time setting
        RUNTIME_INFO_KEY_SYSTEM_AUTO_PROTECTION_TIME = 10007,
        /// System Change PIN code setting
        RUNTIME_INFO_KEY_SYSTEM_CHANGE_PIN = 10008,
        /// System Panel Lock setting
        RUNTIME_INFO_KEY_SYSTEM_PANEL_LOCK = 10009,
        /// System Use Mode setting
        RUNTIME_INFO_KEY_SYSTEM_USE_MODE = 10010,
        /// Main Volume Level
        RUNTIME_INFO_KEY_MAIN_VOLUME_LEVEL = 10011,
        /// Tv rating setting for Y
        RUNTIME_INFO_KEY_TV_RATING_Y = 10012,
        /// Tv rating setting for Y7
        RUNTIME_INFO_KEY_TV_RATING_Y7 = 10013,
        /// Tv rating setting for G
        RUNTIME_INFO_KEY_TV_RATING_G = 10014,
        /// Tv rating setting for PG
        RUNTIME_INFO_KEY_TV_RATING_PG = 10015,
        /// Tv rating setting for 14
        RUNTIME_INFO_KEY_TV_RATING_14 = 10016,
        /// Tv rating setting for MA
        RUNTIME_INFO_KEY_TV_RATING_MA = 10017,
        /// Tv rating setting for MOVIE
        RUNTIME_INFO_KEY_TV_RATING_MOVIE = 10018,
        /// Tv rating setting for CA English
        RUNTIME_INFO_KEY_TV_RATING_CA_ENG = 10019,
        /// Tv rating setting for CA French
        RUNTIME_INFO_KEY_TV_RATING_CA_FR = 10020,
        /// WireLess IP
        RUNTIME_INFO_KEY_WIRELESS_IP = 10021,
        /// Wired IP
        RUNTIME_INFO_KEY_WIRDE_IP = 10022,
        /// Network type
        RUNTIME_INFO_KEY_NETWORK_TYPE = 10023,
        /// First boot flag
        RUNTIME_INFO_KEY_FIRST_BOOT = 10024,
        /// Need setup wizard flag
        RUNTIME_INFO_KEY_NEED_SETUP_WIZARD = 10025,
        /// Factory arc
        RUNTIME_INFO_KEY_FACTORY_ARC = 10026,
        /// Prgram rating lock dvb setting
        RUNTIME_INFO_KEY_PROGRAM_RATING_LOCK_DVB = 10027,
        /// Boot-InstantOn setting
        RUNTIME_INFO_KEY_BOOT_INSTANT_ON = 10028,
        /// Country code for Communication Service Support File
        RUNTIME_INFO_KEY_COMSS_COUNTRYCODE = 10029,
        /// Model ID for Communication Service Support File
        RUNTIME_INFO_KEY_COMSS_MODELID = 10030,
        /// Timezone Mode
        RUNTIME_INFO_KEY_TIMEZONEMODE = 10031,
        /// DUID for Communication Service Support File
        RUNTIME_INFO_KEY_COMSS_DUID = 10032,
        /// MovieRatingNR field for Communication Service Support File
        RUNTIME_INFO_KEY_PROGRAM_RATING_LOCK_MOVIE_RATING_NR = 10033,
        /// Antenna connection type of satellite tuner
        RUNTIME_INFO_KEY_SATELLITE_ANTCONNECTION_TYPE = 10034,
        /// WAS(Weblink) application signed ID on TV ownership
        RUNTIME_INFO_KEY_WAS_ISP_APP_ID = 10035,
        /// FRC3d error count related to POD EOU event
        RUNTIME_INFO_KEY_TV_FACTORY_FRC3D_ER_COUNT = 10036,
        /// FAN error count occured after BOOT
        RUNTIME_INFO_KEY_TV_FAN_ERROR_COUNT = 10037,
        /// TV region value
        RUNTIME_INFO_KEY_REGION = 10038,
        /// WiFi status
        RUNTIME_INFO_KEY_WIFI_STATUS = 10039,
    }

    /// <summary>
    /// Wi-Fi status
    /// </summary>
    public enum RuntimeInfoWifiStatusE
    {
        /// Wi-Fi device is disabled
        RUNTIME_INFO_WIFI_STATUS_DISABLED = 0,
        /// Wi-Fi device is enabled but not connected
        RUNTIME_INFO_WIFI_STATUS_UNCONNECTED = 1,
        /// Wi-Fi device is connected
        RUNTIME_INFO_WIFI_STATUS_CONNECTED = 2
    }

    /// <summary>
    /// GPS status
    /// </summary>
    public enum RuntimeInfoGpsStatusE
    {
        /// GPS device is disabled
        RUNTIME_INFO_GPS_STATUS_DISABLED = 0,
        /// GPS device is enabled but not connected
        RUNTIME_INFO_GPS_STATUS_SEARCHING = 1,
        /// GPS device is connected
        RUNTIME_INFO_GPS_STATUS_CONNECTED = 2
    }

    /// <summary>
    /// Audio jack status
    /// </summary>
    public enum RuntimeInfoAudioJackStatusE
    {
        /// Audio jack is disconnected
        RUNTIME_INFO_AUDIO_JACK_STATUS_UNCONNECTED = 0,
        /// 3-pole earphone is connected
        RUNTIME_INFO_AUDIO_JACK_STATUS_CONNECTED_3WIRE = 1,
        /// 4-pole earphone is connected
        RUNTIME_INFO_AUDIO_JACK_STATUS_CONNECTED_4WIRE = 2
    }

    /// <summary>
    /// The first day of the week
    /// </summary>
    public enum RuntimeInfoFirstDayOfWeekE
    {
        /// Sunday is first day of the week
        RUNTIME_INFO_FIRST_DAY_OF_WEEK_SUNDAY = 0,
        /// Monday is first day of the week
        RUNTIME_INFO_FIRST_DAY_OF_WEEK_MONDAY = 1,
        /// Tuesday is first day of the week
        RUNTIME_INFO_FIRST_DAY_OF_WEEK_TUESDAY = 2,
        /// Wednesday is first day of the week
        RUNTIME_INFO_FIRST_DAY_OF_WEEK_WEDNESDAY = 3,
        /// Thursday is first day of the week
        RUNTIME_INFO_FIRST_DAY_OF_WEEK_THURSDAY = 4,
        /// Friday is first day of the week
        RUNTIME_INFO_FIRST_DAY_OF_WEEK_FRIDAY = 5,
        /// Saturday is first day of the week
        RUNTIME_INFO_FIRST_DAY_OF_WEEK_SATURDAY = 6
    }

    /// <summary>
    ///  Runtime information error codes
    /// </summary>
    public enum RuntimeInfoErrorE
    {
        /// Successful
        RUNTIME_INFO_ERROR_NONE = 0,
        /// Invalid parameter
        RUNTIME_INFO_ERROR_INVALID_PARAMETER = -22,
        /// Out of memory
        RUNTIME_INFO_ERROR_OUT_OF_MEMORY = -12,
        /// I/O error
        RUNTIME_INFO_ERROR_IO_ERROR = -5,
        /// D-Bus error
        RUNTIME_INFO_ERROR_REMOTE_IO = -121,
        /// Permission denied
        RUNTIME_INFO_ERROR_PERMISSION_DENIED = -13,
        /// Not supported
        RUNTIME_INFO_ERROR_NOT_SUPPORTED = unchecked((int)(0xC0000000 | 2)),
    }

    /// <summary>
    ///  Runtime information changed callback.
    /// </summary>
    /// <param name="key">The specified key for which the value is changed</param>
    /// <param name="user_data">The user data passed to runtime_info_set_changed_cb()</param>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate void RuntimeInfoChangedCb(RuntimeInfoKeyE key, IntPtr user_data);

    /// <summary>
    /// Explicit layout must match the native struct byte for byte: five 4-byte ints at offsets 0 to
    /// 16 make 20 bytes. Changing a type or offset misreads memory.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 20)]
    [Description("@So : libcapi-system-runtime-info.so.0@Function : get_size_of_runtime_memory_info_s")]
    public class RuntimeMemoryInfoS
    {
        [FieldOffset(0)]
        public int total;
        [FieldOffset(4)]
        public int used;
        [FieldOffset(8)]
        public int free;
        [FieldOffset(12)]
        public int cache;
        [FieldOffset(16)]
        public int swap;
    }

    /// <summary>
    /// Four 8-byte doubles at offsets 0, 8, 16 and 24 give Size = 32.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 32)]
    [Description("@So : libcapi-system-runtime-info.so.0@Function : get_size_of_runtime_cpu_usage_s")]
    public class RuntimeCpuUsageS
    {
        [FieldOffset(0)]
        public double user;
        [FieldOffset(8)]
        public double system;
        [FieldOffset(16)]
        public double nice;
        [FieldOffset(24)]
        public double iowait;
    }

    /// <summary>
    /// Seven 4-byte ints at offsets 0 to 24 give Size = 28; fields must stay in this order.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 28)]
    [Description("@So : libcapi-system-runtime-info.so.0@Function : get_size_of_process_memory_info_s")]
    public struct ProcessMemoryInfoS
    {
        [FieldOffset(0)]
        public int vsz;
        [FieldOffset(4)]
        public int rss;
        [FieldOffset(8)]
        public int pss;
        [FieldOffset(12)]
        public int shared_clean;
        [FieldOffset(16)]
        public int shared_dirty;
        [FieldOffset(20)]
        public int private_clean;
        [FieldOffset(24)]
        public int private_dirty;
    }

    /// <summary>
    /// Two 4-byte ints give Size = 8.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 8)]
    [Description("@So : libcapi-system-runtime-info.so.0@Function : get_size_of_process_cpu_usage_s")]
    public struct ProcessCpuUsageS
    {
        [FieldOffset(0)]
        public int utime;
        [FieldOffset(4)]
        public int stime;
    }

    /// <summary>
    /// SystemSettings Country 
    /// </summary>
    public enum SystemSettingsCountry
    {
        /// <summary>
        /// Min and USA share 0, so a range check that starts at Min includes USA, and ToString on 0
        /// can return either name.
        /// </summary>
        Min = 0,
        USA = 0,
        Panama = 1,
        KOR = 2,
        SPA = 3,
        FRA = 4,
        JPN = 5,
        EU = 6,
        UK = 7,
        Germany = 8,
        Italy = 9,
        Sweden = 10,
        Bulgaria = 11,
        Croatia = 12,
        Czech = 13,
        Netherlands = 14,
        Greece = 15,
        Hungary = 16,
        Poland = 17,
        Portugal = 18,
        Romania = 19,
        Russia = 20,
        Switzerland = 21,
        Turkey = 22,
        Australia = 23,
        Austria = 24,
        Belgium = 25,
        Denmark = 26,
        Finland = 27,
        Norway = 28,
        China = 29,
        Ireland = 30,
        Serbia = 31,
        SanMarino = 32,
        Monaco = 33,
        Brazil = 34,
        Hongkong = 35,
        Taiwan = 36,
        Newzealand = 37,
        Slovakia = 38,
        Singapore = 39,
        NorthAfrica = 40,
        BelgiumFrench = 41,
        BelgiumDutch = 42,
        SouthAfrica = 43,
        Estonia = 44,
        AsiaweuropeAnalog = 45,
        HongkongUkAnalog = 46,
        NzlIndonesiaAnalog = 47,
        SouthAfricaAnalog = 48,
        AmericaAnalog = 49,
        ChinaAnalog = 50,
        EasteuropeAnalog = 51,
        Luxembourg = 52,
        Slovenia = 53,
        Kazakhstan = 54,
        Latvia = 55,
        Lithuania = 56,
        Ukraine = 57,
        Cis = 58,
        Generalcable = 59,
        Vietnam = 60,
        Iran = 61,
        Tunis = 62,
        Colombia = 63,
        Chile = 64,
        Peru = 65,
        Indonesia = 66,
        Argentina = 67,
        Israel = 68,
        Equador = 69,
        Bolivia = 70,
        Uruguay = 71,
        Paraguay = 72,
        SelaAtv = 73,
        SelaIsdb = 74,
        SelaDvb = 75,
        Ghana = 76,
        Kenya = 77,
        Other = 78,
        Thailand = 79,
        Costarica = 80,
        India = 81,
        Mal = 82,
        Nigeria = 83,
        Uae = 84,
        Phi = 85,
        Cuba = 86,
        SelaAtsc = 87,
        /// <summary>
        /// Max (88) is one past the last country; Unknown is -1 and lies outside the Min to Max
        /// range.
        /// </summary>
        Max = 88,
        Unknown = -1,
        // The second codes the older overlay program (141) checks for Korea and Japan.
        KO1 = KOR, JP1 = JPN,
    }

    /// <summary>
    /// Values are the native integer codes, negative on failure.
    /// </summary>
    public enum SystemSettingsError
    {
        None = 0,
        InvalidParameter = -22,
        OutOfMemory = -12,
        IOError = -5,
        PermissionDenied = -13,
        /// <summary>
        /// Has the same value as InvalidParameter (-22), so a switch cannot tell them apart, and
        /// ToString on -22 can return either name.
        /// </summary>
        CallUnsupportedAPI = -22, // SYSTEM_SETTINGS_ERROR_CALL_UNSUPPORTED_API
        /// <summary>
        /// Large negative code returned by the native layer; keep the exact number so it matches
        /// what the native call returns.
        /// </summary>
        LockscreenAppPasswordMode = -38141951
    }

    /// <summary>
    /// Implicit values from Small = 0 to Giant = 4; the order sets the numbers.
    /// </summary>
    public enum SystemSettingsFontSize
    {
        Small,
        Normal,
        Large,
        Huge,
        Giant
    }
}
