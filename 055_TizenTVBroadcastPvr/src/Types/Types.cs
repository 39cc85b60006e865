/*
 * Holds shared constants for the PVR wrapper, the absolute path of the native PVR library used by
 * every DllImport in PvrServiceCTypeAPI, and a small logger. The logger forwards messages to the
 * platform dlog library under one fixed tag.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;

namespace Tizen.TV.Broadcast.Pvr.Types
{
    /// <summary>
    /// Constants for PVR service.
    /// </summary>
    [SuppressMessage("StyleCop.CSharp.SpacingRules", "SA1009:ClosingParenthesisMustBeSpacedCorrectly", Justification = "Parenthesized negative constants")]
    [SuppressMessage("StyleCop.CSharp.SpacingRules", "SA1008:OpeningParenthesisMustBeSpacedCorrectly", Justification = "Parenthesized negative constants")]
    public class Macro
    {
        public const int PsMaxStrLen = 255;
        public const int PsMaxErrStrLen = 255;
        public const int PsMaxFileLen = 255;
        public const int PsMaxBufLen = 1024;
        public const int DefaultServiceId = 0;
        /// <summary>
        /// Declared as ulong rather than int, so it fits the ulong service_id parameters of the
        /// native calls, and its value is larger than int.MaxValue.
        /// </summary>
        public const ulong CompositeRecordingServiceId = 4294967294;
        public const int DefaultUid = (-1);
        public const int DefaultHandle = (-1);
        public const int DefaultChannelType = (-1);
        public const int PsMaxFpCount = 300;
        public const int PvrPrograminfoGuidanceLength = 150;
        public const int PvrPrograminfoSynopsisLength = 4096;
        public const int PvrPrograminfoSeriesNameLength = 4096;
        public const int PvrChannelInfoLength = 255;
        public const int PvrPrograminfoGroupTiTleLength = 80;
        public const int StringLength = 256;
        public const int VersionForTizen = 20;
    }
}

namespace Tizen.TV.Broadcast.Pvr.Library
{
    internal class Library
    {
         private const string prefix = "/usr/lib/";
         private const string postfix = ".so";
         /// <summary>
         /// An absolute path makes the runtime load exactly this file instead of searching the
         /// library paths.
         /// </summary>
         public const string PvrLib = "/usr/lib/libpvr-service-api.so";
     }
}

internal static class Interop
{
    internal static class Libraries
    {
        public const string dloglib = "/usr/lib/libdlog.so.0.0.0";
        public const string ITVSlib = "/usr/lib/libslive-provider.so.0.1";
    }
    internal static class Logger
    {
        /// <summary>
        /// dlog_print is printf-style. Every wrapper below passes the message as the format string
        /// and leaves args null.
        /// </summary>
        [DllImport(Interop.Libraries.dloglib)]
        private static extern int dlog_print(int prio, string tag, string fmt, string[] args);

        /// <summary>
        /// Each value is cast to int and sent as the prio argument.
        /// </summary>
        enum LogLevel : int
        {
            Verbose = 2,
            Debug   = 3,
            Info    = 4,
            Warning = 5,
            Error   = 6,
            Fatal   = 7
        }

        private const string tag = "CSharpPvrService";

        public static void Debug(string debuglog)
        {
            // Doubling each % stops a literal percent sign from being read as a conversion with no
            // argument behind it. For example, "50% done" becomes "50%% done" and logs as "50%
            // done". A null message throws NullReferenceException before any native call is made.
            dlog_print((int)LogLevel.Debug, tag, debuglog.Replace("%", "%%"), null);
        }
        public static void Info(string debuglog)
        {
            dlog_print((int)LogLevel.Info, tag, debuglog.Replace("%", "%%"), null);
        }
        public static void Warning(string debuglog)
        {
            dlog_print((int)LogLevel.Warning, tag, debuglog.Replace("%", "%%"), null);
        }
        public static void Error(string debuglog)
        {
            dlog_print((int)LogLevel.Error, tag, debuglog.Replace("%", "%%"), null);
        }
        public static void Fatal(string debuglog)
        {
            dlog_print((int)LogLevel.Fatal, tag, debuglog.Replace("%", "%%"), null);
        }
    }

}
