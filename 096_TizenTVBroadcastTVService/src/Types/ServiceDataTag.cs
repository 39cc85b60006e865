using System;
using System.Linq;
using System.Text;

namespace Tizen.TV.Broadcast.TVService.Types
{
    /// <summary>
    /// Service data tag
    /// </summary>
    /// <feature>http://tizen.org/feature/tv.service</feature>
    public enum ServiceDataTag
    {
        /* Common Tag */
        TagMin = -1, // general

        /**
        * @brief
        * This is the channel type of service. Index : (1), Type : String.
        * @see #TD_AIR_ANALOG for #TS_AIR_ANALOG
        * @see #TD_AIR_DIGITAL for #TS_AIR_DIGITAL
        * @see #TD_AIR_CABLE for #TS_AIR_CABLE
        * @see #TD_CABLE_DIGITAL for #TS_CABLE_DIGITAL
        * @see #TD_CABLE_ANALOG for #TS_CABLE_ANALOG
        * @see #TD_COMP for #TS_COMP
        * @see #TD_AV for #TS_AV
        * @see #TD_TVURI for #TS_TVURI
        */
        ChannelType = 1,

        /**
        * @brief
        * This is the channel number of service. Index : (2), Type : Int.
        */
        ChannelNumber = 2,

        /**
        * @brief
        * This is the profile of service. Index : (3), Type : Int.
        * @see #TPR_UNKNOWN for #TSP_UNKNOWN
        * @see #TPR_MAIN for #TSP_MAIN
        * @see #TPR_PIP for #TSP_PIP
        * @see #TPR_DUAL for #TSP_DUAL
        * @see #TPR_RECORD for #TSP_RECORD
        * @see #TPR_TSR_RECORD for #TSP_TSR_RECORD
        * @see #TPR_ANALYSYS for #TSP_ANALYSYS
        * @see #TPR_MEDIA for #TSP_MEDIA
        * @see #TPR_BACKGROUND for #TSP_BACKGROUND
        * @see #TPR_THUMBNAIL for #TSP_THUMBNAIL
        */
        ServiceProfile = 3,
        /**
        * @brief
        * This is the frequency of Analog, Digital and Media Profile. Index : (4), Type : Int.
        */
        Frequency = 4,
        /**
        * @brief
        * This is the bandwidth of Digital and Media Profile. Index : (5), Type : Int.
        * @see #TBW_UNKNOWN for #TBW_UNKNOWN
        * @see #TBW_6MHZ for #TBW_6MHZ
        * @see #TBW_7MHZ for #TBW_7MHZ
        * @see #TBW_8MHZ for #TBW_8MHZ
        */
        Bandwidth = 5,
        /**
        * @brief
        * This is the modulation of Digital Profile. Index : (6), Type : Int.
        * @see ETV_MOD_UNKNOWN for TVD_MOD_UNKNOWN
        * @see #ETV_MOD_QAM16 for #TVD_MOD_QAM16
        * @see #ETV_MOD_QAM64 for #TVD_MOD_QAM64
        * @see #ETV_MOD_QAM128 for #TVD_MOD_QAM128
        * @see #ETV_MOD_QAM256 for #TVD_MOD_QAM256
        * @see #ETV_MOD_VSB8 for #TVD_MOD_VSB8
        * @see #ETV_MOD_VSB16 for #TVD_MOD_VSB16
        * @see #ETV_MOD_NTSC for #TVD_MOD_NTSC
        * @see #ETV_MOD_QPSK for #TVD_MOD_QPSK
        * @see #ETV_MOD_PAL for #TVD_MOD_PAL
        * @see #ETV_MOD_DMBT for #TVD_MOD_DMBT
        * @see #ETV_MOD_OFDM for #TVD_MOD_OFDM
        * @see #ETV_MOD_ISDBT for #TVD_MOD_ISDBT
        * @see #ETV_MOD_ISDBS for #TVD_MOD_ISDBS
        * @see #ETV_MOD_8PSK_BST for #TVD_MOD_8PSK_BST
        * @see #ETV_MOD_L16_QAM_BST for #TVD_MOD_L16_QAM_BST
        * @see #ETV_MOD_H16_QAM_BST for #TVD_MOD_H16_QAM_BST
        * @see #ETV_MOD_QPSK_BST for #TVD_MOD_QPSK_BST
        * @see #ETV_MOD_QAM8_BST for #TVD_MOD_QAM8_BST
        */
        Modulation = 6,
        /**
        * @brief
        * This is the symbol rate of Digital Profile. Index : (7), Type : Int.
        */
        SymbolRate = 7,
        /**
         * @brief
         * This is the polarisation of Satellite Profile. Index : (93), Type : Int
         * @see ETV_POL_UNKNOWN for TVD_POL_UNKNOWN
         * @see #ETV_POL_HORIZONTAL for #TVD_POL_HORIZONTAL
         * @see #ETV_POL_VERTICAL for #TVD_POL_VERTICAL
         * @see #ETV_POL_CIRCULAR_LEFT for #TVD_POL_CIRCULAR_LEFT
         * @see #ETV_POL_CIRCULAR_RIGHT for #TVD_POL_CIRCULAR_RIGHT
         */
        Polarisation = 93,

        /// <summary>
        /// LNA through SyncService fill 8 to 11, between SymbolRate (7) and ServiceID (12).
        /// Polarisation sits at 93 above, so declaration order and numeric order differ throughout
        /// this enum.
        /// </summary>
        LNA = 8,
        Digital = 9,
        GroupID = 10,
        SyncService = 11,
        /// <summary>
        /// Tag values are explicit, not positional, so renumbering a member changes which datum it
        /// selects.
        /// </summary>
        TuneTime = 85, //only TV Set
        /**
        * @brief
        * This is the signal strength of Analog, Digital and Satellite Profile. Index : (99), Type : Bytes.
        * @remark SignalData struct has type of int, byte and unsigned long long int
        */
        SignalStrength = 99,
        /// <summary>
        /// Inside this enum, the names SignalQuality, Modulation and RunningStatus resolve to these
        /// tag members, not to the enums of the same name.
        /// </summary>
        SignalQuality = 100,
        /// <summary>
        /// BitErrorRate is 102 and ScrambledInPMT takes 101 further down, so scan the whole enum
        /// before using a number that looks free.
        /// </summary>
        BitErrorRate = 102,
        FirstSgnlLossTime = 109,

        /* Digital Tag */
        /**
                * @brief
                * This is a ServiceID of Digital Channel. Index : (12), Type : Int.
                * @remark valid only with various broadcasting format by Dvb_2.
                */
        ServiceID = 12,
        /**
        * @brief
        * This is the Major channel number of Digital Channel. Index : (13), Type : Int.
        */
        Major = 13,
        /**
        * @brief
        * This is the Minor channel number of Digital Channel. Index : (14), Type : Int.
        */
        Minor = 14,
        /**
        * @brief
        * This is the Program number of Digital Channel. Index : (15), Type : Int.
        */
        ProgramNumber = 15,
        /**
        * @brief
        * This is the Service name of Digital Profile. Index : (16), Type : String.
        */
        ServiceName = 16,
        /**
        * @brief
        * This is the Service type of Digital Profile. Index : (17), Type : Int.
        * @see #ETV_UNKNOWN for #TVD_UNKNOWN
        * @see #ETV_TV for #TVD_TV
        * @see #ETV_RADIO for #TVD_RADIO
        * @see #ETV_DATA for #TVD_DATA
        * @see #ETV_EXT for #TVD_EXT
        */
        ServiceType = 17,
        /**
        * @brief
        * This is the transport stream id. Index : (18), Type : Int. <br/>
        * @remark only valid for JP.
        */
        TransportStreamID = 18,
        /// <summary>
        /// TVPlusStreamType shares 18 with TransportStreamID, so only the caller's context tells
        /// the two apart. A switch cannot list both as case labels, and Enum.ToString on 18 may
        /// return either name.
        /// </summary>
        TVPlusStreamType = 18,

        /**
         * @brief
         * This is the Encoding type of Video Digital Radio and MEDIA Profile Index (19) Type : Int.
         * @see ETV_UNKNOWN for TVD_ENCODE_AUDIO_UNKNOWN
         * @see #ETV_SVC_AUDIO_MPEG for #TVD_ENCODE_AUDIO_MPEG
         * @see #ETV_SVC_AUDIO_DOLBY_AC3 for #TVD_ENCODE_AUDIO_DOLBY_AC3
         * @see #ETV_SVC_AUDIO_AAC for #TVD_ENCODE_AUDIO_AAC
         * @see #ETV_SVC_AUDIO_WMA for #TVD_ENCODE_AUDIO_WMA
         * @see #ETV_SVC_AUDIO_DOLBY_DTS for #TVD_ENCODE_AUDIO_DOLBY_DTS
         * @see #ETV_SVC_AUDIO_PCM for #TVD_ENCODE_AUDIO_PCM
         * @see #ETV_SVC_AUDIO_DOLBY_DDP for #TVD_ENCODE_AUDIO_DOLBY_DDP
         * @see #ETV_SVC_VIDEO_MPEG2 for #TVD_ENCODE_VIDEO_MPEG2
         * @see #ETV_SVC_VIDEO_MPEG4_VISUAL for #TVD_ENCODE_VIDEO_MPEG4_VISUAL
         * @see #ETV_SVC_VIDEO_MPEG4_AVC for #TVD_ENCODE_VIDEO_MPEG4_AVC
         * @see #ETV_SVC_VIDEO_VC1 for #TVD_ENCODE_VIDEO_VC1
         * @see #ETV_SVC_VIDEO_DIVX for #TVD_ENCODE_VIDEO_DIVX
         * @see #ETV_SVC_VIDEO_H264_MVC for #TVD_ENCODE_VIDEO_H264_MVC
         * @see #ETV_SVC_VIDEO_H265 for #TVD_ENCODE_VIDEO_H265
         * @see #ETV_SVC_VIDEO_HEVC for #TVD_ENCODE_VIDEO_HEVC
         */
        VideoEncodeType = 19,
        /**
        * @brief
        * This is the Video Pid value of Digital Profile. Index : (20), Type : Int.
        */
        VideoPID = 20,
        /**
        * @brief
        * This is the Program Clock Reference Pid value of Digital Profile. Index : (21), Type : Int.
        */
        ProgramClockReferencePID = 21,

        /* Tunerw Tag */
        /**
        * @brief
        * This is the locked mode of Analog, Digital and Satellite Profile. Index : (22), Type : Int.
        * @see #TLM_UNLOCK for #TLOCKED_UNLOCK
        * @see #TLM_LOCK for #TLOCKED_LOCK
        * @see #TLM_BLOCK for #TLOCKED_BLOCK
        * @see #TLM_SKIP for TLOCKED_SKIP
        */
        LockedMode = 22,
        Remembered = 23,
        RememberedBySI = 24,
        /**
        * @brief
        * This is the eliminated information ( searching skipped ) of Analog, Digital and Satellite Profile. Index : (25), Type : Int.
        */
        Eliminated = 25,
        HideGuide = 26,
        Hidden = 27,
        Service3D = 28,
        /**
        * @brief
        * This is the scrambled information of Analog, Digital and Satellite Profile. Index : (29), Type : Int.
        */
        Scrambled = 29,
        /**
        * @brief
        * This is the scrambled in PMT of Digital and Satellite Profile. Index : (101), Type : Int.
        */
        ScrambledInPMT = 101,
        /**
        * @brief
        * This is the default service of Analog, Digital and Satellite Profile. Index : (30), Type : Int.
        */
        DefaultService = 30,
        /**
        * @brief
        * This is the type of resolution of Digital Profile. Index : MDRE_TAG_ID(112).
        * @see #TV_TIMING_480i for #MDRE_TAG_ID
        * @see #TV_TIMING_480p for #MDRE_TAG_ID
        * @see #TV_TIMING_576i for #MDRE_TAG_ID
        * @see #TV_TIMING_576p for #MDRE_TAG_ID
        * @see #TV_TIMING_720p24 for #MDRE_TAG_ID
        * @see #TV_TIMING_720p30 for #MDRE_TAG_ID
        * @see #TV_TIMING_720p50 for #MDRE_TAG_ID
        * @see #TV_TIMING_720p60 for #MDRE_TAG_ID
        * @see #TV_TIMING_1080P for #MDRE_TAG_ID
        * @see #TV_TIMING_1080i24 for #MDRE_TAG_ID
        * @see #TV_TIMING_1080i30 for #MDRE_TAG_ID
        * @see #TV_TIMING_1080I50 for #MDRE_TAG_ID
        * @see #TV_TIMING_1080I60 for #MDRE_TAG_ID
        * @see #TV_TIMING_1080p24 for #MDRE_TAG_ID
        * @see #TV_TIMING_1080p30 for #MDRE_TAG_ID
        * @see #TV_TIMING_1080p50 for #MDRE_TAG_ID
        * @see #TV_TIMING_1080p60 for #MDRE_TAG_ID
        * @see #TV_TIMING_720p120 for #MDRE_TAG_ID
        * @see #TV_TIMING_1080P100 for #MDRE_TAG_ID
        * @see #TV_TIMING_1080P120 for #MDRE_TAG_ID
        * @see #TV_TIMING_1440P120 for #MDRE_TAG_ID
        * @see #TV_TIMING_1440P144 for #MDRE_TAG_ID
        * @see #TV_TIMING_4K2K_30 for #MDRE_TAG_ID
        * @see #TV_TIMING_4K2K_24 for #MDRE_TAG_ID
        * @see #TV_TIMING_4K2K_25 for #MDRE_TAG_ID
        * @see #TV_TIMING_4K2K_60H for #MDRE_TAG_ID
        * @see #TV_TIMING_4K2K_60 for #MDRE_TAG_ID
        * @see #TV_TIMING_4K2K_50H for #MDRE_TAG_ID
        * @see #TV_TIMING_4K2K_50 for #MDRE_TAG_ID
        * @see #TV_TIMING_4K2K_100 for #MDRE_TAG_ID
        * @see #TV_TIMING_4K2K_100H for #MDRE_TAG_ID
        * @see #TV_TIMING_4K2K_120 for #MDRE_TAG_ID
        * @see #TV_TIMING_4K2K_120H for #MDRE_TAG_ID
        * @see #TV_TIMING_TV_TIMING_8K4K_60 for #MDRE_TAG_ID
        */
        ResolutionInfoType = 117,

        /**
        * @brief
        * This is the width of resolution of Digital Profile. Index : MDRE_TAG_ID(113).
        */
        ResolutionInfoWidth = 118,

        /// <summary>
        /// Resolution details occupy the contiguous block 117 to 121, starting at
        /// ResolutionInfoType.
        /// </summary>
        ResolutionInfoHeight = 119,
        ResolutionInfoFrNum = 120,
        ResolutionInfoFrDenom = 121,

        /**
        * @brief
        * This is the channel from user check for Analog, Digital, Satellite Profile. Index : (129), Type : Int.
        */
        ModifiedByUser = 129,
        CADeviceId = 130, // operator
        CAServiceType = 131, // operator
        CADeviceType = 132, // operator

        /* Media Tag */
        /**
        * @brief
        * This is the Media Format Information of Media Profile. Index : (31), Type : int.
        * @see E_MEDIA_FORMAT_NONE for E_MEDIA_FORMAT_NONE
        * @see #E_MEDIA_FORMAT_MPEG for #E_MEDIA_FORMAT_MPEG
        * @see #E_MEDIA_FORMAT_WMV for #E_MEDIA_FORMAT_WMV
        * @see #E_MEDIA_FORMAT_VC1 for #E_MEDIA_FORMAT_VC1
        * @see #E_MEDIA_FORMAT_AVC for #E_MEDIA_FORMAT_AVC
        * @see #E_MEDIA_FORMAT_H264 for #E_MEDIA_FORMAT_H264
        * @see #E_MEDIA_FORMAT_DIVX for #E_MEDIA_FORMAT_DIVX
        * @see #E_MEDIA_FORMAT_XVID for #E_MEDIA_FORMAT_XVID
        * @see #E_MEDIA_FORMAT_MP4 for #E_MEDIA_FORMAT_MP4
        * @see #E_MEDIA_FORMAT_MKV for #E_MEDIA_FORMAT_MKV
        * @see #E_MEDIA_FORMAT_RMVB for #E_MEDIA_FORMAT_RMVB
        * @see #E_MEDIA_FORMAT_AVI for #E_MEDIA_FORMAT_AVI
        * @see #E_MEDIA_FORMAT_AVS for #E_MEDIA_FORMAT_AVS
        * @see #E_MEDIA_FORMAT_FLV for #E_MEDIA_FORMAT_FLV
        * @see #E_MEDIA_FORMAT_M2TS for #E_MEDIA_FORMAT_M2TS
        * @see #E_MEDIA_FORMAT_MPEG4 for #E_MEDIA_FORMAT_MPEG4
        * @see #E_MEDIA_FORMAT_3GPP for #E_MEDIA_FORMAT_3GPP
        * @see #E_MEDIA_FORMAT_3GPP for #E_MEDIA_FORMAT_HEVC
        * @see #E_MEDIA_FORMAT_VP8 for #E_MEDIA_FORMAT_VP8
        * @see #E_MEDIA_FORMAT_VP9 for #E_MEDIA_FORMAT_VP9
        * @see #E_MEDIA_FORMAT_MP3 for #E_MEDIA_FORMAT_MP3
        * @see #E_MEDIA_FORMAT_M4A for #E_MEDIA_FORMAT_M4A
        * @see #E_MEDIA_FORMAT_OGG for #E_MEDIA_FORMAT_OGG
        * @see #E_MEDIA_FORMAT_WMA for #E_MEDIA_FORMAT_WMA
        * @see #E_MEDIA_FORMAT_WAV for #E_MEDIA_FORMAT_WAV
        * @see #E_MEDIA_FORMAT_FLAC for #E_MEDIA_FORMAT_FLAC
        * @see #E_MEDIA_FORMAT_OPUS for #E_MEDIA_FORMAT_OPUS
        * @see #E_MEDIA_FORMAT_JPEG for #E_MEDIA_FORMAT_JPEG
        * @see #E_MEDIA_FORMAT_BMP for #E_MEDIA_FORMAT_BMP
        * @see #E_MEDIA_FORMAT_GIF for #E_MEDIA_FORMAT_GIF
        * @see #E_MEDIA_FORMAT_PNG for #E_MEDIA_FORMAT_PNG
        * @see #E_MEDIA_FORMAT_DLNA for #E_MEDIA_FORMAT_DLNA
        */
        MftType = 31,
        /// <summary>
        /// MftFrequency through SubVideoEncodeType3D continue the media block at 32 to 39, after
        /// MftType (31).
        /// </summary>
        MftFrequency = 32,
        AutoColor = 33,
        ColorSystem = 34,
        SoundSystem = 35,
        CrossTalkNr = 36,
        SourceID = 37,
        SubVideoPID3D = 38, // for 3D Broadcast
        SubVideoEncodeType3D = 39, // DVD 3D format

        /// <summary>
        /// These media tags sit at 111 and 112, outside the 31 to 39 block.
        /// </summary>
        StreamCount = 111, // count of data stream
        MetaDataFormat = 112, // json/xml

        /* Atsc Tag */
        NetworkID = 40,
        /// <summary>
        /// Section headings group tags by meaning, not by number range; 40 and 41 sit here while 42
        /// and 43 follow under Dvb.
        /// </summary>
        OriginalNetworkID = 41,

        /* Dvb Tag */
        LCN = 42,
        HDLCN = 43,

        /* Isdb Tag */
        HdSimulcast = 44,
        /// <summary>
        /// The Isdb section is not contiguous: it spans 45 and 46, then 65, 68, 69 and 86 to 95,
        /// plus 106.
        /// </summary>
        ServiceState = 45,
        Guidance = 46,
        BouquetID = 65,
        ProviderID = 68,
        ProviderName = 69,
        MultilangServiceNameLang = 86,
        MultilangServiceName = 87,
        ShortServiceName = 88,
        DefaultAuthorityID = 89,

        /**
        * @brief
        * This is the default authority. Tag ID(72), Type : String.
        * http://tizen.org/entity/default-authority
        */
        DefaultAuthority = 90,
        NumericSelect = 91,
        DataStream = 92,
        RunningStatus = 94,
        EITPfFlag = 95,
        CarouselID = 106,

        /* Common Tag */
        HierarchyPriority = 47,
        /// <summary>
        /// RctPID (98) is declared between HierarchyPriority (47) and PlpID (48).
        /// </summary>
        RctPID = 98,
        PlpID = 48,
        LockedTimeStart = 49,
        LockedTimeEnd = 50,
        FreesatID = 51,
        FreesatAdultService = 52,
        FreesatRegion = 53,
        DPServiceID = 54,
        DPTransportStreamID = 55,
        DPServiceTheme = 56,
        HDVirtualServiceID = 57,
        /// <summary>
        /// NCServiceLookedBySi is 61, and 58 to 60 and 62 have no member.
        /// </summary>
        NCServiceLookedBySi = 61,

        /**
         * @brief
         * This is the user favorite info of Analog, Digital and Satellite Profile. Index : (63), Type : Int.
         * @see JOIN_FAV for #JOIN_FAV
         * @see UNIFIED_FAV for #UNIFIED_FAV
         * @see NON_JUNK_FAV for #NON_JUNK_FAV
         */
        ServiceFav = 63,
        /// <summary>
        /// FavoriteID shares 63 with ServiceFav, with the same switch and ToString limits as the
        /// two names sharing 18.
        /// </summary>
        FavoriteID = 63,
        FavoriteOrder = 64,
        /// <summary>
        /// TransponderID (75) is declared before SatelliteID (71), so lookups must not assume
        /// ascending order.
        /// </summary>
        TransponderID = 75,
        SatelliteID = 71,
        LogoID = 103,
        LogoVersion = 104,
        AirtelGenre = 114,
        OnTVJsonMeta = 110,
        RelatedAntennaMode = 115,

        /* Hotel Tag */
        HotelProgramType = 122,
        BankID = 123,
        CountryID = 124,
        /// <summary>
        /// HotelLanguage shares 124 with CountryID, and only the context of use separates them.
        /// </summary>
        HotelLanguage = 124,
        HotelGenreID = 127,

        /* Tizen profile tag */
        IPG = 133,

        SourceType = 134, // source type

        /* Hotel Tag 2 */
        HotelIPTVIp = 135,
        HotelIPTVPort = 136,
        /// <summary>
        /// GlobalServiceId starts the 150 block; 137 to 149 have no member.
        /// </summary>
        GlobalServiceId = 150,
        SLTServiceVersion = 151,
        ProtectedInfoIndicate = 152,
        ServiceCategory3_0 = 153,
        BroadbandAccessRequired = 154,
        ServiceCapabilities = 155,
        FlagATSC3_0 = 156,
        ATSC3_0VideoId = 157,
        SLSProtocol = 158,
        SLSMajorProtocalVersion = 159,
        SLSMinorProtocalVersion = 160,
        SLSDestinationUDPPORT = 161,
        SLSSourceIpAddress = 162,
        SLSDestinationIpAddress = 163,
        InternetURL = 164,
        URLType = 165,
        IconRoute = 166,
        VideoDestinationIpAddress = 167,
        VideoDestinationPort = 168,
        LLSGroupId = 170,
        /// <summary>
        /// This is 186, the highest defined tag. Within the block, 179, 180 and 185 are declared
        /// after it.
        /// </summary>
        ATSC30CertValid = 186,
        PackageID = 179,
        ExtraData = 180,
        IsInternal = 185,

        /* ARIB 10 EMS STD-B10 PART2 v3.1.93 (2016.07.14) Operator Profile */
        /**
        * @brief
        * This is the delivery system of Analog, Digital and Satellite Profile. Index : (171), Type : int.
        * @see #E_TV_DELSYS_ANALOG for #SERVICE_DELIVERY_ANALOG - added to callback
        * @see #E_TV_DELSYS_ISDB_TB for #SERVICE_DELIVERY_ISDB_TB
        * @see #E_TV_DELSYS_DVB_T for #SERVICE_DELIVERY_DVB_T
        * @see #E_TV_DELSYS_DVB_T2 for #SERVICE_DELIVERY_DVB_T2
        * @see #E_TV_DELSYS_DTMB for #SERVICE_DELIVERY_DTMB
        * @see #E_TV_DELSYS_ISDB_S for #SERVICE_DELIVERY_ISDB_s
        * @see #E_TV_DELSYS_DVB_S for #SERVICE_DELIVERY_DVB_S
        * @see #E_TV_DELSYS_DVB_C for #SERVICE_DELIVERY_DVB_C
        * @see #E_TV_DELSYS_J83B for #SERVICE_DELIVERY_J83B
        */
        DeliverySystem = 171,
        /// <summary>
        /// This member is tag 172 and carries no value of NavigationSortMode.IMCLOrder despite the
        /// shared name.
        /// </summary>
        IMCLOrder = 172,
        MRP = 177,

        /// <summary>
        /// TagMax (187) is one above the highest tag (186), and TagMin (-1) is one below the lowest
        /// (1). Since 0 names no tag, a default ServiceDataTag is undefined, and many values in
        /// between have no member.
        /// </summary>
        TagMax = 187,
        // Names the Live TV component (008) reads a service's tags by: the program number (which it reads as the
        // ATSC 3.0 flag) and the ATSC 3.0 flag.
        TAG_PROGRAM_NUMBER = ProgramNumber, IS_ATSC3 = FlagATSC3_0,
    }
}
