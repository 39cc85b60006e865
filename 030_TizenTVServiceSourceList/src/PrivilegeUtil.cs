using System;
using System.IO;

using Tizen;


namespace Tizen.TV.Service.SourceList
{
    /// <summary>
    /// The PrivilegeUtil class provides information about the privilege of each client module.
    /// </summary>
    internal class PrivilegeUtil
    {
        /// <summary>
        /// Shared by every instance, so log output from this class can be filtered under one tag
        /// with SourceList.
        /// </summary>
        private static readonly string logTag = "dotnet-sourcelist";
        private string smackLabel;
        private string uid;
        private string clientSession = "";

        /// <summary>
        /// Initializes a new instance of the PrivilegeUtil class.
        /// </summary>
        /// <exception cref="Exception">thrown if failed to initialize the Cynara server.</exception>
        internal PrivilegeUtil()
        {
            // Cynara must be initialized before any check; a non-zero result means the service is
            // unusable, so construction fails rather than leaving an object that would deny or
            // crash later.
            if (Tizen.TV.Security.Privilege.Cynara.CynaraInitialize(false) != 0)
            {
                Log.Info(logTag, "Cynara Initialization Fail");
                throw new Exception("Cynara Initialization Fail");
            }
            // The process's own SMACK label is read once and reused as the client identity for
            // every check.
            try { smackLabel = File.ReadAllText("/proc/self/attr/current"); } catch (IOException) { smackLabel = ""; } // no security module here: the check runs unlabelled
            uid = Tizen.TV.Security.Privilege.Cynara.GetUid();
        }

        /// <summary>
        /// Finalize the PrivilegeUtil class.
        /// </summary>
        ~PrivilegeUtil()
        {
            // Releases the Cynara connection only when the instance is collected, so checks made
            // after finalization are not possible.
            Tizen.TV.Security.Privilege.Cynara.CynaraFinish();
        }

        /// <summary>
        /// Checks the privilege information of each request.
        /// </summary>
        internal void PrivilegeChecker()
        {
            try
            {
                Log.Info(logTag, "PrivilegeChecker");
                // Only a result of 2 counts as allowed; every other value, including errors, is
                // treated as a denial.
                if (Tizen.TV.Security.Privilege.Cynara.CynaraCheck(smackLabel, clientSession, uid, "http://tizen.org/privilege/internal/default/platform") == 2)
                {
                    Log.Info(logTag, "Cynara check success");
                }
                else
                {
                    // Callers catch MethodAccessException and rewrap it, so this type must stay
                    // the same for the "Access Denied" handling to work.
                    throw new System.MethodAccessException("http://tizen.org/privilege/internal/default/platform");
                }
            }
            catch (ObjectDisposedException e)
            {
                throw new Exception("Cynara Initialization Fail", e);
            }
        }

    }
}
