using System;
using System.IO;
using Tizen.TV.Security.Privilege;

namespace Tizen.TV.System.Manager
{
    /// <summary>
    /// Every public method checks the platform privilege first and throws MethodAccessException
    /// before any native call. The native return code is handed back unchanged.
    /// </summary>
    public class Feedback
    {
        internal class PrivilegeUtil
        {
            /// <summary>
            /// Read once at construction from /proc/self/attr/current. It is reused for every later
            /// check.
            /// </summary>
            private string smackLabel;
            private string uid;
            private string clientSession;

            internal PrivilegeUtil()
            {
                // A failed Cynara initialisation throws here. Because privUtil is built by a
                // static initialiser, the first IsAllowedStatic call then fails with
                // TypeInitializationException.
                if (Tizen.TV.Security.Privilege.Cynara.CynaraInitialize(false) != (int)Cynara.CynaraResult.CYNARA_API_SUCCESS)
                {
                    throw new IOException("Cynara initialization failed");
                }
                try { smackLabel = File.ReadAllText(@"/proc/self/attr/current"); }
                catch (global::System.IO.IOException) { smackLabel = ""; } // a host without a security module has no label: the check runs unlabelled
                uid = Cynara.GetUid();
                // An empty client session is passed to every CynaraCheck made by this instance.
                clientSession = "";
            }
            ~PrivilegeUtil()
            {
                // The finalizer ends the Cynara session. No other code in this class finishes it.
                Cynara.CynaraFinish();
            }
            public bool IsAllowed(string privilegeName)
            {
                // Only CYNARA_API_ACCESS_ALLOWED counts as allowed. Any other result, including an
                // error code, denies access.
                if ((int)Cynara.CynaraResult.CYNARA_API_ACCESS_ALLOWED != Tizen.TV.Security.Privilege.Cynara.CynaraCheck(smackLabel, clientSession, uid, privilegeName))
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
            /// <summary>
            /// Checks whether or not the specified platform privilege is allowed.
            /// </summary>
			/// <privilege> http://tizen.org/privilege/internal/default/platform </privilege>
			/// <returns>true if required privilege is allowed; false otherwise.</returns>
			/// <since_tizen> 3 </since_tizen>
	    	public static bool IsAllowedStatic(string privilegeName) { return privUtil.IsAllowed(privilegeName); }
            /// <summary>
            /// This is one shared instance for the process. The Cynara session opens on first use
            /// of IsAllowedStatic and stays open.
            /// </summary>
            private static PrivilegeUtil privUtil = new PrivilegeUtil();

        }
		private static string PlatformPrivilege = "http://tizen.org/privilege/internal/default/platform";
        /// <summary>
        ///  Initialize the feedback framework
        /// </summary>
        /// <manifest>http://tizen.org/privilege/internal/default/platform </manifest>
        /// <return>0 [int] on success, non-zero on error</return>
        public static int FeedbackInitialize()
        {
            int ret = 0;
            // The privilege check comes before the native call, so an unprivileged caller never
            // reaches libfeedback.
            if (!PrivilegeUtil.IsAllowedStatic(PlatformPrivilege))
            {
                throw new global::System.MethodAccessException(PlatformPrivilege);
            }
            ret = Interop.Feedback.feedback_initialize();
            return ret;
        }

        /// <summary>
        ///  Deinitialize the feedback framework
        /// </summary>
        /// <manifest>http://tizen.org/privilege/internal/default/platform </manifest>
        /// <return>0 [int] on success, non-zero on error</return>
        public static int FeedbackDeinitialize()
        {
            int ret = 0;
            if (!PrivilegeUtil.IsAllowedStatic(PlatformPrivilege))
            {
                throw new global::System.MethodAccessException(PlatformPrivilege);
            }
            ret = Interop.Feedback.feedback_deinitialize();
            return ret;
        }

        /// <summary>
        /// Plays the feedback by type
        /// </summary>
        /// <param name="pattern">sound/vibration/led pattern</param>
        /// <manifest>http://tizen.org/privilege/internal/default/platform </manifest>
        /// <return>0 [int] on success, non-zero on error</return>
        public static int FeedbackPlay(FeedbackPattern pattern)
        {
            int ret = 0;
            if (!PrivilegeUtil.IsAllowedStatic(PlatformPrivilege))
            {
                throw new global::System.MethodAccessException(PlatformPrivilege);
            }
            FeedbackPattern nativePattern = pattern;
            ret = Interop.Feedback.feedback_play(nativePattern);
            return ret;
        }

        /// <summary>
        /// Plays the feedback by pattern
        /// </summary>
        /// <param name="type">feedback type (Sound/Vibration/LED)</param>
        /// <param name="pattern">feedback type(Sound/Vibration/LED) value</param>
        /// <manifest>http://tizen.org/privilege/internal/default/platform </manifest>
        /// <return>0 [int] on success, non-zero on error</return>
        public static int FeedbackPlayType(FeedbackType type, FeedbackPattern pattern)
        {
            int ret = 0;
            FeedbackType nativeType = type;
            FeedbackPattern nativePattern = pattern;
            // In this method the arguments are copied before the check, but the check still runs
            // before the native call.
            if (!PrivilegeUtil.IsAllowedStatic(PlatformPrivilege))
            {
                throw new global::System.MethodAccessException(PlatformPrivilege);
            }
            ret = Interop.Feedback.feedback_play_type(nativeType, nativePattern);
            return ret;
        }

        /// <summary>
        /// Stops the feedback if it is playing
        /// </summary>
        /// <manifest>http://tizen.org/privilege/internal/default/platform </manifest>
        /// <return>0 [int] on success, non-zero on error</return>
        public static int FeedbackStop()
        {
            int ret = 0;
            if (!PrivilegeUtil.IsAllowedStatic(PlatformPrivilege))
            {
                throw new global::System.MethodAccessException(PlatformPrivilege);
            }
            ret = Interop.Feedback.feedback_stop();
            return ret;
        }

        /// <summary>
        /// Check whether the device supports this pattern or not
        /// </summary>
        /// <param name="type">feedback type(Sound/Vibration/LED)</param>
        /// <param name="pattern">feedback type(Sound/Vibration/LED) value</param>
        /// <param name="status">the pointer to return whether the device supports this pattern or not</param>
        /// <manifest>http://tizen.org/privilege/internal/default/platform </manifest>
        /// <return>0 [int] on success, non-zero on error</return>
        public static int FeedbackIsSupportedPattern(FeedbackType type, FeedbackPattern pattern, IntPtr status)
        {
            int ret = 0;
            if (!PrivilegeUtil.IsAllowedStatic(PlatformPrivilege))
            {
                throw new global::System.MethodAccessException(PlatformPrivilege);
            }
            FeedbackType nativeType = type;
            FeedbackPattern nativePattern = pattern;
            // The pointer is forwarded as is. The native call writes the supported flag through
            // it.
            IntPtr nativeStatus = status;
            ret = Interop.Feedback.feedback_is_supported_pattern(nativeType, nativePattern, nativeStatus);
            return ret;

        }

    }
}
