/*
 * Writes each trace message twice: once through the native prctl entry with option
 * PR_TASK_PERF_USER_TRACE, as the tag-prefixed text plus its length, and once to the debug log
 * under a fixed tag.
 */
using System.Runtime.InteropServices;

namespace Tizen.TV.Dotnet.ReflectionEliminator
{
    internal static class TraceLogger
    {
        private const int PR_TASK_PERF_USER_TRACE = 666;

        private const string HW_LOG_TAG = "[dotnet-reflection]";

        [DllImport("/usr/lib/libglib-2.0.so.0", EntryPoint = "prctl")]
        private static extern int prctl(int opt, [MarshalAs(UnmanagedType.LPStr)]string input, int size);

        internal static void TTrace(string message)
        {
            prctl(PR_TASK_PERF_USER_TRACE, HW_LOG_TAG + " " + message, (HW_LOG_TAG + " " + message).Length);
            Log.Debug("DOTNET_REFLECTION_ELIMINATOR", message);
        }
    }
}
