using System;
using Tizen.TV.Security;
using System.ComponentModel;

using rawValue = global::Interop.Bluetooth;

using System.Diagnostics.CodeAnalysis;
namespace Tizen.TV.Network.Bluetooth
{
    /// <summary>
    ///  A class for Bluetooth Product Adapter.
    ///  So the class is used for setting or getting the Bluetooth information including scanning and discovering.
    /// </summary>
    /// <since_tizen> 6  </since_tizen>
    [SuppressMessage("Microsoft.Design", "CA1001: Types that own disposable fields should be disposable ",
                                            Justification = "We do not have any field which has to be disposed explicitly.")]
    public static class BluetoothProductAdapter
    {
        private const string LogTag = "BTCSAPI";
        private const string InternalPlatformPrivilege = "http://tizen.org/privilege/internal/default/platform";
        private const string BluetoothPrivilegePrivilege = "http://tizen.org/privilege/bluetooth";

        /// <summary>
        /// Runs once, before the first use of any member of this class, so every property, event
        /// and method is gated by these two privilege checks. A failed check throws from the type
        /// initializer. The runtime then wraps it in a TypeInitializationException, and every later
        /// access to the class fails the same way for the life of the process.
        /// </summary>
        static BluetoothProductAdapter()
        {
            // The internal platform privilege is checked first. When both privileges are missing,
            // the exception names only this one.
            if (!BluetoothPrivilege.IsAllowed(InternalPlatformPrivilege))
            {
                // The exception message carries the missing privilege string, so the caller can
                // tell which of the two checks failed.
                throw new MethodAccessException(InternalPlatformPrivilege);
            }
            // Runs only once the platform privilege has passed. Both privileges must be granted
            // before any Bluetooth call is forwarded.
            if (!BluetoothPrivilege.IsAllowed(BluetoothPrivilegePrivilege))
            {
                throw new MethodAccessException(BluetoothPrivilegePrivilege);
            }
        }

        /// <summary>
        /// Gets the Powered Bluetooth status for the default adapter in the BT device.
        /// </summary>
        /// <value>
        /// <c> true </c> if the bluetooth is on; otherwise, <c> false </c>.
        /// </value>
        /// <exception cref="BluetoothFatalErrorException">Thrown when a fatal error occurs.</exception>
        /// <exception cref="BluetoothOutOfMemoryException">Thrown when an out of memory error occurs.</exception>
        /// <exception cref="BluetoothInvalidParameterException">Thrown when an invalid parameter is passed.</exception>
        /// <exception cref="BluetoothOutOfMemoryException">Thrown when an OutOfMemory error occurs.</exception>
        /// <exception cref="BluetoothInvalidParameterException">Thrown when invalid argument is passed.</exception>
        /// <exception cref="BluetoothNotSupportedException">Thrown when a required feature is not supported.</exception>
        /// <since_tizen> 3 </since_tizen>
        /// <returns>Whether BT powered on</returns>
        public static bool IsBluetoothEnabled
        {
            get
            {
                // The state is queried from the implementation on every read, with no caching.
                // Each access reflects the adapter's current power state and writes one info log
                // line.
                bool ret = BluetoothProductAdapterImpl.Instance.IsBluetoothEnabled;
                // Logged on every read. All guarded methods in this class read this property, so
                // each of their calls produces this log entry.
                Tizen.Log.Info(LogTag, "BT enabled : " + ret);
                return ret;
            }
        }

        /// <summary>
        /// Occurs when BT get's to know about device information for headless device's.
        /// </summary>
        /// <remarks> Adapter Device Info callback occurs when device information for headless device's is received when we are in headless mode.</remarks>
        /// <since_tizen> 3 </since_tizen>
        public static event EventHandler<AdapterHeadlessDeviceInfoEventArgs> HeadlessDeviceInfo
        {
            // Subscribers are forwarded straight to the singleton implementation. Adding and
            // removing must use the same delegate instance for the removal to take effect.
            add
            {
                BluetoothProductAdapterImpl.Instance.HeadlessDeviceInfo += value;
            }

            remove
            {
                BluetoothProductAdapterImpl.Instance.HeadlessDeviceInfo -= value;
            }
        }

        /// <summary>
        /// Occurs when the bt adaptor's extended discovery state is changed.
        /// </summary>
        /// <remarks>Adapter extended discovery state changed callback occurs when the bt adaptor's extended discovery state is changed.</remarks>
        /// <since_tizen> 3 </since_tizen>
        public static event EventHandler<AdaptorExtendedDiscoveryStateEventArgs> ExtendedDiscoveryState
        {
            // Subscription goes through the implementation singleton. The surrounding START/END
            // log lines bracket the registration in the log.
            add
            {
                Tizen.Log.Info(LogTag, "START");
                // Reading the property queries the adapter state and logs it before the handler is
                // attached. Its result does not gate the subscription, so handlers are attached
                // even while Bluetooth is off.
                bool isBTEnabled = IsBluetoothEnabled;
                BluetoothProductAdapterImpl.Instance.ExtendedDiscoveryState += value;
                Tizen.Log.Info(LogTag, "END");
            }
            // Removal is forwarded to the implementation and bracketed by its own log markers, so
            // add and remove can be told apart in the log.
            remove
            {
                Tizen.Log.Info(LogTag, "START REMOVE");
                BluetoothProductAdapterImpl.Instance.ExtendedDiscoveryState -= value;
                Tizen.Log.Info(LogTag, "END REMOVE");
            }
        }

        /// <summary>
        /// Occurs when the bt adaptor's consent request is received.- Provides consent for ongoing SSP with remote device.
        /// </summary>
        /// <remarks>SSP consent request callback occurs when the bt adaptor's consent request is received.</remarks>
        /// <since_tizen> 3 </since_tizen>
        public static event EventHandler<SSPConsentRequestArgs> SSPConsentRequest
        {
            // The handler is forwarded without any enabled check. A consent request received
            // through it is answered with BtAdaptorSSPConsentReply, which does require Bluetooth
            // to be on.
            add
            {
                BluetoothProductAdapterImpl.Instance.SSPConsentRequest += value;
            }
            remove
            {
                BluetoothProductAdapterImpl.Instance.SSPConsentRequest -= value;
            }
        }

        /// <summary>
        /// Occurs when the update of bluetooth chip frimware is progressed.
        /// </summary>
        /// <remarks>Update bluetooth chip firmware process status callback occurs when bluetooth chip firmware is progressed.</remarks>
        /// <since_tizen> 3 </since_tizen>
        public static event EventHandler<BtChipFWUpdateStatusArgs> BtChipFWUpdateStatus
        {
            // Firmware update progress is delivered through the implementation's event. Subscribe
            // before calling BtAdapterUpdateFirmware so that no progress report is missed.
            add
            {
                BluetoothProductAdapterImpl.Instance.BtChipFWUpdateStatus += value;
            }
            remove
            {
                BluetoothProductAdapterImpl.Instance.BtChipFWUpdateStatus -= value;
            }
        }

        /// <summary>
        /// Occurs when BT maximum device connected callback occures when maximum bt device are connected.
        /// </summary>
        /// <remarks> Max SCO Device connected callback occurs when bt maximum device are connected.</remarks>
        /// <since_tizen> 3 </since_tizen>
        public static event EventHandler<BtMaxDeviceConnectedArgs> BtMaxDeviceConnected
        {

            // Forwarded to the implementation with no state check. Handlers can be registered
            // while Bluetooth is off.
            add
            {
                BluetoothProductAdapterImpl.Instance.BtMaxDeviceConnected += value;
            }
            remove
            {
                BluetoothProductAdapterImpl.Instance.BtMaxDeviceConnected -= value;
            }
        }

        /// <summary>
        /// This API would request BT power off from Core.
        /// </summary>
        /// <since_tizen> 3 </since_tizen>
        /// <exception cref="BluetoothNotEnabledException">Thrown when bluetooth is off.</exception>
        /// <exception cref="BluetoothNotAvailableException">Thrown when the trusted process in not installed or running.</exception>
        /// <exception cref="BluetoothFatalErrorException">Thrown when a fatal error occurs.</exception>
        /// <exception cref="BluetoothOutOfMemoryException">Thrown when an out of memory error occurs.</exception>
        /// <exception cref="BluetoothNoResourcesException">Thrown when a bluetooth service error occurs.</exception>
        /// <exception cref="BluetoothTryAgainException">Thrown when a temporary error occurs.</exception>
        [Obsolete("BTAdapterPowerOff is deprecated, Adapter Power OFF API does not exist in bluetooth CAPI")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static void BTAdapterPowerOff()
        {
            // Every operation follows the same order: check the power state first, then forward,
            // then map a non-None result to an exception. When Bluetooth is off the implementation
            // is never called, and NotEnabled is raised instead.
            if (IsBluetoothEnabled)
            {
                // The adapter state can change between the enabled check and this call. In that
                // case the implementation's own error code is what gets thrown.
                int result = BluetoothProductAdapterImpl.Instance.BTAdapterPowerOff();
                // The result is an integer code, and only BluetoothError.None means success. Any
                // other value is logged by name and converted into a typed exception.
                if (result != (int)BluetoothError.None)
                {
                    Tizen.Log.Error(LogTag, "Failed to Power OFF adapter, Error - " + (BluetoothError)result);
                    // Raises the exception type that matches the code. The method has no return
                    // value, so nothing after this point runs on failure.
                    BluetoothErrorFactory.ThrowBluetoothException(result);
                }
            }
            else
            {
                // When the adapter is off, this raw NotEnabled code from the interop layer is
                // turned into BluetoothNotEnabledException.
                BluetoothErrorFactory.ThrowBluetoothException((int)rawValue.BluetoothError.NotEnabled); //Not enabled
            }
        }

        /// <summary>
        /// This API is used to start BT adaptor discovery with device class. If this is set the remote device that is of class specified would be given higher visibility during the discovery process. 
        /// </summary>
        /// <param name="major">Major device class type</param>
        /// <param name="minor">Minor device class type</param>
        /// <since_tizen> 3 </since_tizen>
        /// <exception cref="BluetoothNotEnabledException">Thrown when bluetooth is off.</exception>
        /// <exception cref="BluetoothInvalidParameterException">Thrown when an invalid parameter is passed.</exception>
        /// <exception cref="BluetoothNotAvailableException">Thrown when the trusted process is not installed or running.</exception>
        /// <exception cref="BluetoothFatalErrorException">Thrown when a fatal error occurs.</exception>
        /// <exception cref="BluetoothOutOfMemoryException">Thrown when an out of memory error occurs.</exception>
        /// <exception cref="BluetoothNoResourcesException">Thrown when a bluetooth service error occurs.</exception>
        public static void BtAdapterStartDiscoveryWithDeviceClass(BluetoothMajorDeviceClassType major, BluetoothMinorDeviceClassType minor)
        {
            // Discovery is only requested while the adapter is powered. Otherwise NotEnabled is
            // raised without calling the implementation.
            if (IsBluetoothEnabled)
            {
                // The major and minor class values are passed through unchecked. Any validation of
                // the combination happens below this layer and is reported through the result
                // code.
                int result = BluetoothProductAdapterImpl.Instance.BtAdapterStartDiscoveryWithDeviceClass(major, minor);
                if ((int)BluetoothError.None != result)
                {
                    Tizen.Log.Error(LogTag, "Failed to start bt Adaptor Discovery for Device Class, Error - " + (BluetoothError)result);
                    BluetoothErrorFactory.ThrowBluetoothException(result);
                }
            }
            else
            {
                BluetoothErrorFactory.ThrowBluetoothException((int)rawValue.BluetoothError.NotEnabled); //Not enabled
            }
        }

        /// <summary>
        /// This API is used to start BT adaptor discovery with duration. The given time period would be used to determine the device to be scanned.
        /// </summary>
        /// <param name="duration">Scan duration in seconds</param>
        /// <since_tizen> 3 </since_tizen>
        /// <exception cref="BluetoothNotEnabledException">Thrown when bluetooth is off.</exception>
        /// <exception cref="BluetoothInvalidParameterException">Thrown when an invalid parameter is passed.</exception>
        /// <exception cref="BluetoothNotAvailableException">Thrown when the trusted process is not installed or running.</exception>
        /// <exception cref="BluetoothFatalErrorException">Thrown when a fatal error occurs.</exception>
        /// <exception cref="BluetoothOutOfMemoryException">Thrown when an out of memory error occurs.</exception>
        /// <exception cref="BluetoothNoResourcesException">Thrown when a bluetooth service error occurs.</exception>
        public static void BtAdapterStartDiscoveryWithDuration(int duration)
        {
            // The adapter must be on. The duration is not range-checked here, so zero, negative or
            // very large values reach the implementation as they are.
            if (IsBluetoothEnabled)
            {
                // An invalid duration shows up as a non-None result and surfaces as the matching
                // exception.
                int result = BluetoothProductAdapterImpl.Instance.BtAdapterStartDiscoveryWithDuration(duration);
                if ((int)BluetoothError.None != result)
                {
                    Tizen.Log.Error(LogTag, "Failed to Start bt adaptor Discovery with given duration, Error - " + (BluetoothError)result);
                    BluetoothErrorFactory.ThrowBluetoothException(result);
                }
            }
            else
            {
                BluetoothErrorFactory.ThrowBluetoothException((int)rawValue.BluetoothError.NotEnabled); //Not enabled
            }
        }

        /// <summary>
        /// Starts bluetooth device discovery for TV as an Honing device. User must register a callback for device found condition to get the found device.
        /// </summary>
        /// <since_tizen> 3 </since_tizen>
        /// <exception cref="BluetoothNotEnabledException">Thrown when bluetooth is off.</exception>
        /// <exception cref="BluetoothInProgressException">Thrown when a bluetooth operation is in progress.</exception>
        /// <exception cref="BluetoothNotAvailableException">Thrown when the trusted process in not installed or running.</exception>
        /// <exception cref="BluetoothNotSupportedException">Thrown when a required feature is not supported.</exception>
        /// <exception cref="BluetoothNoResourcesException">Thrown when a bluetooth service error occurs.</exception>
        /// <exception cref="BluetoothFatalErrorException">Thrown when a fatal error occurs.</exception>
        /// <exception cref="BluetoothOutOfMemoryException">Thrown when an out of memory error occurs.</exception>
        /// <exception cref="BluetoothInvalidParameterException">Thrown when an invalid argument is passed.</exception>
        public static void BtAdapterStartDeviceDiscoveryFor3dtv()
        {
            // The adapter must be on before discovery can start. Starting while another discovery
            // is running is reported by the implementation as an error code.
            if (IsBluetoothEnabled)
            {
                int result = BluetoothProductAdapterImpl.Instance.BtAdapterStartDeviceDiscoveryFor3dtv();
                if ((int)BluetoothError.None != result)
                {
                    Tizen.Log.Error(LogTag, "Failed to Start bt adaptor Discovery for 3d TV, Error - " + (BluetoothError)result);
                    BluetoothErrorFactory.ThrowBluetoothException(result);
                }
            }
            else
            {
                BluetoothErrorFactory.ThrowBluetoothException((int)rawValue.BluetoothError.NotEnabled); //Not enabled
            }
        }

        /// <summary>
        /// This API would Set the Bluetooth Headless mode for TV.
        /// </summary>
        /// <since_tizen> 3 </since_tizen>
        /// <exception cref="BluetoothNotEnabledException">Thrown when bluetooth is off.</exception>
        /// <exception cref="BluetoothNotEnabledException">Thrown when an OutOfMemory error occurs.</exception>
        /// <exception cref="BluetoothFatalErrorException">Thrown when a fatal error occurs.</exception>
        /// <exception cref="BluetoothNotSupportedException">Thrown when a required feature is not supported.</exception>
        /// <exception cref="BluetoothInvalidParameterException">Thrown when an invalid argument is passed.</exception>
        public static void AdapterSetHeadlessMode(bool enable)
        {
            // The headless mode flag can only be changed while Bluetooth is on.
            if (IsBluetoothEnabled)
            {
                int result = BluetoothProductAdapterImpl.Instance.AdapterSetHeadlessMode(enable);
                if ((int)BluetoothError.None != result)
                {
                    Tizen.Log.Error(LogTag, "Failed to Set bt adaptor Headless Mode, Error - " + (BluetoothError)result);
                    BluetoothErrorFactory.ThrowBluetoothException(result);
                }
            }
            else
            {
                BluetoothErrorFactory.ThrowBluetoothException((int)rawValue.BluetoothError.NotEnabled);
            }
        }

        /// <summary>
        /// This API is used to set BT chip to sleep state.
        /// </summary>
        /// <param name="standby">True to put in standby and false to wake up from standby</param>
        /// <since_tizen> 3 </since_tizen>
        /// <exception cref="BluetoothNotEnabledException">Thrown when bluetooth is off.</exception>
        /// <exception cref="BluetoothNotEnabledException">Thrown when an OutOfMemory error occurs.</exception>
        /// <exception cref="BluetoothInvalidParameterException">Thrown when an invalid argument is passed.</exception>
        /// <exception cref="BluetoothNotAvailableException">Thrown when the trusted process in not installed or running.</exception>
        /// <exception cref="BluetoothNoResourcesException">Thrown when a bluetooth service error occurs.</exception>
        /// <exception cref="BluetoothFatalErrorException">Thrown when a fatal error occurs.</exception>
        [Obsolete("BTAdapterSleepBluetooth is deprecated, Sleep API does not exist in bluetooth CAPI")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static void BTAdapterSleepBluetooth(bool standby)
        {
            // Gated on the power state like the other operations, even though the call only moves
            // the chip in or out of standby.
            if (IsBluetoothEnabled)
            {
                int result = BluetoothProductAdapterImpl.Instance.BTAdapterSleepBluetooth(standby);
                if ((int)BluetoothError.None != result)
                {
                    Tizen.Log.Error(LogTag, "Failed to Set standby for bt adaptor, Error - " + (BluetoothError)result);
                    BluetoothErrorFactory.ThrowBluetoothException(result);
                }
            }
            else
            {
                BluetoothErrorFactory.ThrowBluetoothException((int)rawValue.BluetoothError.NotEnabled); //Not enabled
            }
        }

        /// <summary>
        /// This API would Set SDP Vendor ID and Product ID for BT Device Id SDP record
        /// </summary>
        /// <param name="vid">Product ID for Vendor who manufactures the TV</param>
        /// <param name="pid">Product ID related to TV</param>
        /// <exception cref="BluetoothNotEnabledException">Thrown when bluetooth is off.</exception>
        /// <exception cref="BluetoothNotEnabledException">Thrown when an OutOfMemory error occurs.</exception>
        /// <exception cref="BluetoothNotAvailableException">Thrown when the trusted process in not installed or running.</exception>
        /// <exception cref="BluetoothFatalErrorException">Thrown when a fatal error occurs.</exception>
        /// <exception cref="BluetoothInvalidParameterException">Thrown when an invalid argument is passed.</exception>
        /// <exception cref="BluetoothNotSupportedException">Thrown when a required feature is not supported.</exception>
        /// <since_tizen> 3 </since_tizen>
        public static void AdapterSetDeviceId(ushort vid, ushort pid)
        {
            // Both IDs are 16-bit unsigned values, so the type alone limits them to 0 to 65535. No
            // further check is made here.
            if (IsBluetoothEnabled)
            {
                int result = BluetoothProductAdapterImpl.Instance.AdapterSetDeviceId(vid, pid);
                if ((int)BluetoothError.None != result)
                {
                    Tizen.Log.Error(LogTag, "Failed to Set bt adaptor Device ID, Error - " + (BluetoothError)result);
                    BluetoothErrorFactory.ThrowBluetoothException(result);
                }
            }
            else
            {
                BluetoothErrorFactory.ThrowBluetoothException((int)rawValue.BluetoothError.NotEnabled); //Not enabled
            }
        }

        /// <summary>
        /// Starts BT device discovery using device address.
        /// </summary>
        /// <remarks> Adapter device found callback can be registered to get the list of discovered devices.</remarks>
        /// <param name="remoteAddress">Remote device address</param>
        /// <since_tizen> 3 </since_tizen>
        /// <exception cref="BluetoothNotEnabledException">Thrown when bluetooth is off.</exception>
        /// <exception cref="BluetoothInProgressException">Thrown when a bluetooth operation is in progress.</exception>
        /// <exception cref="BluetoothNotAvailableException">Thrown when the trusted process in not installed or running.</exception>
        /// <exception cref="BluetoothNotSupportedException">Thrown when a required feature is not supported.</exception>
        /// <exception cref="BluetoothNoResourcesException">Thrown when a bluetooth service error occurs.</exception>
        /// <exception cref="BluetoothFatalErrorException">Thrown when a fatal error occurs.</exception>
        /// <exception cref="BluetoothOutOfMemoryException">Thrown when an out of memory error occurs.</exception>
        /// <exception cref="BluetoothInvalidParameterException">Thrown when an invalid argument is passed.</exception>
        public static void BtAdapterStartDeviceDiscoveryWithAddress(string remoteAddress)
        {
            // The address string is forwarded unchanged. A null, empty or malformed address is
            // left to the implementation to reject through its result code.
            if (IsBluetoothEnabled)
            {
                int result = BluetoothProductAdapterImpl.Instance.BtAdapterStartDeviceDiscoveryWithAddress(remoteAddress);
                if ((int)BluetoothError.None != result)
                {
                    Tizen.Log.Error(LogTag, "Failed to Start Adaptor Device Discovery With Remote Address, Error - " + (BluetoothError)result);
                    BluetoothErrorFactory.ThrowBluetoothException(result);
                }
            }
            else
            {
                BluetoothErrorFactory.ThrowBluetoothException((int)rawValue.BluetoothError.NotEnabled); //Not enabled
            }
        }

        /// <summary>
        /// This API Should be called to Register BT Headless Device
        /// </summary>
        /// <param name="remoteAddress">Address of device to be registered</param>
        /// <since_tizen> 3 </since_tizen>
        /// <exception cref="BluetoothNotEnabledException">Thrown when bluetooth is off.</exception>
        /// <exception cref="BluetoothNotAvailableException">Thrown when the trusted process in not installed or running.</exception>
        /// <exception cref="BluetoothNotAvailableException">Thrown when a bluetooth service error occurs.</exception>
        /// <exception cref="BluetoothFatalErrorException">Thrown when a fatal error occurs.</exception>
        /// <exception cref="BluetoothOutOfMemoryException">Thrown when an out of memory error occurs.</exception>
        /// <exception cref="BluetoothNotSupportedException">Thrown when a required feature is not supported.</exception>
        /// <exception cref="BluetoothInvalidParameterException">Thrown when an invalid argument is passed.</exception>
        public static void AdapterRegisterHeadlessDevice(string remoteAddress)
        {
            // Registration requires the adapter to be on. The address is passed through without
            // validation.
            if (IsBluetoothEnabled)
            {
                int result = BluetoothProductAdapterImpl.Instance.AdapterRegisterHeadlessDevice(remoteAddress);
                if ((int)BluetoothError.None != result)
                {
                    Tizen.Log.Error(LogTag, "Failed to Function To Register Headless Device, Error - " + (BluetoothError)result);
                    BluetoothErrorFactory.ThrowBluetoothException(result);
                }
            }
            else
            {
                BluetoothErrorFactory.ThrowBluetoothException((int)rawValue.BluetoothError.NotEnabled); //Not enabled
            }
        }

        /// <summary>
        /// Adapter UnRegister Headless Device :
        /// This API Should be called to UnRegister BT Headless Device
        /// </summary>
        /// <since_tizen> 3 </since_tizen>
        /// <param name="remoteAddress">Address of device to be unregistered</param>
        /// <exception cref="BluetoothNotEnabledException">Thrown when bluetooth is off.</exception>
        /// <exception cref="BluetoothInProgressException">Thrown when a bluetooth operation is in progress.</exception>
        /// <exception cref="BluetoothNotEnabledException">Thrown when an OutOfMemory error occurs.</exception>
        /// <exception cref="BluetoothFatalErrorException">Thrown when a fatal error occurs.</exception>
        /// <exception cref="BluetoothNotSupportedException">Thrown when a required feature is not supported.</exception>
        /// <exception cref="BluetoothInvalidParameterException">Thrown when an invalid argument is passed.</exception>
        public static void AdapterUnRegisterHeadlessDevice(string remoteAddress)
        {
            // Unregistering also needs the adapter on. An address that was never registered is
            // reported by the implementation, not detected here.
            if (IsBluetoothEnabled)
            {
                int result = BluetoothProductAdapterImpl.Instance.AdapterUnRegisterHeadlessDevice(remoteAddress);
                if ((int)BluetoothError.None != result)
                {

                    Tizen.Log.Error(LogTag, "Failed to UnRegister Headless Device, Error - " + (BluetoothError)result);
                    BluetoothErrorFactory.ThrowBluetoothException(result);
                }
            }
            else
            {
                BluetoothErrorFactory.ThrowBluetoothException((int)rawValue.BluetoothError.NotEnabled); //Not enabled
            }
        }

        /// <summary>
        /// This API Should be called to Register BT Device for Advertising 
        /// </summary>
        /// <param name="data">Advertising Data.</param>
        /// <param name="len">Length of Advertising Data.</param>
        /// <exception cref="BluetoothNotEnabledException">Thrown when bluetooth is off.</exception>
        /// <exception cref="BluetoothNotAvailableException">Thrown when the trusted process in not installed or running.</exception>
        /// <exception cref="BluetoothNotEnabledException">Thrown when an OutOfMemory error occurs.</exception>
        /// <exception cref="BluetoothFatalErrorException">Thrown when a fatal error occurs.</exception>
        /// <exception cref="BluetoothInvalidParameterException">Thrown when an invalid argument is passed.</exception>
        /// <since_tizen> 3 </since_tizen>
        public static void AdapterSetHeadlessAdvertiseingData(byte[] data, int len)
        {
            // The data and its length are passed separately and never compared here. Keeping len
            // consistent with data.Length is the caller's responsibility.
            if (IsBluetoothEnabled)
            {
                // A null array or a length out of range is reported only through the
                // implementation's result code.
                int result = BluetoothProductAdapterImpl.Instance.AdapterSetHeadlessAdvertiseingData(data, len);
                if ((int)BluetoothError.None != result)
                {
                    Tizen.Log.Error(LogTag, "Failed to Set Headless Advertising Data, Error - " + (BluetoothError)result);
                    BluetoothErrorFactory.ThrowBluetoothException(result);
                }
            }
            else
            {
                BluetoothErrorFactory.ThrowBluetoothException((int)rawValue.BluetoothError.NotEnabled); //Not enabled
            }
        }

        /// <summary>
        /// This API would set the Local IO Capability for SSP
        /// </summary>
        /// <param name="value">Enum value for IO Capability</param>
        /// <exception cref="BluetoothNotEnabledException">Thrown when bluetooth is off.</exception>
        /// <exception cref="BluetoothNotEnabledException">Thrown when an OutOfMemory error occurs.</exception>
        /// <exception cref="BluetoothNotAvailableException">Thrown when the trusted process in not installed or running.</exception>
        /// <exception cref="BluetoothNoResourcesException">Thrown when a bluetooth service error occurs.</exception>
        /// <exception cref="BluetoothFatalErrorException">Thrown when a fatal error occurs.</exception>
        /// <exception cref="BluetoothInvalidParameterException">Thrown when an invalid argument is passed.</exception>
        /// <since_tizen> 3 </since_tizen>
        public static void BtAdapterSetSocalIOCapability(BTAdapterIOCapability value)
        {
            // The enum value is forwarded as it is. An undefined value cast into the enum is not
            // rejected at this layer.
            if (IsBluetoothEnabled)
            {
                int result = BluetoothProductAdapterImpl.Instance.BtAdapterSetSocalIOCapability(value);
                if ((int)BluetoothError.None != result)
                {
                    Tizen.Log.Error(LogTag, "Failed to set local IO Capabilities, Error - " + (BluetoothError)result);
                    BluetoothErrorFactory.ThrowBluetoothException(result);
                }
            }
            else
            {
                BluetoothErrorFactory.ThrowBluetoothException((int)rawValue.BluetoothError.NotEnabled); //Not enabled
            }
        }

        /// <summary>
        /// This API should be used to Enable or Disable ble background connection.
        /// </summary>
        /// <param name="enable">True for Enabling, False for Disable</param>
        /// <exception cref="BluetoothNotEnabledException">Thrown when bluetooth is off.</exception>
        /// <exception cref="BluetoothInProgressException">Thrown when a bluetooth operation is in progress.</exception>
        /// <exception cref="BluetoothNotEnabledException">Thrown when an OutOfMemory error occurs.</exception>
        /// <exception cref="BluetoothNotAvailableException">Thrown when the trusted process in not installed or running.</exception>
        /// <exception cref="BluetoothNotSupportedException">Thrown when a required feature is not supported.</exception>
        /// <exception cref="BluetoothInvalidParameterException">Thrown when an invalid argument is passed.</exception>
        /// <since_tizen> 3 </since_tizen>
        public static void BtAdapterBLESetBackgroundConn(bool enable)
        {
            // The background connection setting changes only while the adapter is on.
            if (IsBluetoothEnabled)
            {
                int result = BluetoothProductAdapterImpl.Instance.BtAdapterBLESetBackgroundConn(enable);
                if ((int)BluetoothError.None != result)
                {
                    Tizen.Log.Error(LogTag, "Failed to Enable or Disable ble background connection, Error - " + (BluetoothError)result);
                    BluetoothErrorFactory.ThrowBluetoothException(result);
                }
            }
            else
            {
                BluetoothErrorFactory.ThrowBluetoothException((int)rawValue.BluetoothError.NotEnabled); //Not enabled
            }
        }

        /// <summary>
        /// This API will be checks is update of chip is required or not.
        /// </summary>
        /// <param name="isRequired">value to check is update required </param>
        /// <exception cref="BluetoothNotEnabledException">Thrown when bluetooth is off.</exception>
        /// <exception cref="BluetoothNotEnabledException">Thrown when an OutOfMemory error occurs.</exception>
        /// <exception cref="BluetoothNotAvailableException">Thrown when the trusted process in not installed or running.</exception>
        /// <exception cref="BluetoothFatalErrorException">Thrown when a fatal error occurs.</exception>
        /// <exception cref="BluetoothInvalidParameterException">Thrown when an invalid argument is passed.</exception>
        /// <since_tizen> 3 </since_tizen>
        public static void BtAdapterIsRequiredUpdateFirmware(out bool isRequired)
        {
            // Firmware status is queried only when the adapter is on. Otherwise the out value is
            // false and NotEnabled is raised.
            if (IsBluetoothEnabled)
            {
                // On this path the out value comes from the implementation even when the result is
                // an error. Callers should trust it only when no exception was raised.
                int result = BluetoothProductAdapterImpl.Instance.BtAdapterIsRequiredUpdateFirmware(out isRequired);
                if ((int)BluetoothError.None != result)
                {
                    Tizen.Log.Error(LogTag, "Failed to check chip update, Error - " + (BluetoothError)result);
                    BluetoothErrorFactory.ThrowBluetoothException(result);
                }
            }
            else
            {
                // The out parameter must be definitely assigned before control can leave the
                // method. The compiler does not know that the factory call below always throws, so
                // false is assigned here to satisfy that rule.
                isRequired = false;
                BluetoothErrorFactory.ThrowBluetoothException((int)rawValue.BluetoothError.NotEnabled); //Not enabled
            }
        }

        /// <summary>
        /// This API will update the chip firmware.
        /// </summary>
        /// <param name="chip_type">specifying the chip type</param>
        /// <since_tizen> 3 </since_tizen>
        /// <exception cref="BluetoothNotEnabledException">Thrown when bluetooth is off.</exception>
        /// <exception cref="BluetoothNotEnabledException">Thrown when an OutOfMemory error occurs.</exception>
        /// <exception cref="BluetoothFatalErrorException">Thrown when a fatal error occurs.</exception>
        /// <exception cref="BluetoothNotSupportedException">Thrown when a required feature is not supported.</exception>
        /// <exception cref="BluetoothInvalidParameterException">Thrown when an invalid argument is passed.</exception>
        public static void BtAdapterUpdateFirmware(int chip_type)
        {
            // The chip type is a raw integer with no range check here. Progress is reported
            // through the BtChipFWUpdateStatus event, not by this call returning.
            if (IsBluetoothEnabled)
            {
                int result = BluetoothProductAdapterImpl.Instance.BtAdapterUpdateFirmware(chip_type);
                if ((int)BluetoothError.None != result)
                {
                    Tizen.Log.Error(LogTag, "Failed to update chip firmware, Error - " + (BluetoothError)result);
                    BluetoothErrorFactory.ThrowBluetoothException(result);
                }
            }
            else
            {
                BluetoothErrorFactory.ThrowBluetoothException((int)rawValue.BluetoothError.NotEnabled); //Not enabled
            }
        }

        /// <summary>
        /// This API Should be used to Set BT app State ready.
        /// </summary>
        /// <param name="ready">True or false for ready state.</param>
        /// <exception cref="BluetoothNotEnabledException">Thrown when bluetooth is off.</exception>
        /// <exception cref="BluetoothInProgressException">Thrown when a bluetooth operation is in progress.</exception>
        /// <exception cref="BluetoothNotEnabledException">Thrown when an OutOfMemory error occurs.</exception>
        /// <exception cref="BluetoothNotAvailableException">Thrown when the trusted process in not installed or running.</exception>
        /// <exception cref="BluetoothNotSupportedException">Thrown when a required feature is not supported.</exception>
        /// <exception cref="BluetoothInvalidParameterException">Thrown when an invalid argument is passed.</exception>
        /// <since_tizen> 3 </since_tizen>
        public static void BtAdapterSetAPPReady(bool ready)
        {
            // The ready flag is forwarded only while Bluetooth is on.
            if (IsBluetoothEnabled)
            {
                int result = BluetoothProductAdapterImpl.Instance.BtAdapterSetAPPReady(ready);
                if ((int)BluetoothError.None != result)
                {
                    Tizen.Log.Error(LogTag, "Failed to Function To Set BT app ready, Error - " + (BluetoothError)result);
                    BluetoothErrorFactory.ThrowBluetoothException(result);
                }
            }
            else
            {
                BluetoothErrorFactory.ThrowBluetoothException((int)rawValue.BluetoothError.NotEnabled); //Not enabled
            }
        }

        /// <summary>
        /// This API Should be used to Get BT Chip Version.
        /// </summary>
        /// <param name="version">Chip version</param>
        /// <exception cref="BluetoothNotEnabledException">Thrown when bluetooth is off.</exception>
        /// <exception cref="BluetoothNotEnabledException">Thrown when an OutOfMemory error occurs.</exception>
        /// <exception cref="BluetoothNotAvailableException">Thrown when the trusted process in not installed or running.</exception>
        /// <exception cref="BluetoothInProgressException">Thrown when a bluetooth operation is in progress.</exception>
        /// <exception cref="BluetoothNoResourcesException">Thrown when a bluetooth service error occurs.</exception>
        /// <exception cref="BluetoothFatalErrorException">Thrown when a fatal error occurs.</exception>
        /// <exception cref="BluetoothInvalidParameterException">Thrown when an invalid argument is passed.</exception>
        /// <exception cref="BluetoothNotSupportedException">Thrown when a required feature is not supported.</exception>
        /// <since_tizen> 3 </since_tizen>
        public static void BtAdapterGetChipVersion(ref int version)
        {
            // Requires the adapter to be on. The version is written into the caller's variable
            // only by the implementation.
            if (IsBluetoothEnabled)
            {
                // The version is passed by reference. On the not-enabled path it is left untouched
                // and the caller's previous value stays, so callers cannot use it to detect
                // failure.
                int result = BluetoothProductAdapterImpl.Instance.BtAdapterGetChipVersion(ref version);
                if ((int)BluetoothError.None != result)
                {
                    Tizen.Log.Error(LogTag, "Failed to Get BT chip version, Error - " + (BluetoothError)result);
                    BluetoothErrorFactory.ThrowBluetoothException(result);
                }
            }
            else
            {
                BluetoothErrorFactory.ThrowBluetoothException((int)rawValue.BluetoothError.NotEnabled); //Not enabled
            }
        }

        /// <summary>
        /// This API should be used to set Avoid Frequency Hopping (AFH) channel classiﬁcation to block information. It is for the control the operating Bluetooth channels.
        /// </summary>
        /// <param name="first_disabled_channel">First disabled channel</param>
        /// <param name="last_disabled_channel">Last disabled channel</param>
        /// <exception cref="BluetoothNotEnabledException">Thrown when bluetooth is off.</exception>
        /// <exception cref="BluetoothInProgressException">Thrown when a bluetooth operation is in progress.</exception>
        /// <exception cref="BluetoothNotEnabledException">Thrown when an OutOfMemory error occurs.</exception>
        /// <exception cref="BluetoothNotAvailableException">Thrown when the trusted process in not installed or running.</exception>
        /// <exception cref="BluetoothNoResourcesException">Thrown when a bluetooth service error occurs.</exception>
        /// <exception cref="BluetoothFatalErrorException">Thrown when a fatal error occurs.</exception>
        /// <exception cref="BluetoothInvalidParameterException">Thrown when an invalid argument is passed.</exception>
        /// <exception cref="BluetoothNotSupportedException">Thrown when a required feature is not supported.</exception>
        /// <since_tizen> 3 </since_tizen>
        public static void BtBlockBtChannelsForUsingWifi(byte first_disabled_channel, byte last_disabled_channel)
        {
            // Both channel bounds are bytes, so each is limited to 0 to 255 by type. Whether first
            // is less than or equal to last is not checked here.
            if (IsBluetoothEnabled)
            {
                int result = BluetoothProductAdapterImpl.Instance.BtBlockBtChannelsForUsingWifi(first_disabled_channel, last_disabled_channel);
                if ((int)BluetoothError.None != result)
                {
                    Tizen.Log.Error(LogTag, "Failed to set AFH channel classification to block bluetooth channels for using wifi channel., Error - " + (BluetoothError)result);
                    BluetoothErrorFactory.ThrowBluetoothException(result);
                }
            }
            else
            {
                BluetoothErrorFactory.ThrowBluetoothException((int)rawValue.BluetoothError.NotEnabled); //Not enabled
            }
        }

        /// <summary>
        /// This API should be used to start a SmartRC throughput mode.
        /// </summary>
        /// <exception cref="BluetoothNotEnabledException">Thrown when bluetooth is off.</exception>
        /// <exception cref="BluetoothTryAgainException">Thrown when a temporary error occurs.</exception>
        /// <exception cref="BluetoothNoResourcesException">Thrown when a bluetooth service error occurs.</exception>
        /// <exception cref="BluetoothNotAvailableException">Thrown when the trusted process in not installed or running.</exception>
        /// <exception cref="BluetoothFatalErrorException">Thrown when a fatal error occurs.</exception>
        /// <exception cref="BluetoothOutOfMemoryException">Thrown when an out of memory error occurs.</exception>
        /// <since_tizen> 3 </since_tizen>
        public static void BtAdapterStartSmartrcTputMode()
        {
            // Same power-state gate as the other operations, even though the call goes to the
            // interop layer directly.
            if (IsBluetoothEnabled)
            {
                // This operation calls the interop layer directly through the rawValue alias
                // instead of BluetoothProductAdapterImpl.Instance. Its result is still an integer
                // code compared against BluetoothError.None like the others.
                int result = rawValue.BtAdapterStartSmartrcTputMode();
                if ((int)BluetoothError.None != result)
                {
                    Tizen.Log.Error(LogTag, "Start the SmartRC throughput mode, Error - " + (BluetoothError)result);
                    BluetoothErrorFactory.ThrowBluetoothException(result);
                }
            }
            else
            {
                BluetoothErrorFactory.ThrowBluetoothException((int)rawValue.BluetoothError.NotEnabled); //Not enabled
            }
        }

        /// <summary>
        /// This API should be used to set whether LPM MBR mode enable or disable at run time.
        /// </summary>
        /// <param name="enabled">Enable of LPM MBR mode</param>
        /// <exception cref="BluetoothNotEnabledException">Thrown when bluetooth is off.</exception>
        /// <exception cref="BluetoothNotEnabledException">Thrown when an OutOfMemory error occurs.</exception>
        /// <exception cref="BluetoothInvalidParameterException">Thrown when an invalid argument is passed.</exception>
        /// <exception cref="BluetoothNotAvailableException">Thrown when the trusted process in not installed or running.</exception>
        /// <exception cref="BluetoothNotSupportedException">Thrown when a required feature is not supported.</exception>
        /// <since_tizen> 3 </since_tizen>
        public static void BtAdapterSetLpmMbrMode(bool enabled)
        {
            // The mode is changed only while the adapter is on.
            if (IsBluetoothEnabled)
            {
                int result = BluetoothProductAdapterImpl.Instance.BtAdapterSetLpmMbrMode(enabled);
                if ((int)BluetoothError.None != result)
                {
                    Tizen.Log.Error(LogTag, "Failed to set whether LPM MBR mode enable or disable at run time., Error - " + (BluetoothError)result);
                    BluetoothErrorFactory.ThrowBluetoothException(result);
                }
            }
            else
            {
                BluetoothErrorFactory.ThrowBluetoothException((int)rawValue.BluetoothError.NotEnabled); //Not enabled
            }
        }

        /// <summary>
        /// This API should be used to get LPM MBR mode status at run time.
        /// </summary>
        /// <param name="bSuccess">LPM MBR mode status</param>
        /// <exception cref="BluetoothNotEnabledException">Thrown when bluetooth is off.</exception>
        /// <exception cref="BluetoothInvalidParameterException">Thrown when an invalid argument is passed.</exception>
        /// <exception cref="BluetoothNotEnabledException">Thrown when an OutOfMemory error occurs.</exception>
        /// <exception cref="BluetoothNotAvailableException">Thrown when the trusted process in not installed or running.</exception>
        /// <exception cref="BluetoothNotSupportedException">Thrown when a required feature is not supported.</exception>
        /// <since_tizen> 3 </since_tizen>
        public static void BtAdapterGetLpmMbrMode(out bool bSuccess)
        {
            // When the adapter is off, the status is reported as false together with a NotEnabled
            // exception.
            if (IsBluetoothEnabled)
            {
                // The out value is written by the implementation before the result is checked. On
                // failure the exception is raised and the value should not be relied on.
                int result = BluetoothProductAdapterImpl.Instance.BtAdapterGetLpmMbrMode(out bSuccess);
                if ((int)BluetoothError.None != result)
                {
                    Tizen.Log.Error(LogTag, "Failed to get LPM MBR mode status at run time, Error - " + (BluetoothError)result);
                    BluetoothErrorFactory.ThrowBluetoothException(result);
                }
            }
            else
            {
                // Assigned only for definite assignment. The compiler cannot see that the
                // following factory call throws, so without this line the method would not
                // compile.
                bSuccess = false;
                BluetoothErrorFactory.ThrowBluetoothException((int)rawValue.BluetoothError.NotEnabled); //Not enabled
            }
        }

        /// <summary>
        /// This API should be used to enable encryption mode for low energy bond.
        /// </summary>
        /// <param name="enable">True for enable encryption mode and false for disable that.</param>
        /// <exception cref="BluetoothNotAvailableException">Thrown when the trusted process in not installed or running.</exception>
        /// <exception cref="BluetoothInvalidParameterException">Thrown when an invalid parameter is passed.</exception>
        /// <exception cref="BluetoothNotEnabledException">Thrown when bluetooth is off.</exception>
        /// <exception cref="BluetoothBadParameterException">Thrown when the input parameter is invalid.</exception>
        /// <exception cref="BluetoothFatalErrorException">Thrown when a fatal error occurs.</exception>
        /// <exception cref="BluetoothOutOfMemoryException">Thrown when an out of memory error occurs.</exception>
        /// <since_tizen> 3 </since_tizen>
        public static void BtAdapterEnableEncryptionModeForLowEnergyBond(bool enable)
        {
            // The encryption setting for LE bonds can only be changed while Bluetooth is on.
            if (IsBluetoothEnabled)
            {
                int result = BluetoothProductAdapterImpl.Instance.BtAdapterEnableEncryptionModeForLowEnergyBond(enable);
                if ((int)BluetoothError.None != result)
                {
                    Tizen.Log.Error(LogTag, "Failed to enable encryption mode for low energy bond, Error - " + (BluetoothError)result);
                    BluetoothErrorFactory.ThrowBluetoothException(result);
                }
            }
            else
            {
                BluetoothErrorFactory.ThrowBluetoothException((int)rawValue.BluetoothError.NotEnabled); //Not enabled
            }
        }

        /// <summary>
        /// This API should be used to add resolving list for privacy scan of Bluetooth Low Energy.
        /// </summary>
        /// <param name="remote_address">Remote device address to be added in the resolving list</param>
        /// <exception cref="BluetoothNotEnabledException">Thrown when bluetooth is off.</exception>
        /// <exception cref="BluetoothNotAvailableException">Thrown when the trusted process in not installed or running.</exception>
        /// <exception cref="BluetoothBadParameterException">Thrown when the input parameter is invalid.</exception>
        /// <exception cref="BluetoothFatalErrorException">Thrown when a fatal error occurs.</exception>
        /// <exception cref="BluetoothInvalidParameterException">Thrown when an invalid parameter is passed.</exception>
        /// <exception cref="BluetoothNotSupportedException">Thrown when a required feature is not supported.</exception>
        /// <exception cref="BluetoothOutOfMemoryException">Thrown when an out of memory error occurs.</exception>
        /// <since_tizen> 3 </since_tizen>
        public static void BtAdapterLowEnergyRegisterPrivacyResolvingList(string remote_address)
        {
            // The address is forwarded unchanged. Duplicate entries are handled below this layer.
            if (IsBluetoothEnabled)
            {
                int result = BluetoothProductAdapterImpl.Instance.BtAdapterLowEnergyRegisterPrivacyResolvingList(remote_address);
                if ((int)BluetoothError.None != result)
                {
                    Tizen.Log.Error(LogTag, "Failed add resolving list for privacy scan, Error - " + (BluetoothError)result);
                    BluetoothErrorFactory.ThrowBluetoothException(result);
                }
            }
            else
            {
                BluetoothErrorFactory.ThrowBluetoothException((int)rawValue.BluetoothError.NotEnabled); //Not enabled
            }
        }

        /// <summary>
        /// This API should be used to remove resolving list for privacy scan of Bluetooth Low Energy.
        /// </summary>
        /// <param name="remoteAddress">Remote device address to be removed</param>
        /// <exception cref="BluetoothNotEnabledException">Thrown when bluetooth is off.</exception>
        /// <exception cref="BluetoothNotAvailableException">Thrown when the trusted process in not installed or running.</exception>
        /// <exception cref="BluetoothBadParameterException">Thrown when the input parameter is invalid.</exception>
        /// <exception cref="BluetoothFatalErrorException">Thrown when a fatal error occurs.</exception>
        /// <exception cref="BluetoothInvalidParameterException">Thrown when an invalid parameter is passed.</exception>
        /// <exception cref="BluetoothNotSupportedException">Thrown when a required feature is not supported.</exception>
        /// <exception cref="BluetoothOutOfMemoryException">Thrown when an out of memory error occurs.</exception>
        /// <since_tizen> 3 </since_tizen>
        public static void BtAdapterLowEnergyUnRegisterPrivacyResolvingList(string remoteAddress)
        {
            // Removing an address that is not in the list is reported by the implementation's
            // result code.
            if (IsBluetoothEnabled)
            {
                int result = BluetoothProductAdapterImpl.Instance.BtAdapterLowEnergyUnRegisterPrivacyResolvingList(remoteAddress);
                if ((int)BluetoothError.None != result)
                {
                    Tizen.Log.Error(LogTag, "Failed remove resolving list for privacy scan, Error - " + (BluetoothError)result);
                    BluetoothErrorFactory.ThrowBluetoothException(result);
                }
            }
            else
            {
                BluetoothErrorFactory.ThrowBluetoothException((int)rawValue.BluetoothError.NotEnabled); //Not enabled
            }
        }

        /// <summary>
        /// This API should be used to set the local IO capabilities for Bluetooth Low Energy SSP.
        /// </summary>
        /// <param name="eBTAdapterIOCapability">The Input/Ouput capabilities of the device</param>
        /// <exception cref="BluetoothNotEnabledException">Thrown when bluetooth is off.</exception>
        /// <exception cref="BluetoothNotEnabledException">Thrown when an OutOfMemory error occurs.</exception>
        /// <exception cref="BluetoothNotAvailableException">Thrown when the trusted process in not installed or running.</exception>
        /// <exception cref="BluetoothNoResourcesException">Thrown when a bluetooth service error occurs.</exception>
        /// <exception cref="BluetoothBadParameterException">Thrown when the input parameter is invalid.</exception>
        /// <exception cref="BluetoothFatalErrorException">Thrown when a fatal error occurs.</exception>
        /// <exception cref="BluetoothInvalidParameterException">Thrown when an invalid parameter is passed.</exception>
        /// <exception cref="BluetoothNotSupportedException">Thrown when a required feature is not supported.</exception>
        /// <since_tizen> 3 </since_tizen>
        public static void BtAdapterLowEnergySetLocalIoCapability(BTAdapterIOCapability eBTAdapterIOCapability)
        {
            // Uses the same enum as the classic IO capability setter, but applies it to LE
            // pairing.
            if (IsBluetoothEnabled)
            {
                int result = BluetoothProductAdapterImpl.Instance.BtAdapterLowEnergySetLocalIoCapability(eBTAdapterIOCapability);
                if ((int)BluetoothError.None != result)
                {
                    Tizen.Log.Error(LogTag, "Failed to set local IO Capabilities for Bluetooth Low Energy, Error - " + (BluetoothError)result);
                    BluetoothErrorFactory.ThrowBluetoothException(result);
                }
            }
            else
            {
                BluetoothErrorFactory.ThrowBluetoothException((int)rawValue.BluetoothError.NotEnabled); //Not enabled
            }
        }

        /// <summary>
        /// This API is used to check the connection latency for device.
        /// </summary>
        /// <param name="is_constraints">If true then it the connection is constran</param>
        /// <exception cref="BluetoothNotEnabledException">Thrown when bluetooth is off.</exception>
        /// <exception cref="BluetoothInProgressException">Thrown when a bluetooth operation is in progress.</exception>
        /// <exception cref="BluetoothNotEnabledException">Thrown when an OutOfMemory error occurs.</exception>
        /// <exception cref="BluetoothNotAvailableException">Thrown when the trusted process in not installed or running.</exception>
        /// <exception cref="BluetoothNotSupportedException">Thrown when a required feature is not supported.</exception>
        /// <exception cref="BluetoothBadParameterException">Thrown when input parameters are invalid.</exception>
        /// <exception cref="BluetoothFatalErrorException">Thrown when a fatal error occurs.</exception>
        /// <exception cref="BluetoothOutOfMemoryException">Thrown when an out of memory error occurs.</exception>
        /// <since_tizen> 3 </since_tizen>
        public static void BtIsConnectionConstraints(out bool is_constraints)
        {
            // The constraint flag is valid only if no exception is raised.
            if (IsBluetoothEnabled)
            {
                // The implementation fills the out value regardless of the result. Only a call
                // that returns without throwing yields a meaningful value.
                int result = BluetoothProductAdapterImpl.Instance.BtIsConnectionConstraints(out is_constraints);
                if ((int)BluetoothError.None != result)
                {
                    Tizen.Log.Error(LogTag, "Failed to Check Connection Constraints, Error - " + (BluetoothError)result);
                    BluetoothErrorFactory.ThrowBluetoothException(result);
                }
            }
            else
            {
                // Gives the out parameter a value on the not-enabled path. The language requires
                // this even though the caller receives the NotEnabled exception instead of this
                // value.
                is_constraints = false;
                BluetoothErrorFactory.ThrowBluetoothException((int)rawValue.BluetoothError.NotEnabled); //Not enabled
            }
        }

        /// <summary>
        /// This API is used to check  an HID device supports a power-on feature.
        /// </summary>
        /// <param name="is_support">If true then it support the power on feature</param>
        /// <exception cref="BluetoothNotEnabledException">Thrown when bluetooth is off.</exception>
        /// <exception cref="BluetoothInProgressException">Thrown when a bluetooth operation is in progress.</exception>
        /// <exception cref="BluetoothNotEnabledException">Thrown when an OutOfMemory error occurs.</exception>
        /// <exception cref="BluetoothInvalidParameterException">Thrown when an invalid argument is passed.</exception>
        /// <exception cref="BluetoothNotAvailableException">Thrown when the trusted process in not installed or running.</exception>
        /// <exception cref="BluetoothNotSupportedException">Thrown when a required feature is not supported.</exception>
        /// <exception cref="BluetoothFatalErrorException">Thrown when a fatal error occurs.</exception>
        /// <since_tizen> 3 </since_tizen>
        public static void BtIsSupportHidPowerOn(out bool is_support)
        {
            // Support is reported only while the adapter is on. Otherwise the out value is false
            // and NotEnabled is raised.
            if (IsBluetoothEnabled)
            {
                // The out value is written here, and a non-None result then raises an exception.
                // The value is meaningful only on success.
                int result = BluetoothProductAdapterImpl.Instance.BtIsSupportHidPowerOn(out is_support);
                if ((int)BluetoothError.None != result)
                {
                    Tizen.Log.Error(LogTag, "Failed to check BtIsSupportHidPowerOn., Error - " + (BluetoothError)result);
                    BluetoothErrorFactory.ThrowBluetoothException(result);
                }
            }
            else
            {
                // Definite assignment of the out parameter is needed before the throwing factory
                // call, which the compiler treats as an ordinary call that may return.
                is_support = false;
                BluetoothErrorFactory.ThrowBluetoothException((int)rawValue.BluetoothError.NotEnabled); //Not enabled
            }
        }

        /// <summary>
        /// This API is used to set Vendor Specific Tx Power Data based on  A4WP RSSI Interval values
        /// </summary>
        /// <param name="tx_power_class">Tx model class value for calculation of power data</param>
        /// <since_tizen> 3 </since_tizen>
        /// <exception cref="BluetoothNotEnabledException">Thrown when bluetooth is off.</exception>
        /// <exception cref="BluetoothInProgressException">Thrown when a bluetooth operation is in progress.</exception>
        /// <exception cref="BluetoothNotEnabledException">Thrown when an OutOfMemory error occurs.</exception>
        /// <exception cref="BluetoothInvalidParameterException">Thrown when an invalid argument is passed.</exception>
        /// <exception cref="BluetoothNotAvailableException">Thrown when the trusted process in not installed or running.</exception>
        /// <exception cref="BluetoothNotSupportedException">Thrown when a required feature is not supported.</exception>
        /// <exception cref="BluetoothFatalErrorException">Thrown when a fatal error occurs.</exception>
        public static void BtSetTXPower(bt_adapter_tx_pwr_class tx_power_class)
        {
            // The power class enum is forwarded unchecked.
            if (IsBluetoothEnabled)
            {
                int result = BluetoothProductAdapterImpl.Instance.BtSetTXPower(tx_power_class);
                if ((int)BluetoothError.None != result)
                {
                    Tizen.Log.Error(LogTag, "Failed to Set Vendor Specific Tx Power Data based, Error - " + (BluetoothError)result);
                    BluetoothErrorFactory.ThrowBluetoothException(result);
                }
            }
            else
            {
                BluetoothErrorFactory.ThrowBluetoothException((int)rawValue.BluetoothError.NotEnabled); // Not enabled
            }
        }

        /// <summary>
        /// This API should be used to provide consent for on-going SSP with remote device.
        /// </summary>
        /// <param name="reply">Reply to SSP consent</param>
        /// <since_tizen> 3 </since_tizen>
        /// <exception cref="BluetoothNotEnabledException">Thrown when bluetooth is off.</exception>
        /// <exception cref="BluetoothInProgressException">Thrown when a bluetooth operation is in progress.</exception>
        /// <exception cref="BluetoothNotEnabledException">Thrown when an OutOfMemory error occurs.</exception>
        /// <exception cref="BluetoothNotSupportedException">Thrown when a required feature is not supported.</exception>
        /// <exception cref="BluetoothNoResourcesException">Thrown when a bluetooth service error occurs.</exception>
        /// <exception cref="BluetoothNotAvailableException">Thrown when the trusted process in not installed or running.</exception>
        /// <exception cref="BluetoothFatalErrorException">Thrown when a fatal error occurs.</exception>
        /// <exception cref="BluetoothInvalidParameterException">Thrown when an invalid parameter is passed.</exception>
        public static void BtAdaptorSSPConsentReply(bool reply)
        {
            // The reply answers the pending request raised through SSPConsentRequest. Calling it
            // with no request pending is left to the implementation to report.
            if (IsBluetoothEnabled)
            {
                int result = BluetoothProductAdapterImpl.Instance.BtAdaptorSSPConsentReply(reply);
                if ((int)BluetoothError.None != result)
                {
                    Tizen.Log.Error(LogTag, "Failed to provide consent for on-going SSP with remote device, Error - " + (BluetoothError)result);
                    BluetoothErrorFactory.ThrowBluetoothException(result);
                }
            }
            else
            {
                BluetoothErrorFactory.ThrowBluetoothException((int)rawValue.BluetoothError.NotEnabled);
            }
        }

        /// <summary>
        /// This API should be used to set discovery state of the adaptor enable by duration.
        /// </summary>
        /// <param name="duration">Discovery state that duration</param>
        /// <since_tizen> 3 </since_tizen>
        /// <exception cref="BluetoothNotEnabledException">Thrown when bluetooth is off.</exception>
        /// <exception cref="BluetoothInProgressException">Thrown when a bluetooth operation is in progress.</exception>
        /// <exception cref="BluetoothNotEnabledException">Thrown when an OutOfMemory error occurs.</exception>
        /// <exception cref="BluetoothInvalidParameterException">Thrown when an invalid argument is passed.</exception>
        /// <exception cref="BluetoothConnectionNoDeviceException">Thrown when a device is not found.</exception>
        /// <exception cref="BluetoothNotSupportedException">Thrown when a required feature is not supported.</exception>
        /// <exception cref="BluetoothOutOfMemoryException">Thrown when an out of memory error occurs.</exception>
        public static void BtAdapterSetDuration(int duration)
        {
            // The duration is not validated here. Out-of-range values come back as an error code.
            if (IsBluetoothEnabled)
            {
                int result = BluetoothProductAdapterImpl.Instance.BtAdapterSetDuration(duration);
                if ((int)BluetoothError.None != result)
                {
                    Tizen.Log.Error(LogTag, "Failed to Set duration of discovery., Error - " + (BluetoothError)result);
                    BluetoothErrorFactory.ThrowBluetoothException(result);
                }
            }
            else
            {
                BluetoothErrorFactory.ThrowBluetoothException((int)rawValue.BluetoothError.NotEnabled); //Not enabled
            }
        }

        /// <summary>
        /// This API checks if Quavilor Audio dock device is connected.
        /// </summary>
        /// <param name="connected">Quavilor Audio dock device is connected or not</param>
        /// <exception cref="BluetoothNotEnabledException">Thrown when bluetooth is off.</exception>
        /// <exception cref="BluetoothInProgressException">Thrown when a bluetooth operation is in progress.</exception>
        /// <exception cref="BluetoothNotEnabledException">Thrown when an OutOfMemory error occurs.</exception>
        /// <exception cref="BluetoothInvalidParameterException">Thrown when an invalid argument is passed.</exception>
        /// <exception cref="BluetoothConnectionNoDeviceException">Thrown when a device is not found.</exception>
        /// <exception cref="BluetoothNotSupportedException">Thrown when a required feature is not supported.</exception>
        /// <since_tizen> 3 </since_tizen>
        public static void BtAdapterIsQuavilorAudioDockConnected(out bool connected)
        {
            if (IsBluetoothEnabled)
            {
                // The connection state comes from the implementation. It is valid only when the
                // result equals None.
                int result = BluetoothProductAdapterImpl.Instance.BtAdapterIsQuavilorAudioDockConnected(out connected);
                if ((int)BluetoothError.None != result)
                {
                    Tizen.Log.Error(LogTag, "Failed to Checks if Quavilor Audio dock device is connected., Error - " + (BluetoothError)result);
                    BluetoothErrorFactory.ThrowBluetoothException(result);
                }
            }
            else
            {
                // The out parameter is set to false only to meet definite-assignment rules. The
                // NotEnabled exception that follows is what the caller actually observes.
                connected = false;
                BluetoothErrorFactory.ThrowBluetoothException((int)rawValue.BluetoothError.NotEnabled); //Not enabled
            }
        }

        /// <summary>
        /// This API gets the specific device information of a bonded device.  Caller is responsible to free data memory.
        /// </summary>
        /// <param name="remote_address">Remote device address</param>
        /// <param name="device_info">This device information handle of a bonded device.</param>
        /// <since_tizen> 3 </since_tizen>
        /// <exception cref="BluetoothNotEnabledException">Thrown when bluetooth is off.</exception>
        /// <exception cref="BluetoothInProgressException">Thrown when a bluetooth operation is in progress.</exception>
        /// <exception cref="BluetoothNotEnabledException">Thrown when an OutOfMemory error occurs.</exception>
        /// <exception cref="BluetoothInvalidParameterException">Thrown when an invalid argument is passed.</exception>
        /// <exception cref="BluetoothConnectionNoDeviceException">Thrown when a device is not found.</exception>
        /// <exception cref="BluetoothNotSupportedException">Thrown when a required feature is not supported.</exception>
        /// <exception cref="BluetoothOutOfMemoryException">Thrown when an out of memory error occurs.</exception>
        public static void BtGetSpecificBondedDeviceInfo(string remote_address, ref IntPtr device_info)
        {
            // The caller owns the returned handle and is responsible for freeing it. It is filled
            // only on the enabled path when the result is None.
            if (IsBluetoothEnabled)
            {
                // The handle is passed by reference and filled by the implementation. When
                // Bluetooth is off it keeps whatever value the caller passed in, so callers must
                // not free or use it after an exception.
                int result = BluetoothProductAdapterImpl.Instance.BtGetSpecificBondedDeviceInfo(remote_address, ref device_info);
                if ((int)BluetoothError.None != result)
                {
                    Tizen.Log.Error(LogTag, "Failed to Gets the specific device information of a bonded device., Error - " + (BluetoothError)result);
                    BluetoothErrorFactory.ThrowBluetoothException(result);
                }
            }
            else
            {
                BluetoothErrorFactory.ThrowBluetoothException((int)rawValue.BluetoothError.NotEnabled); //Not enabled
            }
        }

        /// <summary>
        /// This API Gets the reason of Device turning on.  will get the reason. This API has to be called on power on of BT.
        /// </summary>
        /// <param name="remote_address">Remote device address for which the power on reason is requested.</param>
        /// <param name="wakeup_reason">The reason for the Device being turning on.</param>
        /// <exception cref="BluetoothNotEnabledException">Thrown when bluetooth is off.</exception>
        /// <exception cref="BluetoothInProgressException">Thrown when a bluetooth operation is in progress.</exception>
        /// <exception cref="BluetoothPermissionDeniedException">Thrown when the function is called without the access rights..</exception>
        /// <exception cref="BluetoothBadParameterException">Thrown when the input parameter is invalid.</exception>
        /// <since_tizen> 3 </since_tizen>
        public static void BtAdapterGetPowerOnReason(string remote_address, ref bt_adapter_wakeup_reason_e wakeup_reason)
        {
            // The adapter must be on, so this query cannot be made while Bluetooth is off.
            if (IsBluetoothEnabled)
            {
                // The reason is passed by reference. On any failure path the caller's prior value
                // is unchanged and the exception is the only signal.
                int result = BluetoothProductAdapterImpl.Instance.BtAdapterGetPowerOnReason(remote_address, ref wakeup_reason);
                if ((int)BluetoothError.None != result)
                {
                    Tizen.Log.Error(LogTag, "Failed to Get the reason of Device turning on., Error - " + (BluetoothError)result);
                    BluetoothErrorFactory.ThrowBluetoothException(result);
                }
            }
            else
            {
                BluetoothErrorFactory.ThrowBluetoothException((int)rawValue.BluetoothError.NotEnabled); //Not enabled
            }
        }

        /// <summary>
        /// This API Sets Bluetooth LE scan parameter.
        /// </summary>
        /// <param name="scan_type">The type of the BT LE scanning.</param>
        /// <param name="scan_interval">Scan Interval in milliseconds .n.0 (range - 2.5ms to 10240.0ms)</param>
        /// <param name="scan_window">Scan Window in milliseconds .n.0 (range - 2.5ms to 10240.0ms)</param>
        /// <exception cref="BluetoothNotEnabledException">Thrown when bluetooth is off.</exception>
        /// <exception cref="BluetoothInProgressException">Thrown when a bluetooth operation is in progress.</exception>
        /// <exception cref="BluetoothInvalidParameterException">Thrown when an invalid argument is passed.</exception>
        /// <exception cref="BluetoothNotAvailableException">Thrown when the trusted process in not installed or running.</exception>
        /// <exception cref="BluetoothNotEnabledException">Thrown when an OutOfMemory error occurs.</exception>
        /// <exception cref="BluetoothNotSupportedException">Thrown when a required feature is not supported.</exception>
        /// <exception cref="BluetoothConnectionNoDeviceException">Thrown when a device is not found.</exception>
        /// <exception cref="BluetoothNoResourcesException">Thrown when a bluetooth service error occurs.</exception>
        /// <exception cref="BluetoothFatalErrorException">Thrown when a fatal error occurs.</exception>
        /// <since_tizen> 3 </since_tizen>
        public static void BtAdapterLeSetCustomizedScanModeWithType(bt_le_scan_type_e scan_type, float scan_interval, float scan_window)
        {
            // The interval and window are float milliseconds, documented as 2.5 to 10240.0.
            // Neither the range nor the relation between window and interval is checked here. For
            // example, an interval of 100.0 with a window of 50.0 is passed through unchanged.
            if (IsBluetoothEnabled)
            {
                int result = BluetoothProductAdapterImpl.Instance.BtAdapterLeSetCustomizedScanModeWithType(scan_type, scan_interval, scan_window);
                if ((int)BluetoothError.None != result)
                {
                    Tizen.Log.Error(LogTag, "Failed to Sets Bluetooth LE scan parameter., Error - " + (BluetoothError)result);
                    BluetoothErrorFactory.ThrowBluetoothException(result);
                }
            }
            else
            {
                BluetoothErrorFactory.ThrowBluetoothException((int)rawValue.BluetoothError.NotEnabled); //Not enabled
            }
        }

        /// <summary>
        /// This API Sets Bluetooth LE scan parameter.
        /// </summary>
        /// <param name="scan_interval">Scan Interval in milliseconds .n.0 (range - 2.5ms to 10240.0ms)</param>
        /// <param name="scan_window">Scan Window in milliseconds .n.0 (range - 2.5ms to 10240.0ms)</param>
        /// <since_tizen> 3 </since_tizen>
        /// <exception cref="BluetoothNotEnabledException">Thrown when bluetooth is off.</exception>
        /// <exception cref="BluetoothInProgressException">Thrown when a bluetooth operation is in progress.</exception>
        /// <exception cref="BluetoothInvalidParameterException">Thrown when an invalid argument is passed.</exception>
        /// <exception cref="BluetoothNotAvailableException">Thrown when the trusted process in not installed or running.</exception>
        /// <exception cref="BluetoothNotEnabledException">Thrown when an OutOfMemory error occurs.</exception>
        /// <exception cref="BluetoothNotSupportedException">Thrown when a required feature is not supported.</exception>
        /// <exception cref="BluetoothConnectionNoDeviceException">Thrown when a device is not found.</exception>
        /// <exception cref="BluetoothNoResourcesException">Thrown when a bluetooth service error occurs.</exception>
        /// <exception cref="BluetoothFatalErrorException">Thrown when a fatal error occurs.</exception>
        public static void BtAdapterLeSetCustomizedScanMode(float scan_interval, float scan_window)
        {
            // Same parameters as the typed variant, minus the scan type. Range checks happen below
            // this layer.
            if (IsBluetoothEnabled)
            {
                int result = BluetoothProductAdapterImpl.Instance.BtAdapterLeSetCustomizedScanMode(scan_interval, scan_window);
                if ((int)BluetoothError.None != result)
                {
                    Tizen.Log.Error(LogTag, "Failed to Sets Bluetooth LE scan parameter., Error - " + (BluetoothError)result);
                    BluetoothErrorFactory.ThrowBluetoothException(result);
                }
            }
            else
            {
                BluetoothErrorFactory.ThrowBluetoothException((int)rawValue.BluetoothError.NotEnabled); //Not enabled
            }
        }

        /// <summary>
        ///  This API Sets advertising interval.
        /// </summary>
        /// <param name="advertiserHandle">
        ///  The handle of the advertising instance for which this call belongs.
        /// </param>
        /// <param name="interval_min">
        /// Minimum advertising interval in milliseconds .n (range - 100 ms to 10240 ms).
        /// </param>
        /// <param name="interval_max">
        /// Maximum advertising interval in milliseconds  .n (range - 100 ms to 10240 ms).
        /// </param>      
        /// <exception cref="BluetoothNotEnabledException">Thrown when bluetooth is off.</exception>
        /// <exception cref="BluetoothInProgressException">Thrown when a bluetooth operation is in progress.</exception>
        /// <exception cref="BluetoothInvalidParameterException">Thrown when an invalid argument is passed.</exception>
        /// <exception cref="BluetoothNotAvailableException">Thrown when the trusted process in not installed or running.</exception>
        /// <exception cref="BluetoothNotEnabledException">Thrown when an OutOfMemory error occurs.</exception>
            /// <exception cref="BluetoothNotSupportedException">Thrown when a required feature is not supported.</exception>
        /// <exception cref="BluetoothNoResourcesException">Thrown when a bluetooth service error occurs.</exception>
        /// <exception cref="BluetoothFatalErrorException">Thrown when a fatal error occurs.</exception>
        /// <since_tizen> 3 </since_tizen>
        public static void BtAdapterLeSetCustomizedAdvertisingInterval(IntPtr advertiserHandle, float interval_min, float interval_max)
        {
            // The handle must come from an existing advertiser. A zero or stale handle is not
            // detected here. The minimum and maximum, documented as 100 to 10240 ms, are forwarded
            // unchecked, so min greater than max is reported only by the result code.
            if (IsBluetoothEnabled)
            {
                int result = BluetoothProductAdapterImpl.Instance.BtAdapterLeSetCustomizedAdvertisingInterval(advertiserHandle, interval_min, interval_max);

                // A non-None result is logged and converted into the matching typed exception, as
                // in every other operation.
                if ((int)BluetoothError.None != result)
                {
                    Tizen.Log.Error(LogTag, "Failed to Sets advertising interval., Error - " + (BluetoothError)result);
                    BluetoothErrorFactory.ThrowBluetoothException(result);
                }
            }
            else
            {
                BluetoothErrorFactory.ThrowBluetoothException((int)rawValue.BluetoothError.NotEnabled); //Not enabled
            }
        }
    }
}
