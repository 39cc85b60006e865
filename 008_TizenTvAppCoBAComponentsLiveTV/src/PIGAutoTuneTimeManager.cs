/*
 * Holds one shared auto-tune delay value. It starts at the short first value and switches to the
 * longer default when focus moves in a way that counts, or when the CPU wakes by voice. Power
 * changes and Focused events are subscribed in the private constructor and removed in the
 * finalizer. Any power state other than CPU awake restores the first value and clears the
 * remembered focus, but only when the auto-start config reads exactly 1.
 * PIGTuneManager.SelectContent also forces the default.
 */
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.System.Manager;

namespace Tizen.Tv.App.CoBA.Components.LiveTV{
    public class PIGAutoTuneTimeManager : Singleton<PIGAutoTuneTimeManager>, FSPowerManager.IListener, IComponentListener{
        private static readonly uint FIRST_AUTO_TUNE_TIME = 15000;
        private static readonly uint DEFAULT_AUTO_TUNE_TIME = 60000;

        private uint autoTuneTime = FIRST_AUTO_TUNE_TIME;
        private FSPowerManager powerManager = null;
        private string previousFocusedId = null;

        private PIGAutoTuneTimeManager(){
            powerManager = new FSPowerManager();
            powerManager?.SetListener(this);
            ComponentObserver.GetInstance().SubscribeListener(this, Mask.EventType.Focused);
        }

        ~PIGAutoTuneTimeManager(){
            if(powerManager != null){
                powerManager.RemoveListener(this);
                powerManager = null;
            }
            ComponentObserver.GetInstance().UnsubscribeListener(this, Mask.EventType.Focused);
        }

        public uint GetAutoTuneTime(){
            return autoTuneTime;
        }

        public bool IsDefaultTime(){
            return autoTuneTime == DEFAULT_AUTO_TUNE_TIME;
        }

        public void SetToDefaultTime() {
            FSLogger.Debug("Set DEFAULT_AUTO_TUNE_TIME");
            autoTuneTime = DEFAULT_AUTO_TUNE_TIME;
        }

        public void OnPowerChange(FSPowerManager.State current, FSPowerManager.State previous){
            switch (current){
                case FSPowerManager.State.CPU_AWAKE:
                    PowerWakeupReason powerWakeupReason = Deviced.DevicePowerGetWakeupReason();
                    FSLogger.Debug($"[{previous} -> {current}] wakeupReason: {powerWakeupReason}");
                    if (powerWakeupReason == PowerWakeupReason.VOICE){
                        SetToDefaultTime();
                    }
                    break;
                default:
                    FSConfigAdapter.GetInstance().GetConfigInt(FSConfigAdapter.IntKey.AQOS_AUTO_START, out int autoStart);
                    FSLogger.Debug($"[{previous} -> {current}] autoStart: {autoStart}");
                    if (autoStart == 1){
                        FSLogger.Debug("Set FIRST_AUTO_TUNE_TIME");
                        autoTuneTime = FIRST_AUTO_TUNE_TIME;
                        previousFocusedId = null;
                    }
                    break;
            }
        }

        public bool OnCompPreCondition(CompEventType eventType, object obj){
            try{
                // The tracked ID is the parent component of the focused element; a non-Element
                // object or a missing parent gives null and ends the check here.
                Component dataFrame = (obj as Element)?.Parent as Component;
                string LastFocusedComponent = dataFrame?.ID;
                if (string.IsNullOrEmpty(LastFocusedComponent)){
                    FSLogger.Error("lastFocusedComponent is empty");
                    return false;
                }

                string appControlData = Singleton<Vdb>.GetInstance().Data(Vdb.StringKey.OPERATION_DATA);
                FSLogger.Debug($"appControlData : {appControlData}, Last Focused Component : {LastFocusedComponent}, previousFocusedId: {previousFocusedId}");

                // Home category focus before any other focus has been recorded keeps the first
                // delay; e.g. right after a power reset, previousFocusedId is null, so nothing
                // changes.
                if (string.IsNullOrEmpty(previousFocusedId) && LastFocusedComponent == PIGConfig.PIG_HOME_CATEGORY){
                    FSLogger.Error("Don't update tuning time to default");
                    return false;
                }

                // On recent-channel or TV Plus preview items the delay is left alone unless the
                // operation data contains the Smart Hub key or focus came from a different
                // recorded component; e.g. first focus on such an item without that key returns
                // early.
                if (LastFocusedComponent.Contains(PIGConfig.PREVIEW_SECTION_ITEM_RECENT_CHANNELS_ID)
                    || LastFocusedComponent.Contains(PIGConfig.PREVIEW_SECTION_ITEM_TVPLUS_ID)){
                    if ((string.IsNullOrEmpty(appControlData) || !appControlData.Contains(PIGConfig.SMARTHUB_KEY))
                        && (string.IsNullOrEmpty(previousFocusedId) || previousFocusedId.Equals(LastFocusedComponent))){
                        return false;
                    }
                }
                SetToDefaultTime();
                previousFocusedId = LastFocusedComponent;
            }
            catch (global::System.Exception e){
                FSLogger.Exception(e);
            }
            // Returns false in every case, whether or not the delay changed; exceptions are logged
            // and swallowed.
            return false;
        }

        public void OnCompPostCondition(CompEventType eventType, object obj){
        }

        public void OnCompNotify(CompNotifyType notiType, object obj){
        }
    }
}
