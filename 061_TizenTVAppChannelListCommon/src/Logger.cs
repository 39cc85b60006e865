/*
 * Sends the channel apps' log lines to the platform Log under one fixed tag, with the file, member
 * and line of each call site.
 */
using System.Runtime.CompilerServices;

namespace Tizen.TV.App.ChannelList.Common
{
    /// <summary>
    /// The channel apps' log: one tag, the calling member (or the name given) before each message.
    /// </summary>
    public static class Logger
    {
        private const string Tag = "CHANNEL_LIST";

        /// <summary>
        /// CallerMemberName, CallerFilePath and CallerLineNumber fill func, file and line at each
        /// call site, and passing func explicitly replaces the member name; Log takes them in file,
        /// func, line order.
        /// </summary>
        public static void Debug(string message, [CallerMemberName] string func = "", [CallerFilePath] string file = "", [CallerLineNumber] int line = 0) => Log.Debug(Tag, message, file, func, line);
        public static void Info(string message, [CallerMemberName] string func = "", [CallerFilePath] string file = "", [CallerLineNumber] int line = 0) => Log.Info(Tag, message, file, func, line);
        public static void Error(string message, [CallerMemberName] string func = "", [CallerFilePath] string file = "", [CallerLineNumber] int line = 0) => Log.Error(Tag, message, file, func, line);
        public static void Fatal(string message, [CallerMemberName] string func = "", [CallerFilePath] string file = "", [CallerLineNumber] int line = 0) => Log.Fatal(Tag, message, file, func, line);
        /// <summary>
        /// Performance has no level of its own: it logs at Info with a "[PERF] " prefix.
        /// </summary>
        public static void Performance(string message, [CallerMemberName] string func = "", [CallerFilePath] string file = "", [CallerLineNumber] int line = 0) => Log.Info(Tag, "[PERF] " + message, file, func, line);
    }
}
