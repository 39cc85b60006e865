using System.Runtime.InteropServices;

namespace Tizen.TV.System.Mbr
{
    /// <summary>
    /// Defines the ModifyType.
    /// </summary>
    public enum ActivityModifyType
    {
        /// <summary>none</summary>
        ModifyTypeNone = -1,
        /// <summary>add</summary>
        ModifyTypeAdd,
        /// <summary>delete</summary>
        ModifyTypeDelete,
        /// <summary>change</summary>
        ModifyTypeSourceChange,
        /// <summary>initialized</summary>
        ModifyTypeInitializeAll,
        /// <summary>optical add</summary>
        ModifyTypeOpticalAdd,
        /// <summary>optical delete</summary>
        ModifyTypeOpticalDelete,
        /// <summary>updated</summary>
        ModifyTypeUpdatedByCodeset,
        // Names the CoBA engine's MBR manager (120) uses.
        ADD = ModifyTypeAdd,
        DELETE = ModifyTypeDelete,
        MODIFY = ModifyTypeSourceChange,
        OPTICAL_ADD = ModifyTypeOpticalAdd,
        OPTICAL_DELETE = ModifyTypeOpticalDelete,
        UPDATED_CODESET = ModifyTypeUpdatedByCodeset,
        // Names the wizard's hotplug activity (064) uses.
        MODIFY_TYPE_NONE = ModifyTypeNone,
        MODIFY_TYPE_ADD = ModifyTypeAdd,
    };
    /// <summary>
    /// Defines the DeviceType.
    /// </summary>
    public enum MbrDeviceType
    {
        /// <summary>invalid device</summary>
        DeviceNone = -2,

        /// <summary>TV</summary>
        DeviceTV = -1,

        /// <summary>STB</summary>
        DeviceSTBSatellite = 0,

        /// <summary>HTS</summary>
        DeviceHTS = 1,

        /// <summary>BD</summary>
        DeviceBD = 2,

        /// <summary>STBCable</summary>
        DeviceSTBCable = 3,

        /// <summary>OTT (OTT stands for Over The Top, meaning Internet-delivered video content)</summary>
        DeviceOTT = 4,
        // Names the CoBA engine's MBR manager (120) uses.
        TV = DeviceTV,
        RECEIVER = 10,
        // Names the wizard's hotplug activity (064) uses.
        STB = DeviceSTBSatellite,
        INTERNAL_VIDEO = 5,
        // Names the Source component (010) uses.
        None = DeviceNone,
        // Names the VRView presentation (142) uses.
        DEVICE_TYPE_NONE = DeviceNone, HTS = DeviceHTS,
        // The name the older overlay program (141) uses.
        BDPlayerType = DeviceBD, AllLinkType = 11,
    };

    /// <summary>
    /// Defines the KeyIndex.
    /// </summary>
    public enum MbrKeyIndex
    {
        /// <summary>This index is used to power ON or OFF the STB.</summary>
        STBPower = 10,
        /// <summary>This index is used to enter MBR menu.</summary>
        STBMenu = 27,
        /// <summary>This index is used to enter Guide.</summary>
        STBGuide = 34,
        /// <summary>This index is used to enter VOD.</summary>
        STBVOD = 63,
        /// <summary>This index is used to enter DVR.</summary>
        STBDVR = 67,
        /// <summary>This index is used to enter setting.</summary>
        STBSettings = 59,
        /// <summary>This index is used to enter Favorite.</summary>
        STBFavorite = 51,
        /// <summary>This index is used to change aspect ratio.</summary>
        STBFormat = 52,
        /// <summary>This index is used to enter ttx.</summary>
        STBttx = 56,
        /// <summary>This index is used to move channel up.</summary>
        STBChannelUp = 13,
        /// <summary>This index is used to move channel down.</summary>
        STBChannelDown = 14,
        /// <summary>This index is used to enter channel number.</summary>
        STBChannelEnter = 54,
        /// <summary>This index is used to move previous channel.</summary>
        STBPreCh = 25,

        /// <summary>BD</summary>
        BDPopUp = 27,
        /// <summary>This index is used to eject of BD.</summary>
        BDEject = 44,
        /// <summary>This index is used to enter setting of BD.</summary>
        BDSetting = 46,
        /// <summary>This index is used to power ON or OFF the BD.</summary>
        BDPower = 10,
        /// <summary>This index is used to enter subtitle of BD.</summary>
        BDSubtitle = 38,
        /// <summary>This index is used to enter menu of BD.</summary>
        BDDiskMenu = 61,
        /// <summary>This index is used to enter home menu of BD.</summary>
        BDHome = 63,
        /// <summary>This index is used to enter tool of BD.</summary>
        BDTools = 48,
        /// <summary>This index is used to enter connected device of BD.</summary>
        BDConnectedDevice = 74,

        /// <summary>HTS</summary>
        HTSPopUp = 47,
        /// <summary>This index is used to enter home menu of HTS.</summary>
        HTSHome = 46,
        /// <summary>This index is used to power ON or OFF the HTS.</summary>
        HTSPower = 10,
        /// <summary>This index is used to change source of HTS.</summary>
        HTSSource = 33,
        /// <summary>This index is used to enter setting of HTS.</summary>
        HTSSettings = 27,
        /// <summary>This index is used to change the sound mode of HTS.</summary>
        HTSSoundMode = 61,
        /// <summary>This index is used to send sub woofer command.</summary>
        HTSSubWoofer = 60,
        /// <summary>This index is used to send Prologic command.</summary>
        HTSPrologic = 66,

        /// <summary>This index is used to send STB's provider original key.</summary>
        STBProviderKey1 = 44,
        /// <summary>This index is used to send STB's provider original key.</summary>
        STBProviderKey2 = 46,
        /// <summary>This index is used to send STB's provider original key.</summary>
        STBProviderKey3 = 64,
        /// <summary>This index is used to send STB's provider original key.</summary>
        STBProviderKey4 = 76,
        /// <summary>This index is used to send STB's provider original key.</summary>
        STBProviderKey5 = 77,
        /// <summary>This index is used to send STB's provider original key.</summary>
        STBProviderKey6 = 78,
        /// <summary>This index is used to send STB's provider original key.</summary>
        STBProviderKey7 = 79,

        /// <summary>This index is used to power ON or OFF the OTT.</summary>
        OTTPower = 10,
        /// <summary>This index is used to send OTT up key.</summary>
        OTTUp = 29,
        /// <summary>This index is used to send OTT down key.</summary>
        OTTDown = 30,
        /// <summary>This index is used to send OTT left key.</summary>
        OTTLeft = 32,
        /// <summary>This index is used to send OTT right key.</summary>
        OTTRight = 31,

        /// <summary>This index is used to enter dash.</summary>
        MBRDash = 43,
        /// <summary>This index is used to enter tools.</summary>
        MBRTools = 48,
        /// <summary>This index is used to enter info.</summary>
        MBRInfo = 49,
        /// <summary>This index is used to enter RELATEDMENU.</summary>
        MBRRelatedMenu = 73,
        /// <summary>This index is used to enter RED.</summary>
        MBRRed = 39,
        /// <summary>This index is used to enter GREEN.</summary>
        MBRGreen = 40,
        /// <summary>This index is used to enter YELLOW.</summary>
        MBRYellow = 41,
        /// <summary>This index is used to enter BLUE.</summary>
        MBRBlue = 42,
        /// <summary>This index is used to enter A</summary>
        MBRACustom = 100,
        /// <summary>This index is used to enter B</summary>
        MBRBCustom = 101,
        /// <summary>This index is used to enter C</summary>
        MBRCCustom = 102,
        /// <summary>This index is used to enter D</summary>
        MBRDCustom = 103,
        /// <summary>This index is used to enter X</summary>
        MBRXCustom = 104,
        /// <summary>This index is used to enter Y</summary>
        MBRYCustom = 105,

        /// <summary>This index is used to enter stop.</summary>
        MBRStop = 18,
        /// <summary>This index is used to enter play.</summary>
        MBRPlay = 19,
        /// <summary>This index is used to enter pause.</summary>
        MBRPause = 20,
        /// <summary>This index is used to enter record.</summary>
        MBRRecord = 21,
        /// <summary>This index is used to enter rew.</summary>
        MBRRew = 22,
        /// <summary>This index is used to enter ff.</summary>
        MBRFF = 23,
        /// <summary>This index is used to enter skip reverse.</summary>
        MBRRewSkip = 36,
        /// <summary>This index is used to enter skip ff.</summary>
        MBRFFSkip = 37,
        // Names the VRView presentation (142) uses for the same indexes.
        MbrKeyPowerOn = 10, MbrKeyMenu = 27, MbrKeyGuide = 34, MbrKeySource = 33, MbrKeyPChange = 25,
        MbrKeyStop = 18, MbrKeyRec = 21, MbrKeyRewind = 22, MbrKeyFf = 23,
        MbrKeyRed = 39, MbrKeyGreen = 40, MbrKeyYellow = 41, MbrKeyBlue = 42, MbrKeyMinus = 43,
        MbrKeyTrayBtn = 44, MbrKeyTools = 48, MbrKeyInfo = 49, MbrKeyScrnType = 52, MbrKeyEnter = 54,
        MbrKeyTTX = 56, MbrKeySoundMode = 61, MbrKeyHomeMenu = 63,
        MbrKeyViewRs = 67, MbrKeyPlaytypeInfo = 79, MbrKeyTitleMenu = 47, MbrKeySubMenu = 74,
        // Names the older overlay program (141) uses.
        KeyIndexPower = 10, KeyIndexGuide = 34, KeyIndexSource = 33, KeyIndexTools = 48, KeyIndexSettings = 59,
        KeyIndexPlay = 19, KeyIndexMBRDiscTray = 44, KeyIndexDiscMenu = 61, KeyIndexHome = 63,
    };
    /// <summary>
    /// Defines the SourceType.
    /// </summary>
    public enum MbrSourceType
    {
        /// <summary> Optical-audio In </summary>
        MbrSourceTypeOptical = 99,
    };
    /// <summary>
    /// Defines the MbrActivityIndex.
    /// </summary>
    public enum MbrActivityIndex
    {
        /// <summary>invalid index</summary>
        InvalidActivityIndex = -2,
        /// <summary>current actvity index</summary>
        CurrentActivityIndex = -1,
        /// <summary>first actvity index</summary>
        FirstActivityIndex = 0,
        /// <summary>second actvity index</summary>
        SecondActivityIndex = 1,
        /// <summary>third actvity index</summary>
        ThirdActivityIndex = 2,
        /// <summary>fourth actvity index</summary>
        FourthActivityIndex = 3,
        /// <summary>fifth actvity index</summary>
        FifthActivityIndex = 4,
        /// <summary>max actvity index</summary>
        MaxActivityNumber = 5,
        // The name the VRView presentation (142) uses.
        ACTIVITY_INVALID_INDEX = InvalidActivityIndex,
        // The name the older overlay program (141) uses.
        ACTIVITY_INDEX_INVALID = InvalidActivityIndex,
    }
    /// <summary>
    /// Defines the VirtualRemoteInfoIndex.
    /// </summary>
    public enum VirtualRemoteInfoIndex
    {
        /// <summary>max virtual remote info number</summary>
        MaxVirtualRemoteInfoNumber = 15
    }

    /// <summary>
    /// Defines the JsonfileFormatTag.
    /// </summary>
    public static class JsonfileFormatTag
    {
        /// <summary>
        /// the EventType
        /// </summary>
        public const string EventType = "EventType";
        /// <summary>
        /// the ModifyType
        /// </summary>
        public const string ModifyType = "ModifyType";
        /// <summary>
        /// the ActivityIndex
        /// </summary>
        public const string ActivityIndex = "ActivityIndex";
        /// <summary>
        /// the SourceType
        /// </summary>
        public const string SourceType = "SourceType";
        /// <summary>
        /// the OldSourceType
        /// </summary>
        public const string OldSourceType = "OldSourceType";
        /// <summary>
        /// the MajorChannelNum
        /// </summary>
        public const string MajorChannelNum = "MajorChannel";
        /// <summary>
        /// the MinorChannelNum
        /// </summary>
        public const string MinorChannelNum = "MinorChannel";
        /// <summary>
        /// the OnTVValue
        /// </summary>
        public const string OnTVValue = "OnTVValue";
    };
    /// <summary>
    /// Defines the MbrActivityMode.
    /// </summary>
    public enum MbrActivityMode
    {
        /// <summary> None state </summary>
        ActivityModeNone = -1,
        /// <summary> STB state </summary>
        ActivityModeSTB,
        /// <summary> BD state </summary>
        ActivityModeBD,
        /// <summary> HTS Out state </summary>
        ActivityModeHTSOut,
        /// <summary> HTS In state </summary>
        ActivityModeHTSIn,
        /// <summary> STB-HTS state </summary>
        ActivityModeSTBHTS,
        /// <summary> BD-HTS state </summary>
        ActivityModeBDHTS,
        /// <summary> OTT state </summary>
        ActivityModeOTT,
        /// <summary> OTT-HTS state </summary>
        ActivityModeOTTHTS,
        /// <summary> Game state </summary>
        ActivityModeGAME,
        /// <summary> Game HTS state </summary>
        ActivityModeGAMEHTS,
        /// <summary> Max state </summary>
        ActivityModeMax,
        // Names the CoBA engine's MBR manager (120) uses.
        GameMode = ActivityModeGAME,
        DirectTuneMode = 100,
        IntegratedOSDMode = 101,
        First = 102,
        // Names the Source component (010) uses.
        MBR_MODE_AMP_ONLY = 200,
        MBR_MODE_AMP_ONLY_HE = 201,
        MBR_MODE_AMP_PASS = 202,
        MBR_MODE_AMP_PASS_HE = 203,
        MBR_MODE_MOONLIGHT = 204,
        MBR_MODE_NTV_PASS = 205,
        MBR_MODE_ONLY_MBR = 206,
        MBR_MODE_THEATER_ONLY = 207,
        // Names the older overlay program (141) uses.
        ModeStbToBDPlayer = 300, ModeBDPlayerToSTB = 301, ModeHTStoTV = 302, ModeHTSonly = 303,
        HT = 304, HT_THIRDPARTY = 305, HT_NO_CEC = 306, HT_LINEAR = 307, OTT_FG = 308, TV_ACTIVE = 309, Observation = 310,
        ACTIVITY_MODE_HTS = 311, ACTIVITY_MODE_VIDEO_OTT = 312, ACTIVITY_MODE_AUDIO_RADIO_OTT = 313,
        ACTIVITY_MODE_AUDIO_BT = 314, ACTIVITY_MODE_AUDIO_OPTICAL = 315,
        // Names the VRView presentation (142) uses: the same states under its names, then its own.
        UNKNOWN = ActivityModeNone, STB = ActivityModeSTB, ACTIVITY_MODE_HTS_OUT = ActivityModeHTSOut, ACTIVITY_MODE_MAX = ActivityModeMax,
        Game = ActivityModeGAME, MBR_ACTIVITY_BDP = ActivityModeBD, MBR_ACTIVITY_HTS_BDP = ActivityModeBDHTS,
        MBR_ACTIVITY_OTT = ActivityModeOTT, MBR_ACTIVITY_HTS_OTT = ActivityModeOTTHTS,
        TV = 400, Tv = TV, VideoGame = 401, Html = 402, Audio = 403, O2Ir = 404, VideoPlayer = 405, Background = 406,
        ACTIVITY_MODE_ATV = 410, ACTIVITY_MODE_DTV = 411, ACTIVITY_MODE_HOME = 412, ACTIVITY_MODE_IDLE = 413, ACTIVITY_MODE_SERVICE = 414,
        MBR_ACTIVITY_SAT = 420, MBR_ACTIVITY_HTS_SAT = 421, MBR_ACTIVITY_HTS_ARC = 422, MBR_ACTIVITY_HTS_CEC = 423,
        ONE_DEVICE_HTS_PLAYING = 430, ONE_DEVICE_HTS_NO_PLAYING = 431, ONE_DEVICE_HTS_SELF_POWEROFF = 432, ONE_DEVICE_HTS_OTHER_POWEROFF = 433,
        ONE_DEVICE_BD_PLAYING = 434, ONE_DEVICE_BD_NO_PLAYING = 435, TWO_DEVICE_BOTH_ON = 436, TWO_DEVICE_BOTH_OFF = 437,
        TWO_DEVICE_SELF_POWEROFF = 438, TWO_DEVICE_OTHER_POWEROFF = 439, TWO_DEVICE_MBR_SELF_HW = 440, IN_TRANSITION = 441,
    };

    /// <summary>
    /// Defines the MbrActivityValue.
    /// </summary>
    public enum MbrActivityValue
    {
        /// <summary> Maximum length of activity name </summary>
        MaxNameLen = 501,
        /// <summary> maximum size of provider special keys</summary>
        MaxProviderSpecialKeySize = 20,
        /// <summary> maximum length of supported key map </summary>
        MaxSupportedKeyMapLen = 80,
        /// <summary> maximum length of codeset name </summary>
        MaxCodesetNameLen = 11,
        /// <summary> maximum length of AKSV data </summary>
        MaxAKSVDataSize = 11
    };
}
