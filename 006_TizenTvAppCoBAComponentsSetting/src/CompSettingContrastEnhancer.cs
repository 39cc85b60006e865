/*
 * Drives a quick-settings accelerator that cycles the contrast enhancer mode through Off, Low and
 * High. GenerateElements maps each mode to a UI type and builds one element per mode.
 * SetCurrentElement then selects the element that matches the mode reported by
 * CurrentContrastEnhancer. Selecting the item moves to the next index, writes that mode to Avocd,
 * then reselects and redraws. Picture-mode events, AVOC state signals and enable-flag changes
 * refresh the elements, and a timer collapses bursts of these refreshes. While useCache is set,
 * building the elements and registering listeners wait until UpdateByOnShow.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.BPI.Library;
using Tizen.TV.Service.CoBA.Core;
using Component = Tizen.TV.Service.CoBA.Core.Component;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core.Manager;
using Tizen.TV.Broadcast.TVService;
using Tizen.TV.Broadcast.TVService.Types;
using Tizen.TV.System.Avoc;

namespace Tizen.Tv.App.CoBA.Components.Setting
{
    public sealed partial class CompSettingContrastEnhancer : CompSettingAcceleratorBase, IEnableListener, ITvsSignalListener, ITimer
    {
        public static readonly string CLASS_ID = "s/setting.layer.contrastenhancer";

        /// <summary>
        /// The integer values reach Avocd unchanged through the cast in ToggleContrastEnhancer, so
        /// for High the element index (2) and the mode value (3) differ.
        /// </summary>
        private enum ContrastEnhancerMode : int
        {
            INVALID = -1,
            Off = 0, Low = 1, High = 3
        }

        private static readonly uint TIMER_UPDATE_DELAY = 800;
        private const int INVALID_INDEX = -1;

        /// <summary>
        /// Position of the active mode in contrastEnhancerData; ToggleContrastEnhancer advances it
        /// and SetCurrentElement resets it from the device mode.
        /// </summary>
        int currentIndex = 0;
        /// <summary>
        /// Fixed mode-to-UI-type table, filled once by the constructor; its enumeration order
        /// decides the element order.
        /// </summary>
        Dictionary<ContrastEnhancerMode, ResourceContrastEnhancer.UIType> contrastEnhancerUiTypeData = new Dictionary<ContrastEnhancerMode, ResourceContrastEnhancer.UIType>();
        /// <summary>
        /// Element index to mode, rebuilt by GenerateElements; keys run 0 to Count-1 with no gaps,
        /// so they index Elements directly.
        /// </summary>
        Dictionary<int, ContrastEnhancerMode> contrastEnhancerData = new Dictionary<int, ContrastEnhancerMode>();

        private CSTimer updateTimer = null;
        /// <summary>
        /// True from an immediate refresh until OnTimer runs; refreshes arriving in that time only
        /// set updateRequested and restart the timer.
        /// </summary>
        private bool timerInProgress = false;
        private bool updateRequested = false;

        public CompSettingContrastEnhancer(Component parent, string instanceId) : base(parent, CLASS_ID, instanceId)
        {
            // The UI table must be filled before GenerateElements reads it.
            InitializeContrastEnhancerUiData();

            if (useCache == false)
            {
                GenerateElements();
                SetCurrentElement();
            }
        }

        public override void Run(int syncCount = 0)
        {
            base.Run(syncCount);

            try
            {
                // UpdateCurrentElement starts and stops this timer, so refreshes depend on its
                // creation here having succeeded.
                updateTimer = BPIFactory.GetInstance().GetLibrary().GetTimer(TIMER_UPDATE_DELAY);
                updateTimer.SetHandler(this);
            }
            catch (Exception e)
            {
                FSLogger.ErrorC("Can't create timer %s1", s1: e.Message);
            }

            // When cached, listener registration is deferred to UpdateByOnShow.
            if (useCache == false)
            {
                RegisterUpdateHandler();
            }
        }

        private void InitializeContrastEnhancerUiData()
        {
            contrastEnhancerUiTypeData.Add(ContrastEnhancerMode.Off, ResourceContrastEnhancer.UIType.Off);
            contrastEnhancerUiTypeData.Add(ContrastEnhancerMode.Low, ResourceContrastEnhancer.UIType.Low);
            contrastEnhancerUiTypeData.Add(ContrastEnhancerMode.High, ResourceContrastEnhancer.UIType.High);
        }

        private void SetCurrentElement()
        {
            try
            {
                currentIndex = GetCurrentContrastEnhancerIndex();

                FSLogger.DebugC("currentIndex: %d1, Elements.Length: %d2", currentIndex, Elements.Length);

                // A mode missing from the table leaves CurrentElement unchanged; the throw is
                // caught below and only logged.
                if (currentIndex == INVALID_INDEX)
                {
                    throw new System.Exception("currentIndex is invalid");
                }

                CurrentElement = Elements[currentIndex];
            }
            catch (Exception e)
            {
                FSLogger.Exception(e);
            }
        }
        private int GetCurrentContrastEnhancerIndex()
        {
            ContrastEnhancerMode currentContrastEnhancerMode = CurrentContrastEnhancer();
            // For a missing mode FirstOrDefault gives a default pair with key 0, so ContainsValue,
            // not the pair, decides between a real index and INVALID_INDEX.
            var pair = contrastEnhancerData.Where(p => p.Value == currentContrastEnhancerMode).FirstOrDefault();
            if (contrastEnhancerData.ContainsValue(currentContrastEnhancerMode) == false)
            {
                FSLogger.DebugC("Fail to find data");
                return INVALID_INDEX;
            }
            else
            {
                FSLogger.DebugC("index: %d1", pair.Key);
                return pair.Key;
            }
        }
        public override void UpdateByOnShow()
        {
            FSLogger.DebugC("UpdateByOnShow");
            // A cached component registers its listeners on first show, without the forced
            // UpdateEnable call.
            if (useCache)
            {
                RegisterUpdateHandler(false);
            }

            UpdateCurrentElement();
            // Clearing useCache lets later OnSelected calls act and makes OnExit unregister the
            // listeners.
            useCache = false;
            base.UpdateByOnShow();
        }

        private void GenerateElements()
        {
            // Resetting to 0 keeps currentIndex in range until SetCurrentElement reads the device
            // mode.
            currentIndex = 0;
            contrastEnhancerData.Clear();

            int index = 0;
            foreach (KeyValuePair<ContrastEnhancerMode, ResourceContrastEnhancer.UIType> pair in contrastEnhancerUiTypeData)
            {
                contrastEnhancerData.Add(index++, pair.Key);
            }

            Elements = new Element[contrastEnhancerData.Count];

            for (int i = 0; i < contrastEnhancerData.Count; i++)
            {
                FSLogger.DebugC("Index: %d1, Mode: %s1, UIType: %s2", i, s1: FSLogger.GetEnumName(contrastEnhancerData[i]), s2: FSLogger.GetEnumName(contrastEnhancerUiTypeData[contrastEnhancerData[i]]));
                // Each element starts dimmed when settingEnable is false.
                Elements[i] = new ContrastEnhancerElement(this, contrastEnhancerUiTypeData[contrastEnhancerData[i]], settingEnable);
            }
        }

        public override void OnExit()
        {
            FSLogger.DebugC("CompSettingContrastEnhancer OnExit");
            base.OnExit();
            // Mirrors Run and UpdateByOnShow, which register listeners only when useCache is
            // false.
            if (useCache == false)
            {
                UnregisterUpdateHandler();
            }
        }

        public static Component Alloc(Component parent, string instanceId)
        {
            return new CompSettingContrastEnhancer(parent, instanceId);
        }

        public override string VoiceSelectCommandSid()
        {
            return "TV_SID_CONTRAST_ENHANCER";
        }

        public override void OnSelected(Element element)
        {
            base.OnSelected(element);

            // When the enable flag reads disabled, a message is shown and the mode is left
            // unchanged.
            if (ContrastEnhancerCommon.ShowDisableInfomation())
            {
                return;
            }

            // While cached, no elements have been generated, so no toggle is attempted.
            if (useCache)
            {
                return;
            }
            //call setting service
            ToggleContrastEnhancer();

            // Re-reading the device mode realigns currentIndex when the write failed or the device
            // holds a different mode.
            SetCurrentElement();
            UpdateItem();
            KPIManager.SendSelect(this);
        }

        public override string AcceleratorInfo()
        {
            // Example: with the device in Low this returns "CE_Low".
            return "CE_" + CurrentContrastEnhancer().ToString();
        }

        private void RegisterUpdateHandler(bool force = true)
        {
            Singleton<CompSettingEnableChecker>.GetInstance().RegisterEnableChanged(CompSettingEnableChecker.CONTRAST_ENHANCER, this);

            Avocd.PictureModeChanged += OnAvocPictureModeChanged;
            // With force false, the immediate enable recomputation is skipped.
            if (force)
            {
                UpdateEnable();
            }

            Singleton<TVSSignalSubscriber>.GetInstance().Subscribe(SignalType.AvocStateChanged, this);
        }

        private void OnAvocPictureModeChanged(object sender, AvocPictureModeChangedEventArgs e)
        {
            FSLogger.DebugC("CompSettingContrastEnhancer OnAvocPictureModeChanged");
            UpdateCurrentElement();
        }

        public void OnTvsSignalReceived(SignalType signal)
        {
            if (signal == SignalType.AvocStateChanged)
            {
                UpdateCurrentElement();
            }
        }

        private void UpdateCurrentElement()
        {
            FSLogger.DebugC("CompSettingContrastEnhancer UpdateCurrentElement");
            // Nothing is refreshed while QuickSettingShowState is false.
            if (CompSettingCommon.QuickSettingShowState() == false)
            {
                return;
            }

            FSLogger.DebugC("timerInProgress:%s1", s1: timerInProgress ? "T" : "F");
            // Example: for three events in quick succession, the first rebuilds at once and the
            // next two only restart the timer, so one trailing rebuild runs from OnTimer after
            // TIMER_UPDATE_DELAY.
            if (timerInProgress == true)
            {
                updateRequested = true;
                updateTimer.Stop(true);
                updateTimer.Start();
            }
            else
            {
                updateTimer.Start();
                timerInProgress = true;
                UpdateAsync();
            }
        }

        private void UpdateAsync()
        {
            GenerateElements();
            SetCurrentElement();
            UpdateEnable();
        }

        private void UnregisterUpdateHandler()
        {
            Singleton<CompSettingEnableChecker>.GetInstance().UnregisterEnableChanged(CompSettingEnableChecker.CONTRAST_ENHANCER, this);

            Avocd.PictureModeChanged -= OnAvocPictureModeChanged;
            Singleton<TVSSignalSubscriber>.GetInstance().Unsubscribe(SignalType.AvocStateChanged, this);
        }

        private void ToggleContrastEnhancer()
        {
            FSLogger.DebugC("Previous Index: %d1, contrastEnhancerData.Count(): %d2", currentIndex, contrastEnhancerData.Count());

            // The index wraps around: with three modes, index 2 becomes 0.
            currentIndex = (currentIndex + 1) % contrastEnhancerData.Count();

            FSLogger.DebugC("Set Index: %d1, Set Mode: %s1", currentIndex, s1: FSLogger.GetEnumName(contrastEnhancerData[currentIndex]));

            using (var ad = new CheckDeadlock("ToggleContrastEnhancer AvocSetColorSpaceMode"))
            {
                try
                {
                    // The save type passed is AVOC_USER_CHANGE; a nonzero result is only logged,
                    // and the caller's SetCurrentElement then restores currentIndex from the
                    // device.
                    if (Avocd.AvocSetDynamicContrast((LibavocEnum.AvocDynamicContrastTypee)contrastEnhancerData[currentIndex], LibavocEnum.AvocSaveTypee.AVOC_USER_CHANGE) != 0)
                    {
                        FSLogger.ErrorC("AvocSetDynamicContrast is failed");
                    }
                }
                catch (Exception e) { FSLogger.Exception(e); }
            }

        }

        public override void UpdateEnable()
        {
            // The cached flag is read only after UpdateMenuEnable has run for the same key.
            Singleton<CompSettingEnableChecker>.GetInstance().UpdateMenuEnable(CompSettingEnableChecker.CONTRAST_ENHANCER);
            Singleton<CompSettingEnableChecker>.GetInstance().FlagMenuEnableCache(CompSettingEnableChecker.CONTRAST_ENHANCER, out bool enable);
            SetEnableStatus(enable);
        }

        public void OnChange(string key, bool changedValue)
        {
            FSLogger.DebugC("key: %s1, changedValue: %s2", s1: key, s2: changedValue? "T":"F");
            // Applies the pushed value directly without querying the checker again.
            SetEnableStatus(changedValue);
        }

        public bool OnTimer()
        {
            FSLogger.DebugC("OnTimer");
            if (updateRequested)
            {
                // The trailing rebuild runs under autoLock, unlike the immediate one in
                // UpdateCurrentElement.
                lock (autoLock)
                {
                    UpdateAsync();
                }
                updateRequested = false;
            }
            timerInProgress = false;
            return false;
        }
    }

    public sealed class ContrastEnhancerCommon
    {
        public static bool ShowDisableInfomation()
        {
            // If the flag cannot be read, the item is treated as enabled and selection goes ahead.
            if (Singleton<CompSettingEnableChecker>.GetInstance().FlagMenuEnable(CompSettingEnableChecker.CONTRAST_ENHANCER, out bool flagEnabled) == false)
            {
                FSLogger.ErrorC("CompSettingEnableChecker.FlagMenuEnable return false");
                return false;
            }

            if (flagEnabled)
            {
                return false;
            }

            CompSettingCommon.ShowDisableMessage();
            return true;
        }
    }
}
