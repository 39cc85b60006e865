/*
 * Builds a WiFiDirectDeviceInfo from a native peer record by copying each field across one to one.
 * Nothing is converted or checked, so the result holds exactly what the record held.
 */
namespace Tizen.TV.Network.WiFiDirect
{
    /// <summary>
    /// Converts the native Wi-Fi Direct records into the public types.
    /// </summary>
    internal static class WiFiDirectUtils
    {
        /// <summary>
        /// The record arrives by value, so the caller's copy is never changed; every field lands in
        /// the matching field of a new info object.
        /// </summary>
        internal static WiFiDirectDeviceInfo ConvertStructToDiscoveredPeer(DeviceInfoStruct peer)
        {
            WiFiDirectDeviceInfo info = new WiFiDirectDeviceInfo();
            info._peerDeviceName = peer._name;
            info._peerMacAddress = peer._macAddress;
            info._peerInterfaceAddress = peer._interfaceAddress;
            info._peerChannel = peer._channel;
            info._isPeerConnected = peer._isConnected;
            info._isPeerGroupOwner = peer._isGroupOwner;
            info._isPeerPersistentGroupOwner = peer._isPersistentGroupOwner;
            info._peerPrimaryType = peer._primaryType;
            info._peerSecondaryType = peer._secondaryType;
            info._peerWpsTypes = peer._wpsTypes;
            info._peerServiceCount = peer._serviceCount;
            info._isPeerMiracastDevice = peer._isMiracast;
            info._peerQuavilorDeviceType = peer._quavilorDeviceType;
            info._peerquavilorDeviceIcon = peer._quavilorDeviceIcon;
            info._peerGoIntent = peer.goIntent;
            info._peerOcfStatus = peer.ocfStatus;
            return info;
        }
    }
}
