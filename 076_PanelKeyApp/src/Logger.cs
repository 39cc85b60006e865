/*
 * Sends application log messages at four severity levels to the Tizen internal log under one fixed
 * tag. The compiler fills in the caller's source file, member name and line number at each call
 * site.
 */
using System.Runtime.CompilerServices;
using System.Diagnostics;

namespace PanelKeyApp
{
    /// <summary>Logger that is used when the logs are displayed</summary>
    class Logger
    {
        /// <summary>
        /// Tag shared by all four methods, so their entries appear together under one name in the
        /// system log.
        /// </summary>
        public const string LOGTAG = "PANEL_KEY_APP";
        /// <summary>
        /// Callers pass only the message. The optional parameters are supplied by the compiler, so
        /// passing them explicitly would replace the recorded call location.
        /// </summary>
        public static void Debug(string log,
            [CallerFilePath] string file = "",
                [CallerMemberName] string func = "",
                    [CallerLineNumber] int line = 0)
        {
            Tizen.InternalLog.Debug(LOGTAG, log, file, func, line);
        }

        public static void Info(string log,
            [CallerFilePath] string file = "",
                [CallerMemberName] string func = "",
                    [CallerLineNumber] int line = 0)
        {
            Tizen.InternalLog.Info(LOGTAG, log, file, func, line);
        }
        public static void Warn(string log,
            [CallerFilePath] string file = "",
                [CallerMemberName] string func = "",
                    [CallerLineNumber] int line = 0)
        {
            Tizen.InternalLog.Warn(LOGTAG, log, file, func, line);
        }

        public static void Error(string log,
            [CallerFilePath] string file = "",
                [CallerMemberName] string func = "",
                    [CallerLineNumber] int line = 0)
        {
            Tizen.InternalLog.Error(LOGTAG, log, file, func, line);
        }
    }
}
