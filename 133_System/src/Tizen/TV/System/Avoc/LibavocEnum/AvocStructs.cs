using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace Tizen.TV.System.Avoc
{
    public static partial class LibavocEnum
    {
    /// <summary>
    /// It has the error types of AvocColorSensorInfo.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 28)]
    [Description("@So : libavoc.so@Function : get_size_of_avoc_color_sensor_info_s")]
    public struct AvocColorSensorInfos
    {
        /// <summary>
        /// (ko)     Red ADC 값
        /// </summary>
        [FieldOffset(0)]
        public int iRedADC;
        /// <summary>
        /// (ko)     Green ADC 값
        /// </summary>
        [FieldOffset(4)]
        public int iGreenADC;
        /// <summary>
        /// (ko)     Blue ADC 값
        /// </summary>
        [FieldOffset(8)]
        public int iBlueADC;
        /// <summary>
        /// (ko)     White ADC 값
        /// </summary>
        [FieldOffset(12)]
        public int iWhiteADC;
        /// <summary>
        /// (ko)     Infrared ADC 값
        /// </summary>
        [FieldOffset(16)]
        public int iIRADC;
        /// <summary>
        /// (ko)     Lux 값
        /// </summary>
        [FieldOffset(20)]
        public int iLux;
        /// <summary>
        /// (ko)     Color Temperature 값
        /// </summary>
        [FieldOffset(24)]
        public int iCCT;
    }

    /// <summary>
    /// It has the cases of SystemAvocType.
    /// </summary>
    public enum AvocAutoVolumeTypee
    {
        /// <summary>
        /// // Auto Volume off
        /// </summary>
        AvocAutoVolumeTypeOff = 0,

        /// <summary>
        /// // Auto Volume on, normal level
        /// </summary>
        AvocAutoVolumeTypeNormal = 1,

        /// <summary>
        /// // Auto Volume on, night level
        /// </summary>
        AvocAutoVolumeTypeNight = 2
    };

    /// <summary>
    /// It has the options of SystemAvocType.
    /// </summary>
    public enum AvocColorSpaceTypee
    {
        /// <summary>
        /// // Auto mode
        /// </summary>
        AvocColorSpaceTypeAuto = 0,

        /// <summary>
        /// // Native mode
        /// </summary>
        AvocColorSpaceTypeNative = 1,

        /// <summary>
        /// // Custom mode
        /// </summary>
        AvocColorSpaceTypeCustom = 4,

        /// <summary>
        /// // Bright mode
        /// </summary>
        AvocColorSpaceTypeBright = 5,

        /// <summary>
        /// // DCI-P3
        /// </summary>
        AvocColorSpaceTypeDCIP3 = 10,

        /// <summary>
        /// // adove RGG
        /// </summary>
        AvocColorSpaceTypeAdobeRGB = 11,

        /// <summary>
        /// // BT 709
        /// </summary>
        AvocColorSpaceTypeBT709 = 12
    };

    /// <summary>
    /// It has the color tone option values of SystemAvocType.
    /// </summary>
    public enum AvocColorToneModee
    {
        /// <summary>
        /// // Invalid value
        /// </summary>
        AvocColorToneInvalid = -1,

        /// <summary>
        /// // Off
        /// </summary>
        AvocColorToneOff = 0,

        /// <summary>
        /// // mode cool
        /// </summary>
        AvocColorToneCool = 1,

        /// <summary>
        /// // mode normal
        /// </summary>
        AvocColorToneNormal = 2,

        /// <summary>
        /// // mode warm
        /// </summary>
        AvocColorToneWarm1 = 3,

        /// <summary>
        /// // mode neutral
        /// </summary>
        AvocColorToneWarm2 = 4,

        /// <summary>
        /// // VMFM : cold
        /// </summary>
        AvocMfmColorCool = 5,

        /// <summary>
        /// // VMFM : warm
        /// </summary>
        AvocMfmColorWarm = 6,

        /// <summary>
        /// // VMFM : normal
        /// </summary>
        AvocMfmColorNormal = 7,

        /// <summary>
        /// // VMFM : custom
        /// </summary>
        AvocMfmColorCustom = 8,

        /// <summary>
        /// // mode natural
        /// </summary>
        AvocColorToneNatural = 9
    };

    /// <summary>
    /// It has the brightness mixed mode option values of SystemAvocType.
    /// </summary>
    public enum AvocDedicatedMixTypee
    {
        /// <summary>
        /// // Auto
        /// </summary>
        AvocDedicatedMixType1 = 0,
    };

    /// <summary>
    /// It has the cases of SystemAvocType.
    /// </summary>
    public enum AvocDynamicContrastTypee
    {
        /// <summary>
        /// // Off
        /// </summary>
        AvocDynamicContrastTypeOff = 0,

        /// <summary>
        /// Low
        /// </summary>
        AvocDynamicContrastTypeLow = 1,

        /// <summary>
        /// // Medium
        /// </summary>
        AvocDynamicContrastTypeMedium = 2,

        /// <summary>
        /// High
        /// </summary>
        AvocDynamicContrastTypeHigh = 3,

        /// <summary>
        ///Auto
        /// </summary>
        AvocDynamicContrastTypeAuto = 4,

        /// <summary>
        /// Smart
        /// </summary>
        AvocDynamicContrastTypeSmart = 5,
    };

    /// <summary>
    ///It has the energy saving mode values of SystemAvocType.
    /// </summary>
    public enum AvocEnergySavinge
    {
        /// <summary>
        /// // Off
        /// </summary>
        AvocEnergySavingOff = 0,

        /// <summary>
        /// // Low
        /// </summary>
        AvocEnergySavingLow = 1,

        /// <summary>
        /// // Medium
        /// </summary>
        AvocEnergySavingMedium = 2,

        /// <summary>
        ///  High
        /// </summary>
        AvocEnergySavingHigh = 3,
        /// <summary>
        /// The names the apps use for the values above.
        /// </summary>
        Off = AvocEnergySavingOff,
    };

    /// <summary>
    ///It has the eye saver mode option values of SystemAvocType.
    /// </summary>
    public enum AvocEyeSaverModeTypee
    {
        /// <summary>
        /// // Off
        /// </summary>
        AvocEyeSaverModeOff = 0,

        /// <summary>
        /// // Low
        /// </summary>
        AvocEyeSaverModeLow = 1,

        /// <summary>
        ///  High
        /// </summary>
        AvocEyeSaverModeHigh = 2
    };

    /// <summary>
    /// It has the game mode option values of SystemAvocType.
    /// </summary>
    public enum AvocGameModee
    {
        /// <summary>
        /// // Off
        /// </summary>
        AvocGameModeOff = 0,
        /// <summary>
        /// // On
        /// </summary>
        AvocGameModeOn = 1,
        /// <summary>
        ///  Auto
        /// </summary>
        AvocGameModeAuto = 2,
        /// <summary>
        ///  OnPipeline
        /// </summary>
        AvocGameModeOnPipeline = 3,
        /// <summary>
        /// The names the apps use; the modes the list above lacks take the next numbers.
        /// </summary>
        Off = AvocGameModeOff,
        AvocGameModeFreesync = 4,
        AVOC_GAME_MODE_CLOUD = 5,
    };

    /// <summary>
    /// It has the cases of SystemAvocType.
    /// </summary>
    public enum AvocHDMIMetaTypee
    {
        /// <summary>
        /// SDR
        /// </summary>
        AvocMetaSDR = 0,
        /// <summary>
        /// HDR
        /// </summary>
        AvocMetaHDR = 1,
        /// <summary>
        /// SMPTE_ST_2084
        /// </summary>
        AvocMetaSMPTEST2084 = 2,
        /// <summary>
        /// Future EOTF
        /// </summary>
        AvocMetaFutureEOTF = 3,
        /// <summary>
        /// eMeta Reserved
        /// </summary>
        AvocMetaeMetaReserved = 4
    };

    /// <summary>
    /// It has the cases of SystemAvocType.
    /// </summary>
    public enum AvocHDRTypee
    {
        /// <summary>
        /// // SDR type
        /// </summary>
        AvocHDRTypeSDR = 0,
        /// <summary>
        /// // HDR10 type
        /// </summary>
        AvocHDRTypeHDR10 = 1,
        /// <summary>
        /// // HLG type
        /// </summary>
        AvocHDRTypeHLG = 2,
        /// <summary>
        /// // HDR10+ type
        /// </summary>
        AvocHDRTypeHDR10P = 3,
        /// <summary>
        /// //AvocHDRTypeReserved type
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Obsolete("AvocHDRTypeReserved is deprecated since 9.9.0")]
        AvocHDRTypeReserved = 4,
        /// <summary>
        /// // HDR CUVA type
        /// </summary>
        AvocHDRTypeCuva = 5,
        /// <summary>
        /// // HDR Freesync type
        /// </summary>
        AvocHDRTypeFreesync = 6,
        /// <summary>
        /// // HDR10PGaming type
        /// </summary>
        AvocHDRTypeHDR10PGaming = 7,
        /// <summary>
        /// The names the apps use; the types the list above lacks take the next numbers.
        /// </summary>
        Hdr10 = AvocHDRTypeHDR10,
        Hdr10p = AvocHDRTypeHDR10P,
        Hlg = AvocHDRTypeHLG,
        DolbyVision = 8,
        HdrAuto = 9,
    };

    /// <summary>
    /// It has the cases of SystemAvocType
    /// </summary>
    public enum AvocInputSourcee
    {
        /// <summary>
        /// // HDMI1
        /// </summary>
        AvocSourceHDMI1 = 0x80001,
        /// <summary>
        /// // HDMI2
        /// </summary>
        AvocSourceHDMI2 = 0x80002,
        /// <summary>
        /// // HDMI3
        /// </summary>
        AvocSourceHDMI3 = 0x80003,
        /// <summary>
        /// // HDMI4
        /// </summary>
        AvocSourceHDMI4 = 0x80004,
        /// <summary>
        /// The names the apps use; HDMI5 and HDMI6 follow HDMI4.
        /// </summary>
        AVOC_INPUT_SOURCE_HDMI1 = AvocSourceHDMI1,
        AVOC_INPUT_SOURCE_HDMI2 = AvocSourceHDMI2,
        AVOC_INPUT_SOURCE_HDMI3 = AvocSourceHDMI3,
        AVOC_INPUT_SOURCE_HDMI4 = AvocSourceHDMI4,
        AVOC_INPUT_SOURCE_HDMI5 = 0x80005,
        AVOC_INPUT_SOURCE_HDMI6 = 0x80006,
    };

    /// <summary>
    /// It has the picture mode values of SystemAvocType
    /// </summary>
    public enum AvocPictureModee
    {
        /// <summary>
        /// //None
        /// </summary>
        AvocPictureModeNone = 0,
        /// <summary>
        /// // Entertainment or Dynamic
        /// </summary>
        AvocPictureModeDynamic = 65536,
        /// <summary>
        /// // Standard
        /// </summary>
        AvocPictureModeStandard = 65537,
        /// <summary>
        /// // Movie
        /// </summary>
        AvocPictureModeMovie = 65538,
        /// <summary>
        /// // Calibration night
        /// </summary>
        AvocPictureModeCalNight = 65539,
        /// <summary>
        /// // Calibration day
        /// </summary>
        AvocPictureModeCalDay = 65540,
        /// <summary>
        /// // Entertainment
        /// </summary>
        AvocPictureModeEntertainment = 65541,
        /// <summary>
        /// // Natural
        /// </summary>
        AvocPictureModeNatural = 65542,
        /// <summary>
        /// // Game
        /// </summary>
        AvocPictureModeGame = 65547,
        /// <summary>
        /// // Senior
        /// </summary>
        [Obsolete("AvocPictureModeSenior is deprecated since 8.8.0 ")]
        AvocPictureModeSenior = 65548,
        /// <summary>
        ///Game - HDR10+
        /// </summary>
        AvocPictureModeGameHdr10p = 65549,
        /// <summary>
        ///Game - HDR10+ Advanced
        /// </summary>
        AvocPictureModeGameHdr10pAdvanced = 65551,
        /// <summary>
        /// //Eco
        /// </summary>
        AvocPictureModeEco = 65552,
        /// <summary>
        /// //AllShare
        /// </summary>
        AvocPictureModeShopAndMallVideo = 131072,
        /// <summary>
        /// //Terminal Video
        /// </summary>
        AvocPictureModeTerminalVideo = 131073,
        /// <summary>
        /// //Easy Setting Video
        /// </summary>
        AvocPictureModeOfficeAndSchoolVideo = 131074,
        /// <summary>
        /// //Wall Video
        /// </summary>
        AvocPictureModeVideoWallVideo = 131075,
        /// <summary>
        /// //AllShare text
        /// </summary>
        AvocPictureModeShopAndMallText = 131076,
        /// <summary>
        /// //Terminal Text
        /// </summary>
        AvocPictureModeTerminalText = 131077,
        /// <summary>
        /// //Easy Setting Text
        /// </summary>
        AvocPictureModeOfficeAndSchoolText = 131078,
        /// <summary>
        /// //Wall Text
        /// </summary>
        AvocPictureModeVideoWallText = 131079,
        /// <summary>
        /// //Color Calibration
        /// </summary>
        AvocPictureModeCalibration = 131080,
        /// <summary>
        /// //SDR Plus Video
        /// </summary>
        AvocPictureModeSDRPlusVideo = 131081,
        /// <summary>
        /// //SDR Plus Text
        /// </summary>
        AvocPictureModeSDRPlusText = 131082,
        /// <summary>
        /// //HDR Plus Video
        /// </summary>
        AvocPictureModeHDRPlusVideo = 131083,
        /// <summary>
        /// //HDR Plus Text
        /// </summary>
        AvocPictureModeHDRPlusText = 131084,
        /// <summary>
        /// //DICOM
        /// </summary>
        AvocPictureModeDicom = 131092,
        /// <summary>
        ///Easy setting video (NR off)
        /// </summary>
        AvocPictureModeOfficeVideoNrOff = 131094,
        /// <summary>
        ///Enhanced office video (NR off)
        /// </summary>
        AvocPictureModeOfficeVideoNrOffHDR = 131095,
        /// <summary>
        ///  Adapative picture
        /// </summary>
        AvocPictureModeAdapative = 131096,
        /// <summary>
        ///  Adaptive HDR
        /// </summary>
        AvocPictureModeAdaptiveHDR = 131097,
        /// <summary>
        /// //All Non-Volatile(Reserve 0x30000(C0 Save 0x10000, C1 rsvd 0x20000)
        /// </summary>
        AvocPictureModeNonVolatileAll = 196608,
        /// <summary>
        /// //See Color
        /// </summary>
        AvocPictureModeSeeColor = 0x50007,
        /// <summary>
        /// //Ambient
        /// </summary>
        AvocPictureModeAmbient = 0x50008,
        /// <summary>
        ///  RetailMall Bright
        /// </summary>
        AvocPictureModeRetailBright = 0x50009,
        /// <summary>
        ///  Game Freesync Premium Pro
        /// </summary>
        AvocPictureModeGameFreesyncPremiumPro = 0x50010,
        /// <summary>
        /// RetailMall Dark
        /// </summary>
        AvocPictureModeRetailDark = 0x5000A,
        /// <summary>
        /// MultiView
        /// </summary>
        AvocPictureModeMultiView = 0x5000B, // multiview common mode
        /// <summary>
        /// MultiviewDynamic
        /// </summary>
        AvocPictureModeMultiviewDynamic = 0x5000C, // multiview common mode
        /// <summary>
        /// MultiviewStandard
        /// </summary>
        AvocPictureModeMultiviewStandard = 0x5000D, // multiview common mode
        /// <summary>
        /// MultiviewNatural
        /// </summary>
        AvocPictureModeMultiviewNatural = 0x5000E, // multiview common mode
        /// <summary>
        /// MultiviewMovie
        /// </summary>
        AvocPictureModeMultiviewMovie = 0x5000F,
        /// <summary>
        /// EyeSaver Low Android
        /// </summary>
        AvocPictureModeEyeSaverLAv = 0x50011,// EyeSaverLAv/EyeSaverHAv(AV), EyeSaverLPc/EyeSaverHPc(PC)
        /// <summary>
        /// EyeSaver High Android
        /// </summary>
        AvocPictureModeEyeSaverHAv = 0x50012,// EyeSaverLAv/EyeSaverHAv(AV), EyeSaverLPc/EyeSaverHPc(PC)
        /// <summary>
        /// EyeSaver Low Pc
        /// </summary>
        AvocPictureModeEyeSaverLPc = 0x50013,// EyeSaverLAv/EyeSaverHAv(AV), EyeSaverLPc/EyeSaverHPc(PC)
        /// <summary>
        /// EyeSaver High Pc
        /// </summary>
        AvocPictureModeEyeSaverHPc = 0x50014,// EyeSaverLAv/EyeSaverHAv(AV), EyeSaverLPc/EyeSaverHPc(PC)
        /// <summary>
        /// Game RPG
        /// </summary>
        AvocPictureModeGameRpg = 0x50015,
        /// <summary>
        /// Game RTS
        /// </summary>
        AvocPictureModeGameRts = 0x50016,
        /// <summary>
        /// Game FPS
        /// </summary>
        AvocPictureModeGameFps = 0x50017,
        /// <summary>
        /// Game Sports
        /// </summary>
        AvocPictureModeGameSports = 0x50018,
        /// <summary>
        ///New Home
        /// </summary>
        AvocPictureModeNewHome = 0x50019,
        /// <summary>
        /// Multiview eco
        /// </summary>
        AvocPictureModeMultiviewEco = 0x5001B, // multiview common mode
        /// <summary>
        /// TV Access Projector
        /// </summary>
        AvocPictureModeTvAccessProjector = 0x5001D,// (For factory only)
        /// <summary>
        /// TV Access Monitor
        /// </summary>
        AvocPictureModeTvAccessMonitor = 0x5001E,// (For factory only)
        /// <summary>
        ///  Game Eco
        /// </summary>
        AvocPictureModeGameEco = 0x5001F,
        /// <summary>
        /// (ko) Colosys.Colorimetry - 색재현범위 (sRGB)
        /// </summary>
        AvocPictureModeSrgb = 0x50020,
        /// <summary>
        /// (ko) Colosys.Colorimetry - 색재현범위 (BT709)
        /// </summary>
        AvocPictureModeBt709 = 0x50021,
        /// <summary>
        /// (ko) Colosys.Colorimetry - 색재현범위 (DCI-P3)
        /// </summary>
        AvocPictureModeDcip3 = 0x50022,
        /// <summary>
        /// (ko) Colosys.Colorimetry - 색재현범위 (Custom1)
        /// </summary>
        AvocPictureModeCustom1 = 0x50023,
        /// <summary>
        /// (ko) Colosys.Colorimetry - 색재현범위 (Custom2)
        /// </summary>
        AvocPictureModeCustom2 = 0x50024,
        /// <summary>
        ///HDR Standard
        /// </summary>
        AvocPictureModeStandardHDR = 0x60000,
        /// <summary>
        /// Movie HDR
        /// </summary>
        AvocPictureModeMovieHDR = 0x60001,
        /// <summary>
        /// CalNight HDR
        /// </summary>
        AvocPictureModeCalNightHDR = 0x60002,
        /// <summary>
        /// CalDay HDR
        /// </summary>
        AvocPictureModeCalDayHDR = 0x60003,
        /// <summary>
        /// SDR+ Mode
        /// </summary>
        AvocPictureModeSdrPlus = 0x60004,
        /// <summary>
        /// HDR+ Mode
        /// </summary>
        AvocPictureModeHdrPlus = 0x60005,
        /// <summary>
        /// Game HDR
        /// </summary>
        AvocPictureModeGameHDR = 0x60006,
        /// <summary>
        /// Game HDR Amd
        /// </summary>
        AvocPictureModeGameHDRAmd = 0x60007,
        /// <summary>
        /// Dynamic HDR
        /// </summary>
        AvocPictureModeDynamicHDR = 0x60008,
        /// <summary>
        /// Game HDR Basic
        /// </summary>
        AvocPictureModeGameHDRBasic = 0x60009,
        /// <summary>
        /// Game HDR Advanced
        /// </summary>
        AvocPictureModeGameHDRAdvanced = 0x6000A,
        /// <summary>
        /// Eco HDR
        /// </summary>
        AvocPictureModeEcoHDR = 0x6000B,
        /// <summary>
        /// (ko) HDR graphic or pc mode/Colosys.Colorimetry - 색재현범위 (sRGB)
        /// </summary>
        AvocPictureModeSrgbHdr = 0x6000C,
        /// <summary>
        /// (ko) HDR graphic or pc mode/Colosys.Colorimetry - 색재현범위 (BT709)
        /// </summary>
        AvocPictureModeBt709Hdr = 0x6000D,
        /// <summary>
        /// (ko) HDR graphic or pc mode/Colosys.Colorimetry - 색재현범위 (DCI-P3)
        /// </summary>
        AvocPictureModeDcip3Hdr = 0x6000E,
        /// <summary>
        /// (ko) HDR graphic or pc mode/Colosys.Colorimetry - 색재현범위 (Custom1)
        /// </summary>
        AvocPictureModeCustom1Hdr = 0x6000F,
        /// <summary>
        /// (ko) HDR graphic or pc mode/Colosys.Colorimetry - 색재현범위 (Custom2)
        /// </summary>
        AvocPictureModeCustom2Hdr = 0x60010,
        /// <summary>
        /// (ko) Game Eco HDR mode
        /// </summary>
        AvocPictureModeGameEcoHdr = 0x60011,
        /// <summary>
        /// (ko) Game Eco PC HDR mode
        /// </summary>
        AvocPictureModeGamePcEcoHdr = 0x60012,
        /// <summary>
        /// (ko) Ko.G24_CCH.19-058
        /// PC DYNAMIC NON-HDR mode
        /// </summary>
        AvocPictureModeDynamicPc = 0x10005,
        /// <summary>
        /// (ko) Ko.G24_CCH.19-058 
        /// PC STANDARD NON-HDR mode
        /// </summary>
        AvocPictureModeStandardPc = 0x70001,
        /// <summary>
        /// (ko) Ko.G24_CCH.19-058
        /// PC GAME NON-HDR mode
        /// </summary>
        AvocPictureModeGamePc = 0x70002,
        /// <summary>
        /// (ko) Ko.G24_CCH.19-058
        /// PC DYNAMIC HDR mode
        /// </summary>
        AvocPictureModeDynamicPcHdr = 0x70003,
        /// <summary>
        /// (ko) Ko.G24_CCH.19-058
        /// PC STANDARD HDR mode
        /// </summary>
        AvocPictureModeStandardPcHdr = 0x70004,
        /// <summary>
        /// (ko) Ko.G24_CCH.19-058
        /// PC GAME HDR mode
        /// </summary>
        AvocPictureModeGamePcHdr = 0x70005,
        /// <summary>
        /// (ko) Ko.G24_CCH.19-058
        /// PC GAME HDR AMD mode
        /// </summary>
        AvocPictureModeGamePcHDRAmd = 0x70006,
        /// <summary>
        /// (ko) Ko.G24_CCH.19-058
        /// PC GAME Freesync Premium Pro mode
        /// </summary>
        AvocPictureModeGamePcFreesyncPremiumPro = 0x70007,
        /// <summary>
        /// (ko) Ko.G24_CCH.19-058
        /// PC GAME RPG mode
        /// </summary>
        AvocPictureModeGamePcRpg = 0x70008,
        /// <summary>
        /// (ko) Ko.G24_CCH.19-058
        /// PC GAME RTS mode
        /// </summary>
        AvocPictureModeGamePcRts = 0x70009,
        /// <summary>
        /// (ko) Ko.G24_CCH.19-058
        /// PC GAME FPS mode
        /// </summary>
        AvocPictureModeGamePcFps = 0x7000A,
        /// <summary>
        /// (ko) Ko.G24_CCH.19-058
        /// PC GAME Sports mode
        /// </summary>
        AvocPictureModeGamePcSports = 0x7000B,
        /// <summary>
        /// (ko) Ko.G24_CCH.19-058
        /// PC GAME HDR10+ mode
        /// </summary>
        AvocPictureModeGamePcHdr10p = 0x7000C,
        /// <summary>
        /// (ko) Ko.G24_CCH.19-058
        /// PC GAME HDR10+ Advanced mode
        /// </summary>
        AvocPictureModeGamePcHdr10pAdvanced = 0x7000D,
        /// <summary>
        /// (ko) Ko.G24_CCH.19-058
        /// PC GAME HDR Basic mode
        /// </summary>
        AvocPictureModeGamePcHdrBasic = 0x7000E,
        /// <summary>
        /// (ko) Ko.G24_CCH.19-058
        /// PC GAME HDR Advanced mode
        /// </summary>
        AvocPictureModeGamePcHdrAdvanced = 0x7000F,
        /// <summary>
        /// (ko) Ko.G24_CCH.19-058
        /// GAME original mode
        /// 2020 신규 game original mode (native 포팅)
        /// </summary>
        AvocPictureModeGameOriginal = 0x70010,
        /// <summary>
        /// (ko) Ko.G24_CCH.19-058
        /// GAME CUSTOM 1 mode
        /// 2020 신규 game original mode (native 포팅)
        /// </summary>
        AvocPictureModeGameCustom1 = 0x70011,
        /// <summary>
        /// (ko) Ko.G24_CCH.19-058
        /// GAME CUSTOM 2 mode
        /// 2020 신규 game original mode (native 포팅)
        /// </summary>
        AvocPictureModeGameCustom2 = 0x70012,
        /// <summary>
        /// (ko) Ko.G24_CCH.19-058
        /// GAME PC ORIGINAL mode
        /// </summary>
        AvocPictureModeGamePcOriginal = 0x70013,
        /// <summary>
        /// (ko) Ko.G24_CCH.19-058
        /// GAME PC CUSTOM 1 mode
        /// </summary>
        AvocPictureModeGamePcCustom1 = 0x70014,
        /// <summary>
        /// (ko) Ko.G24_CCH.19-058
        /// GAME PC CUSTOM 2 mode
        /// </summary>
        AvocPictureModeGamePcCustom2 = 0x70015,
        /// <summary>
        /// (ko) Ko.G24_CCH.19-058
        /// PC ECO NON-HDR mode
        /// </summary>
        AvocPictureModeEcoPc = 0x70017,
        /// <summary>
        /// (ko) Ko.G24_CCH.19-058
        /// PC ECO HDR mode
        /// </summary>
        AvocPictureModeEcoPcHdr = 0x70018,
        /// <summary>
        /// (ko) Ko.G24_CCH.19-058
        /// PC GAME Eco mode
        /// </summary>
        AvocPictureModeGamePcEco = 0x70019,
        /// <summary>
        /// (ko) Intelligent mode
        /// </summary>
        AvocPictureModeIntelligent = 0x90000,
        /// <summary>
        /// (ko) Intelligent HDR mode
        /// </summary>
        AvocPictureModeIntelligentHDR = 0x90001,
        /// <summary>
        /// (ko) Intelligent Comfort mode
        /// </summary>
        AvocPictureModeIntelligentComfort = 0x90002,
        /// <summary>
        /// (ko) Intelligent Comfort HDR mode
        /// </summary>
        AvocPictureModeIntelligentComfortHDR = 0x90003,
        /// <summary>
        /// (ko) AvocPictureModeFilmMaker mode
        /// </summary>
        AvocPictureModeFilmMaker = 0xA0000,
        /// <summary>
        /// (ko) AvocPictureModeFilmMakerHDR mode
        /// </summary>
        AvocPictureModeFilmMakerHDR = 0xA0001,
        /// <summary>
        ///  (ko) Intelligent mode
        /// </summary>
        AvocPictureModeAll = 0x90000, //Temporarily defined as intelligent mode
        /// <summary>
        /// (ko) Picture mode path mask
        /// </summary>
        AvocPictureModeMask = 0xFF0000,
        /// <summary>
        /// (ko) Picture mode path max(Tizen 5.5 IPC & Vendor common max value)
        /// </summary>
        AvocPictureModeMAX = 0xFFFFFF,
        /// <summary>
        ///  (ko)  Game Boost (5.5)
        /// </summary>
        [Obsolete("AvocPictureModeGameBoost is deprecated since 5.5.0 ")]
        AvocPictureModeGameBoost = 0x80000,
        /// <summary>
        /// (ko)  Game Boost HDR (5.5)
        /// </summary>
        [Obsolete("AvocPictureModeGameBoostHdr is deprecated since 5.5.0 ")]
        AvocPictureModeGameBoostHdr = 0x80001,
        /// <summary>
        /// The names the apps use; modes with no value above take numbers from 0xE00001 on.
        /// </summary>
        AVOC_PIC_MODE_INVALID = AvocPictureModeNone,
        AVOC_PICTURE_MODE_GAME = AvocPictureModeGame,
        AVOC_PIC_MODE_DYNAMIC_MOVIE = AvocPictureModeDynamic,
        AVOC_PIC_MODE_STANDARD_MOVIE = AvocPictureModeStandard,
        AVOC_PIC_MODE_NATURAL_EXTERNAL_INPUT = AvocPictureModeNatural,
        AVOC_PIC_MODE_MOVIE_EXTERNAL_INPUT = AvocPictureModeMovie,
        AVOC_PIC_MODE_GAME_EXTERNAL_INPUT = AvocPictureModeGame,
        AVOC_PIC_MODE_INVALID_HDR_MOVIE = AvocPictureModeMovieHDR,
        AVOC_PIC_MODE_INVALID_HDR_GAME = AvocPictureModeGameHDR,
        AVOC_PIC_MODE_INVALID_UHD_STANDARD_SDRINHDR = AvocPictureModeStandardHDR,
        AVOC_PIC_MODE_FILM_MAKER_MODE = AvocPictureModeFilmMaker,
        AVOC_PIC_MODE_AI_PICTURE_MOVIE_2018 = AvocPictureModeIntelligent,
        AVOC_PIC_MODE_RETAIL_BRIGHT = AvocPictureModeRetailBright,
        AVOC_PIC_MODE_RETAIL_BRIGHT_2017_1 = AvocPictureModeRetailDark,
        AVOC_PICTURE_MODE_INVALID_STANDARD_ECO = AvocPictureModeEco,
        AVOC_PIC_MODE_DYNAMIC_EXTERNAL_INPUT = 0xE00001,
        AVOC_PIC_MODE_DYNAMIC_CLOUD_LIFE = 0xE00002,
        AVOC_PIC_MODE_INVALID_FHD_DYNAMIC = 0xE00003,
        AVOC_PIC_MODE_STANDARD_CLOUD_LIFE = 0xE00004,
        AVOC_PIC_MODE_STANDARD_HEVC = 0xE00005,
        AVOC_PIC_MODE_STANDARD_4K_FHD = 0xE00006,
        AVOC_PIC_MODE_INVALID_UHD_STANDARD = 0xE00007,
        AVOC_PIC_MODE_INVALID_FHD_STANDARD = 0xE00008,
        AVOC_PIC_MODE_NATURAL_4K_FHD = 0xE00009,
        AVOC_PIC_MODE_MOVIE_4K_FHD = 0xE0000A,
        AVOC_PIC_MODE_GAME_4K_FHD = 0xE0000B,
        AVOC_PIC_MODE_INVALID_FHD_GAME = 0xE0000C,
        AVOC_PIC_MODE_STANDARD_HEVC_HTC = 0xE0000D,
        AVOC_PIC_MODE_STANDARD_HEVC_HTC_OFF = 0xE0000E,
        AVOC_PIC_MODE_HDR_PLUS_GAME = 0xE0000F,
        AVOC_PIC_MODE_HDR_PLUS_GAME_ON = 0xE00010,
        AVOC_PIC_MODE_FILM_MAKER_MODE_CROP = 0xE00011,
        AVOC_PIC_MODE_AI_PICTURE_MOVIE_2018_EASY = 0xE00012,
        AVOC_PICTURE_MODE_INVALID_UHD_STANDARD_ECO = 0xE00013,
        AVOC_PICTURE_MODE_INVALID_UHD_DYNAMIC_ECO = 0xE00014,
    };

    /// <summary>
    /// It has the cases of SystemAvocType.
    /// </summary>
    public enum AvocSaveTypee
    {
        /// <summary>
        /// // No save
        /// </summary>
        AvocNoSave = 0,
        /// <summary>
        /// // Save
        /// </summary>
        AvocSave = 1,
        /// <summary>
        /// // Save default
        /// </summary>
        AvocSaveDefault = 2,
        /// <summary>
        /// The names the apps use for the values above.
        /// </summary>
        AVOC_SAVE_TYPE_CUR = AvocNoSave,
        AVOC_SAVE_TYPEE_CUR = AvocNoSave,
        Current = AvocNoSave,
        AVOC_SAVE_MODE_SHOW_VALUE = AvocNoSave,
        AVOC_SAVETYPE_NORMAL = AvocSave,
        AVOC_USER_CHANGE = AvocSave,
        AvocSaveNormal = AvocSave,
        AvocSaveTypeSave = AvocSave,
        Settings = AvocSave,
        AVOC_SAVE_LOCAL_LEARNING = AvocSave,
        AvocSaveTypeBm = AvocSave,
        eAVOC_SAVE_TYPE_FACTORY = AvocSaveDefault,
    };

    /// <summary>
    /// It has the cases of SystemAvocType.
    /// </summary>
    public enum AvocSettingOnOffe
    {
        /// <summary>
        /// // Off
        /// </summary>
        AvocSettingOff = 0,
        /// <summary>
        /// // On
        /// </summary>
        AvocSettingOn = 1,
        /// <summary>
        /// The names the apps use for the values above.
        /// </summary>
        Off = AvocSettingOff,
        On = AvocSettingOn,
        AVOC_ON = AvocSettingOn,
        ON = AvocSettingOn,
    };

    /// <summary>
    /// It has the autp motion pluse option values of SystemAvocType.
    /// </summary>
    public enum AvocAutoMotionPluse
    {
        /// <summary>
        /// (ko) Off/CINEMA SMOOTH OFF
        /// </summary>
        AvocAutoMotionPlusOff,
        /// <summary>
        /// (ko) CINEMA SMOOTH CLEAR/CLEAR
        /// </summary>
        AvocAutoMotionPlusClear,
        /// <summary>
        /// (ko) CINEMA SMOOTH STANDARD/STANDRAD
        /// </summary>
        AvocAutoMotionPlusStandard,
        /// <summary>
        /// (ko) CINEMA SMOOTH SMOOTH/SMOOTH
        /// </summary>
        AvocAutoMotionPlusSmooth,
        /// <summary>
        /// (ko) C1,C2
        /// </summary>
        AvocAutoMotionPlusCustom,
    }
    }
}
