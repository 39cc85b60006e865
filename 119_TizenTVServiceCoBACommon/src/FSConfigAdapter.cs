using System;

namespace Tizen.TV.Service.CoBA.Common
{
    /// <summary>
    /// Provides to access, modify and subscribe the setting and system configurations.
    /// </summary>
    public sealed class FSConfigAdapter : IConfigTarget
    {
        /// <summary>
        /// The single instance is built when the class is first used, so the privilege check and
        /// all four adaptees run once at that point, before any caller gets the instance.
        /// </summary>
        private static readonly FSConfigAdapter instance = new FSConfigAdapter();
        /// <summary>
        /// Gets the singleton instance
        /// </summary>
        public static FSConfigAdapter GetInstance()
        {
            return instance;
        }

        private CommonConfig commonConfigAdaptee = null;
        private SettingConfig settingConfigAdaptee = null;
        private SystemConfig systemConfigAdaptee = null;
        private FMSConfig fmsConfigAdaptee = null;

        /// <summary>
        /// FSConfigAdapter Constructor
        /// </summary>
        public FSConfigAdapter()
        {
            // The privilege check runs before any adaptee exists, so a check that throws stops
            // construction before any storage is reached.
            FSPrivilegeUtil.PrivilegeChecker();
            // CommonConfig is the only adaptee that receives this adapter, and it is created first
            // so the string-keyed wrappers below always have a target.
            commonConfigAdaptee = new CommonConfig(this);
            settingConfigAdaptee = new SettingConfig();
            systemConfigAdaptee = new SystemConfig();
            fmsConfigAdaptee = new FMSConfig();
        }

        /// <summary>
        /// Define BoolKey enum
        /// </summary>
        /// <summary>
        /// Values of the low-memory key (IntKey.LowMemory) that the home services compare.
        /// </summary>
        public enum IntValue
        {
            MEMORY_LOW_NORMAL = 1,
            MEMORY_LOW_SOFT_WARNING = 2,
            MEMORY_LOW_HARD_WARNING = 4,
        }

        public enum BoolKey
        {
            /// <summary>
            /// CommonKeyStart is 0 and every range test below is strictly greater than the start
            /// marker and strictly less than the end marker, so the marker values themselves always
            /// route to Invalid and fail.
            /// </summary>
            CommonKeyStart,
            PartnerRelease = 1,
            Tts = 2,
            TtsOn = Tts,
            BrowserRecentUpdate = 3,
            ChannelSearchActivate = 4,
            MemoryLack = 5,
            BtSmartRcConnected = 6,
            AppsPanelSupport = 7,
            ModifyChannelInfo = 8,
            ValsalinVodRunning = 9,
            AITechEnable = 10,
            ChannelLock = 11,
            RatingLock = 12,
            ParentalLock = 13,
            AdultContentLock = 14,
            /// <summary>
            /// Values 1001 and 1002 still lie below CommonKeyEnd (2000), so they are routed to
            /// common storage and can be set and watched like 1 to 14.
            /// </summary>
            AutoInitializeDone = 1001,
            HotelFactoryMode = 1002,
            // Keys the engine (120) reads; they have no mapped path in this commit.
            FrameTV = FrameTv,
            AmbientApp = 100,
            IsLockedWasApp = 101,
            JUST_GET_CONTENTS = 102,
            ViraConnectEnable = 103,
            // Read by the Setting resources (083); no mapped path in this commit.
            IS_DEID_ON = 104,
            // Read by the search components (009); no mapped path in this commit.
            SETTING_SSA_PARENTAL_APP_INSTALLATION_LOCK = 105,
            // Read and set by the apps components (005); no mapped path in this commit.
            IS_EMUL = 106,
            APP_BUILD_DONE = 107,
            // Read by the home components (007); no mapped path in this commit.
            IS2023 = 108,
            // Keys the engine's source and TV-service managers (120) read.
            CHANNEL_SEARCH_ACTIVATED = ChannelSearchActivate,
            MODIFY_CHANNEL_INFO = ModifyChannelInfo,
            FS_CONFIG_BOOL_MBR_SUPPORT = MbrSupport,
            CheckRecordingServiceIdAvailableOnSourceChange = 180,
            // Read by the Live TV resources (085); no mapped path in this commit.
            FS_CONFIG_KEY_IS_RATING_LOCK_SUPPORT = 150,
            FS_CONFIG_KEY_IS_LIVETVAPP_LOCK_SUPPORT = 151,
            // Read by the home Media service (069); no mapped path in this commit.
            LIVETV_USAGE_STATE = 152,
            // Read by the ViewPlugin page part (128).
            BOOL_TTS_ON = Tts,
            CommonKeyEnd = 2000,
            /// <summary>
            /// The range 2001 to 4999 is checked against the FMS adaptee first, so a key here may
            /// be served by FMS storage instead of system information.
            /// </summary>
            SystemInfoKeyStart = 2001,
            SpdifSupport = 2003,
            OneConnectMiniSupport = 2004,
            MultiTaskingSupport = 2005,
            MbrSupport = 2006,
            HotPlugAutoDetectSupport = 2007,
            HdrSupport = 2008,
            FrameTv = 2009,
            AmbientScreenSupport = 2010,
            CxCoreIrBlasting = 2011,
            BtProfileBtSmartRc = 2012,
            TheWallSupport = 2014,
            AutoMotionPlusSupport = 2015,
            CxCoreIrOneRemote = 2016,
            ColorSpaceSupport = 2017,
            AnimationSupport = 2018,
            /// <summary>
            /// Keys from 3001 to 4004 are routed exactly like 2002 to 2018, because the only
            /// boundary tested is SystemInfoKeyEnd (5000).
            /// </summary>
            B2bOptionSupport = 3001,
            HotelDataReset = 3002,
            HotelMenuDisplay = 3003,
            AppsDownloadable = 3004,
            UsbEnable = 3005,
            HotelAmbientEditable = 3006,
            HotelClockTimerType = 4001,
            HotelGenreTVOnOff = 4002,
            HotelSecurityModeHdmiEnable = 4003,
            HotelPictureMenuLock = 4004,
            SystemInfoKeyEnd = 5000,
            /// <summary>
            /// Only keys strictly between 5001 and 8000 fall in the FMS range, so FMSKeyStart
            /// itself returns Invalid.
            /// </summary>
            FMSKeyStart = 5001,
            VoiceRecognitionSupported = 5002,
            PvrSupported = 5003,
            ConnectionGuideIconSupport = 5004,
            FMSKeyEnd = 8000,
            // Names the Setting package (006) uses.
            BOOL_SUPPORT_CUSTOM_COLOR_SPACE = 1500,
            KEY_VOLUME_TRIGGER_MENU = 1501,
            MS_GO_TO_SETTING_SUPPORT = 1502,
            IsSupportHdr = 1503,
            SPDIF_SUPPORT = SpdifSupport,
            PROP_BOOL_PLATFORM_REFERENCE_ENVIRONMENT_ROOMIZING_ENABLE = 1504,
            // Read by the Source component (010); no mapped path in this commit.
            ACCESSIBILITY__IS_VOICE_GUIDE = 1700,
            CONFIGAPP_CameraModuleSupportedValue = 1701,
            IR_BLASTING = 1702,
            IsReducedMemoryModel = 1703,
            MinuteMinderTimerEnabled = 1704,
            SUPPORT_CLONECODING_ONE_REMOTE = 1705,
            SUPPORT_CX_CORE_HOTPLUG_AUTO_DETECTION = 1706,
            SUPPORT_CX_ONE_REMOTE = 1707,
            SUPPORT_USE_ONE_REMOTE_VOICE = 1708,
            // Keys the Live TV component (008) reads; they have no mapped path in this commit.
            AppMoveToHomeHideOnCoreaPolicy = 1850, ENABLE_CHANNELS_SOURCES_RECORDS_TIMERS, ENABLE_PARENTAL_RATINGS_USIEM, G_XF_MV1_PROXY_CHANNEL_BLOCK_DISABLE,
            MULTI_AUDIO_LANG_EXISTED, ParentalControlEnabledChannelKR, ParentalControlEnabledKoreaCable, ParentalControlEnabledProgramKR, ParentalControlEnabledUS,
            // Keys the ViewPlugin Home tiles (139) read; they have no mapped path in this commit.
            CH_LOCK_ENABLE = 7201, RATING_LOCK_ENABLE,
        }

        /// <summary>
        /// Invalid makes every public method return false; it also makes the get methods set their
        /// out value to false, 0 or an empty string.
        /// </summary>
        private enum ConfigType
        {
            Invalid = 0,
            Common = 1,
            SystemInfo = 2,
            SystemSetting = 3,
            FMS = 4
        }

        /// <summary>
        /// Enum of Integer Setting Id
        /// </summary>
        public enum IntKey 
        {
            /// <summary>
            /// Unlike BoolKey, IntKey has a SystemSettingKeyStart/End pair, and system setting is
            /// the only range that adds a read-only route for integers.
            /// </summary>
            CommonKeyStart,
            FirstScreenState = 1,
            OcmState = 2,
            Hdmi4 = 3,
            Hdmi3 = 4,
            Hdmi2 = 5,
            Hdmi1 = 6,
            ScheduleManagerState = 7,
            SleepTimerSaveTime = 8,
            SmsrcStatus = 9,
            SmStatus = 10,
            HotplugStatus = 11,
            FsWindowId = 12,
            ExtSpkHandShaking = 13,
            CoreAppStatus = 14,
            CurrentSbtLanguage = 15,
            CurrentAudioLanguage = 16,
            BrowserState = 17,
            MultiRoomId = 18,
            MultiRoomChange = 19,
            Country = 20,
            AnalogCountry = 21,
            SsoActivate = 22,
            FirstScreenResetReady = 23,
            FirstScreenReset = 24,
            SdkEmulator = 25,
            NetflixAccShow = 26,
            NumOfVirtualService = 27,
            HighContrast = 28,
            FocusZoom = 29,
            UseMode = 30,
            SubtitleLanguage = 31,
            SubtitleMode = 32,
            SubtitleStatus = 33,
            SoundMirroring = 34,
            SmartHubAutoStart = 35,
            DefaultDisclaimerAgree = 36,
            PipSource = 37,
            PipOnOff = 38,
            Caption = 39,
            AppBooting = 40,
            MbrPnpSource = 41,
            RevisedListNum = 42,
            DisclaimerRevise = 43,
            WizardAutoDetectStart = 44,
            AppDrmInstaller = 45,
            CisBlock = 46,
            NeedSetupWizard = 47,
            WebAppChanged = 48,
            ValsalinVodRunning = 49,
            GuideShow = 50,
            NotiCount = 51,
            /// <summary>
            /// Integer keys must stay below 2000 to be writable; 52 is skipped here, so no IntKey
            /// member has that value.
            /// </summary>
            SmartHubResetEvent = 53,
            Sso = 54,
            SsoLoginStatus = 55,
            AngelConsole = 56,
            PmState = 57,
            SubscalerStatus = 58,
            LastInputKeyCode = 59,
            GameClassifierEnable = 60,
            MMCurrentPictureSize = 61,
            RatingLockDvb = 62,
            SupportAtmos = 63,
            IotThingStatus = 64,
            RotationState = 65,
            AodReset = 66,
            VoiceControlNumber = 67,
            Hdmi5 = 68,
            Hdmi6 = 69,
            FirstBootAfterOTM = 70,
            AppSyncState = 71,
            Graphiczoom = 72,
            ProgramRatingLockTVY = 73,
            ProgramRatingLockTVY7 = 74,
            ProgramRatingLockTVG = 75,
            ProgramRatingLockTVPG = 76,
            ProgramRatingLockTV14 = 77,
            ProgramRatingLockTVMA = 78,
            ProgramRatingLockMovie = 79,
            ProgramRatingLockMovieNR = 80,
            LowMemory = 81,
            FsdmMemoryFull = 82,
            FactoryResetCount = 83,
            ServiceResetCount = 84,
            SmartHubResetCount = 85,
            Hdmi7 = 86,
            Hdmi8 = 87,
            DeletePrivateInfo = 1001,
            CheckInStatus = 1002,
            AlarmMode = 1003,
            OntimerManual = 1004,
            OntimerId = 1005,
            // Keys the engine (120) reads; they have no mapped path in this commit.
            FIRST_SCREEN_STATE = FirstScreenState,
            USE_MODE = UseMode,
            KEY_COUNTRY = Country,
            APP_PRELOADING_COUNT = 100,
            AUTO_RUN = 101,
            CIS_BLOCK_EITHER_AGREE = 102,
            COBA_CBX_MACHINE_MEM_THRESHOLD_LOW = 103,
            DEBUG_USE = 104,
            DISCLAIMER_IS_AGREE = 105,
            DISCLAIMER_IS_DEFAULT = 106,
            DISCLAIMER_UPDATED_SYNCPLUS = 107,
            DISPLAY_RESOLUTION = 108,
            DRM_INSTALLER_TYPE = 109,
            HdmiContent = 110,
            IS_FRONT_STATUS = 111,
            KEY_VALSALIN_ENABLED = 112,
            ON_TV_COUNT_DIS_AGREEMENT_UP = 113,
            PRELOADING_FLAG = 114,
            RUN_APP_ON_BOOTING = 115,
            SYNC_STATE_CHANGE_INT = 116,
            TV_RESOLUTION_Y = 117,
            USBAppListStatus = 118,
            UiStylesCursorTypes = 119,
            WEBAPP_RESET_DONE = 120,
            e_coba_preloading_count = 121,
            // Keys the engine's source and TV-service managers (120) read.
            FS_CONFIG_INT_HDMI1_CONNECTED = Hdmi1,
            FS_CONFIG_INT_HDMI2_CONNECTED = Hdmi2,
            FS_CONFIG_INT_HDMI3_CONNECTED = Hdmi3,
            FS_CONFIG_INT_HDMI4_CONNECTED = Hdmi4,
            FS_CONFIG_INT_HDMI5_CONNECTED = Hdmi5,
            FS_CONFIG_INT_HDMI6_CONNECTED = Hdmi6,
            FS_CONFIG_INT_HDMI7_CONNECTED = Hdmi7,
            FS_CONFIG_INT_HDMI8_CONNECTED = Hdmi8,
            NUM_OF_VIRTUAL_SERVICE = NumOfVirtualService,
            DDR_MEMORY_SIZE = DdrMemorySize,
            VARIANT_INFO_HDMI_COUNT = NumberOfHdmi,
            hdmiNum = NumberOfHdmi,
            NumberOfHDMI = NumberOfHdmi,
            // Read by the Source resources (086).
            EDEN_SRC_NUMBER_OF_HDMI_PORT = NumberOfHdmi,
            EPG_COUNTRY_MODE = 180,
            RUNTIME_INFO_MBR_SETUP_RUNNING = 181,
            SETUP_ADD_TO_HOME_IS_FIRST_SETUP = 182,
            // Read by the search and favorite components (009); no mapped path in this commit.
            SETTING_SSA_PARENTAL_RATING = 190,
            SEARCH_IMAGE_ID = 191,
            FAVORITE_INDEX = 192,
            // Read by the apps components (005): the TV's "apps downloadable" system information.
            DOWNLOAD_APPLICATIONS_SUPPORT = 2027,
            // Read by the home components (007); no mapped path in this commit.
            HYBRIDCAST_TERRA_FIRST_ACTIVATION_CHECK = 194,
            SAV_SHOP = 195,
            SystemBizTvLastSourceType = 196,
            // Keys CoBA2 (018) reads; they have no mapped path in this commit.
            CONFIG_TILE_DRM_ALLOW = 122,
            FACTORY_MODE = 123,
            NOT_SET = 124,
            ResetAppLayerCacheToDefault = 125,
            // Keys the wizard (130) reads.
            SYS_REGION_KIND = RegionKindEnum,
            SYS_COUNTRY = Country,
            // Names the home Work service (071) reads: the low-memory level and the reset counts.
            WORK_AVAIL_MEM = LowMemory,
            CONFIG_COBA_RESET = FactoryResetCount,
            CONFIG_COBA_SERVICE_RESET = ServiceResetCount,
            // Names the home Media service (069) reads.
            MEMORY_LEVEL = LowMemory,
            NUMBER_OF_VIRTUAL_SERVICE = NumOfVirtualService,
            AGREED_DEFAULT_DISCLAIMER = DefaultDisclaimerAgree,
            // The counters its reset check compares; no mapped path in this commit.
            EPG_ACCESS_FAIL_COUNT = 197,
            EPG_SEARCH_FAIL_COUNT = 198,
            // Names the home Sidebar service (070) reads; the keys from INT_KEY_SERVICE_RESET_COUNT_D on have no
            // mapped path in this commit.
            CSFS_SHOW = KEY_CSFS_MODE,
            PANEL_RESOLUTION = PanelResolutionHeight,
            INT_KEY_SERVICE_RESET_COUNT_D = 199,
            INT_KEY_SERVICE_RESET_COUNT_S = 200,
            POWERINFO = 201,
            // Read by the ViewPlugin page part (128); the memory and preloading keys have no mapped path in this commit.
            INT_WINDOW_ID = FsWindowId,
            CONFIG_KEY_OPTIMAL_MEMORY = 160,
            PARTNER_KEY_API_PRE_LOADING = 161,
            CommonKeyEnd = 2000,
            SystemInfoKeyStart = 2001,
            InfoLinkServerType = 2002,
            RegionKind = 2003,
            NumberOfTuner = 2004,
            NumberOfDtv = 2005,
            NumberOfAtv = 2006,
            EdenQuickSetting = 2007,
            ErrorPopupOnOff = 2008,
            PvrSupported = 2009,
            PanelResolutionHeight = 2010,
            RegionKindEnum = 2011,
            VirtualChannelSupport = 2012,
            DdrMemorySize = 2013,
            NumberOfPreloading = 2014,
            NumberOfDisplay = 2015,
            PlatformSmartType = 2016,
            VoiceRecognitionSupported = 2018,
            TvModelType = 2019,
            GameMode = 2020,
            DtvType = 2021,
            TizenYear = 2022,
            MrtHpLine = 2023,
            PerfMode = 2024,
            NumberOfHdmi = 2025,
            HotelMode = 2026,
            /// <summary>
            /// SystemInfoKeyEnd is 4000 but SystemSettingKeyStart is 4001, so 4000 and 4001 are
            /// both markers and both route to Invalid.
            /// </summary>
            SystemInfoKeyEnd = 4000,
            /// <summary>
            /// The system-setting range is exclusive on both ends, so 4002 (CountrySetting) is the
            /// only value that can ever reach SettingConfig.
            /// </summary>
            SystemSettingKeyStart = 4001,
            CountrySetting = 4002,
            SystemSettingKeyEnd = 4003,
            /// <summary>
            /// Values from 4003 to 5001 match no range, so any key placed there routes to Invalid.
            /// </summary>
            FMSKeyStart = 5001,
            TheWallVersion = 5002,
            FMSKeyEnd = 7000,
            // Names the Setting package (006) uses.
            KEY_COUNTRY_SETTING = CountrySetting,
            AUDIO_CURRENT_LANGUAGE_INDEX = 1500,
            TVSROUTER_CURRENT_SERVICE_TYPE = 1501,
            CORE_APP_STATUS = CoreAppStatus,
            CORE_APP_AUDIO_LANGUAGE_INDEX = 1502,
            AutoMotionPlus = 1503,
            KEY_SOUND_MODE_VAL = 1504,
            KEY_REGION_KIND = RegionKind,
            KEY_CSFS_MODE = 1505,
            Dim = 1506,
            AiBrightness = 1507,
            MMFW_PLAYER_FOREGROUND_STATE = 1508,
            DM_INTERNAL_SELECTED_PORT = 1509,
            MMFW_INTERNAL_PICTURE_SIZE_SETTING = 1510,
            PIP_ONOFF = PipOnOff,
            EXTERNAL_INPUT = 1511,
            KEY_SLEEPTIMER_SAVETIME = SleepTimerSaveTime,
            AVOC_AUDIOMAN_MODE = 1512,
            SSC_RESPONSE_SOUND_MODE = 1513,
            SSC_RESPONSE_CONNECTPOPUPFLAG = 1514,
            INT_SETTING_3D_SYNC_ENABLE_INT = 1515,
            INT_SETTING_NETWORK_DEVICE_STATUS = 1516,
            INT_SETTING_HDMIARC_DEVICE_ID = 1517,
            INT_SETTING_NETWORK_DEVICE_SELECT = 1518,
            PROP_INT_DEMO_LAUNCH_ONCE = 1519,
            PROP_INT_TEST_STORE_MODE = 1520,
            SETTING_SUBTITLE_SUPPORT = 1521,
            SETTING_SUBTITLE_SELECT_HYBRID = 1522,
            SETTING_SUBTITLE_MODE_TYPE = 1523,
            BROADCAST_SUBTITLE_LANGUAGE_LIST_UPDATE = 1524,
            SETTING_SUBTITLE_SELECT = 1525,
            TVS_CAPABILITY_NUM_DVB_TUNER = 1526,
            TVS_CAPABILITY_NUM_ANALOG_TUNER = 1527,
            TV_SETTING_SUPPORT = 1528,
            KEY_NUM_OF_DTV = 1529,
            KEY_NUM_OF_ATV = 1530,
            APP_NF33_EXTERNAL_SPEAKER_HANDSHAKING = 1531,
            AUDIO_OUTPUT_PUSH_DIRECT = 1532,
            MRT_HP_LINE = MrtHpLine,
            MULTIROOM_SPEAKER_CHANGE_LOADING = 1533,
            HIER_HEARING_IMPAIRED_CAPTION_ON_OFF = 1534,
            FOCUS_MODE = 1535,
            // Read by the Source component (010); no mapped path in this commit.
            DEVICE_LAYER = 1700,
            FS_GENERAL_SYSTEM = 1701,
            HDMI_TO_MOBILE = 1702,
            HOTPLUG_DETECTION = 1703,
            IPTV_TV_CONNECTION = 1704,
            OPERATION_MODE = 1705,
            SIGNAGEHOME_SOURCELIST_VIRTUAL_COUNT = 1706,
            TVPLUS = 1707,
            kConfigTwplusInputListCount = 1708,
            // Keys the Live TV component (008) reads; they have no mapped path in this commit, save AppRecentRegistration and
            // TVPlusChNum (CommonConfig).
            AppRecentRegistration = 1850, BLOCK_ZAPPING, CONFIG_KEY_EPG_ONOFF, DIGITAL_COUNTRY_CODE, IS_DO_NOT_DISTURB_MODE, MAAgeEnabledUS, MAChildrenEnabledUS,
            MADlgEnabledUS, MAFantasyViolenceEnabledUS, MALanguageEnabledUS, MASexEnabledUS, MATemp001EnabledUS, MAViolenceEnabledUS, MetricPC_Age,
            PIG_STARTUP_NOT_SUPPORT_UI, SUPPORT_MINI_HOME, SignalingChannelSupportStatus, TVPLUS_TOTAL_STATION_SIZE, TVPlusChNum, TVVIEWER_DTV_PVR_SUPPORT,
            NUMBER_OF_HDMI = NumberOfHdmi,
            // Names the home presentation (072 with 011's src/CoBA) uses.
            Enlarge = FocusZoom,
            SMART_HUB_AUTO_START = SmartHubAutoStart,
            AUTO_START = SmartHubAutoStart,
            AUTOSTART = SmartHubAutoStart,
            FSDM_MEMORY_STATE = FsdmMemoryFull,
            MEMORY_STATE = LowMemory,
            ACTIVATE_WIZARD_SYS = 7101,
            DEPRECATED_THEME_NUMBER = 7102,
            DisplayControlWinId = 7103,
            IsProcessing = 7104,
            LAUNCH_ORIENTATION = 7105,
            SET_AUTORUN_LASTAPP = 7106,
            // Keys the ViewPlugin Home tiles (139) read; they have no mapped path in this commit.
            INT_AUTO_START = SmartHubAutoStart,
            INT_TVSTART_STATUS = 7201, BROADCAST_CONFIG_BROADCAST_USEPVR,
            // The key VRView's debug toast (142) reads; it has no mapped path in this commit.
            BUILD_IS_VD = 7301,
            // Keys the FirstScreen program (011) reads; they have no mapped path in this commit.
            INT_SETUP_OOBE_START = 7401, PwrOnActivation, CONFIG_INT_TV_INPUT_SOURCE,
        }

        /// <summary>
        /// Enum of string setting id
        /// </summary>
        public enum StrKey 
        {
            CommonKeyStart,
            YoutubeUrl = 1,
            MostRecentFg = 2,
            WizardMode = 3,
            ReceiverDevice = 4,
            BtDevice = 5,
            LastServiceAppBooting = 6,
            LastServiceAppResume = 7,
            LastService = 8,
            TvviewerStatus = 9, 
            GetTVViewerStatus = TvviewerStatus,
            CurrentSource = 10,
            SourceType = 11,
            AtokenState = 12,
            MakeYourSmartHub = 13,
            AnalogCountry = 14,
            Hdmi4DetectState = 15,
            Hdmi3DetectState = 16,
            Hdmi2DetectState = 17,
            Hdmi1DetectState = 18,
            OnTvSupport = 19,
            MsoConfig = 20,
            SelectedMvpd = 21,
            LineupId = 22,
            IpControl = 23,
            SmarthubVersion = 24,
            MenuLanguage = 25,
            SleepTimerTime = 26,
            OnTimerTime = 27,
            PnpMsoName = 28,
            RevisedList = 29,
            HdmiEditState = 30,
            LauncherList = 31,
            LastUsedLiveTv = 32,
            ModelId = 33,
            InfoLinkVersion = 34,
            Duid = 35,
            CountryCode = 36,
            Atoken = 37,
            BrowserRecent = 38,
            AdMoniker = 39,
            DevelopeIp = 40,
            SupportAutoDetect = 41,
            DisclaimerAgree = 42,
            BtMessage = 43,
            AppInstall = 44,
            AppUnInstall = 45,
            FirstScreenType = 46,
            AppRecentChanged = 47,
            KindOfTVPlus = 48,
            MusicInfo = 49,
            SpeakerID = 50,
            TvPlusCaller = 51,
            FirstScreenStatus = 52,
            WallScreenState = 54,
            WallScreenSwitchMode = 55,
            WallScreenDim = 56,
            TizenApiPath = 57,
            MMPictureSizeList = 58,
            MMPictureSizeControl = 59,
            MMPlayerStatus = 60,
            EdenOnSelect = 61,
            EdenOnFocus = 62,
            PortlandStatus = 63,
            BrowserDeletedRecentInfo = 64,
            IotSigninInfo = 65,
            AutoConnectMobileList = 66,
            VoiceControlAction = 67,
            AssistantAppID = 68,
            MultiScreenInfo = 69,
            MultiScreenStateInfo = 70,
            EdenShowStatus = 71,
            Hdmi5DetectState = 72,
            Hdmi6DetectState = 73,
            ServiceProviderInfo = 74,
            CommlibPolicyDatetime = 75,
            MledMultiViewStatus = 76,
            MultiViewSetupStatus = 77,
            MultiViewEntryPoint = 78,
            EdenSystemLayer = 79,
            CurrentPage = 80,
            GameLauncherList = 81,
            ProviderSetupStatus = 82,
            NetworkType = 83,
            FullscreenAppId = 84,
            Hdmi7DetectState = 85,
            Hdmi8DetectState = 86,
            PartialscreenAppId = 87,
            CloneResult = 1001,
            // Keys the engine (120) reads; they have no mapped path in this commit.
            APP_INSTALL_COMPLETE_CHANGE_STRING = 100,
            ASSAM_SERVER_LAYER_INFO = 101,
            Apps = 102,
            BIXBYWELCOME_MAKE_YOUR_SMARTHUB = 103,
            BROWSER_SHORTCUT = 104,
            CANVAS_HBBTV_URI = 105,
            CATEGORY_PREFIX = 106,
            CHANGED_TERM_CONTENT_KR = 107,
            CLEAR_APPSLOT = 108,
            COUNTRY_CODE = 109,
            CategoryLoadConfig = 110,
            DEBUG_CONNECTIONTYPE = 111,
            DEBUG_SEAMLESSSOURCE = 112,
            DEBUG_SUITATEST_OPERATION = 113,
            // The disclaimer agreements (engine's Disclaimer): the first commit's DisclaimerAgree.
            DISCLAIMER_AGREE = DisclaimerAgree,
            EDEN_PERF_FOCUS = 115,
            EDEN_PERF_SELECT = 116,
            EasySetupNetType = 117,
            FIRST_SCREEN_APP_CONTROL = 118,
            KEY_DEFAULT_BROWSER = 119,
            KEY_MAKE_YOUR_SMARTHUB = 120,
            LAUNCHER_APPLIST = 121,
            // Mapped to db/eden/lifestore/media_category (CommonConfig).
            LIFESTORE_MEDIA_CATEGORY = 122,
            MEMBER_WIZARD_STATE = 123,
            MODEL_CODE = 124,
            MODEL_ID = 125,
            Menu_Name = 126,
            MyAppsNetwork = 127,
            PREVIEW_WIZARD_MODE = 128,
            SETAS_MODE = 129,
            ServiceNextCategory = 130,
            UiStylesCursorColor = 131,
            VBC_SYSLAYER_COMPLIST = 132,
            VoiceAssistantAppId = 133,
            e_app_cloud_list = 134,
            e_app_preloading_count = 135,
            LAUNCH_YOUTUBE_PREFIX_URL = 136,
            // Keys the engine's source and TV-service managers (120) read.
            UIFW_CURRENT_SOURCE = CurrentSource,
            UIFW_LAST_SERVICE = LastService,
            WIZARD_INFO_WIZARD_MODE = WizardMode,
            BUS_CONNECTED = 180,
            SOURCE_PLATFORM_SERVICE_READY = 181,
            WIZARD_INFO_WIZARD_STATUS = 182,
            sCOBA_MSO_SUPPORT = 183,
            sCOBA_MSO_INFO = 184,
            FS_CONFIG_STR_HDMI1_HDCP_SETTING = 185,
            FS_CONFIG_STR_HDMI2_HDCP_SETTING = 186,
            FS_CONFIG_STR_HDMI3_HDCP_SETTING = 187,
            FS_CONFIG_STR_HDMI4_HDCP_SETTING = 188,
            FS_CONFIG_STR_HDMI5_HDCP_SETTING = 189,
            FS_CONFIG_STR_HDMI6_HDCP_SETTING = 190,
            FS_CONFIG_STR_HDMI7_HDCP_SETTING = 191,
            FS_CONFIG_STR_HDMI8_HDCP_SETTING = 192,
            // Keys CoBA2 (018) reads; they have no mapped path in this commit.
            CONFIG_BROADCAST_EVENT_DATA = 137,
            CONFIG_HTS_PANEL_SIZE = 138,
            CONFIG_SMART_SEARCH = 139,
            ResetAppId = 140,
            // Key the ViewPlugin common part (127) reads; it has no mapped path in this commit.
            TV_MULTIVIEW = 141,
            // Name the home Work service (071) reads: the home's current page (its category).
            FAVORITE_ID = CurrentPage,
            // Names the home Media service (069) reads; the keys from OOBE_WIZARD_STATE on have no mapped path in this commit.
            CURRENT_CATEGORY_ID = CurrentPage,
            ACCESS_TOKEN = Atoken,
            MAKE_YOUR_SMARTHUB = MakeYourSmartHub,
            OOBE_WIZARD_STATE = 193,
            LAST_URL = 194,
            SERVICE_MODE = 195,
            RELATED_APP_ID = 196,
            CHANNEL_LOCK_UNLOCK_BY_V5_CHANGED_INFO = 197,
            APP_TERMINATION_REASON = 198,
            // Names the home Sidebar service (070) reads; the keys from CoBAPackageName on have no mapped path in
            // this commit.
            MODEL = MODEL_ID,
            COUNTRY_ISO = CountryCode,
            COBA_MC_ACCESS_TOKEN = Atoken,
            CoBAPackageName = 199,
            CoBALogLoadPath = 200,
            CoBALauncherPackageName = 201,
            HOMESIDEBAR_PACKAGEID = 202,
            // Watched by the apps components (005); no mapped path in this commit.
            PREDICATE_INSTALL_APP_LIST = 150,
            PREDICATE_UNINSTALL_APP_LIST = 151,
            PREDICATE_APP_LIST_RECENT = 152,
            // Read and set by the home components (007); no mapped path in this commit.
            PP = 153,
            EDEN_LAST_SYNC_HOME = 154,
            // Read and set by the ViewPlugin page part (128); the page title has no mapped path in this commit.
            CURRENT_SHOW_STATE = EdenShowStatus,
            SELECTED_PAGE_TITLE = 160,
            CommonKeyEnd = 2000,
            SystemInfoKeyStart = 2001,
            LocalSet = 2002,
            SwVersion = 2003,
            SwVersionModel = 2004,
            BuildString = 2005,
            TizenVersion = 2006,
            Manufacturer = 2007,
            ThemeType = 2008,
            /// <summary>
            /// For strings the FMS range begins right after SystemInfoKeyEnd (4000); 4001 is its
            /// start marker, so ChipSet at 4002 is the first FMS key.
            /// </summary>
            SystemInfoKeyEnd = 4000,
            FMSKeyStart = 4001,
            ChipSet = 4002,
            FMSKeyEnd = 6000,
            // Names the Setting package (006) uses.
            KEY_EMP_AUDIO_MULTI_CHANNEL_ROLE = 1500,
            KEY_MEDIA_DEVICEINFO_JSON_MULTISCREEN = 1501,
            DM_PICTURE_SIZE_ENABLE_SETTING = 1502,
            DM_PICTURE_SIZE_STATUS = 1503,
            DM_CAPABILITY_DTV_INFO = 1504,
            DM_PICTURE_SIZE_SETTING = 1505,
            KEY_SLEEPTIMER_REMAINTIME = 1506,
            TV_SOUND_MODE = 1507,
            TV_DTV_SOUND_MODE = 1508,
            STR_SETTING_EXTERNAL_SPEAKER_NAME_SELECT = 1509,
            ECW_DATA = 1510,
            // Read by the Source component (010); no mapped path in this commit.
            APP_ID_LAUNCHER = 1700,
            CURRENT_APP_ID = 1701,
            CX_DETECTION_MENU_STATUS = 1702,
            DEFAULT_SRC_APP_ID = 1703,
            FULLSCREEN_ID = 1704,
            IPTV_BRAND_NAME = 1705,
            SERVICE_PROVIDER_SETTING = 1706,
            STR_MULTI_HDMI_PIP = 1707,
            STR_MULTI_VIEW_INFO = 1708,
            STR_SIDE_BY_SIDE_SOURCE_SELECT = 1709,
            // Keys the Live TV component (008) reads; they have no mapped path in this commit.
            CURRENT_SELECTED_MVPD = 1850, CUR_FOCUS, G_VISIBLE_POPUP, LIVETV_STATUS, MultiviewSource, RFCHNum, SOURCE_APP_ID,
            START_STR_FOR_LIVETV_PROVIDER_SETUP_STATUS, START_STR_FOR_LIVETV_SERVICE_PROVIDER_INFO, ServiceListType,
            CurrentCountryCode = CountryCode, EDEN_SHOW_STATE = EdenShowStatus, TVPLUS_CALLER = TvPlusCaller,
            // Names the home presentation (072 with 011's src/CoBA) uses.
            SETTING_PACKAGE_NAME = 7101,
            // Keys the ViewPlugin Home tiles (139) read and write; they have no mapped path in this commit.
            BACKUP_SYNCVIDEO_POSITION = 7201, CURRENT_PAGE, FOCUSED_PACKAGE, FULLSCREEN_SYNCVIDEO_POSITION, LAST_SERVICE,
            // The key VRView's debug toast (142) reads; it has no mapped path in this commit.
            COMMON_OWNER = 7301,
            // Keys the FirstScreen program (011) reads and writes; they have no mapped path in this commit.
            CORE_STRING_FIRSTSCREEN_RESET_READY = 7401, VCONFKEY_SETUP_PNP_MODE, VCONFKEY_TV_CHANNEL_NAME,
            CORE_STRING_REGION_CSP1_MODEL_NAME, CORE_STRING_REGION_CSP2_MODEL_NAME,
        }

        /// <summary>
        /// Int keys kept apart from IntKey; callers cast them to IntKey (the home presentation, 072,
        /// reads the boot mode). They have no mapped path in this commit.
        /// </summary>
        public enum IntKeyInternal
        {
            BootMode = 7107,
        }

        /// <summary>
        /// Gets the value of BoolKey
        /// </summary>
        /// <param name="key">Enum type BoolKey</param>
        /// <param name="value">[out] Value of BoolKey</param>
        /// <returns>Returns true on success, otherwise false</returns>
        public bool GetConfigBool(BoolKey key, out bool value)
        {
            // Reads are routed by numeric range; system-information keys go only to the system
            // adaptee, since StrKey and BoolKey have no system-setting storage.
            var type = GetConfigType(key);
            switch (type)
            {
                case ConfigType.Common:
                    return commonConfigAdaptee.GetConfigBool(key, out value);
                case ConfigType.SystemInfo:
                    return systemConfigAdaptee.GetConfigBool(key, out value);
                case ConfigType.FMS:
                    return fmsConfigAdaptee.GetConfigBool(key, out value);
                default:
                    // An unroutable key sets the out value to false and returns false, so callers
                    // must check the return value instead of trusting the value.
                    value = false;
                    return false;
            }
        }

        /// <summary>
        /// Sets the value of given BoolKey
        /// Only common config is able to set
        /// </summary>
        /// <param name="key">Enum type BoolKey</param>
        /// <param name="value">New Value of BoolKey</param>
        /// <returns>Return true on success, otherwise false</returns>
        public bool SetConfigBool(BoolKey key, bool value)
        {
            // Writes reach only common storage; keys in the system-information or FMS ranges
            // return false without touching any store.
            var type = GetConfigType(key);
            switch (type)
            {
                case ConfigType.Common:
                    return commonConfigAdaptee.SetConfigBool(key, value);
            }
            return false;
        }

        /// <summary>
        /// Register IConfigBoolListener to get change event of BookKey
        /// </summary>
        /// <param name="key">Enum type BoolKey</param>
        /// <param name="handler">Implemented IConfigBoolListener</param>
        /// <returns>Return true on success, otherwise false</returns>
        public bool RegisterConfigBoolChanged(BoolKey key, IConfigBoolListener handler)
        {
            // Change listeners can only be attached to common keys; for any other range this
            // returns false and no handler is stored.
            var type = GetConfigType(key);
            switch (type)
            {
                case ConfigType.Common:
                    return commonConfigAdaptee.RegisterConfigBoolChanged(key, handler);
            }
            return false;
        }

        /// <summary>
        /// Unregister IConfigBoolListener to stop to get change event of BookKey
        /// </summary>
        /// <param name="key">Enum type of BoolKey</param>
        /// <param name="handler">Implemented IConfigBoolListener</param>
        /// <returns>Return true on success, otherwise false</returns>
        public bool UnregisterConfigBoolChanged(BoolKey key, IConfigBoolListener handler)
        {
            var type = GetConfigType(key);
            switch (type)
            {
                case ConfigType.Common:
                    return commonConfigAdaptee.UnregisterConfigBoolChanged(key, handler);
            }
            return false;
        }

        /// <summary>
        /// The value of the given IntKey (0 where it can't be read).
        /// </summary>
        public int GetConfigInt(IntKey key)
        {
            GetConfigInt(key, out int value);
            return value;
        }

        /// <summary>
        /// Gets the vlaue of given IntKey
        /// </summary>
        /// <param name="key">Enum type IntKey</param>
        /// <param name="value">[out] Value of IntKey</param>
        /// <returns>Return true on success, otherwise false</returns>
        public bool GetConfigInt(IntKey key, out int value)
        {
            // Integers are the only kind with four routes, and SystemSetting reads go through
            // SettingConfig's key map.
            var type = GetConfigType(key);
            switch (type)
            {
                case ConfigType.Common:
                    return commonConfigAdaptee.GetConfigInt(key, out value);
                case ConfigType.SystemInfo:
                    return systemConfigAdaptee.GetConfigInt(key, out value);
                case ConfigType.SystemSetting:
                    return settingConfigAdaptee.GetConfigInt(key, out value);
                case ConfigType.FMS:
                    return fmsConfigAdaptee.GetConfigInt(key, out value);
                default:
                    // An unroutable key gives 0 with a false return, and 0 can also be a real
                    // stored value, so the return value is what tells the two apart.
                    value = 0;
                    return false;
            }
        }

        /// <summary>
        /// Sets the value of given IntKey
        /// Only common config is able to set
        /// </summary>
        /// <param name="key">Enum type IntKey</param>
        /// <param name="value">New value of IntKey</param>
        /// <returns>Return true on success, otherwise false</returns>
        public bool SetConfigInt(IntKey key, int value)
        {
            var type = GetConfigType(key);
            switch (type)
            {
                case ConfigType.Common:
                    return commonConfigAdaptee.SetConfigInt(key, value);
            }
            return false;
        }

        /// <summary>
        /// Register IConfigIntListener to get chagne event of IntKey
        /// </summary>
        /// <param name="key">Enum type IntKey</param>
        /// <param name="handler">Implemented IConfigIntListener</param>
        /// <returns>Return true on success, otherwise false</returns>
        public bool RegisterConfigIntChanged(IntKey key, IConfigIntListener handler)
        {
            var type = GetConfigType(key);
            switch (type)
            {
                case ConfigType.Common:
                    return commonConfigAdaptee.RegisterConfigIntChanged(key, handler);
            }
            return false;
        }

        /// <summary>
        /// Unregister IConfigIntListener to stop to get change event of IntKey
        /// </summary>
        /// <param name="key">Enum type IntKey</param>
        /// <param name="handler">Implemented IConfigIntListener</param>
        /// <returns>Return true on success, otherwise false</returns>
        public bool UnregisterConfigIntChanged(IntKey key, IConfigIntListener handler)
        {
            var type = GetConfigType(key);
            switch (type)
            {
                case ConfigType.Common:
                    return commonConfigAdaptee.UnregisterConfigIntChanged(key, handler);
            }
            return false;
        }

        /// <summary>
        /// Gets the value of given StrKey
        /// </summary>
        /// <param name="key">Enum type StrKey</param>
        /// <param name="value">[out] Value of StrKey</param>
        /// <returns>Return true on success, otherwise false</returns>
        public bool GetConfigStr(StrKey key, out string value)
        {
            var type = GetConfigType(key);
            switch (type)
            {
                case ConfigType.Common:
                    return commonConfigAdaptee.GetConfigStr(key, out value);
                case ConfigType.SystemInfo:
                    return systemConfigAdaptee.GetConfigStr(key, out value);
                case ConfigType.FMS:
                    return fmsConfigAdaptee.GetConfigStr(key, out value);
                default:
                    // An unroutable key gives an empty string, not null, so code that only checks
                    // for null sees a value even though the call failed.
                    value = "";
                    return false;
            }
        }

        /// <summary>
        /// Sets the value of given StrKey
        /// Only common config is able to set
        /// </summary>
        /// <param name="key">Enum type StrKey</param>
        /// <param name="value">New Value of StrKey</param>
        /// <returns>Return ture on success, otherwise false</returns>
        public bool SetConfigStr(StrKey key, string value)
        {
            var type = GetConfigType(key);
            switch (type)
            {
                case ConfigType.Common:
                    return commonConfigAdaptee.SetConfigStr(key, value);
            }
            return false;
        }

        /// <summary>
        /// Register IConfigStrListener to get change event of StrKey
        /// </summary>
        /// <param name="key">Enum type StrKey</param>
        /// <param name="handler">Implemented IConfigStrListener</param>
        /// <returns>Return true on success, otherwise false</returns>
        public bool RegisterConfigStrChanged(StrKey key, IConfigStrListener handler)
        {
            var type = GetConfigType(key);
            switch (type)
            {
                case ConfigType.Common:
                    return commonConfigAdaptee.RegisterConfigStrChanged(key, handler);
            }
            return false;
        }

        /// <summary>
        /// Unregister IConfigStrListener to stop to get change event of StrKey
        /// </summary>
        /// <param name="key">Enum type StrKey</param>
        /// <param name="handler">Implemented IConfigStrListener</param>
        /// <returns>Return true on success, otherwise false</returns>
        public bool UnregisterConfigStrChanged(StrKey key, IConfigStrListener handler)
        {
            var type = GetConfigType(key);
            switch (type)
            {
                case ConfigType.Common:
                    return commonConfigAdaptee.UnregisterConfigStrChanged(key, handler);
            }
            return false;
        }

        private ConfigType GetConfigType(BoolKey key)
        {
            // Strict comparisons leave the marker values outside every range, and anything above
            // FMSKeyEnd also falls through to Invalid.
            if (key > BoolKey.CommonKeyStart && key < BoolKey.CommonKeyEnd)
            {
                return ConfigType.Common;
            }
            if (key > BoolKey.SystemInfoKeyStart && key < BoolKey.SystemInfoKeyEnd)
            {
                // The FMS adaptee is asked before the system-information route is taken, so FMS
                // takes precedence for keys it claims inside this range.
                if (fmsConfigAdaptee.IsFMSKey(key))
                {
                    return ConfigType.FMS;
                }
                else
                {
                    return ConfigType.SystemInfo;
                }
            }
            // Keys in the dedicated FMS range skip the IsFMSKey check and always go to FMS.
            if (key > BoolKey.FMSKeyStart && key < BoolKey.FMSKeyEnd)
            {
                return ConfigType.FMS;
            }
            return ConfigType.Invalid;
        }

        private ConfigType GetConfigType(IntKey key)
        {
            if (key > IntKey.CommonKeyStart && key < IntKey.CommonKeyEnd)
            {
                return ConfigType.Common;
            }
            // This test must stay before the system-setting test; the ranges do not overlap today,
            // but moving the bounds would change which route wins.
            if (key > IntKey.SystemInfoKeyStart && key < IntKey.SystemInfoKeyEnd)
            {
                if (fmsConfigAdaptee.IsFMSKey(key))
                {
                    return ConfigType.FMS;
                }
                else
                {
                    return ConfigType.SystemInfo;
                }
            }
            // This route exists only for IntKey; BoolKey and StrKey have no system-setting range.
            if (key > IntKey.SystemSettingKeyStart && key < IntKey.SystemSettingKeyEnd)
            {
                return ConfigType.SystemSetting;
            }
            if (key > IntKey.FMSKeyStart && key < IntKey.FMSKeyEnd)
            {
                return ConfigType.FMS;
            }
            return ConfigType.Invalid;
        }

        private ConfigType GetConfigType(StrKey key)
        {
            if (key > StrKey.CommonKeyStart && key < StrKey.CommonKeyEnd)
            {
                return ConfigType.Common;
            }
            // For strings the FMS range starts at 4001, right after SystemInfoKeyEnd (4000), so
            // 4000 is the only value between the two ranges and it routes to Invalid.
            if (key > StrKey.SystemInfoKeyStart && key < StrKey.SystemInfoKeyEnd)
            {
                if (fmsConfigAdaptee.IsFMSKey(key))
                {
                    return ConfigType.FMS;
                }
                else
                {
                    return ConfigType.SystemInfo;
                }
            }
            if (key > StrKey.FMSKeyStart && key < StrKey.FMSKeyEnd)
            {
                return ConfigType.FMS;
            }
            return ConfigType.Invalid;
        }

        /****************************************************/
        /***************** Wrapper methods ******************/
        /****************************************************/
        /// <summary>
        /// Gets the value of given BoolKey
        /// </summary>
        /// <param name="key">Name of BoolKey</param>
        /// <param name="value">[out] Value of BoolKey</param>
        /// <returns>Returns true on success, otherwise false</returns>
        public bool GetConfigBool(string key, out bool value)
        {
            // The string-keyed wrappers lock on the instance and always go to common storage, with
            // no range routing; the enum-keyed overloads above take no lock.
            lock (this)
            {
                // A name that common storage does not recognise is answered there; nothing here
                // retries in the system-information or FMS adaptees.
                return commonConfigAdaptee.GetConfigBool(key, out value);
            }
        }

        /// <summary>
        /// Sets the value of given BoolKey
        /// Only common config is able to set
        /// </summary>
        /// <param name="key">Name or ALIAS of BoolKey</param>
        /// <param name="value">New Value of BoolKey</param>
        /// <returns>Return true on success, otherwise false</returns>
        public bool SetConfigBool(string key, bool value)
        {
            lock (this)
            {
                // Writes by name can only reach common storage, matching the rule for typed keys.
                return commonConfigAdaptee.SetConfigBool(key, value);
            }
        }

        /// <summary>
        /// Register IAdditionalConfigBoolListener to get change event of BookKey
        /// </summary>
        /// <param name="key">Name or ALIAS of BoolKey</param>
        /// <param name="handler">Implemented IAdditionalConfigBoolListener</param>
        /// <returns>Return true on success, otherwise false</returns>
        public bool RegisterConfigBoolChanged(string key, IAdditionalConfigBoolListener handler)
        {
            lock (this)
            {
                // The typed and by-name register paths use different listener interfaces, so each
                // unregister call has to use the same overload that registered the handler.
                return commonConfigAdaptee.RegisterConfigBoolChanged(key, handler);
            }
        }

        /// <summary>
        /// Unregister IAdditionalConfigBoolListener to stop to get change event of BookKey
        /// </summary>
        /// <param name="key">Name or ALIAS of BoolKey</param>
        /// <param name="handler">Implemented IAdditionalConfigBoolListener</param>
        /// <returns>Return true on success, otherwise false</returns>
        public bool UnregisterConfigBoolChanged(string key, IAdditionalConfigBoolListener handler)
        {
            lock (this)
            {
                return commonConfigAdaptee.UnregisterConfigBoolChanged(key, handler);
            }
        }

        /// <summary>
        /// Gets the vlaue of given IntKey
        /// </summary>
        /// <param name="key">Name or ALIAS of IntKey</param>
        /// <param name="value">[out] Value of IntKey</param>
        /// <returns>Return true on success, otherwise false</returns>
        public bool GetConfigInt(string key, out int value)
        {
            lock (this)
            {
                return commonConfigAdaptee.GetConfigInt(key, out value);
            }
        }

        /// <summary>
        /// Sets the value of given IntKey
        /// Only common config is able to set
        /// </summary>
        /// <param name="key">Name or ALIAS of IntKey</param>
        /// <param name="value">New value of IntKey</param>
        /// <returns>Return true on success, otherwise false</returns>
        public bool SetConfigInt(string key, int value)
        {
            lock (this)
            {
                return commonConfigAdaptee.SetConfigInt(key, value);
            }
        }

        /// <summary>
        /// Register IAdditionalConfigIntListener to get chagne event of IntKey
        /// </summary>
        /// <param name="key">Name or ALIAS of IntKey</param>
        /// <param name="handler">Implemented IAdditionalConfigIntListener</param>
        /// <returns>Return true on success, otherwise false</returns>
        public bool RegisterConfigIntChanged(string key, IAdditionalConfigIntListener handler)
        {
            lock (this)
            {
                return commonConfigAdaptee.RegisterConfigIntChanged(key, handler);
            }
        }

        /// <summary>
        /// Unregister IAdditionalConfigIntListener to stop to get change event of IntKey
        /// </summary>
        /// <param name="key">Name or ALIAS of IntKey</param>
        /// <param name="handler">Implemented IAdditionalConfigIntListener</param>
        /// <returns>Return true on success, otherwise false</returns>
        public bool UnregisterConfigIntChanged(string key, IAdditionalConfigIntListener handler)
        {
            lock (this)
            {
                return commonConfigAdaptee.UnregisterConfigIntChanged(key, handler);
            }
        }

        /// <summary>
        /// Gets the value of given StrKey
        /// </summary>
        /// <param name="key">Name of StrKey</param>
        /// <param name="value">[out] Value of StrKey</param>
        /// <returns>Return true on success, otherwise false</returns>
        public bool GetConfigStr(string key, out string value)
        {
            // The string overload of GetConfigStr is held under the same lock as the setters, so a
            // read here cannot interleave with a string-keyed write made through this adapter.
            lock (this)
            {
                return commonConfigAdaptee.GetConfigStr(key, out value);
            }
        }

        /// <summary>
        /// Sets the value of given StrKey
        /// Only common config is able to set
        /// </summary>
        /// <param name="key">Name or ALIAS of StrKey</param>
        /// <param name="value">New Value of StrKey</param>
        /// <returns>Return ture on success, otherwise false</returns>
        public bool SetConfigStr(string key, string value)
        {
            lock (this)
            {
                return commonConfigAdaptee.SetConfigStr(key, value);
            }
        }

        /// <summary>
        /// Register IAdditionalConfigStrListener to get change event of StrKey
        /// </summary>
        /// <param name="key">Name or ALIAS of StrKey</param>
        /// <param name="handler">Implemented IAdditionalConfigStrListener</param>
        /// <returns>Return true on success, otherwise false</returns>
        public bool RegisterConfigStrChanged(string key, IAdditionalConfigStrListener handler)
        {
            lock (this)
            {
                return commonConfigAdaptee.RegisterConfigStrChanged(key, handler);
            }
        }

        /// <summary>
        /// Unregister IAdditionalConfigStrListener to stop to get change event of StrKey
        /// </summary>
        /// <param name="key">Name or ALIAS of StrKey</param>
        /// <param name="handler">Implemented IAdditionalConfigStrListener</param>
        /// <returns>Return true on success, otherwise false</returns>
        public bool UnregisterConfigStrChanged(string key, IAdditionalConfigStrListener handler)
        {
            lock (this)
            {
                return commonConfigAdaptee.UnregisterConfigStrChanged(key, handler);
            }
        }
    }
}
