/*
 * Declares a logger whose methods all take the caller's source file path, member name and line
 * number as optional parameters. The compiler fills these in through the caller-info attributes,
 * so callers pass only a message. Passing an explicit value overrides what the compiler supplies.
 */
using System.Runtime.CompilerServices;

namespace PanelKeyApp.Core.Infrastructures
{
    public interface ILogger
    {
        void Debug(string message,
            [CallerFilePath] string file = "",
            [CallerMemberName] string func = "",
            [CallerLineNumber] int line = 0);

        void Error(string message,
           [CallerFilePath] string file = "",
           [CallerMemberName] string func = "",
           [CallerLineNumber] int line = 0);

        void Info(string message,
            [CallerFilePath] string file = "",
            [CallerMemberName] string func = "",
            [CallerLineNumber] int line = 0);

        void Fatal(string message,
            [CallerFilePath] string file = "",
            [CallerMemberName] string func = "",
            [CallerLineNumber] int line = 0);

        void Verbose(string message,
            [CallerFilePath] string file = "",
            [CallerMemberName] string func = "",
            [CallerLineNumber] int line = 0);

        void Warn(string message,
            [CallerFilePath] string file = "",
            [CallerMemberName] string func = "",
            [CallerLineNumber] int line = 0);

        /// <summary>
        /// TraceBegin and TraceEnd take no message, only the caller-info location, so each call
        /// records just where it was made.
        /// </summary>
        void TraceBegin(
            [CallerFilePath] string file = "",
            [CallerMemberName] string func = "",
            [CallerLineNumber] int line = 0);

        void TraceEnd(
            [CallerFilePath] string file = "",
            [CallerMemberName] string func = "",
            [CallerLineNumber] int line = 0);
    }
}
