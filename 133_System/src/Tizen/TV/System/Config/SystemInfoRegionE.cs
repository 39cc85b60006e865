/*
 * Declares the fixed value sets for a TV's system configuration, from broadcast region and tuner
 * capabilities to screen, sound, USB and Wi-Fi settings. Every enum here is backed by uint except
 * the Wi-Fi region, which is int so that it can hold -1. The System import supplies the Flags
 * attribute that the two bitmask enums use. Several enums give more than one name to the same
 * number, so names and numbers do not map one to one.
 */
using System;

namespace Tizen.TV.System.Config
{
    /// <summary>
    /// Defines the region for SystemInfo
    /// </summary>
    public enum SystemInfoRegionE : uint {
        /// <summary>
        /// Zero is the default value of the enum, so an unassigned field reads as this kind and
        /// also as Invalid, which shares the number.
        /// </summary>
        SystemInfoRegionKindUnknown = 0,
        SystemInfoRegionKindKor = 1,
        SystemInfoRegionKindUsa = 2,
        SystemInfoRegionKindBra = 3,
        SystemInfoRegionKindPaneuro = 4,
        SystemInfoRegionKindChi = 5,
        SystemInfoRegionKindHkg = 6,
        SystemInfoRegionKindPannordig = 7,
        SystemInfoRegionKindAsiaAtv = 8,
        SystemInfoRegionKindAsiaDtv = 9,
        SystemInfoRegionKindTaiwan = 10,
        SystemInfoRegionKindNorthafrica = 11,
        SystemInfoRegionKindPhi = 12,
        SystemInfoRegionKindColombia = 13,
        SystemInfoRegionKindChile = 14,
        SystemInfoRegionKindPeru = 15,
        SystemInfoRegionKindJapan = 16,
        SystemInfoRegionKindSaAtv = 17,
        SystemInfoRegionKindArgDtv = 18,
        SystemInfoRegionKindEdDtv = 19,
        SystemInfoRegionKindUruguay = 20,
        SystemInfoRegionKindParaguay = 21,
        SystemInfoRegionKindSouthafrica = 22,
        SystemInfoRegionKindIndiaAtv = 23,
        SystemInfoRegionKindChiAtv = 24,
        SystemInfoRegionKindSelaAtv = 25,
        SystemInfoRegionKindSelaDvb = 26,
        SystemInfoRegionKindSelaIsdb = 27,
        SystemInfoRegionKindPanama = 28,
        SystemInfoRegionKindEcuador = 29,
        SystemInfoRegionKindPhiDtv = 30,
        SystemInfoRegionKindAfricaAtv = 31,
        SystemInfoRegionKindAfricaDtv = 32,
        SystemInfoRegionKindIndiaDtv = 33,
        SystemInfoRegionKindSwAsiaAtv = 34,
        SystemInfoRegionKindCuba = 35,
        SystemInfoRegionKindSelaAtsc = 36,
        SystemInfoRegionKindBraDvb = 37,
        SystemInfoRegionKindPeruDvb = 38,
        SystemInfoRegionKindPhiDtvDvb = 39,
        SystemInfoRegionKindChileDvb = 40,
        SystemInfoRegionKindUruguayDvb = 41,
        SystemInfoRegionKindParaguayDvb = 42,
        SystemInfoRegionKindArgDtvDvb = 43,
        SystemInfoRegionKindEquadorDvb = 44,
        /// <summary>
        /// Max is one past the last real kind (44), so a check of value &lt; Max accepts 0 to 44.
        /// All comes after Max, so that check rejects it.
        /// </summary>
        SystemInfoRegionKindMax = 45,
        SystemInfoRegionKindAll = 46,
        /// <summary>
        /// The names the apps use; regions with no kind above take numbers from 100 on.
        /// </summary>
        Invalid = SystemInfoRegionKindUnknown,
        /// <summary>
        /// Each alias below reuses the number of a kind above. Enum.Parse maps both "US" and "USA"
        /// to 2. Enum.ToString on 2 returns only one of the names that share it, and .NET does not
        /// define which one, so code should compare values, not names.
        /// </summary>
        US = SystemInfoRegionKindUsa,
        USA = SystemInfoRegionKindUsa,
        KR = SystemInfoRegionKindKor,
        BRAZIL = SystemInfoRegionKindBra,
        /// <summary>
        /// These two names differ only in case. Enum.Parse without ignoreCase needs the exact
        /// spelling. With ignoreCase, either spelling yields 3.
        /// </summary>
        Brazil = SystemInfoRegionKindBra,
        JAPAN = SystemInfoRegionKindJapan,
        PARAGUAY = SystemInfoRegionKindParaguay,
        PY = SystemInfoRegionKindParaguay,
        PERU = SystemInfoRegionKindPeru,
        PE = SystemInfoRegionKindPeru,
        PHILIPPINES = SystemInfoRegionKindPhi,
        Philippines = SystemInfoRegionKindPhi,
        ARGENTINA = SystemInfoRegionKindArgDtv,
        AR = SystemInfoRegionKindArgDtv,
        COLOMBIA = SystemInfoRegionKindColombia,
        ECUADOR = SystemInfoRegionKindEcuador,
        EC = SystemInfoRegionKindEcuador,
        CL = SystemInfoRegionKindChile,
        UY = SystemInfoRegionKindUruguay,
        /// <summary>
        /// Europe takes the Paneuro kind (4). No alias here is named after any other European kind.
        /// </summary>
        Europe = SystemInfoRegionKindPaneuro,
        /// <summary>
        /// Both India names map to the IndiaDtv kind (33), not IndiaAtv (23), so parsing either
        /// name never yields the Atv number.
        /// </summary>
        India = SystemInfoRegionKindIndiaDtv,
        SYSTEM_INFO_REGION_INDIA = SystemInfoRegionKindIndiaDtv,
        Asia = SystemInfoRegionKindAsiaDtv,
        Taiwan = SystemInfoRegionKindTaiwan,
        /// <summary>
        /// From here, regions with no kind get numbers from 100 upward, which leaves 47 to 99
        /// unused. These numbers lie above both Max and All. For example, MEXICO is 105, so any
        /// value &lt; Max range test rejects it.
        /// </summary>
        LATAM = 100,
        NICARAGUA = 101,
        VIETNAM = 102,
        GUATEMALA = 103,
        MALAYSIA = 104,
        MEXICO = 105,
        THAILAND = 106,
        CANADA = 107,
        US_CABLE = 108,
        SYSTEM_INFO_REGION_SELA = 109,
        SYSTEM_INFO_REGION_LATIN_AMERICA = 110,
        SYSTEM_INFO_REGION_ARABIA = 111,
        SYSTEM_INFO_REGION_CIS = 112,
        SYSTEM_INFO_REGION_AP = 113,
        SYSTEM_INFO_REGION_OCEANIA = 114,
        COSTARICA = 115,
        EL_SALVADOR = 116,
        GUIANA = 117,
        HONDURAS = 118,
        EU1 = 119,
        EU2 = 120,
        ME2 = 121,
        NA1 = 122,
        NA2 = 123,
        ME_AF_IN = 124,
        AP1 = 125,
        LA1 = 126,
        CDE = 127,
        VE = 128,
        Australia = 129,
        NewZealand = 130,
        /// <summary>
        /// CA and CR are aliases of CANADA (107) and COSTARICA (115), not new numbers.
        /// </summary>
        CA = CANADA,
        CR = COSTARICA,
    }

    /// <summary>
    /// Defines the Run energy mode for SystemInfo
    /// </summary>
    public enum SystemInfoRunEwE : uint {
        /// <summary>
        /// The numbers are ordinal codes, not durations. 168h is 9 and comes after 1440h at 8, so
        /// sorting or comparing by the numeric value does not order the modes by time.
        /// </summary>
        SystemInfoRunEwOff = 0,
        SystemInfoRunEw10m = 1,
        SystemInfoRunEw2h = 2,
        SystemInfoRunEw120h = 3,
        SystemInfoRunEw240h = 4,
        SystemInfoRunEw480h = 5,
        SystemInfoRunEw720h = 6,
        SystemInfoRunEw960h = 7,
        SystemInfoRunEw1440h = 8,
        SystemInfoRunEw168h = 9,
    }

    /// <summary>
    /// Defines the Satellite options for SystemInfo
    /// </summary>
    [Flags]
    public enum SystemInfoSatelliteMaskE : uint {
        /// <summary>
        /// Each operator owns one bit, so a set is built with |. For example, Tivu | FreeSat is
        /// 0x5. None is 0, so HasFlag(None) is true for every value, and a set should be tested
        /// with (mask &amp; bit) != 0.
        /// </summary>
        SystemInfoMaskSatelliteNone = 0x00000000,
        SystemInfoMaskSatelliteTivu = 0x00000001,
        SystemInfoMaskSatelliteCanalDigital = 0x00000002,
        SystemInfoMaskSatelliteFreeSat = 0x00000004,
        SystemInfoMaskSatelliteCdTvv = 0x00000008,
        SystemInfoMaskSatelliteAstraHdPlus = 0x00000010,
        SystemInfoMaskSatelliteTntsat = 0x00000020,
        SystemInfoMaskSatelliteDigitalPlus = 0x00000040,
        SystemInfoMaskSatelliteCyfraPlus = 0x00000080,
        SystemInfoMaskSatelliteDsmart = 0x00000100,
        SystemInfoMaskSatelliteDigiturk = 0x00000200,
        SystemInfoMaskSatelliteSkyd = 0x00000400,
        SystemInfoMaskSatelliteFransat = 0x00000800,
        SystemInfoMaskSatelliteNnk = 0x00001000,
        SystemInfoMaskSatelliteOrf = 0x00002000,
        SystemInfoMaskSatelliteSkylink = 0x00004000,
        SystemInfoMaskSatelliteFreeviewnz = 0x00008000,
        SystemInfoMaskSatelliteAirtel = 0x00010000,
        SystemInfoMaskSatelliteHdAustria = 0x00020000,
        SystemInfoMaskSatelliteOtau = 0x00040000,
        /// <summary>
        /// This is bit 19, the highest named bit. That gives 20 named bits, and bits 20 to 31 have
        /// no name. If a value sets one of those bits, ToString prints the number instead of a list
        /// of names.
        /// </summary>
        SystemInfoMaskSatelliteMagyarorszag = 0x00080000,
    }

    /// <summary>
    /// Defines the Screen Mirroring mode for SystemInfo
    /// </summary>
    public enum SystemInfoScreenMirroringE : uint {
        /// <summary>
        /// Off is 0, so it is the default. The 2k and 4k modes follow as 1 and 2.
        /// </summary>
        SystemInfoScreenMirroringOff = 0,
        SystemInfoScreenMirroring2k = 1,
        SystemInfoScreenMirroring4k = 2
    }

    /// <summary>
    /// Defines the Smart Control type for SystemInfo
    /// </summary>
    public enum SystemInfoSmartControlTypeE : uint {
        /// <summary>
        /// Economic is 0, so an unset value reads as Economic.
        /// </summary>
        SystemInfoScTypeEconomic = 0,
        SystemInfoScTypePremium = 1,
        SystemInfoScTypeWhite = 2,
        SystemInfoScTypeWhiteEconomic = 3,
        SystemInfoScTypeSilverWall = 4,
        SystemInfoScTypeWhiteSerif = 5,
        SystemInfoScTypeWhiteSero = 6,
        SystemInfoScTypeWhiteSerif2018 = 7,
        SystemInfoScTypeEfficient = 8,
        SystemInfoScTypeWhiteCompact = 9,
        SystemInfoScTypeY23Black = 10,
        SystemInfoScTypeY23BlackEntry = 11,
        SystemInfoScTypeY23Metal = 12,
        SystemInfoScTypeY23White = 13,
        SystemInfoScTypeY23BlackAot = 14,
        SystemInfoScTypeY23WhiteAot = 15,
    }

    /// <summary>
    /// Defines the Smart Led Demo mode for SystemInfo
    /// </summary>
    public enum SystemInfoSmartLedDemo : uint {
        /// <summary>
        /// Left is 0, so it is the default side.
        /// </summary>
        SystemInfoSmartLedDemoLeft = 0,
        SystemInfoSmartLedDemoRight = 1,
    }

    /// <summary>
    /// Defines the Sound System mode for SystemInfo
    /// </summary>
    public enum SystemInfoSoundSystemE : uint {
        /// <summary>
        /// Auto is 0, so an unset sound system reads as Auto.
        /// </summary>
        SystemInfoSoundSysAuto = 0,
        SystemInfoSoundSysBg = 1,
        SystemInfoSoundSysI = 2,
        SystemInfoSoundSysDk = 3,
        SystemInfoSoundSysM = 4,
        SystemInfoSoundSysL = 5,
    }

    /// <summary>
    /// Defines the area of the build for SystemInfo
    /// </summary>
    public enum SystemInfoSubmicomE : uint {
        /// <summary>
        /// Us is 0, so it is the default area.
        /// </summary>
        SystemInfoSubmicomUs = 0,
        SystemInfoSubmicomEu = 1
    }

    /// <summary>
    /// Defines the Tuner kind for SystemInfo
    /// </summary>
    [Flags]
    public enum SystemInfoTunerKindE : uint {
        /// <summary>
        /// No Tuner  or Unknown Tuner
        /// </summary>
        SystemInfoTunerVoid = 0x00000000,
        /// <summary>
        /// Tuner Kind T
        /// </summary>
        SystemInfoTunerT = 0x00000001,
        /// <summary>
        /// Tuner Kind T2
        /// </summary>
        SystemInfoTunerT2 = 0x00000002,
        /// <summary>
        /// Tuner Kind C
        /// </summary>
        SystemInfoTunerC = 0x00000004,
        /// <summary>
        /// Tuner Kind S
        /// </summary>
        SystemInfoTunerS = 0x00000008,
    }

    /// <summary>
    /// Defines the Tuner shape for SystemInfo
    /// </summary>
    public enum SystemInfoTunerShapeE : uint {
        /// <summary>
        /// Min and Unknown share 0. Max is 7, one past Atsc30, so the valid shapes run from Min up
        /// to but not including Max.
        /// </summary>
        SystemInfoTunerShapeMin = 0,
        SystemInfoTunerShapeUnknown = 0,
        SystemInfoTunerShapeAtsc = 1,
        SystemInfoTunerShapeT2c = 2,
        SystemInfoTunerShapeT2cs2 = 3,
        SystemInfoTunerShapeDT2cs2 = 4,
        SystemInfoTunerShapeIsdb = 5,
        SystemInfoTunerShapeAtsc30 = 6,
        SystemInfoTunerShapeMax = 7,
    }

    /// <summary>
    /// Defines the Tv Model type for SystemInfo
    /// </summary>
    public enum SystemInfoTvModelType : uint {
        /// <summary>
        /// BuiltIn is 0, so it is the default model type.
        /// </summary>
        BuiltIn = 0,
        Oc = 1,
        Ocm = 2,
        Ocl = 3,
    }

    /// <summary>
    /// Defines the TvSide main chip for SystemInfo
    /// </summary>
    public enum SystemInfoTvSideMainChip : uint {
        /// <summary>
        /// Chips are numbered 0 to 20. TvSideMainChipMax is 21, one past the last chip, so it
        /// serves as a bound and not as a chip.
        /// </summary>
        SystemInfoFoxLed13TvSide = 0,
        SystemInfoFoxUhdFpga13TvSide = 1,
        SystemInfoFoxUhdFoxn13TvSide = 2,
        SystemInfoFoxNtvFpga13TvSide = 3,
        SystemInfoFoxNtvFoxn13TvSide = 4,
        SystemInfoGolfUhd14TvSide = 5,
        SystemInfoGolfUhd850014TvSide = 6,
        SystemInfoGolfNtv14TvSide = 7,
        SystemInfoGolfFhd14TvSide = 8,
        SystemInfoNovaUhd14TvSide = 9,
        SystemInfoNovaUhd700014TvSide = 10,
        SystemInfoHawkUhd15TvSide = 11,
        SystemInfoHawkNtv15TvSide = 12,
        SystemInfoHawkmUhdTvSide = 13,
        SystemInfoHawkmFhdTvSide = 14,
        SystemInfoHawkmFhdMtvSide = 15,
        SystemInfoJazzmUhd16TvSide = 16,
        SystemInfoNovaNt16mFhd16TvSide = 17,
        SystemInfoHawkmFhd16TvSide = 18,
        SystemInfoHawkp8kUhd16TvSide = 19,
        SystemInfoJazzmUhdHPrj16TvSide = 20,
        SystemInfoTvSideMainChipMax = 21,
    }

    /// <summary>
    /// Defines the Uhd color support for SystemInfo
    /// </summary>
    public enum SystemInfoUhdColorSupportE : uint {
        /// <summary>
        /// AllSupport is 0 and NotSupport is 5. The Hdmi entries carry the port digit from their
        /// names as their value (1 to 4).
        /// </summary>
        SystemInfoUhdColorAllSupport = 0,
        SystemInfoUhdColorHdmi1Support = 1,
        SystemInfoUhdColorHdmi2Support = 2,
        SystemInfoUhdColorHdmi3Support = 3,
        SystemInfoUhdColorHdmi4Support = 4,
        SystemInfoUhdColorNotSupport = 5,
    }

    /// <summary>
    /// Defines the USB Media mode for SystemInfo
    /// </summary>
    public enum SystemInfoUsbMedia : uint {
        /// <summary>
        /// Default is 0, so an unset value reads as Default, which is distinct from Auto (1).
        /// </summary>
        SystemInfoUsbMediaModeDefault = 0,
        SystemInfoUsbMediaModeAuto = 1,
        SystemInfoUsbMediaModeDisable = 2
    }

    /// <summary>
    /// Defines the Wall Flat TV default source for SystemInfo
    /// </summary>
    public enum SystemInfoWallDefaultSourceType : uint {
        /// <summary>
        /// None is 0. Each Hdmi entry's value equals the digit in its name.
        /// </summary>
        None = 0,
        Hdmi1 = 1,
        Hdmi2 = 2,
        Hdmi3 = 3,
        Hdmi4 = 4,
    }

    /// <summary>
    /// Defines the TV region for SystemInfoWifi
    /// </summary>
    public enum SystemInfoWifiRegionT : int {
        /// <summary>
        /// The backing type is signed so that Unknown can be -1. Every later member has no explicit
        /// value and counts up from 0 in declaration order: A is 0, Z is 25, and Aa is 26.
        /// Inserting or moving a member shifts every number after it.
        /// </summary>
        SystemInfoWifiRegionUnknown = -1,
        SystemInfoWifiRegionA,
        SystemInfoWifiRegionB,
        SystemInfoWifiRegionC,
        SystemInfoWifiRegionD,
        SystemInfoWifiRegionE,
        SystemInfoWifiRegionF,
        SystemInfoWifiRegionG,
        SystemInfoWifiRegionH,
        SystemInfoWifiRegionI,
        SystemInfoWifiRegionJ,
        SystemInfoWifiRegionK,
        SystemInfoWifiRegionL,
        SystemInfoWifiRegionM,
        SystemInfoWifiRegionN,
        SystemInfoWifiRegionO,
        SystemInfoWifiRegionP,
        SystemInfoWifiRegionQ,
        SystemInfoWifiRegionR,
        SystemInfoWifiRegionS,
        SystemInfoWifiRegionT,
        SystemInfoWifiRegionU,
        SystemInfoWifiRegionV,
        SystemInfoWifiRegionW,
        SystemInfoWifiRegionX,
        SystemInfoWifiRegionY,
        SystemInfoWifiRegionZ,
        SystemInfoWifiRegionAa,
        SystemInfoWifiRegionAb,
        /// <summary>
        /// Ae is declared before Ac, so Ae is 28, Ac is 29, Ad is 30, and Af is 31 through Al at
        /// 37. The values follow declaration order, not the letters.
        /// </summary>
        SystemInfoWifiRegionAe,
        SystemInfoWifiRegionAc,
        SystemInfoWifiRegionAd,
        SystemInfoWifiRegionAf,
        SystemInfoWifiRegionAg,
        SystemInfoWifiRegionAh,
        SystemInfoWifiRegionAi,
        SystemInfoWifiRegionAj,
        SystemInfoWifiRegionAk,
        SystemInfoWifiRegionAl,
    }

    /// <summary>
    /// Defines the Wifi vendor type for SystemInfoWifi
    /// </summary>
    public enum SystemInfoWifiVendorTypeE : uint {
        /// <summary>
        /// None is 0, so an unset vendor reads as None. The numbers run from 0 to 8 without gaps.
        /// </summary>
        SystemInfoWifiVendorNone = 0,
        SystemInfoWifiVendorMtk = 1,
        SystemInfoWifiVendorQca = 2,
        SystemInfoWifiVendorBrcm = 3,
        SystemInfoWifiVendorBrcmSingle = 4,
        SystemInfoWifiVendorQcaCombo = 5,
        SystemInfoWifiVendorQca9379 = 6,
        SystemInfoWifiVendorMt7603u = 7,
        SystemInfoWifiVendorMt7668 = 8,
    }
}
