/*
 * Shows the audio tracks of the current service as a quick-setting accelerator list and moves to
 * the next track on each selection. GenerateElements rebuilds the list from one of two sources,
 * chosen by the CORE_APP_STATUS config value: the TV service data and AV control APIs when it is
 * 0, or the core app's ServiceElementData list and config index otherwise. The shared state is
 * currentIndex, the audioLangData dictionary keyed 0..Count-1, and the subscription flag for audio
 * signals. Run registers config, enable-checker and TV service signal listeners, and OnExit
 * removes them; config changes and audio signals rebuild the elements, and enable changes only
 * recompute the enabled state. The component counts as enabled only when both the DVB and the ISDB
 * audio language menus are enabled.
 */
using System;
using System.Collections.Generic;

using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core;
using Component = Tizen.TV.Service.CoBA.Core.Component;
using Tizen.TV.Service.CoBA.Core.Manager;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Broadcast.TVService;
using Tizen.TV.Broadcast.TVService.API.Interface;
using Tizen.TV.Broadcast.TVService.Types;
using Tizen.TV.Broadcast.TVService.Utils;
using Tizen.TV.Service.ServiceElementData;

namespace Tizen.Tv.App.CoBA.Components.Setting
{
    /// <summary>
    /// <h3>Setting Audio Language component.</h3>
    /// <ul>
    /// <li> Elements are built from the audio languages of the TV service or the core app.</li>
    /// <li> The elements are refreshed during the OnShow event.</li>
    /// <li> This component changes to the next available audio language during the OnSelected.</li>
    /// </ul>
    /// </summary>
    public sealed class CompSettingAudioLang : CompSettingAcceleratorBase, IConfigIntListener, IEnableListener, ITvsSignalListener
    {
        /// <summary>
        /// Class identifier passed to the base constructor with every instance created here.
        /// </summary>
        public static readonly string CLASS_ID = "s/setting.layer.audiolang";

        /// <summary>
        /// Position of the active track within Elements. It is reset to 0 on every rebuild, set
        /// while the list is generated, and advanced by ToggleAudioLang. It must stay below the
        /// element count because it indexes Elements directly.
        /// </summary>
        private int currentIndex = 0;
        /// <summary>
        /// Elements keyed by consecutive integers starting at 0, so each key equals its later
        /// position in the Elements array. GenerateElements relies on this when it reads keys
        /// 0..Count-1.
        /// </summary>
        private Dictionary<int, Element> audioLangData = new Dictionary<int, Element>();
        /// <summary>
        /// Records whether the two audio signals are subscribed. This keeps subscribe and
        /// unsubscribe balanced when Run, OnExit and focus changes call them in any order.
        /// </summary>
        private bool flagRegisterAudioChanged = false;

        /// <summary>
        /// Constructor function for CompSettingAudioLang
        /// </summary>
        public CompSettingAudioLang(Component parent, string instanceId) :
            base(parent, CLASS_ID, instanceId)
        {
            // Without the cache, the elements are built at construction; with it, building waits
            // until UpdateByOnShow.
            if (!useCache)
            {
                GenerateElements();
            }
        }

        /// <summary>
        /// Destructor function for CompSettingAudioLang
        /// </summary>
        ~CompSettingAudioLang()
        {
        }

        /// <summary>
        /// Update the elements displayed at the start of the OnShow event.
        /// </summary>
        public override void UpdateByOnShow()
        {
            FSLogger.DebugC("UpdateByOnShow");
            // In the cached case the handlers are registered here with force false, so
            // UpdateEnable is skipped at this point; UpdateAllElements below calls it whenever it
            // regenerates the list.
            if (useCache)
            {
                RegisterUpdateHandler(false);
            }

            UpdateAllElements();
            // After the first show the cache is no longer used, so later Run, OnExit and
            // OnSelected calls take their non-cached paths.
            useCache = false;
            base.UpdateByOnShow();
        }

        public override void Run(int syncCount = 0)
        {
            base.Run(syncCount);
            // Registers the listeners and, through force true, refreshes the enabled state right
            // away.
            if (!useCache)
            {
                RegisterUpdateHandler(true);
            }
        }

        public override void OnExit()
        {
            base.OnExit();
            // Unregisters only in the non-cached case, matching the registration done in Run.
            if (!useCache)
            {
                UnregisterUpdateHandler();
            }
        }

        /// <summary>
        /// This is static member function that is calling when a new component is allocated.
        /// This function registers itself as an allocator of Setting Audio Language element.
        /// </summary>
        /// <param name="parent">Parent component</param>
        /// <param name="instanceId">The unique ID of the component instance</param>
        /// <returns>Created new component instance</returns>
        public static new Component Alloc(Component parent, string instanceId)
        {
            // Allocator that creates a new instance for the given parent and instance id.
            return new CompSettingAudioLang(parent, instanceId);
        }

        public override string VoiceSelectCommandSid()
        {
            // String id of the voice command that selects this setting.
            return "COM_SID_AUDIO_LANGUAGE";
        }

        public override void OnSelected(Element element)
        {
            base.OnSelected(element);
            try
            {
                // A dimmed element, such as the placeholder built when no track exists, passes
                // true here. If ShowDisableInfomation returns true, the selection ends without
                // changing the track. A failed cast or a data error is only logged, and the toggle
                // below still runs.
                bool flagDimEnable = ((AudioLanguageElement)element).ElementData().flagDim;
                if (AudioLangCommon.ShowDisableInfomation(flagDimEnable))
                {
                    return;
                }
            }
            catch (Exception ex)
            {
                FSLogger.DebugC("ElementData have error. %s1", ex.Message);
            }

            if (!useCache)
            {
                // Advances to the next track first, then points CurrentElement at the new index so
                // the redrawn item and the KPI report both reflect the new choice.
                ToggleAudioLang();
                CurrentElement = Elements[currentIndex];
                UpdateItem();
                KPIManager.SendSelect(this);
            }
        }

        /// <summary>
        /// Accelerator Voice Informatation
        /// </summary>
        public override string AcceleratorInfo()
        {
            // Index 0 is reported as the primary track; any other index is reported as other.
            return (currentIndex == 0)? "AL_Primary" : "AL_Other";
        }

        /// <summary>
        /// Subscribes to two int config keys, whose changes rebuild the list through
        /// OnChange(IntKey, int), and to two enable-checker menus, whose changes recompute the
        /// enabled state through OnChange(string, bool). The audio signals are subscribed as well.
        /// With force set, the enabled state is refreshed immediately.
        /// </summary>
        private void RegisterUpdateHandler(bool force = true)
        {
            FSConfigAdapter.GetInstance().RegisterConfigIntChanged(FSConfigAdapter.IntKey.AUDIO_CURRENT_LANGUAGE_INDEX,
                this);
            FSConfigAdapter.GetInstance().RegisterConfigIntChanged(FSConfigAdapter.IntKey.TVSROUTER_CURRENT_SERVICE_TYPE,
                this);
            Singleton<CompSettingEnableChecker>.GetInstance().RegisterEnableChanged(CompSettingEnableChecker.AUDIO_LANGUAGE_DVB_MENU_ID,
                this);
            Singleton<CompSettingEnableChecker>.GetInstance().RegisterEnableChanged(CompSettingEnableChecker.AUDIO_LANGUAGE_ISDB_MENU_ID,
                this);
            RegisterAudioChanged();

            if (force)
            {
                UpdateEnable();
            }
        }

        /// <summary>
        /// Undoes every registration made by RegisterUpdateHandler; the audio signals are removed
        /// only if they are currently subscribed.
        /// </summary>
        private void UnregisterUpdateHandler()
        {
            FSConfigAdapter.GetInstance().UnregisterConfigIntChanged(FSConfigAdapter.IntKey.AUDIO_CURRENT_LANGUAGE_INDEX,
                this);
            FSConfigAdapter.GetInstance().UnregisterConfigIntChanged(FSConfigAdapter.IntKey.TVSROUTER_CURRENT_SERVICE_TYPE,
                this);
            Singleton<CompSettingEnableChecker>.GetInstance().UnregisterEnableChanged(CompSettingEnableChecker.AUDIO_LANGUAGE_DVB_MENU_ID,
                this);
            Singleton<CompSettingEnableChecker>.GetInstance().UnregisterEnableChanged(CompSettingEnableChecker.AUDIO_LANGUAGE_ISDB_MENU_ID,
                this);
            UnRegisterAudioChanged();
        }

        private void RegisterAudioChanged()
        {
            // The flag makes repeated calls harmless, so a track change never triggers more than
            // one subscription.
            if (!flagRegisterAudioChanged)
            {
                Singleton<TVSSignalSubscriber>.GetInstance().Subscribe(SignalType.TVS_SIGNAL_TYPE_AUDIO_CHANGED,
                    this);
                Singleton<TVSSignalSubscriber>.GetInstance().Subscribe(SignalType.TVS_SIGNAL_TYPE_EXT_AUDIO_LANG_CHANGED,
                    this);
                flagRegisterAudioChanged = true;
            }
        }

        private void UnRegisterAudioChanged()
        {
            // Skips the call when OnFocused has already removed the subscription.
            if (flagRegisterAudioChanged)
            {
                Singleton<TVSSignalSubscriber>.GetInstance().Unsubscribe(SignalType.TVS_SIGNAL_TYPE_AUDIO_CHANGED,
                    this);
                Singleton<TVSSignalSubscriber>.GetInstance().Unsubscribe(SignalType.TVS_SIGNAL_TYPE_EXT_AUDIO_LANG_CHANGED,
                    this);
                flagRegisterAudioChanged = false;
            }
        }

        public void OnTvsSignalReceived(SignalType signal)
        {
            FSLogger.InfoC("signal: %s1", FSLogger.GetEnumName(signal));
            // Both audio signals rebuild every element; any other signal is only logged.
            switch (signal)
            {
                case SignalType.TVS_SIGNAL_TYPE_AUDIO_CHANGED:
                case SignalType.TVS_SIGNAL_TYPE_EXT_AUDIO_LANG_CHANGED:
                    FSLogger.ErrorC("%s1 Update All", FSLogger.GetEnumName(signal));
                    UpdateAllElements();
                    break;
                default:
                    break;
            }
        }

        public override void OnFocused(Element element)
        {
            FSLogger.DebugC("OnFocused flagRegisterAudioChanged: %s1", flagRegisterAudioChanged ? "T" : "F");
            base.OnFocused(element);
            // While an element has focus, audio signals stop rebuilding the list beneath it,
            // although config changes still do. OnUnfocused subscribes again.
            UnRegisterAudioChanged();
        }

        public override void OnUnfocused(Element element)
        {
            FSLogger.DebugC("OnUnfocused flagRegisterAudioChanged: %s1", flagRegisterAudioChanged ? "T" : "F");
            base.OnUnfocused(element);
            RegisterAudioChanged();
        }

        /// <summary>
        /// Called for either registered int key; both cases lead to a full rebuild, and the new
        /// value itself is not used.
        /// </summary>
        public void OnChange(FSConfigAdapter.IntKey key, int changedValue)
        {
            FSLogger.DebugC("CompSettingAudioLang key: %s1 /changedValue: %d1", FSLogger.GetEnumName(key), changedValue);
            UpdateAllElements();
        }

        /// <summary>
        /// Rebuilds the list and its enabled state only when the device is not in standby and the
        /// quick setting is showing; in any other case the current elements are kept.
        /// </summary>
        private void UpdateAllElements()
        {
            FSLogger.DebugC("CompSettingAudioLang UpdateAllElements");
            if (IsStandByMode())
            {
                FSLogger.DebugC("CompSettingAudioLang Skip update stand by powerstate");
                return;
            }

            if (!CompSettingCommon.QuickSettingShowState())
            {
                return;
            }

            GenerateElements();
            UpdateEnable();
        }

        /// <summary>
        /// Clears the state, fills audioLangData from the active source, and copies it into a new
        /// Elements array. For example, three tracks with the current track at 1 give
        /// Elements[0..2] with CurrentElement = Elements[1].
        /// </summary>
        private void GenerateElements()
        {
            InitilaizeAudioLanguageData();
            GenerateAudioLanguageData();
            // When no track was found, a single dimmed element with an unknown language is added.
            // This keeps Elements non-empty, so Elements[currentIndex] below and the modulo in
            // ToggleAudioLang never see a count of zero.
            if (audioLangData.Count == 0)
            {
                AudioLanguageElement.AudioLanguageElementData emptyData = new AudioLanguageElement.AudioLanguageElementData();
                emptyData.index = 0;
                emptyData.languageCode = LanguageCode.LANGUAGE_CODE_UNKNOWN;
                emptyData.flagDim = true;
                Element emptyElement = new AudioLanguageElement(this, emptyData, settingEnable);
                audioLangData.Add(0, emptyElement);
            }

            Elements = new Element[audioLangData.Count];
            for (int elementIndex = 0; elementIndex < audioLangData.Count; elementIndex++)
            {
                // The dictionary is read by key, which works because both generators add keys 0,
                // 1, 2 and so on without gaps.
                Elements[elementIndex] = audioLangData[elementIndex];
            }

            FSLogger.DebugC("audioLangData count: %d1, /current Index: %d2", audioLangData.Count, currentIndex);
            // currentIndex is still 0 from the reset, or was set to a loop index below the count,
            // so this lookup stays in range.
            CurrentElement = Elements[currentIndex];
        }

        private void InitilaizeAudioLanguageData()
        {
            currentIndex = 0;
            audioLangData.Clear();
        }

        private void GenerateAudioLanguageData()
        {
            // A status of 0 selects the TV service APIs; any other value selects the core app
            // data.
            FSConfigAdapter.GetInstance().GetConfigInt(FSConfigAdapter.IntKey.CORE_APP_STATUS,
                out int coreAppStatus);
            FSLogger.DebugC("coreAppStatus: %d1", coreAppStatus);
            if (coreAppStatus == 0)
            {
                GenerateTvServiceAudioLanguageData();
            }
            else
            {
                GenerateCoreAppAudioLanguageData();
            }
        }

        private void GenerateTvServiceAudioLanguageData()
        {
            // Uses the current sound profile and its service id for both the service data query
            // and the AV control query. The method returns early with an empty dictionary when the
            // service reports no audio tracks.
            Profile profile = CompSettingCommon.CurrentSoundProfie();
            ulong serviceId = CompSettingCommon.CurrentServiceId(profile);
            uint audioLanguageSize = 0;
            using (IServiceDataAux serviceDataAux = TVServiceAPI.Instance().CreateServiceDataAux(profile, 0))
            {
                serviceDataAux.SizeOfAudio(serviceId, ref audioLanguageSize);
                FSLogger.DebugC("audioLanguageSize: %d1", audioLanguageSize);
                if (audioLanguageSize == 0)
                {
                    return;
                }

                using (IAVControl aVControlService = TVServiceAPI.Instance().CreateAVControl(profile, 0))
                {
                    LanguageCode currentLanguageCode = LanguageCode.LANGUAGE_CODE_UNKNOWN;
                    int currentLanguageIndex = 0;
                    // Reads the index of the track that is playing now, which becomes currentIndex
                    // in the loop below.
                    aVControlService.GetCurrentAudioInfo(ref currentLanguageCode, ref currentLanguageIndex);
                    FSLogger.DebugC("languageCode: %s1, /languageIndex: %d1", FSLogger.GetEnumName(currentLanguageCode), currentLanguageIndex);

                    int elementIndex = 0;
                    for (uint audioIndex = 0; audioIndex < audioLanguageSize; audioIndex++)
                    {
                        // currentIndex changes only when the reported index falls inside
                        // 0..size-1. For example, with 2 tracks and a reported index of 5, it
                        // stays 0.
                        if (currentLanguageIndex == audioIndex)
                        {
                            currentIndex = currentLanguageIndex;
                        }

                        AudioInformation audioInfo = new AudioInformation();
                        serviceDataAux.GetAudio(serviceId, audioIndex, audioInfo);
                        FSLogger.InfoC("languageCode: %s1", FSLogger.GetEnumName(audioInfo.multiSound));
                        FSLogger.InfoC("audioName: %s1", audioInfo.audioName);
                        FSLogger.InfoC("descriptor: %s1", audioInfo.apdPresentationName);
                        FSLogger.InfoC("decodeType: %s1", FSLogger.GetEnumName(audioInfo.decodeType));

                        AudioLanguageElement.AudioLanguageElementData elementData = new AudioLanguageElement.AudioLanguageElementData();
                        elementData.index = elementIndex;
                        elementData.languageCode = audioInfo.multiSound;
                        // A language name is set only when the track provides a non-empty name;
                        // otherwise that field is left unset.
                        if (!string.IsNullOrEmpty(audioInfo.audioName))
                        {
                            elementData.languageName = audioInfo.audioName;
                        }

                        elementData.descriptor = audioInfo.apdPresentationName;
                        elementData.formatName = TvServiceEncodeText(audioInfo.decodeType);
                        // The suffixes are added only when the ATSC flag is off. For example, an
                        // AC3 track marked as audio description and dialogue enhancement shows the
                        // AC3 text followed by "(AD)(DE)".
                        if (!CompSettingCommon.FlagATSC())
                        {
                            if (audioInfo.IsAudioDescription())
                            {
                                elementData.formatName += "(AD)";
                            }

                            if (audioInfo.IsSpokenSubtitles())
                            {
                                elementData.formatName += "(SpS)";
                            }

                            if (audioInfo.IsDialogueEnhancement())
                            {
                                elementData.formatName += "(DE)";
                            }
                        }

                        Element languageElement = new AudioLanguageElement(this, elementData, settingEnable);
                        // elementIndex grows by one on every pass, so each key equals its
                        // audioIndex. That is the same index ToggleAudioLang later passes to
                        // SetCurrentAudioByIndex.
                        audioLangData.Add(elementIndex++, languageElement);
                    }
                }
            }
        }

        /// <summary>
        /// Builds elements from the core app's audio list. The list size and each entry come from
        /// ServiceElementData, and the current index comes from the CORE_APP_AUDIO_LANGUAGE_INDEX
        /// config. Each numeric language code is converted to a LanguageCode through
        /// MultipleString.MultipleSound.
        /// </summary>
        private void GenerateCoreAppAudioLanguageData()
        {
            int elementIndex = 0;
            int sizeOfAudioLanguage = ServiceElementData.GetSizeOfAudioLanguageList();
            FSLogger.DebugC("sizeOfAudioLanguage: %d1", sizeOfAudioLanguage);
            FSConfigAdapter.GetInstance().GetConfigInt(FSConfigAdapter.IntKey.CORE_APP_AUDIO_LANGUAGE_INDEX,
                out int currentAudioLanguageIndex);
            FSLogger.DebugC("currentAudioLanguageIndex: %d1", currentAudioLanguageIndex);
            for (int languageIndex = 0; languageIndex < sizeOfAudioLanguage; languageIndex++)
            {
                // As in the TV service path, an index outside the list leaves currentIndex at 0.
                if (currentAudioLanguageIndex == languageIndex)
                {
                    currentIndex = languageIndex;
                }

                int audioLanguageCode = ServiceElementData.GetAudioLanguageCode(languageIndex);
                LanguageCode languageCode = MultipleString.MultipleSound((uint)audioLanguageCode);
                FSLogger.DebugC("audioLanguageCode: %d1 /languageCode: %s1", FSLogger.GetEnumName(languageCode), audioLanguageCode);

                AudioLanguageElement.AudioLanguageElementData elementData = new AudioLanguageElement.AudioLanguageElementData();
                elementData.index = elementIndex;
                elementData.languageCode = languageCode;
                elementData.formatName = CoreAppServiceEncodeText(ServiceElementData.GetAudioEncodingType(languageIndex));
                Element languageElement = new AudioLanguageElement(this, elementData, settingEnable);
                audioLangData.Add(elementIndex++, languageElement);
            }
        }

        private void ToggleAudioLang()
        {
            // Wraps to the start after the last element; for example, with 3 elements, index 2
            // becomes 0. With a single element the index stays 0.
            currentIndex = (currentIndex + 1) % audioLangData.Count;
            FSLogger.DebugC("currentIndex: %d1", currentIndex);
            // The source is read again at toggle time, and the new index is written to the TV
            // service AV control when the status is 0, or to the core app config otherwise.
            FSConfigAdapter.GetInstance().GetConfigInt(FSConfigAdapter.IntKey.CORE_APP_STATUS,
                out int coreAppStatus);
            FSLogger.DebugC("coreAppStatus: %d1", coreAppStatus);
            if (coreAppStatus == 0)
            {
                using (IAVControl aVControlService = TVServiceAPI.Instance().CreateAVControl(CompSettingCommon.CurrentSoundProfie(), 0))
                {
                    aVControlService.SetCurrentAudioByIndex(currentIndex);
                }
            }
            else
            {
                FSConfigAdapter.GetInstance().SetConfigInt(FSConfigAdapter.IntKey.CORE_APP_AUDIO_LANGUAGE_INDEX,
                    currentIndex);
            }
        }

        /// <summary>
        /// Maps a TV service encode type to its display text; an unlisted type is logged and shown
        /// with the UNKNOWN text.
        /// </summary>
        private string TvServiceEncodeText(AudioEncodeType code)
        {
            switch (code)
            {
                case AudioEncodeType.AUDIO_ENCODE_TYPE_MPEG:
                    return ResourceAudioLang.Text(ResourceAudioLang.TextType.MPEG);
                case AudioEncodeType.AUDIO_ENCODE_TYPE_AC3:
                    return ResourceAudioLang.Text(ResourceAudioLang.TextType.AC3);
                case AudioEncodeType.AUDIO_ENCODE_TYPE_AAC:
                    return ResourceAudioLang.Text(ResourceAudioLang.TextType.AAC);
                case AudioEncodeType.AUDIO_ENCODE_TYPE_HE_AAC:
                    return ResourceAudioLang.Text(ResourceAudioLang.TextType.HE_AAC);
                case AudioEncodeType.AUDIO_ENCODE_TYPE_E_AC3:
                    return ResourceAudioLang.Text(ResourceAudioLang.TextType.E_AC3);
                case AudioEncodeType.AUDIO_ENCODE_TYPE_DTS:
                    return ResourceAudioLang.Text(ResourceAudioLang.TextType.DTS);
                case AudioEncodeType.AUDIO_ENCODE_TYPE_DTS_HD:
                    return ResourceAudioLang.Text(ResourceAudioLang.TextType.DTS_HD);
                case AudioEncodeType.AUDIO_ENCODE_TYPE_DTS_EXPRESS:
                    return ResourceAudioLang.Text(ResourceAudioLang.TextType.DTS_EXPRESS);
                case AudioEncodeType.AUDIO_ENCODE_TYPE_TRUEHD:
                    return ResourceAudioLang.Text(ResourceAudioLang.TextType.TRUEHD);
                case AudioEncodeType.AUDIO_ENCODE_TYPE_AC4:
                    return ResourceAudioLang.Text(ResourceAudioLang.TextType.AC4);
                case AudioEncodeType.AUDIO_ENCODE_TYPE_MPEG_H:
                    return ResourceAudioLang.Text(ResourceAudioLang.TextType.MPEG_H);
                case AudioEncodeType.AUDIO_ENCODE_TYPE_MP3:
                    return ResourceAudioLang.Text(ResourceAudioLang.TextType.MP3);
                case AudioEncodeType.AUDIO_ENCODE_TYPE_WMA:
                    return ResourceAudioLang.Text(ResourceAudioLang.TextType.WMA);
                case AudioEncodeType.AUDIO_ENCODE_TYPE_WMA_PRO:
                    return ResourceAudioLang.Text(ResourceAudioLang.TextType.WMA_PRO);
                case AudioEncodeType.AUDIO_ENCODE_TYPE_WMA_LOSSLESS:
                    return ResourceAudioLang.Text(ResourceAudioLang.TextType.WMA_LOSSLESS);
                case AudioEncodeType.AUDIO_ENCODE_TYPE_OGG_VORBIS:
                    return ResourceAudioLang.Text(ResourceAudioLang.TextType.OGG_VORBIS);
                case AudioEncodeType.AUDIO_ENCODE_TYPE_FLAC:
                    return ResourceAudioLang.Text(ResourceAudioLang.TextType.FLAC);
                case AudioEncodeType.AUDIO_ENCODE_TYPE_ALAC:
                    return ResourceAudioLang.Text(ResourceAudioLang.TextType.ALAC);
                case AudioEncodeType.AUDIO_ENCODE_TYPE_AMR_NB:
                    return ResourceAudioLang.Text(ResourceAudioLang.TextType.AMR_NB);
                case AudioEncodeType.AUDIO_ENCODE_TYPE_AMR_WB:
                    return ResourceAudioLang.Text(ResourceAudioLang.TextType.AMR_WB);
                case AudioEncodeType.AUDIO_ENCODE_TYPE_G711:
                    return ResourceAudioLang.Text(ResourceAudioLang.TextType.G711);
                case AudioEncodeType.AUDIO_ENCODE_TYPE_G723:
                    return ResourceAudioLang.Text(ResourceAudioLang.TextType.G723);
                case AudioEncodeType.AUDIO_ENCODE_TYPE_G726:
                    return ResourceAudioLang.Text(ResourceAudioLang.TextType.G726);
                case AudioEncodeType.AUDIO_ENCODE_TYPE_G729:
                    return ResourceAudioLang.Text(ResourceAudioLang.TextType.G729);
                case AudioEncodeType.AUDIO_ENCODE_TYPE_ADPCM:
                    return ResourceAudioLang.Text(ResourceAudioLang.TextType.ADPCM);
                case AudioEncodeType.AUDIO_ENCODE_TYPE_OPUS:
                    return ResourceAudioLang.Text(ResourceAudioLang.TextType.OPUS);
                case AudioEncodeType.AUDIO_ENCODE_TYPE_DRA:
                    return ResourceAudioLang.Text(ResourceAudioLang.TextType.DRA);
                case AudioEncodeType.AUDIO_ENCODE_TYPE_PCM:
                    return ResourceAudioLang.Text(ResourceAudioLang.TextType.PCM);
                default:
                    FSLogger.ErrorC("Wrong encode type: %s1", FSLogger.GetEnumName(code));
                    return ResourceAudioLang.Text(ResourceAudioLang.TextType.UNKNOWN);
            }
        }

        /// <summary>
        /// Maps the four core app encoding types to display text; any other type is logged and
        /// shown with the AC3 text.
        /// </summary>
        private string CoreAppServiceEncodeText(AudioEncodingType type)
        {
            FSLogger.ErrorC("type: %s1", FSLogger.GetEnumName(type));
            switch (type)
            {
                case AudioEncodingType.AC3:
                    return ResourceAudioLang.Text(ResourceAudioLang.TextType.AC3);
                case AudioEncodingType.MPEG:
                    return ResourceAudioLang.Text(ResourceAudioLang.TextType.MPEG);
                case AudioEncodingType.AAC:
                    return ResourceAudioLang.Text(ResourceAudioLang.TextType.AAC);
                case AudioEncodingType.HEAAC:
                    return ResourceAudioLang.Text(ResourceAudioLang.TextType.HE_AAC);
                default:
                    FSLogger.ErrorC("Wrong index: %s1", FSLogger.GetEnumName(type));
                    return ResourceAudioLang.Text(ResourceAudioLang.TextType.AC3);
            }
        }

        /// <summary>
        /// Asks the checker to re-evaluate both menus before reading their cached flags, unlike
        /// OnChange(string, bool), which reads the cache as it is.
        /// </summary>
        public override void UpdateEnable()
        {
            Singleton<CompSettingEnableChecker>.GetInstance().UpdateMenuEnable(CompSettingEnableChecker.AUDIO_LANGUAGE_DVB_MENU_ID);
            Singleton<CompSettingEnableChecker>.GetInstance().UpdateMenuEnable(CompSettingEnableChecker.AUDIO_LANGUAGE_ISDB_MENU_ID);
            UpdateEnableStatus();
        }

        /// <summary>
        /// Called by the enable checker for either registered menu id; the key and value are only
        /// logged, and both cached flags are read again.
        /// </summary>
        public void OnChange(string key, bool changedValue)
        {
            FSLogger.DebugC("key: %s1, changedValue: %s2", key, changedValue ? "T" : "F");
            UpdateEnableStatus();
        }

        private void UpdateEnableStatus()
        {
            Singleton<CompSettingEnableChecker>.GetInstance().FlagMenuEnableCache(CompSettingEnableChecker.AUDIO_LANGUAGE_DVB_MENU_ID, out bool dvbMenuEnable );
            Singleton<CompSettingEnableChecker>.GetInstance().FlagMenuEnableCache(CompSettingEnableChecker.AUDIO_LANGUAGE_ISDB_MENU_ID, out bool isdbMenuEnable);
            // Enabled only when both the DVB and the ISDB menu flags are true; if either one is
            // false, the component is disabled.
            bool flagEnable = dvbMenuEnable && isdbMenuEnable;
            FSLogger.DebugC("flagEnable: %s1, dvbMenuEnable: %s2, isdbMenuEnable: %s3", flagEnable? "T": "F", dvbMenuEnable ? "T" : "F", isdbMenuEnable ? "T" : "F");
            SetEnableStatus(flagEnable);
        }
    }
}
