/*
 * Formats log text in one of two ways before passing it to the platform Log with a tag. Format
 * walks the text once and replaces each %d, %f, %s, %u or %x with the next argument. FormatP sorts
 * typed or untyped arguments into five number, five string and five fraction slots, then replaces
 * the numbered placeholders.
 */
using System;
using System.Globalization;

namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// The components' log (tag "FLUX.Component"). The plain forms take a printf-like text with
    /// %d, %f and %s filled in order from the arguments; the P forms fill %d1..%d5, %s1..%s5 and
    /// %f1..%f5 from the matching arguments (tag, when given, replaces the log tag).
    /// </summary>
    internal static class FluxLogger
    {
        private const string Tag = "FLUX.Component";
        /// <summary>
        /// Slots with no argument keep this value, so an unfilled %d2 or %f2 prints 9999999, while
        /// an unfilled %s2 prints nothing.
        /// </summary>
        private const long Unset = 9999999L;

        internal static void Debug(string message, params object[] args) => Log.Debug(Tag, Format(message, args));

        internal static void Info(string message, params object[] args) => Log.Info(Tag, Format(message, args));

        internal static void Warn(string message, params object[] args) => Log.Warn(Tag, Format(message, args));

        internal static void Error(string message, params object[] args) => Log.Error(Tag, Format(message, args));

        internal static void Fatal(string message, params object[] args) => Log.Fatal(Tag, Format(message, args));

        internal static void DebugP(string format, long d1 = Unset, long d2 = Unset, long d3 = Unset, long d4 = Unset, long d5 = Unset, string s1 = null, string s2 = null, string s3 = null, string s4 = null, string s5 = null, double f1 = Unset, double f2 = Unset, double f3 = Unset, double f4 = Unset, double f5 = Unset, string tag = Tag, string file = "", string func = "", int line = 0)
            => Log.Debug(tag, FormatP(format, new[] { d1, d2, d3, d4, d5 }, new[] { s1, s2, s3, s4, s5 }, new[] { f1, f2, f3, f4, f5 }));

        internal static void InfoP(string format, long d1 = Unset, long d2 = Unset, long d3 = Unset, long d4 = Unset, long d5 = Unset, string s1 = null, string s2 = null, string s3 = null, string s4 = null, string s5 = null, double f1 = Unset, double f2 = Unset, double f3 = Unset, double f4 = Unset, double f5 = Unset, string tag = Tag, string file = "", string func = "", int line = 0)
            => Log.Info(tag, FormatP(format, new[] { d1, d2, d3, d4, d5 }, new[] { s1, s2, s3, s4, s5 }, new[] { f1, f2, f3, f4, f5 }));

        internal static void WarnP(string format, long d1 = Unset, long d2 = Unset, long d3 = Unset, long d4 = Unset, long d5 = Unset, string s1 = null, string s2 = null, string s3 = null, string s4 = null, string s5 = null, double f1 = Unset, double f2 = Unset, double f3 = Unset, double f4 = Unset, double f5 = Unset, string tag = Tag, string file = "", string func = "", int line = 0)
            => Log.Warn(tag, FormatP(format, new[] { d1, d2, d3, d4, d5 }, new[] { s1, s2, s3, s4, s5 }, new[] { f1, f2, f3, f4, f5 }));

        internal static void ErrorP(string format, long d1 = Unset, long d2 = Unset, long d3 = Unset, long d4 = Unset, long d5 = Unset, string s1 = null, string s2 = null, string s3 = null, string s4 = null, string s5 = null, double f1 = Unset, double f2 = Unset, double f3 = Unset, double f4 = Unset, double f5 = Unset, string tag = Tag, string file = "", string func = "", int line = 0)
            => Log.Error(tag, FormatP(format, new[] { d1, d2, d3, d4, d5 }, new[] { s1, s2, s3, s4, s5 }, new[] { f1, f2, f3, f4, f5 }));

        internal static void FatalP(string format, long d1 = Unset, long d2 = Unset, long d3 = Unset, long d4 = Unset, long d5 = Unset, string s1 = null, string s2 = null, string s3 = null, string s4 = null, string s5 = null, double f1 = Unset, double f2 = Unset, double f3 = Unset, double f4 = Unset, double f5 = Unset, string tag = Tag, string file = "", string func = "", int line = 0)
            => Log.Fatal(tag, FormatP(format, new[] { d1, d2, d3, d4, d5 }, new[] { s1, s2, s3, s4, s5 }, new[] { f1, f2, f3, f4, f5 }));

        /// <summary>
        /// Extension form: a null enum gives "null" instead of throwing.
        /// </summary>
        internal static string EnumToString(this Enum value) => value?.ToString() ?? "null";

        // The P forms with the values given in order: strings fill %s1.., whole numbers %d1.., other
        // numbers %f1.. (e.g. InfoP("%s1 idx = %d1", name, idx)).
        internal static void DebugP(string format, params object[] args) => Log.Debug(Tag, FormatP(format, args));

        /// <summary>
        /// Only this overload gives format a default, so InfoP() with no arguments resolves here
        /// and logs an empty line.
        /// </summary>
        internal static void InfoP(string format = "", params object[] args) => Log.Info(Tag, FormatP(format, args));

        internal static void WarnP(string format, params object[] args) => Log.Warn(Tag, FormatP(format, args));

        internal static void ErrorP(string format, params object[] args) => Log.Error(Tag, FormatP(format, args));

        internal static void FatalP(string format, params object[] args) => Log.Fatal(Tag, FormatP(format, args));

        /// <summary>
        /// Sorts untyped arguments by their runtime type into the slot arrays, then passes them to
        /// the typed FormatP.
        /// </summary>
        private static string FormatP(string format, object[] args)
        {
            long[] d = { Unset, Unset, Unset, Unset, Unset };
            string[] s = new string[5];
            double[] f = { Unset, Unset, Unset, Unset, Unset };
            int nd = 0, ns = 0, nf = 0;
            // A null array counts as no arguments. Doubles, floats and decimals go to the %f
            // slots, and integers and bools go to the %d slots (true becomes 1). Anything else,
            // including enums, chars and null, goes to the %s slots as ToString text. Beyond five
            // values of one kind, the extra values are dropped.
            foreach (object arg in args ?? new object[0])
            {
                switch (arg)
                {
                    case float or double or decimal:
                        // Example: FormatP("%s1 at %f1", "x", 2.5f) gives "x at 2.5".
                        if (nf < f.Length) f[nf++] = Convert.ToDouble(arg, CultureInfo.InvariantCulture);
                        break;
                    case sbyte or byte or short or ushort or int or uint or long or ulong or bool:
                        if (nd < d.Length) d[nd++] = Convert.ToInt64(arg, CultureInfo.InvariantCulture);
                        break;
                    default:
                        if (ns < s.Length) s[ns++] = arg?.ToString();
                        break;
                }
            }
            return FormatP(format, d, s, f);
        }

        private static string FormatP(string format, long[] d, string[] s, double[] f)
        {
            // A null format logs an empty line, whatever the arguments.
            if (format == null)
            {
                return "";
            }
            // The passes run %d, then %s, then %f, each counting down from 5. As a result,
            // placeholder text inside an inserted string value is itself replaced by a later pass.
            for (int i = d.Length; i >= 1; i--)
            {
                // Numbers print with the invariant culture, so -5 gives "-5" in any locale.
                format = format.Replace("%d" + i, d[i - 1].ToString(CultureInfo.InvariantCulture));
            }
            for (int i = s.Length; i >= 1; i--)
            {
                format = format.Replace("%s" + i, s[i - 1] ?? "");
            }
            for (int i = f.Length; i >= 1; i--)
            {
                // Doubles use invariant text, so 0.5 gives "0.5".
                format = format.Replace("%f" + i, f[i - 1].ToString(CultureInfo.InvariantCulture));
            }
            return format;
        }

        private static string Format(string message, object[] args)
        {
            // With no arguments the text is returned as given, so a message containing a literal
            // %d logs it unchanged.
            if (message == null || args == null || args.Length == 0)
            {
                return message ?? "";
            }
            System.Text.StringBuilder text = new System.Text.StringBuilder();
            int next = 0;
            for (int i = 0; i < message.Length; i++)
            {
                // Only the listed letters count, and only while arguments remain: Format("%s=%d",
                // "a") gives "a=%d". Each argument becomes invariant-culture text, so %x and %u
                // print the same decimal text as %d; for example, 255 gives "255".
                if (message[i] == '%' && i + 1 < message.Length && "dfsux".IndexOf(message[i + 1]) >= 0 && next < args.Length)
                {
                    text.Append(Convert.ToString(args[next++], CultureInfo.InvariantCulture));
                    // Skips the letter just consumed.
                    i++;
                }
                else
                {
                    text.Append(message[i]);
                }
            }
            return text.ToString();
        }
    }
}
