/*
 * Builds and maintains a quick-setting item that cycles through sound modes, reading them from the
 * TV audio daemon (Avocd) or from the external speaker bridge, depending on the current output
 * route. GenerateData fills soundModeData from the supported-mode tables and hardware checks.
 * GenerateElements then snapshots that data into copySoundModeData and Elements and marks the
 * active mode, and ToggleSoundMode steps currentIndex through the snapshot and writes the chosen
 * mode back. Config, signal, route, Avocd and vconf notifications all lead to UpdateAllElements,
 * which uses a timer to throttle rebuilds. Shared state is guarded by autoLock, and useCache
 * decides whether registration and the first build happen in the constructor and Run, or on show.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Tizen.TV.Service.CoBA.Core;
using Tizen.TV.Service.CoBA.Core.Manager;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.System.Avoc;
using static Tizen.TV.System.Avoc.LibavocEnum;
using AvocError = Tizen.TV.System.Avoc.LibavocEnum.AvocErrore;
using ssc = Tizen.TV.Connectivity.ExternalSpeaker;

using Avocd = Tizen.TV.System.Avoc.Avocd;
using Vconf = Tizen.TV.System.Vconf;
using SystemInfo = Tizen.TV.System.Config.system_info;
using BPILibrary = Tizen.TV.Service.CoBA.BPI.Library;
using Runtime = System.Runtime.InteropServices;
using SignalType = Tizen.TV.Broadcast.TVService.Types.SignalType;

namespace Tizen.Tv.App.CoBA.Components.Setting
{
    using Multimedia = Tizen.TV.Multimedia;
    /// <summary>
    /// Implements the config string and int listeners, the timer callback, the enable listener and
    /// the TV signal listener. Each callback ends in either a full list rebuild or an enable-state
    /// refresh.
    /// </summary>
    public class CompSettingSoundMode : CompSettingAcceleratorBase,
        IConfigStrListener, IConfigIntListener,
        Tizen.TV.Service.CoBA.BPI.Library.ITimer,
        IEnableListener,
        ITvsSignalListener
    {
        public static readonly string CLASS_ID = "s/setting.layer.soundmode";
        /// <summary>
        /// Passed to the update timer as its delay. Update requests that arrive while the timer
        /// runs are merged into a single rebuild when it fires.
        /// </summary>
        static readonly uint TIMER_UPDATE_DELAY = 800;
        /// <summary>
        /// Records whether OnAvocSoundModeChanged and OnExternalSoundModeChanged are currently
        /// attached. Register, unregister and the focus handlers check it, so these handlers are
        /// never added or removed twice.
        /// </summary>
        bool flagRegisterSoundModeChanged = false;

        /// <summary>
        /// The numbers must equal the mode values used by Avocd and the speaker bridge, because
        /// CurrentSoundMode, the list builders and the setters cast between these types by value.
        /// Values from 100 up are soundbar modes.
        /// </summary>
        enum SoundMode
        {
            Standard = 1,
            Music = 2,
            Movie = 3,
            ClearVoice = 4,

            Optimize = 16,
            Adative = 18,
            Amplify = 5,
            Game = 13,

            SoundbarStandard = 100,
            SoundbarDtsVirtualX = 110,
            SoundbarMusic = 101,
            SoundbarSpeech = 102,
            SoundbarSport = 103,
            SoundbarMovie = 104,
            SoundbarNight = 105,
            SoundbarSurround = 106,
            SoundbarSmart = 107,
            SoundbarGame = 108,
            SoundbarAdaptive = 109,
            SoundbarBassBoost = 111,
            SoundbarAdaptivePlus = 112
        }

        /// <summary>
        /// One entry of the cycle list. flagSoundBarMode records which output path the entry was
        /// built for, so ToggleSoundMode can tell that the route changed after the list was built.
        /// </summary>
        private struct SoundModeData
        {
            public SoundMode soundMode;
            public Element element;
            public bool flagSoundBarMode;
        }

        /// <summary>
        /// Keys run 0, 1, 2 … in list order, because GenerateElements and ToggleSoundMode index it
        /// as 0..Count-1. A gap in the keys would make those lookups throw KeyNotFoundException.
        /// </summary>
        private Dictionary<int, SoundModeData> soundModeData = new Dictionary<int, SoundModeData>();
        /// <summary>
        /// The snapshot used by toggling and by the popup handlers. It is replaced only in
        /// GenerateElements, so a background GenerateData can refill soundModeData without changing
        /// the list that selection works on.
        /// </summary>
        private Dictionary<int, SoundModeData> copySoundModeData = new Dictionary<int, SoundModeData>();
        /// <summary>
        /// Position of the active mode in both Elements and copySoundModeData. GenerateData resets
        /// it to 0, GenerateElements sets it to the active mode, and toggling advances it with
        /// wrap-around.
        /// </summary>
        private int currentIndex = 0;

        //Timer: For updating UI
        private BPILibrary.CSTimer updateTimer = null;
        /// <summary>
        /// True from the moment UpdateAllElements starts the timer until OnTimer runs. While it is
        /// set, further updates are deferred instead of rebuilding right away.
        /// </summary>
        private bool timerInProgress = false;
        /// <summary>
        /// Set when an update arrives during the timer window. OnTimer then performs one extra
        /// rebuild.
        /// </summary>
        private bool updateRequested = false;
        /// <summary>
        /// Holds the initial route until SoundManagerGetSpeakerSelection or OnSpeakerChanged
        /// replaces it. Every soundbar-versus-TV decision in this class reads this field.
        /// </summary>
        private Multimedia.SoundTvOutputRoute speakerSelection = Multimedia.SoundTvOutputRoute.SOUND_TV_OUTPUT_ROUTE_EXTERNAL_ARC;
        /// <summary>
        /// Last enable state read from CompSettingEnableChecker. OnSelected passes it to
        /// ShowDisableInfomation; when that call returns true, no toggle happens.
        /// </summary>
        private bool flagEnable = true;

        private enum SoundType
        {
            Normal = 0,
            Soundbar = 1
        }
        /// <summary>
        /// Lists which modes each path may offer. The TV (Normal) entries depend on the device
        /// config read in InitializeSoundTypeData, while all soundbar entries are always present.
        /// </summary>
        Dictionary<SoundMode, CompSettingSoundMode.SoundType> soundTypeData = new Dictionary<SoundMode, SoundType>();

        /// <summary>
        /// Maps each mode to the UI resource its element shows. A mode not found here falls back to
        /// SOUNDBAR_STANDARD in ElementBySoundMode.
        /// </summary>
        Dictionary<SoundMode, ResourceSoundMode.UIType> soundUiData = new Dictionary<SoundMode, ResourceSoundMode.UIType>();

        /// <summary>
        /// Both tables must be filled before GenerateData, because the list builders and
        /// ElementBySoundMode read them. Without the cache, the list is built synchronously here,
        /// so Elements and CurrentElement already exist before the first show.
        /// </summary>
        public CompSettingSoundMode(Component parent, string instanceId) : base(parent, CLASS_ID, instanceId)
        {
            using (CheckTime checkTime = new CheckTime("CompSettingSoundMode Constructor"))
            {
                FSLogger.InfoC("speakerSelection: %s1", s1: FSLogger.GetEnumName(speakerSelection));
                InitializeSoundTypeData();
                InitializeSoundUiData();

                if (useCache == false)
                {
                    //data/ui update synchronously. only for first case
                    GenerateData();
                    GenerateElements();
                }
            }
        }

        /// <summary>
        /// In cached mode, this registers handlers with force false, which skips the immediate
        /// UpdateEnable, and refreshes the route. The following UpdateAllElements then rebuilds the
        /// list in the background before the base show logic runs.
        /// </summary>
        public override void UpdateByOnShow()
        {
            FSLogger.DebugC("UpdateByOnShow");
            if (useCache == true)
            {
                RegisterUpdateHandler(false);
                Multimedia.Audio.SoundManagerGetSpeakerSelection(ref speakerSelection);
            }

            UpdateAllElements();
            base.UpdateByOnShow();
        }

        ~CompSettingSoundMode()
        {
            FSLogger.DebugC("Destructor");
        }

        public static Component Alloc(Component parent, String instanceId)
        {
            return new CompSettingSoundMode(parent, instanceId);
        }

        /// <summary>
        /// Creates the update timer, with this object as its handler. If creation throws, the error
        /// is logged and updateTimer stays null. Without the cache, handlers are registered and the
        /// route is read here, rather than on show.
        /// </summary>
        public override void Run(int syncCount = 0)
        {
            base.Run(syncCount);

            try
            {
                updateTimer = BPIFactory.GetInstance().GetLibrary().GetTimer(TIMER_UPDATE_DELAY);
                updateTimer.SetHandler(this);
            }
            catch (Exception e)
            {
                FSLogger.ErrorC("Can't create timer %s1", s1: e.Message);
            }

            if (useCache == false)
            {
                RegisterUpdateHandler();
                Multimedia.Audio.SoundManagerGetSpeakerSelection(ref speakerSelection);
            }
            lock (autoLock)
            {
                UpdateElements();
            }
        }

        /// <summary>
        /// Only unregisters in non-cached mode, matching the registration done in Run. In cached
        /// mode, registration happens on show.
        /// </summary>
        public override void OnExit()
        {
            base.OnExit();
            FSLogger.DebugC("OnExit");
            if (useCache == false)
            {
                UnregisterUpdateHandler();
            }
        }

        /// <summary>
        /// Keeps the last focus when the caller app id in Vdb equals the compared value. Otherwise
        /// the answer comes from CheckMenuReturnType with "equalizer".
        /// </summary>
        public override bool WantToMaintainLastFocus()
        {
            string callerAppId = Singleton<Vdb>.GetInstance().Data(Vdb.StringKey.CallerAppId);
            FSLogger.DebugC("CallerAppId: %s1", s1: callerAppId);
            if (callerAppId == "org.tizen.ug-load")
                return true;

            return CheckMenuReturnType("equalizer");
        }

        public override string VoiceSelectCommandSid()
        {
            return "SID_SOUND_MODE";
        }

        /// <summary>
        /// While the item has focus, sound mode change events from Avocd and the bridge are
        /// detached, so they do not rebuild the list. OnUnfocused attaches them again, and the
        /// shared flag keeps this in step with register and unregister.
        /// </summary>
        public override void OnFocused(Element element)
        {
            base.OnFocused(element);
            UpdateMenuEnable();

            if (flagRegisterSoundModeChanged == true)
            {
                Avocd.SoundModeChanged -= OnAvocSoundModeChanged;
                ssc.SSCBridgeAPI.SoundmodeChanged -= OnExternalSoundModeChanged;
                flagRegisterSoundModeChanged = false;
            }
        }

        public override void OnUnfocused(Element element)
        {
            base.OnUnfocused(element);
            if (flagRegisterSoundModeChanged == false)
            {
                Avocd.SoundModeChanged += OnAvocSoundModeChanged;
                ssc.SSCBridgeAPI.SoundmodeChanged += OnExternalSoundModeChanged;
                flagRegisterSoundModeChanged = true;
            }
        }

        /// <summary>
        /// The steps are checked in order. If ShowDisableInfomation returns true for the current
        /// flagEnable, nothing toggles. While useCache is still true, meaning the background
        /// rebuild has not finished, the selection is ignored. Otherwise the mode advances.
        /// </summary>
        public override void OnSelected(Element element)
        {
            lock (autoLock)
            {
                base.OnSelected(element);
                if(SoundModeCommon.ShowDisableInfomation(flagEnable))
                {
                    return;
                }
                if (useCache == true)
                {
                    return;
                }

                ToggleSoundMode();
            }
        }

        /// <summary>
        /// Runs on a parallel task, asking each SoundModeMenuItem under the current element to
        /// refresh its enable state. The item is redrawn through FSEventManager only if at least
        /// one menu entry reported a change.
        /// </summary>
        void UpdateMenuEnable()
        {
            FSParallelThread.Task((o) =>
            {
                bool isChanged = false;
                if (CurrentElement?.Menu != null)
                {
                    foreach (var m in CurrentElement.Menu)
                    {
                        SoundModeMenuItem res = m as SoundModeMenuItem;
                        if (res != null)
                        {
                            // The |= keeps calling UpdateEnable on every item even after one has
                            // reported a change, and still remembers that some item changed.
                            isChanged |= res.UpdateEnable();
                        }
                    }
                }

                if (isChanged)
                {
                    FSLogger.DebugC("Changd UpdateItem");
                    FSEventManager.Send((FSEventManager.Object oo) => { base.UpdateItem(); });
                }

                return null;
            }, null, false, 5000);
        }

        /// <summary>
        /// Builds a tag from the enum name. Music gives "SM_Music". A value the bridge returns that
        /// is not an enum member prints as a number, for example "SM_200".
        /// </summary>
        public override string AcceleratorInfo()
        {
            return "SM_" + CurrentSoundMode().ToString();
        }

        /// <summary>
        /// Subscribes to every source that can change the mode list or its enable state. With force
        /// false, as called from UpdateByOnShow, the immediate UpdateEnable is skipped.
        /// </summary>
        private void RegisterUpdateHandler(bool force = true)
        {
            FSLogger.DebugC("RegisterUpdateHandler");
            Singleton<TVSSignalSubscriber>.GetInstance().Subscribe(SignalType.ENVIRONMENT_HDMI_CEC_DEVICE_INFO, this);
            Singleton<TVSSignalSubscriber>.GetInstance().Subscribe(SignalType.ENVIRONMENT_HDMI_ARC_STATUS, this);
            Multimedia.Audio.speakerChanged += OnSpeakerChanged;
            Avocd.PictureModeChanged += OnAvocPictureModeChanged;
            Avocd.AiAudioSceneBased += OnAvocAudioSceneChanged;
            FSConfigAdapter.GetInstance().RegisterConfigIntChanged(FSConfigAdapter.IntKey.AVOC_AUDIOMAN_MODE, this);
            FSConfigAdapter.GetInstance().RegisterConfigIntChanged(FSConfigAdapter.IntKey.SSC_RESPONSE_SOUND_MODE, this);
            FSConfigAdapter.GetInstance().RegisterConfigStrChanged(FSConfigAdapter.StrKey.TV_SOUND_MODE, this);
            FSConfigAdapter.GetInstance().RegisterConfigStrChanged(FSConfigAdapter.StrKey.TV_DTV_SOUND_MODE, this);
            FSConfigAdapter.GetInstance().RegisterConfigIntChanged(FSConfigAdapter.IntKey.SSC_RESPONSE_CONNECTPOPUPFLAG, this);
            Singleton<CompSettingEnableChecker>.GetInstance().RegisterEnableChanged(CompSettingEnableChecker.SOUND_MODE_MENU_ID, this);
            Singleton<CompSettingEnableChecker>.GetInstance().RegisterEnableChanged(CompSettingEnableChecker.EXTERNAL_SOUND_MODE_MENU_ID, this);

            //Vconf-notify setting to update sound mode according to key changed.
            Vconf.NotifyKeyChanged("db/aisound-app/ava_onoff_flag", OnVconfCallBack, IntPtr.Zero);

            // The flag guard prevents a second attachment when OnUnfocused has already attached
            // these handlers.
            if (flagRegisterSoundModeChanged == false)
            {
                Avocd.SoundModeChanged += OnAvocSoundModeChanged;
                ssc.SSCBridgeAPI.SoundmodeChanged += OnExternalSoundModeChanged;
                flagRegisterSoundModeChanged = true;
            }

            if (force)
            {
                UpdateEnable();
            }
        }

        /// <summary>
        /// Reverses RegisterUpdateHandler, key for key, so that no callback reaches this component
        /// after exit.
        /// </summary>
        private void UnregisterUpdateHandler()
        {
            FSLogger.DebugC("UnregisterUpdateHandler");
            Singleton<TVSSignalSubscriber>.GetInstance().Unsubscribe(SignalType.ENVIRONMENT_HDMI_CEC_DEVICE_INFO, this);
            Singleton<TVSSignalSubscriber>.GetInstance().Unsubscribe(SignalType.ENVIRONMENT_HDMI_ARC_STATUS, this);
            Multimedia.Audio.speakerChanged -= OnSpeakerChanged;
            Avocd.PictureModeChanged -= OnAvocPictureModeChanged;
            Avocd.AiAudioSceneBased -= OnAvocAudioSceneChanged;
            FSConfigAdapter.GetInstance().UnregisterConfigIntChanged(FSConfigAdapter.IntKey.AVOC_AUDIOMAN_MODE, this);
            FSConfigAdapter.GetInstance().UnregisterConfigIntChanged(FSConfigAdapter.IntKey.SSC_RESPONSE_SOUND_MODE, this);
            FSConfigAdapter.GetInstance().UnregisterConfigIntChanged(FSConfigAdapter.IntKey.SSC_RESPONSE_CONNECTPOPUPFLAG, this);
            FSConfigAdapter.GetInstance().UnregisterConfigStrChanged(FSConfigAdapter.StrKey.TV_SOUND_MODE, this);
            FSConfigAdapter.GetInstance().UnregisterConfigStrChanged(FSConfigAdapter.StrKey.TV_DTV_SOUND_MODE, this);
            Singleton<CompSettingEnableChecker>.GetInstance().UnregisterEnableChanged(CompSettingEnableChecker.SOUND_MODE_MENU_ID, this);
            Singleton<CompSettingEnableChecker>.GetInstance().UnregisterEnableChanged(CompSettingEnableChecker.EXTERNAL_SOUND_MODE_MENU_ID, this);

            //Vconf-notify setting to update sound mode according to key changed.
            Vconf.IgnoreKeyChanged("db/aisound-app/ava_onoff_flag", OnVconfCallBack);

            // Detaches only if attached, because OnFocused may already have removed these
            // handlers.
            if (flagRegisterSoundModeChanged == true)
            {
                Avocd.SoundModeChanged -= OnAvocSoundModeChanged;
                ssc.SSCBridgeAPI.SoundmodeChanged -= OnExternalSoundModeChanged;
                flagRegisterSoundModeChanged = false;
            }
        }

        /// <summary>
        /// Vconf-notify setting to update sound mode according to key changed.
        /// </summary>
        void OnVconfCallBack(IntPtr node, IntPtr userData)
        {
            // The key name is read from the native node only for logging, and any change to the
            // watched key rebuilds the list. Exceptions from marshaling are logged and stop inside
            // this method.
            try
            {
                Tizen.TV.System.VconfKeyNode vconfKeyNode = Runtime.Marshal.PtrToStructure<Tizen.TV.System.VconfKeyNode>(node);
                string keyname = Runtime.Marshal.PtrToStringAnsi(vconfKeyNode.keyname);
                FSLogger.InfoC("keyNode name: %s1", s1: keyname);
                UpdateAllElements();
            }
            catch (Exception e)
            {
                FSLogger.Exception(e);
            }
        }

        /// <summary>
        /// The route is stored before the rebuild, because GenerateData and CurrentSoundMode choose
        /// the soundbar or TV path from speakerSelection.
        /// </summary>
        private void OnSpeakerChanged(object sender, Multimedia.SpeakerSelectionChangeEvent e)
        {
            FSLogger.DebugC("CompSettingSoundMode OnSpeakerChanged");

            speakerSelection = e.Route;
            UpdateAllElements();
        }

        private void OnAvocAudioSceneChanged(object sender, AvocAiAudioSceneBasedEventArgs e)
        {
            // Logs -1 when the event args are null.
            FSLogger.DebugC("CompSettingSoundMode OnAvocAudioSceneChanged: %d1", e?.Option ?? -1);
            UpdateAllElements();
        }

        /// <summary>
        /// Every registered int key, including the bridge response keys, causes a full rebuild,
        /// whatever its new value.
        /// </summary>
        public void OnChange(FSConfigAdapter.IntKey key, int changedValue)
        {
            FSLogger.DebugC("CompSettingSoundMode OnCommonConfigChanged key : %s1 /changedValue: %d1", s1: FSLogger.GetEnumName(key), d1: changedValue);
            UpdateAllElements();
        }

        /// <summary>
        /// Changes to either TV sound mode string key rebuild the list, so the marked current mode
        /// follows the stored setting.
        /// </summary>
        public void OnChange(FSConfigAdapter.StrKey key, string changedValue)
        {
            FSLogger.DebugC("CompSettingSoundMode OnCommonConfigChanged key : %s1 /changedValue: %s2", s1: FSLogger.GetEnumName(key), s2: changedValue);
            UpdateAllElements();
        }

        private void OnCurrentSourceChanged(object sender, Tizen.TV.Service.CoBA.Core.Manager.CurrentSourceEventArgs e)
        {
            FSLogger.DebugC("CompSettingSoundMode OnCurrentSourceChanged sourceID: %s1", s1: e?.sourceID);
            UpdateAllElements();
        }

        private void OnAvocSoundModeChanged(object sender, AvocSoundModeChangedEventArgs e)
        {
            FSLogger.DebugC("CompSettingSoundMode OnAvocSoundModeChanged");
            UpdateAllElements();
        }

        private void OnExternalSoundModeChanged(object sender, ssc.SoundmodeEventArgs e)
        {
            FSLogger.DebugC("CompSettingSoundMode OnExternalSoundModeChanged");
            UpdateAllElements();
        }

        private void OnAvocPictureModeChanged(object sender, AvocPictureModeChangedEventArgs e)
        {
            FSLogger.DebugC("CompSettingSoundMode OnAvocPictureModeChanged");
            UpdateAllElements();
        }

        /// <summary>
        /// Throttles rebuilds. If three events arrive within one timer delay, the first rebuilds at
        /// once and starts the timer. The second and third set updateRequested and restart the
        /// timer. When it fires, OnTimer runs one more rebuild. Nothing happens in standby, or
        /// while the quick setting is not shown.
        /// </summary>
        private void UpdateAllElements()
        {
            FSLogger.DebugC("UpdateAllElements");
            if (IsStandByMode())
            {
                FSLogger.DebugC("Skip update stand by powerstate");
                return;
            }

            if (!CompSettingCommon.QuickSettingShowState())
            {
                return;
            }

            FSLogger.DebugC("timerInProgress:%s1", s1: timerInProgress ? "T" : "F");
            //Set flag for updating timer
            if (timerInProgress)
            {
                updateRequested = true;
                // Restarting the timer makes the delay count from the latest event, so a burst of
                // events produces only one trailing rebuild.
                updateTimer.Stop(true);
                updateTimer.Start();
            }
            else
            {
                updateTimer.Start();
                timerInProgress = true;

                lock (autoLock)
                {
                    UpdateAllElementsAsync();
                }
            }
        }

        /// <summary>
        /// GenerateData runs on the thread pool. The caller's autoLock covers only the part before
        /// the first await, so GenerateElements and UpdateEnable take the lock again themselves.
        /// useCache is cleared only after the new list exists, which then lets OnSelected toggle.
        /// </summary>
        private async void UpdateAllElementsAsync()
        {
            await System.Threading.Tasks.Task.Run(() =>
                {
                    GenerateData();
                });

            lock (autoLock)
            {
                GenerateElements();
                UpdateEnable();
            }
            useCache = false;
        }

        /// <summary>
        /// The AI sound status is refreshed before the lock is taken. Inside the lock, currentIndex
        /// is reset and soundModeData is refilled from the path that matches the current route.
        /// </summary>
        private void GenerateData()
        {
            FSLogger.DebugC("GenerateData entered");

            // get ai sound status
            SoundModeCommon.UpdateAiSoundStatus();

            lock (autoLock)
            {
                currentIndex = 0;

                soundModeData.Clear();
                int itemCount = 0;

                if (SoundModeCommon.FlagSoundBarMode(speakerSelection))
                {
                    itemCount = GenerateSoundBarElements();
                }
                else
                {
                    itemCount = GenerateSoundNormalElements();
                }

                //[Data Safty]
                if (soundModeData.Count == 0)
                {
                    // If nothing was added, Standard is added as the only entry. This keeps
                    // Elements non-empty for GenerateElements and the modulo in ToggleSoundMode.
                    // itemCount is 0 here, so the key is 0.
                    SoundModeData data = new SoundModeData();
                    data.soundMode = SoundMode.Standard;
                    data.element = ElementBySoundMode(SoundMode.Standard);
                    data.flagSoundBarMode = false;
                    soundModeData.Add(itemCount++, data);
                }
            }
        }

        /// <summary>
        /// Snapshots soundModeData and builds Elements in key order. currentIndex becomes the last
        /// index whose mode equals CurrentSoundMode. For example, with Standard, Amplify and Game
        /// and Game active, it becomes 2. With no match, it keeps its value, normally the 0 set by
        /// GenerateData.
        /// </summary>
        private void GenerateElements()
        {
            lock (autoLock)
            {
                FSLogger.DebugC("GenerateElements soundModeData count: %d1", soundModeData?.Count ?? -1);
                copySoundModeData.Clear();
                copySoundModeData = new Dictionary<int, SoundModeData>(soundModeData);
                SoundMode soundMode = CurrentSoundMode();
                Elements = new Element[copySoundModeData.Count];
                for (int i = 0; i < copySoundModeData.Count; i++)
                {
                    Elements[i] = copySoundModeData[i].element;
                    if (soundMode == copySoundModeData[i].soundMode)
                    {
                        currentIndex = i;
                    }
                }
                FSLogger.DebugC("currentIndex: %d1", currentIndex);
                // Selects the element at the chosen index as the visible current item.
                CurrentElement = Elements[currentIndex];
            }
        }

        /// <summary>
        /// Follows the order of the bridge's mode list and keeps only the soundbar-type modes. For
        /// example, [100, 2, 110] yields key 0 SoundbarStandard and key 1 SoundbarDtsVirtualX; 2
        /// (Music) is Normal type and is skipped. The result is 2.
        /// </summary>
        private int GenerateSoundBarElements()
        {
            int[] soundmodeList = ssc.SSCBridgeAPI.GetModeList();
            List<int> supportedSoundMode = soundmodeList.ToList<int>();

            int itemCount = 0;


            // This is a deferred LINQ query, so it is evaluated again by each Contains call below.
            var supportSoundMode = (from p in soundTypeData
                                    where p.Value == SoundType.Soundbar
                                    select p.Key);

            foreach (int i in supportedSoundMode)
            {
                // An int that is not an enum member still casts. It is not in supportSoundMode, so
                // it is logged and skipped.
                SoundMode sMode = (SoundMode)i;
                FSLogger.DebugC("mode: %d1, ESoundMode: %s1", i, s1: FSLogger.GetEnumName(sMode));
                if (supportSoundMode.Contains(sMode) == false)
                {
                    FSLogger.DebugC("soundModeList do not contain %s1", s1: FSLogger.GetEnumName(sMode));
                    continue;
                }

                SoundModeData data = new SoundModeData();
                data.soundMode = sMode;
                data.element = ElementBySoundMode(sMode);
                data.flagSoundBarMode = true;
                soundModeData.Add(itemCount++, data);
            }
            return itemCount;
        }

        /// <summary>
        /// Offers each TV mode from soundTypeData, in the order the dictionary yields them, that
        /// Avocd accepts. If an exception occurs, the entries added so far are kept and their count
        /// is returned.
        /// </summary>
        private int GenerateSoundNormalElements()
        {
            int itemCount = 0;
            try
            {
                SoundMode currentSoundMode = CurrentSoundMode();

                var supportSoundMode = (from p in soundTypeData
                                        where p.Value == SoundType.Normal
                                        select p.Key).ToList<SoundMode>();

                using (CheckDeadlock checkDeadlock = new CheckDeadlock("AvocCheckSoundModeByMode"))
                {
                    foreach (SoundMode sMode in supportSoundMode)
                    {
                        // When Game is already active, the Avocd check is skipped for Game, so the
                        // active mode always stays in the list.
                        if (currentSoundMode == SoundMode.Game && sMode == SoundMode.Game)
                        {
                            FSLogger.DebugC("curret sound mode is Gaem do not check AvocCheckSoundModeByMode");
                        }
                        else
                        {
                            // The cast works because the SoundMode values equal the Avocd mode
                            // values. A mode that Avocd reports as AVOC_NG is left out.
                            if (Avocd.AvocCheckSoundModeByMode((AvocAudioSoundModee)sMode) == AvocError.AVOC_NG)
                            {
                                FSLogger.DebugC("soundMode disalbe: %s1", s1: FSLogger.GetEnumName(sMode));
                                continue;
                            }
                        }

                        SoundModeData data = new SoundModeData();
                        data.soundMode = sMode;
                        data.element = ElementBySoundMode(sMode);
                        data.flagSoundBarMode = false;
                        soundModeData.Add(itemCount++, data);
                    }
                }
            }
            catch (Exception e)
            {
                FSLogger.Exception(e);
            }
            return itemCount;
        }

        /// <summary>
        /// Creates a new element each time, passing the current settingEnable, so every rebuild
        /// produces fresh elements.
        /// </summary>
        private Element ElementBySoundMode(SoundMode soundMode)
        {
            if (soundUiData.ContainsKey(soundMode))
            {
                return new SoundModeElement(this, soundUiData[soundMode], settingEnable);
            }
            else
            {
                FSLogger.DebugC("Wrong Sound Mode: %s1", s1: FSLogger.GetEnumName(soundMode));
                return new SoundModeElement(this, ResourceSoundMode.UIType.SOUNDBAR_STANDARD, settingEnable);
            }
        }

        /// <summary>
        /// On the soundbar path, returns the bridge's current mode cast by value. Otherwise,
        /// returns Avocd's current saved mode. If Avocd reports an error or any exception occurs,
        /// the result stays Standard.
        /// </summary>
        private SoundMode CurrentSoundMode()
        {
            SoundMode soundMode = SoundMode.Standard;
            try
            {
                bool flagSoundBarMode = SoundModeCommon.FlagSoundBarMode(speakerSelection);
                if (flagSoundBarMode)
                {
                    ssc.SoundmodeType currentMode = ssc.SSCBridgeAPI.GetMode();
                    soundMode = (SoundMode)currentMode;
                    FSLogger.DebugC("currentMode: %s1 /soundMode: %s2", s1: FSLogger.GetEnumName(currentMode), s2: FSLogger.GetEnumName(soundMode));
                    return soundMode;
                }

                using (CheckDeadlock checkDeadlock = new CheckDeadlock("AvocGetSoundMode"))
                {
                    AvocAudioSoundModee currentMode = AvocAudioSoundModee.AUDIO_SOUND_MODE_STANDARD;
                    if ((AvocErrore)Avocd.AvocGetSoundMode(out currentMode, AvocSaveTypee.AVOC_SAVE_TYPEE_CUR) != AvocErrore.AVOC_OK)
                    {
                        FSLogger.ErrorC("AvocGetSoundMode is failed");
                    }
                    else
                    {
                        soundMode = (SoundMode)(currentMode);
                        FSLogger.DebugC("currentMode: %s1 /soundMode: %s2", s1: FSLogger.GetEnumName(currentMode), s2: FSLogger.GetEnumName(soundMode));
                    }
                }
            }
            catch (Exception e)
            {
                FSLogger.Exception(e);
            }
            return soundMode;
        }

        /// <summary>
        /// Advances to the next mode with wrap-around. With 3 entries, index 2 becomes 0. The new
        /// mode is written to the bridge or to Avocd, and the UI then follows, even if the write
        /// failed.
        /// </summary>
        private void ToggleSoundMode()
        {
            lock (autoLock)
            {
                currentIndex = (currentIndex + 1) % copySoundModeData.Count;
                bool flagSoundBarMode = SoundModeCommon.FlagSoundBarMode(speakerSelection);
                FSLogger.DebugC("Set soundMode: %s1, soundbar: %s2, currentSoundBarMode: %s3", s1: FSLogger.GetEnumName(copySoundModeData[currentIndex].soundMode),
                    s2: copySoundModeData[currentIndex].flagSoundBarMode ? "T" : "F", s3: flagSoundBarMode ? "T" : "F");

                //select mode should be ignored. 
                if (flagSoundBarMode != copySoundModeData[currentIndex].flagSoundBarMode)
                {
                    // The snapshot entry was built for the other output path, so its value does
                    // not belong to the current API. Nothing is written; the list is rebuilt for
                    // the new route instead.
                    FSLogger.ErrorC("Current SoundBar: %s1 is different from Current UI: %s2", s1: flagSoundBarMode ? "T" : "F", s2: copySoundModeData[currentIndex].flagSoundBarMode ? "T" : "F");
                    //sound path changed
                    UpdateAllElements();
                    return;
                }
                try
                {
                    //SoundPath will be applied automatically according to sound mode change when external speaker
                    if (SoundModeCommon.FlagSoundBarMode(speakerSelection))
                    {
                        // A non-zero result from SetMode is only logged, and the UI still moves to
                        // the new entry.
                        if (ssc.SSCBridgeAPI.SetMode((ssc.SoundmodeType)copySoundModeData[currentIndex].soundMode) != 0)
                        {
                            FSLogger.DebugC("SSCBridgeAPI.SetMode is failed");
                        }
                    }
                    else
                    {
                        // When the target needs confirmation, the popup is shown and the method
                        // returns before UpdateCurrentElement. currentIndex already points at the
                        // blocked mode, and the OK and Cancel handlers continue from there.
                        if (EnergyRegulationCheck())
                        {
                            return;
                        }
                        AvocSoundModeSet();
                    }
                }
                catch (Exception e)
                {
                    FSLogger.Exception(e);
                }
                UpdateCurrentElement();
            }
        }

        /// <summary>
        /// Writes the mode at currentIndex to Avocd using the current save type. A failure is only
        /// logged.
        /// </summary>
        private void AvocSoundModeSet()
        {
            using (CheckDeadlock checkDeadlock = new CheckDeadlock("AvocSetSoundMode"))
            {
                if ((AvocErrore)Avocd.AvocSetSoundMode((AvocAudioSoundModee)copySoundModeData[currentIndex].soundMode, AvocSaveTypee.AVOC_SAVE_TYPEE_CUR) != AvocErrore.AVOC_OK)
                {
                    FSLogger.ErrorC("AvocSetSoundMode is failed");
                }
            }
        }

        /// <summary>
        /// Runs these steps in order: move focus to the element at currentIndex, redraw it, report
        /// the selection, and refresh the enable state of the menu entries.
        /// </summary>
        private void UpdateCurrentElement()
        {
            CurrentElement = Elements[currentIndex];
            UpdateItem();
            KPIManager.SendSelect(this);
            UpdateMenuEnable();
        }

        /// <summary>
        /// Returns true only when energy regulation is on and the target mode is Amplify. In that
        /// case it also shows the confirmation popup.
        /// </summary>
        private bool EnergyRegulationCheck()
        {
            if (CompSettingCommon.FlagEnergyRegulation == false)
            {
                return false;
            }
            else
            {
                SoundMode smode = copySoundModeData[currentIndex].soundMode;
                if (smode == SoundMode.Amplify)
                {
                    ShowEnergyRegulationMessageBox(ResourceSettingHelper.Text("COM_SID_AMPLIFY"));
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Text comes from the picture mode resources, with the mode name placed into the content
        /// format string. The popup itself is created and shown through FSEventManager.Send.
        /// </summary>
        private void ShowEnergyRegulationMessageBox(string option)
        {
            List<MessageBox.Button> listButtons = new List<MessageBox.Button>
            {
                new MessageBox.Button(ResourcePictureMode.Text(ResourcePictureMode.TextType.Energy_confirm), OnOkButtonSelected),
                new MessageBox.Button (ResourcePictureMode.Text(ResourcePictureMode.TextType.Energy_cancel),  OnCancelButtonSelected)
            };
            String title = ResourcePictureMode.Text(ResourcePictureMode.TextType.Energy_title);
            String contents = string.Format(ResourcePictureMode.Text(ResourcePictureMode.TextType.Energy_content), option);

            FSEventManager.Send((FSEventManager.Object o) =>
            {
                MessageBox msBox = new MessageBox(title, contents, listButtons);
                msBox.Show();
            });
        }

        /// <summary>
        /// Skips the blocked mode and moves on to the next one. For example, with Standard, Amplify
        /// and Game at index 1, Cancel moves to index 2 (Game), sets it and updates the UI. If the
        /// next entry is blocked as well, the popup appears again and nothing is set.
        /// </summary>
        private void OnCancelButtonSelected()
        {
            currentIndex = (currentIndex + 1) % copySoundModeData.Count;
            if (EnergyRegulationCheck())
            {
            }
            else
            { //DTS:SW00172753
                AvocSoundModeSet();
                //SW00167917
                UpdateCurrentElement();
            }
        }
        //Popup이 뜨면 sound mode를 Ok 눌러주기 전까지는 다른 sound mode로 변경을 하지 않음  
        private void OnOkButtonSelected()
        {

            // OK applies the blocked mode anyway. It performs the same steps as AvocSoundModeSet
            // followed by UpdateCurrentElement, but inside a single deadlock check scope.
            using (CheckDeadlock checkDeadlock = new CheckDeadlock("AvocSetSoundMode"))
            {
                if ((AvocErrore)Avocd.AvocSetSoundMode((AvocAudioSoundModee)copySoundModeData[currentIndex].soundMode, AvocSaveTypee.AVOC_SAVE_TYPEE_CUR) != AvocErrore.AVOC_OK)
                {
                    FSLogger.Error("AvocSetSoundMode is failed");
                }
                CurrentElement = Elements[currentIndex];
                UpdateItem();
                KPIManager.SendSelect(this);
                UpdateMenuEnable();
            }
        }

        //sscbridge
        private void OnExtSpeakerHandshakingChanged(FSConfigAdapter.IntKey key, int changedValue)
        {
            // Logs the changed key and value, then rebuilds the whole list.
            FSLogger.DebugC("key: %s1 /changedValue: %d1", s1: FSLogger.GetEnumName(key), d1: changedValue);
            UpdateAllElements();
        }

        /// <summary>
        /// First asks the checker to recompute both menu ids, then reads the cached result for the
        /// current route.
        /// </summary>
        public override void UpdateEnable()
        {
            Singleton<CompSettingEnableChecker>.GetInstance().UpdateMenuEnable(CompSettingEnableChecker.SOUND_MODE_MENU_ID);
            Singleton<CompSettingEnableChecker>.GetInstance().UpdateMenuEnable(CompSettingEnableChecker.EXTERNAL_SOUND_MODE_MENU_ID);

            UpdateEnableStatus();
        }

        /// <summary>
        /// Enable change notifications only re-read the cached state and do not recompute it.
        /// </summary>
        public void OnChange(string key, bool changedValue)
        {
            FSLogger.DebugC("key: %s1, changedValue: %s2", s1: key, s2: changedValue ? "T" : "F");
            UpdateEnableStatus();
        }

        /// <summary>
        /// Reads the external-speaker menu id when the route is an external speaker, and the TV
        /// menu id otherwise. The value is stored in flagEnable, applied with SetEnableStatus, and
        /// passed on to the menu entries.
        /// </summary>
        private void UpdateEnableStatus()
        {
            FSLogger.InfoC("speakerSelection: %s1", s1: FSLogger.GetEnumName(speakerSelection));
            if (SoundModeCommon.FlagExternalSpeaker(speakerSelection))
            {
                Singleton<CompSettingEnableChecker>.GetInstance().FlagMenuEnableCache(CompSettingEnableChecker.EXTERNAL_SOUND_MODE_MENU_ID, out flagEnable);
            }
            else
            {
                Singleton<CompSettingEnableChecker>.GetInstance().FlagMenuEnableCache(CompSettingEnableChecker.SOUND_MODE_MENU_ID, out flagEnable);
            }

            SetEnableStatus(flagEnable);
            UpdateMenuEnable();
        }

        /// <summary>
        /// Only the HDMI CEC device and ARC status signals are handled, and only while the quick
        /// setting is shown. They refresh the enable state, not the mode list.
        /// </summary>
        public void OnTvsSignalReceived(SignalType signal)
        {
            switch (signal)
            {
                case SignalType.ENVIRONMENT_HDMI_CEC_DEVICE_INFO:
                case SignalType.ENVIRONMENT_HDMI_ARC_STATUS:
                    if (!CompSettingCommon.QuickSettingShowState())
                    {
                        break;
                    }
                    UpdateEnableStatus();
                    break;
            }
        }

        /// <summary>
        /// Runs the one deferred rebuild if any update arrived during the timer window. Clearing
        /// timerInProgress makes the next event rebuild at once and restart the timer.
        /// </summary>
        public bool OnTimer()
        {
            FSLogger.DebugC("OnTimer");

            if (updateRequested)
            {
                lock (autoLock)
                {
                    UpdateAllElementsAsync();
                }
                updateRequested = false;
            }
            timerInProgress = false;

            return false;
        }

        /// <summary>
        /// The device config value selects the TV mode set. Every variant includes Standard,
        /// Amplify and Game, and all soundbar modes are added in every case. Dictionary.Add throws
        /// on a duplicate key, so this must run only once per instance.
        /// </summary>
        void InitializeSoundTypeData()
        {
            int speakerConfig = SystemInfo.GetCustomInt("com.quavilor/featureconf/sound.sound_mode_support_type_tv_spk_out");
            FSLogger.InfoC("speakerConfig: %d1", speakerConfig);
            switch (speakerConfig)
            {
                case 1: //TV Normal
                    soundTypeData.Add(SoundMode.Standard, SoundType.Normal);
                    soundTypeData.Add(SoundMode.Adative, SoundType.Normal);
                    soundTypeData.Add(SoundMode.Amplify, SoundType.Normal);
                    soundTypeData.Add(SoundMode.Game, SoundType.Normal);
                    break;
                case 2: //TV Bnd
                    soundTypeData.Add(SoundMode.Standard, SoundType.Normal);
                    soundTypeData.Add(SoundMode.Optimize, SoundType.Normal);
                    soundTypeData.Add(SoundMode.Amplify, SoundType.Normal);
                    soundTypeData.Add(SoundMode.Game, SoundType.Normal);
                    break;
                case 3: //TV LCD
                    soundTypeData.Add(SoundMode.Standard, SoundType.Normal);
                    soundTypeData.Add(SoundMode.Music, SoundType.Normal);
                    soundTypeData.Add(SoundMode.Movie, SoundType.Normal);
                    soundTypeData.Add(SoundMode.ClearVoice, SoundType.Normal);
                    soundTypeData.Add(SoundMode.Amplify, SoundType.Normal);
                    soundTypeData.Add(SoundMode.Game, SoundType.Normal);
                    break;
                default:
                    soundTypeData.Add(SoundMode.Standard, SoundType.Normal);
                    soundTypeData.Add(SoundMode.Amplify, SoundType.Normal);
                    soundTypeData.Add(SoundMode.Game, SoundType.Normal);
                    break;
            }

            soundTypeData.Add(SoundMode.SoundbarStandard, SoundType.Soundbar);
            soundTypeData.Add(SoundMode.SoundbarDtsVirtualX, SoundType.Soundbar);
            soundTypeData.Add(SoundMode.SoundbarMusic, SoundType.Soundbar);
            soundTypeData.Add(SoundMode.SoundbarSpeech, SoundType.Soundbar);
            soundTypeData.Add(SoundMode.SoundbarSport, SoundType.Soundbar);
            soundTypeData.Add(SoundMode.SoundbarMovie, SoundType.Soundbar);
            soundTypeData.Add(SoundMode.SoundbarNight, SoundType.Soundbar);
            soundTypeData.Add(SoundMode.SoundbarSurround, SoundType.Soundbar);
            soundTypeData.Add(SoundMode.SoundbarSmart, SoundType.Soundbar);
            soundTypeData.Add(SoundMode.SoundbarGame, SoundType.Soundbar);
            soundTypeData.Add(SoundMode.SoundbarAdaptive, SoundType.Soundbar);
            soundTypeData.Add(SoundMode.SoundbarBassBoost, SoundType.Soundbar);
            soundTypeData.Add(SoundMode.SoundbarAdaptivePlus, SoundType.Soundbar);
        }


        /// <summary>
        /// Every SoundMode member gets a UI type here, so the fallback in ElementBySoundMode
        /// applies only to values outside the enum.
        /// </summary>
        void InitializeSoundUiData()
        {
            soundUiData.Add(SoundMode.Standard, ResourceSoundMode.UIType.STANDARD);
            soundUiData.Add(SoundMode.Music, ResourceSoundMode.UIType.MUSIC);
            soundUiData.Add(SoundMode.Movie, ResourceSoundMode.UIType.MOVIE);
            soundUiData.Add(SoundMode.ClearVoice, ResourceSoundMode.UIType.CLEAR_VOICE2);
            soundUiData.Add(SoundMode.Optimize, ResourceSoundMode.UIType.OPTIMIZE);
            soundUiData.Add(SoundMode.Adative, ResourceSoundMode.UIType.ADAPTIVE);
            soundUiData.Add(SoundMode.Amplify, ResourceSoundMode.UIType.AMPLIFY);
            soundUiData.Add(SoundMode.Game, ResourceSoundMode.UIType.GAME_MODE);
            soundUiData.Add(SoundMode.SoundbarStandard, ResourceSoundMode.UIType.SOUNDBAR_STANDARD);
            soundUiData.Add(SoundMode.SoundbarDtsVirtualX, ResourceSoundMode.UIType.SOUNDBAR_DTSVIRTUALX);
            soundUiData.Add(SoundMode.SoundbarMusic, ResourceSoundMode.UIType.SOUNDBAR_MUSIC);
            soundUiData.Add(SoundMode.SoundbarSpeech, ResourceSoundMode.UIType.SOUNDBAR_SPEECH);
            soundUiData.Add(SoundMode.SoundbarSport, ResourceSoundMode.UIType.SOUNDBAR_SPORT);
            soundUiData.Add(SoundMode.SoundbarMovie, ResourceSoundMode.UIType.SOUNDBAR_MOVIE);
            soundUiData.Add(SoundMode.SoundbarNight, ResourceSoundMode.UIType.SOUNDBAR_NIGHT);
            soundUiData.Add(SoundMode.SoundbarSurround, ResourceSoundMode.UIType.SOUNDBAR_SURROUND);
            soundUiData.Add(SoundMode.SoundbarSmart, ResourceSoundMode.UIType.SOUNDBAR_SMART);
            soundUiData.Add(SoundMode.SoundbarGame, ResourceSoundMode.UIType.SOUNDBAR_GAME);
            soundUiData.Add(SoundMode.SoundbarAdaptive, ResourceSoundMode.UIType.SOUNDBAR_ADAPTIVE);
            soundUiData.Add(SoundMode.SoundbarBassBoost, ResourceSoundMode.UIType.SOUNDBAR_BASSBOOST);
            soundUiData.Add(SoundMode.SoundbarAdaptivePlus, ResourceSoundMode.UIType.SOUNDBAR_ADAPTIVEPLUS);
        }
    }
}
