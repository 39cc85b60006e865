// Stand-in for the Tizen platform's internal dlog wrapper (Tizen.InternalLog): same output as Tizen.Log.
using System.Runtime.CompilerServices;

namespace Tizen
{
    /// <summary>
    /// Each level passes its one-letter level to Log.Write, so lines go to standard error in Log's
    /// format, not to dlog as on Tizen.
    /// </summary>
    public static class InternalLog
    {
        public static void Verbose(string tag, string message, [CallerFilePath] string file = "", [CallerMemberName] string func = "", [CallerLineNumber] int line = 0) => Log.Write("V", tag, message, file, func, line);

        public static void Debug(string tag, string message, [CallerFilePath] string file = "", [CallerMemberName] string func = "", [CallerLineNumber] int line = 0) => Log.Write("D", tag, message, file, func, line);

        public static void Info(string tag, string message, [CallerFilePath] string file = "", [CallerMemberName] string func = "", [CallerLineNumber] int line = 0) => Log.Write("I", tag, message, file, func, line);

        public static void Warn(string tag, string message, [CallerFilePath] string file = "", [CallerMemberName] string func = "", [CallerLineNumber] int line = 0) => Log.Write("W", tag, message, file, func, line);

        public static void Error(string tag, string message, [CallerFilePath] string file = "", [CallerMemberName] string func = "", [CallerLineNumber] int line = 0) => Log.Write("E", tag, message, file, func, line);

        public static void Fatal(string tag, string message, [CallerFilePath] string file = "", [CallerMemberName] string func = "", [CallerLineNumber] int line = 0) => Log.Write("F", tag, message, file, func, line);
    }
}
