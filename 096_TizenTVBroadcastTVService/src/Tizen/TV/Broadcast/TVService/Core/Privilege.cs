/*
 * Gates callers on a Cynara privilege check for the current process. The constructor initializes
 * Cynara and captures the process security label and user id once. Check reuses those values with
 * an empty client session on every call, and CynaraFinish releases Cynara, so construction must
 * precede Check.
 */
using System;
using System.IO;
using Tizen.TV.Broadcast.TVService.Core;
using Tizen.TV.Security.Privilege;

namespace Tizen.TV.Broadcast.TVService.Tizen.TV.Broadcast.TVService.Core
{
    internal class Privilege
    {
        private string smackLabel;
        private string uid;
        private string clientSession;

        /// <summary>
        /// Constructor of class Privilege.
        /// </summary>
        internal Privilege()
        {
            // If initialization fails the constructor throws, so no instance exists and Check can
            // never run without Cynara.
            if (Cynara.CynaraInitialize(false) != (int)Cynara.CynaraResult.CYNARA_API_SUCCESS)
            {
                Logger.Error("Cynara initialization fail");
                throw new Exception("Cynara initialization fail");
            }
            try
            {
                // Reads the process's own security label, which serves as the client identity in
                // every check.
                smackLabel = File.ReadAllText("/proc/self/attr/current");
            }
            catch (IOException)
            {
                // A host without a security module has no label to read: the check runs unlabelled.
                smackLabel = "";
            }
            uid = Cynara.GetUid();
            clientSession = "";
        }

        /// <summary>
        /// Destructor of class Privilege.
        /// </summary>
        ~Privilege()
        {
        }

        /// <summary>
        /// Cynara Dispose.
        /// </summary>
        internal void CynaraFinish()
        {
            Cynara.CynaraFinish();
        }

        /// <summary>
        /// Privilege check using cynara admin.
        /// </summary>
        internal void Check()
        {
            try
            {
                int ret = Cynara.CynaraCheck(smackLabel, clientSession, uid, "http://tizen.org/privilege/internal/default/platform");
                // Any result other than access allowed, error codes included, becomes a
                // MethodAccessException naming the required privilege.
                if ((Cynara.CynaraResult)ret != Cynara.CynaraResult.CYNARA_API_ACCESS_ALLOWED)
                {
                    Logger.Error("CynaraCheck fail");
                    throw new MethodAccessException("http://tizen.org/privilege/internal/default/platform");
                }

            }
            catch (ObjectDisposedException e)
            {

                // An ObjectDisposedException from the check is rethrown as a general Exception,
                // with the original kept as the inner exception.
                throw new Exception("Cynara Initialization Fail", e);
            }
        }
    }

}
