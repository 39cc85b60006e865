/*
 * Forwards messages at four levels to Tizen InternalLog under one fixed tag. The compiler fills in
 * the caller's file, member name and line through the Caller attributes, so callers pass only the
 * message.
 */
using System.Runtime.CompilerServices;
using Tizen;

namespace Com.Quavilor.TV.NotificationApp
{
    internal class NotiLogger
    {
        /// <summary>
        /// Every message from these methods carries this tag, so filtering on it isolates this
        /// app's log output.
        /// </summary>
        public const string LOGTAG = "NOTIFICATION_UI_APP";

        public static void Debug(string log, [CallerFilePath] string file = "", [CallerMemberName] string func = "",
            [CallerLineNumber] int line = 0)
        {
            InternalLog.Debug(LOGTAG, log, file, func, line);
        }

        public static void Info(string log, [CallerFilePath] string file = "", [CallerMemberName] string func = "",
            [CallerLineNumber] int line = 0)
        {
            InternalLog.Info(LOGTAG, log, file, func, line);
        }

        public static void Warn(string log, [CallerFilePath] string file = "", [CallerMemberName] string func = "",
            [CallerLineNumber] int line = 0)
        {
            InternalLog.Warn(LOGTAG, log, file, func, line);
        }

        public static void Error(string log, [CallerFilePath] string file = "", [CallerMemberName] string func = "",
            [CallerLineNumber] int line = 0)
        {
            InternalLog.Error(LOGTAG, log, file, func, line);
        }
    }
}
