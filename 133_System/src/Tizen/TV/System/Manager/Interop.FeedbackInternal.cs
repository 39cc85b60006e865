using System.Runtime.InteropServices;

namespace Tizen.TV.System.Manager
{
    /// <summary>
    /// These are unsafe wrappers with no privilege check. Callers in this assembly are responsible
    /// for any gating.
    /// </summary>
    internal class FeedbackInternal
    {
        /// <summary>
        /// This binds the same library path as Interop.Feedback. Both sets of imports share one
        /// native feedback state.
        /// </summary>
        internal struct Internal
        {
            private const string LibName = "/usr/lib/libfeedback.so.0";

            [DllImport(LibName, CallingConvention = CallingConvention.Cdecl)]
            internal static extern unsafe int feedback_play_type_by_name(sbyte* type, sbyte * pattern);

            [DllImport(LibName, CallingConvention = CallingConvention.Cdecl)]
            internal static extern unsafe int feedback_get_resource_path(FeedbackType type, FeedbackPattern pattern, sbyte** path);

            [DllImport(LibName, CallingConvention = CallingConvention.Cdecl)]
            internal static extern unsafe int feedback_set_resource_path(FeedbackType type, FeedbackPattern pattern, sbyte* path);
        }

        #region static methods
        /// <summary>
        /// Plays the feedback by pattern
        /// </summary>
        /// <param name="type">[in]feedback type name</param>
        /// <param name="pattern">[in]feedback type(SOUND/VIBRATION/LED) value name</param>
        /// <manifest>http://tizen.org/privilege/internal/default/platform </manifest>
        /// <return>0 [int] on success, non-zero on error</return>
        internal static unsafe int FeedbackPlayTypeByName(sbyte* type, sbyte* pattern)
        {
            sbyte* nativeType = type;
            sbyte* nativePattern = pattern;
            int ret = Internal.feedback_play_type_by_name(nativeType, nativePattern);
            return ret;
        }

        /// <summary>
        /// Acquires the resource file path of feedback by pattern
        /// </summary>
        /// <param name="type">[in] The feedback type</param>
        /// <param name="pattern">[in] The feedback type(SOUND/VIBRATION/LED) value</param>
        /// <param name="path">[out] The resource file path of feedback (string). This value is an allocated string memory. So if you want to use this value, \n
        /// you should allocate another string memory and then copy this allocated memory to the new memory. After that, user should also free this allocated memory.</param>
        /// <manifest>http://tizen.org/privilege/internal/default/platform </manifest>
        /// <return>0 [int] on success, non-zero on error</return>
        internal static unsafe int FeedbackGetResourcePath(FeedbackType type, FeedbackPattern pattern, sbyte** path)
        {
            FeedbackType nativeType = type;
            FeedbackPattern nativePattern = pattern;
            sbyte** nativePath = path;
            int ret = Internal.feedback_get_resource_path(nativeType, nativePattern, nativePath);
            return ret;
        }

        /// <summary>
        /// Sets the path of resource for pattern. This API should be called before preparation of feedback
        /// </summary>
        /// <param name="type">[in] The feedback type</param>
        /// <param name="pattern">[in] The feedback type(SOUND/VIBRATION/LED) value</param>
        /// <param name="path">[in] The resource file path of feedback (string)</param>
        /// <manifest>http://tizen.org/privilege/internal/default/platform </manifest>
        /// <return>0 [int] on success, non-zero on error</return>
        internal static unsafe int FeedbackSetResourcePath(FeedbackType type, FeedbackPattern pattern, sbyte* path)
        {
            FeedbackType nativeType = type;
            FeedbackPattern nativePattern = pattern;
            sbyte* nativePath = path;
            int ret = Internal.feedback_set_resource_path(nativeType, nativePattern, nativePath);
            return ret;
        }
        #endregion

    }
}
