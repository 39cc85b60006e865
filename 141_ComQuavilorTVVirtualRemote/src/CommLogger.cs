/*
 * Sends the app's log messages to the Tizen internal log under one fixed tag. Each wrapper has the
 * compiler fill in the caller's file path, member name and line through caller-info attributes, so
 * a call site passes only the message text. Every member is static and holds no state, so calls
 * may come from any class in any order.
 */
using System.Diagnostics.Contracts;
using Tizen;
namespace Com.Quavilor.TV.VirtualRemote
{
    class CommLogger
    {
        /// <summary>
        /// Tag attached to every entry written here; changing it moves all of the app's messages
        /// under a different tag in the device log.
        /// </summary>
        public const string LOGTAG = "VIRTUALREMOTE";
        /// <summary>
        /// The three caller-info parameters are filled by the compiler at each call site; passing
        /// them explicitly overrides that, which lets a forwarding caller keep the original place.
        /// </summary>
        public static void Debug(string log,
        [System.Runtime.CompilerServices.CallerFilePath] string file = "",
        [System.Runtime.CompilerServices.CallerMemberName] string func = "",
        [System.Runtime.CompilerServices.CallerLineNumber] int line = 0)
        {
            InternalLog.Debug(LOGTAG, log, file, func, line);
        }
        public static void Info(string log,
        [System.Runtime.CompilerServices.CallerFilePath] string file = "",
        [System.Runtime.CompilerServices.CallerMemberName] string func = "",
        [System.Runtime.CompilerServices.CallerLineNumber] int line = 0)
        {
            InternalLog.Info(LOGTAG, log, file, func, line);
        }
        public static void Warn(string log,
        [System.Runtime.CompilerServices.CallerFilePath] string file = "",
        [System.Runtime.CompilerServices.CallerMemberName] string func = "",
        [System.Runtime.CompilerServices.CallerLineNumber] int line = 0)
        {
            InternalLog.Warn(LOGTAG, log, file, func, line);
        }
        public static void Error(string log,
        [System.Runtime.CompilerServices.CallerFilePath] string file = "",
        [System.Runtime.CompilerServices.CallerMemberName] string func = "",
        [System.Runtime.CompilerServices.CallerLineNumber] int line = 0)
        {
            InternalLog.Error(LOGTAG, log, file, func, line);
        }
        /// <summary>
        /// Writes at error level, exactly as Error does, so trace messages appear alongside errors
        /// rather than at a separate level.
        /// </summary>
        public static void Trace(string log,
        [System.Runtime.CompilerServices.CallerFilePath] string file = "",
        [System.Runtime.CompilerServices.CallerMemberName] string func = "",
        [System.Runtime.CompilerServices.CallerLineNumber] int line = 0)
        {
            InternalLog.Error(LOGTAG, log, file, func, line);
        }
        /// <summary>
        /// Also writes at error level, so its output cannot be told apart by level from Trace or
        /// Error.
        /// </summary>
        public static void Trace1(string log,
        [System.Runtime.CompilerServices.CallerFilePath] string file = "",
        [System.Runtime.CompilerServices.CallerMemberName] string func = "",
        [System.Runtime.CompilerServices.CallerLineNumber] int line = 0)
        {
            InternalLog.Error(LOGTAG, log, file, func, line);
        }
        public static void TraceErr(string log,
        [System.Runtime.CompilerServices.CallerFilePath] string file = "",
        [System.Runtime.CompilerServices.CallerMemberName] string func = "",
        [System.Runtime.CompilerServices.CallerLineNumber] int line = 0) { }
        // The caller's place, for the calls that hand file, member and line on by hand.
        public static string GetFileName([System.Runtime.CompilerServices.CallerFilePath] string file = "") => file;
        /// <summary>
        /// Returns the calling member's name, e.g. "LaunchSelf" when called from inside that
        /// method.
        /// </summary>
        public static string GetMethodName([System.Runtime.CompilerServices.CallerMemberName] string func = "") => func;
        /// <summary>
        /// Returns the line of the call itself, not the line of this method.
        /// </summary>
        public static int GetLineNumber([System.Runtime.CompilerServices.CallerLineNumber] int line = 0) => line;
    }
}
