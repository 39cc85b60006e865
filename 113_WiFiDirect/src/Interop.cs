/*
 * Declares the P/Invoke bindings to the native Wi-Fi Direct library, loaded from a fixed absolute
 * path; WiFiDirectManagerImpl calls each of them one-to-one. Every entry returns an int status,
 * which the caller compares with WiFiDirectError.None, and any result comes back through an out
 * parameter. The entries that yield an IntPtr return a native device-info block, which the caller
 * copies into DeviceInfoStruct and then frees. No state is held here, and the library is loaded on
 * the first call into any entry.
 */
using System;
using System.Runtime.InteropServices;

internal static class Interop
{
    internal static class Libraries
    {
        /// <summary>
        /// The absolute path makes the runtime load exactly this file instead of searching for a
        /// library name. Every DllImport below refers to this constant.
        /// </summary>
        public const string wfdFilePath = "/usr/lib/libwifi-direct.so";
    }

    internal static class WiFiDirectExt
    {
        /// <summary>
        /// A bool parameter without MarshalAs is marshalled as a 4-byte integer. The bools inside
        /// DeviceInfoStruct, by contrast, are one byte each.
        /// </summary>
        [DllImport(Libraries.wfdFilePath, EntryPoint="wifi_direct_start_discovery_specific_frequency")]
        public static extern int wifi_direct_start_discovery_specific_frequency(bool listen_only, int duration, int frequency);

        [DllImport(Libraries.wfdFilePath, EntryPoint="wifi_direct_is_dhcp_enabled")]
        public static extern int wifi_direct_is_dhcp_enabled(out bool isDhcpEnabled);

        [DllImport(Libraries.wfdFilePath, EntryPoint="wifi_direct_set_dhcp_enabled")]
        public static extern int wifi_direct_set_dhcp_enabled(bool enabled);

        [DllImport(Libraries.wfdFilePath, EntryPoint="wifi_direct_set_go_intent_per_type")]
        public static extern int wifi_direct_set_go_intent_per_type(int type, int intent);

        [DllImport(Libraries.wfdFilePath, EntryPoint="wifi_direct_get_go_intent_per_type")]
        public static extern int wifi_direct_get_go_intent_per_type(int type, out int intent);

        /// <summary>
        /// On success the out pointer refers to a native block laid out as DeviceInfoStruct. The
        /// managed side reads it with Marshal.PtrToStructure and then releases it with
        /// Marshal.FreeHGlobal.
        /// </summary>
        [DllImport(Libraries.wfdFilePath, EntryPoint="wifi_direct_get_connecting_peer_info")]
        public static extern int wifi_direct_get_connecting_peer_info(out IntPtr peerInfo);

        [DllImport(Libraries.wfdFilePath, EntryPoint="wifi_direct_is_device_enabled")]
        public static extern int wifi_direct_is_device_enabled(out bool isDeviceEnabled);

        [DllImport(Libraries.wfdFilePath, EntryPoint="wifi_direct_set_listen_channel")]
        public static extern int wifi_direct_set_listen_channel(int ap_channel);

        [DllImport(Libraries.wfdFilePath, EntryPoint="wifi_direct_listen_on_apchannel")]
        public static extern int wifi_direct_listen_on_apchannel();

        [DllImport(Libraries.wfdFilePath, EntryPoint="wifi_direct_set_smart_view_vsie_info")]
        public static extern int wifi_direct_set_smart_view_vsie_info(byte smart_view);

        [DllImport(Libraries.wfdFilePath, EntryPoint="wifi_direct_get_smart_view_vsie_info")]
        public static extern int wifi_direct_get_smart_view_vsie_info(out byte smart_view);

        /// <summary>
        /// The length travels separately from the array and is not derived from it, so callers must
        /// keep it within vsieInfo.Length. The array itself is passed as a pointer to its first
        /// element.
        /// </summary>
        [DllImport(Libraries.wfdFilePath, EntryPoint="wifi_direct_set_snap_neighbor_info")]
        public static extern int wifi_direct_set_snap_neighbor_info(int length, byte[] vsieInfo);

        [DllImport(Libraries.wfdFilePath, EntryPoint="wifi_direct_unset_snap_neighbor_info")]
        public static extern int wifi_direct_unset_snap_neighbor_info();

        [DllImport(Libraries.wfdFilePath, EntryPoint="wifi_direct_set_ap_connected_state")]
        public static extern int wifi_direct_set_ap_connected_state(int state);

        [DllImport(Libraries.wfdFilePath, EntryPoint="wifi_direct_set_prefer_frequency")]
        public static extern int wifi_direct_set_prefer_frequency(int frequency);

        [DllImport(Libraries.wfdFilePath, EntryPoint="wifi_direct_set_operating_frequency")]
        public static extern int wifi_direct_set_operating_frequency(int frequency);

        /// <summary>
        /// The address is marshalled as a null-terminated native string, as are the other address
        /// and mac_address parameters below.
        /// </summary>
        [DllImport(Libraries.wfdFilePath, EntryPoint="wifi_direct_set_persistent_enabled")]
        public static extern int wifi_direct_set_persistent_enabled(string address, bool enabled);

        [DllImport(Libraries.wfdFilePath, EntryPoint="wifi_direct_get_connecting_peer_intent")]
        public static extern int wifi_direct_get_connecting_peer_intent(out int intent);

        [DllImport(Libraries.wfdFilePath, EntryPoint="wifi_direct_set_wps_config_method")]
        public static extern int wifi_direct_set_wps_config_method(int type);

        [DllImport(Libraries.wfdFilePath, EntryPoint="wifi_direct_get_wps_config_method")]
        public static extern int wifi_direct_get_wps_config_method(out int type);

        /// <summary>
        /// As with the snap neighbor entry, ad_length is independent of the array and must match
        /// the number of bytes in additional_data.
        /// </summary>
        [DllImport(Libraries.wfdFilePath, EntryPoint="wifi_direct_set_ocf_status_info")]
        public static extern int wifi_direct_set_ocf_status_info(byte ocf_status, int ad_length, byte[] additional_data);

        [DllImport(Libraries.wfdFilePath, EntryPoint="wifi_direct_remove_persistent_device")]
        public static extern int wifi_direct_remove_persistent_device(string mac_address);

        [DllImport(Libraries.wfdFilePath, EntryPoint="wifi_direct_remove_all_persistent_device")]
        public static extern int wifi_direct_remove_all_persistent_device();

        /// <summary>
        /// This returns the same DeviceInfoStruct-shaped block as
        /// wifi_direct_get_connecting_peer_info, but for the peer whose address is given.
        /// </summary>
        [DllImport(Libraries.wfdFilePath, EntryPoint="wifi_direct_get_device_info")]
        public static extern int wifi_direct_get_device_info(string mac_address, out IntPtr peerInfo);

        [DllImport(Libraries.wfdFilePath, EntryPoint="wifi_direct_reject_connection")]
        public static extern int wifi_direct_reject_connection(string address);

        [DllImport(Libraries.wfdFilePath, EntryPoint="wifi_direct_accept_connection")]
        public static extern int wifi_direct_accept_connection(string address);
    }
}
