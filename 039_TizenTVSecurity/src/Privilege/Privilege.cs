using System;
using System.Collections.Generic;
using Tizen.TV.Security.Interop;

namespace Tizen.TV.Security.Privilege
{
    /// <summary>
    /// Privilege checks against Cynara. A native Cynara handle is opened and closed inside each
    /// uncached check, so the public initialize and finish methods are no-ops.
    /// </summary>
    public static class Cynara
    {
        private const int CYNARA_API_ACCESS_ALLOWED = 2;

        /// <summary>
        /// Return values of the Cynara calls.
        /// </summary>
        public enum CynaraResult
        {
            CYNARA_API_ACCESS_NOT_RESOLVED = 3,
            CYNARA_API_ACCESS_ALLOWED = 2,
            CYNARA_API_ACCESS_DENIED = 1,
            CYNARA_API_SUCCESS = 0,
            CYNARA_API_CACHE_MISS = -1,
            CYNARA_API_MAX_PENDING_REQUESTS = -2,
            CYNARA_API_OUT_OF_MEMORY = -3,
            CYNARA_API_INVALID_PARAM = -4,
            CYNARA_API_SERVICE_NOT_AVAILABLE = -5,
        }

        /// <summary>
        /// Only grants are cached, keyed by label, uid and privilege. Denials are never cached and
        /// are asked again each time. The cache is never cleared, so a grant lasts for the process
        /// lifetime.
        /// </summary>
        private static Dictionary<PolicyKey, int> policy_cache = new Dictionary<PolicyKey, int>();

        public static string GetUid()
        {
            return Internal.getuid().ToString();
        }

        ///
        /// @fn static public int CynaraInitialize(bool Cache)
        /// Does nothing and returns 0; cynara is initialized on each CynaraCheck
        #region CynaraInitialize
        private static readonly object locker = new object();
        private static CynaraInfo cynaraInfo = null;
        /// <summary>
        /// When false, every check returns allowed without consulting Cynara. It can only become
        /// false while DeactivateCynaraCheck holds the lock.
        /// </summary>
        private static bool activated = true;
        public static int CynaraInitialize(bool Cache)
        {
            return 0;
        }
        #endregion

        /// <summary>
        /// Initialize cynara service
        /// <para>
        /// It is same as cynara_initialize(p_cynara, NULL)
        /// </para>
        /// </summary>
        /// <returns>
        /// It is cynara int return. \n
        /// 0 - Success \n
        /// Negative number - Error with element of cynara_error \n
        /// </returns>
        #region CynaraInitializeinternal
        private static unsafe int CynaraInitializeinternal()
        {
            int retValue;
            IntPtr cynaraPtr;
            IntPtr temp = IntPtr.Zero;

            retValue = Internal.cynara_initialize(&cynaraPtr, temp);

            if (retValue == 0)
            {
                if (cynaraInfo == null)
                    cynaraInfo = new CynaraInfo();

                // The object was just created, so this branch is not reached in practice. A failed
                // allocation in .NET throws rather than yielding null.
                if (cynaraInfo == null) // When Memory allocation fail
                {
                    retValue = -3; // CYNARA_API_OUT_OF_MEMORY;
                    InternalLog.Error("PRIVILEGE", "CynaraInfo creation fail");
                    Internal.cynara_finish(cynaraPtr);
                }
                else
                    cynaraInfo.CynaraPtr = cynaraPtr;
            }

            if (retValue != 0)
                InternalLog.Error("PRIVILEGE", "cynara_initialize fail (return value:" + retValue + ")");

            return retValue;
        }
        #endregion

        ///
        /// @fn static public int CynaraFinish()
        /// Does nothing and returns 0; cynara is finished on each CynaraCheck
        #region CynaraFinish
        public static int CynaraFinish()
        {
            return 0;
        }
        #endregion

        /// <summary>
        /// Finish cynara service and deallocate resources
        /// </summary>
        /// <returns>
        /// Cynara return value \n
        /// 0 - Success \n
        /// Negative number - Error with element of cynara_error \n
        /// </returns>
        #region CynaraFinishinternal
        private static int CynaraFinishinternal()
        {
            // Assumes CynaraInitializeinternal succeeded, which sets cynaraInfo. Calling this
            // first would throw NullReferenceException.
            int retValue = Internal.cynara_finish(cynaraInfo.CynaraPtr);
            cynaraInfo.CynaraPtr = IntPtr.Zero;
            return retValue;
        }
        #endregion

        /// <summary>
        /// Ask whether the request is granted.
        /// </summary>
        /// <param name="smackLabel">Smack label of the client - the application</param>
        /// <param name="clientSession">Session ID in client</param>
        /// <param name="uid">User unique ID</param>
        /// <param name="privilege">Requested privilege</param>
        /// <returns>
        /// 2 - Access to the privilege is allowed \n
        /// Other values - Access is denied or an error occurred \n
        /// </returns>
        public static int CynaraCheck(string smackLabel, string clientSession, string uid, string privilege)
        {
            int retValue;

            // The lock serializes checks, so the single shared cynaraInfo handle is never used by
            // two threads at once. It also makes checks wait while checking is deactivated by
            // another thread.
            lock(locker)
            {
                if(!activated)
                {
                    return CYNARA_API_ACCESS_ALLOWED;
                }

                // clientSession is not part of the key, so a grant is shared across sessions.
                PolicyKey policy_key = new PolicyKey()
                {
                    policy_key_smacklabel = smackLabel,
                    policy_key_uid = uid,
                    policy_key_privilege = privilege,
                };

                if (policy_cache.ContainsKey(policy_key))
                    return CYNARA_API_ACCESS_ALLOWED;

                int value = CynaraInitializeinternal();
                if (value != 0)
                {
                    InternalLog.Error("PRIVILEGE", "Cynara wasn't Initialized /smakeLabel:" + smackLabel + " /privilege name:" + privilege);
                    // An initialization failure throws instead of returning a denial code, so
                    // callers see ObjectDisposedException rather than MethodAccessException.
                    throw new System.ObjectDisposedException("Cynara wasn't Initialized");
                }

                retValue = Internal.cynara_check(cynaraInfo.CynaraPtr, smackLabel, clientSession, uid, privilege);
                if (retValue == CYNARA_API_ACCESS_ALLOWED)
                    policy_cache.Add(policy_key, CYNARA_API_ACCESS_ALLOWED);
                else
                    InternalLog.Error("PRIVILEGE", "cynara_check denied (return value:" + retValue + " /smakeLabel:" + smackLabel + " /privilege name:" + privilege);

                // The handle is closed after every uncached check, whatever the result.
                CynaraFinishinternal();
            }
            return retValue;
        }
      
        /// <summary>
        /// A new client session id.
        /// </summary>
        public static string NewSessionId()
        {
            return Guid.NewGuid().ToString("N");
        }

        /// <summary>
        /// Does nothing and returns 0, as CynaraInitialize: cynara is initialized on each check.
        /// </summary>
        public static int CynaraInitializeWithName(string socketPath, string name, string sessionId)
        {
            return 0;
        }

        /// <summary>
        /// The security label of the process.
        /// </summary>
        public static string CynaraLabelFromPid(UInt64 pid)
        {
            string label;
            try { label = System.IO.File.ReadAllText("/proc/" + pid + "/attr/current"); } catch (System.IO.IOException) { label = ""; } // no security module here: the check runs unlabelled
            return label;
        }

        /// <summary>
        /// CynaraCheck of the privilege for the label, session and uid; the device type is not
        /// part of the question.
        /// </summary>
        public static int CynaraCheckSimple(string clientSession, string uid, string smackLabel, string deviceType, string privilege)
        {
            return CynaraCheck(smackLabel, clientSession, uid, privilege);
        }

        /// <summary>
        /// This takes the lock and keeps holding it until ActivateCynaraCheck releases it. The two
        /// calls must be paired on the same thread, because Monitor.Exit from another thread
        /// throws.
        /// </summary>
        internal static void DeactivateCynaraCheck()
        {
            System.Threading.Monitor.Enter(locker);
            // A second deactivation on the same thread gets past the reentrant lock. The extra
            // lock count is released before the throw, so the outer hold stays intact.
            if(!activated)
            {
                System.Threading.Monitor.Exit(locker);
                throw new Exception("Recursive calling");
            }
            activated = false;
        }

        internal static void ActivateCynaraCheck()
        {
            // If this throws, the lock is not released.
            if(activated)
            {
                throw new Exception("Wrong calling without DeactivateCynaraCheck");
            }
            activated = true;
            System.Threading.Monitor.Exit(locker);
        }

    }

    internal class CynaraInfo
    {
        private IntPtr cynaraPtr;
        public IntPtr CynaraPtr
        {
            get { return this.cynaraPtr; }
            set { this.cynaraPtr = value; }
        }
        internal CynaraInfo() { }
    }
}
