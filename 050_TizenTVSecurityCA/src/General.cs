/*
 * Exposes the CA general request asking the CA client to release, behind the same Cynara privilege
 * gate as the other CA classes. The static constructor runs the check once, before the first
 * instance is made. A denied check leaves the type unusable for the rest of the process.
 */
using System;
using System.IO;
using Tizen.TV.Security.CA.Interop;
using Tizen.TV.Security.Privilege;

namespace Tizen.TV.Security.CA
{
    /// <summary>
    /// Provides the General CA API's
    /// </summary>
    public class General
    {
        /// <summary>
        /// Repeats the check in API, so a General created directly, not through API.GetGeneral, is
        /// gated as well.
        /// </summary>
        internal class CAPrivilegeCheck
        {
            public CAPrivilegeCheck()
            {
                string selfPrivilegeAppPath = "";
                string myuid = "";
                string zero = "";

                try
                {
                    if (Cynara.CynaraInitialize(false) != 0)
                    {
                        Log.Info("Tizen.TV.Security.CA", "Failed to initialize Cynara API");
                    }
                    try { selfPrivilegeAppPath = File.ReadAllText("/proc/self/attr/current"); }
                    catch (IOException) { selfPrivilegeAppPath = ""; } // a host without a security module has no label: the check runs unlabelled
                    myuid = Cynara.GetUid();

                    // Check if application has privilege to call the API
                    if (Cynara.CynaraCheck(selfPrivilegeAppPath, zero, myuid, "http://tizen.org/privilege/internal/default/platform") == 2)
                    {
                        Log.Info("Tizen.TV.Security.CA", "Cynara Privilege Check success : App has privilege");
                    }
                    else
                    {
                        Log.Info("Tizen.TV.Security.CA", "Cynara Privilege Check success : App doesn't have privilege");
                        throw new MethodAccessException("http://tizen.org/privilege/internal/default/platform");
                    }
                    // Reached only on a granted check; the session is closed after a successful
                    // decision.
                    Cynara.CynaraFinish();
                }
                catch (ObjectDisposedException ex)
                {
                    Log.Info("Tizen.TV.Security.CA", "Failed to initialize Cynara API : Failed to perform privilege check, exception:" + ex);
                    throw new MethodAccessException("http://tizen.org/privilege/internal/default/platform", ex);
                }
            }
        }

        static General()
        {
            // A failure here surfaces as TypeInitializationException on first use of General.
            CAPrivilegeCheck privCheck = new CAPrivilegeCheck();
        }

        /// <summary>
        /// Request to release ca client
        /// </summary>
        /// <returns>returns true if succesful and false otherwise</returns>
        public bool SendAskRelease()
        {
            // The result comes straight from the native call and is logged before being returned;
            // no state is kept between calls.
            bool ret = Interop.Internal.ca_general_send_ask_release();
            Log.Info("Tizen.TV.Security.CA", "SendAskRelease returning: " + ret);
            return ret;
        }
    }
}
