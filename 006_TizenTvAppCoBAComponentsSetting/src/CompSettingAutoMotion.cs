/*
 * Implements a quick-setting accelerator that cycles the picture's auto motion mode through Off,
 * Auto and Custom. The constructor fills the mode-to-UI map. GenerateElements turns that map into
 * an index-to-mode map with one element per mode, and SetCurrentElement points CurrentElement at
 * the mode read back through CurrentAutoMotion. Selecting the item steps to the next index and
 * writes that mode through Avocd. Picture mode, config and enable notifications re-sync the
 * elements through a timer-throttled refresh. While useCache is set, building and handler
 * registration wait for UpdateByOnShow, and selection is ignored.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Tizen.TV.Broadcast.TVService.Types;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.BPI.Library;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core;
using Component = Tizen.TV.Service.CoBA.Core.Component;
using Tizen.TV.Service.CoBA.Core.Manager;
using Tizen.TV.System.Avoc;

namespace Tizen.Tv.App.CoBA.Components.Setting
{
    public sealed partial class CompSettingAutoMotion : CompSettingAcceleratorBase, IConfigIntListener, IEnableListener, ITvsSignalListener, ITimer
    {
        public static readonly string CLASS_ID = "s/setting.layer.automotion";
        /// <summary>
        /// Length of the refresh throttle window given to GetTimer in Run; notifications arriving
        /// inside it are folded into one trailing refresh.
        /// </summary>
        private static readonly uint TIMER_UPDATE_DELAY = 800;

        /// <summary>
        /// Returned by GetCurrentAutoMotionIndex when the current mode is not in autoMotionData.
        /// </summary>
        private const int INVALID_INDEX = -1;
        /// <summary>
        /// Position in autoMotionData and Elements of the mode shown as current;
        /// ToggleAutoMotionMode advances it and SetCurrentElement overwrites it from the mode read
        /// back.
        /// </summary>
        private int currentIndex = 0;
        private Dictionary<AutoMotionMode, ResourceAutoMotion.UIType> autoMotionUiTypeData = new Dictionary<AutoMotionMode, ResourceAutoMotion.UIType>();
        /// <summary>
        /// Rebuilt by GenerateElements: keys 0..n-1 follow the enumeration order of
        /// autoMotionUiTypeData and match positions in Elements.
        /// </summary>
        private Dictionary<int, AutoMotionMode> autoMotionData = new Dictionary<int, AutoMotionMode>();
        private CSTimer updateTimer = null;

        /// <summary>
        /// Set by an immediate refresh and cleared in OnTimer; while set, further notifications
        /// only restart the timer.
        /// </summary>
        private bool timerInProgress = false;
        /// <summary>
        /// Set when a notification arrives during the throttle window, so OnTimer runs one trailing
        /// refresh.
        /// </summary>
        private bool updateRequested = false;

        /// <summary>
        /// ToggleAutoMotionMode casts these values by number to the Avoc auto motion enum, so they
        /// are what Avocd receives.
        /// </summary>
        private enum AutoMotionMode
        {
            INVALID = -1,
            Off = 0,
            Auto = 2,
            Custom = 4,
        }

        public CompSettingAutoMotion(Component parent, string instanceId) : base(parent, CLASS_ID, instanceId)
        {
            // The UI map has to exist before GenerateElements, which derives the index map from
            // it.
            InitializeAutoMotionUiData();

            // A cached instance builds its elements later, through the refresh started in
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
            try
            {
                // UpdateCurrentElement starts and stops this timer; a creation failure is only
                // logged.
                updateTimer = BPIFactory.GetInstance().GetLibrary().GetTimer(TIMER_UPDATE_DELAY);
                updateTimer.SetHandler(this);
            }
            catch (Exception e)
            {
                FSLogger.ErrorC("Can't create timer %s1", 9999999L, 9999999L, 9999999L, 9999999L, 9999999L, e.Message);
            }

            // Cached instances register later, in UpdateByOnShow.
            if (!useCache)
            {
                RegisterUpdateHandler(); // to update element count or element status
            }
        }

        private void InitializeAutoMotionUiData()
        {
            autoMotionUiTypeData.Add(AutoMotionMode.Off, ResourceAutoMotion.UIType.Off);
            autoMotionUiTypeData.Add(AutoMotionMode.Auto, ResourceAutoMotion.UIType.Auto);
            autoMotionUiTypeData.Add(AutoMotionMode.Custom, ResourceAutoMotion.UIType.Custom);
        }

        private void SetCurrentElement()
        {
            try
            {
                // For a mode outside the map, the exception thrown below is caught here, so
                // CurrentElement keeps its previous element.
                currentIndex = GetCurrentAutoMotionIndex();
                FSLogger.DebugC("currentIndex: %d1, Elements.Length: %d2", currentIndex, Elements.Length);
                if (currentIndex == INVALID_INDEX)
                {
                    throw new Exception("currentIndex is invalid");
                }
                CurrentElement = Elements[currentIndex];
            }
            catch (Exception e)
            {
                FSLogger.Exception(e);
            }
        }

        private int GetCurrentAutoMotionIndex()
        {
            AutoMotionMode currentAutoMotionMode = CurrentAutoMotion();

            // FirstOrDefault yields a KeyValuePair, so with no match find holds the default pair
            // (Key 0, Value Off) rather than null; the ContainsValue check is what rejects an
            // unlisted mode such as INVALID. Example: with order Off, Auto, Custom, a current mode
            // of Auto gives index 1.
            var find = autoMotionData.Where(p => p.Value == currentAutoMotionMode)?.FirstOrDefault();
            if (find?.Value == AutoMotionMode.INVALID || !autoMotionData.ContainsValue(currentAutoMotionMode))
            {
                FSLogger.DebugC("Fail to find");
                return INVALID_INDEX;
            }
            FSLogger.DebugC("index: %d1", find.Value.Key);
            return (int)find?.Key;
        }

        public override void UpdateByOnShow()
        {
            FSLogger.DebugC("UpdateByOnShow");
            // Registers without force, skipping the immediate UpdateEnable; the refresh below runs
            // it through UpdateAsync when the quick setting is showing.
            if (useCache)
            {
                RegisterUpdateHandler(false);
            }
            UpdateCurrentElement();
            // Clearing useCache lets OnSelected act and lets OnExit unregister the handlers
            // registered here.
            useCache = false;

            base.UpdateByOnShow();
        }

        private void GenerateElements()
        {
            // Called on every refresh, so the index map and Elements are replaced together;
            // currentIndex stays 0 until SetCurrentElement runs.
            currentIndex = 0;
            autoMotionData.Clear();

            int index = 0;
            foreach (var data in autoMotionUiTypeData)
            {
                autoMotionData.Add(index++, data.Key);
            }

            Elements = new Element[autoMotionData.Count];
            for (int i = 0; i < autoMotionData.Count; i++)
            {
                FSLogger.DebugC("Index: %d1, Mode: %s1, UIType: %s2", i, 9999999L, 9999999L, 9999999L, 9999999L, FSLogger.GetEnumName(autoMotionData[i]), FSLogger.GetEnumName(autoMotionUiTypeData[autoMotionData[i]]));
                Elements[i] = new AutoMotionElement(this, autoMotionUiTypeData[autoMotionData[i]], settingEnable);
            }
        }

        ~CompSettingAutoMotion()
        {
        }

        public override void OnExit()
        {
            FSLogger.DebugC("CompSettingAutoMotion OnExit");
            base.OnExit();

            // Unregisters only instances that registered: non-cached ones, or cached ones after
            // UpdateByOnShow cleared useCache.
            if (!useCache)
            {
                UnregisterUpdateHandler();
            }
        }

        public static Component Alloc(Component parent, string instanceId)
        {
            return new CompSettingAutoMotion(parent, instanceId);
        }

        public override string VoiceSelectCommandSid()
        {
            return "SID_AUTO_MOTION_PLUS_KR_17";
        }

        public override void OnSelected(Element element)
        {
            base.OnSelected(element);
            // When this returns true the selection changes nothing.
            if (AutoMotionCommon.ShowDisableInfomation())
            {
                return;
            }

            if (useCache == true)
            {
                return;
            }
            // The write comes first; SetCurrentElement then reads the mode back through
            // CurrentAutoMotion, so CurrentElement follows that value rather than the index just
            // computed.
            ToggleAutoMotionMode();
            SetCurrentElement();
            UpdateItem();
            KPIManager.SendSelect(this);
            return;
        }

        public override string AcceleratorInfo()
        {
            // For example, mode Custom yields "AM_Custom".
            return "AM_" + CurrentAutoMotion();
        }

        /// <summary>
        /// force decides whether UpdateEnable runs at once; Run passes the default true,
        /// UpdateByOnShow passes false.
        /// </summary>
        private void RegisterUpdateHandler(bool force = true)
        {
            Singleton<TVSSignalSubscriber>.GetInstance().Subscribe(SignalType.PictureModeChanged, this);
            Avocd.PictureModeChanged += OnAvocPictureModeChanged;
            FSConfigAdapter.GetInstance().RegisterConfigIntChanged(FSConfigAdapter.IntKey.AutoMotionPlus, this);
            Singleton<CompSettingEnableChecker>.GetInstance().RegisterEnableChanged(CompSettingEnableChecker.AUTO_MOTION, this);
            if (force == true)
            {
                UpdateEnable();
            }
        }

        /// <summary>
        /// Removes all four subscriptions made in RegisterUpdateHandler.
        /// </summary>
        private void UnregisterUpdateHandler()
        {
            Singleton<TVSSignalSubscriber>.GetInstance().Unsubscribe(SignalType.PictureModeChanged, this);
            Avocd.PictureModeChanged -= OnAvocPictureModeChanged;
            FSConfigAdapter.GetInstance().UnregisterConfigIntChanged(FSConfigAdapter.IntKey.AutoMotionPlus, this);
            Singleton<CompSettingEnableChecker>.GetInstance().UnregisterEnableChanged(CompSettingEnableChecker.AUTO_MOTION, this);
        }

        public void OnChange(FSConfigAdapter.IntKey key, int changedValue)
        {
            FSLogger.DebugC("OnCommonConfigChanged key : %s1 /changedValue: %d1", changedValue, 9999999L, 9999999L, 9999999L, 9999999L, FSLogger.GetEnumName(key));
            this.UpdateCurrentElement();
        }

        private void OnAvocPictureModeChanged(object sender, AvocPictureModeChangedEventArgs e)
        {
            FSLogger.DebugC("OnAvocPictureModeChanged changedValue: %d1", e?.Option ?? -1);
            this.UpdateCurrentElement();
        }

        public void OnTvsSignalReceived(SignalType signal)
        {
            FSLogger.DebugC("OnTvsSignalReceived signal: %s1", 9999999L, 9999999L, 9999999L, 9999999L, 9999999L, FSLogger.GetEnumName(signal));
            // Only picture mode changes trigger a refresh; other signals are logged and dropped.
            if (signal != SignalType.PictureModeChanged)
            {
                return;
            }
            this.UpdateCurrentElement();
        }

        private void UpdateCurrentElement()
        {
            // Notifications are ignored while the quick setting is not shown.
            if (!CompSettingCommon.QuickSettingShowState())
            {
                return;
            }

            FSLogger.DebugC("timerInProgress:%s1", 9999999L, 9999999L, 9999999L, 9999999L, 9999999L, timerInProgress ? "T" : "F");
            // The first notification refreshes at once and opens the TIMER_UPDATE_DELAY window.
            // Later ones inside it set updateRequested and restart the timer, so three quick
            // picture mode signals cause one immediate refresh and one more when the timer fires.
            if (timerInProgress)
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

        private void ToggleAutoMotionMode()
        {
            FSLogger.DebugC("Previous Index: %d1, autoMotionData.Count(): %d2", currentIndex, autoMotionData.Count());
            // Wraps around: with order Off, Auto, Custom, index 2 (Custom) becomes 0 (Off) and
            // index 0 becomes 1 (Auto).
            currentIndex = (currentIndex + 1) % autoMotionData.Count();
            FSLogger.DebugC("Set Index: %d1, Set Mode: %s1", currentIndex, 9999999L, 9999999L, 9999999L, 9999999L, FSLogger.GetEnumName(autoMotionData[currentIndex]));

            using (new CheckDeadlock("ToggleAutoMotionMode AvocSetAutoMotionPlus"))
            {
                try
                {
                    // The mode is saved with the AvocSaveTypeBm type; a failed result or exception
                    // is only logged, and currentIndex keeps the new value.
                    if (Avocd.AvocSetAutoMotionPlus((LibavocEnum.AvocAutoMotionPluse)autoMotionData[currentIndex], LibavocEnum.AvocSaveTypee.AvocSaveTypeBm) != LibavocEnum.AvocErrore.AvocExitSuccess)
                    {
                        FSLogger.ErrorC("AvocSetAutoMotionPlus is failed");
                    }
                }
                catch (Exception e)
                {
                    FSLogger.Exception(e);
                }
            }
        }

        public override void UpdateEnable()
        {
            Singleton<CompSettingEnableChecker>.GetInstance().UpdateMenuEnable(CompSettingEnableChecker.AUTO_MOTION);
            bool enableCached;
            Singleton<CompSettingEnableChecker>.GetInstance().FlagMenuEnableCache(CompSettingEnableChecker.AUTO_MOTION, out enableCached);
            int autoMotionValue;
            FSConfigAdapter.GetInstance().GetConfigInt(FSConfigAdapter.IntKey.AutoMotionPlus, out autoMotionValue);

            // Disabled when the AutoMotionPlus config value is 1 or the checker's cached flag is
            // false; value 0 with a true flag enables it.
            if (autoMotionValue == 1 || !enableCached)
            {
                SetEnableStatus(false);
            }
            else
            {
                SetEnableStatus(true);
            }
        }

        /// <summary>
        /// Enable-change callback: applies the same rule as UpdateEnable, but uses the pushed value
        /// in place of the cached flag.
        /// </summary>
        public void OnChange(string key, bool changedValue)
        {
            FSLogger.DebugC("key: %s1, changedValue: %s2", 9999999L, 9999999L, 9999999L, 9999999L, 9999999L, key, changedValue ? "T" : "F");
            FSConfigAdapter.GetInstance().GetConfigInt(FSConfigAdapter.IntKey.AutoMotionPlus, out int autoMotionValue);
            if (autoMotionValue == 1 || !changedValue)
            {
                SetEnableStatus(false);
            }
            else
            {
                SetEnableStatus(true);
            }
        }

        public bool OnTimer()
        {
            FSLogger.DebugC("OnTimer");
            // The trailing refresh runs under autoLock and only for notifications that arrived
            // inside the window.
            if (updateRequested == true)
            {
                lock (autoLock)
                {
                    UpdateAsync();
                }
                updateRequested = false;
            }

            // Clearing the flag lets the next notification refresh immediately again.
            timerInProgress = false;
            return false;
        }
    }
}
