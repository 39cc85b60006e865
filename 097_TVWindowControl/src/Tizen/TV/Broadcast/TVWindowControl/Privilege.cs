/*
 * Checks, at construction of the video window control, that the calling process holds the internal
 * platform privilege, using the Cynara access-check library. The constructor opens Cynara and
 * collects the process's security label and user id. Check then asks Cynara about that label, user
 * and privilege, and throws if access is refused. The finalizer closes the Cynara session.
 */
using Tizen.TV.Security.Privilege;

namespace Tizen.TV.Broadcast.TVWindowControl
{
    // Tizen.TV.System (a platform part) would otherwise take the place of System in this namespace.
    using System = global::System;

    internal class Privilege
    {
        internal Privilege()
        {
            // A nonzero result from initialization is treated as failure and stops construction,
            // so no Privilege object exists without an open Cynara session.
            if (Cynara.CynaraInitialize(false) != 0)
            {
                Interop.Logger.Info("Cynara initialization fail");
                throw new System.Exception("Cynara initialization fail");
            }
            try
            {
                smackLabel = System.IO.File.ReadAllText("/proc/self/attr/current");
            }
            catch (System.IO.IOException)
            {
                // A host without a security module has no label to read: the check runs unlabelled.
                smackLabel = "";
            }
            uid = Cynara.GetUid();
            // The session string is empty for every check made by this class.
            clientSession = "";
        }

        ~Privilege()
        {
            Cynara.CynaraFinish();
        }

        internal void Check()
        {
            try
            {
                // Only the exact value CYNARA_API_ACCESS_ALLOWED counts as granted; any other
                // result throws, and the exception message is the privilege name.
                if (Cynara.CynaraCheck(smackLabel, clientSession, uid, "http://tizen.org/privilege/internal/default/platform") == CYNARA_API_ACCESS_ALLOWED)
                {
                    Interop.Logger.Info("CynaraCheck success");
                }
                else
                {
                    throw new System.MethodAccessException("http://tizen.org/privilege/internal/default/platform");
                }
            }
            catch (System.ObjectDisposedException e)
            {
                // A disposed Cynara object is reported as an initialization failure, keeping the
                // original exception as the inner one.
                throw new System.Exception("Cynara Initialization Fail", e);
            }
        }

        private const int CYNARA_API_ACCESS_ALLOWED = 2;
        private string smackLabel;
        private string uid;
        private string clientSession;
    }
}
