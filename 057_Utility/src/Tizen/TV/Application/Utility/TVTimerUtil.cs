/*
 * Converts between DateTime and the native TM struct field by field, and turns tvtimer result
 * codes into short text.
 */
using System;

namespace Tizen.TV.Application.Utility
{
    /// <summary>
    /// Conversions between DateTime and the native TM, and the text of the tvtimer error codes.
    /// </summary>
    internal static class TVTimerUtil
    {
        internal static string ErrorToString(int err)
        {
            switch (err)
            {
                case 0:
                    return "None";
                case -5:
                    return "IO error";
                case -12:
                    return "Out of memory";
                case -13:
                    return "Permission denied";
                case -22:
                    return "Invalid parameter";
                case -38:
                    return "Invalid operation";
                case -61:
                    return "No data";
                default:
                    // Any other code keeps its number, so -7 gives "Unknown error -7".
                    return "Unknown error " + err;
            }
        }

        /// <summary>
        /// The TM counts months from 0 and years from 1900: 5 March 2024 is tm_mon 2, tm_year 124.
        /// </summary>
        internal static TimeUtil.TM DateTimeToTm(DateTime date)
        {
            // Milliseconds are dropped and tm_isdst is always 0; tm_wday takes DayOfWeek, where
            // Sunday is 0, and tm_yday counts from 0, so 1 January is 0.
            return new TimeUtil.TM
            {
                tm_sec = date.Second,
                tm_min = date.Minute,
                tm_hour = date.Hour,
                tm_mday = date.Day,
                tm_mon = date.Month - 1,
                tm_year = date.Year - 1900,
                tm_wday = (int)date.DayOfWeek,
                tm_yday = date.DayOfYear - 1,
                tm_isdst = 0,
            };
        }

        internal static DateTime TmToDateTime(TimeUtil.TM tm)
        {
            // tm_wday, tm_yday and tm_isdst are ignored; a field outside DateTime's range, such as
            // tm_mday 31 with tm_mon 1, makes the constructor throw ArgumentOutOfRangeException.
            return new DateTime(tm.tm_year + 1900, tm.tm_mon + 1, tm.tm_mday, tm.tm_hour, tm.tm_min, tm.tm_sec);
        }
    }
}
