/*
 * Asks Cynara whether the current process holds one fixed privilege. The constructor initialises
 * Cynara and throws if that fails. It then reads the process's own security label and its uid, and
 * each check passes both along with an empty client session. PrivilegeChecker throws
 * MethodAccessException on denial and rewraps ObjectDisposedException as a plain Exception. The
 * finalizer calls CynaraFinish.
 */
using System;
using System.IO;
using Tizen.TV.Security.Privilege;

namespace Tizen.TV.Service.ServiceElementData.Privilege
{
    internal class PrivilegeUtil
    {
        private String smackLabel = null;
        private String clientSession = "";
        private String uid = null;
        private String privilege = "http://tizen.org/privilege/internal/default/platform";

        internal PrivilegeUtil()
        {
            if (Cynara.CynaraInitialize(false) != (int) Cynara.CynaraResult.CYNARA_API_SUCCESS)
            {
                Log.Info("CoreAppServiceAPI", "Cynara Initialization Fail");
                throw new Exception("Cynara Initialization Fail");
            }

            try
            {
                smackLabel = File.ReadAllText("/proc/self/attr/current");
            }
            catch (IOException)
            {
                // A host without a security module has no label to read: the check runs unlabelled.
                smackLabel = "";
            }
            uid = Cynara.GetUid();
        }

        ~PrivilegeUtil()
        {
            Cynara.CynaraFinish();
        }

        internal void PrivilegeChecker()
        {
            try
            {
                // Only CYNARA_API_ACCESS_ALLOWED passes; any other result, an error code included,
                // is treated as denial.
                if (Cynara.CynaraCheck(smackLabel, clientSession, uid, privilege) == (int) Cynara.CynaraResult.CYNARA_API_ACCESS_ALLOWED)
                {
                    Log.Info("CoreAppServiceAPI", "CynaraCheck success");
                }
                else
                {
                    throw new MethodAccessException(privilege);
                }
            }
            catch (ObjectDisposedException ex)
            {
                throw new Exception("Cynara Initialization Fail", ex);
            }
        }
    }
}
