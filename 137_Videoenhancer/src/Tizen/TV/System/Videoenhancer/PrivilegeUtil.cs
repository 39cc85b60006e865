using System;
using System.IO;
using Tizen.TV.Security;
using Tizen.TV.Security.Privilege;

namespace Tizen.TV.System.Videoenhancer
{
    /// <summary>
    /// A Singleton
    /// </summary>
    public sealed class PrivilegeUtil
    {
        private const string LogTag = "Tizen.TV.System.Videoenhancer";
        private string smackLabel;
        private string uid;
        private string clientSession;

        /// <summary>
        /// Runs once, through the Lazy below. A failed Cynara initialisation is only logged, so
        /// later checks still go ahead. If reading /proc/self/attr/current throws, the Lazy keeps
        /// that exception and every later Instance access throws it again.
        /// </summary>
        private PrivilegeUtil()
        {
            if (Cynara.CynaraInitialize(false) != 0)
            {
                Tizen.Log.Error(LogTag, "CynaraInitialize() Failed!!!\n");
            }
            try { smackLabel = File.ReadAllText("/proc/self/attr/current"); } catch (IOException) { smackLabel = ""; } // no security module here: the check runs unlabelled
            uid = Cynara.GetUid();
            // Every check passes this same empty session string.
            clientSession = "";
        }

        /// <summary>
        /// The only instance is held in a static field, so this finaliser cannot run while the
        /// process can still reach it.
        /// </summary>
        ~PrivilegeUtil()
        {
            Cynara.CynaraFinish();
        }

        private static readonly Lazy<PrivilegeUtil> lazy =
            new Lazy<PrivilegeUtil>(() => new PrivilegeUtil());

        /// <summary>
        /// The single instance of PrivilegeUtil
        /// </summary>
        /// <value>
        /// Returns the Instance of PrivilegeUtil
        /// </value>
        public static PrivilegeUtil Instance
        {
            get
            {
                return lazy.Value;
            }
        }

        private bool IsAccessAllowedHelper(string privilegeName)
        {
            int ret = (int)Cynara.CynaraCheck(smackLabel, clientSession, uid, privilegeName);
            // Only a return of 2 counts as granted. Any other value, including errors, is logged
            // and reported as false.
            if (ret != 2)
            {
                Tizen.Log.Error(LogTag, "CynaraCheck denied (return value:" + (int)ret + " /smakeLabel:" + smackLabel + " /privilege name:" + privilegeName + ")\n");
                return false;
            }
            else
                return true;
        }

        /// <summary>
        /// Gets wether the Application has permission of the given privilege or not.
        /// </summary>
        /// <param name="privilegeName">The privilege name</param>
        /// <returns>True if Permission Granted otherwise False</returns>
        public static bool IsAccessAllowed(string privilegeName)
        {
            // Only ObjectDisposedException is logged before being rethrown. Other exceptions pass
            // through unlogged.
            try
            {
                return Instance.IsAccessAllowedHelper(privilegeName);

            }
            catch (ObjectDisposedException e)
            {
                Tizen.Log.Error(LogTag, "CynaraInitialize() Failed : " + e.Message + "\n");
                throw;
            }
        }
    }
}
