/*
 * Sets and reads a key-lock control flag for each lock type through native calls. Each call is
 * made only after a Cynara check of the platform privilege, done through a process-wide helper
 * that caches the security label and user id.
 */
using System;
using System.IO;
using Tizen.TV.Security.Privilege;

namespace Tizen.TV.System.KeyLockControlMan
{
    /// <summary>
    /// Provides method to control key.
    /// </summary>
    public class KeyLockControl
    {
        private static string PlatformPrivilege = "http://tizen.org/privilege/internal/default/platform";

        internal class PrivilegeUtil
        {
            private string smackLabel;
            private string uid;
            private string clientSession;

            internal PrivilegeUtil()
            {
                if (Cynara.CynaraInitialize(false) != 0)
                {
                    throw new IOException("Cynara initialization failed");
                }

                try { smackLabel = File.ReadAllText("/proc/self/attr/current"); }
                catch (global::System.IO.IOException) { smackLabel = ""; } // a host without a security module has no label: the check runs unlabelled
                uid = Cynara.GetUid();
                clientSession = "";
            }
            ~PrivilegeUtil()
            {
                Cynara.CynaraFinish();
            }
            /// <summary>
            /// Denies on any Cynara result other than allowed.
            /// </summary>
            public bool IsAllowed(string privilegeName)
            {
                if (Cynara.CynaraCheck(smackLabel, clientSession, uid, privilegeName)
                            != (int)Cynara.CynaraResult.CYNARA_API_ACCESS_ALLOWED)
                {
                    return false;
                }

                return true;
            }
            public static bool IsAllowedStatic(string privilegeName)
            {
                return privUtil.IsAllowed(privilegeName);
            }

            /// <summary>
            /// Built on first use of PrivilegeUtil. A Cynara startup failure then appears as a
            /// TypeInitializationException from every check.
            /// </summary>
            private static PrivilegeUtil privUtil = new PrivilegeUtil();
        };

    /// <summary>
    /// Sets the control key.
    /// </summary>
        public static int KeyLock_setControl(KeyLockType_k type, string onoff)
        {
            if (PrivilegeUtil.IsAllowedStatic(PlatformPrivilege) != true)
            {
                throw new global::System.MethodAccessException(PlatformPrivilege);
            }
            // Only the first character of onoff is sent, so "10" sends just '1'. An empty string
            // throws IndexOutOfRangeException, and null throws NullReferenceException, before the
            // native call.
            return Interop.KeyLockControl.KeyLock_setControl(type,onoff[0]);

        }
    /// <summary>
    /// Gets the control key.
    /// </summary>
        public static int KeyLock_getControl(KeyLockType_k type, out string onoff)
        {
            if (PrivilegeUtil.IsAllowedStatic(PlatformPrivilege) != true)
            {
                throw new global::System.MethodAccessException(PlatformPrivilege);
            }

            // The native status code is returned unchanged, and onoff receives whatever string
            // native code writes.
            return Interop.KeyLockControl.KeyLock_getControl(type,out onoff);
        }
    };
}
