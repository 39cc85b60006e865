/*
 * Checks through the Cynara access-control library that the running process holds a fixed platform
 * privilege, and throws when it does not. It initializes Cynara, reads the process security label
 * from procfs, takes the user id from Cynara with an empty session id, and asks for a verdict.
 * Only a result of 2 counts as granted; any other result throws MethodAccessException carrying the
 * privilege name.
 */
using Tizen.TV.Security.Privilege;
using Tizen.TV.Broadcast.Hybridcast.Utility;
using System;
using System.IO;
using System.Text.Json;
namespace Tizen.TV.Broadcast.Hybridcast.Privileage
{
    internal class PrivileageUtil
    {
        internal static void IsAllowed()
        {
            if (Cynara.CynaraInitialize(false) != 0)
            {
                Logger.Debug("Cynara Initialization Fail");
                // This throw comes before the try block, so CynaraFinish is not reached on this
                // path.
                throw new Exception("Cynara Initialization Fail");
            }
            string smackPolicy;
            try
            {
                smackPolicy = System.IO.File.ReadAllText("/proc/self/attr/current");
            }
            catch (IOException)
            {
                // A host without a security module has no label to read: the check runs unlabelled.
                smackPolicy = "";
            }
            string uid = Cynara.GetUid();
            string sessionId = "";

            try
            {
                if (Cynara.CynaraCheck(smackPolicy, sessionId, uid, "http://tizen.org/privilege/internal/default/platform") == 2)
                {
                    Logger.Debug("CynaraCheck success");
                }
                else
                {
                    throw new MethodAccessException("http://tizen.org/privilege/internal/default/platform");
                }
            }
            catch (ObjectDisposedException e)
            {
                throw new Exception("Cynara Initialization Fail" , e);
            }
            finally
            {
                // Runs on every path once initialization has succeeded, including when the check
                // throws.
                Cynara.CynaraFinish();
            }
        }
    }
}
