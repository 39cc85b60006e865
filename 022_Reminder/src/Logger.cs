/*
 * Sends text to the platform log under one fixed tag. Each public method picks a priority from the
 * private level enum, doubles every '%' through Escape, and calls the imported print function with
 * no arguments.
 */
using System.Runtime.InteropServices;

public static partial class Interop {
    public static class Logger {
        // Do not remove tag
        private const string tag = "IREMINDER";

        /// <summary>
        /// Counting starts at 2, so Debug through Fatal are 3 through 7, which are the numbers the
        /// casts pass as priority.
        /// </summary>
        private enum LogLevel {
            Verbose = 2,
            Debug,
            Info,
            Warning,
            Error,
            Fatal
        }

        [DllImport(Libraries.dloglib, EntryPoint = "dlog_print")]
        static extern int dlog_print(int prio, string tag, string fmt, string[] args);

        /// <summary>
        /// Null input returns null because ?. skips Replace; "50% done" becomes "50%% done".
        /// </summary>
        private static string Escape(string message) {
            return message?.Replace("%", "%%");
        }

        public static void Debug(string debuglog) {
            // The message is passed as the format string with no arguments, so each '%' in the text
            // is doubled to be printed literally.
            dlog_print((int)LogLevel.Debug, tag, Escape(debuglog), null);
        }

        public static void Info(string debuglog) {
            dlog_print((int)LogLevel.Info, tag, Escape(debuglog), null);
        }

        public static void Warning(string debuglog) {
            dlog_print((int)LogLevel.Warning, tag, Escape(debuglog), null);
        }

        public static void Error(string debuglog) {
            dlog_print((int)LogLevel.Error, tag, Escape(debuglog), null);
        }

        public static void Fatal(string debuglog) {
            dlog_print((int)LogLevel.Fatal, tag, Escape(debuglog), null);
        }
    }
}
