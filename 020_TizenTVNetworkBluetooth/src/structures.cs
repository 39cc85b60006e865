using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace Tizen.TV.Network.Bluetooth
{
    /// <summary>
    /// Structure for getting the throughput test result for MTC.
    /// </summary>
    [Description("@So : /usr/lib/libcapi-network-bluetooth-tv.so.0@Function : get_size_of_bt_smartrc_throughput_data_s")]
    public struct SmartRcThroughputDataStruct
    {
        /// <summary>
        /// Total bytes.
        /// </summary>
        private int total_bytes;

        /// <summary>
        /// Total msecs.
        /// </summary>
        private int total_msecs;

        /// <summary>
        /// throughput.
        /// </summary>
        private int throughput;
    }

    /// <summary>
    /// Structure for the headless device information.
    /// </summary>
    [Description ("@So : /usr/lib/libcapi-network-bluetooth-tv.so.0@Function : get_size_of_bt_adapter_headless_dev_info_s")]
    public struct bt_adapter_headless_dev_info_s
    {
        /// <summary>
        /// The remote address of the headless remote
        /// </summary>
        private string remote_address;
        /// <summary>
        /// The class of the headless remote. 
        /// Its value must be the following format, else will return an error 
        /// code *BT_ERROR_INVALID_PARAMETER*. 
        /// "0X" + 6 digit hexadecimal. For example, "0xE8001" 
        /// </summary>
        private string hexclass;
        /// <summary>
        /// Flag to indicate if this remote uses Headless Null Pin Code Pairing. 
        /// If this flag is FALSE (0), the device pincode authentication is done 
        /// inside of the request, else authentication is done by the framework. 
        /// </summary>
        private byte null_pin_code;
    }

    /// <summary>
    /// Enumeration for bt_adapter_wakeup_reason_e.
    /// </summary>
    public enum bt_adapter_wakeup_reason_e
    {
        /// <summary>
        /// wakeup  for CP and end-user
        /// </summary>
        BT_WAKEUP_REASON_NORMAL = 0,
        /// <summary>
        /// wakeup for CP only
        /// </summary>
        BT_WAKEUP_REASON_A2DP = 1,
        /// <summary>
        /// wakeup for CP only
        /// </summary>
        BT_WAKEUP_REASON_SMART_RC = 2,
    }

    /// <summary>
    /// Enumeration for BT audio profile type.
    /// </summary>
    public enum bt_audio_type_e
    {
        /// <summary>
        /// Headset Service.
        /// </summary>
        BT_AUDIO_HSP = 1,
        /// <summary>
        /// A2DP Service
        /// </summary>
        BT_AUDIO_A2DP = 2,
        /// <summary>
        /// ALL Service.
        /// </summary>
        BT_AUDIO_ALL = 3,
        /// <summary>
        /// AVRCP target Service.
        /// </summary>
        BT_AVRCP_TARGET = 4,
        /// <summary>
        /// AVRCP Service.
        /// </summary>
        BT_AVRCP = 8,
        /// <summary>
        /// A2DP source Service.
        /// </summary>
        BT_AUDIO_A2DP_SOURCE = 16,
        /// <summary>
        /// HFP source Service.
        /// </summary>
        BT_AUDIO_HFP_SOURCE = 17,
    }

    /// <summary>
    /// Enumeration for bt_avrcp_player_state_e.
    /// </summary>
    public enum bt_avrcp_player_state_e
    {
        /// <summary>
        /// Stop.
        /// </summary>
        BT_AVRCP_PLAYER_STATE_STOPPED = 0,
        /// <summary>
        /// Play.
        /// </summary>
        BT_AVRCP_PLAYER_STATE_PLAYING = 1,
        /// <summary>
        /// Pause.
        /// </summary>
        BT_AVRCP_PLAYER_STATE_PAUSED = 2,
        /// <summary>
        /// Forward Seek.
        /// </summary>
        BT_AVRCP_PLAYER_STATE_FORWARD_SEEK = 3,
        /// <summary>
        /// Rewind seek.
        /// </summary>
        BT_AVRCP_PLAYER_STATE_REWIND_SEEK = 4
    }
    /// <summary>
    /// bt smart rc sensor data structure
    /// </summary>
    [Description("@So : /usr/lib/libcapi-network-bluetooth-tv.so.0@Function : get_size_of_bt_smart_rc_sensor_data_s")]
    public struct SmartRcSensorDataStruct
    {
        /// <summary>
        /// The field order and types must match the native sensor data structure named in the
        /// Description attribute, because a C# struct is laid out sequentially by default.
        /// Reordering or retyping these fields changes the offsets the native side reads. The three
        /// single-byte fields come first and sit at offsets 0, 1 and 2.
        /// </summary>
        private byte sampling_time;
        private byte sensor_type;
        private byte touch_mode;
        /// <summary>
        /// Each SensorInfoStruct holds two Int16 values, accel then gyro, so it is 4 bytes with
        /// 2-byte alignment. One padding byte therefore follows touch_mode, and x starts at offset
        /// 4 rather than 3. That makes y start at 8, z at 12, and the whole struct 16 bytes. If the
        /// native size reported for this structure differs from 16, the byte fields or their
        /// packing no longer agree.
        /// </summary>
        private SensorInfoStruct x;
        /// <summary>
        /// The y axis uses the same accel and gyro pair as x, so it also takes 4 bytes and keeps
        /// the 2-byte alignment.
        /// </summary>
        private SensorInfoStruct y;
        /// <summary>
        /// The z axis is the last field, so adding any field after it grows the managed size past
        /// the native one. Every axis must stay a SensorInfoStruct, since swapping in a different
        /// type shifts the following offsets.
        /// </summary>
        private SensorInfoStruct z;
    }

    /// <summary>
    /// structure bt_smart_rc_sensor_info_s data structure
    /// </summary>
    [Description("@So : /usr/lib/libcapi-network-bluetooth-tv.so.0@Function : get_size_of_sensor_info_s")]
    [StructLayout(LayoutKind.Sequential)]
    internal struct SensorInfoStruct
    {
        //@brief accel data
        private Int16 accel_data;
        //@brief gyro data
        private Int16 gyro_data;
    }

    /// <summary>
    /// Enumeration for visibility mode
    /// </summary>
    public enum VisibilityMode
    {
        /// <summary>
        /// change visibility mode to non-discoverable.
        /// </summary>
        NonDiscoverable = 0,
        /// <summary>
        /// change visibility mode to discoverable.
        /// </summary>
        Discoverable = 1,
        /// <summary>
        ///change visibility mode to limited. 
        /// </summary>
        TimeLimitedDiscoverable = 2,
    }
}
