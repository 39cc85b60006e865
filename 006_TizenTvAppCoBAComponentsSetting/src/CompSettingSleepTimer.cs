/*
 * Shows and cycles a sleep-timer setting through five presets (off, 30, 60, 120, 180), with one
 * SleepTimerElement per preset. The chosen preset's index is kept as the int config
 * KEY_SLEEPTIMER_SAVETIME, and the remaining time as the string config KEY_SLEEPTIMER_REMAINTIME.
 * Selecting the component either advances to the next preset or, while a countdown differs from
 * its preset, turns the timer off. Config and enable-checker listeners keep the shown element, its
 * label and its dimming in sync. When useCache is false, elements are built in the constructor and
 * listeners are added in Run; otherwise both wait for UpdateByOnShow, which then clears useCache.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Core;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.Settings;

namespace Tizen.Tv.App.CoBA.Components.Setting
{
    public sealed class CompSettingSleepTimer : CompSettingAcceleratorBase, IConfigIntListener, IConfigStrListener, IEnableListener
    {
        public static readonly string CLASS_ID = "s/setting.layer.sleeptimer";
        /// <summary>
        /// Ordinals must match the order of Elements and the stored config index; TimerMax is only
        /// the count used to wrap, e.g. Timer180Min (4) + 1 = 5, 5 % 5 = 0 gives TimerOff.
        /// </summary>
        private enum SleepTimerType
        {
            TimerOff,
            Timer30Min,
            Timer60Min,
            Timer120Min,
            Timer180Min,
            TimerMax
        }

        /// <summary>
        /// Last preset read from config; CurrentSleepTimerType and ToggleSleepTimerType overwrite
        /// it, and AcceleratorInfo reports it.
        /// </summary>
        private SleepTimerType sleepTimerType;
        /// <summary>
        /// Remaining time last seen; a value that differs from the preset's value means a countdown
        /// is already running.
        /// </summary>
        private int remainSleepTime = 0;
        /// <summary>
        /// Value of the current preset; OnSleepRemainTimeChanged compares incoming remaining times
        /// against it.
        /// </summary>
        private int sleepTime = 0;
        /// <summary>
        /// Filled once in the constructor and never changed; CurrentSleepTimerType indexes it
        /// directly.
        /// </summary>
        private Dictionary<SleepTimerType, int> sleepTimeData = new Dictionary<SleepTimerType, int>();
        /// <summary>
        /// Guards the save-time listener, so repeated register or unregister calls from focus
        /// changes do nothing.
        /// </summary>
        private bool flagRegisterSaveTime = false;

        public CompSettingSleepTimer(Tizen.TV.Service.CoBA.Core.Component parent, string instanceId) : base(parent, CLASS_ID, instanceId)
        {
            // Must run before CurrentSleepTimerType, which looks up sleepTimeData.
            InitializeSleepTimeData();
            if (!useCache)
            {
                Elements = new Element[]
                {
                    new SleepTimerElement(this, ResourceSleepTimer.UIType.TimerOff),
                    new SleepTimerElement(this, ResourceSleepTimer.UIType.Timer30Min),
                    new SleepTimerElement(this, ResourceSleepTimer.UIType.Timer60Min),
                    new SleepTimerElement(this, ResourceSleepTimer.UIType.Timer120Min),
                    new SleepTimerElement(this, ResourceSleepTimer.UIType.Timer180Min),
                };

                sleepTimerType = CurrentSleepTimerType();
                // The enum ordinal picks the element, e.g. a saved value of 2 gives Timer60Min and
                // Elements[2].
                CurrentElement = Elements[Convert.ToInt32(sleepTimerType)];
            }
        }

        ~CompSettingSleepTimer()
        {
        }

        public override void OnExit()
        {
            base.OnExit();
            // UpdateByOnShow clears useCache after registering, so handlers registered there are
            // released here too.
            if (!useCache)
            {
                // The remaining-time and enable handlers are dropped here; the save-time
                // handler is tied to focus and is also released here if still registered.
                UnregisterUpdateHandler();
                UnregisterUpdateHandler(true);
            }
        }

        public static Tizen.TV.Service.CoBA.Core.Component Alloc(Tizen.TV.Service.CoBA.Core.Component parent, string instanceId)
        {
            return new CompSettingSleepTimer(parent, instanceId);
        }

        public override void Run(int syncCount = 0)
        {
            base.Run(syncCount);
            if (!useCache)
            {
                UpdateCurrentItemInformation();
                // With the default force = true this also runs UpdateEnable once the listeners are
                // in place.
                RegisterUpdateHandler();
            }
        }

        public override void UpdateByOnShow()
        {
            FSLogger.DebugC("UpdateByOnShow");
            if (useCache)
            {
                Elements = new Element[]
                {
                    new SleepTimerElement(this, ResourceSleepTimer.UIType.TimerOff),
                    new SleepTimerElement(this, ResourceSleepTimer.UIType.Timer30Min),
                    new SleepTimerElement(this, ResourceSleepTimer.UIType.Timer60Min),
                    new SleepTimerElement(this, ResourceSleepTimer.UIType.Timer120Min),
                    new SleepTimerElement(this, ResourceSleepTimer.UIType.Timer180Min),
                };

                sleepTimerType = CurrentSleepTimerType();
                CurrentElement = Elements[Convert.ToInt32(sleepTimerType)];
                // force is false because UpdateCurrentItemInformation below already calls
                // UpdateEnable.
                RegisterUpdateHandler(false, false);
            }
            // From here on, Run, OnUnfocused, OnSelected and OnExit take their live paths.
            useCache = false;
            UpdateCurrentItemInformation();
            base.UpdateByOnShow();
        }

        /// <summary>
        /// Applies one enable flag to every CompSettingMenuBase item in each element's menu;
        /// elements without a menu are skipped.
        /// </summary>
        private void UpdateSubMenu(bool enable)
        {
            foreach (Element element in Elements)
            {
                if (element.Menu == null)
                {
                    continue;
                }
                foreach (MenuItem menuItem in element.Menu)
                {
                    if (menuItem is CompSettingMenuBase setting)
                    {
                        setting.SetMenuEnable(enable);
                    }
                }
            }
        }

        public override bool WantToMaintainLastFocus()
        {
            // Uses the same "offtimer" key that SleepTimerMenuItem opens.
            return CheckMenuReturnType("offtimer");
        }

        public override string VoiceSelectCommandSid()
        {
            return "SID_SLEEP_TIMER";
        }

        private void UpdateCurrentItemInformation()
        {
            // In standby neither the remaining-time display nor the enable state is refreshed.
            if (IsStandByMode())
            {
                FSLogger.DebugC("Skip update stand by powerstate");
                return;
            }
            InitializeSleepRemainTime(CurrentSleepTimerType());
            UpdateEnable();
        }

        public override void OnFocused(Element element)
        {
            base.OnFocused(element);
            // The save-time listener is held only while unfocused; OnUnfocused adds it back.
            UnregisterUpdateHandler(true);
        }

        public override void OnUnfocused(Element element)
        {
            base.OnUnfocused(element);
            if (!useCache)
            {
                RegisterUpdateHandler(true);
            }
        }

        public override void OnSelected(Element element)
        {
            base.OnSelected(element);
            // A disabled setting shows a message and leaves the timer unchanged.
            if (!settingEnable)
            {
                CompSettingCommon.ShowDisableMessage();
                return;
            }
            if (useCache)
            {
                return;
            }
            sleepTimerType = CurrentSleepTimerType();
            FSLogger.DebugC($"remainSleepTime: {remainSleepTime} /sleepTimerType: {FSLogger.GetEnumName(sleepTimerType)}");
            // Example: preset Timer60Min with remainSleepTime 42 means a countdown is running, so
            // the timer turns off; with 60, or with TimerOff and 0, it advances to the next
            // preset.
            if (sleepTimeData.ContainsKey(sleepTimerType) && sleepTimeData[sleepTimerType] != remainSleepTime)
            {
                sleepTimerType = ToggleSleepTimerType(true);
            }
            else
            {
                sleepTimerType = ToggleSleepTimerType(false);
            }
            // SetDefaultData clears any custom remaining time left on the newly chosen element.
            CurrentElement = Elements[Convert.ToInt32(sleepTimerType)];

            ((SleepTimerElement)CurrentElement).SetDefaultData();
            UpdateItem();
            KPIManager.SendSelect(this);
        }

        public override string AcceleratorInfo()
        {
            switch(sleepTimerType)
            {
                case SleepTimerType.TimerOff:
                    return ("ST_"+"Off");
                case SleepTimerType.Timer30Min:
                    return ("ST_" + "30");
                case SleepTimerType.Timer60Min:
                    return ("ST_" + "60");
                case SleepTimerType.Timer120Min:
                    return ("ST_" + "120");
                case SleepTimerType.Timer180Min:
                    return ("ST_" + "180");
                // Reached only for values outside the five presets, such as TimerMax.
                default:
                    FSLogger.ErrorC($"Wrong Type: {FSLogger.GetEnumName(sleepTimerType)}");
                    return "n";
            }
        }

        private void InitializeSleepTimeData()
        {
            sleepTimeData.Add(SleepTimerType.TimerOff, 0);
            sleepTimeData.Add(SleepTimerType.Timer30Min, 30);
            sleepTimeData.Add(SleepTimerType.Timer60Min, 60);
            sleepTimeData.Add(SleepTimerType.Timer120Min, 120);
            sleepTimeData.Add(SleepTimerType.Timer180Min, 180);
        }

        /// <summary>
        /// Shows the countdown on the element that is already current when the preset is on and the
        /// stored remaining time differs from the preset's value. Otherwise it selects the preset's
        /// element and shows its fixed label. Example: Timer120Min with "75" shows 75, and with
        /// "120" shows the preset label. Passing TimerOff always takes the default branch. Because
        /// of short-circuiting, int.Parse runs only for other presets and throws on non-numeric
        /// text.
        /// </summary>
        private void InitializeSleepRemainTime(SleepTimerType sleepTimerType)
        {
            FSConfigAdapter.GetInstance().GetConfigStr(FSConfigAdapter.StrKey.KEY_SLEEPTIMER_REMAINTIME, out string remainTime);
            FSLogger.DebugC($"remainTime: {remainTime}, sleepTimerType: {FSLogger.GetEnumName(sleepTimerType)}");
            if (sleepTimerType != SleepTimerType.TimerOff &&
                sleepTimeData.ContainsKey(sleepTimerType) &&
                sleepTimeData[sleepTimerType] != int.Parse(remainTime, NumberStyles.Any, CultureInfo.InvariantCulture))
            {
                remainSleepTime = int.Parse(remainTime, NumberStyles.Any, CultureInfo.InvariantCulture);
                FSLogger.DebugC($"SetCustomData: {remainSleepTime}");
                ((SleepTimerElement)CurrentElement).SetCustomData(remainSleepTime);
            }
            else
            {
                CurrentElement = Elements[Convert.ToInt32(sleepTimerType)];
                ((SleepTimerElement)CurrentElement).SetDefaultData();
            }
        }

        private SleepTimerType CurrentSleepTimerType()
        {
            FSConfigAdapter.GetInstance().GetConfigInt(FSConfigAdapter.IntKey.KEY_SLEEPTIMER_SAVETIME, out int savedTime);
            // Also updates both sleepTimerType and sleepTime as side effects; a saved value
            // outside 0–4 makes the lookup below throw KeyNotFoundException.
            sleepTimerType = (SleepTimerType)savedTime;
            FSLogger.DebugC($"KEY_SLEEPTIMER_SAVETIME: {savedTime} /sleepTimerType: {FSLogger.GetEnumName(sleepTimerType)}");
            sleepTime = sleepTimeData[sleepTimerType];
            FSLogger.DebugC($"sleepTime: {sleepTime}");
            return sleepTimerType;
        }

        /// <summary>
        /// With toggleToOff the index stays 0 and the value stays 0; otherwise it moves to the next
        /// preset and wraps. Both config keys are written, and the remaining time is set to the
        /// preset's own value, so the next selection advances rather than turns off. Example: from
        /// Timer180Min, index 0 and "0" are stored.
        /// </summary>
        private SleepTimerType ToggleSleepTimerType(bool toggleToOff)
        {
            int timeIndex = 0;
            remainSleepTime = 0;
            if (!toggleToOff)
            {
                sleepTimerType = CurrentSleepTimerType();
                timeIndex = (Convert.ToInt32(sleepTimerType) + 1) % Convert.ToInt32(SleepTimerType.TimerMax);
            }
            if (sleepTimeData.ContainsKey((SleepTimerType)timeIndex))
            {
                remainSleepTime = sleepTimeData[(SleepTimerType)timeIndex];
                FSLogger.DebugC($"remainSleepTime: {remainSleepTime}");
            }
            sleepTime = remainSleepTime;
            FSConfigAdapter.GetInstance().SetConfigInt(FSConfigAdapter.IntKey.KEY_SLEEPTIMER_SAVETIME, timeIndex);
            FSConfigAdapter.GetInstance().SetConfigStr(FSConfigAdapter.StrKey.KEY_SLEEPTIMER_REMAINTIME, remainSleepTime.ToString());
            FSLogger.DebugC($"toggleToOff: {(toggleToOff ? "T" : "F")} /Set sleep timer: {timeIndex}");
            return (SleepTimerType)timeIndex;
        }

        /// <summary>
        /// With unfocusRegister, only the save-time listener is added, once, through
        /// flagRegisterSaveTime. Otherwise the remaining-time listener and both enable listeners
        /// are added without a guard, and force also refreshes the enable state.
        /// </summary>
        private void RegisterUpdateHandler(bool unfocusRegister = false, bool force = true)
        {
            if (unfocusRegister)
            {
                if (!flagRegisterSaveTime)
                {
                    FSConfigAdapter.GetInstance().RegisterConfigIntChanged(FSConfigAdapter.IntKey.KEY_SLEEPTIMER_SAVETIME, this);
                    flagRegisterSaveTime = true;
                }
            }
            else
            {
                FSConfigAdapter.GetInstance().RegisterConfigStrChanged(FSConfigAdapter.StrKey.KEY_SLEEPTIMER_REMAINTIME, this);
                Singleton<CompSettingEnableChecker>.GetInstance().RegisterEnableChanged(CompSettingEnableChecker.SLEEP_TIMER, this);
                Singleton<CompSettingEnableChecker>.GetInstance().RegisterEnableChanged(CompSettingEnableChecker.OFF_TIMER, this);
                if (force)
                {
                    UpdateEnable();
                }
            }
        }

        /// <summary>
        /// Mirrors RegisterUpdateHandler: the save-time listener is removed only if the flag shows
        /// it was added.
        /// </summary>
        private void UnregisterUpdateHandler(bool unfocusRegister = false)
        {
            if (unfocusRegister)
            {
                if (flagRegisterSaveTime)
                {
                    FSConfigAdapter.GetInstance().UnregisterConfigIntChanged(FSConfigAdapter.IntKey.KEY_SLEEPTIMER_SAVETIME, this);
                    flagRegisterSaveTime = false;
                }
            }
            else
            {
                FSConfigAdapter.GetInstance().UnregisterConfigStrChanged(FSConfigAdapter.StrKey.KEY_SLEEPTIMER_REMAINTIME, this);
                Singleton<CompSettingEnableChecker>.GetInstance().UnregisterEnableChanged(CompSettingEnableChecker.SLEEP_TIMER, this);
                Singleton<CompSettingEnableChecker>.GetInstance().UnregisterEnableChanged(CompSettingEnableChecker.OFF_TIMER, this);
            }
        }

        public void OnChange(FSConfigAdapter.IntKey key, int changedValue)
        {
            switch (key)
            {
                case FSConfigAdapter.IntKey.KEY_SLEEPTIMER_SAVETIME:
                    OnSleepSaveTimeChanged(key, changedValue);
                    break;
                default:
                    // Only the save-time key is expected here; any other key throws.
                    throw new Exception(string.Format("Unknown key:{0}", key));
            }
        }

        public void OnChange(FSConfigAdapter.StrKey key, string changedValue)
        {
            switch (key)
            {
                case FSConfigAdapter.StrKey.KEY_SLEEPTIMER_REMAINTIME:
                    OnSleepRemainTimeChanged(key, changedValue);
                    break;
                default:
                    // Only the remaining-time key is expected here; any other key throws.
                    throw new Exception(string.Format("Unknown key:{0}", key));
            }
        }

        private void OnSleepSaveTimeChanged(FSConfigAdapter.IntKey key, int changedValue)
        {
            FSLogger.DebugC($"OnSleepSaveTimeChanged key : {FSLogger.GetEnumName(key)} /changedValue: {changedValue}");
            // Reloads the preset that was changed elsewhere and selects its element before
            // restoring the countdown display and redrawing everything.
            sleepTimerType = CurrentSleepTimerType();
            CurrentElement = Elements[Convert.ToInt32(sleepTimerType)];
            InitializeSleepRemainTime(sleepTimerType);
            UpdateAll();
        }

        private void OnSleepRemainTimeChanged(FSConfigAdapter.StrKey key, string changedValue)
        {
            // Throws if the new value is not numeric.
            remainSleepTime = int.Parse(changedValue, NumberStyles.Any, CultureInfo.InvariantCulture);
            FSLogger.DebugC($"remainSleepTime: {remainSleepTime} /sleepTime: {sleepTime}");
            // Zero means the timer ended or was turned off, so the Off element is shown with its
            // fixed label.
            if (remainSleepTime == 0)
            {
                InitializeSleepRemainTime(SleepTimerType.TimerOff);
                UpdateItem();
            }
            else
            {
                // Example: with sleepTime 60, "60" shows the preset label and "59" shows a custom
                // 59.
                if (remainSleepTime == sleepTime)
                {
                    ((SleepTimerElement)CurrentElement).SetDefaultData();
                }
                else
                {
                    FSLogger.DebugC($"SetCustomData: {remainSleepTime}");
                    ((SleepTimerElement)CurrentElement).SetCustomData(remainSleepTime);
                }
                UpdateItem();
            }
        }

        /// <summary>
        /// Each flag is refreshed before its cached value is read. The OFF_TIMER flag drives the
        /// submenu items, and the SLEEP_TIMER flag drives the component's own enable state.
        /// </summary>
        public override void UpdateEnable()
        {
            Singleton<CompSettingEnableChecker>.GetInstance().UpdateMenuEnable(CompSettingEnableChecker.OFF_TIMER);
            Singleton<CompSettingEnableChecker>.GetInstance().FlagMenuEnableCache(CompSettingEnableChecker.OFF_TIMER, out bool sleepTimerMenuListEnable);
            UpdateSubMenu(sleepTimerMenuListEnable);
            Singleton<CompSettingEnableChecker>.GetInstance().UpdateMenuEnable(CompSettingEnableChecker.SLEEP_TIMER);
            Singleton<CompSettingEnableChecker>.GetInstance().FlagMenuEnableCache(CompSettingEnableChecker.SLEEP_TIMER, out bool sleepTimerEnable);
            SetEnableStatus(sleepTimerEnable);
        }

        /// <summary>
        /// Whichever flag changed, the other one is read from the cache, so submenus always follow
        /// OFF_TIMER and the status follows SLEEP_TIMER. Any key other than SLEEP_TIMER is treated
        /// as OFF_TIMER.
        /// </summary>
        public void OnChange(string key, bool changedValue)
        {
            FSLogger.DebugC($"key: {key}, changedValue: {(changedValue ? "T" : "F")}");
            if (key == CompSettingEnableChecker.SLEEP_TIMER)
            {
                Singleton<CompSettingEnableChecker>.GetInstance().FlagMenuEnableCache(CompSettingEnableChecker.OFF_TIMER, out var sleepTimerEnable);
                UpdateSubMenu(sleepTimerEnable);
                SetEnableStatus(changedValue);
            }
            else
            {
                Singleton<CompSettingEnableChecker>.GetInstance().FlagMenuEnableCache(CompSettingEnableChecker.SLEEP_TIMER, out var sleepTimerEnable);
                UpdateSubMenu(changedValue);
                SetEnableStatus(sleepTimerEnable);
            }
        }
    }
}
