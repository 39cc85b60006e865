/*
 * Checks, once per process and under a lock, that the running program holds the platform privilege
 * the fiber library requires, asking Cynara with the process's security label and user id. A
 * passing check is cached, so later calls return at once. A denied check throws
 * MethodAccessException and is tried again on the next call.
 */
using System;
using System.IO;
using Tizen.TV.Security.Privilege;

namespace Tizen.TV.Application.Fiber.FiberUtil
{
    internal class FiberSecurityUtil
    {
        internal const string PRIVILEGE = "http://tizen.org/privilege/internal/default/platform";
        private const int CynaraAccessAllowed = 2;
        private static bool privilegeChecked = false;
        private static object privilegeLock = new object();

        internal static void CheckPrivilege()
        {
            lock(privilegeLock)
            {
                if (privilegeChecked)
                {
                    return;
                }

                privilegeChecked = false;

                if (Cynara.CynaraInitialize(false) != 0)
                {
                    throw new Exception("Cynara Initialization Fail");
                }
                string securityContext;
                try { securityContext = File.ReadAllText("/proc/self/attr/current"); }
                catch (IOException) { securityContext = ""; } // a host without a security module has no label: the check runs unlabelled
                string uid = Cynara.GetUid();
                string client_session = "";

                int ret = Cynara.CynaraCheck(securityContext, client_session, uid, PRIVILEGE);

                // Only a result equal to CynaraAccessAllowed grants access; any other value closes
                // the Cynara session and then throws.
                if (ret != CynaraAccessAllowed)
                {
                    Cynara.CynaraFinish();

                    /* Check Privilege */
                    throw new MethodAccessException(PRIVILEGE);
                }

                Cynara.CynaraFinish();
                privilegeChecked = true;
            }
        }
    }
}
