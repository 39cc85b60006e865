/*
 * Builds one LogEvent per call (level, tag, text, caller member, file, line, thread id and
 * microsecond time). It hands the event first to the internal sinks, which Initialize replaces and
 * Finish cuts back to the platform log, then to the ILogger objects callers register. The sink
 * lists, the per-thread last-time table and the ring of the latest formatted lines are all guarded
 * by logLock; Print copies the lists under the lock and calls the sinks after releasing it. The
 * many level methods differ only in level, in whether caller information is captured, and in which
 * Format overload builds the text.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

namespace Tizen.TV.Service.CoBA.Common
{
    using System = global::System;

    /// <summary>
    /// The CoBA log. Every line goes to the platform log (dlog), to the file that Initialize names
    /// (if any), to the hardware tracer and to every registered ILogger.
    /// The "C" forms take a format with numbered place holders: %d1..%d5 for d1..d5, %s1..%s5 for
    /// s1..s5 and %f1..%f5 for f1..f5; a number left at Param9999999 is not given. Given plain
    /// objects instead, the place holders (%s1, %d, {0} ...) take them in the order they stand.
    /// </summary>
    public static class FSLogger
    {
        /// <summary>
        /// Stands for "no value" in the number parameters of the "C" forms.
        /// </summary>
        public const long Param9999999 = 9999999L;

        public const int MAX_STR_BUFFER = 1024;

        /// <summary>
        /// Folder of the exception reports.
        /// </summary>
        public static readonly string SSM_PATH = "/home/owner/share/def/";

        /// <summary>
        /// Tag put on every LogEvent; Initialize and SetLogTag change it, and a null tag keeps the
        /// current one.
        /// </summary>
        public static string TAG = "CSFS";

        /// <summary>
        /// Uptime at start in microseconds (InitTime sets it); added to CurrentTime.
        /// </summary>
        public static long dloginittime = 0;

        /// <summary>
        /// Upper bound of the latestLog ring that SaveLatestLog writes out.
        /// </summary>
        private const int LATEST_LOG_COUNT = 1000;

        /// <summary>
        /// Receives each event as separate values, after all internal sinks have had it.
        /// </summary>
        public interface ILogger
        {
            void Print(LogLevel level, string tag, string s, string memberName, string sourceFilePath, int sourceLineNumber, int threadId, long time);
        }

        /// <summary>
        /// Receives the whole LogEvent; the sinks Initialize builds are of this kind, and any that
        /// are IDisposable are disposed when Initialize or Finish replaces the set.
        /// </summary>
        public interface IInternalLogger
        {
            void Print(LogEvent ev);
        }

        /// <summary>
        /// An object that adds its state to the report written when an exception is logged.
        /// </summary>
        public interface IExceptionLog
        {
            /// <summary>
            /// The writer is the open report file, passed by ref; the returned string is written as
            /// one more line after whatever the implementer wrote.
            /// </summary>
            string DebugInfo(ref StreamWriter writer);
        }

        public class LogEvent
        {
            public LogLevel level;
            public string tag;
            public string s;
            public string func;
            public string file;
            public int line;
            public int threadId;
            public long time;
        }

        private static readonly object logLock = new object();
        private static readonly Stopwatch watch = Stopwatch.StartNew();
        /// <summary>
        /// Two alternatives: %s, %d or %f with at most one digit (groups 1 and 2), or a composite
        /// item {n} with optional alignment and format (groups 3, 4 and 5). Because only one digit
        /// is taken, %d12 matches as %d1 followed by a literal 2.
        /// </summary>
        private static readonly Regex placeHolder = new Regex(@"%([sdf])(\d?)|\{(\d+)(,[^}]*)?(:[^}]*)?\}");
        /// <summary>
        /// Before Initialize runs, lines go only to the platform log under the CSFS tag.
        /// </summary>
        private static List<IInternalLogger> listInternalLogger = new List<IInternalLogger>() { new DlogLogger("CSFS") };
        private static List<ILogger> listLogger = new List<ILogger>();
        private static List<IExceptionLog> listException = new List<IExceptionLog>();
        /// <summary>
        /// Thread id mapped to the CurrentTime of that thread's latest line.
        /// </summary>
        private static Dictionary<int, long> lastTime = new Dictionary<int, long>();
        /// <summary>
        /// The last LATEST_LOG_COUNT lines, already formatted, oldest first.
        /// </summary>
        private static Queue<string> latestLog = new Queue<string>();
        private static string packageName = "";
        private static string ownerEmail = "";

        /// <summary>
        /// Starts the log of a package: tag of its lines, and a file for them when fileLogPath is
        /// given.
        /// </summary>
        public static void Initialize(string packageName, string tag, string fileLogPath, string ownerEmail = "")
        {
            new InitTime();
            lock (logLock)
            {
                FSLogger.packageName = packageName ?? "";
                FSLogger.ownerEmail = ownerEmail ?? "";
                TAG = tag ?? TAG;
                // Every previous sink that is IDisposable is disposed before the new set replaces
                // it.
                Close();
                // The new set is the platform log under the new tag plus the hardware tracer, with
                // a FileLogger added only for a non-empty path.
                listInternalLogger = new List<IInternalLogger>() { new DlogLogger(TAG), new HWLogger() };
                if (!string.IsNullOrEmpty(fileLogPath))
                {
                    listInternalLogger.Add(new FileLogger(fileLogPath));
                }
            }
        }

        public static void SetLogTag(string tag)
        {
            // Rebuilds the sinks with a null file path, so after a tag change lines no longer go
            // to any file opened by an earlier Initialize.
            Initialize(packageName, tag, null, ownerEmail);
        }

        /// <summary>
        /// Closes the log file; later lines go to the platform log only.
        /// </summary>
        public static void Finish()
        {
            lock (logLock)
            {
                Close();
                // Only the platform log stays; HWLogger and any FileLogger are dropped.
                listInternalLogger = new List<IInternalLogger>() { new DlogLogger(TAG) };
            }
        }

        private static void Close()
        {
            // Runs with logLock held by its callers; it does not take the lock itself.
            foreach (var logger in listInternalLogger)
            {
                (logger as IDisposable)?.Dispose();
            }
        }

        public static string PackageName()
        {
            return packageName;
        }

        public static string OwnerEmail()
        {
            return ownerEmail;
        }

        public static void RegisterLogger(ILogger logger)
        {
            lock (logLock)
            {
                // The same logger can be added twice and then gets every event twice; Remove takes
                // out one entry at a time.
                listLogger.Add(logger);
            }
        }

        public static void UnregisterLogger(ILogger logger)
        {
            lock (logLock)
            {
                listLogger.Remove(logger);
            }
        }

        public static void RegisterException(IExceptionLog exp)
        {
            lock (logLock)
            {
                listException.Add(exp);
            }
        }

        public static void UnregisterException(IExceptionLog exp)
        {
            lock (logLock)
            {
                listException.Remove(exp);
            }
        }

        /// <summary>
        /// Microseconds since the log started, plus the uptime at start when InitTime read it.
        /// </summary>
        public static long CurrentTime()
        {
            // Ticks converted to microseconds. Example: with a Frequency of 10,000,000 and
            // 25,000,000 elapsed ticks, 25,000,000 * 1,000,000 / 10,000,000 = 2,500,000, added to
            // dloginittime. Multiplying before dividing keeps the fraction of a second that
            // integer division would drop.
            return dloginittime + watch.ElapsedTicks * 1000000L / Stopwatch.Frequency;
        }

        /// <summary>
        /// CurrentTime of the latest line the thread logged, 0 if none.
        /// </summary>
        public static long LastTime(int threadId)
        {
            lock (logLock)
            {
                long time;
                // A thread that has never logged gives 0.
                return lastTime.TryGetValue(threadId, out time) ? time : 0;
            }
        }

        /// <summary>
        /// Seconds since 1970-01-01 UTC.
        /// </summary>
        public static int CurrentUTC()
        {
            return (int)CurrentUTCLong();
        }

        public static long CurrentUTCLong()
        {
            return DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        }

        public static string StackTrace
        {
            get { return Environment.StackTrace; }
        }

        public static string Boolean2String(bool value)
        {
            return value ? "T" : "F";
        }

        /// <summary>
        /// Extension form for any enum; called directly with null it gives "null" rather than
        /// throwing.
        /// </summary>
        public static string GetEnumName(this Enum value)
        {
            return (value == null) ? "null" : value.ToString();
        }

        public static string GetEnumName(object value)
        {
            return (value == null) ? "null" : value.ToString();
        }

        /// <summary>
        /// Writes the latest lines (at most lineNum, all kept when 0 or less) to the file.
        /// </summary>
        public static void SaveLatestLog(string path, int lineNum)
        {
            string[] lines;
            lock (logLock)
            {
                // Copied under the lock so the file is written without holding it while Print
                // keeps adding lines.
                lines = latestLog.ToArray();
            }
            // Number of oldest lines to drop. Example: 1000 kept lines and lineNum 200 give skip
            // 800, so the last 200 are written; a lineNum of 0 or one not smaller than the count
            // writes all of them.
            int skip = (lineNum > 0 && lines.Length > lineNum) ? lines.Length - lineNum : 0;
            try
            {
                File.WriteAllLines(path, new ArraySegment<string>(lines, skip, lines.Length - skip));
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
            {
                // Only I/O and access failures are caught and logged; other exceptions from
                // WriteAllLines reach the caller. The error line itself enters latestLog.
                Error("Can't save latest log : " + e.Message);
            }
        }

        public static bool Assert(bool condition, string description = "", [CallerMemberName] string memberName = "", [CallerFilePath] string sourceFilePath = "", [CallerLineNumber] int sourceLineNumber = 0)
        {
            if (!condition)
            {
                // Logged only when the condition is false, with the current stack trace; returning
                // the condition lets a caller write if (!FSLogger.Assert(x != null, "x")) return;.
                Print(LogLevel.ERR, "ASSERT " + description + "\n" + StackTrace, memberName, sourceFilePath, sourceLineNumber);
            }
            return condition;
        }

        #region plain messages
        /// <summary>
        /// With only string arguments, as in Debug("a", "b"), this overload wins over the params
        /// form, and the second string becomes memberName instead of a format argument.
        /// </summary>
        public static void Debug(string s = "", [CallerMemberName] string memberName = "", [CallerFilePath] string sourceFilePath = "", [CallerLineNumber] int sourceLineNumber = 0)
        {
            Print(LogLevel.DBG, s, memberName, sourceFilePath, sourceLineNumber);
        }

        public static void Debug(string format, params object[] args)
        {
            // Format-based lines carry no caller member, file or line.
            Print(LogLevel.DBG, Format(format, args), "", "", 0);
        }

        public static void Info(string s = "", [CallerMemberName] string memberName = "", [CallerFilePath] string sourceFilePath = "", [CallerLineNumber] int sourceLineNumber = 0)
        {
            Print(LogLevel.INF, s, memberName, sourceFilePath, sourceLineNumber);
        }

        public static void Info(string format, params object[] args)
        {
            Print(LogLevel.INF, Format(format, args), "", "", 0);
        }

        public static void Warning(string s = "", [CallerMemberName] string memberName = "", [CallerFilePath] string sourceFilePath = "", [CallerLineNumber] int sourceLineNumber = 0)
        {
            Print(LogLevel.WRN, s, memberName, sourceFilePath, sourceLineNumber);
        }

        public static void Error(string s = "", [CallerMemberName] string memberName = "", [CallerFilePath] string sourceFilePath = "", [CallerLineNumber] int sourceLineNumber = 0)
        {
            Print(LogLevel.ERR, s, memberName, sourceFilePath, sourceLineNumber);
        }

        public static void Error(string format, params object[] args)
        {
            Print(LogLevel.ERR, Format(format, args), "", "", 0);
        }

        public static void Error(Exception e, [CallerMemberName] string memberName = "", [CallerFilePath] string sourceFilePath = "", [CallerLineNumber] int sourceLineNumber = 0)
        {
            // A null exception gives an empty message, since Print turns null text into an empty
            // string.
            Print(LogLevel.ERR, e?.ToString(), memberName, sourceFilePath, sourceLineNumber);
        }

        public static void CheckTime(string s = "", [CallerMemberName] string memberName = "", [CallerFilePath] string sourceFilePath = "", [CallerLineNumber] int sourceLineNumber = 0)
        {
            Print(LogLevel.CKT, s, memberName, sourceFilePath, sourceLineNumber);
        }

        public static void CheckTime(string format, params object[] args)
        {
            Print(LogLevel.CKT, Format(format, args), "", "", 0);
        }

        /// <summary>
        /// Logs the exception and writes a report with what each registered IExceptionLog adds,
        /// when the report folder is there.
        /// </summary>
        public static void Exception(Exception e, [CallerMemberName] string caller = "", [CallerFilePath] string sourceFilePath = "", [CallerLineNumber] int sourceLineNumber = 0, object callObject = null)
        {
            // The line is logged even when no report can be written.
            Print(LogLevel.EXCEPTION, e?.ToString(), caller, sourceFilePath, sourceLineNumber);
            if (!Directory.Exists(SSM_PATH))
            {
                return;
            }
            List<IExceptionLog> list;
            lock (logLock)
            {
                // Copied under the lock so registrations may change while the report is written.
                list = new List<IExceptionLog>(listException);
            }
            try
            {
                string file = Path.Combine(SSM_PATH, string.Format(CultureInfo.InvariantCulture, "Exception_{0}_{1}.txt", packageName, CurrentUTCLong()));
                // The report file is named from the package name and the current Unix seconds.
                using (StreamWriter writer = new StreamWriter(file))
                {
                    writer.WriteLine("{0} ({1}:{2})\n{3}", caller, sourceFilePath, sourceLineNumber, e);
                    foreach (var item in list)
                    {
                        // A using variable is read-only and cannot be passed by ref, so a copy is
                        // passed; a writer the callee stores in w does not change the one being
                        // disposed.
                        StreamWriter w = writer;
                        writer.WriteLine(item.DebugInfo(ref w));
                    }
                }
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
            {
                // Write failures go to the log under the caller's member, file and line; other
                // exception types propagate.
                Print(LogLevel.ERR, "Can't write exception report : " + ex.Message, caller, sourceFilePath, sourceLineNumber);
            }
        }

        /// <summary>
        /// printf forms: %s and %d take the arguments in order.
        /// </summary>
        public static void DEBUG(string format, params object[] args)
        {
            Print(LogLevel.DBG, Format(format, args), "", "", 0);
        }

        public static void ERROR(string format, params object[] args)
        {
            Print(LogLevel.ERR, Format(format, args), "", "", 0);
        }

        public static void DebugEnter(string format = "", params object[] args)
        {
            // The ENTER prefix marks the start of a traced method; DebugExit writes the matching
            // EXIT with caller information.
            Print(LogLevel.DBG, "ENTER " + Format(format, args), "", "", 0);
        }

        public static void DebugExit([CallerMemberName] string memberName = "", [CallerFilePath] string sourceFilePath = "", [CallerLineNumber] int sourceLineNumber = 0)
        {
            Print(LogLevel.DBG, "EXIT", memberName, sourceFilePath, sourceLineNumber);
        }
        #endregion

        #region numbered place holders
        public static void DebugC(string format, long d1 = Param9999999, long d2 = Param9999999, long d3 = Param9999999, long d4 = Param9999999, long d5 = Param9999999, string s1 = null, string s2 = null, string s3 = null, string s4 = null, string s5 = null, double f1 = Param9999999, double f2 = Param9999999, double f3 = Param9999999, double f4 = Param9999999, double f5 = Param9999999, [CallerMemberName] string memberName = "", [CallerFilePath] string sourceFilePath = "", [CallerLineNumber] int sourceLineNumber = 0)
        {
            // Positional integers go to d1..d5 through the long parameters. Strings and doubles
            // reach this overload only when passed by name, as s1: or f1:, since a positional
            // string or double makes the params overload the only match.
            Print(LogLevel.DBG, Format(format, new long[] { d1, d2, d3, d4, d5 }, new string[] { s1, s2, s3, s4, s5 }, new double[] { f1, f2, f3, f4, f5 }), memberName, sourceFilePath, sourceLineNumber);
        }

        /// <summary>
        /// An empty debug line (a trace mark).
        /// </summary>
        public static void DebugC()
        {
            Print(LogLevel.DBG, "", "", "", 0);
        }

        public static void DebugC(string format, params object[] args)
        {
            Print(LogLevel.DBG, Format(format, args), "", "", 0);
        }

        /// <summary>
        /// A debug line whose text is made by the caller's function.
        /// </summary>
        public static void DebugC(Func<string> message, [CallerMemberName] string memberName = "", [CallerFilePath] string sourceFilePath = "", [CallerLineNumber] int sourceLineNumber = 0)
        {
            // The function runs here on every call, before any sink sees the line.
            Print(LogLevel.DBG, message(), memberName, sourceFilePath, sourceLineNumber);
        }

        public static void InfoC(string format, long d1 = Param9999999, long d2 = Param9999999, long d3 = Param9999999, long d4 = Param9999999, long d5 = Param9999999, string s1 = null, string s2 = null, string s3 = null, string s4 = null, string s5 = null, double f1 = Param9999999, double f2 = Param9999999, double f3 = Param9999999, double f4 = Param9999999, double f5 = Param9999999, [CallerMemberName] string memberName = "", [CallerFilePath] string sourceFilePath = "", [CallerLineNumber] int sourceLineNumber = 0)
        {
            Print(LogLevel.INF, Format(format, new long[] { d1, d2, d3, d4, d5 }, new string[] { s1, s2, s3, s4, s5 }, new double[] { f1, f2, f3, f4, f5 }), memberName, sourceFilePath, sourceLineNumber);
        }

        /// <summary>
        /// An empty info line (a trace mark).
        /// </summary>
        public static void InfoC()
        {
            Print(LogLevel.INF, "", "", "", 0);
        }

        public static void InfoC(string format, params object[] args)
        {
            Print(LogLevel.INF, Format(format, args), "", "", 0);
        }

        public static void WarningC(string format, long d1 = Param9999999, long d2 = Param9999999, long d3 = Param9999999, long d4 = Param9999999, long d5 = Param9999999, string s1 = null, string s2 = null, string s3 = null, string s4 = null, string s5 = null, double f1 = Param9999999, double f2 = Param9999999, double f3 = Param9999999, double f4 = Param9999999, double f5 = Param9999999, [CallerMemberName] string memberName = "", [CallerFilePath] string sourceFilePath = "", [CallerLineNumber] int sourceLineNumber = 0)
        {
            Print(LogLevel.WRN, Format(format, new long[] { d1, d2, d3, d4, d5 }, new string[] { s1, s2, s3, s4, s5 }, new double[] { f1, f2, f3, f4, f5 }), memberName, sourceFilePath, sourceLineNumber);
        }

        public static void WarningC(string format, params object[] args)
        {
            Print(LogLevel.WRN, Format(format, args), "", "", 0);
        }

        public static void ErrorC(string format, long d1 = Param9999999, long d2 = Param9999999, long d3 = Param9999999, long d4 = Param9999999, long d5 = Param9999999, string s1 = null, string s2 = null, string s3 = null, string s4 = null, string s5 = null, double f1 = Param9999999, double f2 = Param9999999, double f3 = Param9999999, double f4 = Param9999999, double f5 = Param9999999, [CallerMemberName] string memberName = "", [CallerFilePath] string sourceFilePath = "", [CallerLineNumber] int sourceLineNumber = 0)
        {
            Print(LogLevel.ERR, Format(format, new long[] { d1, d2, d3, d4, d5 }, new string[] { s1, s2, s3, s4, s5 }, new double[] { f1, f2, f3, f4, f5 }), memberName, sourceFilePath, sourceLineNumber);
        }

        public static void ErrorC(string format, params object[] args)
        {
            Print(LogLevel.ERR, Format(format, args), "", "", 0);
        }

        /// <summary>
        /// An empty error line (a trace mark).
        /// </summary>
        public static void ErrorC()
        {
            Print(LogLevel.ERR, "", "", "", 0);
        }

        public static void CheckTimeC(string format, long d1 = Param9999999, long d2 = Param9999999, long d3 = Param9999999, long d4 = Param9999999, long d5 = Param9999999, string s1 = null, string s2 = null, string s3 = null, string s4 = null, string s5 = null, double f1 = Param9999999, double f2 = Param9999999, double f3 = Param9999999, double f4 = Param9999999, double f5 = Param9999999, [CallerMemberName] string memberName = "", [CallerFilePath] string sourceFilePath = "", [CallerLineNumber] int sourceLineNumber = 0)
        {
            Print(LogLevel.CKT, Format(format, new long[] { d1, d2, d3, d4, d5 }, new string[] { s1, s2, s3, s4, s5 }, new double[] { f1, f2, f3, f4, f5 }), memberName, sourceFilePath, sourceLineNumber);
        }

        public static void CheckTimeC(string format, params object[] args)
        {
            Print(LogLevel.CKT, Format(format, args), "", "", 0);
        }

        public static void CheckTimeInfo(string format, params object[] args)
        {
            Print(LogLevel.CKT, Format(format, args), "", "", 0);
        }

        public static void DebugD(string format, params object[] args)
        {
            Print(LogLevel.DBG, Format(format, args), "", "", 0);
        }

        public static void InfoD(string format, params object[] args)
        {
            Print(LogLevel.INF, Format(format, args), "", "", 0);
        }

        public static void ErrorD(string format, params object[] args)
        {
            Print(LogLevel.ERR, Format(format, args), "", "", 0);
        }

        public static void InfoU(string format, params object[] args)
        {
            Print(LogLevel.INF, Format(format, args), "", "", 0);
        }

        public static void ErrorU(string format, params object[] args)
        {
            Print(LogLevel.ERR, Format(format, args), "", "", 0);
        }

        public static void DebugError(string format, params object[] args)
        {
            Print(LogLevel.ERR, Format(format, args), "", "", 0);
        }
        #endregion

        /// <summary>
        /// Fills %dN, %sN and %fN from the numbered values; a place holder whose value is not
        /// given stays as written.
        /// </summary>
        internal static string Format(string format, long[] d, string[] s, double[] f)
        {
            // A null format gives an empty line.
            if (format == null)
            {
                return "";
            }
            return placeHolder.Replace(format, m =>
            {
                int n;
                // Anything not of the % form, or with no digit or a digit outside 1..5, is left as
                // written; {0} and a bare %d stay literally.
                if (!m.Groups[1].Success || !int.TryParse(m.Groups[2].Value, out n) || n < 1 || n > 5)
                {
                    return m.Value;
                }
                switch (m.Groups[1].Value)
                {
                    case "d":
                        // Example: "x=%d1 y=%s2 z=%f1" with d1 = 7, s2 = "ab" and f1 left unset
                        // gives "x=7 y=ab z=%f1".
                        return d[n - 1] == Param9999999 ? m.Value : d[n - 1].ToString(CultureInfo.InvariantCulture);
                    case "f":
                        return f[n - 1] == Param9999999 ? m.Value : f[n - 1].ToString(CultureInfo.InvariantCulture);
                    default:
                        // Unlike numbers, an unset string gives "null" instead of the place
                        // holder.
                        return s[n - 1] ?? "null";
                }
            });
        }

        /// <summary>
        /// Fills the place holders (%s1, %d, {0} ...) with the arguments in the order the place
        /// holders stand; {n} takes argument n.
        /// </summary>
        internal static string Format(string format, object[] args)
        {
            if (format == null)
            {
                return "";
            }
            // Without arguments the format is returned untouched, including any % or braces in it.
            if (args == null || args.Length == 0)
            {
                return format;
            }
            int next = 0;
            return placeHolder.Replace(format, m =>
            {
                // % forms take the next argument in order and ignore their digit; {n} uses its own
                // index and does not advance the counter. Example: "a=%d1 b=%s1 c={0}" with (5,
                // "x") gives "a=5 b=x c=5".
                int index = m.Groups[1].Success ? next++ : int.Parse(m.Groups[3].Value, CultureInfo.InvariantCulture);
                if (index >= args.Length)
                {
                    // A place holder with no matching argument stays as written.
                    return m.Value;
                }
                object arg = args[index];
                if (arg == null)
                {
                    return "null";
                }
                if (m.Groups[3].Success)
                {
                    // The composite item is rebuilt around index 0 so its alignment and format
                    // still apply: {1,6:F2} with 2.5 as argument 1 gives "  2.50".
                    return string.Format(CultureInfo.InvariantCulture, "{0" + m.Groups[4].Value + m.Groups[5].Value + "}", arg);
                }
                // % forms use the invariant culture, so 1.5 prints with a dot whatever the device
                // culture.
                return Convert.ToString(arg, CultureInfo.InvariantCulture);
            });
        }

        private static void Print(LogLevel level, string s, string memberName, string sourceFilePath, int sourceLineNumber)
        {
            // Built before taking the lock; the time is read here, so the per-thread time and the
            // event carry the same value.
            var ev = new LogEvent()
            {
                level = level,
                tag = TAG,
                s = s ?? "",
                func = memberName ?? "",
                file = sourceFilePath ?? "",
                line = sourceLineNumber,
                threadId = Thread.CurrentThread.ManagedThreadId,
                time = CurrentTime(),
            };
            IInternalLogger[] internalLoggers;
            ILogger[] loggers;
            lock (logLock)
            {
                lastTime[ev.threadId] = ev.time;
                // Each line is kept as NS<time>, T<thread> <member> <level> <text>; when a 1001st
                // line is added the oldest is dropped, so at most 1000 remain.
                latestLog.Enqueue(string.Format(CultureInfo.InvariantCulture, "NS{0, 10}, T{1, 3} {2} {3} {4}", ev.time, ev.threadId, ev.func, ev.level, ev.s));
                if (latestLog.Count > LATEST_LOG_COUNT)
                {
                    latestLog.Dequeue();
                }
                // Sinks are copied and called after the lock is released, so a slow sink does not
                // hold up other threads, and a register or unregister during output does not
                // disturb the loops below.
                internalLoggers = listInternalLogger.ToArray();
                loggers = listLogger.ToArray();
            }
            foreach (var logger in internalLoggers)
            {
                logger.Print(ev);
            }
            foreach (var logger in loggers)
            {
                // Null entries from RegisterLogger(null) are skipped here.
                logger?.Print(level, ev.tag, ev.s, ev.func, ev.file, ev.line, ev.threadId, ev.time);
            }
        }
    }
}
