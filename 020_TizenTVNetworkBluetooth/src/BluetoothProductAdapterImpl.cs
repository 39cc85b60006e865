/*
 * Exposes product-specific Bluetooth adapter operations through one shared instance that is
 * created when the type is first used. Five events wrap native callbacks: adding the first handler
 * registers a native callback and stores its delegate in a field, and removing the last handler
 * unregisters it for four of the five. The remaining methods pass their arguments straight to
 * Interop.Bluetooth and return the native result code unchanged, without throwing. The constructor
 * and IsBluetoothEnabled share the static Globals.IsInitialize flag, and each asks the native
 * layer to enable the adapter while that flag is false.
 */
using System;
using System.Runtime.InteropServices;
using Tizen.Network.Bluetooth;
using Tizen.TV.Security;


namespace Tizen.TV.Network.Bluetooth
{
    /// <summary>
    /// Construction happens only through the private constructor via the static _instance field, so
    /// every caller goes through Instance and shares the same event registrations.
    /// </summary>
    internal class BluetoothProductAdapterImpl : IDisposable
    {
        /// <summary>
        /// Built during type initialization, so the first touch of the class runs the constructor,
        /// which may already try to enable the adapter.
        /// </summary>
        private static readonly BluetoothProductAdapterImpl _instance = new BluetoothProductAdapterImpl();
        /// <summary>
        /// Set once by Dispose(bool) so that repeated Dispose calls return early; nothing else in
        /// the class reads it.
        /// </summary>
        private bool disposed = false;
        /// <summary>
        /// Each callback field keeps the delegate handed to native code referenced by this
        /// instance, so the garbage collector cannot collect it while the native side may still
        /// call it.
        /// </summary>
        private Interop.Bluetooth.HeadlessDeviceInfoCallback _HeadlessDevInfoChangedCallback = null;
        private Interop.Bluetooth.BtExtendedDeviceDiscoveryStateChangedCb _BtExtendedDeviceDiscoveryStateChangedCb = null;
        private Interop.Bluetooth.BtSSPConsentReqCb _BtSSPConsentReqCb = null;
        private Interop.Bluetooth.BtNotifyBtChipFWUpdateStatusCb _BtNotifyBtChipFWUpdateStatusCb = null;
        private Interop.Bluetooth.BtMaxConectionReachedCb _BtMaxConectionReachedCb = null;

        /// <summary>
        /// Subscribing the first handler registers the native callback; removing the last handler
        /// leaves that callback set, and later native calls are then ignored by the null check in
        /// HeadlessDevInfoCallback.
        /// </summary>
        internal event EventHandler<AdapterHeadlessDeviceInfoEventArgs> HeadlessDeviceInfo
        {
            add
            {
                // Registration runs before the handler is added, so if it throws the handler is
                // not attached, the backing event stays null and the next add retries
                // registration.
                if (_HeadlessDeviceInfo == null)
                {
                    RegisterHeadlessDeviceInfoEvent();
                }
                _HeadlessDeviceInfo += value;
            }
            remove
            {
                _HeadlessDeviceInfo -= value;

                if (_HeadlessDeviceInfo == null)
                {
                }
            }
        }

        private event EventHandler<AdapterHeadlessDeviceInfoEventArgs> _HeadlessDeviceInfo;

        /// <summary>
        /// Sends the HeadlessDevInfoCallback method to the native layer; a non-zero result is
        /// logged and turned into an exception by BluetoothErrorFactory, so the caller's add fails.
        /// </summary>
        private void RegisterHeadlessDeviceInfoEvent()
        {
            // The delegate goes into a field before the native call, so the same instance stays
            // referenced for as long as native code might use it.
            _HeadlessDevInfoChangedCallback = HeadlessDevInfoCallback;

            int ret = Interop.Bluetooth.SetAdapterForeachHeadlessDeviceInfo(_HeadlessDevInfoChangedCallback, IntPtr.Zero);

            if (ret != (int)BluetoothError.None)
            {
                Tizen.Log.Error("BTCSAPI", "Failed to set Adapter Headless Device Info callback, Error - " + (BluetoothError)ret);
                BluetoothErrorFactory.ThrowBluetoothException(ret);
            }
        }

        /// <summary>
        /// Follows the same first-add registers, last-remove unregisters pattern, with extra Info
        /// logs around registration.
        /// </summary>
        internal event EventHandler<AdaptorExtendedDiscoveryStateEventArgs> ExtendedDiscoveryState
        {
            add
            {
                if (_ExtendedDiscoveryState == null)
                {
                    Tizen.Log.Info("BTCSAPI", "START");
                    RegisterExtendedDiscoveryStateChangedCb();
                    Tizen.Log.Info("BTCSAPI", "END");
                }
                _ExtendedDiscoveryState += value;
            }
            remove
            {
                _ExtendedDiscoveryState -= value;

                // The handler is removed before unregistering, so if the unset call throws, the
                // event is already null and the next add will register again.
                if (_ExtendedDiscoveryState == null)
                {
                    UnregisterExtendedDiscoveryStateChangedCb();
                }
            }
        }

        private event EventHandler<AdaptorExtendedDiscoveryStateEventArgs> _ExtendedDiscoveryState;

        private void RegisterExtendedDiscoveryStateChangedCb()
        {
            // Runs on the native callback; it copies the extended discovery info out of native
            // memory and forwards result, state and info as one event args object.
            _BtExtendedDeviceDiscoveryStateChangedCb = delegate (int result, int discoveryState, IntPtr discoveryInfo, IntPtr user_data)
            {
                // Checks for handlers before building the args, so a callback arriving with no
                // subscribers does no marshaling.
                if (_ExtendedDiscoveryState != null)
                {
                    int resultCode = result;

                    int innerDiscoveryState = discoveryState;

                    {
                        
                        IntPtr infoIntPtr = discoveryInfo;
                        // A zero pointer yields a default-valued struct instead of reading memory;
                        // otherwise PtrToStructure copies the native data into a managed struct,
                        // so the args do not depend on the pointer after the callback returns.
                        AdapterDeviceDiscoveryInfoExtended DiscoveryInfoExtended = discoveryInfo == IntPtr.Zero ?
                            default(AdapterDeviceDiscoveryInfoExtended) :
                            (AdapterDeviceDiscoveryInfoExtended)Marshal.PtrToStructure(discoveryInfo,
                            typeof(AdapterDeviceDiscoveryInfoExtended));

                        // The sender is always null, and discoveryState is passed as the raw int
                        // the native code supplied.
                        _ExtendedDiscoveryState(null,
                        new AdaptorExtendedDiscoveryStateEventArgs(resultCode, discoveryState, DiscoveryInfoExtended));
                    }
                }
            };

            Log.Info("BTCSAPI", "START");
            // On failure the delegate is left assigned to the field but the exception propagates
            // out of the event's add accessor, so the subscriber is not added.
            int ret = Interop.Bluetooth.BtSetExtendedDiscoveryStateChangedCb(_BtExtendedDeviceDiscoveryStateChangedCb, IntPtr.Zero);

            if (ret != (int)BluetoothError.None)
            {
                Log.Error("BTCSAPI", "Failed to set Extended Device Discovery State Changed callback, Error - " + (BluetoothError)ret);
                BluetoothErrorFactory.ThrowBluetoothException(ret);
            }
            Log.Info("BTCSAPI", "END");
        }

        private void UnregisterExtendedDiscoveryStateChangedCb()
        {
            // Called only from the remove accessor once the last handler is gone; a failing result
            // is logged and thrown to the code that removed the handler.
            int ret = Interop.Bluetooth.BtUnsetExtendedDiscoveryStateChangedCb();

            if (ret != (int)BluetoothError.None)
            {
                Tizen.Log.Error("BTCSAPI", "Failed to unset  Extended Device Discovery State Changed callback, Error - " + (BluetoothError)ret);
                BluetoothErrorFactory.ThrowBluetoothException(ret);
            }
        }

        /// <summary>
        /// Same lazy pattern: the native consent callback is set on the first add and unset when
        /// the backing event becomes null.
        /// </summary>
        internal event EventHandler<SSPConsentRequestArgs> SSPConsentRequest
        {
            add
            {
                if (_SSPConsentRequest == null)
                {
                    RegisterSSPConsentRequestCb();
                }
                _SSPConsentRequest += value;
            }
            remove
            {
                _SSPConsentRequest -= value;

                if (_SSPConsentRequest == null)
                {
                    UnregisterSSPConsentRequestCb();
                }
            }
        }

        private event EventHandler<SSPConsentRequestArgs> _SSPConsentRequest;

        private void RegisterSSPConsentRequestCb()
        {
            // The native byte argument is forwarded unchanged as the second value of
            // SSPConsentRequestArgs alongside the int result.
            _BtSSPConsentReqCb = delegate (int result, byte progress, IntPtr user_data)
            {
                if (_SSPConsentRequest != null)
                {
                    int resultCode = result;

                    byte innerActionType = progress;

                    _SSPConsentRequest(null, new SSPConsentRequestArgs(resultCode, innerActionType));
                }
            };

            // The failure path logs the error text and throws, so the add accessor never attaches
            // the handler when the native set call fails.
            int ret = Interop.Bluetooth.BtSetSSPConsentRequestCb(_BtSSPConsentReqCb, IntPtr.Zero);

            if (ret != (int)BluetoothError.None)
            {
                Tizen.Log.Error("BTCSAPI", "Failed to set Extended Device Discovery State Changed callback, Error - " + (BluetoothError)ret);
                BluetoothErrorFactory.ThrowBluetoothException(ret);
            }
        }

        private void UnregisterSSPConsentRequestCb()
        {
            int ret = Interop.Bluetooth.BtUnsetSSPConsentRequestCb();

            if (ret != (int)BluetoothError.None)
            {
                Tizen.Log.Error("BTCSAPI", "Failed to unset  Extended Device Discovery State Changed callback, Error - " + (BluetoothError)ret);
                BluetoothErrorFactory.ThrowBluetoothException(ret);
            }
        }

        /// <summary>
        /// Lazily registers the firmware update status callback with the first subscriber and
        /// unregisters it when the last one leaves.
        /// </summary>
        internal event EventHandler<BtChipFWUpdateStatusArgs> BtChipFWUpdateStatus
        {
            add
            {
                if (_BtChipFWUpdateStatus == null)
                {
                    RegisterBtChipFWUpdateStatusCb();
                }
                _BtChipFWUpdateStatus += value;
            }
            remove
            {
                _BtChipFWUpdateStatus -= value;

                if (_BtChipFWUpdateStatus == null)
                {
                    UnregisterBtChipFWUpdateStatusCb();
                }
            }
        }

        private event EventHandler<BtChipFWUpdateStatusArgs> _BtChipFWUpdateStatus;

        private void RegisterBtChipFWUpdateStatusCb()
        {
            // Both native values, the int result and the byte progress, reach subscribers
            // unchanged inside BtChipFWUpdateStatusArgs.
            _BtNotifyBtChipFWUpdateStatusCb = delegate (int result, byte progress, IntPtr user_data)
            {
                if (_BtChipFWUpdateStatus != null)
                {
                    int resultCode = result;

                    byte innerActionType = progress;

                    _BtChipFWUpdateStatus(null, new BtChipFWUpdateStatusArgs(resultCode, innerActionType));
                }
            };

            int ret = Interop.Bluetooth.BtSetBtChipFWUpdateStatusCb(_BtNotifyBtChipFWUpdateStatusCb, IntPtr.Zero);

            if (ret != (int)BluetoothError.None)
            {
                Log.Error("BTCSAPI", "Failed to set bt chip fw update status callback, Error - " + (BluetoothError)ret);
                BluetoothErrorFactory.ThrowBluetoothException(ret);
            }
        }

        private void UnregisterBtChipFWUpdateStatusCb()
        {
            int ret = Interop.Bluetooth.BtUnsetBtChipFWUpdateStatusCb();

            if (ret != (int)BluetoothError.None)
            {
                Log.Error("BTCSAPI", "Failed to unset  bt chip fw update status callback, Error - " + (BluetoothError)ret);
                BluetoothErrorFactory.ThrowBluetoothException(ret);
            }
        }
        /// <summary>
        /// Uses the same register-on-first-add, unregister-on-last-remove pattern for the
        /// maximum-connections notification.
        /// </summary>
        internal event EventHandler<BtMaxDeviceConnectedArgs> BtMaxDeviceConnected
        {
            add
            {
                if (_BtMaxDeviceConnected == null)
                {
                    RegisterBtMaxDeviceConnectedCb();
                }
                _BtMaxDeviceConnected += value;
            }
            remove
            {
                _BtMaxDeviceConnected -= value;

                if (_BtMaxDeviceConnected == null)
                {
                    UnregisterBtMaxDeviceConnectedCb();
                }
            }
        }

        private event EventHandler<BtMaxDeviceConnectedArgs> _BtMaxDeviceConnected;

        private void RegisterBtMaxDeviceConnectedCb()
        {
            // The remote address arrives as a raw native pointer and is handed to
            // BtMaxDeviceConnectedArgs without conversion, so any reading of it is left to the
            // args type.
            _BtMaxConectionReachedCb = delegate (int result, IntPtr remote_address, IntPtr user_data)
            {
                if (_BtMaxDeviceConnected != null)
                {
                    int resultCode = result;

                    IntPtr remote_addr = remote_address;

                    _BtMaxDeviceConnected(null, new BtMaxDeviceConnectedArgs(resultCode, remote_addr));
                }
            };

            int ret = Interop.Bluetooth.BtSetMaxDeviceConnectedCb(_BtMaxConectionReachedCb, IntPtr.Zero);

            if (ret != (int)BluetoothError.None)
            {
                Log.Error("BTCSAPI", "Failed to set bt max device connected callback, Error - " + (BluetoothError)ret);
                BluetoothErrorFactory.ThrowBluetoothException(ret);
            }
        }

        private void UnregisterBtMaxDeviceConnectedCb()
        {
            int ret = Interop.Bluetooth.BtUnsetMaxDeviceConnectedCb();

            if (ret != (int)BluetoothError.None)
            {
                Log.Error("BTCSAPI", "Failed to unset  btbt max device connected callback, Error - " + (BluetoothError)ret);
                BluetoothErrorFactory.ThrowBluetoothException(ret);
            }
        }

        /// <summary>
        /// From here on the methods are thin pass-throughs: they return the native int result,
        /// which callers compare with BluetoothError.None themselves, since no exception is raised
        /// here.
        /// </summary>
        internal int BTAdapterPowerOff()
        {
            return Interop.Bluetooth.BTAdapterPowerOff();
        }

        /// <summary>
        /// Major and minor class enums are forwarded as-is; this class does not check whether they
        /// form a valid pair.
        /// </summary>
        internal int BtAdapterStartDiscoveryWithDeviceClass(BluetoothMajorDeviceClassType major, BluetoothMinorDeviceClassType minor)
        {
            return Interop.Bluetooth.BtAdapterStartDiscoveryWithDeviceClass(major, minor);
        }

        /// <summary>
        /// The duration is forwarded without any range check.
        /// </summary>
        internal int BtAdapterStartDiscoveryWithDuration(int duration)
        {
            return Interop.Bluetooth.BtAdapterStartDiscoveryWithDuration(duration);
        }

        internal int BtAdapterStartDeviceDiscoveryFor3dtv()
        {
            return Interop.Bluetooth.BtAdapterStartDeviceDiscoveryFor3dtv();
        }

        internal int AdapterSetHeadlessMode(bool enable)
        {
            return Interop.Bluetooth.AdapterSetHeadlessMode(enable);
        }

        internal int BTAdapterSleepBluetooth(bool standby)
        {
            return Interop.Bluetooth.BTAdapterSleepBluetooth(standby);
        }

        internal int AdapterSetDeviceId(ushort vid, ushort pid)
        {
            return Interop.Bluetooth.AdapterSetDeviceId(vid, pid);
        }

        internal int BtAdapterStartDeviceDiscoveryWithAddress(string remoteAddress)
        {
            return Interop.Bluetooth.BtAdapterStartDeviceDiscoveryWithAddress(remoteAddress);
        }

        internal int AdapterRegisterHeadlessDevice(string remoteAddress)
        {
            return Interop.Bluetooth.AdapterRegisterHeadlessDevice(remoteAddress);
        }

        internal int AdapterUnRegisterHeadlessDevice(string remoteAddress)
        {
            return Interop.Bluetooth.AdapterUnRegisterHeadlessDevice(remoteAddress);
        }

        /// <summary>
        /// The data array and len travel separately and are not compared here, so callers must keep
        /// len within the array's length.
        /// </summary>
        internal int AdapterSetHeadlessAdvertiseingData(byte[] data, int len)
        {
            return Interop.Bluetooth.AdapterSetHeadlessAdvertiseingData(data, len);
        }

        internal int BtAdapterSetSocalIOCapability(BTAdapterIOCapability value)
        {
            return Interop.Bluetooth.BtAdapterSetSocalIOCapability(value);
        }

        internal int BtAdapterBLESetBackgroundConn(bool enable)
        {
            return Interop.Bluetooth.BtAdapterBLESetBackgroundConn(enable);
        }

        /// <summary>
        /// The out value is whatever the native call writes; callers should read it only when the
        /// returned code is BluetoothError.None.
        /// </summary>
        internal int BtAdapterIsRequiredUpdateFirmware(out bool isRequired)
        {
            return Interop.Bluetooth.BtAdapterIsRequiredUpdateFirmware(out isRequired);
        }

        internal int BtAdapterUpdateFirmware(int chip_type)
        {
            return Interop.Bluetooth.BtAdapterUpdateFirmware(chip_type);
        }

        /// <summary>
        /// Passed by ref, so version keeps the caller's prior value if the native layer does not
        /// write it.
        /// </summary>
        internal int BtAdapterGetChipVersion(ref int version)
        {
            return Interop.Bluetooth.BtAdapterGetChipVersion(ref version);
        }

        internal int BtAdapterSetAPPReady(bool ready)
        {
            return Interop.Bluetooth.BtAdapterSetAPPReady(ready);
        }

        /// <summary>
        /// Both channel bounds go to native code unchanged; their order and range are not checked
        /// here.
        /// </summary>
        internal int BtBlockBtChannelsForUsingWifi(byte first_disabled_channel, byte last_disabled_channel)
        {
            return Interop.Bluetooth.BtBlockBtChannelsForUsingWifi(first_disabled_channel, last_disabled_channel);
        }

        internal int BtAdapterGetLpmMbrMode(out bool bSuccess)
        {
            return Interop.Bluetooth.BtAdapterGetLpmMbrMode(out bSuccess);
        }

        internal int BtAdapterEnableEncryptionModeForLowEnergyBond(bool enable)
        {
            return Interop.Bluetooth.BtAdapterEnableEncryptionModeForLowEnergyBond(enable);
        }

        internal int BtAdapterLowEnergyRegisterPrivacyResolvingList(string remote_address)
        {
            return Interop.Bluetooth.BtAdapterLowEnergyRegisterPrivacyResolvingList(remote_address);
        }

        internal int BtAdapterLowEnergyUnRegisterPrivacyResolvingList(string remoteAddress)
        {
            return Interop.Bluetooth.BtAdapterLowEnergyUnRegisterPrivacyResolvingList(remoteAddress);
        }

        internal int BtAdapterLowEnergySetLocalIoCapability(BTAdapterIOCapability eBTAdapterIOCapability)
        {
            return Interop.Bluetooth.BtAdapterLowEnergySetLocalIoCapability(eBTAdapterIOCapability);
        }

        internal int BtAdapterSetLpmMbrMode(bool enable)
        {
            return Interop.Bluetooth.BtAdapterSetLpmMbrMode(enable);
        }

        internal int BtIsConnectionConstraints(out bool is_constraints)
        {
            return Interop.Bluetooth.BtIsConnectionConstraints(out is_constraints);
        }

        internal int BtIsSupportHidPowerOn(out bool is_support)
        {
            return Interop.Bluetooth.BtIsSupportHidPowerOn(out is_support);
        }
        internal int BtSetTXPower(bt_adapter_tx_pwr_class tx_power_class)
        {
            return Interop.Bluetooth.BtSetTXPower(tx_power_class);
        }

        internal int BtAdaptorSSPConsentReply(bool reply)
        {
            return Interop.Bluetooth.BtAdaptorSSPConsentReply(reply);
        }

        internal int BtAdapterSetDuration(int duration)
        {
            return Interop.Bluetooth.BtAdapterSetDuration(duration);
        }

        internal int BtAdapterIsQuavilorAudioDockConnected(out bool connected)
        {
            return Interop.Bluetooth.BtAdapterIsQuavilorAudioDockConnected(out connected);
        }

        /// <summary>
        /// device_info receives a native pointer by ref; this class neither reads nor frees it.
        /// </summary>
        internal int BtGetSpecificBondedDeviceInfo(string remote_address, ref IntPtr device_info)
        {
            return Interop.Bluetooth.BtGetSpecificBondedDeviceInfo(remote_address, ref device_info);
        }

        /// <summary>
        /// wakeup_reason is filled by reference from the native call, keyed by the given remote
        /// address.
        /// </summary>
        internal int BtAdapterGetPowerOnReason(string remote_address, ref bt_adapter_wakeup_reason_e wakeup_reason)
        {
            return Interop.Bluetooth.BtAdapterGetPowerOnReason(remote_address, ref wakeup_reason);
        }

        /// <summary>
        /// Scan interval and window are floats forwarded unchanged; any limits on them are applied
        /// only in native code.
        /// </summary>
        internal int BtAdapterLeSetCustomizedScanModeWithType(bt_le_scan_type_e scan_type, float scan_interval, 
            float scan_window)
        {
            return Interop.Bluetooth.BtAdapterLeSetCustomizedScanModeWithType(scan_type, scan_interval, scan_window);
        }

        internal int BtAdapterLeSetCustomizedScanMode(float scan_interval, float scan_window)
        {
            return Interop.Bluetooth.BtAdapterLeSetCustomizedScanMode(scan_interval, scan_window);
        }

        /// <summary>
        /// The advertiser handle is an opaque native pointer that this class passes through without
        /// checking.
        /// </summary>
        internal int BtAdapterLeSetCustomizedAdvertisingInterval(IntPtr advertiserHandle, 
            float interval_min, float interval_max)
        {
            return Interop.Bluetooth.BtAdapterLeSetCustomizedAdvertisingInterval(advertiserHandle, interval_min, interval_max);
        }

        /// <summary>
        /// Reading this property can change adapter state: while Globals.IsInitialize is false it
        /// asks native code to enable the adapter before answering.
        /// </summary>
        internal bool IsBluetoothEnabled
        {
            get
            {
                if (!Globals.IsInitialize)
                {
                    // Example: flag false, SetAdapterEnable returns None, and
                    // BluetoothAdapter.IsBluetoothEnabled then reports true, so the flag becomes
                    // true and later reads skip the native call entirely.
                    int ret = Interop.Bluetooth.SetAdapterEnable();
                    if (ret != (int)BluetoothError.None)
                    {
                        Tizen.Log.Error("BTCSAPI", "Failed to enable BT adapter, Error - " + (BluetoothError)ret);
                        // On failure the flag is still false, so false is returned and the next
                        // read tries enabling again.
                        return Globals.IsInitialize;
                    }
                    else
                        Globals.IsInitialize = BluetoothAdapter.IsBluetoothEnabled; 
                }
                return Globals.IsInitialize;
            }
        }
        internal static BluetoothProductAdapterImpl Instance
        {
            get
            {
                return _instance;
            }
        }

        /// <summary>
        /// Native code passes the struct by reference; it is copied into a local value before
        /// wrapping, so subscribers get a managed copy that does not depend on native memory.
        /// </summary>
        private void HeadlessDevInfoCallback(ref bt_adapter_headless_dev_info_s HeadlessDeviceInfo, IntPtr user_data)
        {
            if (_HeadlessDeviceInfo != null)
            {
                bt_adapter_headless_dev_info_s resultCode = HeadlessDeviceInfo;

                _HeadlessDeviceInfo.Invoke(null, new AdapterHeadlessDeviceInfoEventArgs(resultCode));

            }
        }
        /// <summary>
        /// Runs once for the static instance: it seeds Globals.IsInitialize from the adapter state
        /// and, if that is false, tries to enable the adapter, logging instead of throwing on
        /// failure.
        /// </summary>
        private BluetoothProductAdapterImpl()
        {
            // Overwrites any earlier value of the shared flag, so the flag reflects the adapter
            // state when this instance was created.
            Globals.IsInitialize = BluetoothAdapter.IsBluetoothEnabled;
            if (!Globals.IsInitialize)
            {
                int ret = Interop.Bluetooth.SetAdapterEnable();
                if (ret != (int)BluetoothError.None)
                {
                    Tizen.Log.Error("BTCSAPI", "Failed to enable BT adapter, Error - " + (BluetoothError)ret);
                }
                else
                    Globals.IsInitialize = BluetoothAdapter.IsBluetoothEnabled; 
            }
        }

        /// <summary>
        /// Besides calling Dispose(false), the finalizer clears Globals.IsInitialize, so a later
        /// IsBluetoothEnabled read will try enabling the adapter again.
        /// </summary>
        ~BluetoothProductAdapterImpl()
        {
            Dispose(false);
            Globals.IsInitialize = false;
        }

        /// <summary>
        /// Dispose the instance
        /// </summary>
        public void Dispose()
        {
            // Suppressing finalization after an explicit Dispose means the finalizer's reset of
            // Globals.IsInitialize does not run for this instance.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Repeated calls return at the disposed check; neither branch unsets the native callbacks,
        /// so registrations made through the events stay in place after disposal.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (disposed)
                return;

            if (disposing)
            {
            }

            disposed = true;
        }
    }
}
