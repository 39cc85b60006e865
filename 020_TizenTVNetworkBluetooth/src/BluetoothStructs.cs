using System;
using System.Runtime.InteropServices;

namespace Tizen.TV.Network.Bluetooth
{
    /// <summary>
    /// Class of device of a remote device.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct BtClassStruct
    {
        public BluetoothMajorDeviceClassType major_device_class;
        public BluetoothMinorDeviceClassType minor_device_class;
        public int major_service_class_mask;
    }

    /// <summary>
    /// Device information of a remote device (the strings are native memory, valid only during
    /// the callback that passes it).
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct BtDeviceInfo
    {
        public IntPtr remote_address;
        public IntPtr remote_name;
        public BtClassStruct bt_class;
        public IntPtr service_uuid;
        public int service_count;
        [MarshalAs(UnmanagedType.U1)] public bool is_bonded;
        [MarshalAs(UnmanagedType.U1)] public bool is_connected;
        [MarshalAs(UnmanagedType.U1)] public bool is_authorized;
        public int manufacturer_data_len;
        public IntPtr manufacturer_data;
    }

    /// <summary>
    /// Discovery information of a device found by the extended discovery.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct AdapterDeviceDiscoveryInfoExtended
    {
        public IntPtr remote_address;
        public IntPtr remote_name;
        public BtClassStruct bt_class;
        public int rssi;
        [MarshalAs(UnmanagedType.U1)] public bool is_bonded;
        public IntPtr service_uuid;
        public int service_count;
        public int appearance;
        public int manufacturer_data_len;
        public IntPtr manufacturer_data;
    }

    /// <summary>
    /// LE out-of-band pairing data: the confirmation and random values.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct BTDeviceLEOOBBondDataStruct
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)] public byte[] confirmation;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)] public byte[] random;
    }

    /// <summary>
    /// HID information of a bonded device.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct HidDeviceInfoStruct
    {
        public ushort vendor_id;
        public ushort product_id;
        public HidDeviceTypeEnum device_type;
    }

    /// <summary>
    /// Voice data sent by the smart remote (the buffer is native memory, valid only during the callback).
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct BtHidVoiceDataStruct
    {
        public IntPtr voice_data;
        public int voice_data_len;
    }

    /// <summary>
    /// Far-field voice data sent by the smart remote.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct BTHidFarFieldVoiceDataStruct
    {
        public IntPtr voice_data;
        public int voice_data_len;
    }

    /// <summary>
    /// Voice information of a low-energy remote.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct BTHidBleVoiceInfoStruct
    {
        public int codec_type;
        public int sampling_rate;
        public int channel_count;
    }

    /// <summary>
    /// Remote control data sent by a mobile device.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct BtHidMobileRcDataStruct
    {
        public IntPtr data;
        public int data_len;
    }

    /// <summary>
    /// Battery status reported by a remote.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct BtHidBatteryStatusInfoStruct
    {
        public IntPtr remote_address;
        public int battery_level;
    }

    /// <summary>
    /// Data returned for an Mbr command.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct BtHidMbrReturnStruct
    {
        public IntPtr data;
        public ushort data_len;
    }

    /// <summary>
    /// A frame of A2DP audio data (the buffer is native memory, valid only during the callback).
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct A2DPAudioDataStruct
    {
        public IntPtr data;
        public int data_len;
    }

    /// <summary>
    /// Audio format of an A2DP sink stream.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct A2DPSinkAudioInfoStruct
    {
        public int codec_type;
        public int sampling_rate;
        public int channel_count;
    }

    /// <summary>
    /// A connected audio device (filled natively, released with BtAudioFreeConnectedInfo).
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct BTAudioConnectInfoStruct
    {
        public IntPtr remote_address;
        public IntPtr remote_name;
        public bt_audio_type_e type;
    }

    /// <summary>
    /// AVRCP key event received from the remote device.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct BtAvrcpKeyEvent
    {
        public int key_code;
        public int key_state;
    }

    /// <summary>
    /// AVRCP features of the remote device.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct BtAvrcpRemoteFeatures
    {
        public int avrcp_version;
        public uint supported_features;
    }

    /// <summary>
    /// Track metadata reported by the AVRCP controller (strings are native memory).
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct BtAvrcpCtTrackInfo
    {
        public IntPtr title;
        public IntPtr artist;
        public IntPtr album;
        public IntPtr genre;
        public uint total_tracks;
        public uint number;
        public uint duration;
    }

    /// <summary>
    /// Media information reported by the AVRCP controller (strings are native memory).
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct BtAvrcpCtMediaInfo
    {
        public IntPtr title;
        public IntPtr artist;
        public IntPtr album;
        public IntPtr genre;
        public uint total_tracks;
        public uint number;
        public uint duration;
    }
}
