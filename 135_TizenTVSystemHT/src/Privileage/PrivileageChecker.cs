/*
 * Checks through Cynara that the current process holds the internal platform privilege, and throws
 * if it does not. It initializes Cynara, reads the process's security label, gets the user id,
 * runs one check and finishes Cynara. A failed start throws a plain Exception, and a denial throws
 * MethodAccessException naming the privilege. An ObjectDisposedException raised during the check
 * is rethrown wrapped in an Exception.
 */
using System;
using Tizen.TV.Security.Privilege;
using System.IO;

namespace Tizen.TV.System.HT.Privileage
{
    internal class PrivileageChecker
    {
        internal static void IsAllowed()
        {
            int retVal = Cynara.CynaraInitialize(false);
            if (retVal != (int)Cynara.CynaraResult.CYNARA_API_SUCCESS)
            {
                Log.Info("CSHistoryTrace", "Cynara Initialization Fail");
                throw new Exception("Cynara Initialization Fail");
            }
            string clientSmackLabel;
            try
            {
                clientSmackLabel = File.ReadAllText($"/proc/self/attr/current");
            }
            catch (IOException)
            {
                // A host without a security module has no label to read: the check runs unlabelled.
                clientSmackLabel = "";
            }
            string clientuid = Cynara.GetUid();
            string clientClilendId = "";
            // Finish runs in finally, so it follows both a pass and a throw. A start failure
            // throws before this block, so no finish call follows it.
            try
            {
                if (Cynara.CynaraCheck(clientSmackLabel, clientClilendId, clientuid,
                    "http://tizen.org/privilege/internal/default/platform")
                    == (int)Cynara.CynaraResult.CYNARA_API_ACCESS_ALLOWED)
                {
                    Log.Info("CSHistoryTrace", "CynaraCheck success");
                }
                else
                {
                    throw new MethodAccessException("http://tizen.org/privilege/internal/default/platform");
                }

            }
            catch (ObjectDisposedException ex)
            {
                throw new Exception("Cynara Initialization Fail", ex);
            }
            finally
            {
                Cynara.CynaraFinish();
            }
        }
    }
}
