/*
 * Gates the type behind a platform privilege: the static constructor runs before the first member
 * is used, asks Cynara whether this process's security label and uid hold the privilege, and
 * throws if not, so IsNotiAllowed only runs once that check has passed.
 */
using System;
using System.IO;
using Tizen.TV.System;
using Tizen.TV.Security.Privilege;

namespace Tizen.TV.DataService.HbbTV
{
    public class HbbtvApi
    {
        const string HBBTV_NOTI_ALLOWED = "memory/hbbtv/is_noti_allowed";
        const int CYNARA_API_SUCCESS = 0;
        /// <summary>
        /// The access check reports success with this value, not with CYNARA_API_SUCCESS.
        /// </summary>
        const int CYNARA_API_ACCESS_ALLOWED = 2;

        static HbbtvApi()
        {
            String file;
            string privilege = "http://tizen.org/privilege/internal/default/platform";
            string user = "";

            if (Cynara.CynaraInitialize(false) != CYNARA_API_SUCCESS)
            {
                throw new Exception("Cynara Initialization Fail");
            }
            try
            {
                try { file = File.ReadAllText("/proc/self/attr/current"); } catch (IOException) { file = ""; } // no security module here: the check runs unlabelled
                string uid = Cynara.GetUid();
                if (Cynara.CynaraCheck(file, user, uid, privilege) != CYNARA_API_ACCESS_ALLOWED)
                {
                    throw new MethodAccessException("You should add this privilege (" + privilege + ") in your app");
                }
            }
            finally
            {
                // Runs whether the check passes or throws, closing the session opened by the
                // successful initialize.
                Cynara.CynaraFinish();
            }
        }

        /// <summary>
        /// Get the current setting of whether the viewing reporting function is executed.
        /// </summary>
        /// <returns>True if the HbbTV notification is allowed.</returns>
        public static bool IsNotiAllowed()
        {
            bool value = false;
            // The status code is not checked; the method returns whatever GetBool writes to value.
            int ret = Vconf.GetBool(HBBTV_NOTI_ALLOWED, out value);
            return value;
        }
    }
}
