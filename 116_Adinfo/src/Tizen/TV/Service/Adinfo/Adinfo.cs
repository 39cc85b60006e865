/*
 * Exposes three static calls to apps. GetTIFA and IsLATEnabled first ask Cynara whether the
 * process holds the adinfo privilege, throw if it does not, and then call the native adinfo
 * library. GetUuid returns an identifier kept in a file. GetTIFA and GetUuid each report a
 * successful call to the native event logger through WebAppIssueLogger. Each nested helper holds a
 * single static instance that is built when its class is first used, so app details and the file
 * path are read once per process.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using Tizen.Applications;
using Tizen.TV.Security.Privilege;

namespace Tizen.TV.Service.Adinfo
{
    /// <summary>
    /// The high level Adinfo APIs.
    /// </summary>
    public class Adinfo
    {
        /// <summary>
        /// Privilege name passed to the Cynara check by both GetTIFA and IsLATEnabled.
        /// </summary>
        private static string AdinfoPrivilege = "http://developer.quavilor.com/privilege/adinfo";

        internal class PrivilegeUtil
        {
            private string smackLabel = "";
            private string uid = "";
            private string clientSession = "";

            /// <summary>
            /// Returns true only when Cynara reports access allowed. An ObjectDisposedException
            /// yields false, but the IOException thrown on failed initialization is not caught here
            /// and reaches the caller.
            /// </summary>
            public bool IsAllowed(string privilegeName)
            {
                bool csapFlag = false;

                try
                {
                    // Initialization must succeed first; otherwise the query and the later finish
                    // call are both skipped.
                    if (Cynara.CynaraInitialize(false) != (int)Cynara.CynaraResult.CYNARA_API_SUCCESS)
                    {
                        throw new IOException("Cynara initialization failed");
                    }

                    try { smackLabel = File.ReadAllText("/proc/self/attr/current"); } catch (IOException) { smackLabel = ""; } // no security module here: the check runs unlabelled
                    uid = Cynara.GetUid();
                    // The query is keyed on the process security label, an empty client session
                    // and the current user id.
                    if (Cynara.CynaraCheck(smackLabel, clientSession, uid, privilegeName) ==
                        (int)Cynara.CynaraResult.CYNARA_API_ACCESS_ALLOWED)
                    {
                        csapFlag = true;
                    }
                    else
                    {
                        csapFlag = false;
                    }

                    // Reached after either result of the check, so a completed check always ends
                    // its Cynara session.
                    Cynara.CynaraFinish();
                }
                catch (ObjectDisposedException)
                {
                    return false;
                }

                return csapFlag;
            }

            /// <summary>
            /// Single shared instance; its label and uid fields are refreshed on every IsAllowed
            /// call.
            /// </summary>
            private static PrivilegeUtil privUtil = new PrivilegeUtil();

            public static bool IsAllowedStatic(string privilegeName)
            {
                return privUtil.IsAllowed(privilegeName);
            }
        }

        /// <summary>
        /// Builds a description of the calling app and queues it with the native event logger.
        /// </summary>
        internal class WebAppIssueLogger
        {
            internal string pkgid = "empty";
            internal string appid = "empty";
            internal string appversion = "empty";
            internal string type = "CSAP";
            internal static string description;

            private static WebAppIssueLogger webappIssue = new WebAppIssueLogger();

            /// <summary>
            /// Runs once, for the static instance. If there is no current Application, or no
            /// package is found for the app id, the fields keep their "empty" defaults.
            /// </summary>
            internal WebAppIssueLogger()
            {
                Application app = Application.Current;

                if (app != null)
                {
                    ApplicationInfo appInfo = app.ApplicationInfo;
                    appid = appInfo.ApplicationId;
                    pkgid = appInfo.PackageId;

                    Package pkgm = PackageManager.GetPackage(appid);

                    if(pkgm != null)
                    {
                        appversion = pkgm.Version;
                    }
                }
            }

            ~WebAppIssueLogger()
            {
            }

            private static void webappIssueCallback(int errorCode, IntPtr userData)
            {
                Log.Info(Globals.LogTag, "webappIssue log errorCode: " + errorCode);
            }

            /// <summary>
            /// Held in a static readonly field so the delegate stays reachable for as long as the
            /// native logger may call it back.
            /// </summary>
            private static readonly Interop.NativeCallback issueCallback = webappIssueCallback;

            private void SendLog(string serviceName, string category)
            {
                // For package P, app A and version 1.0 this gives
                // {pkgid=P;appid=A;appversion=1.0;type=CSAP}. The static field keeps only the
                // latest description.
                description = "{pkgid=" + pkgid + ";appid=" + appid + ";appversion=" + appversion + ";type=" + type + "}";
                Log.Info(Globals.LogTag, "description: " + description);
                // The fixed service name comes first, so Send("TIFA", "EV004") logs event TIFA in
                // category EV004. The result code arrives later on the callback.
                Interop.Logger.AddEventLogAsync("20_tifa", serviceName, category, description, issueCallback, IntPtr.Zero);
            }

            public static void Send(string serviceName, string category)
            {
                webappIssue.SendLog(serviceName, category);
            }
        }

        /// <summary>
        /// Keeps one identifier per app in a file named uuid under the app's shared trusted path,
        /// or at a relative path when no Application is current.
        /// </summary>
        internal class UuidManager
        {
            internal string path = "tmp/dummy.uuid";

            private static UuidManager uuidManager = new UuidManager();

            internal UuidManager()
            {
                Application app = Application.Current;

                if (app != null)
                {
                    ApplicationInfo appInfo = app.ApplicationInfo;
                    path = appInfo.SharedTrustedPath + "uuid";
                }
            }

            ~UuidManager()
            {
            }

            private string GetUuid()
            {
                string uuidString;

                // A stored value is reused only when the file is exactly 37 bytes: 36 characters
                // of hyphenated GUID plus the single newline character that WriteLine adds on
                // Unix.
                if (File.Exists(path) && new FileInfo(path).Length == 37)
                {
                    Log.Error(Globals.LogTag, "Path information is [" + path + "]");
                    using (FileStream fs = new FileStream(path, FileMode.Open))
                    using (StreamReader reader = new StreamReader(fs))
                    {
                        // ReadLine drops the newline and returns the 36-character identifier.
                        return reader.ReadLine();
                    }
                }
                Log.Error(Globals.LogTag, "Path information is [" + path + "]");
                // A missing file or a file of any other length is overwritten with a new GUID in
                // hyphenated form.
                uuidString = Guid.NewGuid().ToString("D");
                using (StreamWriter writer = new StreamWriter(path))
                {
                    writer.WriteLine(uuidString);
                }

                return uuidString;
            }

            public static string Get()
            {
                return uuidManager.GetUuid();
            }
        }

        /// <summary>
        /// Gets the TIFA (Tizen Id For Advertisement) settings set by the user.
        /// </summary>
        /// <returns>The TIFA string value.</returns>
        /// <exception cref="InvalidOperationException">
        /// In case of any native error.
        /// </exception>
        /// <exception cref="Exception">
        /// Thrown when the application does not have the privilege to access the adinfo.
        /// </exception>
        public static string GetTIFA()
        {
            // The privilege check runs before any native call.
            if (PrivilegeUtil.IsAllowedStatic(AdinfoPrivilege) != true)
            {
                Log.Error(Globals.LogTag, "Only allowed for apps who have requested [http://developer.quavilor.com/privilege/adinfo]");
                throw new Exception("Only allowed for apps who have requested [http://developer.quavilor.com/privilege/adinfo]");
            }

            string tifa = "";
            int ret;

            // tifa keeps its empty starting value if the native side returns no string.
            ret = Interop.Adinfo.GetTIFA(ref tifa);

            // InvalidStateError raises with its own message; any other non-zero code also raises.
            if ((AdInfoError)ret == AdInfoError.InvalidStateError)
            {
                Log.Error(Globals.LogTag, "PSID is empty or has wrong length");
                throw new InvalidOperationException("PSID is empty or has wrong length");
            }
            if (ret != 0)
            {
                Log.Error(Globals.LogTag, "Native error: " + ret);
                throw new InvalidOperationException("Native error: " + ret);
            }
            Log.Info(Globals.LogTag, "[" + tifa + "]");
            // Reached only on success, so the event log records returned identifiers and never
            // failures.
            WebAppIssueLogger.Send("TIFA", "EV004");

            return tifa;
        }

        /// <summary>
        /// Returns Limit Ad Tracking Enabled status, as set by the user.
        /// Whether true is returned or false is returned is dependent on the Manufacturer (TV).
        /// </summary>
        /// <returns>Limit Ad Tracking Enabled Status.</returns>
        public static bool IsLATEnabled()
        {
            // Same privilege gate as GetTIFA; the native result is returned without sending an
            // event log entry.
            if (PrivilegeUtil.IsAllowedStatic(AdinfoPrivilege) != true)
            {
                Log.Error(Globals.LogTag, "Only allowed for apps who have requested [http://developer.quavilor.com/privilege/adinfo]");
                throw new Exception("Only allowed for apps who have requested [http://developer.quavilor.com/privilege/adinfo]");
            }

            return Interop.Adinfo.IsLATEnabled();
        }

        /// <summary>
        /// Gets the unique Uuid (Universally Unique Identifier).
        /// </summary>
        /// <returns>The Uuid.</returns>
        public static string GetUuid()
        {
            // The file read or write comes before the event is sent, so an I/O exception here
            // means no event is logged.
            string ret = UuidManager.Get();
            WebAppIssueLogger.Send("UUID", "EV005");
            return ret;
        }
    }
}
