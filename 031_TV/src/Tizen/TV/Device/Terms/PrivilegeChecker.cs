/*
 * Checks whether the calling process holds a named privilege by asking Cynara. It initializes the
 * Cynara client, reads the process's security label from /proc, takes the user id, runs the check
 * and then finishes the client. A failed initialization throws. A denied check or an
 * ObjectDisposedException returns false.
 */
using System;
using System.IO;
using Tizen.TV.Security.Privilege;


namespace Tizen.TV.Device.Terms
{
    internal class PrivilegeChecker
    {
        private const string LogTag = "device-terms";
        /// <summary>
        /// Returns true only when CynaraCheck reports access allowed; any other result code is
        /// logged along with the label and privilege.
        /// </summary>
        internal static bool IsAllowed(string privilegeName)
        {

            if( Cynara.CynaraInitialize(false) != (int)Cynara.CynaraResult.CYNARA_API_SUCCESS)
            {
                Log.Info(LogTag, "Cynara Initialization Fail");
                throw new Exception("Cynara Initialization Fail");
            }

            string smackLabel;
            string client = "";
            string user;

            try { smackLabel = System.IO.File.ReadAllText("/proc/self/attr/current"); }
            catch (IOException) { smackLabel = ""; } // a host without a security module has no label: the check runs unlabelled
            user = Cynara.GetUid();

            Log.Info(LogTag, "Cynara initialized");
            try
            {
                // The client string stays empty, so the check is keyed on label, user and
                // privilege.
                int ret = Cynara.CynaraCheck(smackLabel, client, user, privilegeName);
                // Finish runs before the result is tested, so both the allowed and denied paths
                // release the client.
                Cynara.CynaraFinish();
                if( ret != (int)Cynara.CynaraResult.CYNARA_API_ACCESS_ALLOWED)
                {
                    Log.Info(LogTag, "CynaraCheck denied (return value:" + ret + " /smakeLabel:" + smackLabel + " /privilege name:" + privilegeName + ")");
                    return false;
                }

                return true;
            }
            catch(ObjectDisposedException e)
            {
                Log.Info(LogTag, " error case : " + e);
                return false;
            }

        }
    }
}
