namespace Tizen.TV.System.Config
{
    /// <summary>
    ///  Key of System info.
    /// </summary>
    public enum SystemInfoKeye : uint
    {
        /// <summary>
        /// Each key carries an explicit number that is exchanged with the device as a uint, so
        /// renumbering or reusing a value changes which setting is read; new keys need unused
        /// numbers.
        /// </summary>
        SystemInfoKeyModel = 0, /**< Model (model.info) */
        SystemInfoKeyTizenVersion = 1, /**< TIZEN version (version.info) */
        SystemInfoKeyPlatformName = 2, /**< Platform name (version.info) */
        SystemInfoKeyTizenVersionName = 3, /**< TIZEN Version name (version.info) */
        /// <summary>
        /// Values 4 to 6 are not defined here, so a cast from one of them gives an unnamed enum
        /// value rather than an error.
        /// </summary>
        SystemInfoKeyBuildString = 7, /**< Build string (version.info) */
        SystemInfoKeyBuildDate = 8, /**< Build date (version.info) */
        SystemInfoKeyBuildTime = 9, /**< Build time (version.info) */
        SystemInfoKeyArcSupported = 14, /**< ARC support (system.info) */
        SystemInfoKeyNumOfTuner = 18, /**< Number of tuner (system.info) */
        SystemInfoKeyStamrtHubHbbtvSupported = 41, /**< Smart Hub HbbTV Supported (system.info) */
        SystemInfoKeySmartLedSupported = 56, /**< Smart Led Supported (system.info) */
        SystemInfoKeyKrCableQamSupported = 59, /**< KR Cable QAM Supported (system.info) */
        /// <summary>
        /// Unlike its neighbours, this key's comment gives a meaning for the value 0 rather than
        /// naming a source file.
        /// </summary>
        SystemInfoKeySmartLedDemoPosition = 63, /**< Smart Led Demo Position value if it is 0 then feature gone to vip169rdemo */
        SystemInfoKeyPanelSize = 69, /**< Panel size (system.info) */
        SystemInfoKeyPanelType = 73, /**< Panel type (system.info) */
        SystemInfoKeyPanelTypeString = 74, /**< Panel string (system.info) */
        SystemInfoKeyProductType = 77, /**< Product type (system.info) */
        SystemInfoKeyHdmiOutputSupported = 87, /**< HDMI output Support (system.info) */
        SystemInfoKeyLocalSet = 90, /**< Local set (system.info) */
        SystemInfoKeyChipset = 91, /**< Chipset (system.info) */
        SystemInfoKeyWifiRegion = 109, /**< WIFI region (system.info) */
        SystemInfoKeyNumOfDtv = 110, /**< Number of DTV (system.info) */
        SystemInfoKeyNumOfAv = 111, /**< Number of AV (system.info) */
        SystemInfoKeyNumOfAtv = 112, /**< Number of ATV (system.info) */
        SystemInfoKeyNumOfRvu = 121, /**< Number of RVU (system.info) */
        SystemInfoKeyNumOfHdmi = 122, /**< Number of HDMI (system.info) */
        SystemInfoKeyInfoLinkServerType = 126, /**< InfoLink server type (system.info) */
        SystemInfoKeyRegionKind = 127, /**< Region kind (system.info) */
        SystemInfoKeySwVersion = 128, /**< S/W version (system.info) */
        SystemInfoKeyTunerType = 131, /**< Tuner type (system.info) */
        SystemInfoKeyVersionMicom = 133, /**< Micom version (system.info) */
        SystemInfoKeyVersionEmanual = 138, /**< EMANUAL version (system.info) */
        SystemInfoKeyAutostore = 174, /**< Autostore (system.info) */
        SystemInfoKeySerialNumber = 187, /**< Serial number (system.info) */
        SystemInfoKeySwVersionModel = 199, /**< S/W version model (system.info) */
        SystemInfoKeyTargetLocation = 201, /**< Model name type of micom version (system.info) */
        SystemInfoKeyPanelResolutionWidth = 202, /**< Panel resolution width type of micom version (system.info) */
        SystemInfoKeyPanelResolutionHeight = 203, /**< Panel resolution height type of micom version (system.info) */
        SystemInfoKeyPanelVfreq = 204, /**< Panel Vfreq type of micom version (system.info) */
        SystemInfoKeyPanelAspectRatio = 205, /**< Panel Aspect ratio type of micom version (system.info) */
        SystemInfoKeyVersionEpopApp = 209, /**< EPOP app version (system.info) */
        SystemInfoKeyVersionWifi = 216, /**< Wifi version (system.info) */
        SystemInfoKeySatelliteMask = 220, /**< SAT mask (system.info) */
        SystemInfoKeyLanguageList = 227, /**< Language List (system.info) */
        SystemInfoKeyUsbCopyFormatSupported = 236, /**< Usb Copy Support (system.info) */
        SystemInfoKeyNumOfPvrRecord = 238, /**<  Number of PVR Record (system.info) */
        SystemInfoKeyCertOption = 240, /**< Certification Option (system.info) */
        SystemInfoKeyGetJpMigrationBackupSourcePath = 247, /**<  Get Jp Migration Backup Source Path (system.info) */
        SystemInfoKeyGetJpMigrationRestoreSourcePath = 248, /**<  Get Jp Migration Restore Source Path (system.info) */
        SystemInfoKeyTvYear = 254, /**<  TV Year (system.info) */
        SystemInfoKeyAutomotionplusClearBlurSupported = 258, /**<  Automotion Plus ClearBlur/ User Motion Adjustment Support (system.info) */
        SystemInfoKeyCheckSkipLocalset = 280, /**<  TV SKIP LOCALSET (system.info) */
        SystemInfoKeyCheckWifiVendor = 281, /**<  TV SKIP LOCALSET (system.info) */
        SystemInfoKeyLocalSetEnum = 284, /**<  Local set (system.info) */
        SystemInfoKeyRegionKindEnum = 285, /**<  Region kind (system.info) */
        SystemInfoKeyPreloadingSupport = 287, /**<  Preloading support (system.info) */
        SystemInfoKeyProductCodeSw = 291, /**<  Product code SW (system.info) */
        SystemInfoKeyProductCodeBom = 292, /**<  Product code BOM (system.info) */
        SystemInfoKeyAcmMultiChSupport = 295, /**<  ACM multi-ch support (system.info) */
        SystemInfoKeyOntvSupported = 304, /**<  Support OnTV (system.info) */
        SystemInfoKeyHotelTvSupported = 315, /**<  Support Hotel TV (system.info) */
        SystemInfoKeyErrorPopupOnOff = 320, /**<  Error popup On/Off (system.info) */
        SystemInfoKeyTunerShape = 325, /**<  Tuner shape (system.info) */
        SystemInfoKeyPanelDefaultVfreq = 326, /**<  Panel Default Vfreq (system.info) */
        SystemInfoKeyDtvType = 333, /**<  DTV Type (system.info) */
        SystemInfoKeyEncodingResolution = 339, /**<  Support Encoding (system.info) */
        SystemInfoKeyTunerSupEpop = 342, /**<  Support EPOP Information (system.info) */
        SystemInfoKeyCesOption = 343, /**<  CES Option (system.info) */
        SystemInfoKeyUpdateSupEmanual = 352, /**<  Support EMANUAL Version Information (system.info) */
        /// <summary>
        /// This member has no source comment, unlike the keys around it.
        /// </summary>
        SystemInfoKeyEnergyStarLogoSupported = 360,
        SystemInfoKeyFhdEvkTvYear = 362, /**<  FHD EVK TV YEAR (system.info) */
        SystemInfoKeyTvCurrentYear = 367, /**<  TV Current Year (system.info) */
        SystemInfoKeyPcDimmingSupport = 370, /**<  Support PC Dimming (system.info) */
        SystemInfoKeyEvkSwVersion = 378, /**<  EVK S/W Version (system.info) */
        SystemInfoKeyVirtualChannelSupport = 383, /**<  Virtual channel support (system.info) */
        SystemInfoKeyPnpCountryList = 388, /**<  PnP Country List (system.info) */
        SystemInfoKeyDigitalCountryList = 389, /**<  HOML Support for Digital Country list (system.info) */
        SystemInfoKeyAnalogCountryList = 390, /**<  HOML Support for Analog Country list (system.info) */
        SystemInfoKeyVersionCamera = 457, /**<   version.camera.rom (version.info) */
        SystemInfoKeyVersionMic = 458, /**<   version.mic.rom (version.info) */
        SystemInfoKeyAlwaysInstantOnSupport = 466, /**<   Whether Minimum Power Control support or not (system.info) */
        SystemInfoKeyHospitalityTvSupported = 467, /**<  Hospitality TV Enable/Disable (system.info) */
        SystemInfoKeyPnpLanguageList = 498, /**<  PnP Language List (system.info) */
        SystemInfoKeyModelSeriesInfo = 505, /**<   Model Series Name (model.info and EEPROM) */
        SystemInfoKeyIotHubSupported = 510, /**<   IoT Hub Supported or not (system.info) */
        SystemInfoKeyDefaultDigitalCountry = 511, /**<   Default Digital Country (system.info and EEPROM) */
        SystemInfoKeyDefaultAnalogCountry = 512, /**<   Default Analog Country (system.info and EEPROM) */
        SystemInfoKeyIrBlasterSniffingSupported = 513, /**<   IR Blaster sniffing Supported (system.info) */
        SystemInfoKeyChMap = 517, /**<   ChMap value (system.info) */
        SystemInfoKeyAPictureDirect = 518, /**<  Support A-Picture Direct feature (system.info) */
        SystemInfoKeyMinBacklight = 532, /**<  Display minimum backlight (system.info) */
        SystemInfoKeyCloudScanUpload = 537, /**<  Cloud Scan Upload (system.info) */
        SystemInfoKeyDefaultHdmi1Booting = 538, /**<   HDMI1 direct power on (system.info) */
        SystemInfoKeyPlatformType = 564, /**<  Platform type (system.info) */
        SystemInfoKeyScreenMirroringSupported = 576, /**<  Scrren Mirroring Support value (system.info) */
        SystemInfoKeyCxCoreIrBlasting = 578, /**<   Cxcore_IR_Blasting Support value (system.info) */
        SystemInfoKeyCxCoreCableDetection = 579, /**<   Cxcore_Cable_Detection Support value (system.info) */
        SystemInfoKeyCxCoreClkDetection = 580, /**<   Cxcore_CLK_Detection Support value (system.info) */
        SystemInfoKey360vrSupport = 589, /**<   Whether if 360VR value is supported or not (system.info) */
        SystemInfoKeyDynamicContrast = 590, /**<   Whether Dynamic Contrast value is supported or not (system.info) */
        SystemInfoKeyRunEw = 600, /**<   Path of Energy Saving RunEw folder (system.info) */
        SystemInfoKeyExhibitionMode = 601, /**<   Path of Display Exhibition Mode folder (system.info) */
        SystemInfoKeyAtsc3Supported = 604, /**<   Whether ATSC 3.0 is supported or not (system.info) */
        SystemInfoKeyPanelTime = 605, /**<   To check TV In-Time (system.info) */
        SystemInfoKeyCnWebModel = 620, /**<   Web communication  (system.info) */
        SystemInfoKeyHotelMinVolume = 645, /**<  Thot value is supported or not (system.info) */
        SystemInfoKeyHotelMaxVolume = 646, /**<  Hovl value is supported or not (system.info) */
        SystemInfoKeyHotelMode = 647, /**<  Thot value is supported or not (system.info) */
        SystemInfoKeyHotelPowerOnVolume = 648, /**<  Whether Hotel PowerOnVol supported or not (system.info) */
        SystemInfoKeyNumOfDisplay = 656, /**<  Number of Diaplay (system.info) */
        SystemInfoKeyStdHdrBl = 668, /**<   STD_HDR backlight (system.info) */
        SystemInfoKeyHardwareVersion = 669, /**<   StringInfo value of Hwversion (system.info) */
        SystemInfoKeyPanelType82inchSdc = 670, /**<   StringInfo value of Panel type (system.info) */
        SystemInfoKeyPlatformSmartType = 701, /**<   Platform Smart type (system.info) */
        SystemInfoKeyB2bOptionSupport = 703, /**<   B2B option (system.info) */
        SystemInfoKeyTvModelType = 705, /**<   TV Model Type (system.info) */
        SystemInfoKeyAmbientScreenSupport = 706, /**<   Ambient Mode Support (system.info) */
        SystemInfoKeyPowerOffIntervalReset = 707, /**<   PowerOffIntervalReset (system.info) */
        SystemInfoKeyInternalStoreContentType = 713, /**<   internal store content Type (system.info) */
        SystemInfoKeyGameMode = 714, /**<   GameMode (system.info) */
        SystemInfoKeyTvInitMirroring = 718, /**<   TvInitMirroring (system.info) */
        SystemInfoKeyUsbEnable = 720, /**<   UsbEnable (system.info) */
        SystemInfoKeyEcoSensorOnOff = 721, /**<   EcoSensorOnOff (system.info) */
        SystemInfoKeyEcoMinBlNormal = 722, /**<   EcoMinBlNormal (system.info) */
        SystemInfoKeyEcoMinBlSpecial = 723, /**<   EcoMinBlSpecial (system.info) */
        SystemInfoKeyMotionLightingOnOff = 724, /**<   MotionLightingOnOff (system.info) */
        SystemInfoKeyOclSmps = 732, /**<   SMPS (system.info) */
        SystemInfoKeyCountrylistAudioN = 735, /**<   CountrylistAudioN (system.info) */
        SystemInfoKeyMobileOobeLanguageList = 737, /**<   MOBILE_OOBE_LANGUAGE_LIST (system.info) */
        SystemInfoKeyEvkSmdDisplay = 739, /**<   EVK SMD DISPLAY (system.info) */
        SystemInfoKeyTheWallSupport = 740, /**<  The Wall Support (system.info) */
        SystemInfoKeyDuid = 801, /**<   DUID (system.info) */
        SystemInfoKeyHwduid = 802, /**<   HWDUID (system.info) */
        SystemInfoKeyAiTechOnEcoSensor = 807, /**<   AiTechOnEcoSensor (system.info) */
        SystemInfoKeyDuidUniversal = 808, /**<  Universal DUID (system.info) */
        SystemInfoKeyHwduidUniversal = 809, /**<   HWDUID (system.info) */
        SystemInfoKeyAiTechOnMotionLightingOnOff = 812, /**<   AiTechOnMotionLightingOnOff (system.info) */
        SystemInfoKeyFarFieldRemote = 817, /**<   FarFieldRemote (system.info) */
        SystemInfoKeyLanguageSelectionSupport = 818, /**<   LanguageSelectionSupport (system.info) */
        SystemInfoKeyPortlandSupported = 819, /**<   Portland support (system.info) */
        SystemInfoKeyBuriedInstallation = 823, /**<   Buried Installation (system.info) */
        SystemInfoKeyLogoDelay = 824, /**<   Logo Delay (system.info) */
        SystemInfoKeyResumeDelay = 825, /**<   Resume Delay (system.info) */
        SystemInfoKeyHmsGatewayRole = 826, /**<   Hms Gateway Role (system.info) */
        SystemInfoKeyHmsHalfticker = 827, /**<   Hms Halfticker (system.info) */
        SystemInfoKeyHotelPowerOnChannelEn = 828, /**<   Hotel PowerOn Channel En (system.info) */
        SystemInfoKeyAmpSubMenu = 851, /**<   Amp Sub Menu (project.info) */
        SystemInfoKeyArabicLanguage = 852, /**<   Arabic Language (project.info) */
        SystemInfoKeyAvMaxVolume = 853, /**<   AvMaxVolume (project.info) */
        SystemInfoKeyBtDetachmentCount = 856, /**<   BtDetachmentCount (project.info) */
        SystemInfoKeyBtMgtOpenFailCount = 857, /**<   BtMgtOpenFailCount (project.info) */
        SystemInfoKeyBtNoDetectionCount = 858, /**<   BtNoDetectionCount (project.info) */
        SystemInfoKeyCableModulation = 859, /**<   Cable Modulation (project.info) */
        SystemInfoKeyColorIcType = 861, /**<   Color IC Type (project.info) */
        SystemInfoKeyEngineerFastLogoDelay = 864, /**<   Engineer Fast Logo Delay (project.info) */
        SystemInfoKeyEngineerVHdmiIdentType = 866, /**<   Engineer V Hdmi  Ident Type (project.info) */
        SystemInfoKeyEngineerVHdmiPathType = 867, /**<   Engineer V Hdmi  Path Type (project.info) */
        SystemInfoKeyEwbsSupport = 868, /**<   Ewbs Support (project.info) */
        SystemInfoKeyFastUsbBootingOnoff = 869, /**<   Fast Usb Booting Onoff (project.info) */
        SystemInfoKeyFkpServerType = 870, /**<   Fkp server type (project.info) */
        SystemInfoKeyFrontColor = 871, /**<   Front Color (project.info) */
        SystemInfoKeyFwLuminance = 872, /**<   FwLuminance (project.info) */
        SystemInfoKeyHdmiArcPort = 874, /**<   HdmiArcPort (project.info) */
        SystemInfoKeyHospitalChannelBankLevel = 876, /**<   Hospital Channel Bank Level (project.info) */
        SystemInfoKeyHrtimerExpErrCount = 877, /**<   SvcInfo Hrtimer Error Count (project.info) */
        SystemInfoKeyLanguage = 880, /**<   language (project.info) */
        SystemInfoKeyLowTempProtection = 882, /**<   LowTempProtection (project.info) */
        SystemInfoKeyLvdsFormat = 883, /**<   Lvds Format (project.info) */
        SystemInfoKeyMonoLastMemory = 884, /**<   Mono LastMemory (project.info) */
        SystemInfoKeyMrtHvFlip = 886, /**<   Mrt HvFlip (project.info) */
        SystemInfoKeyMrtResolutionSel = 888, /**<   Mrt Resolution Sel (project.info) */
        SystemInfoKeyNdAdj = 889, /**<   NdAdj (project.info) */
        SystemInfoKeyNormalOtaSupport = 890, /**<   Normal Ota Support (project.info) */
        SystemInfoKeyNumOfComp = 891, /**<   Num Of Comp (project.info) */
        SystemInfoKeyNumOfDvi = 892, /**<   Num Of Dvi (project.info) */
        SystemInfoKeyNumOfPc = 894, /**<   Num Of Pc (project.info) */
        SystemInfoKeyNumOfScart = 895, /**<   Number of scart (project.info) */
        SystemInfoKeyNumOfSvideo = 896, /**<   Number of svideo (project.info) */
        SystemInfoKeyOcSerdesErrorCount = 897, /**<   OC SERDES error count (project.info) */
        SystemInfoKeyOc2tvSerdesResetCount = 898, /**<   OC2TV SERDES reset count (project.info) */
        SystemInfoKeyOptionHdmiHotPlugDuration = 901, /**<   Option Hdmi Hot Plug Duration (project.info) */
        SystemInfoKeyOtnOnoff = 902, /**<   OTN On/Off (project.info) */
        SystemInfoKeyOtnTestserver = 904, /**<   OTN TestServer (project.info) */
        /// <summary>
        /// This key (905) is separate from SystemInfoKeyPanelTime (605); the two differ only in
        /// letter case.
        /// </summary>
        SystemInfoKeyPaneltime = 905, /**<   Paneltime (project.info) */
        SystemInfoKeyPillowSpeakerMode = 906, /**<   Hotel Pillow Speaker Mode (project.info) */
        SystemInfoKeyRs232Jack = 909, /**<   RS232 JACK (project.info) */
        SystemInfoKeySerdesErrorCount = 910, /**<   Oc2Tv SERDES error count (project.info) */
        SystemInfoKeySerdesResetCount = 911, /**<   OC SERDES reset count (project.info) */
        SystemInfoKeySerialLog = 912, /**<   Serial Log (project.info) */
        SystemInfoKeySourceDirectOnoff = 913, /**<   Source Direct On/Off (project.info) */
        SystemInfoKeySubEcoIcType = 915, /**<   Sub Eco Ic Type (project.info) */
        SystemInfoKeySvcInfoCameraErCount = 920, /**<   SvcInfoCameraErCount (project.info) */
        SystemInfoKeySvcVApp = 921, /**<   SvcVApp (project.info) */
        SystemInfoKeySwuDuration = 922, /**<   SwuDuration (project.info) */
        SystemInfoKeySwuFailTest = 923, /**<   SwuFailTest (project.info) */
        SystemInfoKeyTv2ocSerdesResetCount = 926, /**<   TV2OC SERDES reset count (project.info) */
        SystemInfoKeyUserFastbootDefaultValue = 927, /**<   User Fastboot DefaultValue (project.info) */
        SystemInfoKeyUsingPsiUpdate = 928, /**<   UsingPsiUpdate (project.info) */
        SystemInfoKeyVoiceRecognitionDebug = 929, /**<   Voice Recognition Debug (project.info) */
        SystemInfoKeyVrrFlag = 930, /**<   VrrFlag (project.info) */
        SystemInfoKeyWatchdog = 931, /**<   Watchdog (project.info) */
        SystemInfoKeyWatchdogCnt = 932, /**<   Watchdog Count (project.info) */
        SystemInfoKeyWifiDetachmentCount = 933, /**<   WifiDetachmentCount (project.info) */
        SystemInfoKeyWifiNoDetectionCount = 934, /**<   WifiNoDetectionCount (project.info) */
        SystemInfoKey3dSoundSupport = 1000, /**<   3d Sound Support (project.info) */
        SystemInfoKeyLowInputLagSupport = 1001, /**<   Low Input Lag Support (project.info) */
        SystemInfoKeySymphonySupport = 1002, /**<   Symphony Support (project.info) */
        SystemInfoKeyOtsSupportType = 1003, /**<   Ots Support Type (project.info) */
        SystemInfoKeyFactoryPeqVersion = 1004, /**<   Factory Peq Version (project.info) */
        SystemInfoKeyForcedFreesyncSupport = 1005, /**<   ForcedFreesyncSupport (project.info) */
        /// <summary>
        /// This is an alias with the same value, 320, as SystemInfoKeyErrorPopupOnOff, not a
        /// separate key. ToString or Enum.GetName on 320 may return either name, so compare the
        /// numbers, not the names.
        /// </summary>
        SystemInfoKeyerrorPopupOnOff = SystemInfoKeyErrorPopupOnOff, /**<  Error popup On/Off (system.info) */
        SystemInfoKeyIsHospitalModel = 10001, /**<   Whether Hospital Model or not (system.info) */
        SystemInfoKeyUsbMediaMode = 10002, /**<   USB mdoe (system.info) */
        SystemInfoKeyHtvRtcSupported = 10003, /**<   Support for Hospitality TV RTC (system.info) */
        SystemInfoKeyHtvProidiomSupported = 10004, /**<   Support for Hospitality TV PROIDIOM (system.info) */
        SystemInfoKeyHotelExternalClockSupport = 10008, /**<   External Clock support (system.info) */
        SystemInfoKeyHotelVariableAudioOutSupport = 10009, /**<   Variable audio out support (system.info) */
        SystemInfoKeyHotelPillowSpeakerSupport = 10010, /**<   PillowSpeaker support (system.info) */
        SystemInfoKeyHotelRjpSupport = 10011, /**<   RJP support (system.info) */
        SystemInfoKeyHotelEhternetOutSupport = 10012, /**<   Ethernet out support (system.info) */
        SystemInfoKeyHotelDocsisSupport = 10013, /**<   Docsis support (system.info) */
        SystemInfoKeyHotelDoorEyeSupport = 10014, /**<   Doore eye support (system.info) */
        SystemInfoKeyHotelMainSpeakerMode = 10016, /**<   Headphone mode (system.info) */
        SystemInfoKeyHotelHeadphoneMode = 10017, /**<  Headphone mode (system.info) */
        SystemInfoKeyHotelDefaultHpVolume = 10018, /**<  Default hp volume (system.info) */
        SystemInfoKeyHotelSubAmpMode = 10019, /**<   Hotel sub amp mode (system.info) */
        SystemInfoKeyHotelMrt8021xSupport = 10020, /**<   Hotel mrt 802.1x support (system.info) */
        SystemInfoKeyHotelPillowSpeakerPowerOnOff = 10021, /**<   Hotel Pillo Speaker PowerOn OnOff (system.info) */
        SystemInfoKeyHotelOtaAutoUpdateOnOff = 10022, /**<   Hotel OTA AutoUpdate OnOff (system.info) */
        SystemInfoKeyHotelUsbEnable = 10023, /**<   UseUsbEnable (system.info) */
        SystemInfoKeyHotelSubAmpVolume = 10024, /**<   UseSubAmpVolume (system.info) */
        SystemInfoKeyHotelSpeakerSelect = 10025, /**<   UseSpeakerSelect (system.info) */
        SystemInfoKeyHotelEcoSolutionSupport = 10026, /**<   UseEcoSolutionSupport (system.info) */
        SystemInfoKeyHotelPowerOnVolumeNumMode = 10027, /**<   System Info Hotel Power On Volume Num Mode (system.info) */
        SystemInfoKeyHotelMenuDisplay = 10028, /**<   UseRestrictOptionMenuDisplay (system.info) */
        SystemInfoKeyHotelDataReset = 10029, /**<   ResetHotelData (system.info) */
        SystemInfoKeyFirstscreenPluginPath = 10030, /**<   FirstscreenPluginPath (system.info) */
        SystemInfoKeyAppsDownloadable = 10031, /**<   ProtectDownloadOperator (system.info) */
        SystemInfoKeyHotelBootLogoOnOff = 10032, /**<   HOTEL_BOOT_LOGO_ONOFF (system.info) */
        SystemInfoKeyHotelClockTimerType = 10033, /**<   HOTEL_CLOCK_TIMER_TYPE (system.info) */
        SystemInfoKeyHotelGenreTVOnOff = 10034, /**<   HOTEL_GENRE_TV_ONOFF (system.info) */
        SystemInfoKeyHotelSecurityModeHdmiEnable = 10035, /**<   HOTEL_SECURITY_MODE_HDMI_ENABLE (system.info) */
        SystemInfoKeyHotelPictureMenuLock = 10036, /**<   HOTEL_PICTURE_MENU_LOCK (system.info) */
        /// <summary>
        /// The name is spelled "Syetem"; callers must use it exactly as written.
        /// </summary>
        SyetemInfoKeyHotelAmbientEditable = 10037, /**<   HOTEL_AMBIENT_EDITABLE (system.info) */
        SystemInfoKeyHotelHMSMode = 10038, /**<   HOTEL_HMS_MODE (system.info) */
        SystemInfoKeyHotelSIVendor = 10039, /**<   HOTEL_SI_VENDOR (system.info) */
        SystemInfoKeyHotelPVODAppsSupport = 10040, /**<   HOTEL_PVOD_APPS_SUPPORT (system.info) */
        /// <summary>
        /// The hotel keys jump here from 10040 to 10137 and then to 10156 and 10200, so the hotel
        /// range has gaps.
        /// </summary>
        SystemInfoKeyHotelPowerOnSource = 10137, /**<  Hotel IDMSource (system.info) */
        SystemInfoKeyHotelWidgetMode = 10156, /**<  HOTEL_WIDGET_MODE (system.info) */
        SystemInfoKeyHotelOperationMode = 10200, /**<   To check Hotel mode flag of Portland Hotel TV (system.info) */
        SystemInfoKeyBdBuyerString = 20001, /**<   BD Buyer string (system.info) */
        SystemInfoKeyBdDivxSupport = 20002, /**<   BD DivX Support (system.info) */
        SystemInfoKeyBdBdRegionCode = 20003, /**<   BD BD Region Code (system.info) */
        SystemInfoKeyBdDvdRegionCode = 20004, /**<   BD DVD Region Code (system.info) */
        SystemInfoKeyBdResetBdRegionCode = 20005, /**<   BD Reset BD Region Code (system.info) */
        SystemInfoKeyBdResetDvdRegionCode = 20006, /**<   BD Reset DVD Region Code (system.info) */
        /// <summary>
        /// This key's comment describes backup path codes (0xFF, 0, 1, 2) rather than speaker
        /// support; go by the numbers the device actually returns.
        /// </summary>
        SystemInfoKeyMultiroomSpeakerSupported = 30001, /**<   Migration backup path (0xFF is not supported) (0 is emuc1 path, 1 is emuc2/emuc3 path, 2 is both path) */
        SystemInfoKeyLfdPanelDisplayTime = 40009, /**<   User Panel Display Time (system.info) */
        SystemInfoKeyLfdCheckAutoSourceSwitchingTable = 40011, /**<   Check AutoSource Switching Table Enable/Disable (system.info) */
        SystemInfoKeyLfdCheckPipTable = 40012, /**<   Check PIP Table Enable/Disable (system.info) */
        SystemInfoKeyLfdVersionMicom1 = 40016, /**<   Micom1 version (version.info) */
        SystemInfoKeyLfdVersionMicom2 = 40017, /**<   Micom2 version (version.info) */
        SystemInfoKeyLfdVersionMicom3 = 40018, /**<   Micom3 version (version.info) */
        SystemInfoKeyLfdBrightnessLimitSupported = 40020, /**<   Brightness limit to support Proof mode (system.info) */
        SystemInfoKeyLfdDisplayOrientationSupported = 40029, /**<   LFD Display Orientation Supported (system.info) */
        SystemInfoKeyLfdHeatExchangerSupport = 40049, /**<   Heat Exchanger Support (project.info) */
        SystemInfoKeyLfdWeeklyRebootSupport = 40052, /**<   Weekly Reboot Support (project.info) */
        SystemInfoKeyLfdDefaultPowerButtonSetting = 40055, /**<   HPlatform support (project.info) */
        SystemInfoKeyIwbSupport = 40060, /**<   TWS Support (system.info) */
        SystemInfoKeyLfdKnoxPortalSupport = 40061, /**<   UEM support (project.info) */
        SystemInfoKeyPenseeSupport = 40062, /**<  Pensee Mode support (system.info) */
        /// <summary>
        /// PrivateLast is 40063, but the next key is 60006, so a bound check against PrivateLast
        /// leaves that key out.
        /// </summary>
        SystemInfoKeyPrivateLast = 40063, /**< in case of KeyString */
        /// <summary>
        /// This key is numbered well past PrivateLast.
        /// </summary>
        SystemInfoKeyLfdSbbLegacySourceSupport = 60006, /**< SbbLegacySourceSupport (project.info) */
        SystemInfoKeyAdminMode = 70001, /**< Admin mode of a hotel or B2B TV (system.info) */
        SystemInfoKeyPostloadLineup = 70002, /**< Postload lineup category (system.info) */
        /// <summary>
        /// The names the apps use for the keys above.
        /// </summary>
        ADMINMODE = SystemInfoKeyAdminMode,
        POSTLOAD_LINEUP = SystemInfoKeyPostloadLineup,
        AppsDownloadable = SystemInfoKeyAppsDownloadable,
        SUPPORT_APPS_DOWNLOAD = SystemInfoKeyAppsDownloadable,
        TvAppDownloadable = SystemInfoKeyAppsDownloadable,
        hotelmode_def_downloadable_app_block = SystemInfoKeyAppsDownloadable,
        AssistiveTech = SystemInfoKeyPenseeSupport,
        PENSEE_SUPPORT = SystemInfoKeyPenseeSupport,
        BPAI_SUPPORT_B2B = SystemInfoKeyB2bOptionSupport,
        BROADCASTING = SystemInfoKeyDtvType,
        DTV_TYPE_CODE = SystemInfoKeyDtvType,
        SystemDtvType = SystemInfoKeyDtvType,
        hotelmode_dtv_type = SystemInfoKeyDtvType,
        BUILD_TYPE_INFO = SystemInfoKeyInfoLinkServerType,
        TV_BUILD_DEVELOPING_LEVEL = SystemInfoKeyInfoLinkServerType,
        InfolinkServerType = SystemInfoKeyInfoLinkServerType,
        stope_438_support_tuners = SystemInfoKeyInfoLinkServerType,
        BUILD_XML_PLATFORM_VERSION = SystemInfoKeyTizenVersion,
        OSVersion = SystemInfoKeyTizenVersion,
        TizenVersion = SystemInfoKeyTizenVersion,
        tizen_version = SystemInfoKeyTizenVersion,
        BuildString = SystemInfoKeyBuildString,
        tcpclient_f_build_string = SystemInfoKeyBuildString,
        ECO_IDLE_STATE = SystemInfoKeyTheWallSupport,
        EPHOTEL_MODE = SystemInfoKeyHotelTvSupported,
        EXIBITION = SystemInfoKeyExhibitionMode,
        ErrorPopupOnOff = SystemInfoKeyErrorPopupOnOff,
        file_info_error_popup = SystemInfoKeyErrorPopupOnOff,
        FACT_OPTION_FAST_USB_BOOTING = SystemInfoKeyFastUsbBootingOnoff,
        QUICK_USB_BOOTING = SystemInfoKeyFastUsbBootingOnoff,
        FLAG_SUPPORT_CES = SystemInfoKeyCesOption,
        SUPPORT_CONTENTS_EXPERIENCE_SERVICE = SystemInfoKeyCesOption,
        GameMode = SystemInfoKeyGameMode,
        game_mode = SystemInfoKeyGameMode,
        IWB_SUPPORT = SystemInfoKeyIwbSupport,
        NoOfHdmi = SystemInfoKeyNumOfHdmi,
        hotelmode_hdmi_input_source_count = SystemInfoKeyNumOfHdmi,
        NumberOfAtv = SystemInfoKeyNumOfAtv,
        signal_atv = SystemInfoKeyNumOfAtv,
        NumberOfDisplay = SystemInfoKeyNumOfDisplay,
        number_of_display = SystemInfoKeyNumOfDisplay,
        NumberOfDtv = SystemInfoKeyNumOfDtv,
        signal_dtv = SystemInfoKeyNumOfDtv,
        NumberOfTuner = SystemInfoKeyNumOfTuner,
        signal_tuner = SystemInfoKeyNumOfTuner,
        PANEL_SYMPHONY_SUPPORT = SystemInfoKeySymphonySupport,
        PLATFORM_FORM_FACTOR = SystemInfoKeyPlatformType,
        TIZENLITE_SUPPORT = SystemInfoKeyPlatformType,
        POSTLOAD_BUILD_MODEL = SystemInfoKeyModelSeriesInfo,
        PlatformSmartType = SystemInfoKeyPlatformSmartType,
        platform_smart_type = SystemInfoKeyPlatformSmartType,
        REGION = SystemInfoKeyLocalSet,
        TVSERVICE_COUNTRY_CODE = SystemInfoKeyLocalSet,
        localset = SystemInfoKeyLocalSet,
        RegionKindEnum = SystemInfoKeyRegionKindEnum,
        stope_285_region_kind = SystemInfoKeyRegionKindEnum,
        stope_438_region_kind = SystemInfoKeyRegionKind,
        SUPPORT_MENU_WIDGET_ROTATION = SystemInfoKeyPortlandSupported,
        SwVersion = SystemInfoKeySwVersion,
        TV_BUILD_VERSION_STRING = SystemInfoKeySwVersion,
        Version = SystemInfoKeySwVersion,
        stope_438_sw_version = SystemInfoKeySwVersion,
        SwVersionModel = SystemInfoKeySwVersionModel,
        stope_438_sw_version_model = SystemInfoKeySwVersionModel,
        TIZEN_TV_SUPPORT_INSTANT_ON = SystemInfoKeyAlwaysInstantOnSupport,
        TW_1st_language = SystemInfoKeyLanguage,
        UsbEnable = SystemInfoKeyUsbEnable,
        usb_enable = SystemInfoKeyUsbEnable,
        UsbPluginpath = SystemInfoKeyFirstscreenPluginPath,
        UseHtldataMenuDisp = SystemInfoKeyHotelMenuDisplay,
        hotelmode_menu_display = SystemInfoKeyHotelMenuDisplay,
        UseHtldataReset = SystemInfoKeyHotelDataReset,
        hotemode_p_join_ln_power = SystemInfoKeyHotelDataReset,
        VirtualChannelSupport = SystemInfoKeyVirtualChannelSupport,
        virtual_channel_support = SystemInfoKeyVirtualChannelSupport,
        hotemode_editable_ambient = SyetemInfoKeyHotelAmbientEditable,
        hotemode_time_display_type = SystemInfoKeyHotelClockTimerType,
        hotelmode_category_select = SystemInfoKeyHotelGenreTVOnOff,
        hotelmode_security_mode_hdmi_enable = SystemInfoKeyHotelSecurityModeHdmiEnable,
        hotelmode_picture_menu_locker = SystemInfoKeyHotelPictureMenuLock,
        system_hotel_mode = SystemInfoKeyHotelMode,
    }
}
