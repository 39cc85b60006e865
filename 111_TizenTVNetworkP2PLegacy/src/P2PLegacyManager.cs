using System;
using System.Runtime.InteropServices;

namespace Tizen.TV.Network.P2PLegacy
{
    /// <summary>
    /// The P2PLegacy is the Peer to Peer mobile hotspot service allows the device to share the data connection with multiple devices according to Peer to Peer mobile hotspot spec.
    /// </summary>
    /// <since_tizen> 9 </since_tizen>
    public static class P2PLegacyManager
    {
        /// <summary>
        /// Occurs when a activation result event is being invoked.
        /// </summary>
        public static event EventHandler<ActivationEventArgs> ActivationResultEvent
        {
            // Subscribing needs no prior Initialize. The handler list is read when the native
            // result arrives, so a handler attached before Activate is sure to see that result.
            add
            {
                P2PLegacyManagerImpl.Instance.ActivationResultEvent += value;
            }
            remove
            {
                P2PLegacyManagerImpl.Instance.ActivationResultEvent -= value;
            }
        }

        /// <summary>
        /// Occurs when a state change event is being invoked.
        /// </summary>
        public static event EventHandler<StateChangedEventArgs> StateChangedEvent
        {
            // Unlike the other two events, adding or removing a handler here throws
            // NotSupportedException until Initialize has succeeded. The first add installs a
            // native callback and the last remove clears it.
            add
            {
                P2PLegacyManagerImpl.Instance.StateChangedEvent += value;
            }
            remove
            {
                P2PLegacyManagerImpl.Instance.StateChangedEvent -= value;
            }
        }

        /// <summary>
        /// Occurs when a connect result event is being invoked.
        /// </summary>
        public static event EventHandler<ConnectedEventArgs> ConnectedEvent
        {
            // Subscribing needs no prior Initialize. The handler list is read when the native
            // connect result arrives, so attach handlers before calling Connect to be sure of
            // seeing the result.
            add
            {
                P2PLegacyManagerImpl.Instance.ConnectedEvent += value;
            }
            remove
            {
                P2PLegacyManagerImpl.Instance.ConnectedEvent -= value;
            }
        }

        /// <summary>
        /// Initializes static members of the <see cref="P2PLegacyManager"/> class.
        /// </summary>
        /// <exception cref="MethodAccessException">This exception occurs when a privilege is not allowed.</exception>
        static P2PLegacyManager()
        {
            // Runs once, on the first use of any member of this class. A MethodAccessException
            // thrown here reaches callers wrapped in a TypeInitializationException. Every later
            // access in the same process fails the same way without checking the privileges again.
            if (!P2PLegacyPrivilege.IsAllowed("http://tizen.org/privilege/internal/default/platform"))
            {
                throw new MethodAccessException("http://tizen.org/privilege/internal/default/platform");
            }

            // Both privileges are required. The check stops at the first missing one, so the
            // message names only that privilege.
            if (!P2PLegacyPrivilege.IsAllowed("http://tizen.org/privilege/wifidirect"))
            {
                throw new MethodAccessException("http://tizen.org/privilege/wifidirect");
            }
        }

        /// <summary>
        /// Initializes P2PLegacyManager.
        /// </summary>
        /// <exception cref="NotSupportedException"> if system does not support P2PLegacy manager because of either hardware or software limitation.
        /// <br/> Thrown when the feature or API is not applicable because the device does not have a hardware component or
        /// software needed for the call to succeed. In this case, this is because the device doesn't support mobile hotspot.
        /// Make sure that the mobile hotspot support is enabled.
        /// <br/>We recommend you check whether the device supports mobile hotspot before this becomes Initialized by using P2PLegacyManager.
        /// </exception>
        /// <exception cref="InvalidOperationException">Thrown when the system failed to initialize mobile hotspot manager.
        /// <br/>In order to have mobile hotspot Initialized without this exception, user has to try to Initialize P2PLegacyManager again.</exception>
        /// <exception cref="InvalidOperationException">Thrown when the system is already have been Initialized.</exception>
        /// <since_tizen> 9 </since_tizen>
        public static void Initialize()
        {
            // Must succeed before any other member is used, except subscribing to
            // ActivationResultEvent or ConnectedEvent. Calling it again while initialized throws
            // InvalidOperationException with "Already Done". A native failure leaves the library
            // uninitialized, so the call can be retried.
            P2PLegacyManagerImpl.Instance.Initialize();
        }

        /// <summary>
        /// Deinitializes P2PLegacyManager.
        /// </summary>
        /// <exception cref="NotSupportedException">Thrown when the system does not supports P2PLegacy because of either a hardware or software limitation.
        /// <br/> Thrown when the feature or API is not applicable because the device does not have a hardware component or
        /// software needed for the call to succeeded.In this case, this is because the device doesn't support mobile hotspot.Make sure that the mobile hotspot support is enabled.
        /// <br/>We recommend you check whether the device supports mobile hotspot before becomes Initialized by using P2PLegacyManager.
        /// </exception>
        /// <exception cref="NotSupportedException">Thrown when the system is not Initialized.</exception>
        /// <exception cref="InvalidOperationException">Thrown when the system failed to deinitialize mobile hotspot manager.
        /// <br/>in order to have mobile hotspot deinitialized without this exception, user has to try to deinitialize P2PLegacyManager again.</exception>
        /// <since_tizen> 9 </since_tizen>
        public static void DeInitialize()
        {
            // The initialized flag is cleared only when the native deinitialize succeeds. After
            // that, every member that needs initialization throws NotSupportedException until
            // Initialize succeeds again.
            P2PLegacyManagerImpl.Instance.DeInitialize();
        }

        /// <summary>
        /// Activates P2P Mode.
        /// </summary>
        /// <exception cref="NotSupportedException"> if system does not support P2PLegacy manager because of either hardware or software limitation.
        /// <br/> Thrown when the feature or API is not applicable because the device does not have a hardware component or
        /// software needed for the call to succeed. In this case, this is because the device doesn't support mobile hotspot.
        /// Make sure that the mobile hotspot support is enabled.
        /// <br/>We recommend you to check whether the device supports mobile hotspot before this becomes Initialized by using P2PLegacyManager.
        /// </exception>
        /// <exception cref="NotSupportedException">Thrown when the system is not Initialized.</exception>
        /// <exception cref="InvalidOperationException">Thrown when the system failed to activate mobile hotspot manager.
        /// </exception>
        /// <since_tizen> 9 </since_tizen>
        public static void Activate()
        {
            // Returns once the native call accepts the request. The activation outcome arrives
            // later through ActivationResultEvent and can be an error code rather than an
            // exception.
            P2PLegacyManagerImpl.Instance.Activate();
        }

        /// <summary>
        /// Deactivates P2P Mode.
        /// </summary>
        /// <exception cref="NotSupportedException">Thrown when the system does not supports P2PLegacy because of either a hardware or software limitation.
        /// <br/> Thrown when the feature or API is not applicable because the device does not have a hardware component or
        /// software needed for the call to succeeded.In this case, this is because the device doesn't support mobile hotspot.Make sure that the mobile hotspot support is enabled.
        /// <br/>We recommend you check whether the device supports mobile hotspot before becomes Initialized by using P2PLegacyManager.
        /// </exception>
        /// <exception cref="NotSupportedException">Thrown when the system is not Initialized.</exception>
        /// <exception cref="InvalidOperationException">Thrown when the system failed to deactivate mobile hotspot manager.
        /// </exception>
        /// <since_tizen> 9 </since_tizen>
        public static void Deactivate()
        {
            // Requires Initialize. A failure is reported only through the exception from the
            // native call; this class raises no result event for deactivation.
            P2PLegacyManagerImpl.Instance.Deactivate();
        }

        /// <summary>
        /// Connect P2P Mode.
        /// </summary>
        /// <exception cref="NotSupportedException"> if system does not support P2PLegacy manager because of either hardware or software limitation.
        /// <br/> Thrown when the feature or API is not applicable because the device does not have a hardware component or
        /// software needed for the call to succeed. In this case, this is because the device doesn't support mobile hotspot.
        /// Make sure that the mobile hotspot support is enabled.
        /// <br/>We recommend you check whether the device supports mobile hotspot before this becomes Initialized by using P2PLegacyManager.
        /// </exception>
        /// <exception cref="NotSupportedException">Thrown when the system is not Initialized.</exception>
        /// <exception cref="InvalidOperationException">Thrown when the system failed to connect mobile hotspot .
        /// </exception>
        /// <since_tizen> 9 </since_tizen>
        public static void Connect()
        {
            // Like Activate, the outcome arrives later through ConnectedEvent. The exception here
            // covers only the native call rejecting the request.
            P2PLegacyManagerImpl.Instance.Connect();
        }

        /// <summary>
        /// Disconnect P2P Mode.
        /// </summary>
        /// <exception cref="NotSupportedException">Thrown when the system does not supports P2PLegacy because of either a hardware or software limitation.
        /// <br/> Thrown when the feature or API is not applicable because the device does not have a hardware component or
        /// software needed for the call to succeeded.In this case, this is because the device doesn't support mobile hotspot.Make sure that the mobile hotspot support is enabled.
        /// <br/>We recommend you check whether the device supports mobile hotspot before becomes Initialized by using P2PLegacyManager.
        /// </exception>
        /// <exception cref="NotSupportedException">Thrown when the system is not Initialized.</exception>
        /// <exception cref="InvalidOperationException">Thrown when the system failed to disconnect mobile hotspot.
        /// </exception>
        /// <since_tizen> 9 </since_tizen>
        public static void Disconnect()
        {
            // Requires Initialize. A native failure becomes InvalidOperationException whose logged
            // message carries the native error name.
            P2PLegacyManagerImpl.Instance.Disconnect();
        }

        /// <summary>
        /// Initializes AP.
        /// </summary>
        /// <exception cref="NotSupportedException">Thrown when the system does not supports P2PLegacy because of either a hardware or software limitation.
        /// <br/> Thrown when the feature or API is not applicable because the device does not have a hardware component or
        /// software needed for the call to succeeded.In this case, this is because the device doesn't support mobile hotspot.Make sure that the mobile hotspot support is enabled.
        /// <br/>We recommend you check whether the device supports mobile hotspot before becomes Initialized by using P2PLegacyManager.
        /// </exception>
        /// <exception cref="NotSupportedException">Thrown when the system is not Initialized.</exception>
        /// <exception cref="InvalidOperationException">Thrown when the system failed to initialize ap.
        /// </exception>
        /// <since_tizen> 9 </since_tizen>
        public static void InitAP()
        {
            // Requires Initialize. There is no result event for this call, so success means only
            // that the native call returned None.
            P2PLegacyManagerImpl.Instance.InitAP();
        }

        /// <summary>
        /// Deinitializes AP.
        /// </summary>
        /// <exception cref="NotSupportedException">Thrown when the system does not supports P2PLegacy because of either a hardware or software limitation.
        /// <br/> Thrown when the feature or API is not applicable because the device does not have a hardware component or
        /// software needed for the call to succeeded.In this case, this is because the device doesn't support mobile hotspot.Make sure that the mobile hotspot support is enabled.
        /// <br/>We recommend you check whether the device supports mobile hotspot before becomes Initialized by using P2PLegacyManager.
        /// </exception>
        /// <exception cref="NotSupportedException">Thrown when the system is not Initialized.</exception>
        /// <exception cref="InvalidOperationException">Thrown when the system failed to deinitialize ap .
        /// </exception>
        /// <since_tizen> 9 </since_tizen>
        public static void DeinitAP()
        {
            // Requires Initialize. There is no result event for this call, so success means only
            // that the native call returned None.
            P2PLegacyManagerImpl.Instance.DeinitAP();
        }

        /// <summary>
        /// Gets the P2P Legacy status.
        /// </summary>
        /// <exception cref="NotSupportedException">Thrown when the system does not supports P2PLegacy because of either a hardware or software limitation.
        /// <br/> Thrown when the feature or API is not applicable because the device does not have a hardware component or
        /// software needed for the call to succeeded.In this case, this is because the device doesn't support WIFI Direct
        /// .Make sure that the WIFI Direct support is enabled.
        /// <br/>We recommend you check whether the device supports WIFI Direct before becomes initialized by using P2PLegacyManager.
        /// </exception>
        /// <exception cref="NotSupportedException">Thrown when the system is not Initialized.</exception>
        /// <exception cref="InvalidOperationException">Thrown when the system failed to STATE.
        /// </exception>
        /// <since_tizen> 9 </since_tizen> 
        public static P2PLegacyState State
        {
            get
            {
                // Queried from the native library on every read and never cached, so two reads can
                // differ while a transition is under way.
                return P2PLegacyManagerImpl.Instance.State;
            }
        }

        /// <summary>
        /// Gets the MAC address of P2P Legacy Mode.
        /// </summary>
        /// <exception cref="NotSupportedException">Thrown when the system does not supports P2PLegacy because of either a hardware or software limitation.
        /// <br/> Thrown when the feature or API is not applicable because the device does not have a hardware component or
        /// software needed for the call to succeeded.In this case, this is because the device doesn't support Mobile Hotspot
        /// .Make sure that the MobileHotspot support is enabled.
        /// <br/>We recommend you check whether the device supports Mobile Hotspot before becomes initialized by using P2PLegacyManager.
        /// </exception>
        /// <exception cref="NotSupportedException">Thrown when the system is not Initialized.</exception>
        /// <exception cref="InvalidOperationException">Thrown when the system failed to mac address.
        /// </exception>
        /// <since_tizen> 9 </since_tizen>
        public static string MacAddress
        {
            get
            {
                // Each read copies a new string from native memory. If the native side returns a
                // null pointer, the result is null.
                return P2PLegacyManagerImpl.Instance.MacAddress;
            }
        }

        /// <summary>
        /// Gets the IP address on the NIC for communication with other devices via the internet.
        /// </summary>
        /// <exception cref="NotSupportedException">Thrown when the system does not supports P2PLegacy because of either a hardware or software limitation.
        /// <br/> Thrown when the feature or API is not applicable because the device does not have a hardware component or
        /// software needed for the call to succeedd.
        /// <br/>We recommend you check whether the device supports IP address before becomes Initialized by using P2PLegacyManager.
        /// </exception>
        /// <exception cref="NotSupportedException">Thrown when the system is not Initialized.</exception>
        /// <exception cref="InvalidOperationException">Thrown when the system failed to address.
        /// </exception>
        /// <since_tizen> 9 </since_tizen>
        public static string IP
        {
            get
            {
                // Read fresh from the native library on each access. The result is null when the
                // native side returns a null pointer.
                return P2PLegacyManagerImpl.Instance.IP;
            }
        }

        /// <summary>
        /// Gets the IP Subnetmask address on the NIC for communication with other devices
        /// </summary>
        /// <exception cref="NotSupportedException">Thrown when the system does not supports P2PLegacy because of either a hardware or software limitation.
        /// <br/> Thrown when the feature or API is not applicable because the device does not have a hardware component or
        /// software needed for the call to succeedd.
        /// <br/>We recommend you check whether the device supports IP address before becomes Initialized by using P2PLegacyManager.
        /// </exception>
        /// <exception cref="NotSupportedException">Thrown when the system is not Initialized.</exception>
        /// <exception cref="InvalidOperationException">Thrown when the system failed to subnet mask.
        /// </exception>
        /// <since_tizen> 9 </since_tizen>
        public static string SubnetMask
        {
            get
            {
                // Read fresh from the native library on each access. The result is null when the
                // native side returns a null pointer.
                return P2PLegacyManagerImpl.Instance.SubnetMask;
            }
        }

        /// <summary>
        /// Gets the IP Gateway address on the NIC for communication with other devices
        /// </summary>
        /// <exception cref="NotSupportedException">Thrown when the system does not supports P2PLegacy because of either a hardware or software limitation.
        /// <br/> Thrown when the feature or API is not applicable because the device does not have a hardware component or
        /// software needed for the call to succeedd.
        /// <br/>We recommend you check whether the device supports IP address before becomes Initialized by using P2PLegacyManager.
        /// </exception>
        /// <exception cref="NotSupportedException">Thrown when the system is not Initialized.</exception>
        /// <exception cref="InvalidOperationException">Thrown when the system failed to gateway.
        /// </exception>
        public static string Gateway
        {
            get
            {
                // Read fresh from the native library on each access. The result is null when the
                // native side returns a null pointer.
                return P2PLegacyManagerImpl.Instance.Gateway;
            }
        }

        /// <summary>
        /// Gets the connected AP Mac on the NIC for communication with other devices
        /// </summary>
        /// <exception cref="NotSupportedException">Thrown when the system does not supports P2PLegacy because of either a hardware or software limitation.
        /// <br/> Thrown when the feature or API is not applicable because the device does not have a hardware component or
        /// software needed for the call to succeedd.
        /// <br/>We recommend you check whether the device supports P2P Legacy before becomes Initialized by using P2PLegacyManager.
        /// </exception>
        /// <exception cref="NotSupportedException">Thrown when the system is not Initialized.</exception>
        /// <exception cref="InvalidOperationException">Thrown when the system failed to connected ap.
        /// </exception>
        public static string ConnectedAP
        {
            get
            {
                // Read fresh from the native library on each access. The result is null when the
                // native side returns a null pointer.
                return P2PLegacyManagerImpl.Instance.ConnectedAP;
            }
        }

        /// <summary>
        /// Set an ssid.
        /// </summary>
        /// <exception cref="NotSupportedException">Thrown when the system does not supports P2PLegacy because of either a hardware or software limitation.
        /// <br/> Thrown when the feature or API is not applicable because the device does not have a hardware component or
        /// software needed for the call to succeedd.
        /// <br/>We recommend you check whether the device supports ssid before becomes Initialized by using P2PLegacyManager.
        /// </exception>
        /// <exception cref="InvalidOperationException">Thrown when the system failed to ssid.
        /// </exception>
        public static string SSID
        {
            set
            {
                // This property is write-only, so the value cannot be read back through this
                // class. It requires Initialize and is not stored on the managed side.
                P2PLegacyManagerImpl.Instance.SSID = value;
            }

        }

        /// <summary>
        /// Set a passphrase.
        /// </summary>
        /// <exception cref="NotSupportedException">Thrown when the system does not supports P2PLegacy because of either a hardware or software limitation.
        /// <br/> Thrown when the feature or API is not applicable because the device does not have a hardware component or
        /// software needed for the call to succeedd.
        /// <br/>We recommend you check whether the device supports passphrase before becomes Initialized by using P2PLegacyManager.
        /// </exception>
        /// <exception cref="InvalidOperationException">Thrown when the system failed to passphrase.
        /// </exception>
        public static string Passphrase
        {
            set
            {
                // This property is write-only and requires Initialize. The value is handed to
                // native code on each set and is not kept here.
                P2PLegacyManagerImpl.Instance.Passphrase = value;
            }

        }

        /// <summary>
        /// Set a security type.
        /// </summary>
        /// <exception cref="NotSupportedException">Thrown when the system does not supports P2PLegacy because of either a hardware or software limitation.
        /// <br/> Thrown when the feature or API is not applicable because the device does not have a hardware component or
        /// software needed for the call to succeedd.
        /// <br/>We recommend you check whether the device supports security before becomes Initialized by using P2PLegacyManager.
        /// </exception>
        /// <exception cref="InvalidOperationException">Thrown when the system failed to securit.
        /// </exception>
        public static P2PLegacySecurityType SecurityType
        {
            set
            {
                // Passed to native code as the enum's integer value, so reordering
                // P2PLegacySecurityType changes what the native side receives.
                P2PLegacyManagerImpl.Instance.SecurityType = value;
            }

        }

        /// <summary>
        /// Set a frequency.
        /// </summary>
        /// <exception cref="NotSupportedException">Thrown when the system does not supports P2PLegacy because of either a hardware or software limitation.
        /// <br/> Thrown when the feature or API is not applicable because the device does not have a hardware component or
        /// software needed for the call to succeedd.
        /// <br/>We recommend you check whether the device supports frequency before becomes Initialized by using P2PLegacyManager.
        /// </exception>
        /// <exception cref="InvalidOperationException">Thrown when the system failed to frequency.
        /// </exception>
        /// <since_tizen> 9 </since_tizen>
        public static int Frequency
        {
            set
            {
                // Passed through without any range check here. If the native library rejects the
                // value, the rejection surfaces as InvalidOperationException.
                P2PLegacyManagerImpl.Instance.Frequency = value;
            }

        }
    }
}
