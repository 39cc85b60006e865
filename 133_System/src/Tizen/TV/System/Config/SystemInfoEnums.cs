using System;

namespace Tizen.TV.System.Config
{
    /// <summary>
    /// It has the Error status of SystemInfoField.
    /// </summary>
    public enum SystemInfoErrorE
    {
        /// <summary>
        /// [ko]없는 항목에 대해 NONE을 날려줄 수 없기 때문에 해당 항목을 설정할 수 있게 정례 정보읽기를 사용하지 않아야 합니다.
        /// </summary>
        SystemInfoErrorNone = 0,
        /// <summary>
        /// [ko]파라메터 오류
        /// </summary>
        SystemInfoErrorInvalidParameter = -22,
        /// <summary>
        /// [ko]메모리 부족 오류
        /// </summary>
        SystemInfoErrorOutOfMemory = -12,
        /// <summary>
        /// [ko]I/O 오류
        /// </summary>
        SystemInfoErrorIoError = -5,
        /// <summary>
        /// [ko]접근 권한 오류
        /// </summary>
        SystemInfoErrorPermissionDenied = -13,
        /// <summary>
        /// [ko]Out of memory라고 나와야 정상인데 이상하게 -28이 나왔었습니다. Malloc을 하는데 문제가 있는건가 해서 넣어줌...
        /// </summary>
        SystemInfoErrorMallocFail = -28,
    }

    /// <summary>
    /// It has the Country values of SystemInfoField.
    /// </summary>
    public enum SystemInfoCountryE
    {
        /// <summary>
        /// [ko]값이 이게 나오면 이상한겁니다.
        /// </summary>
        SystemInfoCountryUnknown = -1,
        /// <summary>
        /// [ko]min 값입니다.
        /// </summary>
        SystemInfoCountryMin = 0,
        /// <summary>
        /// [ko]USA
        /// </summary>
        SystemInfoCountryUsa = 0,
        /// <summary>
        /// [ko]Panama
        /// </summary>
        SystemInfoCountryPanama = 1,
        /// <summary>
        /// [ko]Korea
        /// </summary>
        SystemInfoCountryKor = 2,
        /// <summary>
        /// [ko]Spain
        /// </summary>
        SystemInfoCountrySpa = 3,
        /// <summary>
        /// [ko]France
        /// </summary>
        SystemInfoCountryFra = 4,
        /// <summary>
        /// [ko]Japan
        /// </summary>
        SystemInfoCountryJpn = 5,
        /// <summary>
        /// [ko]EU
        /// </summary>
        SystemInfoCountryEu = 6,
        /// <summary>
        /// [ko]United Kingdom
        /// </summary>
        SystemInfoCountryUk = 7,
        /// <summary>
        /// [ko]Germany
        /// </summary>
        SystemInfoCountryGermany = 8,
        /// <summary>
        /// [ko]Italia
        /// </summary>
        SystemInfoCountryItaly = 9,
        /// <summary>
        /// [ko]Sweden
        /// </summary>
        SystemInfoCountrySweden = 10,
        /// <summary>
        /// [ko]Bulgaria
        /// </summary>
        SystemInfoCountryBulgaria = 11,
        /// <summary>
        /// [ko]Croatia
        /// </summary>
        SystemInfoCountryCroatia = 12,
        /// <summary>
        /// [ko]Czech Republic
        /// </summary>
        SystemInfoCountryCzech = 13,
        /// <summary>
        /// [ko]Netherlands
        /// </summary>
        SystemInfoCountryNetherlands = 14,
        /// <summary>
        /// [ko]Greece
        /// </summary>
        SystemInfoCountryGreece = 15,
        /// <summary>
        /// [ko]Hungary
        /// </summary>
        SystemInfoCountryHungary = 16,
        /// <summary>
        /// [ko]Poland
        /// </summary>
        SystemInfoCountryPoland = 17,
        /// <summary>
        /// [ko]Portugal
        /// </summary>
        SystemInfoCountryPortugal = 18,
        /// <summary>
        /// [ko]Romania
        /// </summary>
        SystemInfoCountryRomania = 19,
        /// <summary>
        /// [ko]Russia
        /// </summary>
        SystemInfoCountryRussia = 20,
        /// <summary>
        /// [ko]Switzerland
        /// </summary>
        SystemInfoCountrySwitzerland = 21,
        /// <summary>
        /// [ko]Turkey
        /// </summary>
        SystemInfoCountryTurkey = 22,
        /// <summary>
        /// [ko]Australia
        /// </summary>
        SystemInfoCountryAustralia = 23,
        /// <summary>
        /// [ko]Austria
        /// </summary>
        SystemInfoCountryAustria = 24,
        /// <summary>
        /// [ko]Belgium
        /// </summary>
        SystemInfoCountryBelgium = 25,
        /// <summary>
        /// [ko]Denmark
        /// </summary>
        SystemInfoCountryDenmark = 26,
        /// <summary>
        /// [ko]Finland
        /// </summary>
        SystemInfoCountryFinland = 27,
        /// <summary>
        /// [ko]Norway
        /// </summary>
        SystemInfoCountryNorway = 28,
        /// <summary>
        /// [ko]China
        /// </summary>
        SystemInfoCountryChina = 29,
        /// <summary>
        /// [ko]Ireland.
        /// </summary>
        SystemInfoCountryIreland = 30,
        /// <summary>
        /// [ko]Serbia
        /// </summary>
        SystemInfoCountrySerbia = 31,
        /// <summary>
        /// [ko]San Marino
        /// </summary>
        SystemInfoCountrySanMarino = 32,
        /// <summary>
        /// [ko]Monaco
        /// </summary>
        SystemInfoCountryMonaco = 33,
        /// <summary>
        /// [ko]Brazil
        /// </summary>
        SystemInfoCountryBrazil = 34,
        /// <summary>
        /// [ko]Hongkong
        /// </summary>
        SystemInfoCountryHongkong = 35,
        /// <summary>
        /// [ko]Taiwan
        /// </summary>
        SystemInfoCountryTaiwan = 36,
        /// <summary>
        /// [ko]New Zealand
        /// </summary>
        SystemInfoCountryNewzealand = 37,
        /// <summary>
        /// [ko]Slovakia
        /// </summary>
        SystemInfoCountrySlovakia = 38,
        /// <summary>
        /// [ko]Singapore
        /// </summary>
        SystemInfoCountrySingapore = 39,
        /// <summary>
        /// [ko]North Africa
        /// </summary>
        SystemInfoCountryNorthAfrica = 40,
        /// <summary>
        /// [ko]BelgiumFrench
        /// </summary>
        SystemInfoCountryBelgiumFrench = 41,
        /// <summary>
        /// [ko]BelgiumDutch
        /// </summary>
        SystemInfoCountryBelgiumDutch = 42,
        /// <summary>
        /// [ko]South Africa
        /// </summary>
        SystemInfoCountrySouthAfrica = 43,
        /// <summary>
        /// [ko]Estonia
        /// </summary>
        SystemInfoCountryEstonia = 44,
        /// <summary>
        /// The analog groupings keep the numbering continuous between Estonia (44) and Luxembourg
        /// (52). Removing one would shift every later value.
        /// </summary>
        SystemInfoCountryAsiaweuropeAnalog = 45,
        SystemInfoCountryHongkongUkAnalog = 46,
        SystemInfoCountryNzlIndonesiaAnalog = 47,
        SystemInfoCountrySouthAfricaAnalog = 48,
        SystemInfoCountryAmericaAnalog = 49,
        SystemInfoCountryChinaAnalog = 50,
        SystemInfoCountryEasteuropeAnalog = 51,
        /// <summary>
        /// [ko]Luxembourg
        /// </summary>
        SystemInfoCountryLuxembourg = 52,
        /// <summary>
        /// [ko]Slovenia
        /// </summary>
        SystemInfoCountrySlovenia = 53,
        /// <summary>
        /// [ko]Kazakhstan
        /// </summary>
        SystemInfoCountryKazakhstan = 54,
        /// <summary>
        /// [ko]Latvia
        /// </summary>
        SystemInfoCountryLatvia = 55,
        /// <summary>
        /// [ko]Lithuania
        /// </summary>
        SystemInfoCountryLithuania = 56,
        /// <summary>
        /// [ko]Ukraine
        /// </summary>
        SystemInfoCountryUkraine = 57,
        /// <summary>
        /// [ko]Cis
        /// </summary>
        SystemInfoCountryCis = 58,
        /// <summary>
        /// [ko]General cable
        /// </summary>
        SystemInfoCountryGeneralcable = 59,
        /// <summary>
        /// [ko]Vietnam
        /// </summary>
        SystemInfoCountryVietnam = 60,
        /// <summary>
        /// [ko]Iran
        /// </summary>
        SystemInfoCountryIran = 61,
        /// <summary>
        /// [ko]Tunisia
        /// </summary>
        SystemInfoCountryTunis = 62,
        /// <summary>
        /// [ko]Colombia
        /// </summary>
        SystemInfoCountryColombia = 63,
        /// <summary>
        /// [ko]Chile
        /// </summary>
        SystemInfoCountryChile = 64,
        /// <summary>
        /// [ko]Peru
        /// </summary>
        SystemInfoCountryPeru = 65,
        /// <summary>
        /// [ko]Indonesia
        /// </summary>
        SystemInfoCountryIndonesia = 66,
        /// <summary>
        /// [ko]Argentina
        /// </summary>
        SystemInfoCountryArgentina = 67,
        /// <summary>
        /// [ko]Israel
        /// </summary>
        SystemInfoCountryIsrael = 68,
        /// <summary>
        /// [ko]Equador
        /// </summary>
        SystemInfoCountryEquador = 69,
        /// <summary>
        /// [ko]Bolivia
        /// </summary>
        SystemInfoCountryBolivia = 70,
        /// <summary>
        /// [ko]Uruguay
        /// </summary>
        SystemInfoCountryUruguay = 71,
        /// <summary>
        /// [ko]Paraguay
        /// </summary>
        SystemInfoCountryParaguay = 72,
        /// <summary>
        /// These three sit between Paraguay (72) and Ghana (76). The values are fixed by position,
        /// so new entries go only before Max.
        /// </summary>
        SystemInfoCountrySelaAtv = 73,
        SystemInfoCountrySelaIsdb = 74,
        SystemInfoCountrySelaDvb = 75,
        /// <summary>
        /// [ko]Ghana
        /// </summary>
        SystemInfoCountryGhana = 76,
        /// <summary>
        /// [ko]Kenya
        /// </summary>
        SystemInfoCountryKenya = 77,
        /// <summary>
        /// [ko]Other
        /// </summary>
        SystemInfoCountryOther = 78,
        /// <summary>
        /// These entries follow Other (78). Other is not the last value, so do not treat it as the
        /// upper bound.
        /// </summary>
        SystemInfoCountryThailand = 79,
        SystemInfoCountryCostarica = 80,
        SystemInfoCountryIndia = 81,
        /// <summary>
        /// [ko]MAL
        /// </summary>
        SystemInfoCountryMal = 82,
        /// <summary>
        /// [ko]NIGERIA
        /// </summary>
        SystemInfoCountryNigeria = 83,
        /// <summary>
        /// [ko]UAE
        /// </summary>
        SystemInfoCountryUae = 84,
        /// <summary>
        /// [ko]PHI
        /// </summary>
        SystemInfoCountryPhi = 85,
        /// <summary>
        /// [ko]CUBA
        /// </summary>
        SystemInfoCountryCuba = 86,
        /// <summary>
        ///[ko] SelaATSC.
        /// </summary>
        SystemInfoCountrySelaAtsc = 87,
        /// <summary>
        ///[ko]max 값입니다.
        /// </summary>
        SystemInfoCountryMax = 88,
        /// <summary>
        /// The names the apps use; countries with no entry above take numbers from 89 on.
        /// </summary>
        Invalid = SystemInfoCountryUnknown,
        ITALY = SystemInfoCountryItaly,
        SLOVAKIA = SystemInfoCountrySlovakia,
        FRANCE = SystemInfoCountryFra,
        SPAIN = SystemInfoCountrySpa,
        SWITZERLAND = SystemInfoCountrySwitzerland,
        UNITE_KINGDOM = SystemInfoCountryUk,
        Netherlands = SystemInfoCountryNetherlands,
        Japan = SystemInfoCountryJpn,
        Peru = SystemInfoCountryPeru,
        SYSTEM_INFO_COUNTRY_PERU = SystemInfoCountryPeru,
        TaiwanROC = SystemInfoCountryTaiwan,
        SYSTEM_INFO_COUNTRY_ARGENTINA = SystemInfoCountryArgentina,
        SYSTEM_INFO_COUNTRY_CHILE = SystemInfoCountryChile,
        COUNTRY_BRAZIL = SystemInfoCountryBrazil,
        SYSTEM_INFO_COUNTRY_VENEZUELA = 89,
        SYSTEM_INFO_COUNTRY_MEXICO = 90,
        COUNTRY_BRAZIL_CAC = 91,
        COUNTRY_BRAZIL_SATHD = 92,
        COUNTRY_BRAZIL_VIA = 93,
        COUNTRY_BRAZIL_SKY = 94,
    }

    /// <summary>
    /// It has the Autostore System values of SystemInfoField.
    /// </summary>
    public enum SystemInfoAutoStoreSystemE : uint
    {
        /// <summary>
        /// [ko]DVB용 오토스토어로 전환합니다.
        /// </summary>
        SystemInfoAutostoreDvb = 0,
        /// <summary>
        /// [ko]ATSC용 오토스토어로 전환합니다.
        /// </summary>
        SystemInfoAutostoreAtsc = 1,
        /// <summary>
        /// [ko]중국 3G 오토스토어로 전환합니다.
        /// </summary>
        SystemInfoAutostoreCn = 2,
        /// <summary>
        /// [ko]ISDB용 오토스토어로 전환합니다. (엣지모델은 ISDB자체가 없어서 2차오토스토어가 필요없음)
        /// </summary>
        SystemInfoAutostoreIsdb = 3,
        /// <summary>
        /// Equal to the number of real entries (0 to 3). Use it as an exclusive bound, not as a
        /// selectable system.
        /// </summary>
        SystemInfoAutostoreMax = 4,
    }

    /// <summary>
    /// It has the ATSC 3.0 support values of SystemInfoField.
    /// </summary>
    public enum SystemInfoAsts30SupportE : uint
    {
        /// <summary>
        /// ATSC 3.0 not supported
        /// </summary>
        SystemInfoAtsc30NotSupport = 0,
        /// <summary>
        /// ATSC 3.0 supported
        /// </summary>
        SystemInfoAtsc30Support = 1,
        /// <summary>
        /// End value
        /// </summary>
        SystemInfoAtsc30End = 2,
    }

    /// <summary>
    /// It has the 3D Effect Mode values of SystemInfoField.
    /// </summary>
    [Flags]
    public enum SystemInfo3dEffectMode : uint
    {
        /// <summary>
        /// [ko]None
        /// </summary>

        SystemInfo3dModeNone = 0,
        /// <summary>
        /// [ko]Off
        /// </summary>

        SystemInfo3dModeOff = 1,
        /// <summary>
        /// [ko]Side by Side
        /// </summary>

        SystemInfo3dModeSideBySide = 2,
        /// <summary>
        /// [ko]Top bottom
        /// </summary>

        SystemInfo3dModeTopBottom = 4,
        /// <summary>
        /// [ko]3D Format - Frame packing
        /// </summary>

        SystemInfo3dModeFramePacking = 8,
        /// <summary>
        /// [ko]3D Format - 2D/3D conversion
        /// </summary>

        SystemInfo3dMode2d3dConversion = 16,
        /// <summary>
        /// [ko]3D Format - Checkerboard (quirunx)
        /// </summary>

        SystemInfo3dModeCheckerBoard = 32,
        /// <summary>
        /// [ko]3D Format - Line by line (interlaced)
        /// </summary>

        SystemInfo3dModeLineByLine = 64,
        /// <summary>
        /// [ko]3D Format - Vertical stripe
        /// </summary>

        SystemInfo3dModeVerticalStripe = 128,
        /// <summary>
        /// [ko]3D Format - Frame sequential
        /// </summary>

        SystemInfo3dModeFrameSequential = 256,
        /// <summary>
        /// [ko]3D Format - Frame Dual
        /// </summary>

        SystemInfo3dModeFrameDual = 512,
    }

    /// <summary>
    /// It has the Encoding Resolution values of SystemInfoField.
    /// </summary>

    public enum SystemInfoEncodingResolutionE : uint
    {
        /// <summary>
        /// None
        /// </summary>

        SystemInfoEncodingResolutionNone = 0,
        /// <summary>
        /// 720X480p
        /// </summary>

        SystemInfoEncodingResolution720480p = 1,
        /// <summary>
        /// 1280X720p
        /// </summary>

        SystemInfoEncodingResolution1280720p = 2,
        /// <summary>
        /// 1920X1080p
        /// </summary>

        SystemInfoEncodingResolution19201080p = 3,
    }

    /// <summary>
    /// It has the CIP version values of SystemInfoField.
    /// </summary>
    public enum SystemInfoCipVersion : uint
    {
        /// <summary>
        /// CIP 1.2
        /// </summary>

        SystemInfoCipVersion12 = 0,
        /// <summary>
        /// CIP 1.3
        /// </summary>

        SystemInfoCipVersion13 = 1,
        /// <summary>
        /// CIP 1.4
        /// </summary>

        SystemInfoCipVersion14 = 2,
    }

    /// <summary>
    /// It has the DTV Type values of SystemInfoField.
    /// </summary>
    public enum SystemInfoDtvTypeE : uint
    {
        /// <summary>
        /// Atsc
        /// </summary>

        SystemInfoDtvTypeAtsc = 0,
        /// <summary>
        /// DVB
        /// </summary>

        SystemInfoDtvTypeDvb = 1,
        /// <summary>
        /// [ko]dvb isdb병합 성지인 경우에는 DVB ATSC를 그대로 넣습니다. ISDB는 DTV_TYPE_AUTOSTORE_MAX=2가 되므로 DTV_TYPE_AUTOSTORE_ISDB나 DTV_TYPE_AUTOSTORE_JAPAN은 사용하지 마세요.
        /// </summary>

        SystemInfoDtvTypeDvbisdb = 2,
    }

    /// <summary>
    /// It has the JP side main chip values of SystemInfoField.
    /// </summary>
    public enum SystemInfoJpSideMainChip : uint
    {
        /// <summary>
        /// UHD
        /// </summary>

        SystemInfoGolfUhd14JpSide = 0,
        /// <summary>
        /// NTV
        /// </summary>

        SystemInfoGolfNtv14JpSide = 1,
        /// <summary>
        /// UHD
        /// </summary>

        SystemInfoHawkUhd15JpSide = 2,
        /// <summary>
        /// NTV
        /// </summary>

        SystemInfoHawkNtv15JpSide = 3,
        /// <summary>
        /// UHD 2016 HPRJ
        /// </summary>

        SystemInfoJazzmUhdHPrj16JpSide = 4,
        /// <summary>
        /// UHD
        /// </summary>

        SystemInfoHawkp8kUhd16JpSide = 5,
        /// <summary>
        /// [ko]max값이다
        /// </summary>

        SystemInfoJpSideMainChipMax = 6,
    }

    /// <summary>
    /// It has the Eden Quick Setting values of SystemInfoField.
    /// </summary>
    public enum SystemInfoEdenQuickSettingE : uint
    {
        /// <summary>
        /// USA and Canada
        /// </summary>

        SystemInfoUsCanada = 0,
        /// <summary>
        /// EU
        /// </summary>

        SystemInfoEu = 1,
        /// <summary>
        /// KOREA
        /// </summary>

        SystemInfoKr = 2,
        /// <summary>
        /// EMERGING
        /// </summary>

        SystemInfoEmerging = 3,
        /// <summary>
        /// China
        /// </summary>

        SystemInfoChina = 4,
    }

    /// <summary>
    /// It has the Color System values of SystemInfoField.
    /// </summary>
    public enum SystemInfoColorSys : uint
    {
        /// <summary>
        /// Color system PAL.
        /// </summary>

        SystemInfoColorSysPal = 0,
        /// <summary>
        /// Color system SECAM.
        /// </summary>

        SystemInfoColorSysSecam = 1,
        /// <summary>
        /// Color system NTSC 4.43.
        /// </summary>

        SystemInfoColorSysNt443 = 2,
        /// <summary>
        /// Color system NTSC 3.58.
        /// </summary>

        SystemInfoColorSysNt358 = 3,
        /// <summary>
        /// Color system PAL-M.
        /// </summary>

        SystemInfoColorSysPalM = 4,
        /// <summary>
        /// Color system PAL-N.
        /// </summary>

        SystemInfoColorSysPalN = 5,
        /// <summary>
        /// Color system Auto.
        /// </summary>

        SystemInfoColorSysAuto = 6,
    }

    /// <summary>
    /// It has the Dynamic Contrast values of SystemInfoField..
    /// </summary>

    public enum SystemInfoDynamicContrastE : uint
    {
        /// <summary>
        /// Off.
        /// </summary>

        SystemInfoDynamicContrastOff = 0,

        /// <summary>
        /// Low.
        /// </summary>

        SystemInfoDynamicContrastLow = 1,

        /// <summary>
        /// Medium.
        /// </summary>

        SystemInfoDynamicContrastMedium = 2,

        /// <summary>
        /// High.
        /// </summary>

        SystemInfoDynamicContrastHigh = 3,
    }

    /// <summary>
    /// [ko] IO 컨텐츠 유형 라벨 정보
    /// </summary>
    public enum SystemInfoInternalStoreContentType : uint
    {
        /// <summary>
        /// [ko] 지원 안함
        /// </summary>
        NotSupport,
        /// <summary>
        /// [ko] QLED BLU DIRECT
        /// </summary>
        QledBacklightDirect,
        /// <summary>
        /// [ko] QLED BLU EDGE
        /// </summary>
        QledBacklightEdge,
        /// <summary>
        /// [ko] MACH-3 UHD COMMON
        /// </summary>
        UhdCommon
    }

    /// <summary>
    /// [ko]this enum is DDR_size tag value.
    /// </summary>
    public enum SystemInfoDdrE : uint
    {
        /// <summary>
        /// [ko] DDR 1.25G.
        /// </summary>

        SystemInfoDdr125 = 0,

        /// <summary>
        /// [ko] DDR 1.5G.
        /// </summary>

        SystemInfoDdr15 = 1,

        /// <summary>
        /// [ko] DDR 2G.
        /// </summary>

        SystemInfoDdr20 = 2,

        /// <summary>
        /// [ko] DDR 2.5G.
        /// </summary>

        SystemInfoDdr25 = 3,

        /// <summary>
        /// [ko] DDR 3G.
        /// </summary>

        SystemInfoDdr30 = 4,

        /// <summary>
        /// [ko] DDR 1G.
        /// </summary>

        SystemInfoDdr10 = 5,
        /// <summary>
        /// [ko] DDR 5G.
        /// </summary>

        SystemInfoDdr50 = 6,

        /// <summary>
        /// [ko] DDR 4.5G.
        /// </summary>

        SystemInfoDdr45 = 7,

        /// <summary>
        /// [ko] DDR 3.5G.
        /// </summary>

        SystemInfoDdr35 = 8,

        /// <summary>
        /// The names the apps use; DDR_NONE is no size the table above holds.
        /// </summary>
        DDR_5G = SystemInfoDdr50,
        DDR_1G = SystemInfoDdr10,
        DDR_2G = SystemInfoDdr20,
        DDR_NONE = 9,
        SYSTEM_TV_MEMORY_GRADE_NORMAL = SystemInfoDdr25
    }
}
