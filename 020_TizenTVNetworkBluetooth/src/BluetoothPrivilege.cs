/*
 * Asks Cynara whether the current process may use a named privilege, checking its SMACK label and
 * user id, then closes the Cynara session before returning the answer.
 */
using System;
using System.IO;
using Tizen.TV.Security.Privilege;

namespace Tizen.TV.Network.Bluetooth
{
    internal class BluetoothPrivilege
    {
        private const string LogTag = "Tizen.TV.Network.Bluetooth";
        private const int CynaraSuccess = 0;
        /// <summary>
        /// Only this check result counts as granted; any other value, including 0, is treated as a
        /// denial.
        /// </summary>
        private const int CynaraAccessAllowed = 2;

        internal static bool IsAllowed(string privilegeName)
        {
            if (Cynara.CynaraInitialize(false) != CynaraSuccess)
            {
                throw new Exception("Cynara Initialization Fail");
            }

            string smackLabel;
            try { smackLabel = File.ReadAllText("/proc/self/attr/current"); } catch (IOException) { smackLabel = ""; } // no security module here: the check runs unlabelled
            string uid = Cynara.GetUid();
            string client = "";

            int result = Cynara.CynaraCheck(smackLabel, client, uid, privilegeName);
            // Finish runs before the result is tested, so the session is closed on both the
            // allowed and denied paths.
            Cynara.CynaraFinish();
            if (result != CynaraAccessAllowed)
            {
                Tizen.Log.Error(LogTag, "CynaraCheck denied (return value:" + result + " /smakeLabel:" + smackLabel + " /privilege name:" + privilegeName + ")");
                return false;
            }

            return true;
        }
    }
}
