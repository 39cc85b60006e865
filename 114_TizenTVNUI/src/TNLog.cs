/*
 * Thin logging front for the TV UI components: each level method takes only the message, while the
 * compiler fills in the caller's member, file and line at the call site. Print forwards them to
 * one shared DlogLogger together with the calling thread's managed id and a raw Stopwatch
 * timestamp.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Threading;

namespace Tizen.TV.NUI
{
    /// <summary>
    /// The log of the TV UI components: each call hands the message, with its level and the
    /// caller's member, file and line, to the logger (DlogLogger with the "TVNUI" tag).
    /// </summary>
    internal static class TNLog
    {
        /// <summary>
        /// Created once per process, so every level and caller shares this single logger and its
        /// tag.
        /// </summary>
        private static readonly ITNLog logger = new DlogLogger("TVNUI");

        public static void D(string message, [CallerMemberName] string memberName = "", [CallerFilePath] string filePath = "", [CallerLineNumber] int lineNumber = 0)
            => Print(LogLevel.Debug, "D", message, memberName, filePath, lineNumber);

        public static void I(string message, [CallerMemberName] string memberName = "", [CallerFilePath] string filePath = "", [CallerLineNumber] int lineNumber = 0)
            => Print(LogLevel.Information, "I", message, memberName, filePath, lineNumber);

        public static void W(string message, [CallerMemberName] string memberName = "", [CallerFilePath] string filePath = "", [CallerLineNumber] int lineNumber = 0)
            => Print(LogLevel.Warning, "W", message, memberName, filePath, lineNumber);

        public static void E(string message, [CallerMemberName] string memberName = "", [CallerFilePath] string filePath = "", [CallerLineNumber] int lineNumber = 0)
            => Print(LogLevel.Error, "E", message, memberName, filePath, lineNumber);

        public static void P(string message, [CallerMemberName] string memberName = "", [CallerFilePath] string filePath = "", [CallerLineNumber] int lineNumber = 0)
            => Print(LogLevel.Performance, "P", message, memberName, filePath, lineNumber);

        private static void Print(LogLevel level, string levelString, string message, string memberName, string filePath, int lineNumber)
        {
            // The timestamp is in Stopwatch ticks, not microseconds; dividing by
            // Stopwatch.Frequency gives seconds.
            logger.Print(level, levelString, message, memberName, filePath, lineNumber, Thread.CurrentThread.ManagedThreadId, Stopwatch.GetTimestamp());
        }
    }
}
