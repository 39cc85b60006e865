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
    internal static partial class Feedback
    {
        /// <summary>
        /// The library is loaded from this absolute path. Every binding in this class resolves
        /// against that one file.
        /// </summary>
        private const string LibName = "/usr/lib/libfeedback.so.0";

        // feedback_initialize
        [DllImport(Libraries.Feedback, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int feedback_initialize();

        // feedback_deinitialize
        [DllImport(Libraries.Feedback, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int feedback_deinitialize();

        /// <summary>
        /// The pattern enum is marshalled as its underlying integer, so its member values must
        /// match the native pattern numbers.
        /// </summary>
        // feedback_play
        [DllImport(Libraries.Feedback, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int feedback_play(Tizen.TV.System.Manager.FeedbackPattern pattern);

        // feedback_play_type
        [DllImport(Libraries.Feedback, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int feedback_play_type(Tizen.TV.System.Manager.FeedbackType type, Tizen.TV.System.Manager.FeedbackPattern pattern);

        // feedback_stop
        [DllImport(Libraries.Feedback, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int feedback_stop();

        /// <summary>
        /// status is passed through unchanged. The caller must supply writable native memory for
        /// the result.
        /// </summary>
        // feedback_is_supported_pattern
        [DllImport(Libraries.Feedback, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int feedback_is_supported_pattern(Tizen.TV.System.Manager.FeedbackType type, Tizen.TV.System.Manager.FeedbackPattern pattern, IntPtr status);

    }
}
