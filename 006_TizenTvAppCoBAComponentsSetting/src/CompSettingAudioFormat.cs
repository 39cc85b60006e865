/*
 * Provides the quick-setting accelerator that cycles the audio output format among PCM, Auto and
 * pass-through. The constructor fills a mode-to-UI table and, unless cached, asks Avocd which
 * modes are valid. It then builds one element per valid mode under contiguous indexes and selects
 * the element that matches the current format. Each selection advances the index cyclically,
 * applies the new format through Avocd and, for Brazil country settings, reapplies the preferred
 * audio track. Audio profile, speaker and enable changes are subscribed in Run or UpdateByOnShow
 * and removed in OnExit, and each change rebuilds the elements while quick setting is shown.
 */
namespace Tizen.Tv.App.CoBA.Components.Setting
{
    using System.Linq;
    using Tizen.TV.Service.CoBA.Core;
    using Component = Tizen.TV.Service.CoBA.Core.Component;
    using Tizen.TV.Service.CoBA.Core.Manager;

    using static Tizen.TV.Service.CoBA.Common.FSConfigAdapter;
    using System;
    using System.Collections.Generic;
    using Tizen.TV.Service.CoBA.BPI;
    using static Tizen.TV.Service.CoBA.Common.FSLogger;
    using Tizen.TV.Service.CoBA.Common;
    using Tizen.TV.Multimedia;
    using Tizen.TV.Broadcast.TVService.Types;
    using Tizen.TV.Broadcast.TVService.API.Interface;
    using Tizen.TV.Broadcast.TVService;
    using Tizen.TV.System.Config;
    using Tizen.TV.System.Avoc;

    public sealed partial class CompSettingAudioFormat : CompSettingAcceleratorBase, IEnableListener, ITvsSignalListener
    {
        public static readonly string CLASS_ID = "s/setting.layer.audioformat";

        /// <summary>
        /// These values are cast straight to LibavocEnum.AvocAudioFormate when checking and setting
        /// the format, so each must equal the matching library code.
        /// </summary>
        enum AudioFormatMode
        {
            Pcm = 3,
            Auto = 8,
            PassThrough = 7,
        };

        private const int INVALID_INDEX = -1;

        /// <summary>
        /// Position of the selected mode in audioFormatData and Elements; ToggleAudioFormatMode
        /// advances it and SetCurrentElement recomputes it from CurrentAudioFormat.
        /// </summary>
        private int currentIndex = 0;
        /// <summary>
        /// Fixed table from each mode to its element's UI type, filled once by the constructor; its
        /// entries are the candidates GenerateElements checks.
        /// </summary>
        private Dictionary<AudioFormatMode, ResourceAudioFormat.UIType> audioFormatUiTypeData = new Dictionary<AudioFormatMode, ResourceAudioFormat.UIType>();
        /// <summary>
        /// Maps element index to mode, with keys kept contiguous from 0; the Elements array and the
        /// modulo in ToggleAudioFormatMode both rely on that.
        /// </summary>
        private Dictionary<int, AudioFormatMode> audioFormatData = new Dictionary<int, AudioFormatMode>();
        /// <summary>
        /// Caches the country check of IsSupportSetAuido; it stays null until the first read.
        /// </summary>
        private bool? isSupportSetAudio = null;

        public CompSettingAudioFormat(Component parent, string instanceId)
        : base(parent, CLASS_ID, instanceId)
        {
            InitializeAudioFormatUiData();
            // When useCache is set, elements are built later by UpdateCurrentElement, called from
            // UpdateByOnShow.
            if (!useCache)
            {
                GenerateElements();
                SetCurrentElement();
            }
        }

        public override void Run(int syncCount = 0)
        {
            base.Run(syncCount);
            if (!useCache)
            {
                // Cached instances register in UpdateByOnShow instead.
                RegisterUpdateHandler();
            }
        }


        private void InitializeAudioFormatUiData()
        {
            audioFormatUiTypeData.Add(AudioFormatMode.Pcm, ResourceAudioFormat.UIType.PCM);
            audioFormatUiTypeData.Add(AudioFormatMode.Auto, ResourceAudioFormat.UIType.AUTO);
            audioFormatUiTypeData.Add(AudioFormatMode.PassThrough, ResourceAudioFormat.UIType.PASS_THROUGH);
        }

        private void SetCurrentElement()
        {
            try
            {
                currentIndex = GetCurrentAudioFormatIndex();
                FSLogger.DebugC("currentIndex: %d1, Elements.Length: %d2",currentIndex,Elements.Length);
                // currentIndex stays -1 here and CurrentElement keeps its old value after the
                // catch logs the exception; the next toggle then computes (-1 + 1) % n = 0 and
                // picks the first mode.
                if (currentIndex == INVALID_INDEX)
                {
                    throw new Exception("currentIndex is invalid");
                }

                CurrentElement = Elements[currentIndex];
            }
            catch (Exception exception)
            {
                FSLogger.Exception(exception);
            }
        }

        private int GetCurrentAudioFormatIndex()
        {
            AudioFormatMode currentAudioFormatMode = CurrentAudioFormat();
            // Casting each pair to a nullable makes FirstOrDefault return null when no mode
            // matches. A default non-nullable pair would have key 0 and look like a match at index
            // 0.
            var findData = audioFormatData.Where(p => p.Value == currentAudioFormatMode).Select(p => (KeyValuePair<int, AudioFormatMode>?)p).FirstOrDefault();

            if (null == findData)
            {
                FSLogger.DebugC("findData == null");
                return INVALID_INDEX;
            }

            FSLogger.DebugC("index: %d1", findData.Value.Key);
            return findData.Value.Key;
        }

        public override void UpdateByOnShow()
        {
            FSLogger.DebugC("UpdateByOnShow");

            // Subscribes without forcing UpdateEnable, because UpdateCurrentElement below
            // refreshes the enable state while quick setting is shown.
            if (useCache)
            {
                RegisterUpdateHandler(false);
            }

            UpdateCurrentElement();
            // Clearing useCache lets OnSelected act and makes OnExit unregister the handlers.
            useCache = false;
            base.UpdateByOnShow();
        }

        private void GenerateElements()
        {
            // Rebuilds the index map and Elements from scratch, so it can run again on every
            // signal or speaker change; currentIndex is reset until SetCurrentElement recomputes
            // it.
            currentIndex = 0;
            audioFormatData.Clear();
            int validIndex = 0;
            using (new CheckDeadlock("AvocCheckAudioFormat"))
            {
                foreach (var item in audioFormatUiTypeData)
                {
                    // Only AVOC_ERROR_INVALID_PARAM excludes a mode; any other result keeps it.
                    // Excluded modes leave no gap: with Auto rejected, PCM gets 0 and pass-through
                    // 1.
                    if (Avocd.AvocCheckAudioFormat((LibavocEnum.AvocAudioFormate)item.Key) == LibavocEnum.AvocErrore.AVOC_ERROR_INVALID_PARAM)
                    {
                        FSLogger.DebugC("audioFormatMode disalbe: %s1", s1: FSLogger.GetEnumName(item.Key));
                        continue;
                    }

                    audioFormatData.Add(validIndex++, item.Key);
                }
            }

            // if there is no valid item, add "PCM" element as default
            if (1 > audioFormatData.Count)
            {
                FSLogger.DebugC("Add default element");
                audioFormatData.Add(0, AudioFormatMode.Pcm);
            }

            // Elements is indexed like audioFormatData, and each element gets its mode's UI type
            // and the current settingEnable.
            Elements = new Element[audioFormatData.Count];
            for (int i = 0; i < audioFormatData.Count; ++i)
            {
                FSLogger.DebugC("Index: %d1, Mode: %s1, UIType: %s2", i, s1: FSLogger.GetEnumName(audioFormatData[i]), s2: FSLogger.GetEnumName(audioFormatUiTypeData[audioFormatData[i]]));
                Elements[i] = new AudioFormatElement(this, audioFormatUiTypeData[audioFormatData[i]], settingEnable);
            }
        }

        ~CompSettingAudioFormat()
        {
        }

        public override void OnExit()
        {
            FSLogger.DebugC("CompSettingAudioFormat OnExit");
            base.OnExit();
            if (!useCache)
            {
                UnregisterUpdateHandler();
            }
        }

        public static Component Alloc(Component parent, string instanceId)
        {
            return new CompSettingAudioFormat(parent, instanceId);
        }

        public override string VoiceSelectCommandSid()
        {
            return "TV_SID_SOUND_DIGITAL_OUTPUT_AUDIO_FORMAT";
        }

        public override void OnSelected(Element element)
        {
            base.OnSelected(element);
            // A true result ends handling before any format change.
            if (AudioFormatCommon.ShowDisableInfomation())
            {
                return;
            }

            // A cached instance ignores selection until UpdateByOnShow clears useCache.
            if (useCache)
            {
                return;
            }

            ToggleAudioFormatMode();
            // The element is reselected from CurrentAudioFormat, which also overwrites
            // currentIndex, instead of relying on the index just advanced.
            SetCurrentElement();
            UpdateItem();

            KPIManager.SendSelect(this);
        }

        public override string AcceleratorInfo()
        {
            // The mode's enum name follows the prefix, e.g. AF_PassThrough.
            return "AF_" + CurrentAudioFormat().ToString();
        }

        /// <summary>
        /// force false skips the immediate UpdateEnable for callers that refresh the enable state
        /// themselves. Each call adds the speaker handler again, so every call needs a matching
        /// UnregisterUpdateHandler.
        /// </summary>
        private void RegisterUpdateHandler(bool force = true)
        {
            Singleton<TVSSignalSubscriber>.GetInstance().Subscribe(SignalType.SIGNAL_AUDIO_PROFILE_CHANGED, this);
            Tizen.TV.Multimedia.Audio.speakerChanged += OnSpeakerChanged;
            Singleton<CompSettingEnableChecker>.GetInstance().RegisterEnableChanged(CompSettingEnableChecker.AUDIO_FORMAT, this);
            if (force)
            {
                UpdateEnable();
            }
        }

        private void UnregisterUpdateHandler()
        {
            Singleton<TVSSignalSubscriber>.GetInstance().Unsubscribe(SignalType.SIGNAL_AUDIO_PROFILE_CHANGED, this);
            Tizen.TV.Multimedia.Audio.speakerChanged -= OnSpeakerChanged;
            Singleton<CompSettingEnableChecker>.GetInstance().UnregisterEnableChanged(CompSettingEnableChecker.AUDIO_FORMAT, this);
        }

        private void OnSpeakerChanged(object sender, SpeakerSelectionChangeEvent e)
        {
            FSLogger.DebugC("OnSpeakerChanged changedSpeaker: %s1", s1: FSLogger.GetEnumName(e?.Route));
            // A speaker change rebuilds the element list the same way an audio profile signal
            // does.
            UpdateCurrentElement();
        }

        public void OnTvsSignalReceived(SignalType signal)
        {
            FSLogger.DebugC("OnTvsSignalReceived signal: %s1", s1: FSLogger.GetEnumName(signal));
            // Other signals are ignored; only audio profile changes rebuild the elements.
            if (SignalType.SIGNAL_AUDIO_PROFILE_CHANGED != signal)
            {
                return;
            }
            UpdateCurrentElement();
        }

        private void UpdateCurrentElement()
        {
            // Does nothing while quick setting is hidden. Otherwise it rebuilds elements for the
            // modes now valid, reselects the current one and refreshes enable state; selection
            // must come after the rebuild because it indexes the new Elements.
            if (!CompSettingCommon.QuickSettingShowState())
            {
                // if quick setting is destroyed, this logic is not needed to UI update
                // because CompQuickSetting logic can recreate with latest information
                return;
            }

            GenerateElements();
            SetCurrentElement();
            UpdateEnable();
        }

        private void ToggleAudioFormatMode()
        {
            FSLogger.DebugC("Previous Index: %d1, audioFormatData.Count(): %d2", currentIndex, audioFormatData.Count());
            // Wraps to 0 after the last mode: with 3 modes, index 2 becomes (2 + 1) % 3 = 0.
            currentIndex = (currentIndex + 1) % audioFormatData.Count();
            FSLogger.DebugC("Set Index: %d1, Set Mode: %s1", currentIndex, s1: FSLogger.GetEnumName(audioFormatData[currentIndex]));
            using (new CheckDeadlock("ToggleAudioFormatMode AvocSetAudioFormat"))
            {
                try
                {
                    // A failed set is only logged; SetCurrentAudio still runs.
                    if (Avocd.AvocSetAudioFormat((LibavocEnum.AvocAudioFormate)audioFormatData[currentIndex]) != LibavocEnum.AvocErrore.AVOC_ERROR_NONE)
                    {
                        FSLogger.ErrorC("AvocSetColorToneMode is failed");
                    }
                    SetCurrentAudio();
                }
                catch(Exception ex)
                {
                    FSLogger.Exception(ex);
                }
            }
        }

        /// <summary>
        /// return true, if Setting country is Brazil
        /// </summary>
        private bool IsSupportSetAuido
        {
            get
            {
                if (null == isSupportSetAudio)
                {
                    // The country is read once and cached in isSupportSetAudio; the GetConfigInt
                    // result is not checked, so getCountryVal is used as returned.
                    FSConfigAdapter.GetInstance().GetConfigInt(IntKey.KEY_COUNTRY_SETTING, out int getCountryVal);
                    SystemInfoCountryE systemInfoCountry = (SystemInfoCountryE)getCountryVal;

                    FSLogger.DebugC("KEY_COUNTRY_SETTING: %d1 /systemInfoCountry: %s1", getCountryVal, s1: FSLogger.GetEnumName(systemInfoCountry));
                    // Only the five Brazil country variants enable the audio reapply; every other
                    // value disables it.
                    switch (systemInfoCountry)
                    {
                        case SystemInfoCountryE.COUNTRY_BRAZIL:
                        case SystemInfoCountryE.COUNTRY_BRAZIL_CAC:
                        case SystemInfoCountryE.COUNTRY_BRAZIL_SATHD:
                        case SystemInfoCountryE.COUNTRY_BRAZIL_VIA:
                        case SystemInfoCountryE.COUNTRY_BRAZIL_SKY:
                            isSupportSetAudio = true;
                            break;
                        default:
                            isSupportSetAudio = false;
                            break;
                    }
                }

                return (bool)isSupportSetAudio;
            }
        }
        private void SetCurrentAudio()
        {
            if (false == IsSupportSetAuido)
            {
                FSLogger.DebugC("IsSupportSetAuido is false do nothing");
                return ;
            }

            try
            {
                Profile soundProfile = CompSettingCommon.CurrentSoundProfie();
                using (IServiceDataAux iServiceDataAux = TVServiceAPI.Instance()
                    .CreateServiceDataAux(soundProfile, 0))
                using (IAVControl iAVControl = TVServiceAPI.Instance()
                    .CreateAVControl(soundProfile, 0))
                {
                    // The preferred track index is fetched first, its audio information is loaded
                    // for the current service, and then that same index is set as current. Both
                    // service objects are disposed when the block ends.
                    uint preferredIndex = 0;
                    AudioInformation audioInfo = new AudioInformation();
                    iAVControl.GetPreferredAudio(ref preferredIndex, audioInfo);
                    FSLogger.DebugC("GetPreferredAudio preferredIndex: %d1", preferredIndex);

                    ulong currentServiceId = CompSettingCommon.CurrentServiceId(soundProfile);
                    iServiceDataAux.GetAudio(currentServiceId, preferredIndex, audioInfo);
                    FSLogger.DebugC("GetAudio currentServiceId: %d1, preferredIndex: %d2", (long)currentServiceId, preferredIndex);

                    iAVControl.SetCurrentAudioByIndex((int)preferredIndex);
                }
            }
            catch (Exception exception)
            {
                FSLogger.Exception(exception);
            }
        }

        public override void UpdateEnable()
        {
            Singleton<CompSettingEnableChecker>.GetInstance().UpdateMenuEnable(CompSettingEnableChecker.AUDIO_FORMAT);
            // The cache is read only after UpdateMenuEnable recomputes it, so these two calls must
            // stay in this order.
            Singleton<CompSettingEnableChecker>.GetInstance().FlagMenuEnableCache(CompSettingEnableChecker.AUDIO_FORMAT, out bool flagEnable);
            SetEnableStatus(flagEnable);
        }


        public void OnChange(string key, bool changedValue)
        {
            FSLogger.DebugC("key: %s1, changedValue: %s2", s1: key, s2: changedValue ? "T" : "F");
            // Applies the pushed value directly, without recomputing it through the checker.
            SetEnableStatus(changedValue);
        }
    }
}
