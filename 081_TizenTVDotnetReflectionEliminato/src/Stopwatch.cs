/*
 * Marks the start and end of a named section in two ways: a tagged text sent through prctl with
 * the user-trace option, and a Begin/End pair on Tracer. Call Start before PrintResult for each
 * section.
 */
using System.Runtime.InteropServices;

namespace Tizen.TV.Dotnet.ReflectionEliminator
{
    internal static class Stopwatch
    {
        private static global::System.Diagnostics.Stopwatch sw;

        [DllImport("/usr/lib/libglib-2.0.so.0", EntryPoint = "prctl")]
        private static extern int prctl(int opt, [MarshalAs(UnmanagedType.LPStr)] string input, int size);

        private const int PR_TASK_PERF_USER_TRACE = 666;
        private const string HW_LOG_TAG = "[dotnet-reflection]";

        internal static void Start(string message)
        {
            TTrace("START " + message);
            Tracer.Begin("[DotNET] " + message);
        }

        internal static void PrintResult(string message)
        {
            TTrace("END   " + message);
            Tracer.End();
        }

        public static void TTrace(string message)
        {
            // For example, Start("Load") sends "[dotnet-reflection] START Load".
            prctl(PR_TASK_PERF_USER_TRACE, HW_LOG_TAG + ' ' + message, message.Length);
        }
    }
}
