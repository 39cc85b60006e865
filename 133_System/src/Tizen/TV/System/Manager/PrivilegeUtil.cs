/*
 * Answers privilege checks for the current process through Cynara. A single static instance, built
 * on first use, opens Cynara and caches the process security label and user id, and every
 * IsAllowedStatic call checks the named privilege against those cached values.
 */
using System.IO;
using Tizen.TV.Security.Privilege;

namespace Tizen.TV.System.Manager
{
    internal class PrivilegeUtil
    {
        /// <summary>
        /// Cynara's allowed result; any other return, including an error code, makes IsAllowed
        /// return false.
        /// </summary>
        private const int CynaraAccessAllowed = 2;

        private string smackLabel;
        private string uid;
        private string clientSession;
        private static PrivilegeUtil privUtil = new PrivilegeUtil();

        internal PrivilegeUtil()
        {
            if (Cynara.CynaraInitialize(false) != 0) {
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

        public bool IsAllowed(string privilegeName)
        {
            if (Cynara.CynaraCheck(smackLabel, clientSession, uid, privilegeName) != CynaraAccessAllowed)
            {
                return false;
            }
            return true;
        }

        public static bool IsAllowedStatic(string privilegeName)
        {
            return privUtil.IsAllowed(privilegeName);
        }
    }
}
