/*
 * Provides the quick-settings subtitle item, which steps through an "off" entry and then one entry
 * per available subtitle language each time it is selected. GenerateElements fills an index-keyed
 * dictionary with the off element at 0, then adds languages from TV service hybrid subtitle data
 * or from the core app service element list, depending on CORE_APP_STATUS. It copies them into
 * Elements and picks CurrentElement from the stored selection. ToggleSubtitle moves to the next
 * slot and writes the choice back to config. Config, TVS signal and enable callbacks rebuild the
 * list or refresh the enable state, and the listeners are registered in two groups tied to focus
 * and to the component lifetime.
 */
using System;
using System.Collections.Generic;
using Tizen.TV.Broadcast.TVService;
using Tizen.TV.Broadcast.TVService.API.Interface;
using Tizen.TV.Broadcast.TVService.Types;
using Tizen.TV.Broadcast.TVService.Utils;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core;
using Component = Tizen.TV.Service.CoBA.Core.Component;
using Tizen.TV.Service.CoBA.Core.Manager;
using Tizen.TV.Service.ServiceElementData;
using static Tizen.TV.Service.CoBA.Common.FSConfigAdapter;

namespace Tizen.Tv.App.CoBA.Components.Setting
{
    public sealed class CompSettingSubtitle : CompSettingAcceleratorBase, IConfigIntListener, IEnableListener, ITvsSignalListener
    {
        /// <summary>
        /// Passed to the base constructor as the class identifier and returned through
        /// Alloc-created instances.
        /// </summary>
        public static readonly string CLASS_ID = "s/setting.layer.subtitle";

        /// <summary>
        /// Position in Elements of the shown entry, where 0 is the off element. It is reset to 0 on
        /// every rebuild and moved only when a generated entry matches the stored selection.
        /// </summary>
        private int currentIndex = 0;

        /// <summary>
        /// Keys are consecutive from 0, so GenerateElements can copy entries into Elements by key
        /// in order.
        /// </summary>
        private Dictionary<int, Element> subtitleData = new Dictionary<int, Element>();

        public CompSettingSubtitle(Component parent, string instanceId) : base(parent, CLASS_ID, instanceId)
        {
            // With the cache in use, the list is built later, through UpdateByOnShow, UpdateVisble
            // and UpdateAllElements.
            if (!useCache)
            {
                GenerateElements();
            }
        }

        ~CompSettingSubtitle()
        {
        }

        public override void OnExit()
        {
            base.OnExit();
            // The focus-dependent listener group is dropped in every case; the lifetime group is
            // dropped only when useCache is false.
            UnregisterUpdateHandler(true);
            if (!useCache)
            {
                UnregisterUpdateHandler();
            }
        }

        public static Component Alloc(Component parent, string instanceId)
        {
            return new CompSettingSubtitle(parent, instanceId);
        }

        /// <summary>
        /// Recomputes visibility. When the item is visible the list is rebuilt; when it has just
        /// turned hidden, UpdateItem refreshes the item once, and an unchanged hidden state does
        /// nothing.
        /// </summary>
        private void UpdateVisble()
        {
            bool visible = Visible;
            SetVisible();
            FSLogger.DebugC("CompSettingSubtitle previousVisible: %s1, Visible: %s2", s1: visible ? "T" : "F", s2: Visible ? "T" : "F");
            if (Visible)
            {
                UpdateAllElements();
            }
            else
            {
                if (visible != Visible)
                {
                    UpdateItem();
                }
            }
        }

        public override void Run(int syncCount = 0)
        {
            base.Run(syncCount);
            if (!useCache)
            {
                RegisterUpdateHandler();
            }
        }

        public override bool WantToMaintainLastFocus()
        {
            // Last focus is kept only when the menu return type check matches
            // "accessibility-shortcuts".
            return CheckMenuReturnType("accessibility-shortcuts");
        }

        public override string VoiceSelectCommandSid()
        {
            return "COM_SID_SUBTITLE";
        }

        public override void OnUnfocused(Element element)
        {
            base.OnUnfocused(element);
            // While unfocused, the subtitle config keys are watched so that changes made elsewhere
            // rebuild the list. OnFocused removes them again, so the writes ToggleSubtitle makes
            // while focused do not come back through OnChange as a rebuild.
            RegisterUpdateHandler(true);
        }

        public override void OnFocused(Element element)
        {
            base.OnFocused(element);
            if (!useCache)
            {
                UnregisterUpdateHandler(true);
            }
        }

        public override void OnSelected(Element element)
        {
            base.OnSelected(element);

            // When disable information is shown, the selection changes nothing.
            if (SubtitleCommon.ShowDisableInfomation())
            {
                return;
            }

            // With the cache in use, the list may not have been generated yet, so nothing is
            // toggled.
            if (useCache)
            {
                return;
            }

            // The new slot is written to config first, then UpdateItem redraws the item, and only
            // then is the selection reported to KPIManager.
            ToggleSubtitle();
            UpdateItem();
            KPIManager.SendSelect(this);
        }

        public override string AcceleratorInfo()
        {
            // A stored support value of 0 reports "SB_Off"; any other value reports "SB_On".
            FSConfigAdapter.GetInstance().GetConfigInt(IntKey.SETTING_SUBTITLE_SUPPORT, out int subtitleMode);
            if (subtitleMode == 0)
            {
                return "SB_Off";
            }
            return "SB_On";
        }

        public override bool DefaultVisible()
        {
            SetVisible();
            return Visible;
        }

        /// <summary>
        /// The item is hidden outside quick settings. Inside them, it is shown only when the
        /// caption checker reports Subtitle or All.
        /// </summary>
        public override void SetVisible()
        {
            if (!CompSettingCommon.IsQuickSetting())
            {
                Visible = false;
                FSLogger.DebugC("Subtitle Visible false because of IsQuickSetting is false");
                return;
            }

            CompSettingVisibleChecker.SubtitleCaption caption = CompSettingVisibleChecker.GetInstance().VisibilitySubtitleCaption();
            FSLogger.DebugC("ESubtitleCaption: %s1", s1: FSLogger.GetEnumName(caption));

            if (caption == CompSettingVisibleChecker.SubtitleCaption.Subtitle || caption == CompSettingVisibleChecker.SubtitleCaption.All)
            {
                Visible = true;
            }
            else
            {
                Visible = false;
            }
        }

        /// <summary>
        /// The flag picks the group: true covers the subtitle keys watched only while unfocused,
        /// and false covers the language list, the OSD signal and the enable checker.
        /// </summary>
        private void RegisterUpdateHandler(bool unfoucsUpdate = false)
        {
            if (unfoucsUpdate)
            {
                FSConfigAdapter.GetInstance().RegisterConfigIntChanged(IntKey.SETTING_SUBTITLE_SELECT_HYBRID, this);
                FSConfigAdapter.GetInstance().RegisterConfigIntChanged(IntKey.SETTING_SUBTITLE_MODE_TYPE, this);
                FSConfigAdapter.GetInstance().RegisterConfigIntChanged(IntKey.SETTING_SUBTITLE_SUPPORT, this);
            }
            else
            {
                FSConfigAdapter.GetInstance().RegisterConfigIntChanged(IntKey.BROADCAST_SUBTITLE_LANGUAGE_LIST_UPDATE, this);
                Singleton<TVSSignalSubscriber>.GetInstance().Subscribe(SignalType.TVS_SGN_DATA_OSD_SETTING_UPDATE, this);
                Singleton<CompSettingEnableChecker>.GetInstance().RegisterEnableChanged(CompSettingEnableChecker.SUBTITLE_MENU_ID, this);
                // Syncs the enable state right away, because enable callbacks only report later
                // changes.
                UpdateEnable();
            }
        }

        private void UnregisterUpdateHandler(bool unfoucsUpdate = false)
        {
            if (unfoucsUpdate)
            {
                FSConfigAdapter.GetInstance().UnregisterConfigIntChanged(IntKey.SETTING_SUBTITLE_SELECT_HYBRID, this);
                FSConfigAdapter.GetInstance().UnregisterConfigIntChanged(IntKey.SETTING_SUBTITLE_MODE_TYPE, this);
                FSConfigAdapter.GetInstance().UnregisterConfigIntChanged(IntKey.SETTING_SUBTITLE_SUPPORT, this);
            }
            else
            {
                FSConfigAdapter.GetInstance().UnregisterConfigIntChanged(IntKey.BROADCAST_SUBTITLE_LANGUAGE_LIST_UPDATE, this);
                Singleton<TVSSignalSubscriber>.GetInstance().Unsubscribe(SignalType.TVS_SGN_DATA_OSD_SETTING_UPDATE, this);
                Singleton<CompSettingEnableChecker>.GetInstance().UnregisterEnableChanged(CompSettingEnableChecker.SUBTITLE_MENU_ID, this);
            }
        }

        public void OnTvsSignalReceived(SignalType signal)
        {
            FSLogger.DebugC("OnTvsSignalReceived signal: %s1", s1: FSLogger.GetEnumName(signal));
            // Only the OSD setting update signal causes a rebuild; any other signal is logged and
            // ignored.
            if (signal != SignalType.TVS_SGN_DATA_OSD_SETTING_UPDATE)
            {
                return;
            }

            UpdateAllElements();
        }

        /// <summary>
        /// Every watched int key causes a full rebuild, whatever the key or the new value.
        /// </summary>
        public void OnChange(IntKey key, int changedValue)
        {
            FSLogger.DebugC("CompSettingSubtitle key: %s1 /changedValue: %d1", s1: FSLogger.GetEnumName(key), d1: changedValue);
            UpdateAllElements();
        }

        private void UpdateAllElements()
        {
            FSLogger.DebugC("CompSettingSubtitle UpdateAllElements");
            // In standby, or when quick settings are not shown, the update is skipped and the old
            // list stays until the next trigger.
            if (IsStandByMode())
            {
                FSLogger.DebugC("CompSettingSubtitle Skip update stand by powerstate");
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
        /// Example: with three languages, the off element sits at 0 and the languages at 1 to 3. A
        /// stored selection of 1 gives currentIndex 2. If SETTING_SUBTITLE_SUPPORT is 0,
        /// currentIndex is forced back to 0 whatever the stored selection is.
        /// </summary>
        private void GenerateElements()
        {
            InitilaizeSubtitleData();
            int startIndex = 0;

            // The off element is added first so that slot 0 always means subtitles off, which
            // ToggleSubtitle relies on.
            Element element = new SubtitleOffElement(this, settingEnable);
            subtitleData.Add(startIndex++, element);

            // If no stored index matches, currentIndex keeps the 0 set by the reset, so
            // CurrentElement becomes the off element.
            GenerateSubtitleData(startIndex);

            Elements = new Element[subtitleData.Count];
            for (int i = 0; i < subtitleData.Count; i++)
            {
                Elements[i] = subtitleData[i];
            }

            FSConfigAdapter.GetInstance().GetConfigInt(IntKey.SETTING_SUBTITLE_SUPPORT, out int subtitleMode);
            if (subtitleMode == 0)
            {
                currentIndex = 0;
            }
            FSLogger.DebugC("Set Current Index as: %d1, Elements Size is: %d2", d1: currentIndex, d2: subtitleData.Count);
            CurrentElement = Elements[currentIndex];
        }

        private void InitilaizeSubtitleData()
        {
            currentIndex = 0;
            subtitleData.Clear();
        }

        private void GenerateSubtitleData(int startIndex)
        {
            // A status of 0 uses the TV service hybrid list; any other value uses the core app
            // list.
            FSConfigAdapter.GetInstance().GetConfigInt(IntKey.CORE_APP_STATUS, out int coreAppStatus);
            FSLogger.DebugC("coreAppStatus: %d1", d1: coreAppStatus);
            if (coreAppStatus == 0)
            {
                GenerateTvServiceSubtitleData(startIndex);
            }
            else
            {
                GenerateCoreAppSubtitleData(startIndex);
            }
        }

        private void GenerateTvServiceSubtitleData(int startIndex)
        {
            var index = startIndex;

            // The stored value is a position in the hybrid list. The loop compares it with the
            // unsigned loop index, so a negative stored value matches no entry.
            FSConfigAdapter.GetInstance().GetConfigInt(IntKey.SETTING_SUBTITLE_SELECT_HYBRID, out int currentSubtitleIndex);
            FSLogger.DebugC("currentSubtitleIndex: %d1, startIndex: %d2", d1: currentSubtitleIndex, d2: startIndex);

            // The mode is read only for logging here; each entry takes its mode from its own
            // hybrid data.
            FSConfigAdapter.GetInstance().GetConfigInt(IntKey.SETTING_SUBTITLE_MODE_TYPE, out int currentMode);
            FSLogger.DebugC("currentMode: %d1", d1: currentMode);

            // Failures are logged, and entries added before the failure stay in the list.
            try
            {
                using (var serviceDataAux = TVServiceAPI.Instance().CreateServiceDataAux(Profile.DVB, 0))
                {
                    // If the lookup fails, service ID 0 is queried.
                    var serviceId = CurrentServiceId();
                    uint subtilteSize = 0;
                    serviceDataAux.SizeOfHybridSBT(serviceId, ref subtilteSize);
                    FSLogger.DebugC("subtilteSize: %d1", d1: subtilteSize);

                    for (uint i = 0; i < subtilteSize; i++)
                    {
                        var languageCode = LanguageCode.Invalid;
                        HybridSBT hybridSBT = new HybridSBT();
                        serviceDataAux.GetHybridSBT(serviceId, i, ref languageCode, hybridSBT);

                        FSLogger.DebugC("hybridSBT.index: %d1", d1: i);
                        FSLogger.DebugC("hybridSBT.language: %s1", s1: FSLogger.GetEnumName(hybridSBT.language));
                        FSLogger.DebugC("hybridSBT.sbtMode: %s1", s1: FSLogger.GetEnumName(hybridSBT.sbtMode));
                        FSLogger.DebugC("languageCode: %s1", s1: FSLogger.GetEnumName(languageCode));

                        // Example: with startIndex 1 and a stored position of 2, the third hybrid
                        // entry sits in slot 3, so currentIndex becomes 3.
                        if (i == currentSubtitleIndex)
                        {
                            currentIndex = startIndex + (int)i;
                            FSLogger.DebugC("currentIndex: %d1, startIndex: %d2, i: %d3", d1: currentIndex, d2: startIndex, d3: i);
                        }

                        SubtitleMultiLanguageElement.SubtitleElementData elementData = new SubtitleMultiLanguageElement.SubtitleElementData();
                        // The position in the hybrid list is kept on the element so ToggleSubtitle
                        // can write it back and pass it to the TV service.
                        elementData.index = (int)i;
                        elementData.languageCode = (int)languageCode;
                        elementData.subtitleName = CompSettingCommon.LanguageCodeText(languageCode);
                        elementData.subtitleMode = (int)hybridSBT.sbtMode;

                        Element element = new SubtitleMultiLanguageElement(this, elementData, settingEnable);
                        subtitleData.Add(index++, element);
                    }
                }
            }
            catch (Exception e)
            {
                FSLogger.Exception(e);
            }
        }

        /// <summary>
        /// Reads the service ID from the current DVB service data, which is disposed after use. On
        /// an exception it logs the message and returns 0.
        /// </summary>
        private ulong CurrentServiceId()
        {
            ulong currentServiceId = 0;
            try
            {
                using (ServiceData sd = Singleton<TVServiceManager>.GetInstance().GetCurrentServiceData(Profile.DVB))
                {
                    currentServiceId = sd.GetServiceId();
                }
            }
            catch (Exception e)
            {
                FSLogger.ErrorC("Can't get service ID from TVService %s1", s1: e.Message);
            }

            FSLogger.DebugC("currentServiceId: %d1", d1: (long)currentServiceId);
            return currentServiceId;
        }

        /// <summary>
        /// Builds entries from the core app list. The stored SETTING_SUBTITLE_SELECT position is
        /// matched against the list index, so the matching entry lands at startIndex plus that
        /// position.
        /// </summary>
        private void GenerateCoreAppSubtitleData(int startIndex)
        {
            var index = startIndex;

            var sizeOfSubtilte = ServiceElementData.GetSizeOfSubtitleLanguageList();
            FSLogger.DebugC("sizeOfSubtilte: %d1", d1: sizeOfSubtilte);

            FSConfigAdapter.GetInstance().GetConfigInt(IntKey.SETTING_SUBTITLE_SELECT, out int currentSubtitleIndex);
            FSLogger.DebugC("currentSubtitleIndex: %d1", d1: currentSubtitleIndex);

            for (var i = 0; i < sizeOfSubtilte; i++)
            {
                if (currentSubtitleIndex == i)
                {
                    currentIndex = startIndex + i;
                }

                int subtitleLanguageCode = ServiceElementData.GetSubtitleLanguageCode(i);
                // The stored numeric code is converted to a LanguageCode before the display name
                // is looked up.
                var languageCode = MultipleString.MultipleSound((uint)subtitleLanguageCode);
                FSLogger.DebugC("subtitleLanguageCode: %d1 /languageCode: %s1", d1: subtitleLanguageCode, s1: FSLogger.GetEnumName(languageCode));

                SubtitleMultiLanguageElement.SubtitleElementData elementData = new SubtitleMultiLanguageElement.SubtitleElementData();
                elementData.index = i;
                elementData.languageCode = (int)languageCode;
                elementData.subtitleName = CompSettingCommon.LanguageCodeText(languageCode);
                elementData.subtitleMode = (int)ServiceElementData.GetSubtitleModeType(i);

                Element element = new SubtitleMultiLanguageElement(this, elementData, settingEnable);
                subtitleData.Add(index++, element);
            }
        }

        /// <summary>
        /// Moves to the next slot with wrap-around. Example with Count 4: slot 3 goes to 0 and
        /// turns support off, and slot 0 goes to 1 and turns it on. With only the off element
        /// (Count 1), the index stays 0.
        /// </summary>
        private void ToggleSubtitle()
        {
            var preIndex = currentIndex;

            currentIndex = (currentIndex + 1) % subtitleData.Count;
            CurrentElement = Elements[currentIndex];

            if (currentIndex == 0)
            {
                FSConfigAdapter.GetInstance().SetConfigInt(IntKey.SETTING_SUBTITLE_SUPPORT, 0);
            }
            else
            {
                // Support is written as 1 only when leaving the off slot, so moving between
                // languages does not write it again.
                if (preIndex == 0 && currentIndex != 0)
                {
                    FSConfigAdapter.GetInstance().SetConfigInt(IntKey.SETTING_SUBTITLE_SUPPORT, 1);
                }

                FSConfigAdapter.GetInstance().GetConfigInt(IntKey.CORE_APP_STATUS, out int coreAppStatus);
                FSLogger.DebugC("coreAppStatus: coreAppStatus");
                // A status of 1 stores the core app position, which is currentIndex minus 1
                // because the off element takes slot 0. Any other value stores the element's
                // hybrid position and applies it to the TV service.
                if (coreAppStatus == 1)
                {
                    FSLogger.DebugC("CurrentSbtLanguage: %d1", d1: currentIndex - 1);
                    FSConfigAdapter.GetInstance().SetConfigInt(IntKey.SETTING_SUBTITLE_SELECT, currentIndex - 1);
                }
                else
                {
                    // The cast holds because every slot other than 0 comes from the generators as
                    // a SubtitleMultiLanguageElement.
                    SubtitleMultiLanguageElement tempElement = (SubtitleMultiLanguageElement)CurrentElement;
                    int sbtLanguageIndex = tempElement.elementData.index;
                    FSLogger.DebugC("SubtitleLanguage: %d1", d1: sbtLanguageIndex);

                    FSConfigAdapter.GetInstance().SetConfigInt(IntKey.SETTING_SUBTITLE_SELECT_HYBRID, sbtLanguageIndex);
                    TvsSetLanguageIndex(sbtLanguageIndex);
                }
                FSLogger.DebugC("SubtitleMode: %d1", d1: ((SubtitleMultiLanguageElement)CurrentElement).elementData.subtitleMode);
                // The mode of the chosen entry is stored on every move to a language slot.
                FSConfigAdapter.GetInstance().SetConfigInt(IntKey.SETTING_SUBTITLE_MODE_TYPE, ((SubtitleMultiLanguageElement)CurrentElement).elementData.subtitleMode);
            }
        }

        /// <summary>
        /// Applies the hybrid subtitle position to the TV service data control unless the TVS
        /// pipeline has terminated. A result above 0 is logged as success, anything else as a
        /// failure, and exceptions are logged.
        /// </summary>
        private void TvsSetLanguageIndex(int index)
        {
            if (IsTVSPipelineTerminated())
            {
                return;
            }

            try
            {
                using (var datacontrol = TVServiceAPI.Instance().CreateDataControl(Profile.DVB, 0))
                {
                    if (datacontrol.SetCurrentHybridSBT((uint)index) > 0)
                    {
                        FSLogger.DebugC("SetCurrentHybridSBT success");
                    }
                    else
                    {
                        FSLogger.ErrorC("SetCurrentHybridSBT failed");
                    }
                }
            }
            catch (Exception e)
            {
                FSLogger.Exception(e);
            }
        }

        private bool IsTVSPipelineTerminated()
        {
            // Returns false when IsTvsTerminated does not set the flag, because it starts as
            // false.
            IServiceUtility serviceUtility = TVServiceAPI.Instance().CreateServiceUtility();
            bool isTvsTerminated = false;
            serviceUtility.IsTvsTerminated(ref isTvsTerminated);
            FSLogger.DebugC("IsTvsTerminated: %s1", s1: isTvsTerminated ? "T" : "F");
            return isTvsTerminated;
        }

        /// <summary>
        /// Asks the checker to recompute the subtitle menu state, then reads the cached flag and
        /// applies it.
        /// </summary>
        public override void UpdateEnable()
        {
            Singleton<CompSettingEnableChecker>.GetInstance().UpdateMenuEnable(CompSettingEnableChecker.SUBTITLE_MENU_ID);
            Singleton<CompSettingEnableChecker>.GetInstance().FlagMenuEnableCache(CompSettingEnableChecker.SUBTITLE_MENU_ID, out bool enable);
            SetEnableStatus(enable);
        }

        /// <summary>
        /// Enable-checker callback: the pushed value is applied directly, without asking the
        /// checker again.
        /// </summary>
        public void OnChange(string key, bool changedValue)
        {
            FSLogger.Debug($"key: {key}, changedValue: {changedValue}");
            SetEnableStatus(changedValue);
        }

        /// <summary>
        /// With the cache in use, the lifetime listeners are registered here instead of in Run, and
        /// useCache is then cleared. Later calls to Run, OnSelected, OnFocused and OnExit therefore
        /// follow the non-cache path.
        /// </summary>
        public override void UpdateByOnShow()
        {
            if (useCache)
            {
                RegisterUpdateHandler();
            }
            // Visibility is recomputed, and a visible item rebuilds its list before the base show
            // update runs.
            UpdateVisble();
            useCache = false;
            base.UpdateByOnShow();
        }
    }
}
