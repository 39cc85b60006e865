/*
 * Runs the quick-settings color tone selector. It builds one element per color tone mode that the
 * picture engine reports as enabled and highlights the element for the active mode. Each selection
 * advances to the next enabled mode, wrapping around, and writes that mode back to the engine.
 * Picture mode changes and ancillary settings signals trigger rebuilds through a timer: the first
 * rebuild runs at once, and later notifications inside the delay window collapse into one rebuild
 * when the timer fires. When useCache is set, the constructor and Run skip building and
 * registration, and UpdateByOnShow registers the handlers before clearing the flag.
 */
using System;
using System.Threading;
using ITimer = Tizen.TV.Service.CoBA.BPI.Library.ITimer;
using System.Collections.Generic;
using System.Linq;

using Tizen.TV.Broadcast.TVService.Types;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.BPI.Library;
using Tizen.TV.Service.CoBA.Core;
using Component = Tizen.TV.Service.CoBA.Core.Component;
using Tizen.TV.Service.CoBA.Core.Manager;
using Tizen.TV.Service.Settings;
using Tizen.TV.System;
using Config = Tizen.TV.System.Config;
using Tizen.TV.System.Avoc;

namespace Tizen.Tv.App.CoBA.Components.Setting
{
    public sealed partial class CompSettingColorTone : CompSettingAcceleratorBase, IEnableListener, ITvsSignalListener, ITimer
    {
        public static readonly string CLASS_ID = "s/setting.layer.colortone";
        /// <summary>
        /// Length in milliseconds of the window in which repeated change notifications are merged
        /// into one deferred rebuild.
        /// </summary>
        private static readonly uint TIMER_UPDATE_DELAY = 800; //ms
        /// <summary>
        /// Returned by GetCurrentColorToneIndex when the active mode is not among the enabled modes
        /// in colorToneData.
        /// </summary>
        private const int INVALID_INDEX = -1;

        /// <summary>
        /// Position of the active mode in colorToneData and Elements; ToggleColorToneMode advances
        /// it modulo the element count.
        /// </summary>
        private int currentIndex = 0;
        /// <summary>
        /// Maps every mode to its UI type; InitializeColorToneUiData fills it once, and
        /// GenerateElements filters it.
        /// </summary>
        private Dictionary<ColorToneMode, ResourceColorTone.UIType> colorToneUiTypeData = new Dictionary<ColorToneMode, ResourceColorTone.UIType>();
        /// <summary>
        /// Dense keys 0..n-1 over only the enabled modes, so key i always matches Elements[i].
        /// </summary>
        private Dictionary<int, ColorToneMode> colorToneData = new Dictionary<int, ColorToneMode>();

        private CSTimer updateTimer = null;
        /// <summary>
        /// True while the throttle window is open; UpdateCurrentElement sets it and OnTimer clears
        /// it.
        /// </summary>
        private bool timerInProgress = false;
        /// <summary>
        /// Records that a notification arrived during the window, so OnTimer knows to run the
        /// deferred rebuild.
        /// </summary>
        private bool updateRequested = false;

        /// <summary>
        /// Each value is cast straight to the engine's color tone enum, so the numbers must stay
        /// aligned with it.
        /// </summary>
        private enum ColorToneMode
        {
            Off = 0,
            Cool = 1,
            Standard = 2,
            Warm1 = 3,
            Warm2 = 4,
            Natural = 9,
        };

        public CompSettingColorTone(Component parent, string instanceId) : base(parent, CLASS_ID, instanceId)
        {
            // Must run before GenerateElements, which reads colorToneUiTypeData.
            InitializeColorToneUiData();

            if (!useCache)
            {
                GenerateElements();
                SetCurrentElement();
            }

            // Visibility comes only from a product feature flag and is separate from the enabled
            // state set by UpdateEnable.
            Visible = Config.system_info.GetCustomBoolean("com.quavilor/featureconf/product.color_tone_support");
        }

        public override void Run(int syncCount = 0)
        {
            base.Run(syncCount);

            try
            {
                // updateTimer is created only here, so UpdateCurrentElement depends on Run having
                // completed this step first.
                updateTimer = BPIFactory.GetInstance().GetLibrary().GetTimer(TIMER_UPDATE_DELAY);
                updateTimer.SetHandler(this);
            }
            catch (Exception e)
            {
                // On failure the error is logged and updateTimer keeps its previous value.
                FSLogger.ErrorC("Can't create timer %s1", e.Message);
            }

            if (!useCache)
            {
                RegisterUpdateHandler();
            }
        }

        private void InitializeColorToneUiData()
        {
            colorToneUiTypeData.Add(ColorToneMode.Off, ResourceColorTone.UIType.OFF);
            colorToneUiTypeData.Add(ColorToneMode.Cool, ResourceColorTone.UIType.COOL);
            colorToneUiTypeData.Add(ColorToneMode.Standard, ResourceColorTone.UIType.STANDARD);
            colorToneUiTypeData.Add(ColorToneMode.Warm1, ResourceColorTone.UIType.WARM_1);
            colorToneUiTypeData.Add(ColorToneMode.Warm2, ResourceColorTone.UIType.WARM_2);
            colorToneUiTypeData.Add(ColorToneMode.Natural, ResourceColorTone.UIType.NATURAL);
        }

        private void SetCurrentElement()
        {
            try
            {
                currentIndex = GetCurrentColorToneIndex();
                FSLogger.DebugC("currentIndex: %d1, Elements.Length: %d2", currentIndex, Elements.Length);
                if (currentIndex == INVALID_INDEX)
                {
                    // The throw is caught below, so CurrentElement stays unchanged while
                    // currentIndex stays -1; the next toggle then computes (-1 + 1) % n = 0 and
                    // selects the first enabled mode.
                    throw new Exception("currentIndex is invalid");
                }
                CurrentElement = Elements[currentIndex];
            }
            catch (Exception e)
            {
                FSLogger.Exception(e);
            }
        }

        private int GetCurrentColorToneIndex()
        {
            ColorToneMode currentColorToneMode = CurrentColorTone();

            // The cast to a nullable pair makes FirstOrDefault return null when nothing matches;
            // without it, the default pair (key 0) would look like a match at index 0.
            var findData = colorToneData.Where(p => p.Value == currentColorToneMode).Select(p => (KeyValuePair<int, ColorToneMode>?)p).FirstOrDefault();

            if (findData == null)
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
            if (useCache)
            {
                // In cache mode, handlers were not registered at construction or in Run; passing
                // false skips the immediate UpdateEnable call.
                RegisterUpdateHandler(false);
            }
            UpdateCurrentElement();
            // Clearing the flag here makes later OnSelected and OnExit calls run their full paths.
            useCache = false;

            base.UpdateByOnShow();
        }

        private void GenerateElements()
        {
            currentIndex = 0;
            colorToneData.Clear();
            int index = 0;
            using (new CheckDeadlock("AvocCheckColorTone"))
            {
                foreach (var colorToneUiType in colorToneUiTypeData)
                {
                    // Each mode is asked whether it is enabled, and only enabled modes take the
                    // next dense index; for example, if Cool is disabled, Off gets 0, Standard
                    // gets 1 and Warm1 gets 2.
                    if (Avocd.AvocCheckColorToneMode((LibavocEnum.AvocColorToneModee)colorToneUiType.Key) != LibavocEnum.AvocErrore.Enable)
                    {
                        FSLogger.DebugC("colorToneMode disalbe: %s1", FSLogger.GetEnumName(colorToneUiType.Key));
                        continue;
                    }
                    colorToneData.Add(index++, colorToneUiType.Key);
                }
            }

            // Keeps at least one element, so Elements is never empty and the modulo in
            // ToggleColorToneMode never divides by zero.
            if (colorToneData.Count < 1)
            {
                FSLogger.DebugC("Add default element");
                colorToneData.Add(0, ColorToneMode.Off);
            }

            Elements = new Element[colorToneData.Count];

            for (int i = 0; i < colorToneData.Count; i++)
            {
                FSLogger.DebugC("Index: %d1, Mode: %s1, UIType: %s2", i, FSLogger.GetEnumName(colorToneData[i]), FSLogger.GetEnumName(colorToneUiTypeData[colorToneData[i]]));
                // Elements[i] is built from colorToneData[i], which keeps indexes aligned for
                // SetCurrentElement and ToggleColorToneMode.
                Elements[i] = new ColorToneElement(this, colorToneUiTypeData[colorToneData[i]], settingEnable);
            }
        }
        ~CompSettingColorTone() {}

        public override void OnExit()
        {
            FSLogger.DebugC("CompSettingColorTone OnExit");
            base.OnExit();
            if (!useCache)
            {
                UnregisterUpdateHandler();
            }
        }

        public static Component Alloc(Component parent, string instanceId)
        {
            return new CompSettingColorTone(parent, instanceId);
        }

        public override string VoiceSelectCommandSid()
        {
            return "SID_COLOR_TONE_KR_KR";
        }

        public override void OnSelected(Element element)
        {
            base.OnSelected(element);
            // While the disable information is shown, the selection goes no further than the base
            // handling.
            if (ColorToneCommon.ShowDisableInfomation())
            {
            }
            else
            {
                // In cache mode, selections do not change the mode.
                if (useCache)
                {
                    return;
                }
                // The new mode is written first; SetCurrentElement then reads the mode back
                // through CurrentColorTone, so the highlight follows whatever the engine reports.
                ToggleColorToneMode();
                SetCurrentElement();
                UpdateItem();
                KPIManager.SendSelect(this);
            }
        }

        public override string AcceleratorInfo()
        {
            // Produces, for example, "CT_Warm1" when the active mode is Warm1.
            return $"CT_{CurrentColorTone()}";
        }

        private void RegisterUpdateHandler(bool force = true)
        {
            // Subscribes to three sources; UnregisterUpdateHandler removes the same three.
            Avocd.PictureModeChanged += OnAvocPictureModeChanged;
            Singleton<CompSettingEnableChecker>.GetInstance().RegisterEnableChanged(CompSettingEnableChecker.COLOR_TONE, this);
            Singleton<TVSSignalSubscriber>.GetInstance().Subscribe(SignalType.ANCILLARY_INFO_SETTINGS_CHANGED, this);
            if (force)
            {
                UpdateEnable();
            }
        }

        public void OnTvsSignalReceived(SignalType signal)
        {
            if(signal == SignalType.ANCILLARY_INFO_SETTINGS_CHANGED)
            {
                UpdateCurrentElement();
            }
        }

        private void OnAvocPictureModeChanged(object sender, AvocPictureModeChangedEventArgs e)
        {
            FSLogger.DebugC("CompSettingColorTone OnAvocPictureModeChanged");
            UpdateCurrentElement();
        }

        private void UpdateCurrentElement()
        {
            FSLogger.DebugC("CompSettingColorTone UpdateCurrentElement");
            // Notifications are ignored while quick settings are not shown.
            if (!CompSettingCommon.QuickSettingShowState())
            {
                return;
            }

            FSLogger.DebugC("timerInProgress:%s1", timerInProgress ? "T" : "F");
            if (timerInProgress)
            {
                // Inside the window, the update is only flagged and the timer is restarted, so the
                // rebuild waits until one full delay has passed after the latest notification.
                updateRequested = true;
                updateTimer.Stop(true);
                updateTimer.Start();
            }
            else
            {
                // Outside the window, the rebuild runs at once and opens a new window.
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
            Singleton<CompSettingEnableChecker>.GetInstance().UnregisterEnableChanged(CompSettingEnableChecker.COLOR_TONE, this);
            Avocd.PictureModeChanged -= OnAvocPictureModeChanged;
            Singleton<TVSSignalSubscriber>.GetInstance().Unsubscribe(SignalType.ANCILLARY_INFO_SETTINGS_CHANGED, this);
        }

        private void ToggleColorToneMode()
        {
            FSLogger.DebugC("Previous Index: %d1, colorToneData.Count(): %d2", currentIndex, colorToneData.Count());
            // For example, with three enabled modes and currentIndex 2, the result is (2 + 1) % 3
            // = 0, wrapping to the first mode.
            currentIndex = (currentIndex + 1) % colorToneData.Count();
            FSLogger.DebugC("Set Index: %d1, Set Mode: %s1", currentIndex, FSLogger.GetEnumName(colorToneData[currentIndex]));
            using (new CheckDeadlock("ToggleColorToneMode AvocSetColorToneMode"))
            {
                try
                {
                    // The mode is saved with the Current save type; on failure the error is only
                    // logged, and currentIndex stays advanced.
                    if (Avocd.AvocSetColorToneMode((LibavocEnum.AvocColorToneModee)colorToneData[currentIndex], LibavocEnum.AvocSaveTypee.Current) != LibavocEnum.AvocErrore.AvocSuccess)
                    {
                        FSLogger.ErrorC("AvocSetColorToneMode is failed");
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
            Singleton<CompSettingEnableChecker>.GetInstance().UpdateMenuEnable(CompSettingEnableChecker.COLOR_TONE);

            bool enable = false;
            // After UpdateMenuEnable, the enabled state is read from the checker's cache.
            Singleton<CompSettingEnableChecker>.GetInstance().FlagMenuEnableCache(CompSettingEnableChecker.COLOR_TONE, out enable);

            SetEnableStatus(enable);
        }

        public void OnChange(string key, bool changedValue)
        {
            FSLogger.DebugC("key: %s1, changedValue: %s2", key, changedValue? "T" : "F");
            // Called by CompSettingEnableChecker for the COLOR_TONE key registered in
            // RegisterUpdateHandler.
            SetEnableStatus(changedValue);
        }

        public bool OnTimer()
        {
            FSLogger.DebugC("OnTimer");
            if (updateRequested)
            {
                // The deferred rebuild runs under autoLock.
                lock(autoLock)
                {
                    UpdateAsync();
                }
                updateRequested = false;
            }
            // Cleared in every case, so the next notification rebuilds at once instead of being
            // deferred.
            timerInProgress = false;
            return false;
        }
    }
}
