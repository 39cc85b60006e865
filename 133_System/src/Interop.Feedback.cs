using Tizen.TV.System.Manager;
using System;
using System.Runtime.InteropServices;

internal static partial class Interop
{
    /// <summary>
    /// Haptic and sound feedback bindings. feedback_initialize is expected before play calls and
    /// feedback_deinitialize after them. The last argument of feedback_is_supported_pattern is a
    /// pointer to caller-owned memory that receives the result.
    /// </summary>
    internal static class Feedback
    {
        // feedback_initialize
        [DllImport(Libraries.Feedback)]
        internal static extern int feedback_initialize();

        // feedback_deinitialize
        [DllImport(Libraries.Feedback)]
        internal static extern int feedback_deinitialize();

        // feedback_play
        [DllImport(Libraries.Feedback)]
        internal static extern int feedback_play(Tizen.TV.System.Manager.FeedbackPattern pattern);

        // feedback_play_type
        [DllImport(Libraries.Feedback)]
        internal static extern int feedback_play_type(Tizen.TV.System.Manager.FeedbackType type, Tizen.TV.System.Manager.FeedbackPattern pattern);

        // feedback_stop
        [DllImport(Libraries.Feedback)]
        internal static extern int feedback_stop();

        // feedback_is_supported_pattern
        [DllImport(Libraries.Feedback)]
        internal static extern int feedback_is_supported_pattern(Tizen.TV.System.Manager.FeedbackType type, Tizen.TV.System.Manager.FeedbackPattern pattern, IntPtr status);

    }
}
