using System;
using Tizen.TV.Security.Privilege;
using System.IO;

namespace Tizen.TV.System.Manager
{
    /// <summary>
    /// DDDisplay provide to get display informations.
    /// </summary>
    public class DDDisplay
    {
        private static string PlatformPrivilege = "http://tizen.org/privilege/internal/default/platform";
        /// <summary>
        /// Privilege is used to check privilege is exist in TV.
        /// </summary>
        internal class PrivilegeUtil
        {
            /// <summary>
            /// A separate privilege helper from the one in RscManager, with its own Cynara setup
            /// and its own single instance.
            /// </summary>
            private static PrivilegeUtil privUtil = new PrivilegeUtil();
            string smackLabel;
            string uid;
            string clientSession;

            internal PrivilegeUtil()
            {
                if (Cynara.CynaraInitialize(false) != (int)Cynara.CynaraResult.CYNARA_API_SUCCESS)
                {
                    throw new IOException("Cynara initialization failed");
                }
                // The label is read once, at first use, and cached for all later checks.
                try { smackLabel = File.ReadAllText("/proc/self/attr/current"); }
                catch (global::System.IO.IOException) { smackLabel = ""; } // a host without a security module has no label: the check runs unlabelled
                uid = Cynara.GetUid();
                clientSession = "";
            }

            /// <summary>
            /// Runs only at process teardown, because the single instance is rooted in a static
            /// field.
            /// </summary>
            ~PrivilegeUtil()
            {
                Cynara.CynaraFinish();
            }

            /// <summary>
            /// Check privilege is exist or not
            /// </summary>

            public bool IsAllowed(string privilegeName)
            {
                int result = Cynara.CynaraCheck(smackLabel, clientSession, uid, privilegeName);
                // Any non-success result, including errors, is treated as no permission.
                if (result != (int)Cynara.CynaraResult.CYNARA_API_ACCESS_ALLOWED)
                {
                    return false;
                }
                return true;;
            }

            public static bool IsAllowedStatic(string privilegeName)
            {
                return privUtil.IsAllowed(privilegeName);
            }
        }

        /// <summary>
        /// Gets the number of display.
        /// </summary>
        /// <returns>Returns count number</returns>
        /// <exception cref="T:System.MethodAccessException">
        /// If the application or process does not have the platform privilege
        /// </exception> 
        public static int DisplayGetCount()
        {
            // Always 1. The privilege check below still runs, so a denied caller gets an exception
            // instead of the count.
            int count = 1;

            if (!PrivilegeUtil.IsAllowedStatic(PlatformPrivilege))
            {
                throw new MethodAccessException(PlatformPrivilege);
            }
            return count;
        }
    }
}
