namespace Tizen.TV.Network.Bluetooth
{
    /// <summary>
    /// Enumeration for the major device class (class of device bits 8-12).
    /// </summary>
    public enum BluetoothMajorDeviceClassType
    {
        Misc = 0x00,
        Computer = 0x01,
        Phone = 0x02,
        LanNetworkAccessPoint = 0x03,
        AudioVideo = 0x04,
        Peripheral = 0x05,
        Imaging = 0x06,
        Wearable = 0x07,
        Toy = 0x08,
        Health = 0x09,
        Uncategorized = 0x1F
    }

    /// <summary>
    /// Enumeration for the minor device class (major class bits with the minor class bits 2-7).
    /// </summary>
    public enum BluetoothMinorDeviceClassType
    {
        AudioVideoUncategorized = 0x0400,
        AudioVideoWearableHeadset = 0x0404,
        AudioVideoHandsFree = 0x0408,
        AudioVideoMicrophone = 0x0410,
        AudioVideoLoudspeaker = 0x0414,
        AudioVideoHeadphones = 0x0418,
        AudioVideoPortableAudio = 0x041C,
        AudioVideoCarAudio = 0x0420,
        AudioVideoSetTopBox = 0x0424,
        AudioVideoHifiAudioDevice = 0x0428,
        PeripheralUncategorized = 0x0500,
        PeripheralJoystick = 0x0504,
        PeripheralGamePad = 0x0508,
        PeripheralRemoteControl = 0x050C,
        PeripheralKeyboard = 0x0540,
        PeripheralPointingDevice = 0x0580
    }

    /// <summary>
    /// Enumeration for the LE device address type.
    /// </summary>
    public enum BluetoothLeDeviceAddressType
    {
        Public = 0,
        Random = 1
    }

    /// <summary>
    /// Enumeration for the authentication request type.
    /// </summary>
    public enum BluetoothAuthenticationType
    {
        KeyboardPasskeyDisplay = 0,
        PinRequest = 1,
        PasskeyConfirmRequest = 2
    }

    /// <summary>
    /// Enumeration for the local IO capability used in pairing.
    /// </summary>
    public enum BTAdapterIOCapability
    {
        DisplayOnly = 0,
        DisplayYesNo = 1,
        KeyboardOnly = 2,
        NoInputNoOutput = 3,
        KeyboardDisplay = 4
    }

    /// <summary>
    /// Enumeration for the multi advertising instance.
    /// </summary>
    public enum MultiAdvertisingIntanceID
    {
        Instance1 = 1,
        Instance2 = 2,
        Instance3 = 3,
        Instance4 = 4
    }

    /// <summary>
    /// Enumeration for the audio role of the TV.
    /// </summary>
    public enum BTAudioRoleType
    {
        Source = 0,
        Sink = 1
    }

    /// <summary>
    /// Enumeration for the audio stream routed to the Bluetooth audio device.
    /// </summary>
    public enum BTAudioStreamType
    {
        Main = 0,
        Sub = 1
    }

    /// <summary>
    /// Enumeration for the A2DP sink audio state.
    /// </summary>
    public enum A2DPSinkAudioState
    {
        Stopped = 0,
        Started = 1,
        Suspended = 2
    }

    /// <summary>
    /// Enumeration for the AVRCP mute status.
    /// </summary>
    public enum AvrcpMuteStatus
    {
        Unmuted = 0,
        Muted = 1
    }

    /// <summary>
    /// Enumeration for the AVRCP target command sent to the remote device.
    /// </summary>
    public enum DeviceSendAvrcpCmd
    {
        Play = 0,
        Pause = 1,
        Stop = 2,
        Next = 3,
        Previous = 4,
        FastForward = 5,
        Rewind = 6,
        VolumeUp = 7,
        VolumeDown = 8
    }

    /// <summary>
    /// Enumeration for the HID device type of the smart remote.
    /// </summary>
    public enum HidDeviceTypeEnum
    {
        BT_HID_INVALID_DEVICE_TYPE = 0,
        BT_HID_SMART_RC_DEVICE_TYPE = 1,
        BT_HID_KEYBOARD_DEVICE_TYPE = 2,
        BT_HID_MOUSE_DEVICE_TYPE = 3,
        BT_HID_GAMEPAD_DEVICE_TYPE = 4
    }

    /// <summary>
    /// Enumeration for the device-under-test radio mode.
    /// </summary>
    public enum DutModeEnum
    {
        BR_EDR_1M = 0,
        EDR_2M = 1,
        EDR_3M = 2,
        LE_1M = 3
    }
}
