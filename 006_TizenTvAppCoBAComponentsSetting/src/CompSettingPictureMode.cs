/*
 * Builds and drives the quick-settings picture-mode menu entry: it lists the picture modes the
 * video back end reports as usable, marks the current one, and moves to the next mode on each
 * select. Two static tables decide the list. pictureTypeData splits modes into cyclable ones and
 * ones that pin the menu to a single entry, and pictureUiData gives each mode its display type.
 * GenerateData fills pictureModeData under autoLock, on a worker thread when refreshed from
 * events, and GenerateElements turns it into Elements and CurrentElement. Back-end, config, signal
 * and game-detection events funnel into UpdateAllElements, which rate-limits rebuilds with a
 * timer. Moving to a regulated mode under the energy-regulation flag first asks the user through a
 * message box.
 */
using Tizen.Applications;
using Tizen.TV.System;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.BPI.Library;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core;
using Tizen.TV.Service.CoBA.Core.Manager;
using Tizen.TV.System.Config;
using Tizen.TV.System.Avoc;
using System.Runtime.InteropServices;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using BPI = Tizen.TV.Service.CoBA.BPI;

namespace Tizen.Tv.App.CoBA.Components.Setting
{

    public class CompSettingPictureMode : CompSettingAcceleratorBase, IConfigIntListener, ITimer, IEnableListener, ITvsSignalListener
    {
        public static readonly string CLASS_ID = "s/setting.layer.picturemode";

        /// <summary>
        /// Category of a picture mode as used by GenerateData to pick how the menu list is built.
        /// </summary>
        private enum PictureType
        {
            /// <summary>
            /// Modes that take part in cycling; they are offered to the back end for validation in
            /// UpdateNormalData.
            /// </summary>
            NormalType,
            /// <summary>
            /// Modes that, while active, make the menu show only that one mode, as built in
            /// UpdateDimData.
            /// </summary>
            Dim
        }

        /// <summary>
        /// One menu entry: the mode it applies and the UI element built for it by
        /// ElementByPictureMode.
        /// </summary>
        private struct PictureModeData
        {
            public PictureModeCommon.PictureMode pictureMode;
            public BPI.Element element;
        }

        /// <summary>
        /// Delay handed to the library timer that rate-limits rebuilds in UpdateAllElements.
        /// </summary>
        private static readonly uint TIMER_UPDATE_DELAY = 800;
        /// <summary>
        /// Menu entries keyed by position; keys are always 0..Count-1 without gaps, because both
        /// builders add with consecutive indexes, and GenerateElements, PictureModeSet and the
        /// index arithmetic rely on that. Guarded by autoLock because it is rebuilt on a worker
        /// thread.
        /// </summary>
        private Dictionary<int, PictureModeData> pictureModeData = new Dictionary<int, PictureModeData>();
        private Dictionary<int, PictureModeData> tempModeData = new Dictionary<int, PictureModeData>();
        /// <summary>
        /// Position of the active mode in pictureModeData and Elements; reset to 0 on each rebuild
        /// and moved by TogglePictureMode and the message-box buttons.
        /// </summary>
        private int currentIndex = 0; // data index

        /// <summary>
        /// Stays null if the library cannot create the timer in Run.
        /// </summary>
        private CSTimer updateTimer = null;
        /// <summary>
        /// True from the first rebuild until OnTimer fires; while set, further update requests are
        /// deferred instead of run at once.
        /// </summary>
        private bool timerInProgress = false;
        /// <summary>
        /// Set when events arrived during the timer window, so OnTimer runs one more rebuild
        /// covering all of them.
        /// </summary>
        private bool updateRequested = false;

        /// <summary>
        /// Filled once in the constructor; every mode listed here is either cyclable or
        /// single-entry.
        /// </summary>
        private Dictionary<PictureModeCommon.PictureMode, PictureType> pictureTypeData = new Dictionary<PictureModeCommon.PictureMode, PictureType>();
        /// <summary>
        /// Filled once in the constructor; a mode absent here is treated as unknown by OnSelected
        /// and OnVconfCallBack and falls back to a Dynamic element.
        /// </summary>
        private Dictionary<PictureModeCommon.PictureMode, ResourcePictureMode.UIType> pictureUiData = new Dictionary<PictureModeCommon.PictureMode, ResourcePictureMode.UIType>();

        public CompSettingPictureMode(Component parent, string instanceId) : base(parent, CLASS_ID, instanceId)
        {
            // Both tables must be filled before GenerateData, since building the list reads them.
            InitializePictureTypeData();
            InitializePictureUiData();

            // With the cache in use, building is deferred until the first refresh after
            // UpdateByOnShow.
            if (!useCache)
            {
                GenerateData();
                GenerateElements();
            }
        }

        ~CompSettingPictureMode()
        {
        }
        // Component Lifecycle
        public override void Run(int syncCount = 0)
        {
            // The timer is created per run; if creation throws, the error is only logged and
            // updateTimer stays null.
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

            // Cached instances register later, in UpdateByOnShow, without forcing an enable
            // update.
            if (!useCache)
            {
                RegisterUpdateHandler(true);
            }
            UpdateElements();
        }

        public override void OnExit()
        {
            // Unregisters only when useCache is false; UpdateAllElementsAsync clears useCache, so
            // a cached instance that has refreshed once is unregistered here as well.
            base.OnExit();

            if (!useCache)
            {
                UnregisterUpdateHandler();
            }
        }

        public override void UpdateByOnShow()
        {
            FSLogger.DebugC("UpdateByOnShow");

            // The cached path registers listeners here because Run skipped it; force is false
            // because UpdateAllElementsAsync calls UpdateEnable after the rebuild.
            if (useCache)
            {
                RegisterUpdateHandler(false);
            }

            UpdateAllElements();

            base.UpdateByOnShow();
        }

        public override string VoiceSelectCommandSid()
        {
            return "UID_P_MODE";
        }

        public override bool WantToMaintainLastFocus()
        {
            return CheckMenuReturnType("eden-picture-setup");
        }

        public static Component Alloc(Component parent, string instanceId)
        {
            return new CompSettingPictureMode(parent, instanceId);
        }

        // event handler
        public override void OnSelected(BPI.Element element)
        {
            // Any exception from reading or switching the mode is logged rather than passed to the
            // caller.
            try
            {
                base.OnSelected(element);

                PictureModeCommon.PictureMode currentMode = PictureModeCommon.CurrentPictureMode();

                // NewHome has no own table entry; it is treated as Standard, which matches the
                // single Standard entry GenerateElements builds for it.
                if (currentMode == PictureModeCommon.PictureMode.NewHome)
                    currentMode = PictureModeCommon.PictureMode.Standard;

                if (pictureUiData.ContainsKey(currentMode) == false)
                {
                    // unknown picture mode
                    return;
                }

                // When the helper reports the mode's UI type as disabled, selection stops here
                // without switching.
                if (PictureModeCommon.ShowDisableInfomation(pictureUiData[currentMode]))
                {
                    return;
                }

                if (useCache)
                {
                    // onselect event will be triggered in cache scene while data initializing
                    // There is nothing to do in this case.
                    return;
                }

                // Reached only for a known, enabled mode outside the cache scene; advances to the
                // next mode in the list.
                TogglePictureMode();
            }
            catch (Exception e)
            {
                FSLogger.Exception(e);
            }
        }

        private void UpdatePictureMode()
        {
            // PictureModeSet may rebuild Elements to match pictureModeData, so it runs before
            // Elements is indexed with currentIndex.
            PictureModeSet();
            CurrentElement = Elements[currentIndex];
            UpdateItem();
            // Reports the selection only after the mode was applied and the item refreshed.
            KPIManager.SendSelect(this);
        }

        // accelerator
        public override string AcceleratorInfo()
        {
            // For example, with the Standard mode active this yields "PM_Standard".
            return "PM_" + PictureModeCommon.CurrentPictureMode().ToString();
        }

        // update handler
        private void RegisterUpdateHandler(bool force = true)
        {
            // Subscribes to every source that can change the list or the enable state: the
            // game-detection key, four back-end events, the Dim config key, the professional-mode
            // signal and the menu enable checker. UnregisterUpdateHandler removes the same set.
            FSLogger.DebugC("Step 1");
            // register vconf
            Vconf.NotifyKeyChanged("memory/detection/game", new Vconf.VconfCallBack(OnVconfCallBack), IntPtr.Zero);
            FSLogger.DebugC("Step 2");
            // register avoc callback
            Avocd.PictureModeChanged += OnAvocPictureModeChanged;
            Avocd.AiTechIlluminationStatus += OnAvocIlluminationChanged;
            Avocd.HdrModeChanged += OnAvocHdrModeChanged;
            Avocd.FmmSignalStatus += OnAvocFmmChanged;
            FSLogger.DebugC("Step 3");
            // register config manager
            FSConfigAdapter.GetInstance().RegisterConfigIntChanged(FSConfigAdapter.IntKey.Dim, this);

            // for update floating message
            Singleton<TVSSignalSubscriber>.GetInstance().Subscribe(Tizen.TV.Broadcast.TVService.Types.SignalType.ProfessionalModeStatus, this);
            Singleton<CompSettingEnableChecker>.GetInstance().RegisterEnableChanged(CompSettingEnableChecker.PICTURE_MODE_MENU_ID, this);

            // When force is true, the enable state is computed at once instead of waiting for the
            // next rebuild.
            if (force)
            {
                UpdateEnable();
            }
        }

        private void UnregisterUpdateHandler()
        {
            // unregister vconf
            Vconf.IgnoreKeyChanged("memory/detection/game", new Vconf.VconfCallBack(OnVconfCallBack));

            // unregister avoc callback
            Avocd.PictureModeChanged -= OnAvocPictureModeChanged;
            Avocd.AiTechIlluminationStatus -= OnAvocIlluminationChanged;
            Avocd.HdrModeChanged -= OnAvocHdrModeChanged;
            Avocd.FmmSignalStatus -= OnAvocFmmChanged;

            // unregister config manager
            FSConfigAdapter.GetInstance().UnregisterConfigIntChanged(FSConfigAdapter.IntKey.Dim, this);

            // Mirrors the subscriptions made in RegisterUpdateHandler so that no callback reaches
            // this instance after exit.
            Singleton<TVSSignalSubscriber>.GetInstance().Unsubscribe(Tizen.TV.Broadcast.TVService.Types.SignalType.ProfessionalModeStatus, this);
            Singleton<CompSettingEnableChecker>.GetInstance().UnregisterEnableChanged(CompSettingEnableChecker.PICTURE_MODE_MENU_ID, this);
        }

        private void OnVconfCallBack(IntPtr node, IntPtr userData)
        {
            try
            {
                // The native node pointer is read as a key node only to log which key changed; the
                // decision below depends on the current mode alone.
                VconfKeyNode keyNode = Marshal.PtrToStructure<VconfKeyNode>(node);
                string keyName = Marshal.PtrToStringAnsi(keyNode.keyname);
                FSLogger.InfoC("keyNode name: %s1", s1: keyName);

                // The mode is read after the key change, so the check uses the mode now in effect.
                PictureModeCommon.PictureMode previousMode = PictureModeCommon.CurrentPictureMode();
                FSLogger.InfoC("Current Picture Mode: %s1", s1: FSLogger.GetEnumName(previousMode));

                if (pictureUiData.ContainsKey(previousMode) == false)
                {
                    FSLogger.DebugC("pictureUiData do not contain: %s1", s1: FSLogger.GetEnumName(previousMode));
                    return;
                }

                FSLogger.InfoC("Current Picture UI type: %s1", s1: FSLogger.GetEnumName(pictureUiData[previousMode]));

                // Only game-type UI entries depend on the detection key, so other modes skip the
                // refresh; unlike the other events, this one updates elements directly without
                // going through the rebuild timer.
                if ((pictureUiData[previousMode] == ResourcePictureMode.UIType.Game) ||
                    (pictureUiData[previousMode] == ResourcePictureMode.UIType.GameHdr) ||
                    (pictureUiData[previousMode] == ResourcePictureMode.UIType.GameHdrAmd))
                {
                    UpdateElements();
                    UpdateItem();
                }
            }
            catch (Exception e)
            {
                FSLogger.Exception(e);
            }
        }

        public void OnChange(FSConfigAdapter.IntKey key, int changedValue)
        {
            FSLogger.DebugC("OnCommonConfigChanged key : %s1 /changedValue: %d1", d1: changedValue, s1: FSLogger.GetEnumName(key));

            // Only the Dim key is registered, so this is the only key that triggers a rebuild; any
            // other key is ignored.
            switch (key)
            {
                case FSConfigAdapter.IntKey.Dim:
                {
                    UpdateAllElements();
                }
                break;
            }
        }

        public void OnTvsSignalReceived(Tizen.TV.Broadcast.TVService.Types.SignalType signal)
        {
            FSLogger.DebugC("OnTvsSignalReceived signal: %s1", s1: FSLogger.GetEnumName(signal));
            // Only the professional-mode status signal is subscribed; it triggers a full rebuild
            // so the list matches the new state.
            switch (signal)
            {
                case Tizen.TV.Broadcast.TVService.Types.SignalType.ProfessionalModeStatus:
                    UpdateAllElements();
                    break;

            }
        }

        private void OnAvocPictureModeChanged(object sender, AvocPictureModeChangedEventArgs e)
        {
            // Mode changes made elsewhere can swap the list between single-entry and cyclable, so
            // the whole list is rebuilt.
            FSLogger.DebugC("OnAvocPictureModeChanged ");
            UpdateAllElements();
        }

        private void OnAvocIlluminationChanged(object sender, AvocAiTechIlluminationStatusEventArgs e)
        {
            // A null event argument is logged as -1; the rebuild does not use the value.
            FSLogger.DebugC("OnAvoicIlluminationChanged: %d1", d1: e?.Option ?? -1);
            UpdateAllElements();
        }

        private void OnAvocHdrModeChanged(object sender, AvocHdrModeChangedEventArgs e)
        {
            FSLogger.DebugC("OnAvocHdrModeChanged: %d1", d1: e?.Option ?? -1);
            UpdateAllElements();
        }

        private void OnAvocFmmChanged(object sender, AvocFmmSignalStatusEventArgs e)
        {
            FSLogger.DebugC("OnAvocFmmChanged: %d1", d1: e?.Option ?? -1);
            UpdateAllElements();
        }

        private void UpdateAllElements()
        {
            FSLogger.DebugC("UpdateAllElements");
            // In standby the request is dropped entirely, without setting updateRequested.
            if (IsStandByMode())
            {
                FSLogger.DebugC("Skip update stand by powerstate");
            }
            else
            {
                // While the quick-settings view is not showing, the request is dropped without
                // scheduling anything.
                if (CompSettingCommon.QuickSettingShowState() == false)
                {
                    return;
                }

                FSLogger.DebugC("timerInProgress:%s1", s1: timerInProgress ? "T" : "F");
                // A request arriving during the timer window is merged: the flag records it and
                // the timer is restarted, so a burst of events ends in one rebuild after the last
                // of them. For example, three events close together cause one immediate rebuild
                // and one more when OnTimer fires.
                if (timerInProgress == true)
                {
                    updateRequested = true;
                    updateTimer.Stop(true);
                    updateTimer.Start();
                    return;
                }

                // The first request rebuilds at once and opens the timer window that defers later
                // ones.
                updateTimer.Start();
                timerInProgress = true;

                // The async method runs synchronously only until its first await, so this lock
                // covers just the start; GenerateData takes autoLock again on the worker thread
                // and waits until it is released here.
                lock (autoLock)
                {
                    UpdateAllElementsAsync();
                }
            }
        }

        private async void UpdateAllElementsAsync()
        {
            FSLogger.DebugC("UpdateAllElementsAsync");
            // Querying the back end runs on a worker thread; pictureModeData is guarded by
            // autoLock for this reason.
            await Task.Run(() =>
            {
                GenerateData();
            });
            // Runs after the data is ready; GenerateElements copies the data under the lock before
            // building elements.
            GenerateElements();
            UpdateEnable();
            // Clearing the cache flag lets OnSelected switch modes and makes OnExit unregister
            // listeners from now on.
            useCache = false;
        }

        private void GenerateData()
        {
            FSLogger.DebugC("");

            // The HDR type is refreshed before the list is built so the modes read below reflect
            // the current signal.
            PictureModeCommon.UpdateHdrType();

            // pictureModeData and currentIndex may be modified by both UI and non-UI threads.
            // Make sure those are not modified by different thread at the same time.
            lock(autoLock) {
                // currentIndex is reset to 0 here; GenerateElements later moves it to the active
                // mode if that mode is in the list.
                currentIndex = 0;
                pictureModeData.Clear();

                // generate pictureModeData
                if (UpdateDimData(pictureModeData) == false)
                {
                    UpdateNormalData(pictureModeData);
                }
            }
        }

        private void GenerateElements()
        {
            FSLogger.DebugC("");

            // Works on a copy so the lock is not held while elements are built and the current
            // mode is read.
            Dictionary<int, PictureModeData> tempData = new Dictionary<int, PictureModeData>();
            lock (autoLock)
            {
                // On empty data, Elements and CurrentElement are left as they were.
                if (pictureModeData.Count == 0)
                {
                    FSLogger.ErrorC("PictureModeData is empty");
                    return;
                }

                FSLogger.DebugC("GenerateElements pictureModeData count: %d1", d1: pictureModeData.Count);
                tempData = new Dictionary<int, PictureModeData>(pictureModeData);
            }

            PictureModeCommon.PictureMode currentMode = PictureModeCommon.CurrentPictureMode();
            // NewHome replaces the whole list with one Standard entry, so the menu shows Standard
            // and cycling has only that entry to move between.
            if (currentMode == PictureModeCommon.PictureMode.NewHome)
            {
                currentMode = PictureModeCommon.PictureMode.Standard;
                tempData.Clear();
                PictureModeData standardData = new PictureModeData();
                standardData.pictureMode = PictureModeCommon.PictureMode.Standard;
                standardData.element = ElementByPictureMode(PictureModeCommon.PictureMode.Standard);
                tempData.Add(0, standardData);
            }
            // Indexing tempData by position needs its keys to be 0..Count-1, which both builders
            // and the NewHome branch keep.
            Elements = new BPI.Element[tempData.Count];
            for (int dataIndex = 0; dataIndex < tempData.Count; dataIndex++)
            {
                Elements[dataIndex] = tempData[dataIndex].element;

                // If no entry matches the current mode, currentIndex keeps the value set by
                // GenerateData, usually 0, and the first entry is shown.
                if (currentMode == tempData[dataIndex].pictureMode)
                {
                    currentIndex = dataIndex;
                }
            }

            FSLogger.DebugC("currentIndex: %d1", d1: currentIndex);
            CurrentElement = Elements[currentIndex];
        }

        private Boolean UpdateDimData(Dictionary<int, PictureModeData> modeData)
        {
            // dim menu can have only one mode.
            PictureModeCommon.PictureMode currentMode = PictureModeCommon.CurrentPictureMode();
            // Only modes marked Dim in pictureTypeData are compared with the active mode; at most
            // one entry is added, always at key 0, and the method returns on the first match.
            foreach (PictureModeCommon.PictureMode mode in from p in pictureTypeData where p.Value == PictureType.Dim select p.Key)
            {
                if (mode == currentMode)
                {
                    PictureModeData data = new PictureModeData {
                        pictureMode = mode,
                        element = ElementByPictureMode(mode)
                    };

                    modeData.Add(0, data);

                    FSLogger.DebugC("Dim Picture mode: %s1", s1: FSLogger.GetEnumName(mode));
                    return true;
                }
            }
            return false;
        }

        private void UpdateNormalData(Dictionary<int, PictureModeData> modeData)
        {
            // Running position for accepted modes, so keys come out as 0, 1, 2 with no gaps.
            int dataIndex = 0;
            Dictionary<int, int> inputDic = new Dictionary<int, int>();
            foreach (KeyValuePair<PictureModeCommon.PictureMode, PictureType> data in pictureTypeData)
            {
                if (data.Value == PictureType.NormalType)
                {
                    // Every cyclable mode is sent to the back end as its integer value with a
                    // placeholder of -1, which the check call replaces per entry.
                    inputDic.Add((int)data.Key, -1);
                }
            }
            LibavocEnum.AvocErrore avocRet = LibavocEnum.AvocErrore.AvocErrorNone;
            using (new CheckDeadlock())
            {
                // The back end writes its verdict for each mode into the same dictionary; the call
                // is wrapped in a deadlock check.
                avocRet = Avocd.AvocCheckPictureModeByGroup(ref inputDic);
            }
            Dictionary<int, int> callibrateDic = new Dictionary<int, int>();
            if (avocRet == LibavocEnum.AvocErrore.AvocErrorNone || avocRet == LibavocEnum.AvocErrore.AvocErrorNone)
            {
                foreach (KeyValuePair<int, int> verifiedData in inputDic)
                {
                    // Only entries the back end marks as 1 enter the list; other values, including
                    // the -1 placeholder if left untouched, are skipped.
                    if (verifiedData.Value != 1)
                    {
                        // do nothing
                    }
                    else
                    {
                        FSLogger.InfoC("AvocPictureModee: %s1", s1: FSLogger.GetEnumName((LibavocEnum.AvocPictureModee)verifiedData.Key));
                        PictureModeData data = new PictureModeData {
                            pictureMode = (PictureModeCommon.PictureMode)verifiedData.Key,
                            element = ElementByPictureMode((PictureModeCommon.PictureMode)verifiedData.Key)
                        };
                        // Entries are appended in the order inputDic enumerates after the call,
                        // which decides the cycling order in the menu.
                        modeData.Add(dataIndex++, data);
                        // Collects the accepted modes with value 1 for UpdateCallibrate below.
                        callibrateDic.Add(verifiedData.Key, 1);
                    }
                }
            }

            // This case comes in this function before AVOC initialized and In this case verifiedDic records 0(disable) for all picture modes
            // So No PictureModeData is added here, and it causes hanging during Picture Mode sync.
            // Default PictureMode - Standard is added to modeData to avoid this issue.
            if (modeData.Count == 0)
            {
                FSLogger.ErrorC("AVOC not ready case, add default data: %s1", s1: FSLogger.GetEnumName(avocRet));
                PictureModeData standardData = new PictureModeData();
                standardData.pictureMode = PictureModeCommon.PictureMode.Standard;
                standardData.element = ElementByPictureMode(PictureModeCommon.PictureMode.Standard);
                modeData.Add(dataIndex++, standardData);
                callibrateDic.Add(65537, 1);
            }

            // The accepted set, or the Standard fallback entry, is handed on even when the
            // back-end call failed.
            PictureModeCommon.UpdateCallibrate(callibrateDic);
        }

        private BPI.Element ElementByPictureMode(PictureModeCommon.PictureMode pictureMode)
        {
            // Each call creates a new element carrying the current settingEnable value.
            if (pictureUiData.ContainsKey(pictureMode))
            {
                return new PictureModeElement(this, pictureUiData[pictureMode], settingEnable, pictureMode);
            }

            FSLogger.DebugC("Wrong Picture Mode: %s1", s1: FSLogger.GetEnumName(pictureMode));
            // An unmapped mode still yields an element, showing and applying Dynamic instead of
            // the requested mode.
            return new PictureModeElement(this, ResourcePictureMode.UIType.Dynamic, settingEnable, PictureModeCommon.PictureMode.Dynamic);
        }

        private void TogglePictureMode()
        {
            using (new CheckDeadlock())
            {
                try
                {
                    // Reading the live mode rather than trusting currentIndex keeps cycling
                    // correct after the mode was changed elsewhere.
                    PictureModeCommon.PictureMode currentMode = PictureModeCommon.CurrentPictureMode();

                    FSLogger.DebugC("Previous currentIndex: %d1", d1: currentIndex);
                    int count = 0;

                    // pictureModeData and currentIndex may be modified by both UI and non-UI threads.
                    // Make sure those are not modified by different thread at the same time.
                    lock(autoLock) {
                        // If the live mode is not in the list, FirstOrDefault yields a default
                        // pair whose Key is 0, so cycling continues from the first entry.
                        currentIndex = pictureModeData.Where(obj => obj.Value.pictureMode == currentMode).FirstOrDefault().Key;
                        count = pictureModeData.Count;
                    }
                    FSLogger.DebugC("Adjust currentIndex: %d1", d1: currentIndex);

                    // Wraps around the list; for example, with 3 entries and currentIndex 2,
                    // nextIndex is (2 + 1) % 3 = 0. An empty list makes the modulo throw, and the
                    // catch below logs it.
                    int nextIndex = (currentIndex + 1) % count;
                    // When the next mode is regulated, a confirmation box is shown and
                    // currentIndex stays on the current mode, so the buttons can continue from
                    // there.
                    if (EnergyRegulationCheck(nextIndex))
                    {
                        return;
                    }

                    currentIndex = nextIndex;

                    UpdatePictureMode();
                }
                catch (Exception e)
                {
                    FSLogger.Exception(e);
                }
            }
        }

        private bool EnergyRegulationCheck(int nextIndex)
        {
            // Without the regulation flag no mode is blocked, and the dictionary is not read.
            if (CompSettingCommon.FlagEnergyRegulation == false)
            {
                return false;
            }

            PictureModeCommon.PictureMode currentMode = PictureModeCommon.PictureMode.Dynamic;
            lock (autoLock)
            {
                currentMode = pictureModeData[nextIndex].pictureMode;
            }

            FSLogger.InfoC("EnergyRegulationCheck: %d1, picture Mode: %s1", d1: nextIndex, s1: FSLogger.GetEnumName(currentMode));

            // Returns true after showing the confirmation box for a regulated mode, with the
            // mode's display name filled into the text; the caller must then wait for a button
            // instead of switching.
            switch (currentMode)
            {
                case PictureModeCommon.PictureMode.Dynamic:
                case PictureModeCommon.PictureMode.MultiviewDynamic:
                case PictureModeCommon.PictureMode.DynamicHdr:
                    ShowEnergyRegulationMessageBox(ResourceSettingHelper.Text("COM_SID_DYNAMIC"));
                    return true;
                case PictureModeCommon.PictureMode.Standard:
                case PictureModeCommon.PictureMode.MultiviewStandard:
                case PictureModeCommon.PictureMode.StandardHdr:
                    // Standard variants are regulated only when this custom system feature is
                    // enabled; otherwise they switch without a prompt.
                    if (system_info.GetCustomBoolean("com.quavilor/featureconf/product.eco_picture_mode_support") == false)
                        return false;
                    ShowEnergyRegulationMessageBox(ResourceSettingHelper.Text("COM_SID_STANDARD_KR_PICTURE_MALEID"));
                    return true;
                case PictureModeCommon.PictureMode.Entertain:
                case PictureModeCommon.PictureMode.DynamicPcHdr:
                    ShowEnergyRegulationMessageBox(ResourceSettingHelper.Text("SID_ENTERTAIN"));
                    return true;
                case PictureModeCommon.PictureMode.FilmMaker:
                case PictureModeCommon.PictureMode.FilmMakerHdr:
                    ShowEnergyRegulationMessageBox(ResourceSettingHelper.Text("TV_SID_PICTURE_FLIMMAKER_MODE"));
                    return true;
                case PictureModeCommon.PictureMode.Movie:
                case PictureModeCommon.PictureMode.MultiviewMovie:
                case PictureModeCommon.PictureMode.MovieHdr:
                    ShowEnergyRegulationMessageBox(ResourceSettingHelper.Text("COM_SID_MOVIE"));
                    return true;
                case PictureModeCommon.PictureMode.RetailBright:
                    ShowEnergyRegulationMessageBox(ResourceSettingHelper.Text("TV_SID_SETTINGS_RETAILE_BRIGHT"));
                    return true;
                case PictureModeCommon.PictureMode.RetailDark:
                    ShowEnergyRegulationMessageBox(ResourceSettingHelper.Text("TV_SID_SETTINGS_RETAILE_DARK"));
                    return true;
                case PictureModeCommon.PictureMode.CalDay:
                case PictureModeCommon.PictureMode.CalDayHdr:
                    ShowEnergyRegulationMessageBox(ResourceSettingHelper.Text("SID_CAL_DAY"));
                    return true;
                case PictureModeCommon.PictureMode.CalNight:
                case PictureModeCommon.PictureMode.CalNightHdr:
                    ShowEnergyRegulationMessageBox(ResourceSettingHelper.Text("SID_CAL_NIGHT"));
                    return true;
                case PictureModeCommon.PictureMode.AdativePicture:
                case PictureModeCommon.PictureMode.AdativePictureHdr:
                    ShowEnergyRegulationMessageBox(ResourceSettingHelper.Text("TV_SID_SETTINGS_PRIVACY_CBJUL_OPTIMIZED"));
                    return true;
                case PictureModeCommon.PictureMode.ComfortPicture:
                case PictureModeCommon.PictureMode.ComfortPictureHdr:
                    ShowEnergyRegulationMessageBox(ResourceSettingHelper.Text("TV_SID_SETTINGS_PRIVACY_CBJUL_COMFORT"));
                    return true;
                // Modes not listed, such as Eco or PcStandard, switch without confirmation.
                default:
                    return false;
            }
        }

        private void PictureModeSet()
        {
            FSLogger.DebugC("Set currentIndex: %d1, pictureMode: %s1, Ai_brightness: %d2", d1: currentIndex, s1: FSLogger.GetEnumName(pictureModeData[currentIndex].pictureMode), d2: FSConfigAdapter.GetInstance().GetConfigInt(FSConfigAdapter.IntKey.AiBrightness));
            using (new CheckDeadlock())
            {
                // The mode is sent as a user change, with its enum value cast to the back-end mode
                // type.
                int avocRet = Avocd.AvocSetPictureMode((LibavocEnum.AvocPictureModee)pictureModeData[currentIndex].pictureMode, LibavocEnum.AvocSaveTypee.AVOC_USER_CHANGE);
                FSLogger.DebugC("AvocSetPictureMode return: %d1", d1: avocRet);
            }
            // Elements can differ in length from pictureModeData, for example after the NewHome
            // branch built a single entry, so it is rebuilt from the data before UpdatePictureMode
            // indexes it.
            if (Elements == null || Elements.Length != pictureModeData.Count)
            {
                FSLogger.DebugC("Elements.Length:  %d1, make Elements", d1: Elements?.Length ?? -1);
                Elements = new BPI.Element[pictureModeData.Count];
                for (int index = 0; index < pictureModeData.Count; index++)
                {
                    Elements[index] = pictureModeData[index].element;
                }
                UpdateElements();
            }
        }

        private void ShowEnergyRegulationMessageBox(string option)
        {
            // The first button continues with the regulated mode, the second keeps looking for a
            // mode past it.
            List<MessageBox.Button> listButtons = new List<MessageBox.Button>()
            {
                new MessageBox.Button(ResourcePictureMode.Text(ResourcePictureMode.TextType.ContinueOK), OnOkButtonSelected),
                new MessageBox.Button(ResourcePictureMode.Text(ResourcePictureMode.TextType.CONTINUE_KEEP), OnCancelButtonSelected)
            };

            string title = ResourcePictureMode.Text(ResourcePictureMode.TextType.WARNING);
            string contents = string.Format(ResourcePictureMode.Text(ResourcePictureMode.TextType.CONTINUE_CHANGE_PIC_MODE), option);
            // The message box is created and shown inside the callback passed to the event
            // manager, not here.
            FSEventManager.Send<FSEventManager.Object>((o) =>
            {
                MessageBox messageBox = new MessageBox(title, contents, listButtons, 0, DimType.Dim);
                messageBox.Show();
            });
        }

        private void OnCancelButtonSelected()
        {
            // The count is read under the lock; an empty list returns before any modulo by zero.
            int count = 0;
            lock (autoLock)
            {
                if (pictureModeData.Count == 0)
                {
                    return;
                }
                count = pictureModeData.Count;
            }

            // currentIndex still points at the mode active before the prompt, so this step lands
            // on the regulated mode the user declined.
            currentIndex = (currentIndex + 1) % count;

            int nextIndex = (currentIndex + 1) % count;
            // Tries the mode after the declined one; for example, with 4 entries and currentIndex
            // 1, it moves to 2 and tests 3. If that one is regulated too, another prompt is shown
            // and currentIndex stays at 2.
            if (EnergyRegulationCheck(nextIndex))
            {
                return;
            }

            currentIndex = nextIndex;

            UpdatePictureMode();
        }

        private void OnOkButtonSelected()
        {
            // An empty list returns without changing anything.
            int count = 0;
            lock (autoLock)
            { 
                if (pictureModeData.Count == 0)
                {
                    return;
                }
                count = pictureModeData.Count;
            }

            // Steps onto the regulated mode that was confirmed and applies it without checking
            // again.
            currentIndex = (currentIndex + 1) % count;
            UpdatePictureMode();
        }

        public override void UpdateEnable()
        {
            // The checker recomputes the enable state first, and the cached flag is read
            // afterwards, so the order of these two calls matters.
            Singleton<CompSettingEnableChecker>.GetInstance().UpdateMenuEnable(CompSettingEnableChecker.PICTURE_MODE_MENU_ID);
            Singleton<CompSettingEnableChecker>.GetInstance().FlagMenuEnableCache(CompSettingEnableChecker.PICTURE_MODE_MENU_ID, out var flagMenuEnableCache);
            SetEnableStatus(flagMenuEnableCache);
        }

        public void OnChange(string key, bool changedValue)
        {
            FSLogger.DebugC("key: %s1, changedValue: %s2", s1: key, s2: changedValue ? "T" : "F");

            // The checker pushes the new value, so it is applied directly without recomputing.
            SetEnableStatus(changedValue);
        }

        public bool OnTimer()
        {
            FSLogger.DebugC("OnTimer");
            // Runs the single deferred rebuild for events merged during the timer window, and
            // clears the flag afterwards.
            if (updateRequested == true)
            {
                lock (autoLock)
                {
                    UpdateAllElementsAsync();
                }
                updateRequested = false;
            }
            // Closes the timer window so the next request rebuilds at once.
            timerInProgress = false;
            return false;
        }

        private void InitializePictureTypeData()
        {
            // Any mode the back end can report that should appear in the cycling list must be
            // added here as NormalType, and in pictureUiData to get its own element.
            pictureTypeData.Add(PictureModeCommon.PictureMode.Dynamic, PictureType.NormalType);
            pictureTypeData.Add(PictureModeCommon.PictureMode.DynamicHdr, PictureType.NormalType);
            pictureTypeData.Add(PictureModeCommon.PictureMode.MultiviewDynamic, PictureType.NormalType);
            pictureTypeData.Add(PictureModeCommon.PictureMode.Entertain, PictureType.NormalType);
            pictureTypeData.Add(PictureModeCommon.PictureMode.DynamicPcHdr, PictureType.NormalType);
            pictureTypeData.Add(PictureModeCommon.PictureMode.Standard, PictureType.NormalType);
            pictureTypeData.Add(PictureModeCommon.PictureMode.MultiviewStandard, PictureType.NormalType);
            pictureTypeData.Add(PictureModeCommon.PictureMode.StandardHdr, PictureType.NormalType);
            pictureTypeData.Add(PictureModeCommon.PictureMode.PcStandard, PictureType.NormalType);
            pictureTypeData.Add(PictureModeCommon.PictureMode.PcStandardHdr, PictureType.NormalType);
            pictureTypeData.Add(PictureModeCommon.PictureMode.Eco, PictureType.NormalType);
            pictureTypeData.Add(PictureModeCommon.PictureMode.MultiviewEco, PictureType.NormalType);
            pictureTypeData.Add(PictureModeCommon.PictureMode.EcoHdr, PictureType.NormalType);
            pictureTypeData.Add(PictureModeCommon.PictureMode.Movie, PictureType.NormalType);
            pictureTypeData.Add(PictureModeCommon.PictureMode.MultiviewMovie, PictureType.NormalType);
            pictureTypeData.Add(PictureModeCommon.PictureMode.MovieHdr, PictureType.NormalType);
            pictureTypeData.Add(PictureModeCommon.PictureMode.CalNight, PictureType.NormalType);
            pictureTypeData.Add(PictureModeCommon.PictureMode.CalDay, PictureType.NormalType);
            pictureTypeData.Add(PictureModeCommon.PictureMode.CalNightHdr, PictureType.NormalType);
            pictureTypeData.Add(PictureModeCommon.PictureMode.CalDayHdr, PictureType.NormalType);
            pictureTypeData.Add(PictureModeCommon.PictureMode.AdativePicture, PictureType.NormalType);
            pictureTypeData.Add(PictureModeCommon.PictureMode.AdativePictureHdr, PictureType.NormalType);
            pictureTypeData.Add(PictureModeCommon.PictureMode.ComfortPicture, PictureType.NormalType);
            pictureTypeData.Add(PictureModeCommon.PictureMode.ComfortPictureHdr, PictureType.NormalType);
            // Projectors omit the retail modes from both tables, so they are never offered and are
            // treated as unknown.
            if (FSSystemProperty.IsProjector == false)
            {
                pictureTypeData.Add(PictureModeCommon.PictureMode.RetailBright, PictureType.NormalType);
                pictureTypeData.Add(PictureModeCommon.PictureMode.RetailDark, PictureType.NormalType);
            }
            pictureTypeData.Add(PictureModeCommon.PictureMode.FilmMaker, PictureType.NormalType);
            pictureTypeData.Add(PictureModeCommon.PictureMode.FilmMakerHdr, PictureType.NormalType);
            // Game and related modes are single-entry: while one is active, the menu shows only
            // it.
            pictureTypeData.Add(PictureModeCommon.PictureMode.Game, PictureType.Dim);
            pictureTypeData.Add(PictureModeCommon.PictureMode.GameHdr, PictureType.Dim);
            pictureTypeData.Add(PictureModeCommon.PictureMode.GameHdrBasic, PictureType.Dim);
            pictureTypeData.Add(PictureModeCommon.PictureMode.GameHdrAdv, PictureType.Dim);
            pictureTypeData.Add(PictureModeCommon.PictureMode.GameHdr10p, PictureType.Dim);
            pictureTypeData.Add(PictureModeCommon.PictureMode.GameHdr10pAdv, PictureType.Dim);
            pictureTypeData.Add(PictureModeCommon.PictureMode.PcGame, PictureType.Dim);
            pictureTypeData.Add(PictureModeCommon.PictureMode.PcGameHdr, PictureType.Dim);
            pictureTypeData.Add(PictureModeCommon.PictureMode.PcGameHdrAdv, PictureType.Dim);
            pictureTypeData.Add(PictureModeCommon.PictureMode.PcGameHdr10p, PictureType.Dim);
            pictureTypeData.Add(PictureModeCommon.PictureMode.PcGameHdr10pAdv, PictureType.Dim);
            pictureTypeData.Add(PictureModeCommon.PictureMode.PcGameHdrBasic, PictureType.Dim);
            pictureTypeData.Add(PictureModeCommon.PictureMode.GameOrg, PictureType.Dim);
            pictureTypeData.Add(PictureModeCommon.PictureMode.GameCustom1, PictureType.Dim);
            pictureTypeData.Add(PictureModeCommon.PictureMode.GameCustom2, PictureType.Dim);
            pictureTypeData.Add(PictureModeCommon.PictureMode.PcGameOrg, PictureType.Dim);
            pictureTypeData.Add(PictureModeCommon.PictureMode.PcGameCustom1, PictureType.Dim);
            pictureTypeData.Add(PictureModeCommon.PictureMode.PcGameCustom2, PictureType.Dim);
            pictureTypeData.Add(PictureModeCommon.PictureMode.GameBoost, PictureType.Dim);
            pictureTypeData.Add(PictureModeCommon.PictureMode.GameBoostHdr, PictureType.Dim);
            pictureTypeData.Add(PictureModeCommon.PictureMode.GameFreeSyncPro, PictureType.Dim);
            pictureTypeData.Add(PictureModeCommon.PictureMode.GamePCFreeSyncPro, PictureType.Dim);
            pictureTypeData.Add(PictureModeCommon.PictureMode.GameHdrAmd, PictureType.Dim);
            pictureTypeData.Add(PictureModeCommon.PictureMode.GamePcHdrAmd, PictureType.Dim);
            pictureTypeData.Add(PictureModeCommon.PictureMode.GameRpg, PictureType.Dim);
            pictureTypeData.Add(PictureModeCommon.PictureMode.GameRts, PictureType.Dim);
            pictureTypeData.Add(PictureModeCommon.PictureMode.GameFps, PictureType.Dim);
            pictureTypeData.Add(PictureModeCommon.PictureMode.GameSports, PictureType.Dim);
            pictureTypeData.Add(PictureModeCommon.PictureMode.GamePcRpg, PictureType.Dim);
            pictureTypeData.Add(PictureModeCommon.PictureMode.GamePcRts, PictureType.Dim);
            pictureTypeData.Add(PictureModeCommon.PictureMode.GamePcFps, PictureType.Dim);
            pictureTypeData.Add(PictureModeCommon.PictureMode.GamePcSports, PictureType.Dim);
            pictureTypeData.Add(PictureModeCommon.PictureMode.SeeColors, PictureType.Dim);
        }

        private void InitializePictureUiData()
        {
            // Several modes share one UI type, for example all Dynamic variants map to Dynamic, so
            // they look the same in the menu.
            pictureUiData.Add(PictureModeCommon.PictureMode.Dynamic, ResourcePictureMode.UIType.Dynamic);
            pictureUiData.Add(PictureModeCommon.PictureMode.DynamicHdr, ResourcePictureMode.UIType.Dynamic);
            pictureUiData.Add(PictureModeCommon.PictureMode.MultiviewDynamic, ResourcePictureMode.UIType.Dynamic);
            pictureUiData.Add(PictureModeCommon.PictureMode.Entertain, ResourcePictureMode.UIType.Entertain);
            pictureUiData.Add(PictureModeCommon.PictureMode.DynamicPcHdr, ResourcePictureMode.UIType.Entertain);
            pictureUiData.Add(PictureModeCommon.PictureMode.Standard, ResourcePictureMode.UIType.Standard);
            pictureUiData.Add(PictureModeCommon.PictureMode.MultiviewStandard, ResourcePictureMode.UIType.Standard);
            pictureUiData.Add(PictureModeCommon.PictureMode.StandardHdr, ResourcePictureMode.UIType.Standard);
            pictureUiData.Add(PictureModeCommon.PictureMode.PcStandard, ResourcePictureMode.UIType.PcStandard);
            pictureUiData.Add(PictureModeCommon.PictureMode.PcStandardHdr, ResourcePictureMode.UIType.PcStandard);
            pictureUiData.Add(PictureModeCommon.PictureMode.Movie, ResourcePictureMode.UIType.Movie);
            pictureUiData.Add(PictureModeCommon.PictureMode.MultiviewMovie, ResourcePictureMode.UIType.Movie);
            pictureUiData.Add(PictureModeCommon.PictureMode.MovieHdr, ResourcePictureMode.UIType.Movie);
            pictureUiData.Add(PictureModeCommon.PictureMode.CalNight, ResourcePictureMode.UIType.CalNight);
            pictureUiData.Add(PictureModeCommon.PictureMode.CalDay, ResourcePictureMode.UIType.CalDay);
            pictureUiData.Add(PictureModeCommon.PictureMode.CalNightHdr, ResourcePictureMode.UIType.CalNightHdr);
            pictureUiData.Add(PictureModeCommon.PictureMode.CalDayHdr, ResourcePictureMode.UIType.CalDayHdr);
            // Must stay in step with the same projector condition in InitializePictureTypeData.
            if (FSSystemProperty.IsProjector == false)
            {
                pictureUiData.Add(PictureModeCommon.PictureMode.RetailBright, ResourcePictureMode.UIType.RetailBright);
                pictureUiData.Add(PictureModeCommon.PictureMode.RetailDark, ResourcePictureMode.UIType.RetailDark);
            }
            // Only the Game, GameHdr and GameHdrAmd UI types react to the game-detection key in
            // OnVconfCallBack; the free-sync modes map to GameHdrAmd.
            pictureUiData.Add(PictureModeCommon.PictureMode.Game, ResourcePictureMode.UIType.Game);
            pictureUiData.Add(PictureModeCommon.PictureMode.PcGame, ResourcePictureMode.UIType.Game);
            pictureUiData.Add(PictureModeCommon.PictureMode.GameBoost, ResourcePictureMode.UIType.Game);
            pictureUiData.Add(PictureModeCommon.PictureMode.GameRpg, ResourcePictureMode.UIType.Game);
            pictureUiData.Add(PictureModeCommon.PictureMode.GameRts, ResourcePictureMode.UIType.Game);
            pictureUiData.Add(PictureModeCommon.PictureMode.GameFps, ResourcePictureMode.UIType.Game);
            pictureUiData.Add(PictureModeCommon.PictureMode.GameSports, ResourcePictureMode.UIType.Game);
            pictureUiData.Add(PictureModeCommon.PictureMode.GamePcRpg, ResourcePictureMode.UIType.Game);
            pictureUiData.Add(PictureModeCommon.PictureMode.GamePcRts, ResourcePictureMode.UIType.Game);
            pictureUiData.Add(PictureModeCommon.PictureMode.GamePcFps, ResourcePictureMode.UIType.Game);
            pictureUiData.Add(PictureModeCommon.PictureMode.GamePcSports, ResourcePictureMode.UIType.Game);
            pictureUiData.Add(PictureModeCommon.PictureMode.GameHdr, ResourcePictureMode.UIType.GameHdr);
            pictureUiData.Add(PictureModeCommon.PictureMode.GameHdrBasic, ResourcePictureMode.UIType.GameHdr);
            pictureUiData.Add(PictureModeCommon.PictureMode.GameHdrAdv, ResourcePictureMode.UIType.GameHdr);
            pictureUiData.Add(PictureModeCommon.PictureMode.GameHdr10p, ResourcePictureMode.UIType.GameHdr1oph);
            pictureUiData.Add(PictureModeCommon.PictureMode.GameHdr10pAdv, ResourcePictureMode.UIType.GameHdr1oph);
            pictureUiData.Add(PictureModeCommon.PictureMode.PcGameHdr, ResourcePictureMode.UIType.GameHdr);
            pictureUiData.Add(PictureModeCommon.PictureMode.PcGameHdrAdv, ResourcePictureMode.UIType.GameHdr);
            pictureUiData.Add(PictureModeCommon.PictureMode.PcGameHdr10p, ResourcePictureMode.UIType.GameHdr1oph);
            pictureUiData.Add(PictureModeCommon.PictureMode.PcGameHdr10pAdv, ResourcePictureMode.UIType.GameHdr1oph);
            pictureUiData.Add(PictureModeCommon.PictureMode.PcGameHdrBasic, ResourcePictureMode.UIType.GameHdr1oph);
            pictureUiData.Add(PictureModeCommon.PictureMode.GameOrg, ResourcePictureMode.UIType.Game);
            pictureUiData.Add(PictureModeCommon.PictureMode.GameCustom1, ResourcePictureMode.UIType.Game);
            pictureUiData.Add(PictureModeCommon.PictureMode.GameCustom2, ResourcePictureMode.UIType.Game);
            pictureUiData.Add(PictureModeCommon.PictureMode.PcGameOrg, ResourcePictureMode.UIType.Game);
            pictureUiData.Add(PictureModeCommon.PictureMode.PcGameCustom1, ResourcePictureMode.UIType.Game);
            pictureUiData.Add(PictureModeCommon.PictureMode.PcGameCustom2, ResourcePictureMode.UIType.Game);
            pictureUiData.Add(PictureModeCommon.PictureMode.GameBoostHdr, ResourcePictureMode.UIType.GameHdr);
            pictureUiData.Add(PictureModeCommon.PictureMode.GameFreeSyncPro, ResourcePictureMode.UIType.GameHdrAmd);
            pictureUiData.Add(PictureModeCommon.PictureMode.GamePCFreeSyncPro, ResourcePictureMode.UIType.GameHdrAmd);
            pictureUiData.Add(PictureModeCommon.PictureMode.GameHdrAmd, ResourcePictureMode.UIType.GameHdr);
            pictureUiData.Add(PictureModeCommon.PictureMode.GamePcHdrAmd, ResourcePictureMode.UIType.GameHdr);
            // SeeColors is also single-entry but has its own UI type, so game detection does not
            // refresh it.
            pictureUiData.Add(PictureModeCommon.PictureMode.SeeColors, ResourcePictureMode.UIType.SeeColors);
            pictureUiData.Add(PictureModeCommon.PictureMode.AdativePicture, ResourcePictureMode.UIType.AdaptivePicture);
            pictureUiData.Add(PictureModeCommon.PictureMode.AdativePictureHdr, ResourcePictureMode.UIType.AdaptivePictureHdr);
            pictureUiData.Add(PictureModeCommon.PictureMode.ComfortPicture, ResourcePictureMode.UIType.ComfortPicture);
            pictureUiData.Add(PictureModeCommon.PictureMode.ComfortPictureHdr, ResourcePictureMode.UIType.ComfortPictureHdr);
            pictureUiData.Add(PictureModeCommon.PictureMode.Eco, ResourcePictureMode.UIType.Eco);
            pictureUiData.Add(PictureModeCommon.PictureMode.MultiviewEco, ResourcePictureMode.UIType.Eco);
            pictureUiData.Add(PictureModeCommon.PictureMode.EcoHdr, ResourcePictureMode.UIType.Eco);
            pictureUiData.Add(PictureModeCommon.PictureMode.FilmMaker, ResourcePictureMode.UIType.Filmmaker);
            pictureUiData.Add(PictureModeCommon.PictureMode.FilmMakerHdr, ResourcePictureMode.UIType.Filmmaker);
        }
    }
}
