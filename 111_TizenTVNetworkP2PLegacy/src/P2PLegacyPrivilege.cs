/*
 * Asks the Cynara service whether this process, identified by its security label and user id,
 * holds the named privilege. The manager's static constructor calls it once per required
 * privilege.
 */
using System;
using System.IO;
using Tizen.TV.Security.Privilege;

namespace Tizen.TV.Network.P2PLegacy
{
    internal class P2PLegacyPrivilege
    {
        internal static bool IsAllowed(string privilegeName)
        {
            // A nonzero initialization result throws instead of returning false.
            if (Cynara.CynaraInitialize(false) != 0)
            {
                throw new Exception("Cynara Initialization Fail");
            }

            string smackLabel;
            try { smackLabel = File.ReadAllText("/proc/self/attr/current"); }
            catch (IOException) { smackLabel = ""; } // a host without a security module has no label: the check runs unlabelled
            string uid = Cynara.GetUid();
            string clientSession = "";

            int ret = Cynara.CynaraCheck(smackLabel, clientSession, uid, privilegeName);

            // Cynara is finished before the result is examined.
            Cynara.CynaraFinish();

            // Only a check result of exactly 2 counts as allowed; any other value is logged and
            // returns false.
            if (ret != 2)
            {
                Log.Error("Tizen.TV.Network.P2PLegacy" ,$"CynaraCheck denied (return value:" + ret +
                    " /smakeLabel:" + smackLabel +
                    " /privilege name:" + privilegeName + ")");
                return false;
            }

            return true;
        }
    }
}
