/*
 * Declares the managed-to-native boundary for a TV Bluetooth stack. It holds P/Invoke entry points
 * into a TV-specific Bluetooth C library, with one call going to the base Bluetooth library, plus
 * GLib's idle scheduler and the C runtime's free. Every Bluetooth import returns its native int
 * result unchanged and leaves checking it to callers. Most callbacks come as a trio: a Cdecl
 * delegate type, a Set import that registers an instance together with a user_data pointer, and an
 * argument-less Unset import. Several imports hand back native pointers or handles through ref
 * IntPtr, and these have matching free or close imports here.
 */
using System;
using System.Runtime.InteropServices;
using Tizen.TV.Network.Bluetooth;

internal static partial class Interop
{
    /// <summary>
    /// Shared-library file names used by the DllImport attributes below. The loader resolves a
    /// library the first time one of its imports is called, not at startup. A missing library
    /// therefore surfaces as DllNotFoundException at that call, and a missing symbol as
    /// EntryPointNotFoundException.
    /// </summary>
    internal static class Libraries
    {
        /// <summary>
        /// TV-specific Bluetooth library that all imports in the Bluetooth class target, apart from
        /// SetAdapterEnable.
        /// </summary>
        public const string Bluetooth = "libcapi-network-bluetooth-tv.so.0";
        /// <summary>
        /// Base Bluetooth library, referenced in this file only by SetAdapterEnable.
        /// </summary>
        public const string BtLib = "libcapi-network-bluetooth.so.0";
        public const string Glib = "libglib-2.0.so.0";
        public const string Libc = "libc.so.6";
    }

    internal static partial class Bluetooth
    {
        /// <summary>
        /// Cdecl delegate type for a native authentication callback. device_name, remote_addr and
        /// pass_key arrive as raw pointers, not managed strings, so convert them with
        /// Marshal.PtrToStringAnsi or PtrToStringUTF8 inside the callback. Keep the converted
        /// copies rather than the pointers, because nothing here extends the life of those buffers
        /// past the call.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal delegate void AuthReqChangedCallback(int result, BluetoothAuthenticationType auth_type, IntPtr device_name, IntPtr remote_addr, IntPtr pass_key, IntPtr user_data);

        /// <summary>
        /// The struct arrives by reference into memory supplied by the native caller. Copy out
        /// every field, including what any pointer fields refer to, before returning instead of
        /// storing the reference.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal delegate void HeadlessDeviceInfoCallback(ref bt_adapter_headless_dev_info_s HeadlessDeviceInfo, IntPtr user_data);

        /// <summary>
        /// Both enum arguments are marshaled as their underlying integer values, so the managed
        /// enum members must carry the same numbers the native library uses.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal delegate void MultiAdvStateChangedCb(MultiAdvertisingIntanceID instance_id, MultiAdvertisingState adv_state, IntPtr user_data);

        /// <summary>
        /// Imports that give no CallingConvention use the platform default, which on Linux is
        /// Cdecl. That matches the explicit Cdecl on the delegate types in this class.
        /// </summary>
        [DllImport(Libraries.BtLib, EntryPoint = "bt_adapter_enable")]
        internal static extern int SetAdapterEnable();

        /// <summary>
        /// During this call the marshaler keeps the delegate alive by itself. If native code can
        /// invoke HeadlessDeviceInfoCb after the call returns, the caller must also hold a
        /// reference to the delegate until then.
        /// </summary>
        [DllImport(Libraries.Bluetooth, EntryPoint = "bt_adapter_foreach_headless_device_info")]
        internal static extern int SetAdapterForeachHeadlessDeviceInfo(HeadlessDeviceInfoCallback HeadlessDeviceInfoCb, IntPtr userData);

        [DllImport(Libraries.Bluetooth, EntryPoint = "bt_adapter_power_off")]
        internal static extern int BTAdapterPowerOff();

        /// <summary>
        /// The major and minor class values are passed as plain integers taken from the two enums.
        /// </summary>
        [DllImport(Libraries.Bluetooth, EntryPoint = "bt_adapter_start_device_discovery_with_class_of_device")]
        public static extern int BtAdapterStartDiscoveryWithDeviceClass(BluetoothMajorDeviceClassType major, BluetoothMinorDeviceClassType minor);

        /// <summary>
        /// A string parameter is copied into a null-terminated native buffer that exists only for
        /// the duration of the call. With the default charset this is UTF-8 on .NET for Unix, and a
        /// null string arrives as a null pointer.
        /// </summary>
        [DllImport(Libraries.Bluetooth, EntryPoint = "bt_adapter_start_device_discovery_with_address")]
        public static extern int BtAdapterStartDeviceDiscoveryWithAddress(string remoteAddress);

        /// <summary>
        /// duration is a plain 32-bit int handed through unchanged; this layer does no range check.
        /// </summary>
        [DllImport(Libraries.Bluetooth, EntryPoint = "bt_adapter_start_device_discovery_with_duration")]
        public static extern int BtAdapterStartDiscoveryWithDuration(int duration);

        [DllImport(Libraries.Bluetooth, EntryPoint = "bt_adapter_start_device_discovery_for_3dtv")]
        public static extern int BtAdapterStartDeviceDiscoveryFor3dtv();

        /// <summary>
        /// By default a by-value bool is marshaled as a 4-byte integer, 1 for true and 0 for false.
        /// The same applies to the other bool parameters in this class that lack a MarshalAs
        /// attribute.
        /// </summary>
        [DllImport(Libraries.Bluetooth, EntryPoint = "bt_adapter_set_headless_mode")]
        public static extern int AdapterSetHeadlessMode(bool enable);

        [DllImport(Libraries.Bluetooth, EntryPoint = "bt_adapter_sleep_bluetooth")]
        public static extern int BTAdapterSleepBluetooth(bool standby);

        /// <summary>
        /// Vendor and product ids are unsigned 16-bit values, so each must lie in 0 to 65535. A
        /// larger int cast to ushort wraps around; for example, 70000 becomes 4464.
        /// </summary>
        [DllImport(Libraries.Bluetooth, EntryPoint = "bt_adapter_set_device_id")]
        public static extern int AdapterSetDeviceId(ushort vid, ushort pid);

        [DllImport(Libraries.Bluetooth, EntryPoint = "bt_adapter_register_headless_device")]
        public static extern int AdapterRegisterHeadlessDevice(string remoteAddress);

        [DllImport(Libraries.Bluetooth, EntryPoint = "bt_adapter_unregister_headless_device")]
        public static extern int AdapterUnRegisterHeadlessDevice(string remoteAddress);

        /// <summary>
        /// The array is marshaled as a pointer to its first element with no length attached, so len
        /// is the only size the native side receives. Keep len no greater than data.Length; for a
        /// 31-byte buffer, pass 31.
        /// </summary>
        [DllImport(Libraries.Bluetooth, EntryPoint = "bt_adapter_set_headless_advertising_data")]
        public static extern int AdapterSetHeadlessAdvertiseingData(byte[] data, int len);

        [DllImport(Libraries.Bluetooth, EntryPoint = "bt_adapter_set_local_io_capability")]
        public static extern int BtAdapterSetSocalIOCapability(BTAdapterIOCapability value);

        [DllImport(Libraries.Bluetooth, EntryPoint = "bt_adapter_ble_set_background_conn")]
        public static extern int BtAdapterBLESetBackgroundConn(bool enable);

        /// <summary>
        /// An out parameter lets the caller pass an unassigned variable, and the marshaler copies
        /// the native value back after the call. Check the int result before trusting isRequired.
        /// </summary>
        [DllImport(Libraries.Bluetooth, EntryPoint = "bt_adapter_is_required_update_firmware")]
        public static extern int BtAdapterIsRequiredUpdateFirmware(out bool isRequired);

        /// <summary>
        /// chip_type is passed as a raw int with no enum, so callers must already know the value
        /// the native library expects.
        /// </summary>
        [DllImport(Libraries.Bluetooth, EntryPoint = "bt_adapter_update_firmware")]
        public static extern int BtAdapterUpdateFirmware(int chip_type);

        [DllImport(Libraries.Bluetooth, EntryPoint = "bt_adapter_set_app_ready")]
        public static extern int BtAdapterSetAPPReady(bool ready);

        /// <summary>
        /// With ref the current value is sent in and the native value is copied back afterward, so
        /// the variable must be initialized, typically to 0.
        /// </summary>
        [DllImport(Libraries.Bluetooth, EntryPoint = "bt_adapter_get_chip_version")]
        internal static extern int BtAdapterGetChipVersion(ref int version);

        /// <summary>
        /// remote_address is a raw pointer valid during the callback; convert it to a string there
        /// if it is needed later.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal delegate void BtMaxConectionReachedCb(int result, IntPtr remote_address, IntPtr user_data);

        /// <summary>
        /// The delegate passed here becomes a native function pointer. Hold a reference to it, for
        /// example in a static field, until BtUnsetMaxDeviceConnectedCb has returned. Otherwise the
        /// GC may collect it, and a later native call through the stale pointer crashes the
        /// process. The same rule holds for the delegate given to every Set import in this class.
        /// </summary>
        [DllImport(Libraries.Bluetooth, EntryPoint = "bt_adapter_set_max_device_connected_cb")]
        public static extern int BtSetMaxDeviceConnectedCb(BtMaxConectionReachedCb btMaxConectionReachedCb, IntPtr userData);

        [DllImport(Libraries.Bluetooth, EntryPoint = "bt_adapter_unset_max_device_connected_cb")]
        public static extern int BtUnsetMaxDeviceConnectedCb();

        /// <summary>
        /// progress arrives as an unsigned byte, so the managed side sees 0 to 255 before any
        /// scaling the caller applies.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal delegate void BtNotifyBtChipFWUpdateStatusCb(int result, byte progress, IntPtr user_data);

        [DllImport(Libraries.Bluetooth, EntryPoint = "bt_adapter_set_bt_chip_fw_update_status_cb")]
        public static extern int BtSetBtChipFWUpdateStatusCb(BtNotifyBtChipFWUpdateStatusCb callback, IntPtr user_data);

        /// <summary>
        /// Clear the registration with this import before releasing the delegate reference kept for
        /// BtSetBtChipFWUpdateStatusCb.
        /// </summary>
        [DllImport(Libraries.Bluetooth, EntryPoint = "bt_adapter_unset_bt_chip_fw_update_status_cb")]
        public static extern int BtUnsetBtChipFWUpdateStatusCb();

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal delegate void BtSSPConsentReqCb(int result, byte progress, IntPtr user_data);

        [DllImport(Libraries.Bluetooth, EntryPoint = "bt_adapter_set_ssp_consent_request_cb")]
        public static extern int BtSetSSPConsentRequestCb(BtSSPConsentReqCb callback, IntPtr user_data);

        [DllImport(Libraries.Bluetooth, EntryPoint = "bt_adapter_unset_ssp_consent_request_cb")]
        public static extern int BtUnsetSSPConsentRequestCb();

        /// <summary>
        /// Sends the managed bool as a 4-byte integer, 1 or 0, in reply to a consent request
        /// delivered through the callback registered with BtSetSSPConsentRequestCb.
        /// </summary>
        [DllImport(Libraries.Bluetooth, EntryPoint = "bt_adapter_ssp_consent_reply")]
        public static extern int BtAdaptorSSPConsentReply(bool reply);

        /// <summary>
        /// Native code writes a pointer into device_info. Start the variable at IntPtr.Zero, and
        /// check both the result code and the pointer before reading through it.
        /// </summary>
        [DllImport(Libraries.Bluetooth, EntryPoint = "bt_adapter_get_specific_bonded_device_info")]
        public static extern int BtGetSpecificBondedDeviceInfo(string remote_address, ref IntPtr device_info);

        [DllImport(Libraries.Bluetooth, EntryPoint = "bt_adapter_is_quavilor_audio_dock_connected")]
        public static extern int BtAdapterIsQuavilorAudioDockConnected(out bool connected);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal delegate void BtExtendedDeviceDiscoveryStateChangedCb(int result, int discoveryState, IntPtr discoveryInfo, IntPtr user_data);

        [DllImport(Libraries.Bluetooth, EntryPoint = "bt_adapter_set_extended_discovery_state_changed_cb")]
        public static extern int BtSetExtendedDiscoveryStateChangedCb(BtExtendedDeviceDiscoveryStateChangedCb callback, IntPtr user_data);

        [DllImport(Libraries.Bluetooth, EntryPoint = "bt_adapter_unset_extended_discovery_state_changed_cb")]
        public static extern int BtUnsetExtendedDiscoveryStateChangedCb();

        [DllImport(Libraries.Bluetooth, EntryPoint = "bt_adapter_set_duration")]
        public static extern int BtAdapterSetDuration(int duration);

        [DllImport(Libraries.Bluetooth, EntryPoint = "bt_adapter_set_tx_power")]
        public static extern int BtSetTXPower(bt_adapter_tx_pwr_class tx_power_class);

        [DllImport(Libraries.Bluetooth, EntryPoint = "bt_adapter_is_support_hid_power_on")]
        public static extern int BtIsSupportHidPowerOn(out bool is_support);

        [DllImport(Libraries.Bluetooth, EntryPoint = "bt_adapter_is_connection_constraints")]
        public static extern int BtIsConnectionConstraints(out bool is_constraints);

        [DllImport(Libraries.Bluetooth, EntryPoint = "bt_adapter_set_lpm_mbr_mode")]
        public static extern int BtAdapterSetLpmMbrMode(bool enable);

        [DllImport(Libraries.Bluetooth, EntryPoint = "bt_adapter_get_lpm_mbr_mode")]
        public static extern int BtAdapterGetLpmMbrMode(out bool enable);

        [DllImport(Libraries.Bluetooth, EntryPoint = "bt_adapter_le_enable_encryption_mode_for_le_bond")]
        public static extern int BtAdapterEnableEncryptionModeForLowEnergyBond(bool enable);

        [DllImport(Libraries.Bluetooth, EntryPoint = "bt_adapter_le_register_privacy_resolving_list")]
        public static extern int BtAdapterLowEnergyRegisterPrivacyResolvingList(string remote_address);

        [DllImport(Libraries.Bluetooth, EntryPoint = "bluetooth_product_adapter_le_set_local_io_capability")]
        public static extern int BtAdapterLowEnergySetLocalIoCapability(BTAdapterIOCapability eBTAdapterIOCapability);

        [DllImport(Libraries.Bluetooth, EntryPoint = "bt_adapter_start_smartrc_tput_mode")]
        public static extern int BtAdapterStartSmartrcTputMode();

        [DllImport(Libraries.Bluetooth, EntryPoint = "bt_adapter_block_bt_channels_for_using_wifi")]
        public static extern int BtBlockBtChannelsForUsingWifi(byte first_disabled_channel, byte last_disabled_channel);

        [DllImport(Libraries.Bluetooth, EntryPoint = "bt_adapter_le_unregister_privacy_resolving_list")]
        public static extern int BtAdapterLowEnergyUnRegisterPrivacyResolvingList(string remoteAddress);

        /// <summary>
        /// The address goes in as a string, and the wakeup reason comes back through ref as the
        /// enum's underlying integer. Initialize the variable before the call.
        /// </summary>
        [DllImport(Libraries.Bluetooth, EntryPoint = "bt_adapter_get_power_on_reason")]
        public static extern int BtAdapterGetPowerOnReason(string remoteAddress, ref bt_adapter_wakeup_reason_e wakeup_reason);

        /// <summary>
        /// Takes the same interval and window pair as BtAdapterLeSetCustomizedScanMode, with a scan
        /// type in front. Both values are single-precision floats, so 0.625 is passed exactly while
        /// 0.1 is rounded to the nearest float.
        /// </summary>
        [DllImport(Libraries.Bluetooth, EntryPoint = "bt_adapter_le_set_customized_scan_mode_with_scan_type")]
        public static extern int BtAdapterLeSetCustomizedScanModeWithType(bt_le_scan_type_e scan_type, float scan_interval, float scan_window);

        [DllImport(Libraries.Bluetooth, EntryPoint = "bt_adapter_le_set_customized_scan_mode")]
        public static extern int BtAdapterLeSetCustomizedScanMode(float scan_interval, float scan_window);

        /// <summary>
        /// advertiserHandle is an opaque native handle passed through unchanged; this layer does
        /// not create or release it.
        /// </summary>
        [DllImport(Libraries.Bluetooth, EntryPoint = "bt_adapter_le_set_customized_advertising_interval")]
        public static extern int BtAdapterLeSetCustomizedAdvertisingInterval(IntPtr advertiserHandle, float interval_min, float interval_max);

        /// <summary>
        /// Fills sdb with an opaque database handle. That handle is the first argument of the add,
        /// update, delete and get-all DB imports below and is released through BtHeadlessCloseDB.
        /// Calls using it belong between the open and the close.
        /// </summary>
        [DllImport(Libraries.Bluetooth, EntryPoint = "bt_headless_open_db")]
        internal static extern int BtHeadlessOpenDB(ref IntPtr sdb);

        /// <summary>
        /// The handle is taken by reference, which lets the native side write back into the
        /// caller's variable. Pass the variable that BtHeadlessOpenDB filled, not a copy of it.
        /// </summary>
        [DllImport(Libraries.Bluetooth, EntryPoint = "bt_mobileheadless_close_db")]
        internal static extern int BtHeadlessCloseDB(ref IntPtr sdb);

        /// <summary>
        /// The mobile variant takes only an address, while BtAddHeadlessDeviceInDB also takes a
        /// device type string. Both strings are copied for the call only.
        /// </summary>
        [DllImport(Libraries.Bluetooth, EntryPoint = "bt_bluetooth_add_headless_mobile_in_DB")]
        internal static extern int BtAddHeadlessMobileInDB(IntPtr db, string remote_address);

        [DllImport(Libraries.Bluetooth, EntryPoint = "bt_bluetooth_add_headless_device_in_DB")]
        internal static extern int BtAddHeadlessDeviceInDB(IntPtr db, string remote_address, string dev_type);

        /// <summary>
        /// The add and update permission imports share one signature: handle, address, type string
        /// and a permission flag sent as a 4-byte bool.
        /// </summary>
        [DllImport(Libraries.Bluetooth, EntryPoint = "bt_add_headless_device_with_permission_in_DB")]
        internal static extern int BtAddHeadlessDeviceWithPermissionInDB(IntPtr sdb1, string remoteAddress, string devType, bool bPermission);

        [DllImport(Libraries.Bluetooth, EntryPoint = "bt_update_headless_device_permission_in_DB")]
        internal static extern int BtUpdateHeadlessDevicePermissionInDB(IntPtr sdb1, string remoteAddress, string devType, bool bPermission);

        [DllImport(Libraries.Bluetooth, EntryPoint = "bt_bluetooth_delete_headless_mobile_in_DB")]
        internal static extern int BtDeleteHeadlessMobileInDB(IntPtr db, string remoteAddress);

        /// <summary>
        /// The get-all imports share one shape: a handle goes in and a native pointer comes out
        /// through ref. Starting the variable at IntPtr.Zero means a failed call that writes
        /// nothing leaves an obviously empty result.
        /// </summary>
        [DllImport(Libraries.Bluetooth, EntryPoint = "bt_bluetooth_get_all_headless_mobile_in_DB")]
        public static extern int BtGetAllHeadlessMobileInDB(IntPtr db, ref IntPtr devList);

        [DllImport(Libraries.Bluetooth, EntryPoint = "bt_bluetooth_get_all_headless_device_in_DB_by_Address")]
        public static extern int BtGetAllHeadlessDeviceInDBByAddress(IntPtr sdb1, ref IntPtr addressList);

        [DllImport(Libraries.Bluetooth, EntryPoint = "bt_bluetooth_get_all_headless_device_in_DB")]
        public static extern int BtGetAllHeadlessDeviceInDB(IntPtr db, ref IntPtr devList);

        [DllImport(Libraries.Bluetooth, EntryPoint = "bt_bluetooth_delete_all_headless_mobile_in_DB")]
        internal static extern int BtDeleteAllHeadlessMobileInDB(IntPtr db);

        /// <summary>
        /// The structure is taken by reference, so the native release sees the caller's own
        /// instance rather than a marshaled temporary. Do not use a structure again after releasing
        /// it.
        /// </summary>
        [DllImport(Libraries.Bluetooth, EntryPoint = "bt_adapter_free_headless_device_info")]
        public static extern int BtFreeHeadlessDeviceInfo(ref bt_adapter_headless_dev_info_s device_info);

        /// <summary>
        /// Accept and reject share one signature. service_id is an int here, while
        /// AuthEventWithServiceIdCallback reports a ProfileServiceId, so callers cast the enum
        /// value when replying.
        /// </summary>
        [DllImport(Libraries.Bluetooth, EntryPoint = "bt_device_accept_authorization")]
        public static extern int BtDeviceAcceptAuth(string device_address, int service_id);

        [DllImport(Libraries.Bluetooth, EntryPoint = "bt_device_reject_authorization")]
        public static extern int BtDeviceRejectAuth(string device_address, int service_id);

        /// <summary>
        /// A ref bool is marshaled as a 4-byte integer in both directions, so initialize connected
        /// before the call.
        /// </summary>
        [DllImport(Libraries.Bluetooth, EntryPoint = "bt_device_is_a2dp_connected")]
        public static extern int BtDeviceIsA2DPConnected(ref bool connected);

        /// <summary>
        /// Unlike the IntPtr-based callbacks, the marshaler converts remote_address and name into
        /// new managed strings before the delegate runs. Those strings can therefore be kept after
        /// the callback returns.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal delegate void AuthEventWithServiceIdCallback(int result, string remote_address, string name, ProfileServiceId serviceId);

        [DllImport(Libraries.Bluetooth, EntryPoint = "bt_device_set_auth_event_cb")]
        internal static extern int BtDeviceSetAuthEventCb(AuthEventWithServiceIdCallback authReqCb, IntPtr userData);

        [DllImport(Libraries.Bluetooth, EntryPoint = "bt_device_unset_auth_event_cb")]
        internal static extern int BtDeviceUnsetAuthEventCb();

        /// <summary>
        /// Both ids come back as unsigned 16-bit values through ref, so initialize both variables
        /// before the call.
        /// </summary>
        [DllImport(Libraries.Bluetooth, EntryPoint = "bt_device_get_remote_vid_pid")]
        internal static extern int BtDeviceGetRemoteVidPid(string device_address, ref ushort vid, ref ushort pid);

        /// <summary>
        /// The mask comes back as a 32-bit unsigned value through ref, with each bit an independent
        /// flag.
        /// </summary>
        [DllImport(Libraries.Bluetooth, EntryPoint = "bt_device_get_connected_service_mask")]
        internal static extern int BtDeviceGetServiceMask(string remote_address, ref uint service_mask);

        /// <summary>
        /// oobData is passed by value, so the marshaler copies the whole structure into the call
        /// using its declared layout. Any changes native code makes to it are not visible to the
        /// caller.
        /// </summary>
        [DllImport(Libraries.Bluetooth, EntryPoint = "bt_device_create_bond_with_le_oob_data")]
        internal static extern int BTDeviceCreateBondWithLEOOBData(string remoteAddress, BluetoothLeDeviceAddressType addrType,
                                                                BTDeviceLEOOBBondDataStruct oobData);

        /// <summary>
        /// voice_data refers to memory supplied by the native caller for this call only. Copy the
        /// payload, and any buffer that pointer fields inside it refer to, before returning.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal delegate void BtHidAudioDataReceiveCb(ref BtHidVoiceDataStruct voice_data, IntPtr UserData);

        [DllImport(Libraries.Bluetooth, EntryPoint = "bt_hid_set_audio_data_receive_cb")]
        public static extern int BtHidSetAudioDataReceiveCb(BtHidAudioDataReceiveCb callback, IntPtr UserData);

        [DllImport(Libraries.Bluetooth, EntryPoint = "bt_hid_unset_audio_data_receive_cb")]
        public static extern int BtHidUnsetAudioDataReceiveCb();

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal delegate void BtHidMobileRcDataReceiveCb(ref BtHidMobileRcDataStruct mobile_rc_data, IntPtr UserData);

        [DllImport(Libraries.Bluetooth, EntryPoint = "bt_hid_set_mobile_rc_data_receive_cb")]
        public static extern int BtHidSetMobileRcDataReceiveCb(BtHidMobileRcDataReceiveCb callback, IntPtr UserData);

        [DllImport(Libraries.Bluetooth, EntryPoint = "bt_hid_unset_mobile_rc_data_receive_cb")]
        public static extern int BtHidUnsetMobileRcDataReceiveCb();

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal delegate void BtHidNotifyBatteryStatusReceivedCb(ref BtHidBatteryStatusInfoStruct battery_status, IntPtr UserData);

        [DllImport(Libraries.Bluetooth, EntryPoint = "bt_hid_set_battery_status_received_cb")]
        public static extern int BtHidSetBatteryStatusReceiveCb(BtHidNotifyBatteryStatusReceivedCb callback, IntPtr UserData);

        [DllImport(Libraries.Bluetooth, EntryPoint = "bt_hid_unset_battery_status_received_cb")]
        public static extern int BtHidUnsetBatteryStatusReceiveCb();

        /// <summary>
        /// remote_address is a raw pointer and hid_info a reference into native memory, both valid
        /// only during the callback. Convert or copy them there.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal delegate void BtHidSpecificBondedDevInfoCb(IntPtr remote_address, ref HidDeviceInfoStruct hid_info, IntPtr user_data);

        [DllImport(Libraries.Bluetooth, EntryPoint = "bt_hid_set_hid_specific_bonded_dev_info_cb")]
        public static extern int BtHidSetHidSpecificBondedDevInfoCb(BtHidSpecificBondedDevInfoCb callback, IntPtr UserData);

        [DllImport(Libraries.Bluetooth, EntryPoint = "bt_hid_unset_hid_specific_bonded_dev_info_cb")]
        public static extern int BtHidUnsetHidSepcificBondedDevInfoCb();

        [DllImport(Libraries.Bluetooth, EntryPoint = "bt_hid_set_conn_no_latency")]
        public static extern int BtHidSetConnNoLatency(string remote_address, bool no_latency);

        /// <summary>
        /// The bool here is marshaled as a 4-byte integer, like the by-value bool parameters of the
        /// imports.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal delegate void BtHidSmartRcConnectionCb(bool is_smart_rc_connected, ref BtDeviceInfo device_info, IntPtr user_data);

        [DllImport(Libraries.Bluetooth, EntryPoint = "bt_hid_set_smart_rc_connection_cb")]
        public static extern int BtHidSetSmartRcConnectionCb(BtHidSmartRcConnectionCb callback, IntPtr UserData);

        [DllImport(Libraries.Bluetooth, EntryPoint = "bt_hid_unset_smart_rc_connection_cb")]
        public static extern int BtHidUnsetSmartRcConnectionCb();

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal delegate void BtHidSmartRcFwUpdateStatusCb(int result, byte progress, IntPtr user_data);

        [DllImport(Libraries.Bluetooth, EntryPoint = "bt_hid_set_smart_rc_fw_update_status_cb")]
        public static extern int BtHidSetSmartRcFwUpdateStatusCb(BtHidSmartRcFwUpdateStatusCb callback, IntPtr UserData);

        [DllImport(Libraries.Bluetooth, EntryPoint = "bt_hid_unset_smart_rc_fw_update_status_cb")]
        public static extern int BtHidUnsetSmartRcFwUpdateStatusCb();

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal delegate void BtHidSmartRcTputModeCb(ref SmartRcThroughputDataStruct tput_data, IntPtr user_data);

        [DllImport(Libraries.Bluetooth, EntryPoint = "bt_hid_set_smartrc_tput_mode_cb")]
        public static extern int BtHidSetSmartRcTputModeCb(BtHidSmartRcTputModeCb callback, IntPtr UserData);

        [DllImport(Libraries.Bluetooth, EntryPoint = "bt_hid_unset_smartrc_tput_mode_cb")]
        public static extern int BtHidUnsetSmartRcTputModeCb();

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal delegate void BtHidNotifySmartRcSendCmdStatusCb(int result, IntPtr user_data);

        [DllImport(Libraries.Bluetooth, EntryPoint = "bt_hid_set_smart_rc_send_cmd_status_cb")]
        public static extern int BtHidSetSmartRcSendCmdStatusCb(BtHidNotifySmartRcSendCmdStatusCb callback, IntPtr UserData);

        [DllImport(Libraries.Bluetooth, EntryPoint = "bt_hid_unset_smart_rc_send_cmd_status_cb")]
        public static extern int BtHidUnsetSmartRcSendCmdStatusCb();

        /// <summary>
        /// Both the address and the firmware path are copied into native strings for the duration
        /// of the call.
        /// </summary>
        [DllImport(Libraries.Bluetooth, EntryPoint = "bt_hid_update_smart_rc_fw")]
        public static extern int BtHidUpdateSmartRcFw(string remote_address, string path);

        [DllImport(Libraries.Bluetooth, EntryPoint = "bt_hid_get_smart_rc_fw_version")]
        public static extern int BtHidGetSmartRcFwVersion(string remote_address, ref int version);

        [DllImport(Libraries.Bluetooth, EntryPoint = "bt_hid_get_smart_rc_device_type")]
        public static extern int BtHidGetSmartRcDeviceType(out HidDeviceTypeEnum device_type);

        [DllImport(Libraries.Bluetooth, EntryPoint = "bt_hid_rc_stop_sending_voice")]
        public static extern int BtHidRcStopSendingVoice(string remote_address);

        [DllImport(Libraries.Bluetooth, EntryPoint = "bt_hid_rc_extend_sending_voice")]
        public static extern int BtHidRcExtendSendingVoice(string remote_address);

        [DllImport(Libraries.Bluetooth, EntryPoint = "bt_hid_rc_start_sending_voice")]
        public static extern int BtHidRcStartSendingVoice(string remote_address);

        /// <summary>
        /// length is a signed 16-bit value, so one call can describe at most 32767 bytes. Casting
        /// 40000 to short yields -25536, so larger payloads cannot be sent with a single call.
        /// </summary>
        [DllImport(Libraries.Bluetooth, EntryPoint = "bt_hid_send_rc_command")]
        public static extern int BtHidSendRcCommand(string remote_address, byte[] data, short length);

        /// <summary>
        /// With the default ANSI charset, each char is marshaled as a single byte rather than as
        /// UTF-16. Both arguments should therefore be values that fit in one byte, such as
        /// (char)0x01.
        /// </summary>
        [DllImport(Libraries.Bluetooth, EntryPoint = "bt_hid_send_device_command")]
        public static extern int BtHidSendDeviceCommand(string remote_address, char device_type, char device_cmd);

        [DllImport(Libraries.Bluetooth, EntryPoint = "bt_hid_get_smart_remote_conn_status")]
        public static extern int BtHidGetSmartRemoteConnStatus(ref bool is_connected);

        [DllImport(Libraries.Bluetooth, EntryPoint = "bt_hid_get_smart_rc_battery_status")]
        public static extern int BtHidGetSmartRcBatteryStatus(ref int status);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal delegate void BtHidMbrReturnReceiveCb(ref BtHidMbrReturnStruct mbr_return, IntPtr user_data);

        [DllImport(Libraries.Bluetooth, EntryPoint = "bt_hid_set_mbr_return_receive_cb")]
        public static extern int BtHidSetMbrReturnReceiveCb(BtHidMbrReturnReceiveCb callback, IntPtr UserData);

        [DllImport(Libraries.Bluetooth, EntryPoint = "bt_hid_unset_mbr_return_receive_cb")]
        public static extern int BtHidUnsetMbrReturnReceiveCb();

        /// <summary>
        /// Command and data imports take the length as an unsigned 16-bit value, at most 65535.
        /// Keep it no greater than data.Length, because the array arrives natively as a bare
        /// pointer.
        /// </summary>
        [DllImport(Libraries.Bluetooth, EntryPoint = "bt_hid_send_mbr_command")]
        public static extern int BtHidSendMbrCommand(string remote_address, byte[] data, ushort len);

        [DllImport(Libraries.Bluetooth, EntryPoint = "bt_hid_send_mbr_data")]
        public static extern int BtHidSendMbrData(string remote_address, byte[] data, ushort len);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal delegate void BtHidSensorDataReceiveCb(ref SmartRcSensorDataStruct sensor_data, IntPtr user_data);

        [DllImport(Libraries.Bluetooth, EntryPoint = "bt_hid_set_sensor_data_receive_cb")]
        public static extern int BtHidSetSensorDataReceiveCb(BtHidSensorDataReceiveCb callback, IntPtr UserData);

        [DllImport(Libraries.Bluetooth, EntryPoint = "bt_hid_unset_sensor_data_receive_cb")]
        public static extern int BtHidUnsetSensorDataReceiveCb();

        [DllImport(Libraries.Bluetooth, EntryPoint = "bt_hid_send_haptic_command")]
        public static extern int BtHidSendHapticCommand(byte data, bool force, int voltages);

        /// <summary>
        /// The haptic, mobile string and MBR send imports follow the same address, buffer and
        /// ushort length pattern.
        /// </summary>
        [DllImport(Libraries.Bluetooth, EntryPoint = "bt_hid_send_haptic_data")]
        public static extern int BtHidSendHapticData(string remote_address, byte[] data, ushort length);

        [DllImport(Libraries.Bluetooth, EntryPoint = "bt_hid_set_calibration_mode")]
        public static extern int BtHidSetCalibrationMode(bool enable, int mode);

        [DllImport(Libraries.Bluetooth, EntryPoint = "bt_hid_send_mobile_rc_string_data")]
        public static extern int BtHidSendMobileRcStringData(string remote_address, byte[] data, ushort length);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal delegate void BtHidFarFieldVoiceDataRecieveCb(ref BTHidFarFieldVoiceDataStruct voice_data, IntPtr UserData);

        [DllImport(Libraries.Bluetooth, EntryPoint = "bt_hid_set_far_field_voice_data_receive_cb")]
        public static extern int BtHidSetFarFieldVoiceDataReceiveCb(BtHidFarFieldVoiceDataRecieveCb callback, IntPtr UserData);

        [DllImport(Libraries.Bluetooth, EntryPoint = "bt_hid_unset_far_field_voice_data_receive_cb")]
        public static extern int BtHidUnsetFarFieldVoiceDataReceiveCb();

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal delegate void BtHidBleVoiceInfoRecieveCb(ref BTHidBleVoiceInfoStruct voice_info, IntPtr UserData);

        [DllImport(Libraries.Bluetooth, EntryPoint = "bt_hid_set_ble_voice_info_receive_cb")]
        public static extern int BtHidSetBleVoiceInfoReceiveCb(BtHidBleVoiceInfoRecieveCb callback, IntPtr UserData);

        [DllImport(Libraries.Bluetooth, EntryPoint = "bt_hid_unset_ble_voice_info_receive_cb")]
        public static extern int BtHidUnsetBleVoiceInfoReceiveCb();

        /// <summary>
        /// connected arrives as a 4-byte integer converted to bool. remoteAddress is a raw pointer
        /// to be read inside the callback.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal delegate void A2DPSinkConnectionStateChangedCallback(int result, bool connected, IntPtr remoteAddress, IntPtr user_data);

        /// <summary>
        /// audioInfo is a raw pointer supplied with the state change and should be read before the
        /// callback returns.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal delegate void A2DPSinkAudioStateChangedCallback(A2DPSinkAudioState audioState, IntPtr remoteAddress,
                                                                IntPtr audioInfo, IntPtr user_data);

        [DllImport(Libraries.Bluetooth, EntryPoint = "bt_a2dp_sink_set_conn_state_changed_cb")]
        internal static extern int SetA2DPSinkConnectionStateChangedCallback(A2DPSinkConnectionStateChangedCallback A2DPConnStateChnagedCb, IntPtr userData);

        [DllImport(Libraries.Bluetooth, EntryPoint = "bt_a2dp_sink_unset_connection_state_changed_cb")]
        internal static extern int UnsetA2DPSinkConnectionStateChangedCallback();

        [DllImport(Libraries.Bluetooth, EntryPoint = "bt_a2dp_sink_set_audio_state_changed_cb")]
        internal static extern int SetA2DPSinkAudioStateChangedCallback(A2DPSinkAudioStateChangedCallback A2DPAudioStateChnagedCb, IntPtr userData);

        [DllImport(Libraries.Bluetooth, EntryPoint = "bt_a2dp_sink_unset_audio_state_changed_cb")]
        internal static extern int UnsetA2DPSinkAudioStateChangedCallback();

        /// <summary>
        /// Native code writes a pointer into audio_info. Hand that same pointer to
        /// BtA2DPSinkFreeAudioInfo once, after reading it.
        /// </summary>
        [DllImport(Libraries.Bluetooth, EntryPoint = "bt_a2dp_sink_get_audio_info")]
        internal static extern int BtA2DPSinkGetAudioInfo(string remote_address, ref IntPtr audio_info);

        /// <summary>
        /// Takes the pointer by value, so the caller's variable still holds the old address
        /// afterward. Set it to IntPtr.Zero so it is not released or read a second time.
        /// </summary>
        [DllImport(Libraries.Bluetooth, EntryPoint = "bt_a2dp_sink_free_audio_info")]
        internal static extern int BtA2DPSinkFreeAudioInfo(IntPtr audio_info);

        [DllImport(Libraries.Bluetooth, EntryPoint = "bt_audio_initialize")]
        internal static extern int BtAudioInitialize();

        [DllImport(Libraries.Bluetooth, EntryPoint = "bt_audio_select_role")]
        internal static extern int BtAudioSelectRole(BTAudioRoleType eBTAudioRoleType);

        [DllImport(Libraries.Bluetooth, EntryPoint = "bt_audio_select_stream")]
        internal static extern int BtAudioSelectStream(BTAudioStreamType eBTAudioStreamType);

        [DllImport(Libraries.Bluetooth, EntryPoint = "bt_audio_src_profile_init")]
        internal static extern int BtAudioSrcProfileInit(string serviceName, string providerName);

        [DllImport(Libraries.Bluetooth, EntryPoint = "bt_audio_start_streaming")]
        internal static extern int BtAudioStartStreaming();

        [DllImport(Libraries.Bluetooth, EntryPoint = "bt_audio_stop_streaming")]
        internal static extern int BtAudioStopStreaming();

        /// <summary>
        /// Two separate counters come back through ref, and both variables need initializing before
        /// the call.
        /// </summary>
        [DllImport(Libraries.Bluetooth, EntryPoint = "bt_audio_read_audio_drop_count")]
        internal static extern int BtAudioReadAudioDropCount(ref uint hrtimer, ref uint quota);

        /// <summary>
        /// audioData refers to native memory for the callback's duration only, so copy any sample
        /// data out before returning.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal delegate void AudioDataReceiveCallback(ref A2DPAudioDataStruct audioData, IntPtr user_data);

        [DllImport(Libraries.Bluetooth, EntryPoint = "bt_audio_set_audio_data_receive_cb")]
        internal static extern int SetAudioDataReceiveCallback(AudioDataReceiveCallback AudioDataReceiveCb, IntPtr userData);

        [DllImport(Libraries.Bluetooth, EntryPoint = "bt_audio_unset_audio_data_receive_cb")]
        internal static extern int UnsetAudioDataReceiveCallback();

        /// <summary>
        /// Fills the caller's structure through ref. Pass that same structure to
        /// BtAudioFreeConnectedInfo after reading it.
        /// </summary>
        [DllImport(Libraries.Bluetooth, EntryPoint = "bt_audio_get_connected_info")]
        internal static extern int BtAudioGetConnectedInfo(bt_audio_type_e type, ref BTAudioConnectInfoStruct device_info);

        /// <summary>
        /// Takes the structure by value, so native code receives a copy whose pointer fields hold
        /// the same addresses as the caller's instance. Treat those fields as released afterward.
        /// </summary>
        [DllImport(Libraries.Bluetooth, EntryPoint = "bt_audio_free_connected_info")]
        internal static extern int BtAudioFreeConnectedInfo(BTAudioConnectInfoStruct device_info);

        [DllImport(Libraries.Bluetooth, EntryPoint = "bt_ag_is_sco_opened")]
        internal static extern int BtAudioisScoOpened(ref bool opened);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal delegate void BtAudioScoStateChangedCb(int result, bool opened, IntPtr user_data);

        [DllImport(Libraries.Bluetooth, EntryPoint = "bt_ag_set_sco_state_changed_cb")]
        internal static extern int BtAudioSetScoStateChangedCb(BtAudioScoStateChangedCb callback, IntPtr userData);

        [DllImport(Libraries.Bluetooth, EntryPoint = "bt_ag_unset_sco_state_changed_cb")]
        internal static extern int BtAudioUnsetScoStateChangedCb();

        [DllImport(Libraries.Bluetooth, EntryPoint = "bt_avrcp_target_send_cmd")]
        internal static extern int BtAvrcpTargetSendCmd(DeviceSendAvrcpCmd cmd);

        [DllImport(Libraries.Bluetooth, EntryPoint = "bt_avrcp_set_name")]
        internal static extern int BtAvrcpSetName(string provider_name, string service_name);

        /// <summary>
        /// The track information arrives by value, so its declared managed layout must match the
        /// native one field for field.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal delegate void BtAvrcpCtTrackChangedCb(BtAvrcpCtTrackInfo track_state, int track_id, IntPtr user_data);

        [DllImport(Libraries.Bluetooth, EntryPoint = "bt_avrcp_ct_set_track_changed_cb")]
        internal static extern int BtAvrcpCtSetTrackChangedCb(BtAvrcpCtTrackChangedCb BtAvrcpCtTrackChangedCallback, IntPtr userData);

        [DllImport(Libraries.Bluetooth, EntryPoint = "bt_avrcp_ct_unset_track_changed_cb")]
        internal static extern int BtAvrcpCtUnsetTrackChangedCb();

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal delegate void BtAvrcpCtPlayPosChangedCb(uint player_pos, IntPtr user_data);

        [DllImport(Libraries.Bluetooth, EntryPoint = "bt_avrcp_ct_set_play_pos_changed_cb")]
        internal static extern int BtAvrcpCtSetPlayPosChangedCb(BtAvrcpCtPlayPosChangedCb BtAvrcpCtPlayPosChangedCallback, IntPtr userData);

        [DllImport(Libraries.Bluetooth, EntryPoint = "bt_avrcp_ct_unset_play_pos_changed_cb")]
        internal static extern int BtAvrcpCtUnsetPlayPosChangedCb();

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal delegate void BtAvrcpCtPlayStatusChangedCb(bt_avrcp_player_state_e player_status, IntPtr user_data);

        [DllImport(Libraries.Bluetooth, EntryPoint = "bt_avrcp_ct_set_play_status_changed_cb")]
        internal static extern int BtAvrcpCtSetPlayStatusChangedCb(BtAvrcpCtPlayStatusChangedCb BtAvrcpCtPlayStatusChangedCallback,
                                                                  IntPtr userData);

        [DllImport(Libraries.Bluetooth, EntryPoint = "bt_avrcp_ct_unset_play_status_changed_cb")]
        internal static extern int BtAvrcpCtUnsetPlayStatusChangedCb();

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal delegate void BtAvrcpVolumeChangedCallback(ushort volume, IntPtr user_data);

        [DllImport(Libraries.Bluetooth, EntryPoint = "bt_avrcp_set_volume_changed_cb")]
        internal static extern int BtAvrcpSetVolumeChangedCb(BtAvrcpVolumeChangedCallback callback, IntPtr userData);

        [DllImport(Libraries.Bluetooth, EntryPoint = "bt_avrcp_unset_volume_changed_cb")]
        internal static extern int BtAvrcpUnsetVolumeChangedCb();

        /// <summary>
        /// key_event is a reference into native memory, so copy the fields needed before returning.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal delegate void BtAvrcpKeyEventReceivedCallback(ref BtAvrcpKeyEvent key_event, IntPtr user_data);

        [DllImport(Libraries.Bluetooth, EntryPoint = "bt_avrcp_set_key_event_received_cb")]
        internal static extern int BtAvrcpSetKeyEventReceivedCallback(BtAvrcpKeyEventReceivedCallback callback, IntPtr userData);

        [DllImport(Libraries.Bluetooth, EntryPoint = "bt_avrcp_unset_key_event_received_cb")]
        internal static extern int BtAvrcpUnsetKeyEventReceivedCallback();

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal delegate void BtAvrcpMuteStatusChangedCallback(bool mute_status, IntPtr user_data);

        [DllImport(Libraries.Bluetooth, EntryPoint = "bt_avrcp_set_mute_state_changed_cb")]
        internal static extern int BtAvrcpSetMuteStateChangedCallback(BtAvrcpMuteStatusChangedCallback callback, IntPtr userData);

        [DllImport(Libraries.Bluetooth, EntryPoint = "bt_avrcp_unset_mute_state_changed_cb")]
        internal static extern int BtAvrcpUnsetMuteStateChangedCallback();

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal delegate void BtAvrcpRemoteFeaturesCallback(BtAvrcpRemoteFeatures avrcp_remote_features, IntPtr user_data);

        [DllImport(Libraries.Bluetooth, EntryPoint = "bt_avrcp_set_remote_features_cb")]
        internal static extern int BtAvrcpSetRemoteFeaturesCallback(BtAvrcpRemoteFeaturesCallback callback, IntPtr userData);

        [DllImport(Libraries.Bluetooth, EntryPoint = "bt_avrcp_unset_remote_features_cb")]
        internal static extern int BtAvrcpUnsetRemoteFeaturesCallback();

        /// <summary>
        /// The media information arrives by value; as with the track callback, the managed layout
        /// must mirror the native struct.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal delegate void BtAvrcpCtGetMediaInfoCallback(BtAvrcpCtMediaInfo media_info, IntPtr user_data);

        [DllImport(Libraries.Bluetooth, EntryPoint = "bt_avrcp_ct_set_get_media_info_cb")]
        internal static extern int BtAvrcpCtSetGetMediaInfoCallback(BtAvrcpCtGetMediaInfoCallback callback, IntPtr userData);

        [DllImport(Libraries.Bluetooth, EntryPoint = "bt_avrcp_ct_unset_get_media_info_cb")]
        internal static extern int BtAvrcpCtUnsetGetMediaInfoCallback();

        /// <summary>
        /// Volume is an int here, but the notify and mute imports below take a ushort, so values
        /// move between the two types with casts.
        /// </summary>
        [DllImport(Libraries.Bluetooth, EntryPoint = "bt_avrcp_ct_set_abs_volume")]
        internal static extern int BtAvrcpCtSetAbsVolume(int volume);

        [DllImport(Libraries.Bluetooth, EntryPoint = "bt_avrcp_notify_absolute_volume")]
        internal static extern int BtAvrcpNotifyAbsoluteVolume(ushort volume);

        [DllImport(Libraries.Bluetooth, EntryPoint = "bt_avrcp_notify_absolute_volume_for_ss")]
        internal static extern int BtAvrcpCtSetAbsVolumeForSS(ushort volume);

        [DllImport(Libraries.Bluetooth, EntryPoint = "bt_avrcp_ct_set_mute_for_ss")]
        internal static extern int BtAvrcpCtSetMuteForSS(AvrcpMuteStatus mute, ushort volume);

        /// <summary>
        /// This callback carries no payload beyond user_data; its invocation itself is the
        /// notification.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal delegate void BtAvrcpVolumeNotifiedCallback(IntPtr user_data);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal delegate void BtAvrcpCtVolumeChangedCallback(ushort volume, IntPtr user_data);

        [DllImport(Libraries.Bluetooth, EntryPoint = "bt_avrcp_ct_set_volume_changed_cb")]
        internal static extern int BtAvrcpCtSetVolumeChangedCb(BtAvrcpCtVolumeChangedCallback callback, IntPtr user_data);

        [DllImport(Libraries.Bluetooth, EntryPoint = "bt_avrcp_ct_unset_volume_changed_cb")]
        internal static extern int BtAvrcpCtUnsetVolumeChangedCb();

        /// <summary>
        /// Native code writes a feature pointer through ref. Release it with
        /// BtAvrcpFreeAudioRemoteFeatures once it has been read.
        /// </summary>
        [DllImport(Libraries.Bluetooth, EntryPoint = "bt_avrcp_get_remote_features")]
        internal static extern int BtAvrcpGetRemoteFeatures(string remote_address, ref IntPtr avrcp_remote_feature);

        /// <summary>
        /// Takes the pointer by value, so clear the caller's variable afterward so the pointer is
        /// not released twice.
        /// </summary>
        [DllImport(Libraries.Bluetooth, EntryPoint = "bt_avrcp_free_audio_remote_features")]
        internal static extern int BtAvrcpFreeAudioRemoteFeatures(IntPtr avrcp_remote_feature);

        [DllImport(Libraries.Bluetooth, EntryPoint = "bt_avrcp_set_volume_notify_cb")]
        internal static extern int BtAvrcpSetVolumeNotifyCb(BtAvrcpVolumeNotifiedCallback callback, IntPtr user_data);

        [DllImport(Libraries.Bluetooth, EntryPoint = "bt_avrcp_unset_volume_notify_cb")]
        internal static extern int BtAvrcpUnsetVolumeNotifyCb();

        [DllImport(Libraries.Bluetooth, EntryPoint = "bt_sync3d_init")]
        internal static extern int BtSync3dInit();

        [DllImport(Libraries.Bluetooth, EntryPoint = "bt_sync3d_deinit")]
        internal static extern int BtSync3dDeinit();

        [DllImport(Libraries.Bluetooth, EntryPoint = "bt_sync3d_broadcast_on_off")]
        internal static extern int BtSync3dBroadcastOnOff(bool on_off);

        /// <summary>
        /// associated_notified_info is a raw pointer whose contents must be read during the
        /// callback.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal delegate void BtSync3dAssociationNotifiedCb(
            IntPtr associated_notified_info, IntPtr user_data);

        [DllImport(Libraries.Bluetooth, EntryPoint = "bt_sync3d_set_association_notified_cb")]
        internal static extern int BtSync3dSetAssociationNotifiedCb(
            BtSync3dAssociationNotifiedCb callback, IntPtr user_data);

        [DllImport(Libraries.Bluetooth, EntryPoint = "bt_sync3d_unset_association_notified_cb")]
        internal static extern int BtSync3dUnsetAssociationNotifiedCb();

        /// <summary>
        /// frame_period_info is a raw pointer delivered together with the event type and is valid
        /// for the callback only.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal delegate void BtSync3dEventCb(IntPtr frame_period_info,
            Sync3dEventType event_type, IntPtr user_data);

        [DllImport(Libraries.Bluetooth, EntryPoint = "bt_sync3d_set_event_received_cb")]
        internal static extern int BtSync3dSetEventReceivedCb(
            BtSync3dEventCb callback, IntPtr user_data);

        [DllImport(Libraries.Bluetooth, EntryPoint = "bt_sync3d_unset_event_received_cb")]
        internal static extern int BtSync3dUnsetEventReceivedCb();

        /// <summary>
        /// Duty and delay are signed 16-bit values, so each lies in -32768 to 32767 and
        /// out-of-range ints wrap when cast.
        /// </summary>
        [DllImport(Libraries.Bluetooth, EntryPoint = "bt_sync3d_set_duty_for_broadcast")]
        internal static extern int BtSync3dSetDutyForBroadcast(short duty);

        [DllImport(Libraries.Bluetooth, EntryPoint = "bt_sync3d_set_delay_for_broadcast")]
        internal static extern int BtSync3dSetDelayForBroadcast(short delay);

        /// <summary>
        /// The mode is passed as an enum integer, and the address string is copied for this call
        /// only.
        /// </summary>
        [DllImport(Libraries.Bluetooth, EntryPoint = "bt_sync3d_set_dtv_mode")]
        internal static extern int BtSync3dSetDtvMode(Sync3dDtvMode mode, string master_bd_address);

        [DllImport(Libraries.Bluetooth, EntryPoint = "bt_sync3d_set_pairing_mode")]
        internal static extern int BtSync3dSetPairingMode(bool on_off);

        [DllImport(Libraries.Bluetooth, EntryPoint = "bt_sync3d_set_view_type")]
        internal static extern int BtSync3dSetViewType(Sync3dViewType view_type);

        [DllImport(Libraries.Bluetooth, EntryPoint = "bt_sync3d_set_dual_audio_mode")]
        internal static extern int BtSync3dSetDualAudioMode(bool on_off);

        /// <summary>
        /// Native code writes a pointer into sync_period. Start the variable at IntPtr.Zero and
        /// check the result before reading through it.
        /// </summary>
        [DllImport(Libraries.Bluetooth, EntryPoint = "bt_sync3d_get_sync_period")]
        internal static extern int BtSync3dGetSyncPeriod(ref IntPtr sync_period);

        /// <summary>
        /// rssi is a signed 16-bit value, so negative signal strengths can be passed directly.
        /// </summary>
        [DllImport(Libraries.Bluetooth, EntryPoint = "bt_sync3d_set_rssi_for_proximity_pairing")]
        internal static extern int BtSync3dSetRssiForProximityPairing(short rssi);

        [DllImport(Libraries.Bluetooth, EntryPoint = "bt_sync3d_set_vsync_detect")]
        internal static extern int BtSync3dSetVsyncDetect(bool on_off);

        /// <summary>
        /// The uuid string goes in, and an integer descriptor comes back through out once the call
        /// returns.
        /// </summary>
        [DllImport(Libraries.Bluetooth, EntryPoint = "bt_socket_create_secure_rfcomm")]
        internal static extern int BtSocketCreateSecureRfcomm(string uuid, out int socket_fd);

        [DllImport(Libraries.Bluetooth, EntryPoint = "bt_dut_set_configure_mode")]
        internal static extern int BtDutSetConfigureMode(bool mode);

        [DllImport(Libraries.Bluetooth, EntryPoint = "bt_dut_wakeup_test")]
        internal static extern int BtDutWakeupTest();

        /// <summary>
        /// Channel and power are unsigned 16-bit values passed with the mode enum; the receive
        /// variant takes no power.
        /// </summary>
        [DllImport(Libraries.Bluetooth, EntryPoint = "bt_dut_tx_send_command")]
        internal static extern int BtDutTxSendCommand(DutModeEnum mode, ushort channel, ushort power);

        [DllImport(Libraries.Bluetooth, EntryPoint = "bt_dut_rx_send_command")]
        internal static extern int BtDutRxSendCommand(DutModeEnum mode, ushort channel);
    }

    /// <summary>
    /// GLib main-loop entry point used to schedule managed work.
    /// </summary>
    internal static class Glib
    {
        /// <summary>
        /// The bool return is marshaled as a 4-byte integer, matching the int in the C prototype
        /// beside it. Under GLib's idle semantics, returning true keeps the source scheduled and
        /// returning false removes it.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal delegate bool GSourceFunc(IntPtr userData); // int (*GSourceFunc) (gpointer data);

        /// <summary>
        /// Adds d as an idle source on the default main context and returns its GLib source id. The
        /// delegate must stay referenced until it has returned false, since GLib may call it on any
        /// later iteration of the loop.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("libglib-2.0.so.0", EntryPoint = "g_idle_add", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern uint IdleAdd(GSourceFunc d, IntPtr data);
    }

   /// <summary>
   /// C runtime allocator access for memory that native code hands to managed callers.
   /// </summary>
   internal static class Libc
    {
        /// <summary>
        /// Releases a block with the C runtime's free. Pass only pointers that came from the C
        /// allocator and whose ownership the caller holds, and each such pointer only once; freeing
        /// twice, or freeing memory the library still uses, corrupts the native heap.
        /// </summary>
        [DllImport(Libraries.Libc, EntryPoint = "free", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int Free(IntPtr ptr);
    }
}
