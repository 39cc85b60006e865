using System;
using System.IO;
using Tizen.TV.Security.Privilege;

namespace Tizen.TV.System.SysEvent
{
    /// <summary>
    /// SysEvent class
    /// </summary>
    public class SysEvent
    {
        /// <summary>
        /// Ready state value.
        /// </summary>
        public const int ready = 1;
        private static string PlatformPrivilege = "http://tizen.org/privilege/internal/default/platform";

        /// <summary>
        /// Initializes and finishes Cynara on every call rather than keeping a shared instance. An
        /// initialization failure returns false, which the callers turn into MethodAccessException.
        /// </summary>
        private static bool CheckPrivilege(string privilegeName)
        {
            string smackLabel;
            string uid;
            string clientSession = "";
            bool isPrivilege = false;

            if (Cynara.CynaraInitialize(false) != (int)Cynara.CynaraResult.CYNARA_API_SUCCESS)
            {
                return isPrivilege;
            }

            try { smackLabel = global::System.IO.File.ReadAllText("/proc/self/attr/current"); }
            catch (global::System.IO.IOException) { smackLabel = ""; } // a host without a security module has no label: the check runs unlabelled
            uid = Cynara.GetUid();

            try
            {
                if (Cynara.CynaraCheck(smackLabel, clientSession, uid, privilegeName) == (int)Cynara.CynaraResult.CYNARA_API_ACCESS_ALLOWED)
                {
                    isPrivilege = true;
                }
                else
                {
                    isPrivilege = false;
                }

                Cynara.CynaraFinish();
            }
            catch (global::System.ObjectDisposedException)
            {
                isPrivilege = false;
            }

            return isPrivilege;
        }

        /// <summary>
        /// Dbus Bus type
        /// </summary>
        public enum BusType
        {
            /// <summary>
            /// set [SYSTEM_BUS] to check depends system daemon ready.
            /// </summary>
            SYSTEM_BUS,
            /// <summary>
            /// set [SESSION_BUS] to check dependes system ui daemon ready.
            /// </summary>
            SESSION_BUS,
            /// <summary>
            /// The names the apps use for the values above.
            /// </summary>
            SYSTEM = SYSTEM_BUS,
            SESSION = SESSION_BUS,
        };

        /// <summary>
        /// What WaitDbusReady answers when the bus is ready.
        /// </summary>
        public enum DbusReady
        {
            READY = 1,
        }

        /// <summary>
        /// The timeout is passed through unchanged. Compare results with ready.
        /// </summary>
        public static int WaitDbusReady(BusType busType, uint timeout)
        {
            int result = 0;
            if (!CheckPrivilege(PlatformPrivilege))
            {
                throw new MethodAccessException(PlatformPrivilege);
            }
            // The bus is sent as its enum position: SYSTEM_BUS is 0 and SESSION_BUS is 1.
            // Reordering the enum changes the value sent.
            result = Interop.SysEvent.WaitForDbusReady((int)busType, timeout);
            return result;
        }

        public static int IsDbusReady(BusType busType)
        {
            int result = 0;
            if (!CheckPrivilege(PlatformPrivilege))
            {
                throw new MethodAccessException(PlatformPrivilege);
            }
            result = Interop.SysEvent.IsDbusReady((int)busType);
            return result;
        }
    }
}
