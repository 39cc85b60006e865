/*
 * Sends text messages to the platform's native log through dlog_print under one fixed tag. Each
 * public method passes its own priority value and the message, with no format arguments.
 */
using System.Runtime.InteropServices;
internal static class Interop
{
    internal static class Logger
    {
        /// <summary>
        /// Every entry written by this class carries this tag, so the whole component's output can
        /// be filtered by it.
        /// </summary>
        private const string tag = "TVWindowControl";

        [DllImport("/usr/lib/libdlog.so.0.0.0", EntryPoint = "dlog_print")]
        private static extern int dlog_print(int prio, string tag, string fmt, string[] args);

        /// <summary>
        /// These values are the priority numbers handed to dlog_print, ordered from least to most
        /// severe.
        /// </summary>
        private enum LogLevel
        {
            Verbose = 2,
            Debug = 3,
            Info = 4,
            Warning = 5,
            Error = 6,
            Fatal = 7
        }

        public static void Debug(string debuglog)
        {
            // The message is passed as the format string with null arguments, so each percent sign
            // is doubled to print literally instead of being read as a format directive.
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
    }
}
