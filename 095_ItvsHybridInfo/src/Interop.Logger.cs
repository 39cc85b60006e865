/*
 * Sends log messages to the native dlog service under one fixed tag, with one public method per
 * severity. Each method turns its LogLevel into the integer priority that dlog_print expects and
 * escapes the message before the call.
 */
using System.Runtime.InteropServices;

public static partial class Interop
{
    public static class Logger
    {
        /// <summary>
        /// Every message from this assembly is printed under this tag, so it is the key for
        /// filtering the log.
        /// </summary>
        private const string tag = "cs-hybrid-info";

        /// <summary>
        /// Messages are passed as the format string with no arguments, so any % in a message is
        /// doubled to be printed literally.
        /// </summary>
        [DllImport(Libraries.dloglib, CallingConvention = CallingConvention.Cdecl)]
        private static extern int dlog_print(int prio, string tag, string fmt, string[] args);

        public static void Debug(string debuglog)
        {
            // For example, "50% done" is sent as "50%% done" and printed as "50% done".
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
        /// These values are passed as the raw dlog priority integer; Verbose is declared but no
        /// public method uses it.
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
    }
}
