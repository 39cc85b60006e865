using System.Runtime.InteropServices;
using Tizen.Network.WiFiDirect;

namespace Tizen.TV.Network.WiFiDirect
{
    /// <summary>
    /// The exchange device information class.
    /// </summary>
    /// <since_tizen> 4 </since_tizen>
    public class WiFiDirectDeviceInfo
    {
        /// <summary>
        /// These fields are internal so library code can fill them from a DeviceInfoStruct. The
        /// public surface only reads them.
        /// </summary>
        internal string _peerDeviceName;
        internal string _peerMacAddress;
        internal string _peerInterfaceAddress;

        internal int _peerChannel;

        internal bool _isPeerConnected;
        internal bool _isPeerGroupOwner;
        internal bool _isPeerPersistentGroupOwner;

        internal WiFiDirectPrimaryDeviceType _peerPrimaryType;
        internal WiFiDirectSecondaryDeviceType _peerSecondaryType;

        internal int _peerWpsTypes;
        internal uint _peerServiceCount;

        internal bool _isPeerMiracastDevice;
        internal WiFiDirectQuavilorDeviceType _peerQuavilorDeviceType;
        internal WiFiDirectQuavilorDeviceIcon _peerquavilorDeviceIcon;

        internal int _peerGoIntent;

        internal int _peerOcfStatus;

        /// <summary>
        /// The constructor is internal, so applications receive instances from this library and
        /// cannot build their own.
        /// </summary>
        internal WiFiDirectDeviceInfo()
        {
        }

        /// <summary>
        /// Name of the device.
        /// </summary>
        /// <since_tizen> 4 </since_tizen>
        public string Name { get
            {
                return _peerDeviceName;
            }
        }
        /// <summary>
        /// MAC address of the device.
        /// </summary>
        /// <since_tizen> 4 </since_tizen>
        public string MacAddress { get
            {
                return _peerMacAddress;
            } }

        /// <summary>
        /// Interface address of the device.
        /// </summary>
        /// <since_tizen> 4 </since_tizen>
        public string InterfaceAddress { get
            {
                return _peerInterfaceAddress;
            } }

        /// <summary>
        /// Go channel.
        /// </summary>
        /// <since_tizen> 4 </since_tizen>
        public int Channel { get
            {
                return _peerChannel;
            } }

        /// <summary>
        /// Indicates whether it is connected to peer.
        /// </summary>
        /// <since_tizen> 4 </since_tizen>
        public bool IsConnected { get
            {
                return _isPeerConnected;
            } }

        /// <summary>
        /// Indicates whether the device is group owner.
        /// </summary>
        /// <since_tizen> 4 </since_tizen>
        public bool IsGroupOwner { get
            {
                return _isPeerGroupOwner;
            } }

        /// <summary>
        /// Indicates whether the device is persistent group owner.
        /// </summary>
        /// <since_tizen> 4 </since_tizen>
        public bool IsPersistentGroupOwner { get
            {
                return _isPeerPersistentGroupOwner;
            } }
        /// <summary>
        /// Primary device type of the device.
        /// </summary>
        /// <since_tizen> 4 </since_tizen>
        public WiFiDirectPrimaryDeviceType PrimaryType { get
            {
                return _peerPrimaryType;
            } }

        /// <summary>
        /// Secondary device type of the device.
        /// </summary>
        /// <since_tizen> 4 </since_tizen>
        public WiFiDirectSecondaryDeviceType SecondaryType { get
            {
                return _peerSecondaryType;
            } }

        /// <summary>
        /// Wps config method of the device.
        /// </summary>
        /// <since_tizen> 4 </since_tizen>
        public int WpsTypes { get
            {
                return _peerWpsTypes;
            } }

        /// <summary>
        /// Service count of the device.
        /// </summary>
        /// <since_tizen> 4 </since_tizen>
        public uint ServiceCount { get
            {
                return _peerServiceCount;
            } }

        /// <summary>
        /// Indicates whether it is Miracast device.
        /// </summary>
        /// <since_tizen> 4 </since_tizen>
        public bool IsMiracastDevice { get
            {
                return _isPeerMiracastDevice;
            } }

        /// <summary>
        /// Quavilor device type of the device.
        /// </summary>
        /// <since_tizen> 4 </since_tizen>
        public WiFiDirectQuavilorDeviceType QuavilorDeviceType{ get
            {
                return _peerQuavilorDeviceType;
            } }

        /// <summary>
        /// Quavilor device icon of the device.
        /// </summary>
        /// <since_tizen> 4 </since_tizen>
        public WiFiDirectQuavilorDeviceIcon QuavilorDeviceIcon { get
            {
                return _peerquavilorDeviceIcon;
            } }

        /// <summary>
        /// GoIntent of the device.
        /// </summary>
        /// <since_tizen> 4 </since_tizen>
        public int GoIntent { get
            {
                return _peerGoIntent;
            } }

        /// <summary>
        /// OcfStatus of the device.
        /// </summary>
        /// <since_tizen> 4 </since_tizen>
        public int OcfStatus { get
            {
                return _peerOcfStatus;
            } }
    }
    /// <summary>
    /// Enumeration for Display ApState
    /// </summary>
    /// <since_tizen> 4 </since_tizen>
    public enum WiFiDirectAPState : int
    {
        /// <summary>
        /// Members after 0 are numbered implicitly: Connected2G is 1 and Connected5G is 2.
        /// ApConnectedState sends this integer to native code, so reordering members changes what
        /// is sent.
        /// </summary>
        NotConnected = 0x00,
        Connected2G,
        Connected5G,
    };

    /// <summary>
    /// Indicates the wps device configuration method.
    /// </summary>
    /// <since_tizen> 4 </since_tizen>
    public enum WiFiDirectConfigMethodType : int
    {
        /// <since_tizen> 4 </since_tizen>
        ConfigMethodDefault = 0x00,
        /// <since_tizen> 4 </since_tizen>
        ConfigMethodPBC = 0x01,
        /// <since_tizen> 4 </since_tizen>
        ConfigMethodPINDisplay = 0x02,
        /// <since_tizen> 4 </since_tizen>
        ConfigMethodPINKeypad = 0x04,
    }

    /// <summary>
    /// Sequential layout means field order and sizes must mirror the native device record exactly,
    /// because PtrToStructure copies by position. The Description names the native library and its
    /// size function for this record.
    /// </summary>
    [System.ComponentModel.Description("@So : libwifi-direct.so@Function : get_size_of_wifi_direct_device_info_s")]
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    internal struct DeviceInfoStruct
    {
        /// <summary>
        /// Each LPStr field is a native char pointer that is copied into a managed string during
        /// marshalling.
        /// </summary>
        [MarshalAs(UnmanagedType.LPStr)]
        internal string _name;

        [MarshalAs(UnmanagedType.LPStr)]
        internal string _macAddress;

        [MarshalAs(UnmanagedType.LPStr)]
        internal string _interfaceAddress;

        internal int _channel;

        /// <summary>
        /// Each of these bools is marshalled as a single byte. The default four-byte form would
        /// shift every field after it.
        /// </summary>
        [MarshalAs(UnmanagedType.I1)]
        internal bool _isConnected;

        [MarshalAs(UnmanagedType.I1)]
        internal bool _isGroupOwner;

        [MarshalAs(UnmanagedType.I1)]
        internal bool _isPersistentGroupOwner;

        internal WiFiDirectPrimaryDeviceType _primaryType;
        internal WiFiDirectSecondaryDeviceType _secondaryType;

        internal int _wpsTypes;
        internal uint _serviceCount;

        /// <summary>
        /// Kept as a raw pointer and not followed during marshalling.
        /// </summary>
        internal System.IntPtr _serviceList;

        [MarshalAs(UnmanagedType.I1)]
        internal bool _isMiracast;

        internal int _type;
        internal int _availability;
        internal int _hdcpSupport;
        internal int _ctrlPort;
        internal int _maxTput;

        internal WiFiDirectQuavilorDeviceType _quavilorDeviceType;
        internal WiFiDirectQuavilorDeviceIcon _quavilorDeviceIcon;

        /// <summary>
        /// Each is one byte in native memory, so the values fit 0 to 255 even though the public
        /// properties are int.
        /// </summary>
        internal byte goIntent;
        internal byte ocfStatus;
    }

    /// <summary>
    /// Pack = 1 removes padding, and SysInt makes each field pointer-sized. The five fields take 40
    /// bytes in a 64-bit process and 20 in a 32-bit one.
    /// </summary>
    [System.ComponentModel.Description("@So : libwifi-direct.so@Function : get_size_of_wifi_direct_display_s")]
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    internal struct DisplayInfoStruct
    {
        [MarshalAs(UnmanagedType.SysInt)]
        internal int _type;

        [MarshalAs(UnmanagedType.SysInt)]
        internal int _availability;

        [MarshalAs(UnmanagedType.SysInt)]
        internal int _hdcpSupport;

        [MarshalAs(UnmanagedType.SysInt)]
        internal int _ctrlPort;

        [MarshalAs(UnmanagedType.SysInt)]
        internal int _maxTput;
    }
}
