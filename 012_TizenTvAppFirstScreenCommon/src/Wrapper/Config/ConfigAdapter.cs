/*
 * Routes typed configuration reads, writes and change subscriptions to one of three backends,
 * chosen by the numeric range of the key. Each key enum is divided by Start/End marker members.
 * ConfigType maps a key that lies strictly between a pair of markers to Common, SystemInfo or
 * SystemSetting, and each public method switches on that result to forward the call to
 * CommonConfig, SystemConfig or SettingConfig. Only Common keys can be written or watched for
 * changes; any key outside every range gives false with a default value. Every public method runs
 * under one lock object that is also handed to CommonConfig, so calls through the adapter are
 * serialized.
 */
namespace Tizen.Tv.App.FirstScreen.Common.Wrapper.Config
{
    public sealed class ConfigAdapter : IConfigTarget
    {
        /// <summary>
        /// The shared instance returned by GetInstance is created when the class is first
        /// initialized.
        /// </summary>
        static readonly ConfigAdapter instance = new ConfigAdapter();
        /// <summary>
        /// This lock object is shared with CommonConfig. It is created in the constructor before
        /// CommonConfig, so that backend receives a live object rather than null.
        /// </summary>
        private object autolock = null;

        CommonConfig commonConfigAdaptee = null;
        SettingConfig settingConfigAdaptee = null;
        SystemConfig systemConfigAdaptee = null;

        /// <summary>
        /// The constructor is public, so adapters other than the shared one can be built; each gets
        /// its own lock object and its own backend instances.
        /// </summary>
        public ConfigAdapter()
        {
            autolock = new object();
            commonConfigAdaptee = new CommonConfig(autolock);
            settingConfigAdaptee = new SettingConfig();
            systemConfigAdaptee = new SystemConfig();
        }

        public static ConfigAdapter GetInstance()
        {
            return instance;
        }

        /// <summary>
        /// Example: PartnerRelease (1) lies between CommonKeyStart (0) and CommonKeyEnd (11), so it
        /// goes to CommonConfig. UsbEnable (29) lies between SystemInfoKeyStart (12) and
        /// SystemInfoKeyEnd (30), so it goes to SystemConfig. Bool keys have no SystemSetting
        /// range, so the FMS key VoiceRecognitionSupported (32) takes the default branch and
        /// returns false with value false.
        /// </summary>
        public bool GetConfigBool(EBoolKey key, out bool value)
        {
            lock (autolock)
            {
                EConfigType type = ConfigType(key);
                switch (type)
                {
                    case EConfigType.Common:
                        return commonConfigAdaptee.GetConfigBool(key, out value);
                    case EConfigType.SystemInfo:
                        return systemConfigAdaptee.GetConfigBool(key, out value);
                    default:
                        value = false;
                        return false;
                }
            }
        }

        /// <summary>
        /// Writes are forwarded only for Common keys. A SystemInfo key such as UsbEnable falls out
        /// of the switch and returns false without changing anything.
        /// </summary>
        public bool SetConfigBool(EBoolKey key, bool value)
        {
            lock (autolock)
            {
                EConfigType type = ConfigType(key);

                switch (type)
                {
                    case EConfigType.Common:
                        return commonConfigAdaptee.SetConfigBool(key, value);
                }
                return false;
            }
        }

        /// <summary>
        /// Change listeners can be attached only to Common keys; for any other key nothing is
        /// registered and false is returned.
        /// </summary>
        public bool RegisterConfigBoolChanged(EBoolKey key, IConfigBoolListener handler)
        {
            lock (autolock)
            {
                EConfigType type = ConfigType(key);

                switch (type)
                {
                    case EConfigType.Common:
                        return commonConfigAdaptee.RegisterConfigBoolChanged(key, handler);
                }
                return false;
            }
        }

        public bool UnregisterConfigBoolChanged(EBoolKey key, IConfigBoolListener handler)
        {
            lock (autolock)
            {
                EConfigType type = ConfigType(key);
                switch (type)
                {
                    case EConfigType.Common:
                        return commonConfigAdaptee.UnregisterConfigBoolChanged(key, handler);
                }
                return false;
            }
        }

        /// <summary>
        /// Int keys are the only kind with a SystemSetting range. Example: CountrySetting is 84,
        /// between SystemSettingKeyStart (83) and SystemSettingKeyEnd (85), so it is read from
        /// SettingConfig. DdrMemorySize is 74, inside the SystemInfo range from 62 to 82, so it
        /// goes to SystemConfig.
        /// </summary>
        public bool GetConfigInt(EIntKey key, out int value)
        {
            lock (autolock)
            {
                EConfigType type = ConfigType(key);

                switch (type)
                {
                    case EConfigType.Common:
                        return commonConfigAdaptee.GetConfigInt(key, out value);
                    case EConfigType.SystemInfo:
                        return systemConfigAdaptee.GetConfigInt(key, out value);
                    case EConfigType.SystemSetting:
                        return settingConfigAdaptee.GetConfigInt(key, out value);
                    default:
                        value = 0;
                        return false;
                }
            }
        }

        /// <summary>
        /// As with the bool setter, only Common int keys are writable; SystemInfo and SystemSetting
        /// keys return false.
        /// </summary>
        public bool SetConfigInt(EIntKey key, int value)
        {
            lock( autolock )
            {
                EConfigType type = ConfigType(key);

                switch (type)
                {
                    case EConfigType.Common:
                        return commonConfigAdaptee.SetConfigInt(key, value);
                }
                return false;
            }
        }

        public bool RegisterConfigIntChanged(EIntKey key, IConfigIntListener handler)
        {
            lock ( autolock )
            {
                EConfigType type = ConfigType(key);

                switch (type)
                {
                    case EConfigType.Common:
                        return commonConfigAdaptee.RegisterConfigIntChanged(key, handler);
                }
                return false;
            }
        }

        public bool UnregisterConfigIntChanged(EIntKey key, IConfigIntListener handler)
        {
            lock ( autolock )
            {
                EConfigType type = ConfigType(key);
                switch (type)
                {
                    case EConfigType.Common:
                        return commonConfigAdaptee.UnregisterConfigIntChanged(key, handler);
                }
                return false;
            }
        }

        /// <summary>
        /// String keys route only to Common or SystemInfo, and an out-of-range key yields an empty
        /// string and false. PREFRONT_LAUNCH_LIST has the same value as LauncherList (30), so both
        /// names reach the same Common entry.
        /// </summary>
        public bool GetConfigStr(EStrKey key, out string value)
        {
            lock( autolock )
            {
                EConfigType type = ConfigType(key);

                switch (type)
                {
                    case EConfigType.Common:
                        return commonConfigAdaptee.GetConfigStr(key, out value);
                    case EConfigType.SystemInfo:
                        return systemConfigAdaptee.GetConfigStr(key, out value);
                    default:
                        value = "";
                        return false;
                }
            }
        }

        /// <summary>
        /// Only Common string keys are written; SwVersion and the other SystemInfo string keys
        /// return false.
        /// </summary>
        public bool SetConfigStr(EStrKey key, string value)
        {
            lock (autolock)
            {
                EConfigType type = ConfigType(key);

                switch (type)
                {
                    case EConfigType.Common:
                        return commonConfigAdaptee.SetConfigStr(key, value);
                }
                return false;
            }
        }

        public bool RegisterConfigStrChanged(EStrKey key, IConfigStrListener handler)
        {
            lock (autolock)
            {
                EConfigType type = ConfigType(key);

                switch (type)
                {
                    case EConfigType.Common:
                        return commonConfigAdaptee.RegisterConfigStrChanged(key, handler);
                }
                return false;
            }
        }

        public bool UnregisterConfigStrChanged(EStrKey key, IConfigStrListener handler)
        {
            lock ( autolock )
            {
                EConfigType type = ConfigType(key);

                switch (type)
                {
                    case EConfigType.Common:
                        return commonConfigAdaptee.UnregisterConfigStrChanged(key, handler);
                }
                return false;
            }
        }

        #region For ConfigType
        /// <summary>
        /// These are the backend categories returned by the ConfigType overloads. Invalid (0) is
        /// what any key outside every range maps to, and it ends in the default or fall-through
        /// branch of the public methods.
        /// </summary>
        private enum EConfigType
        {
            Invalid = 0,
            Common,
            SystemInfo,
            SystemSetting,
        }

        /// <summary>
        /// The bounds are exclusive, so the marker members themselves map to Invalid: CommonKeyEnd
        /// (11) and SystemInfoKeyStart (12) both return Invalid. Taking the lock again here works
        /// because C# locks are reentrant for the thread that already holds them.
        /// </summary>
        private EConfigType ConfigType(EBoolKey key)
        {
            lock (autolock)
            {
                if (key > EBoolKey.CommonKeyStart && key < EBoolKey.CommonKeyEnd)
                {
                    return EConfigType.Common;
                }
                if (key > EBoolKey.SystemInfoKeyStart && key < EBoolKey.SystemInfoKeyEnd)
                {
                    return EConfigType.SystemInfo;
                }
                return EConfigType.Invalid;
            }
        }

        /// <summary>
        /// The three int ranges are tested in the order Common, SystemInfo, SystemSetting; because
        /// the markers increase, at most one test can match. Example: a value cast to 64, in the
        /// gap between InfoLinkServerType (63) and NumberOfTuner (65), still counts as SystemInfo,
        /// and SystemConfig then reports it missing.
        /// </summary>
        private EConfigType ConfigType(EIntKey key)
        {
            lock( autolock )
            {
                if (key > EIntKey.CommonKeyStart && key < EIntKey.CommonKeyEnd)
                {
                    return EConfigType.Common;
                }
                if (key > EIntKey.SystemInfoKeyStart && key < EIntKey.SystemInfoKeyEnd)
                {
                    return EConfigType.SystemInfo;
                }
                if (key > EIntKey.SystemSettingKeyStart && key < EIntKey.SystemSettingKeyEnd)
                {
                    return EConfigType.SystemSetting;
                }
                return EConfigType.Invalid;
            }
        }

        /// <summary>
        /// The same rule applies as in the bool overload: SwVersion (55) lies between
        /// SystemInfoKeyStart (53) and SystemInfoKeyEnd (59), so it maps to SystemInfo.
        /// </summary>
        private EConfigType ConfigType(EStrKey key)
        {
            lock (autolock)
            {
                if (key > EStrKey.CommonKeyStart && key < EStrKey.CommonKeyEnd)
                {
                    return EConfigType.Common;
                }
                if (key > EStrKey.SystemInfoKeyStart && key < EStrKey.SystemInfoKeyEnd)
                {
                    return EConfigType.SystemInfo;
                }
                return EConfigType.Invalid;
            }
        }
        #endregion

        /// <summary>
        /// Values count up from CommonKeyStart = 0, so CommonKeyEnd is 11 and SystemInfoKeyStart is
        /// 12. Keys between FMSKeyStart (31) and FMSKeyEnd (33) match no ConfigType test and are
        /// treated as Invalid.
        /// </summary>
        public enum EBoolKey
        {
            CommonKeyStart = 0,

            PartnerRelease,
            Tts,
            BrowserRecentUpdate,
            ChannelSearchActivate,
            MemoryLack,

            BtSmartRcConnected,

            AppsPanelSupport,
            ModifyChannelInfo,
            ValsalinVodRunning,
            AutoInitializeDone,

            CommonKeyEnd,

            SystemInfoKeyStart,

            /// <summary>
            /// This explicit value must stay above SystemInfoKeyStart (12), and the members after
            /// it must stay below SystemInfoKeyEnd, or ConfigType stops classifying them as
            /// SystemInfo.
            /// </summary>
            HotelDataReset = 26,
            HotelMenuDisplay,
            AppsDownloadable,
            UsbEnable,

            SystemInfoKeyEnd,

            FMSKeyStart,

            VoiceRecognitionSupported,

            FMSKeyEnd,
        }

        /// <summary>
        /// Common string keys run from 1 to 51, with CommonKeyEnd at 52 and SystemInfoKeyStart at
        /// 53. SwVersion is fixed at 55, so 54 lies in the SystemInfo range but names no member.
        /// </summary>
        public enum EStrKey
        {
            CommonKeyStart = 0,

            YoutubeUrl,
            MostRecentFg,
            WizardMode,
            ReceiverDevice,
            BtDevice,
            LastServiceAppBooting,
            LastServiceAppResume,
            LastService,
            TvviewerStatus,
            CurrentSource,
            SourceType,
            AtokenState,
            MakeYourSmartHub,
            AnalogCountry,
            Hdmi4DetectState,
            Hdmi3DetectState,
            Hdmi2DetectState,
            Hdmi1DetectState,
            OnTvSupport,
            MsoConfig,
            SelectedMvpd,
            LineupId,
            IpControl,
            MenuLanguage,
            SleepTimerTime,
            OnTimerTime,
            PnpMsoName,
            RevisedList,
            HdmiEditState,
            LauncherList,
            LastUsedLiveTv,
            ModelId,
            InfoLinkVersion,
            Duid,
            CountryCode,
            Atoken,
            BrowserRecent,
            AdMoniker,
            DevelopeIp,
            SupportAutoDetect,
            DisclaimerAgree,
            BtMessage,
            AppInstall,
            AppUnInstall,
            FirstScreenType,
            AppRecentChanged,
            KindOfTVPlus,
            MusicInfo,
            SpeakerID,
            TvPlusCaller,
            CloneResult,
            CommonKeyEnd,

            SystemInfoKeyStart,

            SwVersion = 55,
            SwVersionModel,
            BuildString,
            PluginPath,
            SystemInfoKeyEnd,

            PREFRONT_LAUNCH_LIST = LauncherList, // the name the preview updater reads it by
        }

        /// <summary>
        /// Common int keys run from FirstScreenState (1) to CheckInStatus (60), with CommonKeyEnd
        /// at 61, SystemInfoKeyStart at 62 and InfoLinkServerType at 63. Inserting one Common
        /// member moves each of these up by one. A second insertion would give InfoLinkServerType
        /// the value 65, the same as NumberOfTuner.
        /// </summary>
        public enum EIntKey
        {
            CommonKeyStart = 0,

            FirstScreenState,
            OcmState,
            Hdmi4,
            Hdmi3,
            Hdmi2,
            Hdmi1,
            ScheduleManagerState,

            SleepTimerSaveTime,
            SmsrcStatus,
            SmStatus,

            HotplugStatus,
            FsWindowId,
            ExtSpkHandShaking,
            CoreAppStatus,
            CurrentSbtLanguage,
            CurrentAudioLanguage,

            BrowserState,
            MultiRoomId,
            MultiRoomChange,
            Country,
            AnalogCountry,
            SsoActivate,
            FirstScreenResetReady,
            FirstScreenReset,
            SdkEmulator,
            NetflixAccShow,
            NumOfVirtualService,
            HighContrast,
            FocusZoom,
            UseMode,
            SubtitleLanguage,
            SubtitleMode,
            SubtitleStatus,
            SoundMirroring,
            SmartHubAutoStart,
            DefaultDisclaimerAgree,
            PipSource,
            PipOnOff,
            Caption,
            AppBooting,
            MbrPnpSource,
            RevisedListNum,
            DisclaimerRevise,
            WizardAutoDetectStart,
            AppDrmInstaller,
            CisBlock,
            NeedSetupWizard,
            WebAppChanged,
            ValsalinVodRunning,
            GuideShow,
            NotiCount,
            AmbientAppStatus,
            SmartHubResetEvent,
            Sso,
            SsoLoginStatus,
            AngelConsole,
            PmState,
            SubscalerStatus,
            DeletePrivateInfo,
            CheckInStatus,

            CommonKeyEnd,

            SystemInfoKeyStart,

            InfoLinkServerType,
            NumberOfTuner = 65,
            NumberOfDtv = 66,
            NumberOfAtv = 67,
            ErrorPopupOnOff = 69,
            RegionKindEnum = 72,
            VirtualChannelSupport = 73,
            /// <summary>
            /// DdrMemorySize takes 74 implicitly from VirtualChannelSupport = 73. SystemConfig
            /// reads it through its custom-key table, not through its system info key table.
            /// </summary>
            DdrMemorySize,
            NumberOfDisplay = 76,
            PlatformSmartType = 77,
            VoiceRecognitionSupported = 79,
            GameMode = 81,
            /// <summary>
            /// SystemInfoKeyEnd follows GameMode = 81, so it is 82, which puts the SystemSetting
            /// markers at 83 and 85 around CountrySetting at 84.
            /// </summary>
            SystemInfoKeyEnd,

            SystemSettingKeyStart,

            CountrySetting,

            SystemSettingKeyEnd,

            SYSTEM_INFO_DDR_SIZE = DdrMemorySize, // the name the preview updater reads it by
        }
    }

}
