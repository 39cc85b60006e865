/*
 * Holds the wizard's shared run state in one instance: the chosen setup type, the JSON config path
 * for that type, page and step tracking, and launch details. The constructor fills two lookup
 * tables, one from setup-type string to SetupTypes and one from setup-type string to config path.
 * The WizardTypeStr setter reads both tables, so one assignment sets WizardType and JsonUri
 * together and records the type through WizardConfigUtil. Config paths are resolved once, at
 * construction, and each one uses a copy under /opt when that file exists. WizardDataParser reads
 * JsonUri and writes BGMPath, StepVisible and ArrowVisible back here, so WizardTypeStr has to be
 * set before the parser loads.
 */
using System.Collections.Generic;
using System.IO;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.Wizard.Core;
using Tizen.TV.Service.Wizard.Core.Utils;
using Tizen.TV.FLUX;

using Tizen.NUI;

namespace Tizen.TV.Service.Wizard.Core {
    /// <summary>
    /// Reached through GetInstance() from Singleton&lt;WizardContext&gt;, as WizardDataParser does,
    /// so every reader shares the same tables and state.
    /// </summary>
    internal class WizardContext : Singleton<WizardContext>
    {
        // Wizard Setup Type
        public const string OOBE = "PNP_SETUP";
        public const string INITIAL_SETUP = "INITIAL_SETUP";
        public const string MOBILE_INITIAL_SETUP = "MOBILE_INITIAL_SETUP";
        public const string SMARTHUB_SETUP = "SMARTHUB_SETUP";
        public const string NETWORK_TERMS_SETUP = "NETWORK_TERMS_SETUP";
        public const string TV_SETUP = "TV_SETUP";
        public const string HOTPLUG_SETUP = "HOTPLUG_SETUP";
        public const string TERMS_SETUP = "TERMS_SETUP";
        public const string SSO_SETUP = "SSO_SETUP";
        public const string SSO_ALONE_SETUP = "SSO_ALONE_SETUP";
        public const string FULL_SSO_SETUP = "FULL_SSO_SETUP";
        public const string UNIVERSAL_REMOTE_SETUP = "UNIVERSAL_REMOTE_SETUP";
        public const string NETWORK_SETUP = "NETWORK_SETUP";
        public const string CHANNEL_SETUP = "CHANNEL_SETUP";
        public const string PROVIDER_SETUP = "PROVIDER_SETUP";
        public const string ARTPROMOTION_SETUP = "ARTPROMOTION_SETUP";
        public const string MENU_LITE_MVPD = "MENU_LITE_MVPD";
        public const string DIRECTACCESS_SETUP = "DIRECTACCESS_SETUP";
        public const string EASY_CONNECT = "EASY_CONNECT";
        public const string AI_SPEAKER_SETUP = "AI_SPEAKER_SETUP";
        public const string AI_SPEAKER_MENU_SETUP = "AI_SPEAKER_MENU_SETUP";
        public const string AI_SPEAKER_ERROR_SETUP = "AI_SPEAKER_ERROR_SETUP";
        /// <summary>
        /// WizardTypeStr matches the string value, not the constant's name. For this constant and
        /// for the troubleshooting and voice onboarding types below, the two differ.
        /// </summary>
        public const string ENTERPRISE_ENROLLMENT_SETUP = "WIZARD_ENTERPRISE_ENROLLMENT";
        public const string VIDEO_TROUBLESHOOTING_SETUP = "VIDEO_TROUBLE_SHOOTING_SETUP";
        public const string AUDIO_TROUBLESHOOTING_SETUP = "AUDIO_TROUBLE_SHOOTING_SETUP";
        public const string VOICE_ONBOARDING_SETUP = "ONBOARDING_SETUP";
        public const string VOICE_ONBOARDING_VOICEID_SETUP = "ONBOARDING_VOICEID_SETUP";
        public const string OSU_TERMS_SETUP = "OSU_TERMS_SETUP";
        public const string PRIVACYCHOICE_TERM_SETUP = "PRIVACYCHOICE_TERM_SETUP";
        public const string PROVIDER_RECOMMEND_SETUP = "PROVIDER_RECOMMEND_SETUP";
        public const string ZERO_CONFIGURATION_SETUP = "ZERO_CONFIGURATION_SETUP";
        public const string SAMPLE_SETUP = "SAMPLE_SETUP";
        public const string ETC_SETUP = "ETC_SETUP";
        public const string SAMPLE_HYBRID1 = "SAMPLE_HYBRID1";
        public const string SAMPLE_HYBRID2 = "SAMPLE_HYBRID2";

        // Wizard config files
        public const string CONFIG_TV_JSON = "/usr/apps/com.quavilor.tv.wizard/shared/config/wizard-config_TV.json";
        /// <summary>
        /// Each path here is a base location. StoreSetupURI passes the paths it uses through
        /// CheckValidAndChange, which may swap in the same path under /opt.
        /// </summary>
        public const string CONFIG_TV_JSON_LITE_MVPD = "/usr/apps/com.quavilor.tv.wizard/shared/config/wizard-config_TV_Lite_MVPD.json";
        public const string CONFIG_LFD_JSON = "/usr/apps/com.quavilor.tv.wizard/shared/config/wizard-config_LFD.json";
        public const string CONFIG_HOTEL_JSON = "/usr/apps/com.quavilor.tv.wizard/shared/config/wizard-config_HOTEL.json";
        public const string CONFIG_PENSEE_JSON = "/usr/apps/com.quavilor.tv.wizard/shared/config/wizard-config_PENSEE.json";
        public const string CONFIG_B2B_JSON = "/usr/apps/com.quavilor.tv.wizard/shared/config/wizard-config_B2B.json";
        public const string CONFIG_IWB_JSON = "/usr/apps/com.quavilor.tv.wizard/shared/config/wizard-config_IWB.json";
        public const string CONFIG_BD_JSON = "/usr/apps/org.tizen.bdpwizard/config/bdpwizard-config.json";
        public const string BD_SMARTHUB_SETUP_JSON = "/usr/apps/org.tizen.bdpwizard/config/bdpwizard-smarthub-setting.json";
        public const string BD_DIRECTACCESS_SETUP_JSON = "/usr/apps/org.tizen.bdpwizard/config/bdpwizard-directaccess-setting.json";
        public const string SMARTHUB_SETUP_JSON = "/usr/apps/com.quavilor.tv.wizard/shared/config/wizard-smarthub-setting.json";
        public const string NETWORK_TERMS_SETUP_JSON = "/usr/apps/com.quavilor.tv.wizard/shared/config/wizard-network-terms-setting.json";
        public const string TV_SETUP_JSON = "/usr/apps/com.quavilor.tv.wizard/shared/config/wizard-TV-setting.json";
        public const string HOTPLUG_SETUP_JSON = "/usr/apps/com.quavilor.tv.wizard/shared/config/wizard-hotplug.json";
        public const string TERMS_SETUP_JSON = "/usr/apps/com.quavilor.tv.wizard/shared/config/wizard-terms-setting.json";
        public const string PROVIDER_SETUP_JSON = "/usr/apps/com.quavilor.tv.wizard/shared/config/wizard-provider-setting.json";
        public const string BD_TERMS_SETUP_JSON = "/org.tizen.bdpwizard/config/bdpwizard-terms-setting.json";
        public const string ARTPROMOTION_SETUP_JSON = "/usr/apps/com.quavilor.tv.wizard/shared/config/wizard-artpromotion-setting.json";
        public const string INITIAL_SETUP_JSON = "/usr/apps/com.quavilor.tv.wizard/shared/config/wizard-initial-setting.json";
        public const string FULL_SSO_SETUP_JSON = "/usr/apps/com.quavilor.tv.wizard/shared/config/wizard-full-sso-setting.json";
        public const string OSU_TERMS_SETUP_JSON = "/usr/apps/com.quavilor.tv.wizard/shared/config/wizard-osu-terms-setting.json";
        public const string PRIVACYCHOICE_TERM_SETUP_JSON = "/usr/apps/com.quavilor.tv.wizard/shared/config/wizard-privacychoice-term-setting.json";
        public const string PROVIDER_RECOMMEND_SETUP_JSON = "/usr/apps/com.quavilor.tv.wizard/shared/config/wizard-provider-recommend-setting.json";
        public const string ZERO_CONFIGURATION_SETUP_JSON = "/usr/ug/ug-ep-plugplay/config/wizard-zero-configuration.json";
        public const string VIDEO_TROUBLE_SHOOTING_SETUP_JSON = "/usr/apps/com.quavilor.tv.hdmi-troubleshooting/config/HDMITroubleshooting.json";
        public const string AUDIO_TROUBLE_SHOOTING_SETUP_JSON = "/usr/apps/com.quavilor.tv.hdmi-troubleshooting/config/HDMITroubleshooting_audio.json";
        public const string EASY_CONNECT_JSON = "/usr/apps/org.tizen.easysetup-UI/config/Easysetup_connect.json";
        public const string AI_SPEAKER_SETUP_JSON = "/usr/apps/com.quavilor.tv.aispeaker-oobe-app/config/aispeaker-oobe-app-config_TV.json";
        public const string ENTERPRISE_ENROLLMENT_SETUP_JSON = "/usr/apps/com.quavilor.ep-plateau-agent/config/wizard-enterprise-enrollment.json";
        public const string VOICE_ONBOARDING_SETUP_JSON = "/org.tizen.voice-onboarding/config/org.tizen.voice-onboarding.json";
        public const string SAMPLE_SETUP_JSON = "/usr/apps/com.quavilor.tv.wizard/shared/config/wizard-sample_page.json";
        public const string SAMPLE_HYBRID1_JSON = "/usr/apps/com.quavilor.tv.wizard/shared/config/wizard-sample_hybrid1.json";
        public const string SAMPLE_HYBRID2_JSON = "/usr/apps/com.quavilor.tv.wizard/shared/config/wizard-sample_hybrid2.json";

        // For LaunchRequest argument
        public const string PARAM_URI = "uri";
        public const string PARAM_LAUNCHER = "launcher";
        public const string PARAM_USERDATA = "userdata";
        public const string PARAM_STARTPAGE = "start_page";
        public const string PARAM_TYPE = "type";
        public const string PARAM_MODE = "mode";
        public const string PARAM_WIN_LEVEL = "win_level";
        public const string TYPE_LEVEL_TOP = "top";

        /// <summary>
        /// Kept in WizardStatus. Nothing in this class assigns it, so it reads Running, the zero
        /// member, until a caller sets it.
        /// </summary>
        public enum Statuses
        {
            Running,
            Pause,
            Terminated
        }

        /// <summary>
        /// Empty until the setter first runs. After that it only ever holds a key of SetupTypeList
        /// or ETC_SETUP, never the raw unknown string.
        /// </summary>
        private string wizardTypeStr = "";
        // Wizard Type
        public string WizardTypeStr {
            get {
                return wizardTypeStr;
            } 
            // The order of steps matters: the type string is normalised first, JsonUri is then
            // looked up with the stored string, and last the value goes to WizardConfigUtil.
            // Example: setting PNP_SETUP gives WizardType OOBE and JsonUri from GetOOBEURI(OOBE),
            // with /opt in front if that file existed at construction. A null value throws
            // ArgumentNullException from ContainsKey before any field changes.
            set
            {
                FSLogger.Info("wizrd type set START");

                // An unknown type string falls back to ETC_SETUP with SetupTypes.None. ETC_SETUP
                // has no entry in SetupURIList, so JsonUri is left null for it.
                if (SetupTypeList.ContainsKey(value))
                {
                    WizardType = SetupTypeList[value];
                    FSLogger.Info(string.Format("wizrd type : {0}", WizardType));
                }
                else
                {
                    value = ETC_SETUP;
                    WizardType = SetupTypes.None;
                }

                // Stores the normalised string, so after an unknown value the getter returns
                // ETC_SETUP rather than the string that was assigned.
                wizardTypeStr = value;
                // Some types are in SetupTypeList but not in SetupURIList, such as SSO_SETUP,
                // NETWORK_SETUP and CHANNEL_SETUP; JsonUri is set to null for them.
                string uri;
                SetupURIList.TryGetValue(wizardTypeStr, out uri);
                // On a miss, TryGetValue leaves uri null, and that also clears any JsonUri left by
                // an earlier type.
                JsonUri = uri;

                FSLogger.Info("JsonUri:" + JsonUri);

                // Receives the normalised value, so an unknown type is recorded as ETC_SETUP.
                WizardConfigUtil.SetWizardTypeVconf(value, ""); 
                
            }
        }
        /// <summary>
        /// Only the WizardTypeStr setter assigns it, which keeps it matched with wizardTypeStr.
        /// Until then it holds the zero value of SetupTypes.
        /// </summary>
        public SetupTypes WizardType { get; private set; }

        // Pause / Exit In Setup Page
        private PauseTerminationTypes pauseExitStatus = PauseTerminationTypes.Default;
        public PauseTerminationTypes PauseExitStatus {
            get
            {
                return pauseExitStatus;
            }
            set
            {
                FSLogger.Info(string.Format("pause exit type :{0}", value));
                // The home key is held grabbed while the status is NotTerminated: leaving that
                // state ungrabs it and entering it grabs it. Setting NotTerminated twice ungrabs
                // and then grabs again, so grabs never stack. Moving between two other statuses
                // touches the key not at all.
                if (pauseExitStatus == PauseTerminationTypes.NotTerminated)
                {
                    WizardKeyUtil.UngrabHomeKey();
                }
                pauseExitStatus = value;

                if (pauseExitStatus == PauseTerminationTypes.NotTerminated)
                {
                    WizardKeyUtil.GrabHomeKey();
                }
            }
        }

        // Attribute
        private Dictionary<string, string> memoryRegistered = new Dictionary<string, string>();

        // Public basic variables
        public Statuses WizardStatus { get; set; }
        public string CurrentPageName { get; set; }
        public int TotalStepCount { get; set; }
        public string BeforePageName { get; set; }
        public int CurrentPageIndex { get; set; }
        /// <summary>
        /// StepVisible, ArrowVisible and BGMPath are overwritten by WizardDataParser from the
        /// config's app section. Until a parse succeeds they are false, false and null.
        /// </summary>
        public bool StepVisible { get; set; }
        public bool ArrowVisible { get; set; }
        public bool OOBERestarted { get; set; }
        public int CurrentStepNum { get; set; } = 1;
        public int BeforeStepNum { get; set; } = 1;
        public bool EnableToMove { get; set; } = true;
        public bool EnableToMoveForDifferStylePage { get; set; } = true;
        /// <summary>
        /// The constructor fills both tables and they serve as fixed lookups. The private setter
        /// fixes only the dictionary reference, so callers can still add or remove entries.
        /// </summary>
        public Dictionary<string, SetupTypes> SetupTypeList { get; private set; } = new Dictionary<string, SetupTypes>();
        public Dictionary<string, string> SetupURIList { get; private set; } = new Dictionary<string, string>();
        public List<string> FirstPageNameInStep { get; set; } = new List<string>();
        public List<string> LastPageNameInStep { get; set; } = new List<string>();
        /// <summary>
        /// Page styles here start as "dotnet", while parsed LibData and PageData entries default to
        /// "native".
        /// </summary>
        public string CurrentPageStyle { get; set; } = "dotnet";
        public string BeforePageStyle { get; set; } = "dotnet";
        public string FirstPageName { get; set; }
        public string LastPageName { get; set; }
        public string StartPageName { get; set; }
        public string BGMPath { get; set; }
        public bool LaunchedBySetup { get; set; }
        public string StartPageParam { get; set; }
        public string Launcher { get; set; }
        public string ActualLauncher { get; set; }
        /// <summary>
        /// Written by the WizardTypeStr setter and read by WizardDataParser as the file to load.
        /// When it is null, that load fails and the failure is only logged.
        /// </summary>
        public string JsonUri { get; set; }
        public string WinPriority { get; set; }
        public FluxView BaseLayout { get; set; }
        public string BGName { get; set; }
        public PageMovingDirections LastDirection { get; set; } = PageMovingDirections.Next;
        public Dictionary<string, string> MemoryRegistered {
            get {
                return memoryRegistered;
            }
            // Assigning merges rather than replaces: each incoming key overwrites or adds an entry
            // in the existing dictionary, and keys absent from the new value remain. Example:
            // existing {a:1, b:2} assigned {b:3, c:4} becomes {a:1, b:3, c:4}. Assigning null
            // throws NullReferenceException at value.Keys.
            set {
                Dictionary<string, string>.KeyCollection keyColl = value.Keys;

                foreach (string key in keyColl)
                {
                    FSLogger.Info("key :" + key + ", value:" + value[key]);
                    memoryRegistered[key] = value[key];
                }
            }
        }
        /// <summary>
        /// Both tables must be filled here because the WizardTypeStr setter reads them. Each Store
        /// method clears its table first, so a second call rebuilds it instead of throwing on
        /// duplicate keys.
        /// </summary>
        public WizardContext()
        {
            FSLogger.Info("init WizardContext");
            StoreSetupType();
            StoreSetupURI();
        }
        /// <summary>
        /// Dictionary.Add throws on a duplicate key, so every type string here must be distinct.
        /// ETC_SETUP has no entry, so it is reached only as the setter's fallback.
        /// </summary>
        private void StoreSetupType()
        {
            SetupTypeList.Clear();
            SetupTypeList.Add(OOBE, SetupTypes.OOBE);
            SetupTypeList.Add(INITIAL_SETUP, SetupTypes.Initial);
            SetupTypeList.Add(MOBILE_INITIAL_SETUP, SetupTypes.MobileInitial);
            SetupTypeList.Add(SMARTHUB_SETUP, SetupTypes.SmartHub);
            SetupTypeList.Add(NETWORK_TERMS_SETUP, SetupTypes.NetworkTerms);
            SetupTypeList.Add(TV_SETUP, SetupTypes.TV);
            SetupTypeList.Add(HOTPLUG_SETUP, SetupTypes.Hotplug);
            SetupTypeList.Add(AUDIO_TROUBLESHOOTING_SETUP, SetupTypes.AudioTroubleShooting);
            SetupTypeList.Add(VIDEO_TROUBLESHOOTING_SETUP, SetupTypes.VideoTroubleShooting);
            SetupTypeList.Add(TERMS_SETUP, SetupTypes.Terms);
            SetupTypeList.Add(SSO_SETUP, SetupTypes.Sso);
            SetupTypeList.Add(SSO_ALONE_SETUP, SetupTypes.SsoAlone);
            SetupTypeList.Add(FULL_SSO_SETUP, SetupTypes.FullSso);
            SetupTypeList.Add(UNIVERSAL_REMOTE_SETUP, SetupTypes.UniversalRemote);
            SetupTypeList.Add(NETWORK_SETUP, SetupTypes.Network);
            SetupTypeList.Add(CHANNEL_SETUP, SetupTypes.Channel);
            SetupTypeList.Add(PROVIDER_SETUP, SetupTypes.Provider);
            SetupTypeList.Add(MENU_LITE_MVPD, SetupTypes.LiteMvpd);
            SetupTypeList.Add(DIRECTACCESS_SETUP, SetupTypes.DirectAccess);
            SetupTypeList.Add(EASY_CONNECT, SetupTypes.EasyConnect);
            SetupTypeList.Add(AI_SPEAKER_SETUP, SetupTypes.AiSpeaker);
            SetupTypeList.Add(AI_SPEAKER_MENU_SETUP, SetupTypes.AiSpeakerMenu);
            SetupTypeList.Add(AI_SPEAKER_ERROR_SETUP, SetupTypes.AiSpeakerError);
            SetupTypeList.Add(ENTERPRISE_ENROLLMENT_SETUP, SetupTypes.EnterpriseEnrollment);
            SetupTypeList.Add(VOICE_ONBOARDING_SETUP, SetupTypes.VoiceOnboarding);
            SetupTypeList.Add(VOICE_ONBOARDING_VOICEID_SETUP, SetupTypes.VoiceOnboardingVoiceId);
            SetupTypeList.Add(OSU_TERMS_SETUP, SetupTypes.OsuTerms);
            SetupTypeList.Add(PRIVACYCHOICE_TERM_SETUP, SetupTypes.PrivacychoiceTerms);
            SetupTypeList.Add(PROVIDER_RECOMMEND_SETUP, SetupTypes.ProviderRecommend);
            SetupTypeList.Add(ZERO_CONFIGURATION_SETUP, SetupTypes.ZeroConfiguration);
            SetupTypeList.Add(SAMPLE_SETUP, SetupTypes.Sample);
            SetupTypeList.Add(SAMPLE_HYBRID1, SetupTypes.Sample_Hybrid1);
            SetupTypeList.Add(SAMPLE_HYBRID2, SetupTypes.Sample_Hybrid2);
        }

        /// <summary>
        /// Uses an override under /opt when one exists. For "/usr/apps/a/b.json" it returns
        /// "/opt/usr/apps/a/b.json" if that file exists, else the input unchanged. File.Exists
        /// returns false rather than throwing for invalid or unreadable paths, so a missing
        /// override falls through to the original path.
        /// </summary>
        private string CheckValidAndChange(string uri)
        {
            if (File.Exists("/opt" + uri))
                {
                    return "/opt" + uri;
                }
            return uri;
        }

        /// <summary>
        /// Each path is checked only once, here, so an /opt file added after construction is not
        /// picked up. Several types share a file: the three AI speaker types share one path, both
        /// voice onboarding types share another, and OOBE, INITIAL_SETUP and MOBILE_INITIAL_SETUP
        /// take theirs from GetOOBEURI.
        /// </summary>
        private void StoreSetupURI()
        {
            SetupURIList.Clear();
            SetupURIList.Add(OOBE, CheckValidAndChange(GetOOBEURI(OOBE)));
            SetupURIList.Add(INITIAL_SETUP, CheckValidAndChange(GetOOBEURI(INITIAL_SETUP)));
            SetupURIList.Add(MOBILE_INITIAL_SETUP, CheckValidAndChange(GetOOBEURI(MOBILE_INITIAL_SETUP)));
            SetupURIList.Add(SMARTHUB_SETUP, CheckValidAndChange(SMARTHUB_SETUP_JSON));
            SetupURIList.Add(NETWORK_TERMS_SETUP, CheckValidAndChange(NETWORK_TERMS_SETUP_JSON));
            SetupURIList.Add(TV_SETUP, CheckValidAndChange(TV_SETUP_JSON));
            SetupURIList.Add(HOTPLUG_SETUP, CheckValidAndChange(HOTPLUG_SETUP_JSON));
            SetupURIList.Add(AUDIO_TROUBLESHOOTING_SETUP, CheckValidAndChange(AUDIO_TROUBLE_SHOOTING_SETUP_JSON));
            SetupURIList.Add(VIDEO_TROUBLESHOOTING_SETUP, CheckValidAndChange(VIDEO_TROUBLE_SHOOTING_SETUP_JSON));
            SetupURIList.Add(TERMS_SETUP, CheckValidAndChange(TERMS_SETUP_JSON)); 
            SetupURIList.Add(PROVIDER_SETUP, CheckValidAndChange(PROVIDER_SETUP_JSON));
            SetupURIList.Add(ARTPROMOTION_SETUP, CheckValidAndChange(ARTPROMOTION_SETUP_JSON));
            SetupURIList.Add(MENU_LITE_MVPD, CheckValidAndChange(CONFIG_TV_JSON_LITE_MVPD));
            SetupURIList.Add(DIRECTACCESS_SETUP, CheckValidAndChange(BD_DIRECTACCESS_SETUP_JSON));
            SetupURIList.Add(AI_SPEAKER_SETUP, CheckValidAndChange(AI_SPEAKER_SETUP_JSON));
            SetupURIList.Add(AI_SPEAKER_MENU_SETUP, CheckValidAndChange(AI_SPEAKER_SETUP_JSON));
            SetupURIList.Add(AI_SPEAKER_ERROR_SETUP, CheckValidAndChange(AI_SPEAKER_SETUP_JSON));
            SetupURIList.Add(ENTERPRISE_ENROLLMENT_SETUP, CheckValidAndChange(ENTERPRISE_ENROLLMENT_SETUP_JSON));
            SetupURIList.Add(FULL_SSO_SETUP, CheckValidAndChange(FULL_SSO_SETUP_JSON));
            SetupURIList.Add(VOICE_ONBOARDING_SETUP, CheckValidAndChange(VOICE_ONBOARDING_SETUP_JSON));
            SetupURIList.Add(VOICE_ONBOARDING_VOICEID_SETUP, CheckValidAndChange(VOICE_ONBOARDING_SETUP_JSON));
            SetupURIList.Add(OSU_TERMS_SETUP, CheckValidAndChange(OSU_TERMS_SETUP_JSON));
            SetupURIList.Add(PRIVACYCHOICE_TERM_SETUP, CheckValidAndChange(PRIVACYCHOICE_TERM_SETUP_JSON));
            SetupURIList.Add(PROVIDER_RECOMMEND_SETUP, CheckValidAndChange(PROVIDER_RECOMMEND_SETUP_JSON));
            SetupURIList.Add(ZERO_CONFIGURATION_SETUP, CheckValidAndChange(ZERO_CONFIGURATION_SETUP_JSON));
            SetupURIList.Add(SAMPLE_SETUP, CheckValidAndChange(SAMPLE_SETUP_JSON));
            SetupURIList.Add(SAMPLE_HYBRID1, CheckValidAndChange(SAMPLE_HYBRID1_JSON));
            SetupURIList.Add(SAMPLE_HYBRID2, CheckValidAndChange(SAMPLE_HYBRID2_JSON));
        }

        /// <summary>
        /// Without a multi-OOBE path, all three callers get CONFIG_TV_JSON. With one, INITIAL_SETUP
        /// and MOBILE_INITIAL_SETUP switch to INITIAL_SETUP_JSON, while OOBE keeps CONFIG_TV_JSON.
        /// </summary>
        private string GetOOBEURI(string type)
        {
            FSLogger.Info("type :" + type);

#pragma warning disable CS0618
            if (WizardAppUtil.HasMultiOOBEPath())
            {
                if (type == INITIAL_SETUP || type == MOBILE_INITIAL_SETUP) {
                    return INITIAL_SETUP_JSON;
                }
            }
#pragma warning restore CS0618
            return CONFIG_TV_JSON;
        }
    }
}
