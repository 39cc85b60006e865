/*
 * Gates and hands out the CA service objects. A static constructor runs a Cynara privilege check
 * before any member of API is used. The getters then lazily create one shared General,
 * OperatorProfile and OperatorApplications, plus one SignalSubscriber per callback delegate. All
 * four caches sit behind the single instances_sync lock. Each of those classes runs its own
 * privilege check again, on first use of the type or, for SignalSubscriber, in every constructor.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Tizen.TV.Security.CA.Interop;
using Tizen.TV.Security.Privilege;

namespace Tizen.TV.Security.CA
{
    /// <summary>
    /// Provides CA API instance
    /// </summary>
    public static class API
    {
        /// <summary>
        /// Reads the process's security label and user id, asks Cynara whether they hold the
        /// internal platform privilege, and throws MethodAccessException from the constructor
        /// otherwise.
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
                    // A nonzero result from initialization is only logged; the check still goes
                    // on, and its outcome alone decides access.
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
                        // Only a check result of 2 counts as granted. Any other value ends in this
                        // throw, which the catch below does not intercept because it handles only
                        // ObjectDisposedException.
                        throw new MethodAccessException("http://tizen.org/privilege/internal/default/platform");
                    }
                    Cynara.CynaraFinish();
                }
                catch (ObjectDisposedException ex)
                {
                    Log.Info("Tizen.TV.Security.CA", "Failed to initialize Cynara API : Failed to perform privilege check, exception:" + ex);
                    // Wraps the disposal failure so callers see the same exception type whether
                    // the privilege is missing or the check itself broke.
                    throw new MethodAccessException("http://tizen.org/privilege/internal/default/platform", ex);
                }
            }
        }

        private static General general_instance = null;
        private static OperatorProfile op_instance = null;
        private static OperatorApplications oa_instance = null;
        /// <summary>
        /// The map holds strong references to each subscriber and its delegate, so a registered
        /// subscriber's finalizer cannot run and release its native handle.
        /// </summary>
        private static Dictionary<SignalSubscriber.SignalCallback, SignalSubscriber> sig_instances =
            new Dictionary<SignalSubscriber.SignalCallback, SignalSubscriber>();
        private static Object instances_sync = new Object();

        static API()
        {
            // A throw here fails the type initializer: the caller gets TypeInitializationException
            // wrapping MethodAccessException, and every later use of API in the process fails the
            // same way.
            CAPrivilegeCheck privCheck = new CAPrivilegeCheck();
        }
        /// <summary>
        /// Provides the General class instance
        /// </summary>
        /// <returns><see cref="General"/> class instance</returns>
        public static General GetGeneral()
        {
            lock(instances_sync)
            {
                // Test and creation both sit inside the lock, so concurrent first callers still
                // create only one instance.
                if (general_instance == null)
                {
                    general_instance = new General();
                    Log.Info("Tizen.TV.Security.CA", "General instance obtained");
                }
            }
            return general_instance;
        }

        /// <summary>
        /// Provides the OperatorProfile class instance
        /// </summary>
        /// <returns><see cref="OperatorProfile"/> class instance</returns>
        public static OperatorProfile GetOperatorProfile()
        {
            lock (instances_sync)
            {
                if (op_instance == null)
                {
                    op_instance = new OperatorProfile();
                    Log.Info("Tizen.TV.Security.CA", "Operator Profile instance obtained");
                }
            }
            return op_instance;
        }

        /// <summary>
        /// Provides the OperatorApplications class instance
        /// </summary>
        /// <returns><see cref="OperatorApplications"/> class instance</returns>
        public static OperatorApplications GetOperatorApplications()
        {
            lock (instances_sync)
            {
                if (oa_instance == null)
                {
                    oa_instance = new OperatorApplications();
                    Log.Info("Tizen.TV.Security.CA", "Operator Applications instance obtained");
                }
            }
            return oa_instance;
        }

        /// <summary>
        /// Provides the SignalSubscriber class instance
        /// </summary>
        /// <param name="callback">Signal Callback function</param>
        /// <returns><see cref="SignalSubscriber"/> class instance</returns>
        public static SignalSubscriber GetSignalSubscriber(SignalSubscriber.SignalCallback callback)
        {
            SignalSubscriber subs = null;

            lock(instances_sync)
            {
                // Delegate equality decides the key: two delegates for the same method and target
                // match. A second call with such a delegate returns the existing subscriber
                // without creating a second native handle.
                if(sig_instances.ContainsKey(callback) == false)
                {
                    sig_instances.Add(callback, new SignalSubscriber(callback));
                    Log.Info("Tizen.TV.Security.CA", "Signal Subscriber callback added");
                }

                subs = sig_instances[callback];
            }

            return subs;
        }

        /// <summary>
        /// Release the signal subscriber
        /// </summary>
        /// <param name="callback">Signal Callback function</param>
        /// <returns>returns true when successful</returns>
        public static bool ReleaseSignalSubscriber(SignalSubscriber.SignalCallback callback)
        {
            bool ret = false;

            lock (instances_sync)
            {
                if (sig_instances.ContainsKey(callback) == true)
                {
                    // The native handle is released before the entry is dropped; Subscribe on that
                    // object afterwards throws because its handle is zero.
                    sig_instances[callback].Dispose();
                    sig_instances.Remove(callback);
                    ret = true;
                    Log.Info("Tizen.TV.Security.CA", "Signal Subscriber removed");
                }
            }

            // False means the callback was never registered or was already released.
            return ret;
        }
    }
}
