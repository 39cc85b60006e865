/*
 * Declares the native bridge's time utilities. These include calendar helpers, current-time reads,
 * local and UTC conversion, and clock-mode, manual time and date, time-zone and DST settings with
 * their support flags. They also cover a network timestamp and epoch-to-text formatting. No
 * EntryPoint is given, so each method name is itself the exported symbol and must not be renamed.
 */
using System;
using System.Runtime.InteropServices;
using Tizen.TV.Application.Utility;

internal static partial class Interop
{
    internal static partial class Internal
    {
        [DllImport(Libraries.TimeUtil, CallingConvention = CallingConvention.Cdecl)]
        public static extern int get_week_day(int year, int month, int day);

        [DllImport(Libraries.TimeUtil, CallingConvention = CallingConvention.Cdecl)]
        public static extern bool is_leap_year(int nYear);

        [DllImport(Libraries.TimeUtil, CallingConvention = CallingConvention.Cdecl)]
        public static extern bool flag_24hour_support();

        /// <summary>
        /// Returns a 64-bit value, while get_current_time_raw returns 32 bits.
        /// </summary>
        [DllImport(Libraries.TimeUtil, CallingConvention = CallingConvention.Cdecl)]
        public static extern ulong get_linux_time();

        /// <summary>
        /// Fills six out ints; the int return is a status.
        /// </summary>
        [DllImport(Libraries.TimeUtil, CallingConvention = CallingConvention.Cdecl)]
        public static extern int get_current_time(out int nYear, out int nMonth, out int nDay, out int nHour, out int nMin, out int nSecons);

        [DllImport(Libraries.TimeUtil, CallingConvention = CallingConvention.Cdecl)]
        public static extern uint get_current_time_raw();

        [DllImport(Libraries.TimeUtil, CallingConvention = CallingConvention.Cdecl)]
        public static extern int get_time_offset();

        /// <summary>
        /// TM structs are returned and passed by value here.
        /// </summary>
        [DllImport(Libraries.TimeUtil, CallingConvention = CallingConvention.Cdecl)]
        public static extern TimeUtil.TM convert_to_localtime(uint utcSecound);

        [DllImport(Libraries.TimeUtil, CallingConvention = CallingConvention.Cdecl)]
        public static extern TimeUtil.TM convert_to_utctime(TimeUtil.TM localTime);

        [DllImport(Libraries.TimeUtil, CallingConvention = CallingConvention.Cdecl)]
        public static extern TimeUtil.ClockModeType get_clock_mode();

        /// <summary>
        /// The setters report success as a bool.
        /// </summary>
        [DllImport(Libraries.TimeUtil, CallingConvention = CallingConvention.Cdecl)]
        public static extern bool set_clock_mode(TimeUtil.ClockModeType eClockMode);

        [DllImport(Libraries.TimeUtil, CallingConvention = CallingConvention.Cdecl)]
        public static extern bool set_manual_time(int hour, int min, int sec);

        [DllImport(Libraries.TimeUtil, CallingConvention = CallingConvention.Cdecl)]
        public static extern bool set_manual_date(int year, int month, int day);

        [DllImport(Libraries.TimeUtil, CallingConvention = CallingConvention.Cdecl)]
        public static extern int last_day(int year, int month);

        [DllImport(Libraries.TimeUtil, CallingConvention = CallingConvention.Cdecl)]
        public static extern bool check_valid_date(int year, int month, int day);

        [DllImport(Libraries.TimeUtil, CallingConvention = CallingConvention.Cdecl)]
        public static extern TimeUtil.TimeZoneType get_time_zone();

        [DllImport(Libraries.TimeUtil, CallingConvention = CallingConvention.Cdecl)]
        public static extern bool set_time_zone(TimeUtil.TimeZoneType eTimeZone);

        [DllImport(Libraries.TimeUtil, CallingConvention = CallingConvention.Cdecl)]
        public static extern bool flag_time_zone_support();

        [DllImport(Libraries.TimeUtil, CallingConvention = CallingConvention.Cdecl)]
        public static extern bool flag_time_zone_mode_support();

        [DllImport(Libraries.TimeUtil, CallingConvention = CallingConvention.Cdecl)]
        public static extern bool flag_dst_support();

        [DllImport(Libraries.TimeUtil, CallingConvention = CallingConvention.Cdecl)]
        public static extern TimeUtil.DSTType get_dst_type();

        [DllImport(Libraries.TimeUtil, CallingConvention = CallingConvention.Cdecl)]
        public static extern bool set_dst_type(TimeUtil.DSTType eDSTType);

        [DllImport(Libraries.TimeUtil, CallingConvention = CallingConvention.Cdecl)]
        public static extern bool flag_dst();

        /// <summary>
        /// The caller must allocate an unmanaged buffer of at least len bytes, read the result from
        /// it, and free it afterwards.
        /// </summary>
        [DllImport(Libraries.TimeUtil, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern bool get_network_timestamp([In, Out] IntPtr timestamp, int len);

        [DllImport(Libraries.TimeUtil, CallingConvention = CallingConvention.Cdecl)]
        public static extern bool reset_current_time();

        /// <summary>
        /// Writes a TM into caller-allocated unmanaged memory of at least Marshal.SizeOf of TM
        /// bytes, which must be read back with PtrToStructure.
        /// </summary>
        [DllImport(Libraries.TimeUtil, CallingConvention = CallingConvention.Cdecl)]
        public static extern void unsigned_gmtime_r(uint ulUTCSeconds, [In, Out] IntPtr my_tm);

        /// <summary>
        /// Takes TM by ref and returns uint seconds; the spelling must stay as is because it is the
        /// exported symbol.
        /// </summary>
        [DllImport(Libraries.TimeUtil, CallingConvention = CallingConvention.Cdecl)]
        public static extern uint unsiged_timegm(ref TimeUtil.TM my_tm);

        /// <summary>
        /// The marshaller copies the returned char pointer and then frees it, so the native side
        /// must return freshly allocated memory.
        /// </summary>
        [DllImport(Libraries.TimeUtil, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern string get_date_time_string(uint ulEpochSeconds, int type, bool bFullFormat);
    }
}
