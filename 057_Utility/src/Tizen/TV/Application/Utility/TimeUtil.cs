using System;
using System.Runtime.InteropServices;

namespace Tizen.TV.Application.Utility
{
    /// <summary>
    /// The TV's clock and its time conversions, through the native bridge library. The clock's
    /// time is the TV's local time; it is handed to the native side as seconds since 1970.
    /// </summary>
    public static class TimeUtil
    {
        /// <summary>
        /// Broken-down time, the fields of the C struct tm.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct TM
        {
            public int tm_sec;
            public int tm_min;
            public int tm_hour;
            public int tm_mday;
            public int tm_mon;
            public int tm_year;
            public int tm_wday;
            public int tm_yday;
            public int tm_isdst;
        }

        public enum ClockModeType
        {
            Auto = 0,
            Manual = 1,
        }

        public enum TimeZoneType
        {
            Default = 0,
        }

        public enum DSTType
        {
            Off = 0,
            On = 1,
        }

        /// <summary>
        /// The first six follow the order of the TV NUI DateTimeInfo format types.
        /// </summary>
        public enum TimeStringFormatType
        {
            YearMonthDay = 0,
            MonthDayWeekday = 1,
            HourMinAP = 2,
            YearMonthDayHourMinAP = 3,
            MonthDayWeekdayHourMinAP = 4,
            MonthDay = 5,
            MonthDayAbbreviation = 6,
            Time = 7,
            Time2 = 8,
        }

        private static readonly DateTime epoch = new DateTime(1970, 1, 1);

        private static uint ToSeconds(DateTime dateTime)
        {
            return (uint)(long)(dateTime - epoch).TotalSeconds;
        }

        /// <summary>
        /// Gets the TV's current time.
        /// </summary>
        public static DateTime CurrentTime
        {
            get
            {
                int year, month, day, hour, min, sec;
                int err = global::Interop.Internal.get_current_time(out year, out month, out day, out hour, out min, out sec);
                if (err != 0)
                {
                    throw new Exception("get_current_time failed:" + err);
                }
                return new DateTime(year, month, day, hour, min, sec);
            }
        }

        public static DateTime ConvertToUtcTime(DateTime localTime)
        {
            return TVTimerUtil.TmToDateTime(global::Interop.Internal.convert_to_utctime(TVTimerUtil.DateTimeToTm(localTime)));
        }

        public static DateTime ConvertToLocalTime(DateTime utcTime)
        {
            return TVTimerUtil.TmToDateTime(global::Interop.Internal.convert_to_localtime(ToSeconds(utcTime)));
        }

        public static string ConvertToDateTimeString(DateTime dateTime, TimeStringFormatType type = TimeStringFormatType.YearMonthDayHourMinAP, bool fullFormat = false)
        {
            return global::Interop.Internal.get_date_time_string(ToSeconds(dateTime), (int)type, fullFormat);
        }
    }
}
