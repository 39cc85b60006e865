namespace Tizen.TV.Service.SourceList
{
    public enum DeviceType
    {
        /// <summary>
        /// TV is 13 although it is listed first; the members carry explicit values, so their order
        /// in the source means nothing and a new member must take an unused number.
        /// </summary>
        TV = 13,
        Undefined = 0,
        VCR = 1,
        DVD = 2,
        CableSTB = 3,
        SatiSTB = 4,
        PVRSTB = 5,
        AVRCV = 6,
        Game = 7,
        Cam = 8,
        PC = 9,
        DVI = 10,
        DVIPC = 11,
        DVIDevices = 12,
        IPTV = 14,
        BluRay = 15,
        HDDVD = 16,
        DigitalMediaAdapter = 17,
        MagicInfo = 18,
        DisplayPort = 19,
        OPS = 20,
        HDBT = 21,
        DiscPlayer = 22,
        /// <summary>
        /// Values jump from 22 to 50 here. SourceType also begins at 50, so a bare integer does not
        /// tell these two enums apart.
        /// </summary>
        STB = 50,
        BDDVR = 51,
        HTS = 52,
        OTT = 53,
        Other = 54,
    }

    /// <summary>
    /// The device types that mark a PC source: PC (as in DeviceType), and PC_USB, a PC on the USB-C
    /// input, on the first number DeviceType leaves free.
    /// </summary>
    public enum NameType
    {
        PC = DeviceType.PC,
        PC_USB = 55,
    }

    public enum SourceChangedEventType
    {
        invalid = -1,
        changed = 0,
        // Name the CoBA engine (120) uses for invalid.
        Unknown = invalid,
        // The source list going away, which ContentSharing (121) ignores.
        Destroyed = 1,
    }

    /// <summary>
    /// userData is passed through as a raw pointer and is never read by managed code.
    /// </summary>
    public delegate void SourceListChanged(SourceChangedEventType eventType, System.IntPtr userData);

    public enum SourcePowerState
    {
        Unknown = 0,
        On = 1,
        Off = 2,
    }

    public enum SourceSettingMethod
    {
        None = 0,
        Manual = 1,
        AutoDetection = 2,
    }

    public enum SourceType
    {
        Invalid = 50,
        OIPF = 51,
        ISP = 52,
        USB = 53,
        PVR = 54,
        PTP = 55,
        DLNA = 56,
        RVU = 57,
        RUI = 58,
        WIDI = 59,
        MBRRES = 60,
        MagicInfoS = 61,
        WebBrowser = 62,
        URLLauncher = 63,
        BTMusicPlayer = 64,
        RemoteWS = 65,
        Sample = 66,
        USBCam = 67,
    }
}
