/*
 * Wraps the native P2P legacy library behind one lazily created instance, to which the public
 * static manager forwards every call. Each operation first checks the shared
 * Globals.IsP2PLegacyInitialize flag, calls the native function, and turns a non-None status into
 * a logged exception. Only Initialize sets that flag; DeInitialize and the finalizer clear it.
 * Activation, connection and state changes complete asynchronously: the native library calls back
 * into stored delegates, which raise the matching managed events with a null sender. Initialize
 * must therefore come before every other operation, including subscribing to the state-changed
 * event.
 */
using System;
using System.Runtime.InteropServices;

namespace Tizen.TV.Network.P2PLegacy
{
    internal class P2PLegacyManagerImpl : IDisposable
    {
        /// <summary>
        /// Single shared instance handed out by Instance. The constructor is private, so Instance
        /// is the only way to obtain one.
        /// </summary>
        private static P2PLegacyManagerImpl _instance;
        /// <summary>
        /// The delegates are held in fields so the garbage collector cannot collect them while the
        /// native library still holds their function pointers. Calling back into a collected
        /// delegate would crash the process.
        /// </summary>
        private Interop.P2PLegacy.P2PLegacyActivationCallback _activationCallback;
        private Interop.P2PLegacy.P2PLegacyStateChangedCallback _stateChangedCallback;
        private Interop.P2PLegacy.P2PLegacyConnectedCallback _connctedCallback;

        /// <summary>
        /// Backing delegates for the three events. The callbacks read them at call time, so a
        /// handler added after Activate or Connect still receives the result.
        /// </summary>
        private event EventHandler<ActivationEventArgs> _activationResultEvent;
        private event EventHandler<StateChangedEventArgs> _stateChangedEvent;
        private event EventHandler<ConnectedEventArgs> _connectedEvent;

        /// <summary>
        /// Subscribing needs no initialization and makes no native call. Handlers run only after
        /// Activate has supplied a callback and the library reports a result.
        /// </summary>
        internal event EventHandler<ActivationEventArgs> ActivationResultEvent
        {
            add
            {
                _activationResultEvent += value;
            }
            remove
            {
                _activationResultEvent -= value;
            }
        }

        internal event EventHandler<StateChangedEventArgs> StateChangedEvent
        {
            // The initialization check runs before anything is registered. Only the first
            // subscriber, found by the backing delegate being null, registers the native callback.
            // If registration throws, value is never added.
            add
            {
                ThrowExceptionWhenP2PLegacyNotInitialized();

                if (_stateChangedEvent == null)
                {
                    RegisterStateChangedEvent();
                }
                _stateChangedEvent += value;
            }
            // When the last handler is removed, the backing delegate becomes null and the native
            // callback is unset, so a later add registers it again.
            remove
            {
                ThrowExceptionWhenP2PLegacyNotInitialized();
                _stateChangedEvent -= value;
                if (_stateChangedEvent == null)
                {
                    UnRegisterStateChangedEvent();
                }
            }
        }

        /// <summary>
        /// Like ActivationResultEvent, this needs no initialization; the callback stored by Connect
        /// raises it.
        /// </summary>
        internal event EventHandler<ConnectedEventArgs> ConnectedEvent
        {
            add
            {
                _connectedEvent += value;
            }
            remove
            {
                _connectedEvent -= value;
            }
        }

        internal static P2PLegacyManagerImpl Instance
        {
            get
            {
                // Created on first access without a lock. Because Initialize is reached through
                // Instance, the constructor's reset of the shared flag always runs before
                // Initialize can set it.
                if (_instance == null)
                {
                    _instance = new P2PLegacyManagerImpl();
                }
                return _instance;
            }
        }

        /// <summary>
        /// Keeps Dispose from running its body twice.
        /// </summary>
        private bool _disposed = false;

        /// <summary>
        /// Initialize as P2PLegacyManagerImpl constructor.
        /// </summary>
        private P2PLegacyManagerImpl()
        {
            Globals.IsP2PLegacyInitialize = false;
        }

        /// <summary>
        /// Clears the shared flag but makes no native deinitialize call.
        /// </summary>
        ~P2PLegacyManagerImpl()
        {
            Globals.IsP2PLegacyInitialize = false;
            Dispose(false);
        }

        /// <summary>
        /// This will Initialize all resources.
        /// </summary>
        /// <remarks>
        /// The Dispose() method lets users determine when the resources are disposed. User has to attach on devices to use Dispose().
        /// </remarks>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Only sets _disposed; nothing is released in either the disposing or the finalizing path.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (_disposed)
            {
                return;
            }

            if (disposing)
            {
            }

            _disposed = true;
        }

        /// <summary>
        /// Initialize P2PLegacy
        /// </summary>
        internal void Initialize()
        {
            // A second Initialize without an intervening DeInitialize throws AlreadyDone, which
            // the factory turns into InvalidOperationException, before any native call is made.
            if (Globals.IsP2PLegacyInitialize)
            {
                Log.Info(Globals.LogTag, "Already Initialized");
                P2PLegacyErrorFactory.ThrowP2PLegacyException(P2PLegacyError.AlreadyDone);
            }

            P2PLegacyError ret = (P2PLegacyError)Interop.P2PLegacy.p2p_legacy_initialize();
            ThrowExceptionWhenP2PLegacyInteropFailed(ret, "Failed to initialize P2PLegacy, Error -  ");

            // The flag is set only after the native call succeeds, so a failed initialize leaves
            // the manager uninitialized and the call can be retried.
            Globals.IsP2PLegacyInitialize = true;
        }

        /// <summary>
        /// DeInitialize P2PLegacy
        /// </summary>
        internal void DeInitialize()
        {
            ThrowExceptionWhenP2PLegacyNotInitialized();
            P2PLegacyError ret = (P2PLegacyError)Interop.P2PLegacy.p2p_legacy_deinitialize();
            ThrowExceptionWhenP2PLegacyInteropFailed(ret, "Failed to deinitialize P2PLegacy, Error -  ");

            // Cleared only on success; if the native deinitialize fails, the flag stays true.
            Globals.IsP2PLegacyInitialize = false;
        }

        /// <summary>
        /// This can Activate the P2PLegacy service.
        /// </summary>
        internal void Activate()
        {
            ThrowExceptionWhenP2PLegacyNotInitialized();

            // Each call stores a new delegate. The native result is passed to handlers cast to
            // P2PLegacyError, so handlers must check Error for None themselves. A synchronous
            // failure throws here instead.
            _activationCallback = (int result, IntPtr userData) =>
            {
                if (_activationResultEvent != null)
                {
                    P2PLegacyError e = (P2PLegacyError)result;
                    _activationResultEvent(null, new ActivationEventArgs(e));
                }
            };

            P2PLegacyError ret = (P2PLegacyError)Interop.P2PLegacy.p2p_legacy_activate(_activationCallback, IntPtr.Zero);
            ThrowExceptionWhenP2PLegacyInteropFailed(ret, "Failed to activate P2PLegacy service, Error - ");
        }

        /// <summary>
        /// This can DeActivate the P2PLegacy service.
        /// </summary>
        internal void Deactivate()
        {
            ThrowExceptionWhenP2PLegacyNotInitialized();
            P2PLegacyError ret = (P2PLegacyError)Interop.P2PLegacy.p2p_legacy_deactivate();
            ThrowExceptionWhenP2PLegacyInteropFailed(ret, "Failed to deactivate P2PLegacy service, Error - ");
        }

        internal P2PLegacyState State
        {
            get
            {
                ThrowExceptionWhenP2PLegacyNotInitialized();

                int status = 0;
                // The status is cast without a range check. For example, 4 becomes Activated and
                // 10 becomes IPAssigned, while 11 would come back as an unnamed enum value.
                P2PLegacyError ret = (P2PLegacyError)Interop.P2PLegacy.p2p_legacy_get_status(out status);
                ThrowExceptionWhenP2PLegacyInteropFailed(ret, "Failed to get P2PLegacyState Error - ");
                P2PLegacyState state = (P2PLegacyState)status;

                return state;
            }
        }

        internal string MacAddress
        {
            get
            {
                ThrowExceptionWhenP2PLegacyNotInitialized();
                IntPtr p = new IntPtr();
                P2PLegacyError ret = (P2PLegacyError)Interop.P2PLegacy.p2p_legacy_get_mac(out p);
                // On failure this throws before conversion, so the string copy and free run only
                // after a successful call.
                ThrowExceptionWhenP2PLegacyInteropFailed(ret, "Failed to get mac address Error - ");
                // The native string is copied into a managed string before the native buffer is
                // freed; reading the pointer after free would use released memory. The same
                // copy-then-free order appears in the other string getters.
                string mac = Marshal.PtrToStringAuto(p);
                Interop.Libc.free(p);

                return mac;
            }
        }

        internal string IP
        {
            get
            {
                ThrowExceptionWhenP2PLegacyNotInitialized();
                IntPtr p = new IntPtr();
                P2PLegacyError ret = (P2PLegacyError)Interop.P2PLegacy.p2p_legacy_get_ip(out p);
                ThrowExceptionWhenP2PLegacyInteropFailed(ret, "Failed to get ip Error - ");
                string ip = Marshal.PtrToStringAuto(p);
                Interop.Libc.free(p);

                return ip;
            }
        }

        internal string SubnetMask
        {
            get
            {
                ThrowExceptionWhenP2PLegacyNotInitialized();
                IntPtr p = new IntPtr();
                P2PLegacyError ret = (P2PLegacyError)Interop.P2PLegacy.p2p_legacy_get_subnet_mask(out p);
                ThrowExceptionWhenP2PLegacyInteropFailed(ret, "Failed to get subnetmask Error - ");
                string subnet = Marshal.PtrToStringAuto(p);
                Interop.Libc.free(p);

                return subnet;
            }
        }

        internal string Gateway
        {
            get
            {
                ThrowExceptionWhenP2PLegacyNotInitialized();
                IntPtr p = new IntPtr();
                P2PLegacyError ret = (P2PLegacyError)Interop.P2PLegacy.p2p_legacy_get_gateway(out p);
                ThrowExceptionWhenP2PLegacyInteropFailed(ret, "Failed to get gateway Error - ");
                string gateway = Marshal.PtrToStringAuto(p);
                Interop.Libc.free(p);

                return gateway;
            }
        }

        internal void Connect()
        {
            ThrowExceptionWhenP2PLegacyNotInitialized();

            // Same pattern as Activate: the stored delegate raises ConnectedEvent with the native
            // result cast to P2PLegacyError.
            _connctedCallback = (int result, IntPtr userData) =>
            {
                if (_connectedEvent != null)
                {
                    P2PLegacyError e = (P2PLegacyError)result;
                    _connectedEvent(null, new ConnectedEventArgs(e));
                }
            };

            P2PLegacyError ret = (P2PLegacyError)Interop.P2PLegacy.p2p_legacy_connect(_connctedCallback, IntPtr.Zero);
            ThrowExceptionWhenP2PLegacyInteropFailed(ret, "Failed to P2PLegacy connect, Error - ");
        }

        internal string ConnectedAP
        {
            get
            {
                ThrowExceptionWhenP2PLegacyNotInitialized();
                IntPtr p = new IntPtr();
                P2PLegacyError ret = (P2PLegacyError)Interop.P2PLegacy.p2p_legacy_get_connected_ap(out p);
                ThrowExceptionWhenP2PLegacyInteropFailed(ret, "Failed to get connected AP Error - ");
                string connctedAP = Marshal.PtrToStringAuto(p);
                Interop.Libc.free(p);

                return connctedAP;
            }
        }

        internal void Disconnect()
        {
            ThrowExceptionWhenP2PLegacyNotInitialized();

            P2PLegacyError ret = (P2PLegacyError)Interop.P2PLegacy.p2p_legacy_disconnect();
            ThrowExceptionWhenP2PLegacyInteropFailed(ret, "Failed to P2PLegacy disconnect, Error - ");
        }

        internal void InitAP()
        {
            ThrowExceptionWhenP2PLegacyNotInitialized();

            P2PLegacyError ret = (P2PLegacyError)Interop.P2PLegacy.p2p_legacy_init_ap();
            ThrowExceptionWhenP2PLegacyInteropFailed(ret, "Failed to init AP, Error - ");
        }

        internal void DeinitAP()
        {
            ThrowExceptionWhenP2PLegacyNotInitialized();

            P2PLegacyError ret = (P2PLegacyError)Interop.P2PLegacy.p2p_legacy_deinit_ap();
            ThrowExceptionWhenP2PLegacyInteropFailed(ret, "Failed to deinit AP, Error - ");
        }

        internal string SSID
        {
            set
            {
                ThrowExceptionWhenP2PLegacyNotInitialized();

                // The setters make no local checks on the value; validation is left to the native
                // library, whose failure status is turned into an exception.
                P2PLegacyError ret = (P2PLegacyError)Interop.P2PLegacy.p2p_legacy_set_ssid(value);
                ThrowExceptionWhenP2PLegacyInteropFailed(ret, "Failed to set ssid, Error - ");
            }
        }

        internal string Passphrase
        {
            set
            {
                ThrowExceptionWhenP2PLegacyNotInitialized();

                P2PLegacyError ret = (P2PLegacyError)Interop.P2PLegacy.p2p_legacy_set_passphrase(value);
                ThrowExceptionWhenP2PLegacyInteropFailed(ret, "Failed to set passphrase, Error - ");
            }
        }

        internal P2PLegacySecurityType SecurityType
        {
            set
            {
                ThrowExceptionWhenP2PLegacyNotInitialized();

                P2PLegacyError ret = (P2PLegacyError)Interop.P2PLegacy.p2p_legacy_set_security_type(value);
                ThrowExceptionWhenP2PLegacyInteropFailed(ret, "Failed to set security type, Error - ");
            }
        }

        internal int Frequency
        {
            set
            {
                ThrowExceptionWhenP2PLegacyNotInitialized();

                P2PLegacyError ret = (P2PLegacyError)Interop.P2PLegacy.p2p_legacy_set_frequency(value);
                ThrowExceptionWhenP2PLegacyInteropFailed(ret, "Failed to set frequency, Error - ");
            }
        }

        // Errors to exceptions
        private void ThrowExceptionWhenP2PLegacyInteropFailed(P2PLegacyError error, string msg = " ")
        {
            // Returns for None. Otherwise it logs msg with the enum name appended, for example
            // "Failed to get ip Error - ResourceBusy" (an unlisted code shows as its number), and
            // then throws through the factory.
            if (error != P2PLegacyError.None)
            {
                Log.Error(Globals.LogTag, msg + error.ToString());
                P2PLegacyErrorFactory.ThrowP2PLegacyException(error);
            }
        }

        private void ThrowExceptionWhenP2PLegacyNotInitialized()
        {
            // Guard used by every operation except Initialize and the add and remove accessors of
            // the two result events. Through the NotInitialized code, it throws
            // NotSupportedException.
            if (!Globals.IsP2PLegacyInitialize)
            {
                Log.Error(Globals.LogTag, "P2PLegacy not Initialized");
                P2PLegacyErrorFactory.ThrowP2PLegacyException(P2PLegacyError.NotInitialized);
            }
        }

        private void RegisterStateChangedEvent()
        {
            // The native int is cast to P2PLegacyState without a range check; for example, 6
            // becomes Connecting.
            _stateChangedCallback = (int stateInfo, IntPtr userData) =>
            {
                if (_stateChangedEvent != null)
                {
                    P2PLegacyState state = (P2PLegacyState)stateInfo;
                    _stateChangedEvent(null, new StateChangedEventArgs(state));
                }
            };

            // The delegate is stored in the field before it is handed to native code, so it stays
            // referenced while registered.
            P2PLegacyError ret = (P2PLegacyError)Interop.P2PLegacy.p2p_legacy_set_state_changed_cb(_stateChangedCallback, IntPtr.Zero);
            ThrowExceptionWhenP2PLegacyInteropFailed(ret, "Failed to set P2PLegacy state changed callback, Error - ");
        }

        private void UnRegisterStateChangedEvent()
        {
            P2PLegacyError ret = (P2PLegacyError)Interop.P2PLegacy.p2p_legacy_unset_state_changed_cb();
            ThrowExceptionWhenP2PLegacyInteropFailed(ret, "Failed to unset P2PLegacy state changed callback, Error - ");
        }
    }
}
