/*
 * Asks Cynara whether the current process holds one fixed platform privilege. A single static
 * instance initializes Cynara and reads the process security label and user ID once.
 * IsAllowedStatic, which the Settings methods and the event accessors call, then queries Cynara on
 * every call.
 */
using System;
using System.IO;
using Tizen.TV.Security.Privilege;

namespace Tizen.TV.Service.Settings
{

    internal class SettingsPrivilegeCheckUtil
    {
        /// <summary>
        /// Created when the type is first used. If Cynara initialization fails, the constructor's
        /// exception surfaces as TypeInitializationException, and every later use of the type fails
        /// the same way.
        /// </summary>
        private static SettingsPrivilegeCheckUtil privUtil = new SettingsPrivilegeCheckUtil();

        private const String logTag = "dotnet-settings-api";
        private const int cynaraAccessAllowed = 2;

        private string smackLabel;
        private string uid;
        private string clientSession;
        private string privilege;

        internal SettingsPrivilegeCheckUtil()
        {
            if (Cynara.CynaraInitialize(false) != 0)
            {
			    Log.Info(logTag, "Cynara Initialiaze Fail");
                throw new Exception("Cynara Initialization Fail");
            }
            else
            {
                Log.Info(logTag, "Initialiaze Success");
                try { smackLabel = File.ReadAllText("/proc/self/attr/current"); } catch (IOException) { smackLabel = ""; } // no security module here: the check runs unlabelled
                uid = Cynara.GetUid();
                clientSession = "";
                privilege = "http://tizen.org/privilege/internal/default/platform";
            }
        }

        ~SettingsPrivilegeCheckUtil()
        {
            Cynara.CynaraFinish();
        }

        public bool IsAllowed()
        {
            // Only a result equal to cynaraAccessAllowed counts as allowed; any other return gives
            // false.
            if (Cynara.CynaraCheck(smackLabel, clientSession, uid, privilege) == cynaraAccessAllowed)
            {
                Log.Info(logTag, "Cynara Check Success");
                return true;
            }
            else
            {
                Log.Info(logTag, "Cynara Check Fail");
                return false;
            }
        }
        public static bool IsAllowedStatic()
        {
            return privUtil.IsAllowed();
        }
    }
}
