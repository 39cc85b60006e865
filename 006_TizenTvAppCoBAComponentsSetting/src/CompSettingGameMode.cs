/*
 * Shows the game mode quick-setting as a list of Off/On elements, plus Auto when the device
 * reports auto support. It reads the live mode from Avocd and writes the user's choice back.
 * Picture, game-item, power-state and GUI-show events all lead to UpdateCurrentElement. That
 * method refreshes at once on the first event, then restarts the update timer for later ones, so a
 * burst ends with a single trailing refresh in OnTimer. When energy regulation is flagged,
 * ToggleGameMode does not write the new mode. It opens a confirmation popup, and the OK and Cancel
 * handlers finish the change. Listeners are registered in Run, or in UpdateByOnShow when the
 * component starts from cache, and removed in OnExit.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using ITimer = Tizen.TV.Service.CoBA.BPI.Library.ITimer;
using Tizen.TV.Broadcast.TVService.Types;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.BPI.Library;
using static Tizen.TV.Service.CoBA.BPI.MessageBox;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core;
using Component = Tizen.TV.Service.CoBA.Core.Component;
using Tizen.TV.Service.CoBA.Core.Manager;
using Tizen.TV.System;
using Tizen.TV.System.Avoc;
using static Tizen.TV.System.Avoc.LibavocEnum;

namespace Tizen.Tv.App.CoBA.Components.Setting
{
    /// <summary>
    /// Quick-settings component for game mode; it acts as its own BPI, enable-change, TV signal and
    /// timer listener.
    /// </summary>
    public sealed class CompSettingGameMode : CompSettingAcceleratorBase, OnBPIListener, IEnableListener, ITvsSignalListener, ITimer
    {
        public static readonly string CLASS_ID = "s/setting.layer.gamemode";
        /// <summary>
        /// Delay passed to the library timer that batches bursts of refresh requests in
        /// UpdateCurrentElement.
        /// </summary>
        private static readonly uint TIMER_UPDATE_DELAY = 800;

        /// <summary>
        /// Set by GenerateElements; decides whether an Auto element exists and whether toggling
        /// from On goes to Auto or back to Off.
        /// </summary>
        private bool autoModeEnable = false;
        /// <summary>
        /// Position in Elements of the shown mode; it equals the GameMode numeric value because
        /// GenerateElements builds Off, On, Auto in that order.
        /// </summary>
        private int currentIndex = 0;
        /// <summary>
        /// Target mode held while the energy regulation popup is open; the OK and Cancel handlers
        /// read it.
        /// </summary>
        private GameMode energyRegulationIndex = GameMode.Off;
        private CSTimer updateTimer = null;
        /// <summary>
        /// True from the immediate refresh until OnTimer runs; while set, new events only mark
        /// updateRequested and restart the timer.
        /// </summary>
        private bool timerInProgress = false;
        /// <summary>
        /// Records that events arrived during the timer window, so OnTimer must do one more
        /// refresh.
        /// </summary>
        private bool updateRequested = false;

        /// <summary>
        /// Values double as element indexes and are cast straight to AvocGameModee in SetAvocMode,
        /// so their numbers must not change.
        /// </summary>
        private enum GameMode
        {
            Off = 0,
            On = 1,
            Auto = 2,
        }

        /// <summary>
        /// A cached instance skips building elements here; they are rebuilt on the first refresh
        /// after UpdateByOnShow.
        /// </summary>
        public CompSettingGameMode(Component parent, string instanceId) : base(parent, CLASS_ID, instanceId)
        {
            if (useCache == false)
            {
                GenerateElements();
                SetCurrentElement();
            }
        }

        /// <summary>
        /// With the default -1 the mode is read from Avocd; otherwise the given index is used as
        /// is.
        /// </summary>
        private void SetCurrentElement(int index = -1)
        {
            try
            {
                if (index == -1)
                {
                    GameMode gameMode = CurrentGameMode();
                    currentIndex = Convert.ToInt32(gameMode);
                }
                else
                {
                    currentIndex = index;
                }

                FSLogger.Debug("autoModeEnable: %s1, index: %d1", autoModeEnable ? "T" : "F", currentIndex);

                // Example: Avocd reports Auto (2) but auto is unsupported, so Elements has 2
                // entries; 2 <= 2 is true and the index falls back to 0 (Off).
                if (Elements.Length <= currentIndex)
                {
                    FSLogger.Debug("Avoc return game mode as AUTO, but element do not include Auto, just set Off");
                    currentIndex = 0;
                }
                CurrentElement = Elements[currentIndex];
            }
            catch (Exception e)
            {
                FSLogger.Exception(e);
            }
        }

        /// <summary>
        /// On ShowFinished the live mode is checked again, and elements are rebuilt only when it
        /// differs from the shown index.
        /// </summary>
        public void OnBPIEvent(BPIEvent e)
        {
            if (e == BPIEvent.ShowFinished)
            {
                FSLogger.Debug("GUI ShowFinished");
                GameMode gameMode = CurrentGameMode();
                int index = Convert.ToInt32(gameMode);

                FSLogger.Debug("index: %d1, currentIndex: %d2", index, currentIndex);

                if (index != currentIndex)
                {
                    GenerateElements();
                    SetCurrentElement();
                    UpdateEnable();
                }
            }
        }

        /// <summary>
        /// Replaces the whole Elements array each call, because auto support can change between
        /// calls.
        /// </summary>
        private void GenerateElements()
        {
            autoModeEnable = GameModeCommon.FlagSupportAutoMode();
            FSLogger.Error("autoModeEnable: %s1", autoModeEnable ? "T" : "F");

            if (autoModeEnable)
            {
                Elements = new GameModeElement[]
                {
                    new GameModeElement(this, ResourceGameMode.UIType.Off, settingEnable),
                    new GameModeElement(this, ResourceGameMode.UIType.On, settingEnable),
                    new GameModeElement(this, ResourceGameMode.UIType.Auto, settingEnable)
                };

            }
            else
            {
                Elements = new GameModeElement[]
                 {
                    new GameModeElement(this, ResourceGameMode.UIType.Off, settingEnable),
                    new GameModeElement(this, ResourceGameMode.UIType.On, settingEnable)
                 };
            }
        }

        ~CompSettingGameMode()
        {
        }

        /// <summary>
        /// If timer creation throws, the error is only logged and listener registration still goes
        /// ahead.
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
                FSLogger.Error("Can't create timer %s1", e.Message);
            }

            // Cached instances defer registration to UpdateByOnShow, which passes force false and
            // then refreshes by itself.
            if (useCache == false)
            {
                RegisterUpdateHandler(true);
            }
        }

        /// <summary>
        /// Listeners are removed only when useCache is false, which UpdateByOnShow sets after it
        /// registers them.
        /// </summary>
        public override void OnExit()
        {
            base.OnExit();
            if (useCache == false)
            {
                UnregisterUpdateHandler();
            }
        }

        public static Component Alloc(Component parent, string instanceId)
        {
            return new CompSettingGameMode(parent, instanceId);
        }

        /// <summary>
        /// Focus is kept when the menu was entered from either of these return types.
        /// </summary>
        public override bool WantToMaintainLastFocus()
        {
            return CheckMenuReturnType("accessibility-shortcuts") || CheckMenuReturnType("device-manager");
        }

        public override string VoiceSelectCommandSid()
        {
            return "COM_SID_GAME_MODE_KR_MONITOR_ABBR_10";
        }

        /// <summary>
        /// The base handler runs first. Selection then stops if the disabled-information notice is
        /// shown or the component is still cached.
        /// </summary>
        public override void OnSelected(Element element)
        {
            base.OnSelected(element);

            if (GameModeCommon.ShowDisableInfomation())
            {
                return;
            }

            if (useCache)
            {
                return;
            }

            // With energy regulation flagged, the returned mode is the unchanged current one, so
            // the element stays put until a popup button is chosen.
            GameMode selectedGameMode = ToggleGameMode();
            SetCurrentElement((Convert.ToInt32(selectedGameMode)));
            UpdateItem();

            KPIManager.SendSelect(this);
        }

        /// <summary>
        /// Example: Avocd reports On, giving "GA_On".
        /// </summary>
        public override string AcceleratorInfo()
        {
            return "GA_" + CurrentGameMode().ToString();
        }

        /// <summary>
        /// Subscribes to BPI events, three Avocd events, power-state signals and five enable keys;
        /// force also refreshes the enable state immediately.
        /// </summary>
        private void RegisterUpdateHandler(bool force)
        {
            BPIFactory.GetInstance().RegisterEvent(this);

            //Register pictureMode Change event
            Avocd.PictureModeChanged += OnAvocPictureModeChanged;
            Avocd.PictureSettingPeriod += OnAvocPictureSettingChanged;
            Avocd.GameItemChanged += OnAvocGameModeChanged;

            Singleton<TVSSignalSubscriber>.GetInstance().Subscribe(SignalType.PowerStateChanged, this);

            // Both the TV keys and the smart-monitor keys are registered on every device;
            // UpdateEnable chooses which ones to refresh.
            Singleton<CompSettingEnableChecker>.GetInstance().RegisterEnableChanged(CompSettingEnableChecker.GAME_MODE, this);
            Singleton<CompSettingEnableChecker>.GetInstance().RegisterEnableChanged(CompSettingEnableChecker.GAME_MODE_AUTO, this);
            Singleton<CompSettingEnableChecker>.GetInstance().RegisterEnableChanged(CompSettingEnableChecker.GAME_MODE_SETTING, this);
            Singleton<CompSettingEnableChecker>.GetInstance().RegisterEnableChanged(CompSettingEnableChecker.GAME_MODE_ONOFF_SM, this);
            Singleton<CompSettingEnableChecker>.GetInstance().RegisterEnableChanged(CompSettingEnableChecker.GAME_MODE_AUTO_SM, this);

            if (force)
            {
                UpdateEnable();
            }
        }

        /// <summary>
        /// All Avocd and power handlers go through UpdateCurrentElement, so they share its skip
        /// rules and timer batching.
        /// </summary>
        private void OnAvocGameModeChanged(object sender, AvocGameItemChangedEventArgs e)
        {
            FSLogger.Debug();
            UpdateCurrentElement();
        }

        private void OnAvocPictureSettingChanged(object sender, AvocPictureSettingPeriodEventArgs e)
        {
            FSLogger.Debug();
            UpdateCurrentElement();
        }


        /// <summary>
        /// Must remove exactly the handlers added in RegisterUpdateHandler; a handler left on Avocd
        /// would keep calling this component after exit.
        /// </summary>
        private void UnregisterUpdateHandler()
        {
            BPIFactory.GetInstance().UnregisterEvent(this);

            //Unregister pictureMode Change event
            Avocd.PictureModeChanged -= OnAvocPictureModeChanged;
            Avocd.PictureSettingPeriod -= OnAvocPictureSettingChanged;
            Avocd.GameItemChanged -= OnAvocGameModeChanged;

            Singleton<TVSSignalSubscriber>.GetInstance().Unsubscribe(SignalType.PowerStateChanged, this);

            Singleton<CompSettingEnableChecker>.GetInstance().UnregisterEnableChanged(CompSettingEnableChecker.GAME_MODE, this);
            Singleton<CompSettingEnableChecker>.GetInstance().UnregisterEnableChanged(CompSettingEnableChecker.GAME_MODE_AUTO, this);
            Singleton<CompSettingEnableChecker>.GetInstance().UnregisterEnableChanged(CompSettingEnableChecker.GAME_MODE_SETTING, this);
            Singleton<CompSettingEnableChecker>.GetInstance().UnregisterEnableChanged(CompSettingEnableChecker.GAME_MODE_ONOFF_SM, this);
            Singleton<CompSettingEnableChecker>.GetInstance().UnregisterEnableChanged(CompSettingEnableChecker.GAME_MODE_AUTO_SM, this);
        }

        public void OnTvsSignalReceived(SignalType signal)
        {
            FSLogger.Debug("OnTvsSignalReceived signal: %s1", signal);

            // Other signal types may arrive through the shared subscriber and are ignored.
            if (signal != SignalType.PowerStateChanged)
            {
                return;
            }
            UpdateCurrentElement();
        }

        private void OnAvocPictureModeChanged(object sender, AvocPictureModeChangedEventArgs e)
        {
            FSLogger.Debug("CompSettingGameMode OnAvocPictureModeChanged");
            UpdateCurrentElement();
        }

        /// <summary>
        /// Does nothing in standby or when quick settings are not shown. Trace: the first event
        /// starts the timer, sets timerInProgress and refreshes at once. A second event before the
        /// timer fires sets updateRequested and restarts the timer. OnTimer then refreshes once and
        /// clears both flags.
        /// </summary>
        private void UpdateCurrentElement()
        {
            if (IsStandByMode())
            {
                FSLogger.Debug("CompSettingGameMode Skip update stand by powerstate");
                return;
            }

            if (!CompSettingCommon.QuickSettingShowState())
            {
                return;
            }

            FSLogger.Debug("timerInProgress:%s1", timerInProgress ? "T" : "F");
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

        /// <summary>
        /// Order matters: SetCurrentElement indexes into the freshly built Elements, and
        /// UpdateEnable runs after the element is set.
        /// </summary>
        private void UpdateAsync()
        {
            GenerateElements();
            SetCurrentElement();
            UpdateEnable();
        }

        /// <summary>
        /// The Avocd read is wrapped in CheckDeadlock. Any failure, exception or unmapped value
        /// yields Off.
        /// </summary>
        private GameMode CurrentGameMode()
        {
            using (var checkDead = new CheckDeadlock("CurrentGameMode"))
            {
                try
                {
                    AvocGameModee avocGameMode = AvocGameModee.AvocGameModeOff;
                    if (Avocd.AvocGetGameMode(AvocSaveTypee.AvocSaveNormal, out avocGameMode) == 0)
                    {
                        FSLogger.Debug("AvocGetGameMode: %s1", avocGameMode);

                        // Freesync is shown as On because the element list has no separate entry
                        // for it.
                        if (avocGameMode == AvocGameModee.AvocGameModeOn || avocGameMode == AvocGameModee.AvocGameModeFreesync)
                        {
                            return GameMode.On;
                        }
                        else if (avocGameMode == AvocGameModee.AvocGameModeAuto)
                        {
                            return GameMode.Auto;
                        }
                    }
                    else
                    {
                        FSLogger.Error("AvocGetGameMode is failed");
                    }

                    return GameMode.Off;
                }
                catch (Exception e)
                {
                    FSLogger.Exception(e);
                    return GameMode.Off;
                }
            }
        }

        /// <summary>
        /// Cycle with auto support: Off→On→Auto→Off; without it: Off→On→Off. Moving to On or Auto
        /// under energy regulation opens the popup and writes nothing; moving to Off never asks.
        /// </summary>
        private GameMode ToggleGameMode()
        {
            GameMode gameMode = CurrentGameMode();
            if (gameMode == GameMode.Off)
            {
                if (CompSettingCommon.FlagEnergyRegulation == true)
                {
                    energyRegulationIndex = GameMode.On;
                    ShowEnergyRegulationMessageBox(ResourceGameMode.Text(ResourceGameMode.TextType.PopupOptionOn));
                    return gameMode;
                }
                gameMode = GameMode.On;
            }
            else if (gameMode == GameMode.Auto)
            {
                gameMode = GameMode.Off;
            }
            else
            {
                if (autoModeEnable)
                {
                    if (CompSettingCommon.FlagEnergyRegulation == true)
                    {
                        energyRegulationIndex = GameMode.Auto;
                        ShowEnergyRegulationMessageBox(ResourceGameMode.Text(ResourceGameMode.TextType.PopupOptionAuto));
                        return gameMode;
                    }
                    gameMode = GameMode.Auto;
                }
                else
                {
                    gameMode = GameMode.Off;
                }
            }

            SetAvocMode(gameMode);
            return gameMode;
        }

        /// <summary>
        /// Refreshes only the keys for the device type, either smart monitor or TV, then recomputes
        /// the combined enable status.
        /// </summary>
        public override void UpdateEnable()
        {
            FSLogger.Debug();

            if (FSSystemProperty.IsSmartMonitor)
            {
                Singleton<CompSettingEnableChecker>.GetInstance().UpdateMenuEnable(CompSettingEnableChecker.GAME_MODE_ONOFF_SM);
                Singleton<CompSettingEnableChecker>.GetInstance().UpdateMenuEnable(CompSettingEnableChecker.GAME_MODE_AUTO_SM);
            }
            else
            {
                Singleton<CompSettingEnableChecker>.GetInstance().UpdateMenuEnable(CompSettingEnableChecker.GAME_MODE);
                Singleton<CompSettingEnableChecker>.GetInstance().UpdateMenuEnable(CompSettingEnableChecker.GAME_MODE_AUTO);
                Singleton<CompSettingEnableChecker>.GetInstance().UpdateMenuEnable(CompSettingEnableChecker.GAME_MODE_SETTING);
            }

            UpdateEnableStatus();
        }

        /// <summary>
        /// Called when a registered key changes. It only recomputes from the checker's cached flags
        /// and does not refresh them.
        /// </summary>
        public void OnChange(string key, bool changedValue)
        {
            FSLogger.Debug("key: %s1, changedValue: %s2", key, changedValue ? "T" : "F");
            UpdateEnableStatus();
        }

        /// <summary>
        /// First show of a cached instance: listeners are registered before the refresh. Clearing
        /// useCache afterwards lets OnSelected act and lets OnExit unregister.
        /// </summary>
        public override void UpdateByOnShow()
        {
            if (useCache)
            {
                RegisterUpdateHandler(false);
            }
            UpdateCurrentElement();

            useCache = false;

            base.UpdateByOnShow();
        }

        /// <summary>
        /// Does the trailing refresh under autoLock only if events arrived during the window. It
        /// always clears timerInProgress, so the next event refreshes immediately.
        /// </summary>
        public bool OnTimer()
        {
            FSLogger.Debug();
            if (updateRequested)
            {
                lock (autoLock)
                {
                    UpdateAsync();
                }
                updateRequested = false;
            }

            timerInProgress = false;

            return false;
        }

        /// <summary>
        /// The item is enabled if any of the device type's cached flags is true.
        /// </summary>
        private void UpdateEnableStatus()
        {
            bool nowEnable = false;
            if (FSSystemProperty.IsSmartMonitor)
            {
                Singleton<CompSettingEnableChecker>.GetInstance().FlagMenuEnableCache(CompSettingEnableChecker.GAME_MODE_ONOFF_SM, out bool gameSMEnable);
                Singleton<CompSettingEnableChecker>.GetInstance().FlagMenuEnableCache(CompSettingEnableChecker.GAME_MODE_AUTO_SM, out bool gameAutoSMEnable);

                nowEnable = gameSMEnable || gameAutoSMEnable;
                FSLogger.Debug("flagEnable: %s1, gameSMEnable: %s2, gameAutoSMEnable: %s3", nowEnable ? "T" : "F", gameSMEnable ? "T" : "F", gameAutoSMEnable ? "T" : "F");

            }
            else
            {
                Singleton<CompSettingEnableChecker>.GetInstance().FlagMenuEnableCache(CompSettingEnableChecker.GAME_MODE, out bool gameEnable);
                Singleton<CompSettingEnableChecker>.GetInstance().FlagMenuEnableCache(CompSettingEnableChecker.GAME_MODE_AUTO, out bool gameAutoEnable);
                Singleton<CompSettingEnableChecker>.GetInstance().FlagMenuEnableCache(CompSettingEnableChecker.GAME_MODE_SETTING, out bool gameSettingEnable);

                nowEnable = gameEnable || gameAutoEnable || gameSettingEnable;
                FSLogger.Debug("flagEnable: %s1, gameEnable: %s2, gameAutoEnable: %s3, gameSettingEnable: %s4", nowEnable ? "T" : "F", gameEnable ? "T" : "F", gameAutoEnable ? "T" : "F", gameSettingEnable ? "T" : "F");

            }

            SetEnableStatus(nowEnable);
        }

        /// <summary>
        /// The option text is formatted into the popup body. The popup is built and shown through a
        /// high-priority FSEventManager event rather than directly.
        /// </summary>
        private void ShowEnergyRegulationMessageBox(string option)
        {
            List<Button> listButtons = new List<Button>()
                {
                    new Button(ResourceGameMode.Text(ResourceGameMode.TextType.OkLowerSelectBtn), OnOkButtonSelected),
                    new Button(ResourceGameMode.Text(ResourceGameMode.TextType.CancelLowerSelectBtn), OnCancelButtonSelected)
                };

            string title = ResourceGameMode.Text(ResourceGameMode.TextType.PopupTitle);
            string contents = string.Format(ResourceGameMode.Text(ResourceGameMode.TextType.PopupContent), option);

            FSEventManager.Send<FSEventManager.Object>(obj =>
            {
                MessageBox messageBox = new MessageBox(title, contents, listButtons, 0, DimType.Dim);
                messageBox.Show();
            }, priority: FSEventManager.Priority.High);
        }

        /// <summary>
        /// The Avocd write is queued at low priority, while the element and item update right away
        /// without waiting for it.
        /// </summary>
        private void OnOkButtonSelected()
        {
            FSEventManager.Send<FSEventManager.Object>(obj =>
            {
                SetAvocMode(energyRegulationIndex);
            }, priority: FSEventManager.Priority.Low);

            SetCurrentElement(Convert.ToInt32(energyRegulationIndex));
            UpdateItem();
        }

        /// <summary>
        /// Declining On when auto is supported offers Auto next. Example: Off, select, On popup,
        /// Cancel, Auto popup, Cancel, then Off is written.
        /// </summary>
        private void OnCancelButtonSelected()
        {
            if (energyRegulationIndex == GameMode.On && autoModeEnable == true)
            {
                energyRegulationIndex = GameMode.Auto;
                ShowEnergyRegulationMessageBox(ResourceGameMode.Text(ResourceGameMode.TextType.PopupOptionAuto));
            }
            else
            {
                FSEventManager.Send<FSEventManager.Object>(obj =>
                 {
                     SetAvocMode(GameMode.Off);
                 }, priority: FSEventManager.Priority.Low);

                SetCurrentElement(Convert.ToInt32(GameMode.Off));
                UpdateItem();
            }
        }

        /// <summary>
        /// Casts GameMode to AvocGameModee by numeric value. A failed write is only logged, and
        /// callers have already updated the UI.
        /// </summary>
        private static void SetAvocMode(GameMode gameMode)
        {
            FSLogger.Debug("Set gamemode: %s1", gameMode);

            using (var checkDead = new CheckDeadlock("ToggleGameMode AvocSetGameMode"))
            {
                try
                {
                    if (Avocd.AvocSetGameMode(AvocSaveTypee.AvocSaveNormal, (AvocGameModee)gameMode) != 0)
                    {
                        FSLogger.Error("AvocSetGameMode is failed");
                    }
                }
                catch (Exception e)
                {
                    FSLogger.Exception(e);
                }
            }
        }
    }
}
