using System;

namespace Tizen.TV.Broadcast.TVService.Types
{
    /// <summary>
    /// Common specification tag for special casing
    /// </summary>
#pragma warning disable 1591
    public enum ServiceOperatorSpecTag
    {
        /// <summary>
        /// IDs are explicit and run 0 to 113, then 124 to 126 and 132 to 140, so 114 to 123 and 127
        /// to 131 have no member.
        /// </summary>
        SpecCode = 0,
        Country = 1,
        CountryCode = 2,
        DefaultPreferredLanguage = 3,
        DefaultSecondaryLanguage = 4,
        DeleteChannelBeforeAutoStore = 5,
        DTVDefaultScreenMode = 6,
        DefaultTimezoneRegion = 7,
        DefaultLatinTableIndex = 8,
        DefaultTripleOffset = 9,
        SupportHM = 10,
        EnableAutoWide = 11,
        SupportDataServiceAppType = 12,
        SupportStandbyScan = 13,
        SupportTimedChildLock = 14,
        PrivateDataSpecification = 15,
        /// <summary>
        /// AvailablePdsd0 to AvailablePdsd3 are consecutive (16 to 19), so index n maps to
        /// AvailablePdsd0 + n.
        /// </summary>
        AvailablePdsd0 = 16,
        AvailablePdsd1 = 17,
        AvailablePdsd2 = 18,
        AvailablePdsd3 = 19,
        RetuneAlternativeFreqOnSignalLoss = 20,
        DisplayAltFreq = 21,
        ScanSupportType = 22, // ScanSupportType
        TunerT2 = 23, // TunerT2Type
        DefaultSatelliteID = 24, // Default Satellite ID in SatelliteID column of XRL file
        UnicodeConversionType = 25, // Method to handle decoded unicode character, E_UNICODE_CONVERSION_TYPE
        /// <summary>
        /// Timezone0 to Timezone8 are consecutive (26 to 34), so region n is Timezone0 + n; for
        /// example, region 3 gives 29.
        /// </summary>
        Timezone0 = 26, // Default time zone region 0
        Timezone1 = 27, // Default time zone region 1
        Timezone2 = 28, // Default time zone region 2
        Timezone3 = 29, // Default time zone region 3
        Timezone4 = 30, // Default time zone region 4
        Timezone5 = 31, // Default time zone region 5
        Timezone6 = 32, // Default time zone region 6
        Timezone7 = 33, // Default time zone region 7
        Timezone8 = 34, // Default time zone region 8

        /* France */
        SupportFranceHDSimulcastSwap = 35,
        /// <summary>
        /// RCNAssignAlgorithm through RCNMixedBaseOnCountry take 36 to 38 and are separate
        /// switches, not one ranged value.
        /// </summary>
        RCNAssignAlgorithm = 36,
        RCNCountryDiffer = 37,
        RCNMixedBaseOnCountry = 38, // Use RCN included in descriptor even if India DTH

        /* UKDTT */
        ServiceKeyType = 39, // Ascending order type for OperatorSortingKey. 0: Orinary(Default), 1: LCN/PMT mixed, 2: TP/TPS
        RCNConflictLocatorPolicy = 40, // How to deal with RCN of first locator
        RCNConflictPriority = 41,
        LCNZeroPolicy = 42,
        FocusOnID = 43,

        /* Italy */
        FilterServiceHDLinkageType = 44,
        DeleteChannelWhenRCNConflict = 45, // Delete existing channel when RCN conflict and new channel write rather than overwrite
        IgnoreOldServices = 46,
        /// <summary>
        /// RCNRangeLimitEnd (47) and LCNRangeLimitEnd (132) are distinct tags.
        /// </summary>
        RCNRangeLimitEnd = 47,
        RCNTempStart = 48,
        RCNCategoryStep = 49, // RCN category step for HD simulcast

        EnableSDTOther = 50,
        EnableSDTActual = 51,
        EnableNITOther = 52,
        EnableBAT = 53,
        UseCompressedSchedEIT = 54,
        DefaultBouquetID = 55,
        DefaultRegionID = 56,

        /* EU */
        SupportCountryAvailability = 57, // Make RCN differently or not by country_id descriptor
        EnableServiceListDesc = 58,
        ServiceOperatorSpecComponentOSEAudioInfoWithEIT = 59, // Display audio information for OSE(Open Service Engineering) in EIT's component descriptor
        TrustActualEITLocator = 60, // Trust Actual EIT Locator
        FilterServicePrivateTempUse = 61,
        FilterServiceFreeCaMode = 62,

        /* UK */
        FilterServiceAvailableDesc = 63, // Filter service not having availability descriptor
        SupportReplacementService = 64, // Support Replacement Service
        SupportServiceMark = 65,
        SupportNordigLCNDesc = 66,
        SupportDynamicSI = 67,
        SupportMultipleLCN = 68,
        SUPPORT_LCN_ON_THE_FLY = 69,

        NITRescanCondition = 70,
        NITSelectFastScanDesc = 71, // Select NIT for use by having same private data specifier type with PAT
        ServiceListSelectionType = 72, // service list selection type by LCN and private data specifier
        TrustNITTSLoopOther = 73, // Trust TS list order in NIT other
        NITEnableEITBarker = 74, // Enit enable eit barker
        UpdateAudioMethod = 75, // Server_Channel_Descriptor(0x32) or AC3 Descriptor(0x6A)
        SaveChannelWhenAutoStore = 76,
        SDTOtherPolicyType = 77, // SDT Other policy check type

        InvisibleServiceType = 78, // registered into favorite as CTRL, even if channel is invisible service type. defined by E_INVISIBLE_TYPE_SETTING
        DoNotUpdateChMapIfNoSDT = 79, // Do not update ChMap If TP don't have SDT

        /* Freesat */
        TotOption = 80,
        /// <summary>
        /// CRID (81) and CRIDStandardType (84) are distinct IDs, so setting one leaves the other
        /// unchanged.
        /// </summary>
        CRID = 81, // Specify t_crid_standard_type
        MoNIToringEvent = 82,

        IgnorePatTimeout = 83,

        CRIDStandardType = 84,

        UsePrimaryChannelNavigation = 85, // Using the Favorites only and Old api

        SupportTTX = 86,
        SupportSBT = 87,
        DefaultSubtitleOnOffWhenReset = 88,

        AutoSBTNoMatchNoDisplay = 89,
        ShowHOHIfSBTModeNormal = 90,
        SBTPriority = 91, // Original or HOH

        AudioHEAACHavePriorityOrder = 92, // Audio HEAAC having of priority order
        MhegEPG = 93,
        SignalInfoTune = 94,
        EPGTuneAround = 95,
        ParentalLock = 96,
        FullSearchParamAdd = 97, // Use RCT locator and other delivery system with same frequency
        IgnoreCI = 98, // Support CI
        DisplayNetworkName = 99, // display network name in DVR on PC menu
        EditChannelNumber = 100, // Edit channel number
        SupportEPGType = 101, // show EPG type menu in EPG option menu
        ParentalRatingINITVal = 102, // help soap app
        ParentalLockWhenChannelChange = 103, // help soap app
        ParentalLockWithEIT = 104, // help soap app
        Hide43ScreenSize = 105,
        HideEditChannelNumber = 106,
        CountryGroup = 107,
        MhegSupport = 108,
        MhpSupport = 109,
        UseSimpleChinese = 110, // to use SimpleChinese Converter when parsing text in nl/be
        DefaultDescLanguage = 111, // default description language Type: DB_LANGUAGE

        ExtendedEventIncludesShortEvent = 112, // extended_event includes short_event as Spain spec.
        EITRunningStatusTrusted = 113, // eit running status trusted
        /// <summary>
        /// Numbering resumes at 124 after EITRunningStatusTrusted (113).
        /// </summary>
        CharacterCodeByte = 124, // character code
        EncodingSecondByte = 125, // Use support encoding by second byte
        EncodingThirdByte = 126, //  Use support encoding by third byte
        /// <summary>
        /// Numbering resumes at 132 after EncodingThirdByte (126).
        /// </summary>
        LCNRangeLimitEnd = 132,  // support LCN range
        DefaultServiceListNameLanguage = 133, // Default service list name language
        KeepRCNModifiedByUser = 134, // keep RCN modified by user
        UHDFiltering = 135, // Hide UHD
        SupportPreferredAudioPerService = 136, // Whether to support preferred audio language per service
        SupportPreferredSubtitlePerService = 137, // Whether to support preferred subtitle language per service
        SupportBootupChannel = 138, // Whether to support bootup channel
        UserCanDeleteChannel = 139, // Whether user can delete channel
        SupportSBSMonitorVersionChange = 140, // SBS supports monitor version change

        /// <summary>
        /// Max takes the next implicit value after 140, so it is 141, while only 126 tags are
        /// defined. It bounds the ID range and is not a member count.
        /// </summary>
        Max,
    }
#pragma warning restore 1591
}
