/*
 * Runs a NUI timer that repeatedly invokes an auto-tune callback, and holds back the start while
 * the device is in standby. StartTimer re-posts itself through FSEventManager when not on the main
 * thread, reads the interval from AutoTuneTimeManager, and in standby registers this object as a
 * power listener instead of starting. A standby-to-on change, or a change to standby with an
 * alarm-timer wakeup reason, removes that listener. If focus is held, the timer then starts at
 * once when home is full screen, or else waits for the focused-package key to report
 * DB.PACKAGE_NAME.
 */
using System;
using System.Globalization;
using System.Runtime.CompilerServices;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.ViewPlugin.Common;
using Tizen.TV.System.Manager;

namespace Tizen.TV.Service.ViewPlugin
{
    public class AutoTuneTimer : FSPowerManager.IListener, IConfigStrListener, IDisposable
    {
        public delegate bool DelegateAutoTune();
        /// <summary>
        /// TizenYear is parsed with the invariant culture, then 2000 is added and 1 subtracted, so
        /// "24" gives 2023; a focus time whose year is earlier makes GetLastFocusTime return 0.
        /// </summary>
        private static readonly int productYear = 2000 + int.Parse(FSSystemProperty.TizenYear, NumberStyles.Any, CultureInfo.InvariantCulture) - 1;

        private Tizen.NUI.Timer timer = null;
        private DelegateAutoTune autoTuneCallback = null;

        /// <summary>
        /// Set when a power change allows a start but home is not full screen; cleared by OnChange
        /// or by losing focus.
        /// </summary>
        private bool needToStartTimer = false;
        private bool focused = false;
        /// <summary>
        /// Keeps the power listener from being set or removed twice.
        /// </summary>
        private bool powerCallbackRegistered = false;
        private DateTime lastFocusTime = DateTime.UtcNow;

        public AutoTuneTimer()
        {
            // This interval is only the initial one; StartTimer reads the value again before each
            // start.
            timer = new Tizen.NUI.Timer(Singleton<AutoTuneTimeManager>.GetInstance().GetAutoTuneTime());
            timer.Tick += OnTimer;
        }

        public void Dispose()
        {
            autoTuneCallback = null;
            timer?.Stop();
            UnregisterPowerChangedListener();
            // Runs after Stop and after the power listener is removed, so the timer is not stopped
            // once it has been erased.
            EraseUtil.DisposeAndEraseTimer(ref timer);
        }

        public void CreateTimer(DelegateAutoTune callback)
        {
            autoTuneCallback = callback;
        }

        public void StartTimer()
        {
            FSLogger.Debug();

            // Off the main thread the call is re-sent through FSEventManager and this call returns
            // without starting anything.
            if (HomeVideoUtil.IsMainThread() == false)
            {
                FSEventManager.Send(delegate(FSEventManager.Object e)
                {
                    StartTimer();
                });
                return;
            }

            // An already running timer is left alone, so repeated calls do not reset its interval.
            if (timer == null || timer.IsRunning())
            {
                FSLogger.Info($"timer is {(timer == null ? "null" : "running")} -> skip");
                return;
            }

            if (autoTuneCallback == null)
            {
                FSLogger.Info("autoTuneCallback is null");
                return;
            }

            uint autoTuneTime = Singleton<AutoTuneTimeManager>.GetInstance().GetAutoTuneTime();
            FSPowerManager fsPowerManager = new FSPowerManager();
            FSPowerManager.State curPowerState = fsPowerManager.PowerState();
            FSLogger.Debug($"AutoTuneTime: {autoTuneTime}, curPowerState: {FSLogger.GetEnumName(curPowerState)}");

            // In standby nothing starts; CheckToStartTimer decides later, once a qualifying power
            // change arrives.
            if (curPowerState == FSPowerManager.State.POWERSTATUS_STANDBY)
            {
                RegisterPowerChangedListener();
                return;
            }

            timer.Interval = autoTuneTime;
            timer.Start();
        }

        public void StopTimer()
        {
            FSLogger.Debug();

            if (HomeVideoUtil.IsMainThread() == true)
            {
                timer?.Stop();
            }
            else
            {
                FSEventManager.Send(delegate(FSEventManager.Object e)
                {
                    timer?.Stop();
                });
            }
        }

        public void SetFocus(bool focused)
        {
            this.focused = focused;

            if (this.focused == true)
            {
                lastFocusTime = DateTime.UtcNow;
            }

            // Losing focus drops a pending start and stops listening for the focused package.
            if (this.focused == false && needToStartTimer)
            {
                needToStartTimer = false;
                FSConfigAdapter.GetInstance().UnregisterConfigStrChanged(FSConfigAdapter.StrKey.FOCUSED_PACKAGE, this);
            }
        }

        public int GetLastFocusTime() // in seconds
        {
            // The elapsed time is truncated, so a focus 90.7 seconds ago yields 90.
            double lastFocusTime = (this.lastFocusTime.Year < productYear ? 0 : DateTime.UtcNow.Subtract(this.lastFocusTime).TotalSeconds);
            return (int)lastFocusTime;
        }

        private bool OnTimer(object source, Tizen.NUI.Timer.TickEventArgs args)
        {
            FSLogger.Error($"OnTimer ({(autoTuneCallback == null ? "callback null" : "invoke callback")})");
            // A NUI Tick handler that returns true keeps the timer repeating; a null callback or a
            // false result stops it.
            return autoTuneCallback?.Invoke()==true;
        }

        public void OnChange(FSConfigAdapter.StrKey key, string changedValue)
        {
            // The listener is removed on the first match, even when no start is pending.
            if (key == FSConfigAdapter.StrKey.FOCUSED_PACKAGE && changedValue == DB.PACKAGE_NAME)
            {
                FSConfigAdapter.GetInstance().UnregisterConfigStrChanged(FSConfigAdapter.StrKey.FOCUSED_PACKAGE, this);

                if (needToStartTimer == true)
                {
                    needToStartTimer = false;
                    lastFocusTime = DateTime.UtcNow;
                    StartTimer();
                }
            }
        }

        public void OnPowerChange(FSPowerManager.State current, FSPowerManager.State previous)
        {
            CheckToStartTimer(current, previous);
        }

        private void CheckToStartTimer(FSPowerManager.State current, FSPowerManager.State previous)
        {
            FSLogger.Error($"{FSLogger.GetEnumName(previous)} -> {FSLogger.GetEnumName(current)}, isFocused: {(focused ? 1 : 0)}");

            // Transitions that do not qualify leave the power listener registered for the next
            // change.
            if (IsValidPowerChange(current, previous) == false)
            {
                return;
            }

            UnregisterPowerChangedListener();

            // Without focus the listener is removed but no start is queued.
            if (focused == false)
            {
                return;
            }

            // The timestamp is set only on the full-screen path; otherwise OnChange sets it when
            // the package gains focus.
            if (HomeVideoUtil.IsCurrentFullScreen() == false)
            {
                FSLogger.Error("home is not fullscreen");
                needToStartTimer = true;
                FSConfigAdapter.GetInstance().RegisterConfigStrChanged(FSConfigAdapter.StrKey.FOCUSED_PACKAGE, this);
            }
            else
            {
                lastFocusTime = DateTime.UtcNow;
                StartTimer();
            }
        }

        private bool IsValidPowerChange(FSPowerManager.State current, FSPowerManager.State previous)
        {
            if (previous == FSPowerManager.State.POWERSTATUS_STANDBY && current == FSPowerManager.State.POWERSTATUS_ON)
            {
                return true;
            }

            if (current == FSPowerManager.State.POWERSTATUS_STANDBY)
            {
                // Entering standby qualifies only when the wakeup reason is the alarm timer.
                PowerWakeupReason wakeupReason = Deviced.DevicePowerGetWakeupReason();
                FSLogger.Error($"[{FSLogger.GetEnumName(previous)} -> {FSLogger.GetEnumName(current)}] wakeupReason: {FSLogger.GetEnumName(wakeupReason)}");

                if (wakeupReason == PowerWakeupReason.POWER_WAKEUP_REASON_ALARM_TIMER)
                {
                    return true;
                }
            }

            return false;
        }

        private void RegisterPowerChangedListener()
        {
            if (powerCallbackRegistered == false)
            {
                powerCallbackRegistered = true;

                FSPowerManager powerManager = new FSPowerManager();
                powerManager.SetListener(this);
            }
            else
            {
                FSLogger.Debug("Already Registered");
            }
        }

        private void UnregisterPowerChangedListener()
        {
            if (powerCallbackRegistered == true)
            {
                powerCallbackRegistered = false;

                FSPowerManager powerManager = new FSPowerManager();
                powerManager.RemoveListener(this);
            }
        }
    }

}
