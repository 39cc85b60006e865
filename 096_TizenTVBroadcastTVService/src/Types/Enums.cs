/*
 * Holds the public enumerations of the TV service types, each backed by int except CommonTag,
 * which is backed by short. Members without an explicit value count up by one from the member
 * before them, so inserting or reordering a member shifts every later value. Several enums pin
 * values explicitly or add alias names that share a value with an earlier member. Members written
 * after a Max or MAX marker, or pinned above it, fall outside the counted range that precedes
 * them.
 */
namespace Tizen.TV.Broadcast.TVService.Types
{
    /// <summary>
    /// Auto is 0 and Max is 14. This enum is separate from AspectRatioType below, because C# names
    /// are case-sensitive and the two names differ only in the case of one letter.
    /// </summary>
    public enum ASpectRatioType : int
    {
        Auto,
        A16x9,
        A4x3,
        Wide4x3,
        Zoom1,
        Zoom2,
        Zoom1DN,
        Hzoom,
        Full,
        Wide,
        Zoom,
        Auto1,
        Auto2,
        AFD14x9,
        Max
    }

    /// <summary>
    /// DataService is 0, and counting runs to NotAvailableService at 3, while the unknown state is
    /// pinned at -1, below every counted member.
    /// </summary>
    public enum AVStatus : int
    {
        DataService,
        StatusScramble,
        StatusNoScramble,
        NotAvailableService,
        // Names the ViewPlugin Home tiles (139) use: scrambled, and none read yet.
        AVStatusScrambledState = StatusScramble,
        AVStatusUnknownState = -1,
    }

    /// <summary>
    /// None is 0, so a default-initialized AfdScale field reads as None, and Max is 7.
    /// </summary>
    public enum AfdScale : int
    {
        None,
        CentreCutOut,
        Centre16x9,
        Top16x9,
        Centre14x9,
        Top14x9,
        CentreCutOut14x9,
        Max
    }

    /// <summary>
    /// Undefined is -1, so Air starts at 0 and Max is 3, and IPTV, declared after Max, takes 4. The
    /// aliases share values with Air and Cable, and for a value with several names .NET does not
    /// fix which one Enum.ToString returns, so 0 may print as Air, ANTENNA or Terrestrial.
    /// </summary>
    public enum AntennaMode : int
    {
        Undefined = -1,
        Air,
        Cable,
        Satellite,
        Max,
        // Named by the CoBA engine's source and TV-service managers (120); they stand after the
        // last member so that no value above changes.
        IPTV,
        // Names the Live TV component (008) uses.
        ANTENNA = Air, CABLE = Cable,
        // The name VRView (142) uses.
        Terrestrial = Air,
    }

    /// <summary>
    /// Max is 5 here, one past Ratio1x221 at 4.
    /// </summary>
    public enum AspectRatioType : int
    {
        Unknown,
        Ratio1x1,
        Ratio3x4,
        Ratio9x16,
        Ratio1x221,
        Max
    }

    /// <summary>
    /// Unknown is -1, so AC3 is 0 and counting runs to MAX at 28. The AUDIO_ENCODE_TYPE_ names are
    /// pinned from 29 to 56 and do not alias the earlier codecs, so AC3 (0) and
    /// AUDIO_ENCODE_TYPE_AC3 (30) are different values.
    /// </summary>
    public enum AudioEncodeType : int
    {
        Unknown = -1,
        AC3,
        AC4,
        MPEG2,
        AAC,
        HE_AAC,
        EnhancedAC3,
        AC3_5_1,
        EnhancedAC3_5_1,
        MPEG4_AAC,
        DTS,
        HE_AAC5_1,
        DRA,
        DTSHD_LBR,
        DTSHD,
        HE_AAC_V2,
        HE_AAC_V2_5_1,
        DRA_1_0,
        DRA_2_0,
        DRA_2_1,
        DRA_3_0,
        DRA_3_1,
        DRA_4_0,
        DRA_4_1,
        DRA_5_0,
        DRA_5_1,
        MPEGH,
        TRUEHD,
        HE_ACC_INDICATOR_ACC,
        MAX,
        // Names the Setting package (006) uses.
        AUDIO_ENCODE_TYPE_MPEG = 29,
        AUDIO_ENCODE_TYPE_AC3 = 30,
        AUDIO_ENCODE_TYPE_AAC = 31,
        AUDIO_ENCODE_TYPE_HE_AAC = 32,
        AUDIO_ENCODE_TYPE_E_AC3 = 33,
        AUDIO_ENCODE_TYPE_DTS = 34,
        AUDIO_ENCODE_TYPE_DTS_HD = 35,
        AUDIO_ENCODE_TYPE_DTS_EXPRESS = 36,
        AUDIO_ENCODE_TYPE_TRUEHD = 37,
        AUDIO_ENCODE_TYPE_AC4 = 38,
        AUDIO_ENCODE_TYPE_MPEG_H = 39,
        AUDIO_ENCODE_TYPE_MP3 = 40,
        AUDIO_ENCODE_TYPE_WMA = 41,
        AUDIO_ENCODE_TYPE_WMA_PRO = 42,
        AUDIO_ENCODE_TYPE_WMA_LOSSLESS = 43,
        AUDIO_ENCODE_TYPE_OGG_VORBIS = 44,
        AUDIO_ENCODE_TYPE_FLAC = 45,
        AUDIO_ENCODE_TYPE_ALAC = 46,
        AUDIO_ENCODE_TYPE_AMR_NB = 47,
        AUDIO_ENCODE_TYPE_AMR_WB = 48,
        AUDIO_ENCODE_TYPE_G711 = 49,
        AUDIO_ENCODE_TYPE_G723 = 50,
        AUDIO_ENCODE_TYPE_G726 = 51,
        AUDIO_ENCODE_TYPE_G729 = 52,
        AUDIO_ENCODE_TYPE_ADPCM = 53,
        AUDIO_ENCODE_TYPE_OPUS = 54,
        AUDIO_ENCODE_TYPE_DRA = 55,
        AUDIO_ENCODE_TYPE_PCM = 56,
    }

    /// <summary>
    /// Invalid is -1 and Undefined is 0, which is the value a default-initialized AudioType holds.
    /// </summary>
    public enum AudioType : int
    {
        Invalid = -1,
        Undefined,
        CleanEffects,
        HearingImpaired,
        VisualImpaired
    }

    /// <summary>
    /// Finish is 0, so a zeroed value reads as finished rather than started.
    /// </summary>
    public enum AutoAdjustmentState : int
    {
        Finish,
        Start,
        Terminate
    }

    /// <summary>
    /// Unknown is -1, so B5M is 0 and counting reaches B712M at 5, and Max is pinned to 5 as well,
    /// sharing that value with B712M.
    /// </summary>
    public enum Bandwidth : int
    {
        Unknown = -1,
        B5M,
        B6M,
        B7M,
        B8M,
        B10M,
        B712M,
        Max = 5
    }

    /// <summary>
    /// Min and TDC are both pinned to 1, and the rest count up from TeliaStofa at 2 to Max at 88.
    /// None (0) and Unknown (-1) both lie below Min.
    /// </summary>
    public enum BroadCaster : int
    {
        Unknown = -1,
        None = 0,
        Min = 1,
        TDC = 1,
        TeliaStofa,
        ComHem,
        Valsalin,
        CanalDigital,
        Get,
        UPC,
        GeneralCable,
        Meidaset,
        Numericable,
        Smartcity,
        Telenet,
        Blizoo,
        Other,
        SatelliteTivu,
        SatelliteCanalDigital,
        SatelliteFreeSat,
        SatelliteCDTVV,
        SatelliteAstraHDPlus,
        SatelliteDigitalPlus,
        SatelliteCyfraPlus,
        SatelliteDSMART,
        SatelliteDigiTurk,
        SatelliteSkyD,
        SatelliteFransat,
        SatelliteFreeviewNZ,
        SatelliteNNK,
        SatelliteORF,
        SatelliteSkylink,
        SatelliteAirtel,
        SatelliteHDAustria,
        SatelliteOTAU,
        RCS,
        SatelliteMAGYARORSZAG,
        VietnamVTVCab,
        VietnamHTVC,
        VietnamSCTV,
        SatellitePolsat,
        SatelliteTricolor,
        SatelliteTelekarta,
        SatelliteNTVPluS,
        MTSCable,
        SatelliteSundirect,
        Rostelecom,
        Voo,
        SatelliteDigi,
        Akado,
        SatelliteMTS,
        Telekom,
        SatelliteDISHTV,
        KCCL,
        GTPL,
        DEN,
        ERTelekom,
        NetherlandsCable,
        Volia,
        CosmosRegion,
        CosmosMMDS,
        CosmosCable,
        IMCL,
        NXT,
        NET,
        Telefonica,
        Skycable,
        Diveo,
        SimpliTV,
        Vectra,
        Toya,
        ALMA_CABLE,
        SATELLITE_ALMA,
        Elisa,
        OrangeMoldova,
        SatelliteTKGS,
        SatelliteBulgariaA1,
        SatelliteBS,
        SatelliteCS,
        SatelliteFreesatM7,
        SatelliteUPCDirect,
        SatelliteFocusSat,
        SatelliteTeleSat,
        SatelliteCanalDigitaal,
        SatelliteSlovakTelekom,
        SatelliteDIGISlovakia,
        SatelliteTMobileCZ,
        SatelliteTellyCZ,
        TARRKft,
        SatelliteOsterreichliste,
        Max
    }

    /// <summary>
    /// QuickReportChime1 is 0, and the sixteen members count up to NotAvailable2 at 15.
    /// </summary>
    public enum BuiltinSound : int
    {
        QuickReportChime1,
        QuickReportChime2,
        QuickReportChime3,
        QuickReportChime4,
        QuickReportChime5,
        ButtonOperationSound1,
        ButtonOperationSound2,
        ButtonOperationSound3,
        ButtonOperationSound4,
        ButtonOperationSound5,
        ButtonOperationSound6,
        ButtonOperationSound7,
        ButtonOperationSound8,
        AlertSound,
        NotAvailable1,
        NotAvailable2
    }

    /// <summary>
    /// Values are pinned and do not follow declaration order: the TVA-prefixed kinds take 1 to 3,
    /// the unprefixed ones take 49 to 51, UnknownCRID is 52 and AllCRID is 0.
    /// </summary>
    public enum CRIDType : int
    {
        AllCRID = 0,
        TVAProgramCRID = 1,
        ProgramCRID = 49,
        TVASeriesCRID = 2,
        SeriesCRID = 50,
        TVARecommendationCRID = 3,
        RecommendationCRID = 51,
        UnknownCRID = 52
    }

    /// <summary>
    /// Invalid is -1, Digital is 0 and Analog is 1. The two pinned names below take 2 and 3, so
    /// AUI_CCD_ANALOG (3) is a different value from Analog (1).
    /// </summary>
    public enum CaptionDataMode : int
    {
        Invalid = -1,
        Digital,
        Analog,
        // Names the Setting package (006) uses.
        AUI_CCD_INVALID = 2,
        AUI_CCD_ANALOG = 3,
    }

    /// <summary>
    /// Values 0, 5 and 6 have no name. ATV is pinned at 1 and counting reaches CDTV at 4, then SDTV
    /// restarts at 7 and counting runs up to Max at 12. After Max, ANALOG is 13 and CADTB is 14.
    /// </summary>
    public enum ChannelType : int
    {
        Unknown = -1,
        ATV = 1,
        DTV,
        CATV,
        CDTV,
        SDTV = 7,
        Media,
        Virtual,
        HotelIpTV,
        HotelEXT,
        Max,
        /// <summary>
        /// The analog and cable types the CoBA channel numbering (119) checks for; they stand after
        /// Max so that no value above changes.
        /// </summary>
        ANALOG,
        CADTB,
        // Named by the CoBA engine's source and TV-service managers (120); they stand after the
        // last member so that no value above changes.
        TvPlus = 100,
        /// <summary>
        /// TvPlus is pinned at 100, so the names that follow run from 101 to 111, ending with
        /// T_RADIO_SERVICE.
        /// </summary>
        AirfreqProgId,
        AirtvPhysicalNum,
        CablefreqChannelTp,
        CabletvPhysicalNum,
        Internetip,
        T_ATSC_T_SERVICE,
        T_ATSC_C_SERVICE,
        T_ISDB_T_SERVICE,
        T_ISDB_C_SERVICE,
        T_OPENTV_SERVICE,
        T_RADIO_SERVICE,
        // Names the Source component (010) uses.
        None = Unknown,
        /// <summary>
        /// Each alias in this block reuses an existing value. A switch therefore cannot list an
        /// alias and its target as separate cases, because C# rejects duplicate case labels, and
        /// ToString on such a value may print either name.
        /// </summary>
        TVPlus = TvPlus,
        // Names the virtual remote (141, 142) uses.
        RfAnalog = ATV,
        Cable = CATV,
        // Names the Live TV component (008) uses: any type (no filter), TV Plus and the digital radio service.
        ANY = Unknown, ALL = Unknown, TVPLUS = TvPlus, RadioDigital = T_RADIO_SERVICE,
        // Names VRView (142) uses: no type read yet, satellite digital, internet (IP) channels.
        Undefined = Unknown, Sat = SDTV, Ipth = Internetip,
    }

    /// <summary>
    /// Backed by short rather than int, with only Empty at 0.
    /// </summary>
    public enum CommonTag : short
    {
        Empty = 0
    }

    /// <summary>
    /// Unknown is -1, so None is 0, the value of a zeroed field.
    /// </summary>
    public enum DFC : int
    {
        Unknown = -1,
        None,
        CCO,
        LB16x9,
        LB14x9
    }

    public enum DLNAMediaProfile : int
    {
        MpegDirecTVSD,
        AavTsHpHdAc3,
        MpegTsHdNa
    }

    /// <summary>
    /// JpnCopyFree is 0, the value of a zeroed field, and the members count up to
    /// JpnOutputProhibited at 6.
    /// </summary>
    public enum DigitalCopyControl : int
    {
        JpnCopyFree,
        JpnCopyTenTimes,
        JpnCopyOnce,
        JpnCopyOnceTsoutDisabled,
        JpnCopyNever,
        JpnCopyNeverTsoutDisabled,
        JpnOutputProhibited
    }

    public enum Direction : int
    {
        Horizontal,
        Vertical
    }

    /// <summary>
    /// Invalid is -1, so DVB is 0 and MAX is 3.
    /// </summary>
    public enum EHybridSBTType : int
    {
        Invalid = -1,
        DVB,
        TTX,
        TTML,
        MAX
    }

    /// <summary>
    /// Apart from New at 0, each value is a single bit (1, 2, 4, 8, 16). Without a Flags attribute,
    /// ToString on a combined value such as Available | Complete (6) prints the number 6 rather
    /// than member names.
    /// </summary>
    public enum EPGRawState : int
    {
        New = 0,
        Timeout = 1,
        Available = 2,
        Complete = 4,
        Inline = 8,
        Monitor = 16
    }

    public enum ESSourceType : int
    {
        Invalid,
        Broadband,
        Broadcast
    }

    /// <summary>
    /// Success is 1 and the daemon error is 0, so a result must be compared with
    /// ZOOM_WINDOW_SUCCESS. A test for zero or for non-negative would count the daemon error as
    /// success.
    /// </summary>
    public enum EZoomWindowErrno : int
    {
        ZOOM_WINDOW_SUCCESS = 1,
        ZOOM_WINDOW_DAEMON_ERROR = 0,
        ZOOM_WINDOW_IPC_ISSUE = -1,
        ZOOM_WINDOW_DRIVER_ISSUE = -2,
        ZOOM_WINDOW_ID_EXPIRED = -3,
        ZOOM_WINDOW_UNAVAILABLE = -4,
        ZOOM_WINDOW_UNKNOWN_ISSUE = -5
    }

    /// <summary>
    /// End is 0 and Start is 1, so a zeroed value reads as ended.
    /// </summary>
    public enum EmergencyWarningSignalState : int
    {
        End,
        Start
    }

    public enum ExceptionScreenStateType : int
    {
        MLS,
        MHL,
        PC,
        Effect3D,
        WideModel
    }

    /// <summary>
    /// Audio is 0, which matches the default FocusType that the PBP focus methods of ISourceControl
    /// take.
    /// </summary>
    public enum FocusType : int
    {
        Audio,
        IRPath
    }

    public enum GameMode : int
    {
        Theater,
        G3D,
        Normal
    }

    /// <summary>
    /// Min is 0 and KOR is 1. Counting one per member brings Other to 106, the same value Max is
    /// pinned to, so Max and Other share 106.
    /// </summary>
    public enum Language : int
    {
        Min,
        KOR,
        ENG_US,
        SPA_US,
        FRA_US,
        POR_US,
        BUL,
        CRO,
        CZE,
        DAN,
        DUT,
        FIN,
        FRA,
        DEU,
        GRE,
        HUN,
        ITA,
        NOR,
        ENG,
        POL,
        POR,
        ROM,
        RUS,
        SER,
        SLK,
        SPA,
        SWE,
        TUR,
        CHI,
        HKG,
        TPE,
        JPN,
        MAO,
        CMN,
        YUE,
        HIN,
        EST,
        LAT,
        LTU,
        ARA,
        PER,
        QAA,
        AD,
        CAT,
        VAL,
        THA,
        HEB,
        IND,
        VIE,
        URD,
        AFR,
        ZUL,
        XHO,
        YOR,
        IGB,
        HAU,
        SWA,
        SWH,
        AMH,
        TAM,
        IRA,
        FIL,
        LIT,
        LAV,
        SLV,
        ALB,
        UKR,
        KAZ,
        MKD,
        MAY,
        WEL,
        GLA,
        IRI,
        AKA,
        TWI,
        EWE,
        GAA,
        NZI,
        NBL,
        NSO,
        SOT,
        SSW,
        TSO,
        TSN,
        VEN,
        UZB,
        AZE,
        MON,
        BOS,
        BEN,
        TEL,
        MAR,
        KOK,
        GUJ,
        KAN,
        MAL,
        ORI,
        PAN,
        ASM,
        DAG,
        XSM,
        QAB,
        QAC,
        MSA,
        ZHO,
        SMO,
        Other,
        Max = 106
    }

    /// <summary>
    /// Codes are pinned and not contiguous. Undefined and DigitalMax share 8026747 and DigitalMin
    /// is 4276544, so the Setting names from 8026748 up to Invalid at 8026755 lie above the
    /// DigitalMax bound. N888, at 3684408, and Unknown, at -1, lie below DigitalMin.
    /// </summary>
    public enum LanguageCode : int
    {
        Unknown = -1,
        DigitalMin = 4276544,
        KOR = 7040882,
        DEU = 6579573,
        ENG = 6647399,
        SPA = 7565409,
        FRA = 6713953,
        FRE = 6713957,
        JPN = 6975598,
        CHI = 6514793,
        CHS = 6514803,
        GER = 6776178,
        ITA = 6911073,
        RUS = 7501171,
        DUT = 6583668,
        POR = 7368562,
        SWE = 7567205,
        BUL = 6452588,
        SCR = 7562098,
        CZE = 6519397,
        GRE = 6779493,
        HUN = 6845806,
        POL = 7368556,
        ROM = 7501165,
        TUR = 7632242,
        DAN = 6578542,
        FIN = 6711662,
        NOR = 7237490,
        SRP = 7565936,
        WEL = 6519149,
        GLA = 6775912,
        IRI = 6910569,
        SLK = 7564395,
        MAO = 7168367,
        CMN = 6516078,
        YUE = 7959909,
        HIN = 6842734,
        QAA = 7430497,
        QAB = 7430498,
        QAC = 7430499,
        AD = 6382624,
        NAR = 7233906,
        CAT = 6513012,
        VAL = 7758188,
        UND = 7695972,
        GLG = 6777959,
        EUS = 6649203,
        TAM = 7627117,
        AUTO = 7960953,
        EST = 6648692,
        ARA = 6386273,
        PER = 7366002,
        THA = 7628897,
        HEB = 6841698,
        IND = 6909540,
        VIE = 7760229,
        URD = 7696996,
        AFR = 6383218,
        ZUL = 8025452,
        XHO = 7891055,
        YOR = 7958386,
        IGB = 6907746,
        HAU = 6840693,
        SWA = 7562081,
        SWH = 7567208,
        AMH = 6385000,
        IRA = 6910561,
        FIL = 6711660,
        LIT = 7104884,
        LAV = 7102838,
        SLV = 7564406,
        ALB = 6384738,
        UKR = 7695218,
        KAZ = 7037306,
        MKD = 7170916,
        MAY = 7168377,
        HRV = 6845046,
        AKA = 6384481,
        TWI = 7632745,
        EWE = 6649701,
        GAA = 6775137,
        NZI = 7240297,
        NBL = 7234156,
        NSO = 7238511,
        SOT = 7565172,
        SSW = 7566199,
        TSO = 7631727,
        TSN = 7631726,
        VEN = 7759214,
        MUL = 7173484,
        UZB = 7699042,
        AZE = 6388325,
        MON = 7171950,
        BOS = 6451059,
        BEN = 6448494,
        TEL = 7628140,
        MAR = 7168370,
        KOK = 7040875,
        GUJ = 6780266,
        KAN = 7037294,
        MAL = 7168364,
        ORI = 7303785,
        PAN = 7364974,
        ASM = 6386541,
        DAG = 6578535,
        XSM = 7893869,
        MSA = 7172961,
        ZHO = 8022127,
        N888 = 3684408,
        GOS = 6778739,
        SMO = 7564655,
        CNR = 6516338,
        Undefined = 8026747,
        DigitalMax = 8026747,
        // Names the Setting package (006) uses.
        LANGUAGE_CODE_UNKNOWN = 8026748,
        RUM = 8026749,
        CYM = 8026750,
        GDH = 8026751,
        YYY = 8026752,
        SCA = 8026753,
        _888 = 8026754,
        Invalid = 8026755,
    }

    /// <summary>
    /// Off is 0, Normal 1, Time 2 and Max 3. LOCK_PERMANENT is computed as Max + 1, which is 4, so
    /// adding a member before Max moves it too.
    /// </summary>
    public enum LockedMode : int
    {
        Off,
        Normal,
        Time,
        Max,
        // Names the Live TV component (008) uses: unlocked, locked by the PIN (the normal lock), and a permanent
        // lock the service has no number for.
        LOCK_NONE = Off, LOCK_PIN = Normal, LOCK_PERMANENT = Max + 1
    }

    /// <summary>
    /// R16x9 is 0, so a zeroed MainSize reads as R16x9 rather than Default (17), and Max is 26.
    /// </summary>
    public enum MainSize : int
    {
        R16x9,
        Zoom1,
        Zoom2,
        Hzoom,
        R4x3,
        Full,
        Letterbox,
        Wide,
        Auto,
        Wide4x3,
        Zoom,
        WideMFM,
        Fill,
        Anamorphic,
        Custom,
        Auto1,
        Auto2,
        Default,
        Original,
        Mode1,
        Mode2,
        Zoom1Dw,
        AFD14x9,
        Normal,
        OriginalRatio,
        AlternativeView,
        Max
    }
}
