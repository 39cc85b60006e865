using System;
using System.Runtime.CompilerServices;

namespace Com.Quavilor.TV.NotificationServiceApp
{
    /// <summary>
    /// It provides the method and property of the class that is commonly used.
    /// </summary>
    static class ComUtil
    {
        /// <summary>
        /// App id passed to LoadWebsocketSO.
        /// </summary>
        public const string AppId = "com.quavilor.tv.notification-serviceapp";
        /// <summary>
        /// Defines the tag that is used in the log of the class.
        /// </summary>
        public const string LOGTAG = "NOTIFICATION_SERVICE_APP";

        /// <summary>
        /// Outputs the received string to the debug log.
        /// </summary>
        /// <param name="log">The string that is to be use in the debug log.</param>
        /// <param name="func">The caller name. It is filled automatically if this parameter is not set.</param>
        /// <param name="file">The caller file path. It is filled automatically if this parameter is not set.</param>
        /// <param name="line">The caller code line. It is filled automatically if this parameter is not set.</param>
        public static void LOGD(string log, [CallerMemberName] string func = "", [CallerFilePath] string file = "", [CallerLineNumber] int line = 0)
        {
            // InternalLog takes file before func, the reverse of this method's parameter order, so
            // keep that order when editing. Callers normally omit func, file and line so the
            // compiler fills them in; passing them explicitly overrides the caller info.
            Tizen.InternalLog.Debug(LOGTAG, log, file, func, line);
        }

        /// <summary>
        /// Outputs the received string to the info log.
        /// </summary>
        /// <param name="log">The string that is to be use in the info log.</param>
        /// <param name="func">The caller name. It is filled automatically if this parameter is not set.</param>
        /// <param name="file">The caller file path. It is filled automatically if this parameter is not set.</param>
        /// <param name="line">The caller code line. It is filled automatically if this parameter is not set.</param>
        public static void LOGI(string log = "", [CallerMemberName] string func = "", [CallerFilePath] string file = "", [CallerLineNumber] int line = 0)
        {
            // Same argument order as LOGD: file, then func, then line.
            Tizen.InternalLog.Info(LOGTAG, log, file, func, line);
        }

        /// <summary>
        /// Outputs the received string to the warn log.
        /// </summary>
        /// <param name="log">The string that is to be use in the warn log.</param>
        /// <param name="func">The caller name. It is filled automatically if this parameter is not set.</param>
        /// <param name="file">The caller file path. It is filled automatically if this parameter is not set.</param>
        /// <param name="line">The caller code line. It is filled automatically if this parameter is not set.</param>
        public static void LOGW(string log, [CallerMemberName] string func = "", [CallerFilePath] string file = "", [CallerLineNumber] int line = 0)
        {
            // Same argument order as LOGD: file, then func, then line.
            Tizen.InternalLog.Warn(LOGTAG, log, file, func, line);
        }


        /// <summary>
        /// Outputs the received string to the error log.
        /// </summary>
        /// <param name="log">The string that is to be use in the error log.</param>
        /// <param name="func">The caller name. It is filled automatically if this parameter is not set.</param>
        /// <param name="file">The caller file path. It is filled automatically if this parameter is not set.</param>
        /// <param name="line">The caller code line. It is filled automatically if this parameter is not set.</param>
        public static void LOGE(string log, [CallerMemberName] string func = "", [CallerFilePath] string file = "", [CallerLineNumber] int line = 0)
        {
            // Same argument order as LOGD. SealHelper also uses this level for progress messages,
            // not only for failures.
            Tizen.InternalLog.Error(LOGTAG, log, file, func, line);
        }

        /// <summary>
        /// Converts Boolean value into Int value.
        /// </summary>
        /// <param name="b">Boolean value to convs</param>
        /// <returns>Outputs true/false to 1/0 respectively</returns>
        public static int ToInt(this bool b)
        {
            // Extension method, called as flag.ToInt(), so true gives 1 and false gives 0.
            return (b ? 1 : 0);
        }
    }
}
