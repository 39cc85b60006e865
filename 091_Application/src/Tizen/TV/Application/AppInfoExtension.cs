using System;
using System.IO;
using Log = Tizen.Log;

namespace Tizen.TV.Application
{
    using static Interop.AppInfoExtension;
    /// <summary>
    /// AppInfoExtension is designed for some AppInfo methods are not exported.
    /// </summary>
    /// <privilege>http://tizen.org/privilege/internal/default/platform</privilege>
    /// <since_tizen>6</since_tizen>
    public class AppInfoExtension
    {
        /// <summary>
        /// Log tag shared by all messages from this class.
        /// </summary>
        private static string LogTag = "Tizen.TV.Application.Extension";
        private static string privilegeName;
        private static string smackLabel;
        private static string uid;
        private static string clientSession;
        /// <summary>
        /// Constructor.
        /// This performs cynara privilege check.
        /// </summary>
        /// <privilege>http://tizen.org/privilege/internal/default/platform</privilege>
        /// <exception cref="MethodAccessException">Only allowed for platform level privileged app.</exception>
        /// <exception cref="Exception">Cynara Initialization Failure.</exception>
        /// <since_tizen>6</since_tizen>
        static AppInfoExtension()
        {
            Log.Info(LogTag, "Cynara Init");
            if (Tizen.TV.Security.Privilege.Cynara.CynaraInitialize(false) != 0)
            {
                throw new Exception("Cynara Initialization Fail");
            }
            try { smackLabel = System.IO.File.ReadAllText("/proc/self/attr/current"); }
            catch (IOException) { smackLabel = ""; } // a host without a security module has no label: the check runs unlabelled
            privilegeName = "http://tizen.org/privilege/internal/default/platform";
            // An empty client session is passed to the check.
            clientSession = "";
            uid = Tizen.TV.Security.Privilege.Cynara.GetUid();
            /* PrivilegeCheck: need check internal/..../platform privilege*/
            int ret = Tizen.TV.Security.Privilege.Cynara.CynaraCheck(smackLabel, clientSession, uid, privilegeName);
            Log.Info(LogTag, "CynaraCheck return value:" + ret);
            if (ret != (int)Tizen.TV.Security.Privilege.Cynara.CynaraResult.CYNARA_API_ACCESS_ALLOWED)
            {
                Log.Error(LogTag, "CynaraCheck denied (return value:" + ret + " /smakeLabel:" + smackLabel + " /privilege name:" + privilegeName + ")");
                throw new MethodAccessException("Only allowed for platform level privileged app");
            }
        }
        /// <summary>
        /// A static class state is never collected, so this finalizer only runs for instances; each
        /// one ends the Cynara session opened here.
        /// </summary>
        ~AppInfoExtension()
        {
            Log.Info(LogTag, "Cynara Finish");
            Tizen.TV.Security.Privilege.Cynara.CynaraFinish();
        }

         /// <summary>
         /// To Get the applicationId by runtitle
         /// </summary>
         ///<param name="runTitle">runtitle</param>
         ///<param name="applicationId">out of applicationId</param>
        ///<returns>True on success, otherwise false.</returns>
        /// <exception cref="ArgumentException">The approach taken by the method cannot be accepted.</exception>
        /// <privilege>http://tizen.org/privilege/internal/default/platform</privilege>
        /// <exception cref="MethodAccessException">Only allowed for platform level privileged app.</exception>
        /// <since_tizen>6</since_tizen>
        public static bool GetAppidByRunTitle(string runTitle, out string applicationId)
        {
            // Any negative native result maps to false; applicationId then holds whatever the
            // native call set.
            int ret = AppInfoExtensionGetAppidByRunTitle(runTitle, out applicationId);
            if (ret < 0)
            {
                return false;
            }
            else
            {
                return true;
            }
        }
    }
}
