/*
 * Checks Cynara privileges for the running process through one shared instance built on first use
 * of the class. That instance initializes Cynara and reads the process security label and user id
 * once, and its finalizer finishes Cynara. Every check reuses these values, and CheckPrivilege
 * turns a denial into an exception for callers such as the other classes' static constructors.
 */
using System;
using Log = Tizen.Log;
using Tizen.TV.Security.Privilege;
using System.IO;
namespace Tizen.TV.Application
{
    class PrivilegeUtil
    {
        /// <summary>
        /// Created by the static initializer, so a Cynara initialization failure reaches callers as
        /// a TypeInitializationException on first use of the class.
        /// </summary>
        private static PrivilegeUtil privUtil = new PrivilegeUtil();

        internal const string PLATFORM_PRIVILEGE = "http://tizen.org/privilege/internal/default/platform";
        internal const string SYSTEMSETTING_PRIVILEGE = "http://tizen.org/privilege/systemsettings.admin";
        internal const string APP_LAUNCH_PRIVILEGE = "http://tizen.org/privilege/appmanager.launch";

        private string smackLabel;
        private string uid;
        private string clientSession;

        internal PrivilegeUtil()
        {
            if (Tizen.TV.Security.Privilege.Cynara.CynaraInitialize(false) != 0)
            {
                throw new Exception("Cynara Initialization Fail");
            }
            try { smackLabel = File.ReadAllText("/proc/self/attr/current"); }
            catch (IOException) { smackLabel = ""; } // a host without a security module has no label: the check runs unlabelled
            uid = Tizen.TV.Security.Privilege.Cynara.GetUid();
            clientSession = "";
        }
        ~PrivilegeUtil()
        {
            Tizen.TV.Security.Privilege.Cynara.CynaraFinish();
        }

        public bool IsAllowed(string privilegeName)
        {
            // The client session stays empty for every check made by this instance.
            int ret = Tizen.TV.Security.Privilege.Cynara.CynaraCheck(smackLabel, clientSession, uid, privilegeName);

            // Any result other than access allowed, error codes included, counts as denied.
            if (ret != (int)Cynara.CynaraResult.CYNARA_API_ACCESS_ALLOWED)
                return false;
            else
                return true;
        }

        public static bool IsAllowedStatic(string privilegeName)
        {
            return privUtil.IsAllowed(privilegeName); 
        }

        /// <summary>
        /// Throws MethodAccessException naming the privilege when the check is denied.
        /// </summary>
        public static void CheckPrivilege(string privilegeName)
        {
            if (!IsAllowedStatic(privilegeName))
                throw new MethodAccessException("Privilege is needed : " + privilegeName);
        }
    }
}
