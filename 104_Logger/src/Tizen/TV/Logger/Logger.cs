using System;
using System.Collections.Generic;
using Tizen.TV.Application;
using Tizen.TV.Security.Privilege;
using System.IO;

namespace Tizen.TV.Logger
{
    /// <summary>
    /// It provides interfaces for adding event log for Tizen TV
    /// </summary>
    public class Logger
    {
        private const string Tag = "LOGGER_NEW_CS";
        /// <summary>
        /// Keeps a managed reference to each delegate handed to native code, so the garbage
        /// collector does not reclaim it while native code may still call back.
        /// </summary>
        private static Dictionary<NativeCallback, NativeCallback> registerCallbacks = new Dictionary<NativeCallback, NativeCallback>();
        private static readonly object _locker = new object();
        private static List<VerificationCallback> verificationCallbacks = new List<VerificationCallback>();
        /// <summary>
        /// The constructor of Logger application
        /// </summary>
        static Logger()
        {
            string sAppLabel, sAppUid;
            string uid = "";
            string privilege = "http://developer.quavilor.com/privilege/logging";
            int r;
            
            // Runs once, on the first use of Logger; a throw here becomes a
            // TypeInitializationException and leaves the type unusable for the rest of the
            // process.
            r = Cynara.CynaraInitialize(false);
            
            if(r != 0)
            {
                throw new Exception("Cynara Initialization Fail");
            }

            try
            {
                // The process's security label, as read from procfs, is the client identity that
                // the privilege check tests.
                try { sAppLabel = File.ReadAllText("/proc/self/attr/current"); }
                catch (IOException) { sAppLabel = ""; } // a host without a security module has no label: the check runs unlabelled
                sAppUid = Cynara.GetUid();
                // Only a result of 2 counts as allowed; any other value denies access.
                if (Cynara.CynaraCheck(sAppLabel, uid, sAppUid, privilege) != (int)Cynara.CynaraResult.CYNARA_API_ACCESS_ALLOWED)
                {
                    throw new MethodAccessException(privilege);
                }
            }
            finally
            {
                // Releases the Cynara session even when the label read or the check throws.
                Cynara.CynaraFinish();
            }
        }

        /// <summary>
        /// Adds a verification callback function to the list which will be invoked with a given params.
        /// Used by Event Test Tool to verify on which event is saved into the report log file.
        /// </summary>
        /// <param name="verificationCallback">Callback function will be invoked when AddEventLogSync API called.</param>
        public static void AddVerificationCallback(VerificationCallback verificationCallback)
        {
            lock (_locker)
            {
                verificationCallbacks.Add(verificationCallback);
            }
            Interop.Logger.AddVerificationCallback(verificationCallback);
        }

        /// <summary>
        /// Removes a verification callback from the list.
        /// Used by Event Test Tool to verify on which event is saved into the report log file.
        /// </summary>
        /// <param name="verificationCallback">Callback function is used for verification.</param>
        public static void RemoveVerificationCallback(VerificationCallback verificationCallback)
        {
            Interop.Logger.RemoveVerificationCallback(verificationCallback);
            lock (_locker)
            {
                verificationCallbacks.Remove(verificationCallback);
            }
        }

        /// <summary>
        /// Adds event log synchronously
        /// </summary>
        /// <remarks>
        /// Only allowed for apps who have requested [http://developer.quavilor.com/privilege/logging] privilege
        /// and platform distribute certificate.
        /// </remarks>
        /// <param name="serviceName">Application or service name which add the event log</param>
        /// <param name="eventName">Event name of the event to add, it should be a predefined event name</param>
        /// <param name="category">Category of the event, for example: "Performance"</param>
        /// <param name="description">Description of the event</param>
        /// <exception cref="LoggerException">Thrown exception will display error code information.
        /// Refer <see cref="LoggerError"/> for more information.</exception>
        public static void AddEventLogSync(string serviceName, string eventName, string category, string description)
        {
            // These privilege checks run on every call, in addition to the one in the static
            // constructor.
            var privilegeUtil = new PrivilegeUtil();

            if (!privilegeUtil.IsAllowed("http://tizen.org/privilege/internal/default/platform"))
            {
                Log.Error(Tag, "Only allowed for apps who have platform distribute certificate");
                throw new LoggerException("Only allowed for apps who have platform distribute certificate", LoggerError.PrivilegeCheckFailed);
            }

            if (!privilegeUtil.IsAllowed("http://developer.quavilor.com/privilege/logging"))
            {
                Log.Error(Tag, "Only allowed for apps who have requested [http://developer.quavilor.com/privilege/logging]");
                throw new LoggerException("Only allowed for apps who have requested [http://developer.quavilor.com/privilege/logging]", LoggerError.PrivilegeCheckFailed);
            }

            LoggerError errorCode = LoggerError.None;

            // Only the empty string is rejected here; null is passed on to native code.
            if (serviceName == string.Empty)
            {
                Log.Error(Tag, "serviceName is empty!");
                throw new LoggerException("serviceName is empty!", LoggerError.ServiceNameIsEmpty);
            }

            if (eventName == string.Empty)
            {
                Log.Error(Tag, "eventName is empty!");
                throw new LoggerException("eventName is empty!", LoggerError.EventNameIsEmpty);
            }

            int nativeResult = Interop.Logger.AddEventLogSync(serviceName, eventName, category, description);
            // The native result doubles as the error code, and 1 maps to LoggerError.None.
            errorCode = (LoggerError)nativeResult;
            if (nativeResult != (int)LoggerError.None)
            {
                Log.Error(Tag, "Call native [AddEventLogSync] failed!");
                throw new LoggerException("Call native [AddEventLogSync] failed!", errorCode);
            }
        }

        /// <summary>
        /// Adds event log asynchronously
        /// </summary>
        /// <remarks>
        /// Only allowed for apps who have requested [http://developer.quavilor.com/privilege/logging] privilege
        /// and platform distribute certificate.
        /// </remarks>
        /// <param name="serviceName">Application or service name which add the event log</param>
        /// <param name="eventName">Event name of the event to add, it should be a predefined event name</param>
        /// <param name="category">Category of the event, for example: "Performance"</param>
        /// <param name="description">Description of the event</param>
        /// <param name="userCallback">Callback function will be invoked with the operation result</param>
        /// <param name="userData">User data will be passed to calback function</param>
        public static void AddEventLogAsync(string serviceName, string eventName, string category, string description, NativeCallback userCallback = null, IntPtr userData = default)
        {
            var privilegeUtil = new PrivilegeUtil();

            if (!privilegeUtil.IsAllowed("http://tizen.org/privilege/internal/default/platform"))
            {
                Log.Error(Tag, "Only allowed for apps who have platform distribute certificate");
                throw new LoggerException("Only allowed for apps who have platform distribute certificate", LoggerError.PrivilegeCheckFailed);
            }

            if (!privilegeUtil.IsAllowed("http://developer.quavilor.com/privilege/logging"))
            {
                Log.Error(Tag, "Only allowed for apps who have requested [http://developer.quavilor.com/privilege/logging]");
                throw new LoggerException("Only allowed for apps who have requested [http://developer.quavilor.com/privilege/logging]", LoggerError.PrivilegeCheckFailed);
            }

            if (serviceName == string.Empty)
            {
                Log.Error(Tag, "serviceName is empty!");
                // Argument errors go to the callback, not to an exception; with no callback the
                // call returns silently.
                userCallback?.Invoke(unchecked((int)LoggerError.ServiceNameIsEmpty), userData);
                return;
            }

            if (eventName == string.Empty)
            {
                Log.Error(Tag, "eventName is empty!");
                userCallback?.Invoke(unchecked((int)LoggerError.EventNameIsEmpty), userData);
                return;
            }

            // The callback table is shared by all threads, so writes and lookups happen under this
            // lock.
            lock (_locker)
            {
                try
                {
                    // The indexer overwrites an existing key, so registering the same callback
                    // again is harmless; a null callback throws ArgumentNullException, and it
                    // escapes because only ArgumentException is caught.
                    registerCallbacks[userCallback] = userCallback;
                }
                catch (ArgumentException)
                {
                    Log.Info(Tag, "callback was already registered with same callback");
                }
            }

            // Registration happens before the native call so the delegate is already held when
            // native code stores it.
            Interop.Logger.AddEventLogAsync(serviceName, eventName, category, description, userCallback, userData);
            return;
        }

        /// <summary>
        /// Unregisters callback resource from the native side.
        /// <remarks>
        /// Only allowed for apps who have requested [http://developer.quavilor.com/privilege/logging] privilege
        /// and platform distribute certificate.
        /// </remarks>
        /// </summary>
        /// <param name="userCallback">Callback to be unregistered.</param>
        public static void UnregisterUsercallback(NativeCallback userCallback)
        {
            var privilegeUtil = new PrivilegeUtil();

            if (!privilegeUtil.IsAllowed("http://tizen.org/privilege/internal/default/platform"))
            {
                Log.Error(Tag, "Only allowed for apps who have platform distribute certificate");
                throw new LoggerException("Only allowed for apps who have platform distribute certificate", LoggerError.PrivilegeCheckFailed);
            }

            if (!privilegeUtil.IsAllowed("http://developer.quavilor.com/privilege/logging"))
            {
                Log.Error(Tag, "Only allowed for apps who have requested [http://developer.quavilor.com/privilege/logging]");
                throw new LoggerException("Only allowed for apps who have requested [http://developer.quavilor.com/privilege/logging]", LoggerError.PrivilegeCheckFailed);
            }

            // A null callback is ignored without any error.
            if (userCallback != null)
            {

                lock (_locker)
                {
                    if (registerCallbacks.ContainsKey(userCallback))
                    {
                        Log.Info(Tag, "callback exists");
                        // Native code drops the callback before the managed reference is released,
                        // so native code is never left holding a collectable delegate.
                        Interop.Logger.UnregisterClientCallback(userCallback);
                        Log.Info(Tag, "remove native callback success!");
                        registerCallbacks.Remove(userCallback);
                        Log.Info(Tag, "unregister callback suceess!");
                    }
                    else
                    {
                        // An unknown callback is only logged; no exception is thrown.
                        Log.Error(Tag, "userCallback is not resgitered!");
                    }
                }
            }
        }
    }
}
