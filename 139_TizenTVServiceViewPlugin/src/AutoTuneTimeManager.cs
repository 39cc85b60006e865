using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.ViewPlugin.Page;
using Tizen.TV.System.Manager;

namespace Tizen.TV.Service.ViewPlugin
{
    /// <summary>
    /// Manage autoTuneTime of TVWindow
    /// Take an account to the polling count of service and the handler time
    /// </summary>
    public class AutoTuneTimeManager : Singleton<AutoTuneTimeManager>, FSPowerManager.IListener, IConfigIntListener
    {
        // The first tuning time
        // Because these methods executed sequentially before getting a tuning time
        // IsFirstAutoTuneTime() -> GetAutoTuneTime() -> UpdateAutoTuneTime(String mFocusedID)
        // AutoTuneTimeManager should set the first tuning time to 15 sec
        private static readonly uint FIRST_AUTO_TUNE_TIME = 15000;

        /// <summary>
        ///The tuning time which is normal
        /// It is longer than FIRST_AUTO_TUNE_TIME
        /// </summary>
        private static readonly uint DEFAULT_AUTO_TUNE_TIME = 60000;

        /// <summary>
        /// Starts at the 15000 ms first delay; IsFirstAutoTuneTime is true until SetToDefaultTime
        /// raises it to 60000 ms.
        /// </summary>
        private uint autoTuneTime = FIRST_AUTO_TUNE_TIME;

        private FSPowerManager powerManager = null;
        private string previousFocusedId = null;
        private bool firstEntryInstantOn = false;
        /// <summary>
        /// Starts true and can only go false, via auto start being 0 or a start status change to 0.
        /// </summary>
        private bool firstEntryColdboot = true;

        private AutoTuneTimeManager()
        {
            // The power manager is built off the calling thread, so powerManager can still be null
            // while focus events already arrive.
            FSParallelThread.Task(o =>
            {
                powerManager = new FSPowerManager();
                powerManager.SetListener(this);
                return null;
            }, null);

            CurrentState.FocusChanged += FocusChanged;
            FSConfigAdapter.GetInstance().RegisterConfigIntChanged(FSConfigAdapter.IntKey.INT_TVSTART_STATUS, this);
        }

        /// <summary>
        /// Unhooks the same listener, focus event and config key that the constructor registered.
        /// </summary>
        ~AutoTuneTimeManager()
        {
            if (powerManager != null)
            {
                powerManager.RemoveListener(this);
                powerManager = null;
            }

            CurrentState.FocusChanged -= FocusChanged;
            FSConfigAdapter.GetInstance().UnregisterConfigIntChanged(FSConfigAdapter.IntKey.INT_TVSTART_STATUS, this);
        }

        /// <summary>
        /// Declare in SPEC
        /// A method to get an autoTuneTime.
        /// </summary>
        /// <returns>An autoTuneTime for polling count of service</returns>
        public uint GetAutoTuneTime()
        {
            return autoTuneTime;
        }

        /// <summary>
        /// The last auto tune time is same with the default auto tune time value
        /// </summary>
        /// <returns>true if the tune time is default</returns>
        public bool IsDefaultAutoTuneTime()
        {
            return autoTuneTime == DEFAULT_AUTO_TUNE_TIME;
        }

        /// <summary>
        /// The first entry video tuning time to reduce the polling count of SVC
        /// </summary>
        /// <returns>true to start first tuning</returns>
        public bool IsFirstAutoTuneTime()
        {
            return autoTuneTime == FIRST_AUTO_TUNE_TIME;
        }

        /// <summary>
        /// true after InstantOn boot because the use case is different with cold boot
        /// </summary>
        /// <returns>true after instant-on boot</returns>
        public bool IsFirstEntryByInstantOn()
        {
            return firstEntryInstantOn;
        }

        /// <summary>
        /// Set to false when recieved auto start value from any cases
        ///  ex) enabling/disabling, TPK dead...
        /// </summary>
        /// <returns>true after cold boot</returns>
        public bool IsFirstEntryByColdboot()
        {
            if (firstEntryColdboot)
            {
                // Auto start is read only while the cold boot flag is still set; once it is
                // cleared here or in OnChange it is never set true again.
                FSConfigAdapter.GetInstance().GetConfigInt(FSConfigAdapter.IntKey.INT_AUTO_START, out int autoStart);
                if (autoStart == 0)
                {
                    FSLogger.ErrorC("db/menu/smart_hub/ontvsetting/auto_start is 0 (Set firstEntryColdboot to false)");
                    firstEntryColdboot = false;
                }
            }

            return firstEntryColdboot;
        }

        /// <summary>
        ///The polling time changes after the first entry of each tile.
        /// To prevent some fast bugs for video loading issue to affect another polling cases after each tile.
        /// </summary>
        /// <param name="focusedTileID">The current focused tile ID from CurrentState</param>
        public void UpdateAutoTuneTime(string focusedTileID)
        {
            // A null or empty ID is logged and leaves both the time and the remembered tile
            // unchanged.
            if (string.IsNullOrEmpty(focusedTileID))
            {
                FSLogger.Error("focusedTileID is empty");
            }
            else if (!string.IsNullOrEmpty(previousFocusedId)
                     && !previousFocusedId.Equals(focusedTileID))
            {
                SetToDefaultTime();
            }
        }

        /// <summary>
        /// Current tuning time will be 60sec.
        /// </summary>
        public void SetToDefaultTime()
        {
            FSLogger.DebugC("Set DEFAULT_AUTO_TUNE_TIME");
            autoTuneTime = DEFAULT_AUTO_TUNE_TIME;
        }

        /// <summary>
        /// FakeOn : There is no need to set firstEntryInstantOn for alway false.
        /// </summary>
        /// <param name="current">The current power state</param>
        /// <param name="previous">The previous power state</param>
        public void OnPowerChange(FSPowerManager.State current, FSPowerManager.State previous)
        {
            FSConfigAdapter.GetInstance().GetConfigInt(FSConfigAdapter.IntKey.INT_AUTO_START, out int autoStart);
            FSLogger.DebugC("[%s1 -> %s2] autoStart: %d1", s1: FSLogger.GetEnumName(previous), s2: FSLogger.GetEnumName(current), d1: autoStart);
            switch (current)
            {
                case FSPowerManager.State.RUNNING:
                    PowerWakeupReason reason = Deviced.DevicePowerGetWakeupReason();
                    FSLogger.DebugC("[%s1 -> %s2] wakeupReason: %s3", s1: FSLogger.GetEnumName(previous), s2: FSLogger.GetEnumName(current), s3: FSLogger.GetEnumName(reason));

                    // Flight mode wakeup jumps straight to the 60000 ms default, skipping the
                    // first delay.
                    if (reason == PowerWakeupReason.DEVICE_POWER_WAKEUP_INTERNAL_FLIGHT_MODE)
                    {
                        SetToDefaultTime();
                    }

                    // The instant on flag is set only when both auto start and the start status
                    // read 1.
                    if (autoStart == 1)
                    {
                        FSConfigAdapter.GetInstance().GetConfigInt(FSConfigAdapter.IntKey.INT_TVSTART_STATUS, out int status);
                        if (status == 1)
                        {
                            FSLogger.InfoC("Set firstEntryInstantOn true");
                            firstEntryInstantOn = true;
                        }
                    }
                    break;
                default:
                    // Any state other than RUNNING with auto start on rearms the short first delay
                    // and forgets the last focused tile, so the next entry is treated as a first
                    // entry again.
                    if (autoStart == 1)
                    {
                        FSLogger.DebugC("Set FIRST_AUTO_TUNE_TIME");
                        autoTuneTime = FIRST_AUTO_TUNE_TIME;
                        previousFocusedId = null;
                        // The player is refreshed only after the time and previous ID are reset,
                        // so it reads the rearmed first delay.
                        TvWindowView.GetInstance().AsynchronousPlayerUpdate();
                    }
                    break;
            }
        }

        public void OnChange(FSConfigAdapter.IntKey key, int changedValue)
        {
            if (key == FSConfigAdapter.IntKey.INT_TVSTART_STATUS)
            {
                // A start status of 0 clears both first entry flags and refreshes the player, so
                // the player sees the flags already cleared only for instant on; cold boot is
                // cleared after the refresh call.
                if (changedValue == 0)
                {
                    if (firstEntryInstantOn)
                    {
                        FSLogger.InfoC("Set firstEntryInstantOn false");
                        firstEntryInstantOn = false;
                    }

                    TvWindowView.GetInstance().AsynchronousPlayerUpdate();

                    if (firstEntryColdboot)
                    {
                        FSLogger.InfoC("Set firstEntryColdboot false");
                        firstEntryColdboot = false;
                    }
                }
            }
        }

        /// <summary>
        /// To set previousFocusID to focused Video ID
        /// Normal case is that previousFocusId is empty
        /// FakeOn : There is no need to OnFakePowerChangeSVC for TwoTimesSevice case only.
        /// </summary>
        private void FocusChanged()
        {
            string tileID = CurrentState.FocusedTile?.ID;
            // Focus is remembered only while the power state is RUNNING; before the power manager
            // exists, which is created on a worker thread, focus changes are ignored.
            if (!string.IsNullOrEmpty(tileID) 
                && powerManager!=null 
                && powerManager.PowerState() == FSPowerManager.State.RUNNING)
            {
                previousFocusedId = tileID;
            }
        }
    }
}
