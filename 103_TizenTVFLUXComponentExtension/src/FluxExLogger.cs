/*
 * Writes the extension's log lines and provides a monotonic clock. Each P method gathers its five
 * d, five s and five f arguments into three arrays. It passes them with the format to FormatP,
 * then sends the filled text to the platform Log at its own level under one shared tag. FormatP
 * only rewrites placeholders, so text without any passes through unchanged. GetTimeMS reads one
 * Stopwatch started when the type is initialized, so its readings compare only with each other
 * within one process.
 */
using System;
using System.Diagnostics;
using System.Globalization;

namespace Tizen.TV.FLUX.Component.Extension
{
    /// <summary>
    /// The extension's log (tag "FLUX.Component.Extension"). The P forms fill %d1..%d5, %s1..%s5
    /// and %f1..%f5 from the matching arguments; a plain text (interpolated) is logged as it is.
    /// GetTimeMS is the clock of the list's motions and time budgets, in microseconds (motion
    /// durations are given in milliseconds and multiplied by 1000).
    /// </summary>
    internal static class FluxExLogger
    {
        private const string Tag = "FLUX.Component.Extension";
        /// <summary>
        /// Started once for the whole process; every GetTimeMS reading counts from this moment.
        /// </summary>
        private static readonly Stopwatch clock = Stopwatch.StartNew();

        /// <summary>
        /// Yields microseconds, not milliseconds: the ticks are multiplied by one million before
        /// dividing by the tick rate. With Frequency 10,000,000 and 25,000 elapsed ticks, 25,000 ×
        /// 1,000,000 / 10,000,000 = 2,500.
        /// </summary>
        internal static long GetTimeMS() => clock.ElapsedTicks * 1000000L / Stopwatch.Frequency;

        /// <summary>
        /// A null value gives the text "null" rather than an empty string.
        /// </summary>
        internal static string EnumToString(Enum value) => value?.ToString() ?? "null";

        /// <summary>
        /// The digit in a placeholder names its argument: %d2 takes d2, %s2 takes s2 and %f2 takes
        /// f2; arguments left out stay null.
        /// </summary>
        internal static void DebugP(string format, object d1 = null, object d2 = null, object d3 = null, object d4 = null, object d5 = null, string s1 = null, string s2 = null, string s3 = null, string s4 = null, string s5 = null, object f1 = null, object f2 = null, object f3 = null, object f4 = null, object f5 = null)
            => Log.Debug(Tag, FormatP(format, new[] { d1, d2, d3, d4, d5 }, new[] { s1, s2, s3, s4, s5 }, new[] { f1, f2, f3, f4, f5 }));

        internal static void InfoP(string format, object d1 = null, object d2 = null, object d3 = null, object d4 = null, object d5 = null, string s1 = null, string s2 = null, string s3 = null, string s4 = null, string s5 = null, object f1 = null, object f2 = null, object f3 = null, object f4 = null, object f5 = null)
            => Log.Info(Tag, FormatP(format, new[] { d1, d2, d3, d4, d5 }, new[] { s1, s2, s3, s4, s5 }, new[] { f1, f2, f3, f4, f5 }));

        internal static void ErrorP(string format, object d1 = null, object d2 = null, object d3 = null, object d4 = null, object d5 = null, string s1 = null, string s2 = null, string s3 = null, string s4 = null, string s5 = null, object f1 = null, object f2 = null, object f3 = null, object f4 = null, object f5 = null)
            => Log.Error(Tag, FormatP(format, new[] { d1, d2, d3, d4, d5 }, new[] { s1, s2, s3, s4, s5 }, new[] { f1, f2, f3, f4, f5 }));

        internal static void FatalP(string format, object d1 = null, object d2 = null, object d3 = null, object d4 = null, object d5 = null, string s1 = null, string s2 = null, string s3 = null, string s4 = null, string s5 = null, object f1 = null, object f2 = null, object f3 = null, object f4 = null, object f5 = null)
            => Log.Fatal(Tag, FormatP(format, new[] { d1, d2, d3, d4, d5 }, new[] { s1, s2, s3, s4, s5 }, new[] { f1, f2, f3, f4, f5 }));

        /// <summary>
        /// All three arrays have five entries, which is why one loop bound serves d, s and f.
        /// </summary>
        private static string FormatP(string format, object[] d, string[] s, object[] f)
        {
            // A null format logs an empty line instead of throwing.
            if (format == null)
            {
                return "";
            }
            // Goes from index 5 down to 1; each pass replaces every occurrence of that index's
            // three placeholders.
            for (int i = d.Length; i >= 1; i--)
            {
                // With the invariant culture, a null argument becomes an empty string and numbers
                // are written without local separators.
                format = format.Replace("%d" + i, Convert.ToString(d[i - 1], CultureInfo.InvariantCulture));
                // A null string also becomes empty, so its placeholder simply vanishes.
                format = format.Replace("%s" + i, s[i - 1] ?? "");
                // Floating values keep a dot whatever the device culture: 2.5 is written "2.5"
                // even where the culture writes "2,5".
                format = format.Replace("%f" + i, Convert.ToString(f[i - 1], CultureInfo.InvariantCulture));
            }
            return format;
        }
    }
}
