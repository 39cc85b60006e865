/*
 * Checks one platform privilege through Cynara for this process itself. The static constructor
 * initializes Cynara once and caches the process's label and user id; CheckSecurityAccess then
 * asks Cynara with those values and throws when access is not granted.
 */
using System;
using System.IO;
using Tizen;
using Tizen.TV;
using Tizen.TV.Security.Privilege;

namespace Tizen.TV.Service.PhotoAnalysis
{
    internal static class PrivilegeChecker
    {
        static string smackLabel;
        static string uid;
        static string clientSession = "";
        static string privilege = "http://tizen.org/privilege/internal/default/platform";
        static PrivilegeChecker()
        {
            // A failure here throws from the static constructor, so every later use of the class
            // fails too.
            if(Cynara.CynaraInitialize(false) != (int)CynaraResults.Ok)
            {
                throw new UnauthorizedAccessException("Unable to Check Access, Try later");
            }
            try { smackLabel = File.ReadAllText("/proc/self/attr/current"); } catch (IOException) { smackLabel = ""; } // no security module here: the check runs unlabelled
            uid = Cynara.GetUid();
        }
        //throw Exception
        public static void CheckSecurityAccess()
        {
            try
            {
                // Any result other than Allow, errors included, counts as denied.
                if (Cynara.CynaraCheck(smackLabel, clientSession, uid, privilege) != (int)CynaraResults.Allow)
                {
                    throw new MethodAccessException(privilege);
                }
            }
            catch (ObjectDisposedException e)
            {
                throw e;
            }
        }
    }
}
