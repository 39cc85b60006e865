/*
 * Declares P/Invoke bindings into the TV network C library for connection checks, Wi-Fi, DNS, NTP,
 * wake-on-LAN filtering and soft-AP tethering. Asynchronous checks share one pattern: a Set method
 * hands native code a cdecl delegate plus a userData pointer and returns an int status at once,
 * native code later invokes the delegate, and a matching Unset method clears the registration. The
 * marshaller gives native code only a thunk, so the managed delegate must stay referenced, for
 * example in a field, until the callback has run or Unset has been called; otherwise the garbage
 * collector can reclaim it while native code still holds the pointer. Synchronous calls return
 * their results through ref ints, ref bools, a raw int pointer and out strings.
 */
using System;
using System.Runtime.InteropServices;
using Tizen.Network.Connection;
using Tizen.Network.WiFi;
using Tizen.TV.Network.TVConnection;

#pragma warning disable 1591

internal static partial class Interop
{
    internal static partial class Vdcapi
    {
        #region Connections
        #region int connection_set_network_monitor_cb(connection_h connection, connection_network_availability_type_e state, connection_network_availability_cb callback, void* userData);
        /// <summary>
        /// Binds connection_set_network_monitor_cb under a managed name. Because the handle is a
        /// SafeConnectionHandle, the marshaller passes its raw pointer and holds a reference on it
        /// for the length of the call, so the handle cannot be released mid-call.
        /// </summary>
        [DllImport(Libraries.VDCapi, EntryPoint = "connection_set_network_monitor_cb", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int SetClientRegistrationStateChangedCallback(SafeConnectionHandle handle, ClientRegistrationStateChangedCallback ClientRegistrationStateChnagedCb, IntPtr userData);

        /// <summary>
        /// Invoked from native code with a result code and an eventData pointer. eventData arrives
        /// as raw native memory, so its contents can be read only through Marshal methods. userData
        /// is an opaque pointer, so a GCHandle converted with GCHandle.ToIntPtr, or IntPtr.Zero,
        /// can be routed through it.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal delegate void ClientRegistrationStateChangedCallback(int result, IntPtr eventData, IntPtr userData);

        #endregion

        #region int connection_unset_network_monitor_cb(connection_h connection);
        /// <summary>
        /// Takes only the connection handle and clears the monitor registration. Call it before
        /// dropping the last reference to the delegate that was registered.
        /// </summary>
        [DllImport(Libraries.VDCapi, EntryPoint = "connection_unset_network_monitor_cb", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int UnsetClientRegistrationStateChangedCallback(SafeConnectionHandle handle);
        #endregion

        #region int connection_default_dns_lookup_async(connection_h connection, connection_async_lookup_cb callback, void* userData);
        /// <summary>
        /// Starts an asynchronous default-DNS lookup. Unlike most callbacks here, its callback
        /// reports two ints, an error and a result, besides the user data.
        /// </summary>
        [DllImport(Libraries.VDCapi, EntryPoint = "connection_default_dns_lookup_async", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int SetDNSLookupStateChangedCallback(SafeConnectionHandle handle, DNSLookupStateChangedCallback DNSLookupStateChnagedCb, IntPtr userData);

        /// <summary>
        /// Both ints come straight from native code; the managed side gives them no meaning of its
        /// own. Keep the delegate alive until the callback runs.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal delegate void DNSLookupStateChangedCallback(int error, int result, IntPtr userData);

        #endregion

        #region int connection_unset_async_cb(connection_h connection);
        /// <summary>
        /// Binds connection_unset_async_cb. UnsetIsOnlineAsyncStateChangedCallback and
        /// UnsetIsOnlineIPV6AsyncStateChangedCallback bind the same entry point with the same
        /// signature, so any of the three makes the identical native call.
        /// </summary>
        [DllImport(Libraries.VDCapi, EntryPoint = "connection_unset_async_cb", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int UnsetDNSLookupStateChangedCallback(SafeConnectionHandle handle);
        #endregion

        #region int connection_get_is_online_async(connection_h connection, connection_async_is_online_cb callback, void* userData);
        /// <summary>
        /// The IPv4 counterpart of SetIsOnlineIPV6AsyncStateChangedCallback. It returns a status
        /// immediately, and the online result arrives later through the delegate.
        /// </summary>
        [DllImport(Libraries.VDCapi, EntryPoint = "connection_get_is_online_async", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int SetIsOnlineAsyncStateChangedCallback(SafeConnectionHandle handle, IsOnlineAsyncStateChangedCallback IsOnlineAsyncStateChnagedCb, IntPtr userData);

        /// <summary>
        /// Receives a single int result plus the user-data pointer given at registration.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal delegate void IsOnlineAsyncStateChangedCallback(int result, IntPtr userData);

        #endregion

        #region int connection_unset_async_cb(connection_h connection);
        /// <summary>
        /// Calls the same native connection_unset_async_cb as UnsetDNSLookupStateChangedCallback.
        /// </summary>
        [DllImport(Libraries.VDCapi, EntryPoint = "connection_unset_async_cb", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int UnsetIsOnlineAsyncStateChangedCallback(SafeConnectionHandle handle);
        #endregion

        #region int connection_get_is_online_ipv6_async(connection_h connection, connection_async_is_online_cb callback, void* userData);
        /// <summary>
        /// Same shape as the IPv4 online check but bound to connection_get_is_online_ipv6_async.
        /// </summary>
        [DllImport(Libraries.VDCapi, EntryPoint = "connection_get_is_online_ipv6_async", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int SetIsOnlineIPV6AsyncStateChangedCallback(SafeConnectionHandle handle, IsOnlineIPV6AsyncStateChangedCallback IsOnlineIPV6AsyncStateChnagedCb, IntPtr userData);

        /// <summary>
        /// Delivers the IPv6 online result as an int.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal delegate void IsOnlineIPV6AsyncStateChangedCallback(int result, IntPtr userData);

        #endregion

        #region int connection_unset_async_cb(connection_h connection);
        /// <summary>
        /// A third managed name for connection_unset_async_cb.
        /// </summary>
        [DllImport(Libraries.VDCapi, EntryPoint = "connection_unset_async_cb", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int UnsetIsOnlineIPV6AsyncStateChangedCallback(SafeConnectionHandle handle);
        #endregion

        #region  int connection_start_tcp_syn_port_scan(connection_h connection, const char* target, int timeout, int port, connection_tcp_syn_check_cb callback, void* userData);
        /// <summary>
        /// target is marshalled as a null-terminated C string that lives only for the length of the
        /// call. timeout and port are passed through as plain ints, and their units and ranges are
        /// defined by the native library.
        /// </summary>
        [DllImport(Libraries.VDCapi, EntryPoint = "connection_start_tcp_syn_port_scan", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int SetTcpSynStateChangedCallback(SafeConnectionHandle handle,
            string target, int timeout, int port, TcpSynStateChangedCallback TcpSynStateChnagedCb, IntPtr userData);

        /// <summary>
        /// Unlike the other callbacks, the second parameter is typed TcpSynUserData rather than
        /// IntPtr, so the marshaller converts the native argument according to that type's
        /// definition before the handler runs.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal delegate void TcpSynStateChangedCallback(int result, TcpSynUserData userData);

        #endregion

        #region int connection_stop_tcp_syn_port_scan(connection_h connection);
        /// <summary>
        /// Despite its managed name, this binds connection_stop_tcp_syn_port_scan, so calling it
        /// stops the scan itself rather than only removing the callback.
        /// </summary>
        [DllImport(Libraries.VDCapi, EntryPoint = "connection_stop_tcp_syn_port_scan", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int UnsetTcpSynStateChangedCallback(SafeConnectionHandle handle);
        #endregion

        #endregion

        #region WiFi
        #region int wifi_get_is_online_async(connection_h connection, connection_async_is_online_cb callback, void* userData);
        /// <summary>
        /// Wi-Fi counterpart of the connection online check, also taking a connection handle and
        /// reporting through an int result.
        /// </summary>
        [DllImport(Libraries.VDCapi, EntryPoint = "wifi_get_is_online_async", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int SetWifiIsOnlineAsyncStateChangedCallback(SafeConnectionHandle handle, WifiIsOnlineAsyncStateChangedCallback WifiIsOnlineAsyncStateChnagedCb, IntPtr userData);

        /// <summary>
        /// Keep this delegate referenced until the result arrives or the matching Unset is called.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal delegate void WifiIsOnlineAsyncStateChangedCallback(int result, IntPtr userData);

        #endregion

        #region int wifi_ap_unset_async_cb(connection_h connection);
        /// <summary>
        /// Binds wifi_ap_unset_async_cb. Six Unset bindings in the Wi-Fi section share this entry
        /// point and signature, so each of them makes the same native call with a connection
        /// handle.
        /// </summary>
        [DllImport(Libraries.VDCapi, EntryPoint = "wifi_ap_unset_async_cb", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int UnsetWifiIsOnlineAsyncStateChangedCallback(SafeConnectionHandle handle);
        #endregion

        #region int wifi_get_is_online_ipv6_async(connection_h connection, connection_async_is_online_cb callback, void* userData);
        /// <summary>
        /// IPv6 form of the Wi-Fi online check, bound to wifi_get_is_online_ipv6_async.
        /// </summary>
        [DllImport(Libraries.VDCapi, EntryPoint = "wifi_get_is_online_ipv6_async", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int SetWifiIsOnlineIPV6AsyncStateChangedCallback(SafeConnectionHandle handle, WifiIsOnlineIPV6AsyncStateChangedCallback WifiIsOnlineIPV6AsyncStateChnagedCb, IntPtr userData);

        /// <summary>
        /// Same callback shape as the IPv4 Wi-Fi check.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal delegate void WifiIsOnlineIPV6AsyncStateChangedCallback(int result, IntPtr userData);

        #endregion

        #region int wifi_ap_unset_async_cb(connection_h connection);
        /// <summary>
        /// Another managed name for wifi_ap_unset_async_cb.
        /// </summary>
        [DllImport(Libraries.VDCapi, EntryPoint = "wifi_ap_unset_async_cb", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int UnsetWifiIsOnlineIPV6AsyncStateChangedCallback(SafeConnectionHandle handle);
        #endregion

        #region int wifi_fast_scan(wifi_scan_finished_cb callback, void* userData);
        /// <summary>
        /// Takes no handle: wifi_fast_scan receives only the callback and user data, while its
        /// Unset counterpart still takes a connection handle.
        /// </summary>
        [DllImport(Libraries.VDCapi, EntryPoint = "wifi_fast_scan", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int SetWifiScanFinishedStateChangedCallback(WifiScanFinishedStateChangedCallback WifiScanFinishedStateChnagedCb, IntPtr userData);

        /// <summary>
        /// Reports only an int error code once the scan finishes.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal delegate void WifiScanFinishedStateChangedCallback(int error, IntPtr userData);

        #endregion

        #region int wifi_ap_unset_async_cb(connection_h connection);
        /// <summary>
        /// Another managed name for wifi_ap_unset_async_cb.
        /// </summary>
        [DllImport(Libraries.VDCapi, EntryPoint = "wifi_ap_unset_async_cb", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int UnsetWifiScanFinishedStateChangedCallback(SafeConnectionHandle handle);
        #endregion

        #region int wifi_ap_check_gateway_async(wifi_manager_ap_h ap, wifi_ap_check_gateway_cb callback, void* userData);
        /// <summary>
        /// Takes a SafeWiFiManagerHandle for an access point rather than a connection handle,
        /// matching the wifi_manager_ap_h parameter in the native signature.
        /// </summary>
        [DllImport(Libraries.VDCapi, EntryPoint = "wifi_ap_check_gateway_async", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int SetWifiAPGatewayAsyncStateChangedCallback(SafeWiFiManagerHandle ap, WifiAPGatewayAsyncStateChangedCallback WifiAPGatewayAsyncStateChnagedCb, IntPtr userData);

        /// <summary>
        /// Receives the gateway-check outcome as an int error code.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal delegate void WifiAPGatewayAsyncStateChangedCallback(int error, IntPtr userData);

        #endregion

        #region int wifi_ap_unset_async_cb(connection_h connection);
        /// <summary>
        /// Another managed name for wifi_ap_unset_async_cb; it takes a connection handle, not the
        /// access-point handle used to start the check.
        /// </summary>
        [DllImport(Libraries.VDCapi, EntryPoint = "wifi_ap_unset_async_cb", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int UnsetWifiAPGatewayAsyncStateChangedCallback(SafeConnectionHandle handle);
        #endregion

        #region int wifi_ap_check_gateway6_async(wifi_manager_ap_h ap, wifi_ap_check_gateway6_cb callback, void* userData);
        /// <summary>
        /// IPv6 gateway check for an access point, bound to wifi_ap_check_gateway6_async with the
        /// same access-point handle type.
        /// </summary>
        [DllImport(Libraries.VDCapi, EntryPoint = "wifi_ap_check_gateway6_async", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int SetWifiAPGateway6AsyncStateChangedCallback(SafeWiFiManagerHandle ap, WifiAPGateway6AsyncStateChangedCallback WifiSingleChannelScanStateChnagedCb, IntPtr userData);

        /// <summary>
        /// Same shape as the IPv4 gateway callback.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal delegate void WifiAPGateway6AsyncStateChangedCallback(int error, IntPtr userData);

        #endregion

        #region int wifi_ap_unset_async_cb(connection_h connection);
        /// <summary>
        /// Another managed name for wifi_ap_unset_async_cb.
        /// </summary>
        [DllImport(Libraries.VDCapi, EntryPoint = "wifi_ap_unset_async_cb", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int UnsetWifiAPGateway6AsyncStateChangedCallback(SafeConnectionHandle handle);
        #endregion

        #region int wifi_single_channel_scan(int frequency, wifi_single_channel_scan_cb callback, void* userData);
        /// <summary>
        /// Takes no handle. frequency is passed through unchanged as an int, so callers must use
        /// the units the native scan expects.
        /// </summary>
        [DllImport(Libraries.VDCapi, EntryPoint = "wifi_single_channel_scan", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int SetWifiSingleChannelScanStateChangedCallback(int frequency, WifiSingleChannelScanStateChangedCallback WifiSingleChannelScanStateChnagedCb, IntPtr userData);

        /// <summary>
        /// The second argument is declared as int rather than IntPtr, so handlers receive it as a
        /// number, not as a pointer.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal delegate void WifiSingleChannelScanStateChangedCallback(int error, int userData);

        #endregion

        #region int wifi_ap_unset_async_cb(connection_h connection);
        /// <summary>
        /// The sixth managed name for wifi_ap_unset_async_cb.
        /// </summary>
        [DllImport(Libraries.VDCapi, EntryPoint = "wifi_ap_unset_async_cb", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int UnsetWifiSingleChannelScanStateChangedCallback(SafeConnectionHandle handle);
        #endregion

        #endregion

        #region int connection_profile_check_gateway_async(connection_h connection, connection_async_check_gateway_cb callback, void* userData);
        /// <summary>
        /// Starts an asynchronous IPv4 gateway check on the connection's profile and reports an int
        /// result to the delegate.
        /// </summary>
        [DllImport(Libraries.VDCapi, EntryPoint = "connection_profile_check_gateway_async", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int SetConnProfileCheckGatewayStateChangedCallback(SafeConnectionHandle handle, ConnProfileCheckGatewayStateChangedCallback ConnProfileCheckGatewayStateChangedCb, IntPtr userData);

        /// <summary>
        /// Keep this delegate referenced until it has been invoked.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal delegate void ConnProfileCheckGatewayStateChangedCallback(int result, IntPtr userData);
        #endregion

        #region int connection_profile_check_gateway6_async(connection_h connection, connection_async_check_gateway6_cb callback, void* userData);
        /// <summary>
        /// IPv6 form of the profile gateway check.
        /// </summary>
        [DllImport(Libraries.VDCapi, EntryPoint = "connection_profile_check_gateway6_async", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int SetConnProfileCheckGateway6StateChangedCallback(SafeConnectionHandle handle, ConnProfileCheckGateway6StateChangedCallback ConnProfileCheckGateway6StateChangedCb, IntPtr userData);

        /// <summary>
        /// Same callback shape as the IPv4 profile gateway check.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal delegate void ConnProfileCheckGateway6StateChangedCallback(int result, IntPtr userData);

        #endregion

        #region  int connection_change_dns_server(connection_h connection, int address_family, char* dns);
        /// <summary>
        /// Changes the DNS server for the address family given as a raw int, so callers must use
        /// the native library's numbering for it. DNS is marshalled as a C string, and
        /// RestoreDNSServer is the paired native call.
        /// </summary>
        [DllImport(Libraries.VDCapi, EntryPoint = "connection_change_dns_server", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int NetworkChangeDNS(SafeConnectionHandle handle, int addressFamily, string DNS);
        #endregion

        #region int connection_restore_dns_server(connection_h connection);
        /// <summary>
        /// Takes only the handle and calls the restore counterpart of NetworkChangeDNS.
        /// </summary>
        [DllImport(Libraries.VDCapi, EntryPoint = "connection_restore_dns_server", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int RestoreDNSServer(SafeConnectionHandle handle);
        #endregion

        #region int connection_dns_lookup(connection_h connection, const char* dns_address, int* result);
        /// <summary>
        /// result is a raw int pointer, so the caller must supply at least four bytes of writable
        /// native memory, for example from Marshal.AllocHGlobal(sizeof(int)), then read it with
        /// Marshal.ReadInt32 and free it afterwards. IntPtr.Zero would hand native code a null int
        /// pointer.
        /// </summary>
        [DllImport(Libraries.VDCapi, EntryPoint = "connection_dns_lookup", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int DNSLookup(SafeConnectionHandle handle, string DNSLookupAddress, IntPtr result);
        #endregion

        #region int connection_check_http(connection_h connection, const char* url, const char* keyword, const char* request_header, int* result);
        /// <summary>
        /// url, keyword and requestHeader are each marshalled as C strings. result is passed by
        /// reference, so the managed int's address goes to native code and whatever it writes is
        /// visible after the call returns.
        /// </summary>
        [DllImport(Libraries.VDCapi, EntryPoint = "connection_check_http", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int CheckHTTP(SafeConnectionHandle handle, string url, string keyword, string requestHeader, ref int result);
        #endregion

        #region  int connection_set_arp_interval_for_check_gw(connection_h connection, int arp_interval);
        /// <summary>
        /// Setter half of the ARP-interval pair. The value is passed as a plain int.
        /// </summary>
        [DllImport(Libraries.VDCapi, EntryPoint = "connection_set_arp_interval_for_check_gw", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int SetArpIntervalForCheckGateway(SafeConnectionHandle handle, int arpInterval);
        #endregion

        #region  int connection_get_arp_interval_for_check_gw(connection_h connection, int* arp_interval);
        /// <summary>
        /// Getter half. The interval is written into the ref int, so only trust it when the
        /// returned status indicates success.
        /// </summary>
        [DllImport(Libraries.VDCapi, EntryPoint = "connection_get_arp_interval_for_check_gw", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int GetArpIntervalForCheckGateway(SafeConnectionHandle handle, ref int arpInterval);
        #endregion

        #region int connection_set_vendor_name(connection_h connection, char* vendor);
        /// <summary>
        /// vendor is marshalled as a C string for the length of the call.
        /// </summary>
        [DllImport(Libraries.VDCapi, EntryPoint = "connection_set_vendor_name", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int SetVendorName(SafeConnectionHandle handle, string vendor);
        #endregion

        #region  int connection_get_vendor_name(connection_h connection, char** vendor, bool cur_vendor);
        /// <summary>
        /// The marshaller copies the char* written by native code into a managed string and
        /// releases that native buffer itself, so it must not also be passed to Libc.Free.
        /// cur_vendor selects which vendor name the native side reports.
        /// </summary>
        [DllImport(Libraries.VDCapi, EntryPoint = "connection_get_vendor_name", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int GetVendorName(SafeConnectionHandle handle, out string vendor, bool cur_vendor);
        #endregion

        #region int connection_set_vd_print(bool flag);
        /// <summary>
        /// Global switch with no handle; the flag is passed by value.
        /// </summary>
        [DllImport(Libraries.VDCapi, EntryPoint = "connection_set_vd_print", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int SetVDPrint(bool flag);
        #endregion

        #region int util_set_sts_mode(bool mode);
        /// <summary>
        /// The util_ setters here take no handle, so they act on library-wide settings rather than
        /// on one connection.
        /// </summary>
        [DllImport(Libraries.VDCapi, EntryPoint = "util_set_sts_mode", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int UtilSetSTSMode(bool mode);
        #endregion

        #region int util_set_wakeOnMobile_mode(bool mode);
        [DllImport(Libraries.VDCapi, EntryPoint = "util_set_wakeOnMobile_mode", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int UtilSetWakeOnMobileMode(bool mode);
        #endregion

        #region int util_set_ntp_timeserver(const char *address);
        /// <summary>
        /// address is marshalled as a C string.
        /// </summary>
        [DllImport(Libraries.VDCapi, EntryPoint = "util_set_ntp_timeserver", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int UtilSetNTPTimeServer(string address);
        #endregion

        #region int util_set_use_NTP(bool use);
        [DllImport(Libraries.VDCapi, EntryPoint = "util_set_use_NTP", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int UtilSetUseNTP(bool use);
        #endregion

        #region int util_get_wakeOnMobile_mode(bool *mode);
        /// <summary>
        /// The native parameter is bool*, but the managed side receives an int, so callers compare
        /// the result against 0.
        /// </summary>
        [DllImport(Libraries.VDCapi, EntryPoint = "util_get_wakeOnMobile_mode", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int UtilGetWakeOnMobileMode(ref int mode);
        #endregion

        #region int util_run_EU_wireless_regulation_test_mode(const char *options);
        /// <summary>
        /// options is passed as-is as a C string, so its format is defined entirely by the native
        /// test mode.
        /// </summary>
        [DllImport(Libraries.VDCapi, EntryPoint = "util_run_EU_wireless_regulation_test_mode", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int UtilRunEUWirelessRegulationTestMode(string options);
        #endregion

        #region int util_reset_network_setting_info(void);
        /// <summary>
        /// Takes no arguments and returns only a status code.
        /// </summary>
        [DllImport(Libraries.VDCapi, EntryPoint = "util_reset_network_setting_info", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int UtilResetNetworkSettingInfo();
        #endregion

        #region int wowl_set_filter_source_ip(const char *ip);
        /// <summary>
        /// ip is marshalled as a C string for the length of the call.
        /// </summary>
        [DllImport(Libraries.VDCapi, EntryPoint = "wowl_set_filter_source_ip", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int UtilSetWowFilterSourceIP(string ip);
        #endregion

        #region int connection_save_network_info(void);
        /// <summary>
        /// Global save with no handle. RestoreNetworkInfo is the matching native restore call.
        /// </summary>
        [DllImport(Libraries.VDCapi, EntryPoint = "connection_save_network_info", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int SaveNetworkInfo();
        #endregion

        #region int connection_restore_network_info(void);
        [DllImport(Libraries.VDCapi, EntryPoint = "connection_restore_network_info", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int RestoreNetworkInfo();
        #endregion

        #region int connection_get_network_type (char **protocol)
        /// <summary>
        /// Takes no handle. protocol comes back as an out string whose native buffer the marshaller
        /// releases after copying.
        /// </summary>
        [DllImport(Libraries.VDCapi, EntryPoint = "connection_get_network_type", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int GetNetworkType(out string protocol);
        #endregion

        #region int wifi_set_module_high(void);
        /// <summary>
        /// WifiSetModuleHigh and WifiSetModuleLow form a pair, and WifiIsModuleHigh reads back the
        /// current state.
        /// </summary>
        [DllImport(Libraries.VDCapi, EntryPoint = "wifi_set_module_high", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int WifiSetModuleHigh();
        #endregion

        #region int wifi_set_module_low(void);
        [DllImport(Libraries.VDCapi, EntryPoint = "wifi_set_module_low", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int WifiSetModuleLow();
        #endregion

        #region int wifi_is_module_high(bool* is_high);
        /// <summary>
        /// Declared as ref int over a native bool*, so a nonzero value means high.
        /// </summary>
        [DllImport(Libraries.VDCapi, EntryPoint = "wifi_is_module_high", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int WifiIsModuleHigh(ref int isHigh);
        #endregion

        #region int wifi_ap_get_protocol(wifi_manager_ap_h ap, char **protocol);
        /// <summary>
        /// Operates on one access point through a SafeWiFiManagerHandle. The protocol string is
        /// copied out and its native buffer released by the marshaller.
        /// </summary>
        [DllImport(Libraries.VDCapi, EntryPoint = "wifi_ap_get_protocol", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int WifiAPGetProtocol(SafeWiFiManagerHandle ap, out string protocol);
        #endregion


        #region int wifi_ap_get_bandwidth(wifi_manager_ap_h ap, int* bandwidth);
        /// <summary>
        /// bandwidth is written into the caller's int through ref.
        /// </summary>
        [DllImport(Libraries.VDCapi, EntryPoint = "wifi_ap_get_bandwidth", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int WifiAPGetBandwidth(SafeWiFiManagerHandle ap, ref int bandwidth);
        #endregion

        #region int wifi_check_tdls_p2p_handover_feature(int *feature_supported);
        /// <summary>
        /// featureSupported is written through ref int, with nonzero treated as supported.
        /// </summary>
        [DllImport(Libraries.VDCapi, EntryPoint = "wifi_check_tdls_p2p_handover_feature", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int WifiCheckTDLSP2PHandoverFeature(ref int featureSupported);
        #endregion

        #region int wifi_get_ap_passphrase(char **passkey);
        /// <summary>
        /// The passphrase is copied into a managed string, so it stays in managed memory until
        /// collected.
        /// </summary>
        [DllImport(Libraries.VDCapi, EntryPoint = "wifi_get_ap_passphrase", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int WifiGetAPPassphrase(out string passkey);
        #endregion

        #region int wifi_set_bssid(const char* bssid);
        /// <summary>
        /// bssid is marshalled as a C string.
        /// </summary>
        [DllImport(Libraries.VDCapi, EntryPoint = "wifi_set_bssid", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int WifiSetBSSID(string bssid);
        #endregion

        #region int wifi_flush_bss(void);
        [DllImport(Libraries.VDCapi, EntryPoint = "wifi_flush_bss", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int WifiFlushBss();
        #endregion

        #region int wifi_set_enable_vd(bool set);
        /// <summary>
        /// Managed name drops the _vd suffix of wifi_set_enable_vd; WifiGetEnable reads the state
        /// back.
        /// </summary>
        [DllImport(Libraries.VDCapi, EntryPoint = "wifi_set_enable_vd", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int WifiSetEnable(bool set);
        #endregion

        #region int wifi_get_enable_vd(bool* state);
        /// <summary>
        /// The state is received as an int over a native bool*.
        /// </summary>
        [DllImport(Libraries.VDCapi, EntryPoint = "wifi_get_enable_vd", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int WifiGetEnable(ref int state);
        #endregion

        #region int connection_profile_check_default_dns(bool *flag);
        /// <summary>
        /// Declared as ref bool, so the managed bool is passed by address and updated after the
        /// call.
        /// </summary>
        [DllImport(Libraries.VDCapi, EntryPoint = "connection_profile_check_default_dns", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int ConnProfileCheckDefaultDns(ref bool flag);
        #endregion

        #region int connection_profile_check_default_gateway(bool *flag);
        /// <summary>
        /// Same ref bool pattern as the default-DNS check.
        /// </summary>
        [DllImport(Libraries.VDCapi, EntryPoint = "connection_profile_check_default_gateway", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int ConnProfileCheckDefaultGateway(ref bool flag);
        #endregion

        #region int tethering_enable_softap(void);
        /// <summary>
        /// The tethering bindings take no handle and act on a single global soft AP.
        /// </summary>
        [DllImport(Libraries.VDCapi, EntryPoint = "tethering_enable_softap", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int TetheringEnableSoftAP();
        #endregion

        #region int tethering_disable_softap(void);
        [DllImport(Libraries.VDCapi, EntryPoint = "tethering_disable_softap", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int TetheringDisableSoftAP();
        #endregion

        #region int tethering_is_softap_enabled(bool *status);
        /// <summary>
        /// status is received as an int over a native bool*, with nonzero meaning enabled.
        /// </summary>
        [DllImport(Libraries.VDCapi, EntryPoint = "tethering_is_softap_enabled", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int TetheringIsSoftAPEnabled(ref int status);
        #endregion

        #region int tethering_get_softap_ssid(char **ssid);
        /// <summary>
        /// The SSID is copied into a managed string, and the marshaller releases the native buffer.
        /// </summary>
        [DllImport(Libraries.VDCapi, EntryPoint = "tethering_get_softap_ssid", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int TetheringGetSoftAPSSID(out string ssid);
        #endregion

        #region int tethering_get_security_key(char **key);
        /// <summary>
        /// The security key is returned the same way as the SSID.
        /// </summary>
        [DllImport(Libraries.VDCapi, EntryPoint = "tethering_get_security_key", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int TetheringGetSecurityKey(out string key);
        #endregion

        #region int tethering_set_auto_passphrase_mode(bool mode);
        [DllImport(Libraries.VDCapi, EntryPoint = "tethering_set_auto_passphrase_mode", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int TetheringSetAutoPassphraseMode(bool mode);
        #endregion

        #region int tethering_get_auto_passphrase_mode(bool *mode);
        /// <summary>
        /// mode is passed by reference as a managed bool.
        /// </summary>
        [DllImport(Libraries.VDCapi, EntryPoint = "tethering_get_auto_passphrase_mode", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int TetheringGetAutoPassphraseMode(ref bool mode);
        #endregion

        #region int tethering_set_softap_channel(int channel);
        /// <summary>
        /// channel is passed through as an int, so valid values are those the native side accepts.
        /// </summary>
        [DllImport(Libraries.VDCapi, EntryPoint = "tethering_set_softap_channel", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int TetheringSetSoftAPChannel(int channel);
        #endregion

        #region int tethering_set_softap_signal_strength(unsigned int strength);
        /// <summary>
        /// strength is a uint, matching the native unsigned int.
        /// </summary>
        [DllImport(Libraries.VDCapi, EntryPoint = "tethering_set_softap_signal_strength", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int TetheringSetSoftAPSignalStrength(uint strength);
        #endregion
    }
}
