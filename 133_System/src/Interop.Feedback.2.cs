using System;
using System.Runtime.InteropServices;

internal static partial class Interop
{
    internal static partial class Feedback
    {
        /// <summary>
        /// The library is loaded from this absolute path. Every binding in this class resolves
        /// against that one file.
        /// </summary>
        private const string LibName = "/usr/lib/libfeedback.so.0";

        [DllImport(LibName, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int feedback_initialize();

        [DllImport(LibName, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int feedback_deinitialize();

        /// <summary>
        /// The pattern enum is marshalled as its underlying integer, so its member values must
        /// match the native pattern numbers.
        /// </summary>
        [DllImport(LibName, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int feedback_play(Tizen.TV.System.Manager.FeedbackPattern pattern);

        [DllImport(LibName, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int feedback_play_type(Tizen.TV.System.Manager.FeedbackType type, Tizen.TV.System.Manager.FeedbackPattern pattern);

        [DllImport(LibName, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int feedback_stop();

        /// <summary>
        /// status is passed through unchanged. The caller must supply writable native memory for
        /// the result.
        /// </summary>
        [DllImport(LibName, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int feedback_is_supported_pattern(Tizen.TV.System.Manager.FeedbackType type, Tizen.TV.System.Manager.FeedbackPattern pattern, IntPtr status);
    }
}
