/*
 * Uses the Cynara library to check whether the running process holds the named privilege,
 * identifying the process by its security label and user id.
 */
using System;
using System.IO;
using Tizen.TV.Security.Privilege;

namespace Tizen.TV.Network.WiFiDirect
{
    internal class WiFiDirectPrivilege
    {
        private const string LogTag = GlobalsTV.LogTag;
        internal static bool IsAllowed(string privilegeName)
        {
            // An initialization failure throws rather than returning false.
            if (Cynara.CynaraInitialize(false) != 0) {
                throw new Exception("Cynara Initialization Fail");
            }
            string smackLabel;
            try { smackLabel = File.ReadAllText("/proc/self/attr/current"); }
            catch (IOException) { smackLabel = ""; } // a host without a security module has no label: the check runs unlabelled
            string userId = Cynara.GetUid();
            string sessionId = "";
            int ret = Cynara.CynaraCheck(smackLabel, sessionId, userId, privilegeName);
            // Finish is called before the result is examined, so the session closes on both
            // outcomes.
            Cynara.CynaraFinish();
            // Only a return value of 2 grants the privilege. Any other value is logged together
            // with the label and privilege name, and yields false.
            if (ret != 2) {
                Log.Error(LogTag,"CynaraCheck denied (return value:"+ret+" /smakeLabel:"+smackLabel+" /privilege name:"+privilegeName+")");
                return false;
            }
            return true;
        }
    }
}
