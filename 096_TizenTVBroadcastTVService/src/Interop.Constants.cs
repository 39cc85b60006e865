/*
 * Wraps the native dlog_print call in one static method per log level. Each method sends its text
 * under the fixed tag ITVS, with the priority taken from the private LogLevel enum. Callers pass
 * only a finished string, and no formatting step runs on the managed side.
 */
using System.Runtime.InteropServices;

internal static partial class Interop
{
    internal static partial class Logger
    {
        private const string tag = "ITVS";

        /// <summary>
        /// Every level wrapper passes the message as the format argument with no extra arguments,
        /// so each '%' in the text is doubled to be printed literally.
        /// </summary>
        [DllImport("libdlog.so.0.0.0", EntryPoint = "dlog_print")]
        private static extern int dlog_print(int prio, string tag, string fmt, string[] args);
        /// <summary>
        /// A null debuglog throws NullReferenceException at Replace, before anything reaches the
        /// native call.
        /// </summary>
        public static void Debug(string debuglog)
        {
            dlog_print((int)LogLevel.Debug, tag, debuglog.Replace("%", "%%"), null);
        }
        public static void Info(string debuglog)
        {
            dlog_print((int)LogLevel.Info, tag, debuglog.Replace("%", "%%"), null);
        }

        public static void Warning(string debuglog)
        {
            dlog_print((int)LogLevel.Warning, tag, debuglog.Replace("%", "%%"), null);
        }

        public static void Error(string debuglog)
        {
            dlog_print((int)LogLevel.Error, tag, debuglog.Replace("%", "%%"), null);
        }

        public static void Fatal(string debuglog)
        {
            dlog_print((int)LogLevel.Fatal, tag, debuglog.Replace("%", "%%"), null);
        }

        /// <summary>
        /// These numbers are the priorities passed to the native call, with Debug at 3 and Fatal at
        /// 7.
        /// </summary>
        private enum LogLevel : int
        {
			Verbose = 2,
            Debug = 3,
            Info = 4,
            Warning = 5,
            Error = 6,
            Fatal = 7
        }
    }
}
