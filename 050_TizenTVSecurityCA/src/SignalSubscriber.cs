using System;
using System.Collections.Generic;
using System.IO;
using Tizen.TV.Broadcast.TVService.Types;
using Tizen.TV.Security.CA.Interop;
using Tizen.TV.Security.Privilege;

namespace Tizen.TV.Security.CA
{
    /// <summary>
    /// Provides the signal subscription related CA API's
    /// </summary>
    public class SignalSubscriber
    {
        /// <summary>
        /// Types of signals
        /// </summary>
        public enum SignalType
        {
            /// <summary>
            /// PIN reply received
            /// </summary>
            PIN_REPLY_TO_PIN_CMD,
            /// <summary>
            /// Ready status changed
            /// </summary>
            READY_STATUS_CHANGED,
            /// <summary>
            /// Upgrade status changed
            /// </summary>
            UGRADE_STATUS_CHANGE,
            /// <summary>
            /// Operator profile status changed
            /// </summary>
            OPERATOR_PROFILE_STATUS_CHANGE,
            /// <summary>
            /// SAS status changed
            /// </summary>
            SAS_STATUS_CHANGE,
            /// <summary>
            /// CAM monitor status
            /// </summary>
            CAM_MONITOR_STATUS,
            /// <summary>
            /// check parental rating
            /// </summary>
            CHECK_PARENTAL_RATING_HANDLERS,
            /// <summary>
            /// stop recording request
            /// </summary>
            RECORD_STOP_REQUEST,
            /// <summary>
            /// stop timeshift request
            /// </summary>
            TIMESHIFT_STOP_REQUEST,
            /// <summary>
            /// stop playback request
            /// </summary>
            PLAYBACK_STOP_REQUEST,
            /// <summary>
            /// AppMMI message received
            /// </summary>
            APPMMI_MESSAGE,
            /// <summary>
            /// TUNE acknowledge service change allowed
            /// </summary>
            TUNE_ACK_SERVICE_CHANGE_ALLOWED,
            /// <summary>
            /// TUNE acknowledge service change not allowed
            /// </summary>
            TUNE_ACK_SERVICE_CHANGE_NOT_ALLOWED,
            /// <summary>
            /// TUNE acknowledge source change allowed
            /// </summary>
            TUNE_ACK_SOURCE_CHANGE_ALLOWED,
            /// <summary>
            /// TUNE acknowledge source change not allowed
            /// </summary>
            TUNE_ACK_SOURCE_CHANGE_NOT_ALLOWED,
            /// <summary>
            /// Operator applications changed. This is internal signal and for stability reasons.
            ///             Real signal is the SAS status changed once the card is ready.
            /// </summary>
            OPERATOR_APPLICATIONS_STATUS_CHANGED,
            /// <summary>
            /// Before recording is being starting call back sent to pvr module
            /// </summary>
            PRE_START_RECORDING,
            /// <summary>
            /// Before playback is being starting call back sent to pvr module
            /// </summary>
            PRE_START_PLAYBACK,
            /// <summary>
            /// Call back send to TVService whenever recording has to be stopped because of descrambling
            ///             related reasons for example.
            /// </summary>
            STOP_RECORDING,
            /// <summary>
            /// Trick mode information update message.
            /// </summary>
            TRICKMODE_INFO_UPDATE,
            /// <summary>
            /// Before thumbnail capturing call back sent to pvr module
            /// </summary>
            PRE_START_THUMBNAIL,
            /// <summary>
            /// When an MMI error message is received from CA Stack.
            /// </summary>
            PLAYBACK_ERROR,
            /// <summary>
            /// When an MMI error message is received from CA Stack.
            /// </summary>
            THUMBNAIL_ERROR,
            /// <summary>
            /// Subscriber authorization control changed for decoder
            /// </summary>
            SAC_STATUS_CHANGE,
            // Signals the CoBA engine's TV-key manager (120) subscribes to.
            NETWORK_SELECTION,
            TVKEY_PRESENT
        }

        /// <summary>
        /// Signal callback function type
        /// </summary>
        /// <param name="signal_type">the type of signal</param>
        /// <param name="profile">the profile for the signal</param>
        /// <param name="screenId">current screenId for signal</param>
        /// <param name="signal_data">retrieved data from the signal</param>
        /// <param name="user_data">user data registered along with the signal</param>
        /// <returns>0 for success</returns>
        public delegate int SignalCallback(
            SignalType signal_type,
            Profile profile,
            ushort screenId,
            Broadcast.TVService.Types.SignalData signal_data,
            IntPtr user_data);

        /// <summary>
        /// The delegate is held so the garbage collector cannot collect it while native code holds
        /// the function pointer made from it.
        /// </summary>
        SignalCallback callback;
        IntPtr native_handle;

        /// <summary>
        /// Same privilege check, but here it runs on every construction, not once per process.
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

        /// <summary>
        /// Registers a new signal subscriber to listen to signals from TvService and CAService. Each signal subscriber can only register to multiple signal types with
        ///             the same callback handler. Once a callback handler registered to signal type does not need to register again but only
        ///             ca_sig_subscribe(). The registrations of signal subscriber will be auto-revoked when current application is terminated.
        ///             \code
        ///                 int SignalCallbackFunction(tv_sig_type_e type, tv_profile_e profile, unsigned short screenId,
        ///                         tv_sig_data_t *signalData, void *user_data);
        ///
        ///                 void setup_signal_subscriber(void)
        ///                 {
        ///                     ca_sig_sub_h signalHandle = ca_sig_sub_create(SignalCallbackFunction);
        ///                     ca_sig_subscribe(signalHandle, CA_SIGNAL_OPERATOR_PROFILE_STATUS_CHANGE, 0);
        ///                 }
        ///                 int SignalCallbackFunction()
        ///                 {
        ///                     // Process the signal...
        ///                     return 0;
        ///                 }
        ///             \endcode
        /// </summary>
        /// <param name="callback">callback the callback function handler for server signals</param>
        public SignalSubscriber(SignalCallback callback)
        {
            // A denied privilege throws before any native handle is created.
            CAPrivilegeCheck privCheck = new CAPrivilegeCheck();

            this.callback = callback;
            // The native side keeps only a raw pointer to the delegate. It stays valid only while
            // this object holds a reference to the delegate.
            native_handle = Interop.Internal.ca_sig_sub_create(System.Runtime.InteropServices.Marshal.GetFunctionPointerForDelegate(callback));
            Log.Info("Tizen.TV.Security.CA", "Registered signal subscriber");
        }

        /// <summary>
        /// The finalizer releases the handle when the object is collected without Dispose having
        /// been called.
        /// </summary>
        ~SignalSubscriber()
        {
            Dispose();
            Log.Info("Tizen.TV.Security.CA", "Deregistered signal subscriber");
        }

        /// <summary>
        /// Release subscriber handle
        /// </summary>
        public void Dispose()
        {
            // Zeroing the handle after release makes repeated Dispose calls, including from the
            // finalizer, do nothing.
            if (native_handle != IntPtr.Zero)
            {
                Interop.Internal.ca_sig_sub_release(native_handle);
                native_handle = IntPtr.Zero;
            }
            // Dropping the delegate reference is only done after the native handle has been
            // released, so native code no longer calls into it.
            callback = null;
        }

        /// <summary>
        /// Subscribes to the signal given by type. If the callback is registered with a signal type it can only be used with this signal type. If the
        ///             signal is generated the given callback function will be executed.
        /// </summary>
        /// <param name="type">the type of the signal to subscribe</param>
        /// <param name="user_data">user data registered along with the signal</param>
        /// <param name="profile">the profile of the signal</param>
        /// <param name="screenId">the screenId of the signal</param>
        /// <returns>true on success</returns>
        public bool Subscribe(SignalType type, IntPtr user_data, Profile profile = Profile.Main, ushort screenId = 0)
        {
            // Throws once the subscriber has been disposed or released through
            // API.ReleaseSignalSubscriber.
            if (native_handle == IntPtr.Zero)
            {
                throw new Exception("Signal subscriber not initialized");
            }
            // user_data is passed through unchanged and comes back as the last argument of the
            // callback.
            return Interop.Internal.ca_sig_subscribe(native_handle, (int)type, user_data, (int)profile, screenId);
        }

        /// <summary>
        /// Unsubscribes the signal. If the signal is missing in the signal entry it will be skipped.
        /// </summary>
        /// <param name="type">the type of the signal to unsubscribe</param>
        /// <param name="profile">the profile of the signal</param>
        /// <param name="screenId">the screenId of the signal</param>
        /// <returns>true on success</returns>
        public bool Unsubscribe(SignalType type, Profile profile = Profile.Main, ushort screenId = 0)
        {
            // Uses the same disposed-handle guard as Subscribe.
            if (native_handle == IntPtr.Zero)
            {
                throw new Exception("Signal subscriber not initialized");
            }
            return Interop.Internal.ca_sig_unsubscribe(native_handle, (int)type, (int)profile, screenId);
        }
    }
}
