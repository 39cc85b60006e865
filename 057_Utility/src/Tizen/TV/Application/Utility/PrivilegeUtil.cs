using System.IO;
using Tizen.TV.Security.Privilege;

namespace Tizen.TV.Application.Utility
{
    /// <summary>
    /// Cynara privilege check for the current process: its Smack label, uid and an empty client
    /// session are read once and used for every check.
    /// </summary>
    public class PrivilegeUtil
    {
        private const int CynaraAccessAllowed = 2;

        private string smackLabel;
        private string uid;
        private string clientSession;
        private static PrivilegeUtil privUtil = new PrivilegeUtil();

        internal PrivilegeUtil()
        {
            if (Cynara.CynaraInitialize(false) != 0)
            {
                throw new IOException("Cynara initialization failed");
            }

            try
            {
                smackLabel = File.ReadAllText("/proc/self/attr/current");
            }
            catch (IOException)
            {
                // A kernel without a security module gives the process no label.
                smackLabel = "";
            }
            uid = Cynara.GetUid();
            clientSession = "";
        }

        ~PrivilegeUtil()
        {
            Cynara.CynaraFinish();
        }

        public bool IsAllowed(string privilegeName)
        {
            return Cynara.CynaraCheck(smackLabel, clientSession, uid, privilegeName) == CynaraAccessAllowed;
        }

        public static bool IsAllowedStatic(string privilegeName)
        {
            return privUtil.IsAllowed(privilegeName);
        }
    }
}
