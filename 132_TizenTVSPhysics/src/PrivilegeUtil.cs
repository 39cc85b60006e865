/*
 * Provides one shared gate for privilege checks against the Cynara access-control service. A
 * single instance is built lazily on first use. It initializes Cynara, reads the process's
 * security label from /proc and takes the user id from Cynara, then reuses all three for every
 * check. Its finalizer ends the Cynara session.
 */
using System;
using Tizen.TV.Security;
using Tizen.TV.Security.Privilege;

namespace Tizen.TV.SPhysics
{
    public sealed class PrivilegeUtil
    {
        private const string LogTag = "Tizen.TV.SPhysics";
        private string smackLabel;
        private string uid;
        private string clientSession;

        /// <summary>
        /// Lazy&lt;T&gt; in its default mode builds the instance once, even when several threads
        /// ask for it first at the same time.
        /// </summary>
        private static readonly Lazy<PrivilegeUtil> lazy =
            new Lazy<PrivilegeUtil>(() => new PrivilegeUtil());

        private PrivilegeUtil()
        {
            // A nonzero result is only logged, so construction still completes and later checks
            // run against whatever state Cynara is left in.
            if (Cynara.CynaraInitialize(false) != 0)
            {
                Log.Error(LogTag, "CynaraInitialize() Failed!!!\n");
            }
            try
            {
                smackLabel = System.IO.File.ReadAllText("/proc/self/attr/current");
            }
            catch (global::System.IO.IOException)
            {
                // A host without a security module has no label to read: the check runs unlabelled.
                smackLabel = "";
            }
            uid = Cynara.GetUid();
            clientSession = "";
        }

        ~PrivilegeUtil()
        {
            Cynara.CynaraFinish();
        }

        public static PrivilegeUtil Instance
        {
            get
            {
                return lazy.Value;
            }
        }

        private bool IsAccessAllowedHelper(string privilegeName)
        {
            int isAccessAllowed = Cynara.CynaraCheck(smackLabel, clientSession, uid, privilegeName);
            // Any result other than 2 counts as a denial and is logged together with the label and
            // the privilege name.
            if (isAccessAllowed != 2)
            {
                Log.Error(LogTag, "CynaraCheck denied (return value:" + isAccessAllowed +
                    " /smakeLabel:" + smackLabel + " /privilege name:" + privilegeName + ")\n");
                return false;
            }
            return true;
        }

        public static bool IsAccessAllowed(string privilegeName)
        {
            try
            {
                return Instance.IsAccessAllowedHelper(privilegeName);
            }
            catch (ObjectDisposedException e)
            {
                Log.Error(LogTag, "CynaraInitialize() Failed : " + e.Message + "\n");
                throw;
            }
        }
    }
}
