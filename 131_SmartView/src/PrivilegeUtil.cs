using System;
using System.IO;
using Tizen;

namespace SmartView
{
    /// <summary>
    /// The SmartView calls' privilege check: the process must hold the internet privilege, checked
    /// with Cynara for the process's label and uid on every call.
    /// </summary>
    internal class PrivilegeUtil
    {
        private const string LogTag = "smartviewsdk-api";
        private const string Privilege = "http://tizen.org/privilege/internet";
        private const int CynaraAccessAllowed = 2;
        private string smackLabel;
        private string uid;
        private string clientSession = "";

        internal PrivilegeUtil()
        {
            if (Tizen.TV.Security.Privilege.Cynara.CynaraInitialize(false) != 0)
            {
                Log.Info(LogTag, "Cynara Initialization Fail");
                throw new Exception("Cynara Initialization Fail");
            }
            try { smackLabel = File.ReadAllText("/proc/self/attr/current"); } catch (IOException) { smackLabel = ""; } // no security module here: the check runs unlabelled
            uid = Tizen.TV.Security.Privilege.Cynara.GetUid();
        }

        ~PrivilegeUtil()
        {
            Tizen.TV.Security.Privilege.Cynara.CynaraFinish();
        }

        /// <summary>
        /// Throws MethodAccessException when the privilege is not granted.
        /// </summary>
        internal void PrivilegeChecker()
        {
            if (Tizen.TV.Security.Privilege.Cynara.CynaraCheck(smackLabel, clientSession, uid, Privilege) != CynaraAccessAllowed)
            {
                throw new MethodAccessException(Privilege);
            }
        }
    }
}
