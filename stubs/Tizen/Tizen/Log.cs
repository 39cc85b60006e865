// Stand-in for the Tizen platform's dlog wrapper (Tizen.Log): writes each line to standard error.
using System;
using System.IO;
using System.Runtime.CompilerServices;

namespace Tizen
{
    public static class Log
    {
        internal static void Write(string level, string tag, string message, string file, string func, int line)
        {
            Console.Error.WriteLine("{0}/{1}: {2}: {3}({4}) > {5}", level, tag, Path.GetFileName(file), func, line, message);
        }

        public static void Verbose(string tag, string message, [CallerFilePath] string file = "", [CallerMemberName] string func = "", [CallerLineNumber] int line = 0) => Write("V", tag, message, file, func, line);

        public static void Debug(string tag, string message, [CallerFilePath] string file = "", [CallerMemberName] string func = "", [CallerLineNumber] int line = 0) => Write("D", tag, message, file, func, line);

        public static void Info(string tag, string message, [CallerFilePath] string file = "", [CallerMemberName] string func = "", [CallerLineNumber] int line = 0) => Write("I", tag, message, file, func, line);

        public static void Warn(string tag, string message, [CallerFilePath] string file = "", [CallerMemberName] string func = "", [CallerLineNumber] int line = 0) => Write("W", tag, message, file, func, line);

        public static void Error(string tag, string message, [CallerFilePath] string file = "", [CallerMemberName] string func = "", [CallerLineNumber] int line = 0) => Write("E", tag, message, file, func, line);

        public static void Fatal(string tag, string message, [CallerFilePath] string file = "", [CallerMemberName] string func = "", [CallerLineNumber] int line = 0) => Write("F", tag, message, file, func, line);
    }
}
