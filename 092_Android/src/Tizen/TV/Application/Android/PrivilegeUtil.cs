/*
 * Checks whether the current process holds a privilege by asking Cynara, passing the process's
 * security label, its user id and an empty client session. A single shared instance, created when
 * the type is first used, backs the static helpers. CheckPrivilege turns a denial into a
 * MethodAccessException.
 */
using System;
using System.IO;
using Tizen;
using Tizen.TV.Security.Privilege;

namespace Tizen.TV.Application.Android
{
    /// <summary>
    /// Provides functionalities related to privileges.
    /// </summary>
    internal class PrivilegeUtil
    {
        internal const string PLATFORM_PRIVILEGE = "http://tizen.org/privilege/internal/default/platform";
        private const int CynaraAccessAllowed = 2;
        private readonly string smackLabel;
        private readonly string uid;
        private readonly string clientSession;

        /// <summary>
        /// A nonzero init result throws. Because the shared instance is created in a static
        /// initializer, the whole type then fails to initialize.
        /// </summary>
        internal PrivilegeUtil()
        {
            if (Cynara.CynaraInitialize(false) != 0)
            {
                throw new Exception("Cynara Initialization Fail");
            }
            try { smackLabel = File.ReadAllText("/proc/self/attr/current"); }
            catch (IOException) { smackLabel = ""; } // a host without a security module has no label: the check runs unlabelled
            uid = Cynara.GetUid();
            clientSession = "";
            return;
        }

        ~PrivilegeUtil()
        {
            Cynara.CynaraFinish();
        }

        public bool IsAllowed(string privilegeName)
        {
            // Any result other than the allowed value, including error codes, counts as denied.
            if ((Cynara.CynaraCheck(smackLabel, clientSession, uid, privilegeName))
                != CynaraAccessAllowed)
            {
                return false;
            }
            return true;
        }

        static private PrivilegeUtil privUtil = new PrivilegeUtil();

        static public bool IsAllowedStatic(string privilegeName)
        {
            return privUtil.IsAllowed(privilegeName);
        }

        static public void CheckPrivilege(string privilegeName)
        {
            if (!IsAllowedStatic(privilegeName))
                throw new MethodAccessException("Privilege is needed : " + privilegeName);
        }
    }
}
