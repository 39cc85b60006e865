/*
 * Provides named logging delegates. Call sites pass only the text, and the compiler fills in the
 * caller's file, member and line. Subclasses add or replace delegates: SerialLog swaps E for the
 * internal error log, TestCaseLog adds a unit-test logger, and HWLog adds trace output with
 * elapsed-time stamps.
 */
using System;
using System.Runtime.CompilerServices;

namespace Tizen.TV.Service.Ambient.Util
{
    internal class StandardLog
    {
        /// <summary>
        /// The Caller attributes fill file, member and line at each call site, and tag defaults to
        /// "template-app" when it is omitted.
        /// </summary>
        public delegate void TemplateLog(object errText, string tag = "template-app", [CallerFilePath] string file = "",
            [CallerMemberName] string func = "", [CallerLineNumber] int line = 0);
        public const string AMBIENT_LOG_GUI = "template-gui";
        public const string AMBIENT_LOG_DATA = "template-data";
        public const string AMBIENT_LOG_UNIT_TEST = "template-ut";

        /// <summary>
        /// The object argument is cast to string, so passing a non-string value throws
        /// InvalidCastException.
        /// </summary>
        public static TemplateLog I = (s, tag, file, func, line) => Log.Info(tag, (string)s, file, func, line);
        public static TemplateLog W = (s, tag, file, func, line) => Log.Warn(tag, (string)s, file, func, line);
        public static TemplateLog D = (s, tag, file, func, line) => Log.Warn(tag, (string)s, file, func, line);
        public static TemplateLog E = (s, tag, file, func, line) => Log.Warn(tag, (string)s, file, func, line);
    }

    /***
     *     TestCase
     */
    internal class TestCaseLog : StandardLog
    {
        /// <summary>
        /// The tag argument is ignored. Every entry goes to the unit-test tag.
        /// </summary>
        public static TemplateLog UT = (s, tag, file, func, line) => InternalLog.Info(AMBIENT_LOG_UNIT_TEST, (string)s, file, func, line);
    }

    /*** 
     *      Code 
     */
    internal class SerialLog : StandardLog
    {
        /// <summary>
        /// The new keyword hides the base E only when it is reached through SerialLog.
        /// StandardLog.E keeps its own delegate.
        /// </summary>
        public static new TemplateLog E = (s, tag, file, func, line) =>  InternalLog.Error(tag, (string)s, file, func, line);
    }

    /***
     * HW Log is used for checking HW Clock time Duration 
     */
    internal class HWLog : StandardLog
    {
        public delegate void SerialLogHWClock(string msg);
        private const int PR_TASK_PERF_USER_TRACE = 666;
        private const string HW_LOG_TAG = "[template-app]";
        private const int defaultSerialLogTagSize = 13;
        private long startTime;
        /// <summary>
        /// Single shared instance. Its startTime is overwritten by each SetStartHWTime call.
        /// </summary>
        private static HWLog logTime = new HWLog();
        public static HWLog LogTime { get { return logTime; } }

        public static SerialLogHWClock H = (msg) => Tracer.TraceValue(0, HW_LOG_TAG + msg);

        public HWLog()
        {
        }

        [global::System.Runtime.InteropServices.DllImport("libglib-2.0.so.0", EntryPoint = "prctl")]
        private static extern int prctl(int opt, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.LPStr)] string input, int size);

        public void SetStartHWTime()
        {
            // A tick is 100 ns, so dividing by 1000 and then by 10 gives milliseconds. For
            // example, 25,000,000 ticks becomes 2500 ms.
            startTime = DateTime.Now.Ticks / 1000 / 10;
        }
        public void PrintHWTime(string msg)
        {
            long nowTime = DateTime.Now.Ticks / 1000 / 10;
            // Prints the milliseconds since the last SetStartHWTime. If that was never called,
            // startTime is 0 and the value counts from DateTime's zero point.
            Tracer.TraceValue(0, HW_LOG_TAG + "[Time : " + (nowTime - startTime).ToString() + " ] " + msg);
        }
    }
}
