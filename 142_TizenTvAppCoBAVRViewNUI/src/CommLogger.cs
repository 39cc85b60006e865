/*
 * Sends messages at four log levels to InternalLog under the fixed LOGTAG, along with the calling
 * file, member and line that the compiler fills in through caller-info attributes. InfoC logs at
 * info level under a second tag instead.
 */
using System.Runtime.CompilerServices;

namespace Tizen.Tv.App.CoBA.VRView.NUI
{
    class CommLogger
    {
        public const string LOGTAG = "VIRTUALREMOTE";
        public const string LOGTAG_COBA_PRINT = "VIRTUALREMOTE_COBA";

        /// <summary>
        /// Leave file, func and line unset at call sites, because any argument passed explicitly
        /// replaces the value the compiler supplies for the caller.
        /// </summary>
        public static void Debug(string log, [CallerFilePath] string file = "",
            [CallerMemberName] string func = "", [CallerLineNumber] int line = 0)
        {
            InternalLog.Debug(LOGTAG, log, file, func, line);
        }

        public static void Info(string log, [CallerFilePath] string file = "",
            [CallerMemberName] string func = "", [CallerLineNumber] int line = 0)
        {
            InternalLog.Info(LOGTAG, log, file, func, line);
        }

        public static void Warn(string log, [CallerFilePath] string file = "",
            [CallerMemberName] string func = "", [CallerLineNumber] int line = 0)
        {
            InternalLog.Warn(LOGTAG, log, file, func, line);
        }

        public static void Error(string log, [CallerFilePath] string file = "",
            [CallerMemberName] string func = "", [CallerLineNumber] int line = 0)
        {
            InternalLog.Error(LOGTAG, log, file, func, line);
        }

        /// <summary>
        /// Works like Info except that its entries carry LOGTAG_COBA_PRINT instead of LOGTAG.
        /// </summary>
        public static void InfoC(string log, [CallerFilePath] string file = "",
            [CallerMemberName] string func = "", [CallerLineNumber] int line = 0)
        {
            InternalLog.Info(LOGTAG_COBA_PRINT, log, file, func, line);
        }
    }

}
