/*
 * Presents picture-in-picture as a two-state quick setting: Elements holds an Off element at index
 * 0 and an On element at index 1, and CurrentElement is picked by reading the PIP_ONOFF config
 * value. Selecting the component flips that value and redraws. Picture mode changes,
 * EXTERNAL_INPUT config changes, PIP state signals and enable changes all go through
 * UpdateCurrentElement, which throttles redraws with a timer. When useCache is set, building the
 * elements and registering listeners are put off from construction and Run until the first
 * UpdateByOnShow, which then clears useCache.
 */
using System;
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
    public sealed class CompSettingPip : CompSettingAcceleratorBase, IConfigIntListener, IEnableListener, ITvsSignalListener, ITimer
    {
        public static readonly string CLASS_ID = "s/setting.layer.pip";
        /// <summary>
        /// Throttle window passed to GetTimer; every change event that arrives while the window is
        /// open restarts it.
        /// </summary>
        private static readonly uint TIMER_UPDATE_DELAY = 800;

        /// <summary>
        /// The numeric values double as indexes into Elements and as the integers written to
        /// PIP_ONOFF.
        /// </summary>
        private enum PipOnOff
        {
            Off = 0,
            On = 1,
        }

        private CSTimer updateTimer = null;
        /// <summary>
        /// True from the first throttled refresh until OnTimer runs; while true, new events are
        /// deferred.
        /// </summary>
        private bool timerInProgress = false;
        /// <summary>
        /// Set when another event arrived inside the throttle window, so OnTimer owes one more
        /// refresh.
        /// </summary>
        private bool updateRequested = false;

        public CompSettingPip(Component parent, string instanceId)
            : base(parent, CLASS_ID, instanceId)
        {
            // With the cache in use Elements are not built here; UpdateByOnShow builds them on
            // first show.
            if (!useCache)
            {
                Elements = new Element[]
                {
                    new PipElement(this, ResourcePip.UIType.OFF, this.settingEnable),
                    new PipElement(this, ResourcePip.UIType.ON, this.settingEnable),
                };

                PipOnOff currentPipStatus = CurrentPipStatus();
                // Example: PIP_ONOFF 0 gives Off, which converts to index 0 and selects the OFF
                // element.
                CurrentElement = Elements[Convert.ToInt32(currentPipStatus)];
            }
        }

        override public void UpdateByOnShow()
        {
            FSLogger.DebugC("UpdateByOnShow");
            // Registration happens here because Run and OnExit both skip it while useCache is
            // still true.
            if (useCache)
            {
                RegisterUpdateHandler();

                Elements = new Element[]
                {
                    new PipElement(this, ResourcePip.UIType.OFF, this.settingEnable),
                    new PipElement(this, ResourcePip.UIType.ON, this.settingEnable),
                };
            }
            UpdateCurrentElement();
            // Cleared only after the elements exist, so OnExit will unregister and OnSelected will
            // toggle from now on.
            useCache = false;
            base.UpdateByOnShow();
        }

        ~CompSettingPip()
        {
        }

        override public void Run(int syncCount = 0)
        {
            base.Run(syncCount);
            try
            {
                // If creating the timer throws, the error is only logged and the registration
                // below still runs.
                updateTimer = BPIFactory.GetInstance().GetLibrary().GetTimer(TIMER_UPDATE_DELAY);
                updateTimer.SetHandler(this);
            }
            catch (Exception e)
            {
                FSLogger.ErrorC("Can't create timer %s1", e.Message);
            }

            if (!useCache)
            {
                RegisterUpdateHandler();
            }
        }

        override public void OnExit()
        {
            base.OnExit();

            if (!useCache)
            {
                UnregisterUpdateHandler();
            }
        }

        override public void OnFocused(Element element)
        {
            base.OnFocused(element);

            // While focused, PIP_ONOFF changes do not call OnChange; OnSelected redraws by itself
            // after toggling.
            FSConfigAdapter.GetInstance().UnregisterConfigIntChanged(FSConfigAdapter.IntKey.PIP_ONOFF, this);
        }

        override public void OnUnfocused(Element element)
        {
            base.OnUnfocused(element);

            // Listening again after focus leaves lets changes made elsewhere redraw the shown
            // state.
            FSConfigAdapter.GetInstance().RegisterConfigIntChanged(FSConfigAdapter.IntKey.PIP_ONOFF, this);
        }

        static public Component Alloc(Component parent, string instanceId)
        {
            return new CompSettingPip(parent, instanceId);
        }

        override public bool WantToMaintainLastFocus()
        {
            // The same target string PipMenuItem passes to LaunchSettingApp.
            return CheckMenuReturnType("pip-shortcuts");
        }

        override public string VoiceSelectCommandSid()
        {
            return "COM_SID_PIP";
        }

        override public void OnSelected(Element element)
        {
            base.OnSelected(element);

            // When PIP is disabled the popup is shown and nothing is toggled.
            if (PipCommon.ShowDisableInfomation())
            {
                return;
            }

            // Selection does nothing until UpdateByOnShow has cleared useCache.
            if (useCache)
            {
                return;
            }

            TogglePipOnOff();
            // The state is read back from config after writing, not taken from the toggled value.
            CurrentElement = Elements[Convert.ToInt32(CurrentPipStatus())];
            UpdateItem();
            KPIManager.SendSelect(this);
        }

        override public string AcceleratorInfo()
        {
            // Gives "PP_On" or "PP_Off" from the enum name.
            return "PP_" + CurrentPipStatus().ToString();
        }

        /// <summary>
        /// UnregisterUpdateHandler must mirror these four sources exactly, or listeners outlive the
        /// component.
        /// </summary>
        private void RegisterUpdateHandler()
        {
            Avocd.PictureModeChanged += OnAvocPictureModeChanged;
            FSConfigAdapter.GetInstance().RegisterConfigIntChanged(FSConfigAdapter.IntKey.EXTERNAL_INPUT, this);
            Singleton<TVSSignalSubscriber>.GetInstance().Subscribe(SignalType.PipStateChanged, this);
            Singleton<CompSettingEnableChecker>.GetInstance().RegisterEnableChanged(CompSettingEnableChecker.PIP_MENU_ID, this);
        }

        private void UnregisterUpdateHandler()
        {
            Avocd.PictureModeChanged -= OnAvocPictureModeChanged;
            FSConfigAdapter.GetInstance().UnregisterConfigIntChanged(FSConfigAdapter.IntKey.EXTERNAL_INPUT, this);
            Singleton<TVSSignalSubscriber>.GetInstance().Unsubscribe(SignalType.PipStateChanged, this);
            Singleton<CompSettingEnableChecker>.GetInstance().UnregisterEnableChanged(CompSettingEnableChecker.PIP_MENU_ID, this);
        }

        /// <summary>
        /// Reached for EXTERNAL_INPUT and, while unfocused, PIP_ONOFF; the key is only logged.
        /// </summary>
        public void OnChange(FSConfigAdapter.IntKey key, int changedValue)
        {
            FSLogger.DebugC("CompSettingPip OnCommonConfigChanged key : %s1 /changedValue: %d1",
                FSLogger.GetEnumName(key), changedValue);
            UpdateCurrentElement();
        }

        public void OnTvsSignalReceived(SignalType signal)
        {
            FSLogger.DebugC("OnTvsSignalReceived signal: %s1", FSLogger.GetEnumName(signal));
            if (SignalType.PipStateChanged != signal)
            {
                return;
            }
            UpdateCurrentElement();
        }

        private void OnAvocPictureModeChanged(object sender, AvocPictureModeChangedEventArgs e)
        {
            FSLogger.DebugC("CompSettingPip OnAvocPictureModeChanged");
            UpdateCurrentElement();
        }

        /// <summary>
        /// Events are dropped with no deferred refresh in standby or when the quick setting is
        /// hidden. Otherwise, trace of a burst of five events: the first starts the timer and
        /// refreshes at once; the next four each set updateRequested and restart the timer; when it
        /// finally fires OnTimer refreshes once, so five events cost two refreshes.
        /// </summary>
        private void UpdateCurrentElement()
        {
            if (IsStandByMode())
            {
                FSLogger.DebugC("CompSettingPip Skip update stand by powerstate");
            }
            else if (CompSettingCommon.QuickSettingShowState())
            {
                FSLogger.DebugC("timerInProgress:%s1", timerInProgress ? "T" : "F");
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
        }

        private void UpdateAsync()
        {
            CurrentElement = Elements[Convert.ToInt32(CurrentPipStatus())];
            UpdateItem();
            UpdateEnable();
        }

        private PipOnOff CurrentPipStatus()
        {
            int pipOnOff;

            // Any nonzero value counts as On; for example 2 gives On.
            FSConfigAdapter.GetInstance().GetConfigInt(FSConfigAdapter.IntKey.PIP_ONOFF, out pipOnOff);
            FSLogger.DebugC("pipOnOff: %d1", pipOnOff);

            if (pipOnOff == 0)
            {
                return PipOnOff.Off;
            }
            return PipOnOff.On;
        }

        private void TogglePipOnOff()
        {
            // Example: a stored 2 reads as On, so 0 is written back.
            PipOnOff pipOnOff = CurrentPipStatus();

            if (pipOnOff == PipOnOff.Off)
            {
                pipOnOff = PipOnOff.On;
            }
            else
            {
                pipOnOff = PipOnOff.Off;
            }

            FSLogger.DebugC("Set pipOnOff: %s1", FSLogger.GetEnumName(pipOnOff));
            FSConfigAdapter.GetInstance().SetConfigInt(FSConfigAdapter.IntKey.PIP_ONOFF, Convert.ToInt32(pipOnOff));
        }

        override public void UpdateEnable()
        {
            // Recomputed first so the cached flag read next is current.
            Singleton<CompSettingEnableChecker>.GetInstance().UpdateMenuEnable(CompSettingEnableChecker.PIP_MENU_ID);

            bool enable;
            Singleton<CompSettingEnableChecker>.GetInstance().FlagMenuEnableCache(CompSettingEnableChecker.PIP_MENU_ID, out enable);

            this.SetEnableStatus(enable);
        }

        /// <summary>
        /// Enable-change callback; the pushed value is applied without recomputing it.
        /// </summary>
        public void OnChange(string key, bool changedValue)
        {
            FSLogger.DebugC("key: %s1, changedValue: %s2", key, changedValue ? "T" : "F");
            SetEnableStatus(changedValue);
        }

        public bool OnTimer()
        {
            FSLogger.DebugC("OnTimer");
            if (updateRequested)
            {
                // The deferred refresh runs under autoLock; the immediate one in
                // UpdateCurrentElement does not take it.
                lock (autoLock)
                {
                    UpdateAsync();
                }

                updateRequested = false;
            }

            // Cleared even when no refresh was owed, so the next event refreshes immediately
            // again. Returns false on every call.
            timerInProgress = false;
            return false;
        }
    }
}
