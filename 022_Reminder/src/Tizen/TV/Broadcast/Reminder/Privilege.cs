/*
 * Asks Cynara whether the current process holds one fixed platform privilege. The constructor
 * initialises Cynara and stores the process security label and user id, and Check then passes
 * those stored values with an empty client session. A failed initialisation throws from the
 * constructor and a denied check throws MethodAccessException. Cynara is finished only in the
 * finaliser, so it stays open until the instance is collected.
 */
using System;
using System.IO;
using Tizen.TV.Security.Privilege;

namespace Tizen.TV.Broadcast.Reminder
{
    internal class Privilege
    {
        private string smackLabel;
        private string uid;
        private string clientSession;

        internal Privilege()
        {
            int ret = Cynara.CynaraInitialize(false);
            if (ret != (int)Cynara.CynaraResult.CYNARA_API_SUCCESS)
            {
                Interop.Logger.Info("Cynara initialization fail");
                throw new Exception("Cynara initialization fail");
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
            // Read once here and reused by every later Check.
            uid = Cynara.GetUid();
            clientSession = "";
        }

        ~Privilege()
        {
            Cynara.CynaraFinish();
        }

        // If no privilege, Exception occurs.
        internal void Check()
        {
            // An ObjectDisposedException raised during the check is rethrown as a general
            // exception that keeps the original as its inner exception.
            try
            {
                int ret = Cynara.CynaraCheck(smackLabel, clientSession, uid, "http://tizen.org/privilege/internal/default/platform");
                if (ret == (int)Cynara.CynaraResult.CYNARA_API_ACCESS_ALLOWED)
                {
                    Interop.Logger.Info("CynaraCheck success");
                }
                else
                {
                    // Any result other than allowed, including error codes, counts as a denial.
                    throw new MethodAccessException("http://tizen.org/privilege/internal/default/platform");
                }
            }
            catch (ObjectDisposedException e)
            {
                throw new Exception("Cynara Initialization Fail", e);
            }
        }
    }
}
