/*
 * Checks through Cynara that the current process holds the internal platform privilege. The
 * constructor initialises Cynara and gathers the process's security label and user id; Check then
 * asks Cynara and throws unless access is granted, and the finalizer ends the Cynara session.
 */
using System;
using System.IO;
using Tizen.TV.Security.Privilege;

namespace Tizen.TV.Broadcast.ItvsHybridInfo
{
internal class Privilege
{
    const string PlatformPrivilege = "http://tizen.org/privilege/internal/default/platform";

    string smackLabel;
    string uid;
    string clientSession;

    internal Privilege()
    {
        if (Cynara.CynaraInitialize(false) != 0)
        {
            //Failed
            Interop.Logger.Info("Cynara initialization fail");
            throw new Exception("Cynara initialization fail");
        }

        try
        {
            // The process's own security label is read from procfs and passed as the client in the
            // check.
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

    ~Privilege()
    {
        Cynara.CynaraFinish();
    }

    internal void Check()
    {
        try
        {
            // Only a result of exactly 2 passes; any other value throws MethodAccessException
            // naming the privilege.
            if (Cynara.CynaraCheck(smackLabel, clientSession, uid, PlatformPrivilege) == 2)
            {
                Interop.Logger.Info("CynaraCheck success");
            }
            else
            {
                throw new MethodAccessException(PlatformPrivilege);
            }
        }
        catch (ObjectDisposedException e)
        {
            // A disposed Cynara object is reported as an initialisation failure, with the original
            // exception kept as inner.
            throw new Exception("Cynara Initialization Fail", e);
        }
     }
}
}
