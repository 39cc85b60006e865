using System;
using System.Collections.Generic;
using System.IO;
using Tizen.TV.Security.CA.Interop;
using Tizen.TV.Security.Privilege;

namespace Tizen.TV.Security.CA
{
    /// <summary>
    /// Provides the Operator Application related CA API's
    /// </summary>
    public class OperatorApplications
    {
        /// <summary>
        /// Types of Operator Applications
        /// </summary>
        public enum OperatorAppType
        {
            /// <summary>
            /// To be used if invalid type
            /// </summary>
            EUNDEFINED_OPERATOR_APP,
            /// <summary>
            /// Launcher Application
            /// </summary>
            EDEFAULT_APP,
            /// <summary>
            /// Source Application
            /// </summary>
            ESOURCE_APP,
            /// <summary>
            /// Rich UI Application
            /// </summary>
            ERICHUI_APP,
            /// <summary>
            /// Guide Application
            /// </summary>
            EGUIDE_APP,
            /// <summary>
            /// Channel List Application
            /// </summary>
            ECHANNELLIST_APP,
            // The CI menu operator app the older overlay program (141) launches.
            CIMenu,
            // Names VRView (142) uses: the source app and the home (launcher) app.
            OPERATOR_APP_ESOURCE = ESOURCE_APP, OperatorAppTypeHomeApp = EDEFAULT_APP,
        }

        /// <summary>
        /// Properties of the Application
        /// </summary>
        public class Info
        {
            /// <summary>
            /// The URL of the application to be launched
            /// </summary>
            public string applicationURL;
            /// <summary>
            /// Determines if application requires network for internal or universal
            /// </summary>
            public bool mustBeConnected;
        }

        /// <summary>
        /// Same privilege check as in API, run once when OperatorApplications is first used.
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
                    Cynara.CynaraFinish();
                }
                catch (ObjectDisposedException ex)
                {
                    Log.Info("Tizen.TV.Security.CA", "Failed to initialize Cynara API : Failed to perform privilege check, exception:" + ex);
                    throw new MethodAccessException("http://tizen.org/privilege/internal/default/platform", ex);
                }
            }
        }

        static OperatorApplications()
        {
            CAPrivilegeCheck privCheck = new CAPrivilegeCheck();
        }

        /// <summary>
        /// Request to launch operator application
        /// </summary>
        /// <param name="type">operator application type to launch</param>
        public void TryLaunchOperatorApplication(OperatorAppType type)
        {
            Log.Info("Tizen.TV.Security.CA", "TryLaunchOperatorApplication launching application type: " + type);
            // The enum is passed as its ordinal, so EUNDEFINED_OPERATOR_APP is 0 and
            // ECHANNELLIST_APP is 5. The native side must use the same order. The native result is
            // ignored.
            Interop.Internal.ca_op_app_try_launch((int)type);
        }

        /// <summary>
        /// Get properties of the Application
        /// </summary>
        /// <param name="type">operator application type to launch</param>
        /// <returns><see cref="Info"/> application information</returns>
        public unsafe Info GetApplicationInfo(OperatorAppType type)
        {
            Info info = new Info();
            OperatorApplicationsInfo opInfo = new OperatorApplicationsInfo();

            // The native return value is not checked, so on failure the URL is read from whatever
            // the struct holds.
            Interop.Internal.ca_op_app_get_info((int)type, out opInfo);
            // The URL is copied into a managed string before the native memory is released. A null
            // pointer gives a null URL.
            info.applicationURL = System.Runtime.InteropServices.Marshal.PtrToStringAnsi((IntPtr)opInfo.applicationURL);
            info.mustBeConnected = opInfo.mustBeConnected;
            // After this call opInfo's pointer must not be read again. Info keeps only the copied
            // string.
            Interop.Internal.ca_op_app_release_info_mem(opInfo);
            Log.Info("Tizen.TV.Security.CA", "GetApplicationInfo returning URL: " + info.applicationURL);
            Log.Info("Tizen.TV.Security.CA", "GetApplicationInfo returning connected: " + info.mustBeConnected);

            return info;
        }
    }
}
