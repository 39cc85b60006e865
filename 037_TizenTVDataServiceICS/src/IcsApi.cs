using Tizen.TV.Security.Privilege;
using Tizen.TV.System;
using System;

namespace Tizen.TV.DataService.ICS
{
    /// <summary>
    /// Provides a method for checking whether the ICS app is running.
    /// </summary>
    public class IcsApi
    {
        /// <summary>
        /// Runs once, before the first use of the type; if it throws, every later call to
        /// IsAppRunning fails with a TypeInitializationException.
        /// </summary>
        static IcsApi()
        {
            const string acess_system = "http://tizen.org/privilege/internal/default/platform";
            const string pkg_app_id = "";
            int cynara_result;
            if (Cynara.CynaraInitialize(false) != 0)
            {
                throw new global::System.Exception("Cynara Initialization Fail");
            }
            try
            {
                // The process's own security label is used as the Cynara client.
                string client; try { client = global::System.IO.File.ReadAllText("/proc/self/attr/current"); } catch (global::System.IO.IOException) { client = ""; } // no security module here: the check runs unlabelled

                // Get User Id
                string user = Cynara.GetUid();

                // privilege check
                cynara_result = Cynara.CynaraCheck(client, pkg_app_id, user, acess_system);

                // Only a check result of 2 counts as granted, and every other value refuses
                // access.
                if (cynara_result != 2)
                {
                    throw new global::System.MethodAccessException("You should add this privilege (" + acess_system + ") in your app");
                }
            }
            finally
            {
                // Runs whether or not the check threw, so each successful CynaraInitialize is
                // paired with a finish.
                Cynara.CynaraFinish();
            }
        }

        /// <summary>
        /// Get ICS app running status.
        /// </summary>
        /// <returns>True if the ICS app is running, Otherwise false.</returns>
        public static bool IsAppRunning()
        {
            bool app_running = false;
            int ret = Vconf.GetBool("memory/ics/is_app_running", out app_running);
            return app_running;
        }
    }
}
