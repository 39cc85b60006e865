/*
 * Wraps the native extension calls in Interop.WiFiDirectExt behind one lazily created instance.
 * Each member calls one native entry and checks its int status. Methods log a failure and pass the
 * code to WiFiDirectErrorFactory.ThrowWiFiDirectException. Property getters instead log and return
 * false or 0, and setters forward the value and discard the native status. The two device-info
 * queries also copy a native struct into a WiFiDirectDeviceInfo through WiFiDirectUtils and free
 * the native memory. The instance holds no state beyond its disposed flag.
 */
using Tizen.Network.WiFiDirect;
using Tizen.TV.Network.WiFiDirect;
using System;
using System.Runtime.InteropServices;

namespace Tizen.TV.Network.WiFiDirect
{
    internal class WiFiDirectManagerImpl : IDisposable
    {
        private static WiFiDirectManagerImpl _instance = null;
        /// <summary>
        /// The instance is created on first access and reused afterwards. Because the constructor
        /// is private, this property is the only way to obtain one.
        /// </summary>
        internal static WiFiDirectManagerImpl Instance
        {
            get
            {
                if (_instance == null) {
                    _instance = new WiFiDirectManagerImpl();
                }
                return _instance;
            }
        }

        /// <summary>
        /// Set by Dispose(bool), so that repeated disposal returns early.
        /// </summary>
        private bool _disposed = false;

        private WiFiDirectManagerImpl()
        {
            return;
        }

        /// <summary>
        /// Runs only when Dispose() was not called, because Dispose() suppresses finalization.
        /// </summary>
        ~WiFiDirectManagerImpl()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            if (_disposed) {
                return;
            }
            if (disposing) {
            }
            _disposed = true;
        }

        /// <summary>
        /// A negative frequency is rejected before the native library is touched: -1 is logged and
        /// passed to the error factory as InvalidParameter. A frequency of 0 or above, together
        /// with listenOnly and duration, is forwarded unchanged. A native failure code is logged
        /// and passed to the error factory.
        /// </summary>
        internal void StartDiscoverySpecificFrequency(bool listenOnly, int duration, int frequency)
        {
            if (frequency < 0) {
                Log.Error(GlobalsTV.LogTag, "Invalid parameter");
                WiFiDirectErrorFactory.ThrowWiFiDirectException((int)WiFiDirectError.InvalidParameter);
            }

            int ret = Interop.WiFiDirectExt.wifi_direct_start_discovery_specific_frequency(listenOnly, duration, frequency);
            if (ret != (int)WiFiDirectError.None) {
                Log.Error(GlobalsTV.LogTag, "Failed to start discovery, Error - " + (WiFiDirectError)ret);
                WiFiDirectErrorFactory.ThrowWiFiDirectException(ret);
            }
        }

        /// <summary>
        /// A failed query is logged and reads as false, so callers cannot tell a failure from DHCP
        /// being disabled. The setter discards the native status.
        /// </summary>
        internal bool DHCPEnabled
        {
            get
            {
                bool isDhcpEnabled;
                int ret = Interop.WiFiDirectExt.wifi_direct_is_dhcp_enabled(out isDhcpEnabled);
                if (ret != (int)WiFiDirectError.None) {
                    Log.Error(GlobalsTV.LogTag, "Failed to wifi_direct_is_dhcp_enabled, Error - " + (WiFiDirectError)ret);
                    return false;
                }
                return isDhcpEnabled;
            }
            set
            {
                Interop.WiFiDirectExt.wifi_direct_set_dhcp_enabled(value);
            }
        }

        internal void SetGOIntentPerType(WiFiDirectDisplayType type, int intent)
        {
            int ret = Interop.WiFiDirectExt.wifi_direct_set_go_intent_per_type((int)type, intent);
            if (ret != (int)WiFiDirectError.None) {
                Log.Error(GlobalsTV.LogTag, "Failed to SetGOIntentPerType, Error - " + (WiFiDirectError)ret);
                WiFiDirectErrorFactory.ThrowWiFiDirectException(ret);
            }
        }

        /// <summary>
        /// The native value is read into a local and copied to the ref parameter after the status
        /// check. On success, intent holds the value stored for that display type.
        /// </summary>
        internal void GetGOIntentPerType(WiFiDirectDisplayType type, ref int intent)
        {
            int localIntent = 0;
            int ret = Interop.WiFiDirectExt.wifi_direct_get_go_intent_per_type((int)type, out localIntent);
            if (ret != (int)WiFiDirectError.None) {
                Log.Error(GlobalsTV.LogTag, "Failed to GetGOIntentPerType, Error - " + (WiFiDirectError)ret);
                WiFiDirectErrorFactory.ThrowWiFiDirectException(ret);
            }
            intent = localIntent;
        }

        /// <summary>
        /// Fetches the peer that is currently connecting. The native block is copied into
        /// DeviceInfoStruct, converted to a WiFiDirectDeviceInfo by WiFiDirectUtils, and only then
        /// freed.
        /// </summary>
        internal void GetConnectingPeerInfo(out WiFiDirectDeviceInfo resultPeer)
        {
            IntPtr peerInfoPtr;
            int ret = Interop.WiFiDirectExt.wifi_direct_get_connecting_peer_info(out peerInfoPtr);
            if (ret != (int)WiFiDirectError.None) {
                Log.Error(GlobalsTV.LogTag, "Failed to GetGOIntentPerType, Error - " + (WiFiDirectError)ret);
                WiFiDirectErrorFactory.ThrowWiFiDirectException(ret);
            }
            // DeviceInfoStruct must match the native layout field for field. A mismatch would
            // shift every later field, including goIntent and ocfStatus.
            DeviceInfoStruct nativePeer = (DeviceInfoStruct)Marshal.PtrToStructure(peerInfoPtr, typeof(DeviceInfoStruct));
            resultPeer = WiFiDirectUtils.ConvertStructToDiscoveredPeer(nativePeer);
            // Freed after the conversion. Moving this line above the copy would make
            // PtrToStructure read released memory.
            Marshal.FreeHGlobal(peerInfoPtr);
        }

        /// <summary>
        /// As with DHCPEnabled, a failed query is logged and reads as false.
        /// </summary>
        internal bool DeviceEnabled
        {
            get
            {
                bool isDeviceEnabled;
                int ret = Interop.WiFiDirectExt.wifi_direct_is_device_enabled(out isDeviceEnabled);
                if (ret != (int)WiFiDirectError.None) {
                    Log.Error(GlobalsTV.LogTag, "Failed to wifi_direct_is_device_enabled, Error - " + (WiFiDirectError)ret);
                    return false;
                }
                return isDeviceEnabled;
            }
        }

        /// <summary>
        /// The channel is not range-checked here. A native failure code is logged and passed to the
        /// error factory.
        /// </summary>
        internal void SetListenChannel(int apChannel)
        {
            int ret = Interop.WiFiDirectExt.wifi_direct_set_listen_channel(apChannel);
            if (ret != (int)WiFiDirectError.None) {
                Log.Error(GlobalsTV.LogTag, "Failed to SetListenChannel, Error - " + (WiFiDirectError)ret);
                WiFiDirectErrorFactory.ThrowWiFiDirectException(ret);
            }
        }

        internal void ListenOnApChannel()
        {
            int ret = Interop.WiFiDirectExt.wifi_direct_listen_on_apchannel();
            if (ret != (int)WiFiDirectError.None) {
                Log.Error(GlobalsTV.LogTag, "Failed to ListenOnApChannel, Error - " + (WiFiDirectError)ret);
                WiFiDirectErrorFactory.ThrowWiFiDirectException(ret);
            }
        }

        /// <summary>
        /// Returns 0 when the native query fails, which is indistinguishable from a stored value of
        /// 0. The setter discards the native status.
        /// </summary>
        internal byte SmartViewVsieInfo
        {
            get
            {
                byte smartViewVsieInfo;
                int ret = Interop.WiFiDirectExt.wifi_direct_get_smart_view_vsie_info(out smartViewVsieInfo);
                if (ret != (int)WiFiDirectError.None) {
                    Log.Error(GlobalsTV.LogTag, "Failed to wifi_direct_is_dhcp_enabled, Error - " + (WiFiDirectError)ret);
                    return 0;
                }
                return smartViewVsieInfo;
            }
            set
            {
                Interop.WiFiDirectExt.wifi_direct_set_smart_view_vsie_info(value);
            }
        }

        /// <summary>
        /// The length is forwarded as given, not taken from vsieInfo.Length, so callers must keep
        /// the two consistent.
        /// </summary>
        internal void SetSnapVsieInfo(int length, byte[] vsieInfo)
        {
            int ret = Interop.WiFiDirectExt.wifi_direct_set_snap_neighbor_info(length, vsieInfo);
            if (ret != (int)WiFiDirectError.None) {
                Log.Error(GlobalsTV.LogTag, "Failed to SetSnapVsieInfo, Error - " + (WiFiDirectError)ret);
                WiFiDirectErrorFactory.ThrowWiFiDirectException(ret);
            }
        }

        internal void UnsetSnapVsieInfo()
        {
            int ret = Interop.WiFiDirectExt.wifi_direct_unset_snap_neighbor_info();
            if (ret != (int)WiFiDirectError.None) {
                Log.Error(GlobalsTV.LogTag, "Failed to UnsetSnapVsieInfo, Error - " + (WiFiDirectError)ret);
                WiFiDirectErrorFactory.ThrowWiFiDirectException(ret);
            }
        }

        /// <summary>
        /// Write-only. The enum is sent as its integer value: NotConnected 0, Connected2G 1,
        /// Connected5G 2.
        /// </summary>
        internal WiFiDirectAPState ApConnectedState
        {
            set
            {
                Interop.WiFiDirectExt.wifi_direct_set_ap_connected_state((int)value);
            }
        }

        /// <summary>
        /// Write-only and not checked, unlike StartDiscoverySpecificFrequency, which rejects
        /// negative frequencies. The native status is discarded; the same holds for
        /// OperatingFrequency.
        /// </summary>
        internal int PreferFrequency
        {
            set
            {
                Interop.WiFiDirectExt.wifi_direct_set_prefer_frequency(value);
            }
        }

        internal int OperatingFrequency
        {
            set
            {
                Interop.WiFiDirectExt.wifi_direct_set_operating_frequency(value);
            }
        }

        internal void SetPersistentEnabled(string address, bool status)
        {
            int ret = Interop.WiFiDirectExt.wifi_direct_set_persistent_enabled(address, status);
            if (ret != (int)WiFiDirectError.None) {
                Log.Error(GlobalsTV.LogTag, "Failed to SetSnapVsieInfo, Error - " + (WiFiDirectError)ret);
                WiFiDirectErrorFactory.ThrowWiFiDirectException(ret);
            }
        }

        /// <summary>
        /// Returns 0 when the native query fails, so callers cannot tell a failure from a real
        /// intent of 0.
        /// </summary>
        internal int ConnectingPeerIntent
        {
            get
            {
                int intent;
                int ret = Interop.WiFiDirectExt.wifi_direct_get_connecting_peer_intent(out intent);
                if (ret != (int)WiFiDirectError.None) {
                    Log.Error(GlobalsTV.LogTag, "Failed to wifi_direct_get_connecting_peer_intent, Error - " + (WiFiDirectError)ret);
                    return 0;
                }
                return intent;
            }
        }

        /// <summary>
        /// Exposed as an int rather than as WiFiDirectConfigMethodType, whose members are 0x00,
        /// 0x01, 0x02 and 0x04. A caller therefore casts: for example, ConfigMethodPINKeypad sends
        /// 4. A failed read returns 0, the same value as ConfigMethodDefault.
        /// </summary>
        internal int WpsConfigMethod
        {
            get
            {
                int configType;
                int ret = Interop.WiFiDirectExt.wifi_direct_get_wps_config_method(out configType);
                if (ret != (int)WiFiDirectError.None) {
                    Log.Error(GlobalsTV.LogTag, "Failed to wifi_direct_is_dhcp_enabled, Error - " + (WiFiDirectError)ret);
                    return 0;
                }
                return configType;
            }
            set
            {
                Interop.WiFiDirectExt.wifi_direct_set_wps_config_method(value);
            }
        }

        /// <summary>
        /// The status byte and adLength are forwarded unchanged alongside associatedData, and
        /// adLength is not compared with the array's length.
        /// </summary>
        internal void SetOcfStatusInfo(byte ocfStatus, int adLength, byte[] associatedData)
        {
            int ret = Interop.WiFiDirectExt.wifi_direct_set_ocf_status_info(ocfStatus, adLength, associatedData);
            if (ret != (int)WiFiDirectError.None) {
                Log.Error(GlobalsTV.LogTag, "Failed to AcceptConnection, Error - " + (WiFiDirectError)ret);
                WiFiDirectErrorFactory.ThrowWiFiDirectException(ret);
            }
        }

        internal void RemovePersistentDevice(string address)
        {
            int ret = Interop.WiFiDirectExt.wifi_direct_remove_persistent_device(address);
            if (ret != (int)WiFiDirectError.None) {
                Log.Error(GlobalsTV.LogTag, "Failed to AcceptConnection, Error - " + (WiFiDirectError)ret);
                WiFiDirectErrorFactory.ThrowWiFiDirectException(ret);
            }
        }

        internal void RemoveAllPersistentDevice()
        {
            int ret = Interop.WiFiDirectExt.wifi_direct_remove_all_persistent_device();
            if (ret != (int)WiFiDirectError.None) {
                Log.Error(GlobalsTV.LogTag, "Failed to AcceptConnection, Error - " + (WiFiDirectError)ret);
                WiFiDirectErrorFactory.ThrowWiFiDirectException(ret);
            }
        }

        /// <summary>
        /// Follows the same copy, convert and free sequence as GetConnectingPeerInfo, but looks the
        /// peer up by the given address.
        /// </summary>
        internal void GetDeviceInfo(string address, out WiFiDirectDeviceInfo resultPeer)
        {
            IntPtr peerInfoPtr;
            int ret = Interop.WiFiDirectExt.wifi_direct_get_device_info(address, out peerInfoPtr);
            if (ret != (int)WiFiDirectError.None) {
                Log.Error(GlobalsTV.LogTag, "Failed to GetDeviceInfo, Error - " + (WiFiDirectError)ret);
                WiFiDirectErrorFactory.ThrowWiFiDirectException(ret);
            }
            DeviceInfoStruct nativePeer = (DeviceInfoStruct)Marshal.PtrToStructure(peerInfoPtr, typeof(DeviceInfoStruct));
            resultPeer = WiFiDirectUtils.ConvertStructToDiscoveredPeer(nativePeer);
            Marshal.FreeHGlobal(peerInfoPtr);
        }

        /// <summary>
        /// AcceptConnection and RejectConnection both take the peer address string and differ only
        /// in the native entry they call.
        /// </summary>
        internal void AcceptConnection(string address)
        {
            int ret = Interop.WiFiDirectExt.wifi_direct_accept_connection(address);
            if (ret != (int)WiFiDirectError.None) {
                Log.Error(GlobalsTV.LogTag, "Failed to AcceptConnection, Error - " + (WiFiDirectError)ret);
                WiFiDirectErrorFactory.ThrowWiFiDirectException(ret);
            }
        }

        internal void RejectConnection(string address)
        {
            int ret = Interop.WiFiDirectExt.wifi_direct_reject_connection(address);
            if (ret != (int)WiFiDirectError.None) {
                Log.Error(GlobalsTV.LogTag, "Failed to RejectConnection, Error - " + (WiFiDirectError)ret);
                WiFiDirectErrorFactory.ThrowWiFiDirectException(ret);
            }
        }
    }
}
