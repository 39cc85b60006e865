/*
 * Implements a quick-settings item that shows the sound outputs built by GenerateElements and
 * switches between them each time the item is selected. Each press advances currentIndex through
 * soundOutputData and shows the next element right away. The real route change is deferred to a
 * timer: OnTimer calls ToggleSoundOutput, which changes the speaker and sets a delay during which
 * further presses are ignored. While that toggle is pending, waitingToggle stops UpdateAllElements
 * from rebuilding the list, and toSelectIndexByTimer stops UpdataAllInformation from refreshing
 * the item. Many system, config, Bluetooth, USB and source notifications, registered in Run or
 * UpdateByOnShow, all lead back to UpdateAllElements. Selecting a center-mode entry first shows a
 * Yes/No popup, and its buttons resume the same timer path.
 */
namespace Tizen.Tv.App.CoBA.Components.Setting
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.InteropServices;

    using Tizen.TV.Accessory.Usbsound;
    using Tizen.TV.Application.Utility;
    using Tizen.TV.Network.BluetoothDevice;
    using Tizen.TV.Network.Speaker;
    using Tizen.TV.Service.CoBA.BPI;
    using Tizen.TV.Service.CoBA.BPI.Library;
    using static Tizen.TV.Service.CoBA.BPI.MessageBox;
    using Tizen.TV.Service.CoBA.Common;
    using Tizen.TV.Service.CoBA.Core;
    using Tizen.TV.Service.CoBA.Core.Manager;
    using Tizen.TV.System;
    using Tizen.TV.System.Information;
    using Tizen.TV.System.Hdmicec;

    using Tizen.TV.Multimedia;

    public partial class CompSettingSoundOutput : CompSettingAcceleratorBase, IConfigIntListener, IConfigStrListener,
                                                  IMbrStateChangedListener, ITimer, IEnableListener
    {
        public static readonly string CLASS_ID = "s/setting.layer.soundoutput";
        public static readonly string EARJACK_VCONF = "memory/sysman/earjack";

        /// <summary>
        /// TIMER_DELAY is passed to the library timer as the wait between the last press and the
        /// actual toggle. TO_SELECT_TIMER_NONE marks that no toggle is pending.
        /// </summary>
        private static readonly uint TIMER_DELAY = 1000;
        private static readonly int TO_SELECT_TIMER_NONE = -1;

        /// <summary>
        /// Added to a multiroom speaker ID before it is written to the network device config. For
        /// example, ID 3 is written as 1003.
        /// </summary>
        private readonly int MULTI_ROOM_EXCEPT_LOADING_MAGIC_NUMBER = 1000;

        /// <summary>
        /// Value from GetSpksConnectionTypeByID for which SelectMultiRoomSpeaker shows the
        /// push-direct popup instead of writing the config.
        /// </summary>
        private readonly int CONNECTION_SUPPORT_PUSH_DIRECT = 1;

        private CSTimer timer = null;

        /// <summary>
        /// Ignore windows in milliseconds, chosen in ToggleSoundOutput by the route just applied.
        /// For example, after switching to Bluetooth, a press 1500 ms later is ignored because it
        /// falls under 2000.
        /// </summary>
        private readonly double IGNORE_SELECT_NORMAL_DELAY = 300;
        private readonly double IGNORE_SELECT_RECEIVER_DELAY = 800;
        private readonly double IGNORE_SELECT_BT_DELAY = 2000;
        private readonly double IGNORE_SELECT_MULTIROOM_DELAY = 1000;
        private DateTime lastSelectTime = DateTime.UtcNow;
        private double selectDelay = 0;

        /// <summary>
        /// Pairs a list entry's UI element with the data that describes it. The element is created
        /// from the data object at generation time.
        /// </summary>
        private class SoundOutputData
        {
            public Element element;
            public SoundOutputElementCommon.SoundOutputElementData soundOutputData = new SoundOutputElementCommon.SoundOutputElementData();
        }

        /// <summary>
        /// Keys are always 0..Count-1 in display order. currentIndex, previousIndex and
        /// toSelectIndexByTimer are keys into this dictionary and also indexes into Elements.
        /// </summary>
        private Dictionary<int, SoundOutputData> soundOutputData = new Dictionary<int, SoundOutputData>();
        private int previousIndex = 0;
        private int currentIndex = 0;
        /// <summary>
        /// Holds the index picked by a press until OnTimer applies it; TO_SELECT_TIMER_NONE means
        /// no press is pending.
        /// </summary>
        private int toSelectIndexByTimer = TO_SELECT_TIMER_NONE;
        private bool flagFocus = false;

        private BluetoothAudio bluetoothAudio = new BluetoothAudio();
        /// <summary>
        /// waitingToggle is true from a press until OnTimer runs, and blocks list rebuilds in that
        /// time. needCheckCM controls whether GenerateCenterSpeakerData may add the center-mode
        /// entry.
        /// </summary>
        bool waitingToggle = false;
        bool needCheckCM = false;

        /// <summary>
        /// Updated from Bluetooth connect-status events. flagBTInfoHandlerRegister keeps the two
        /// Bluetooth info handlers from being subscribed twice.
        /// </summary>
        private ConnectingStatus btConntectionStatus = ConnectingStatus.connected;
        private bool flagBTInfoHandlerRegister = false;

        /// <summary>
        /// Without a cache, the list is built and the active output is selected at once. The timer
        /// is always created and wired to OnTimer through this ITimer instance.
        /// </summary>
        public CompSettingSoundOutput(Component parent, string instanceId) : base(parent, CLASS_ID, instanceId)
        {
            if (!this.useCache)
            {
                this.GenerateElements();
                this.UpdateCurrentElement();
            }

            this.timer = BPIFactory.GetInstance().GetLibrary().GetTimer(TIMER_DELAY);
            this.timer.SetHandler(this);
        }

        /// <summary>
        /// Refreshes and starts listening for changes only when no cache is in use. In the cached
        /// case, UpdateByOnShow does the registration instead.
        /// </summary>
        public override void Run(int syncCount = 0)
        {
            base.Run(syncCount);

            if (!this.useCache)
            {
                lock (this.autoLock)
                {
                    this.UpdataAllInformation();
                }

                this.RegisterUpdateHandler();
            }
        }

        /// <summary>
        /// Mirrors Run: handlers are removed only if useCache is false at exit, which is also the
        /// case after UpdataAllInformation has cleared it.
        /// </summary>
        public override void OnExit()
        {
            base.OnExit();

            if (!this.useCache)
            {
                this.UnregisterUpdateHandler();
            }
        }

        /// <summary>
        /// In the cached case, handlers are registered here. UpdateAllElements then rebuilds the
        /// list, unless standby or the quick-settings state stops it.
        /// </summary>
        public override void UpdateByOnShow()
        {
            FSLogger.DebugC("UpdateByOnShow");
            if (this.useCache)
            {
                this.RegisterUpdateHandler();
            }

            this.UpdateAllElements();
            base.UpdateByOnShow();
        }

        ~CompSettingSoundOutput()
        {
        }

        /// <summary>
        /// Keeps the last focus when SoundOutputCommon reports a return from the speaker list.
        /// </summary>
        public override bool WantToMaintainLastFocus()
        {
            return SoundOutputCommon.CheckReturnFromSpeakerList();
        }

        public override string VoiceSelectCommandSid()
        {
            return "COM_BDP_SID_SOUND_MODE_TEXT";
        }

        /// <summary>
        /// flagFocus lets OnSpeakerChanged refresh only the display while the item is focused,
        /// without rebuilding the list under the user.
        /// </summary>
        public override void OnFocused(Element element)
        {
            base.OnFocused(element);
            this.flagFocus = true;
        }

        public override void OnUnfocused(Element element)
        {
            base.OnUnfocused(element);
            this.flagFocus = false;
        }

        /// <summary>
        /// Every source registered here ends in UpdateAllElements or an equivalent refresh. Each
        /// registration has a matching removal in UnregisterUpdateHandler.
        /// </summary>
        private void RegisterUpdateHandler()
        {
            FSConfigAdapter.GetInstance().RegisterConfigStrChanged(FSConfigAdapter.StrKey.STR_SETTING_EXTERNAL_SPEAKER_NAME_SELECT, this);

            FSConfigAdapter.GetInstance().RegisterConfigIntChanged(FSConfigAdapter.IntKey.INT_SETTING_3D_SYNC_ENABLE_INT, this);

            FSConfigAdapter.GetInstance().RegisterConfigIntChanged(FSConfigAdapter.IntKey.INT_SETTING_NETWORK_DEVICE_STATUS, this);

            FSConfigAdapter.GetInstance().RegisterConfigIntChanged(FSConfigAdapter.IntKey.INT_SETTING_HDMIARC_DEVICE_ID, this);

            Vconf.NotifyKeyChanged("memory/ssc/is_3dcollobation_supported", this.OnVconfCallBack, IntPtr.Zero);

            Vconf.NotifyKeyChanged("memory/org.tizen.bt-settings-external-controller/ext_bt_spk_name", this.OnVconfCallBack, IntPtr.Zero);

            Vconf.NotifyKeyChanged(EARJACK_VCONF, this.OnVconfCallBack, IntPtr.Zero);

            SystemSettings.SetChangedCb(SystemSettingsKey.SPDIF_SSC_STATUS, this.OnSPDIFChanged, IntPtr.Zero);

            Audio.speakerChanged += this.OnSpeakerChanged;

            Tizen.TV.Service.CoBA.Common.Singleton <MbrManager>.GetInstance().RegisterEventHandler(this);

            this.bluetoothAudio.LastBluetoothSpeakerConnectingStatusChangedEventHandler += this.OnLastBTSpekaerConnectChanged;
            this.RegisterBTInfoHandler();
            UsbSoundApi.UsbSoundStateChanged += this.OnUsbSoundStateChangeEvent;
            Singleton<CompSettingEnableChecker>.GetInstance().RegisterEnableChanged(CompSettingEnableChecker.SOUND_OUTPUT, this);
        }

        /// <summary>
        /// USB sound, SPDIF, vconf, config and source changes all trigger a full rebuild and
        /// refresh.
        /// </summary>
        private void OnUsbSoundStateChangeEvent(object sender, UsbSoundStateChangeEvent e)
        {
            FSLogger.InfoC("OnUsbSoundStateChangeEvent");
            this.UpdateAllElements();
        }

        private void OnBTSpekaerInfoChanged(object sender, Tizen.TV.Network.BluetoothDevice.BtSpkInfoChangedEventArgs e)
        {
            FSLogger.InfoC("OnBTSpekaerInfoChanged");
            this.UpdateAllElements();
        }

        private void OnLastBTSpekaerInfoChanged(object sender, Tizen.TV.Network.BluetoothDevice.LastBtSpkInfoChangedEventArgs e)
        {
            FSLogger.InfoC("OnLastBTSpekaerInfoChanged");
            this.UpdateAllElements();
        }

        /// <summary>
        /// On connect, the current element is updated with false and the Bluetooth info handlers
        /// are subscribed again. On any other status, the handlers are removed first and the
        /// element is updated with true. Both paths then refresh the elements and the item.
        /// </summary>
        private void OnLastBTSpekaerConnectChanged(object sender, Tizen.TV.Network.BluetoothDevice.LastBtSpkConnectingStatusChangedEventArgs e)
        {
            FSLogger.InfoC("BT Connect Status: %s1", s1: FSLogger.GetEnumName(e.Status));

            this.btConntectionStatus = e.Status;

            if(this.btConntectionStatus == ConnectingStatus.connected)
            {
                ((this.CurrentElement) as SoundOutputElement)?.Update(false);
                this.UpdateElements();
                this.UpdateItem();
                this.RegisterBTInfoHandler();
            }
            else
            {
                this.UnregisterBTInfoHandler();
                ((this.CurrentElement) as SoundOutputElement)?.Update(true);
                this.UpdateElements();
                this.UpdateItem();
            }
        }

        private void UnregisterUpdateHandler()
        {
            UsbSoundApi.UsbSoundStateChanged -= this.OnUsbSoundStateChangeEvent;
            this.UnregisterBTInfoHandler();
            this.bluetoothAudio.LastBluetoothSpeakerConnectingStatusChangedEventHandler -= this.OnLastBTSpekaerConnectChanged;

            FSConfigAdapter.GetInstance().UnregisterConfigIntChanged(FSConfigAdapter.IntKey.INT_SETTING_NETWORK_DEVICE_STATUS, this);

            FSConfigAdapter.GetInstance().UnregisterConfigIntChanged(FSConfigAdapter.IntKey.INT_SETTING_HDMIARC_DEVICE_ID, this);

            FSConfigAdapter.GetInstance().UnregisterConfigIntChanged(FSConfigAdapter.IntKey.INT_SETTING_3D_SYNC_ENABLE_INT, this);

            FSConfigAdapter.GetInstance().UnregisterConfigStrChanged(FSConfigAdapter.StrKey.STR_SETTING_EXTERNAL_SPEAKER_NAME_SELECT, this);

            Vconf.IgnoreKeyChanged("memory/ssc/is_3dcollobation_supported", this.OnVconfCallBack);

            Vconf.IgnoreKeyChanged("memory/org.tizen.bt-settings-external-controller/ext_bt_spk_name", this.OnVconfCallBack);

            Vconf.IgnoreKeyChanged(EARJACK_VCONF, this.OnVconfCallBack);

            SystemSettings.UnsetChangedCb(SystemSettingsKey.SPDIF_SSC_STATUS);

            Audio.speakerChanged -= this.OnSpeakerChanged;

            Tizen.TV.Service.CoBA.Common.Singleton <MbrManager>.GetInstance().UnregisterEventHandler(this);
            Singleton<CompSettingEnableChecker>.GetInstance().UnregisterEnableChanged(CompSettingEnableChecker.SOUND_OUTPUT, this);
        }

        /// <summary>
        /// The flag makes these two calls idempotent. ToggleSoundOutput unregisters before
        /// switching to Bluetooth, and the connect-status handler registers again once connected.
        /// </summary>
        private void RegisterBTInfoHandler()
        {
            if (!this.flagBTInfoHandlerRegister)
            {
                this.flagBTInfoHandlerRegister = true;

                this.bluetoothAudio.LastBluetoothSpeakerInfoChangedEventHandler += this.OnLastBTSpekaerInfoChanged;

                this.bluetoothAudio.BluetoothSpeakerInfoChangedEventHandler += this.OnBTSpekaerInfoChanged;
            }
        }

        private void UnregisterBTInfoHandler()
        {
            if (this.flagBTInfoHandlerRegister)
            {
                this.flagBTInfoHandlerRegister = false;

                this.bluetoothAudio.LastBluetoothSpeakerInfoChangedEventHandler -= this.OnLastBTSpekaerInfoChanged;

                this.bluetoothAudio.BluetoothSpeakerInfoChangedEventHandler -= this.OnBTSpekaerInfoChanged;
            }
        }

        private void OnSPDIFChanged(SystemSettingsKey key, IntPtr userData)
        {
            FSLogger.InfoC("OnSPDIFChanged");
            this.UpdateAllElements();
        }

        public void OnMbrStateChanged(MbrStateChangedEventArgs eventArgs)
        {
            FSLogger.DebugC("[%s1] %s2); %s3 %s4", s1: this.InstanceID, s2: FSLogger.GetEnumName(eventArgs.EventType), s3: FSLogger.GetEnumName(eventArgs.Source), s4: FSLogger.GetEnumName(eventArgs.OldSource));
            // Only source and Huc events cause a rebuild; other event types are only logged.
            if (eventArgs.EventType == MbrStateEvent.MbrStateEvent_Source || eventArgs.EventType == MbrStateEvent.MbrStateEvent_Huc)
            {
                this.UpdateAllElements();
            }
        }

        /// <summary>
        /// The key node is marshalled only to log which key changed; every key triggers the same
        /// rebuild. Marshalling errors are logged and swallowed.
        /// </summary>
        private void OnVconfCallBack(IntPtr node, IntPtr userData)
        {
            try
            {
                var keyNode = Marshal.PtrToStructure<VconfKeyNode>(node);
                var name = Marshal.PtrToStringAnsi(keyNode.keyname);
                FSLogger.InfoC("keyNode name: %s1", s1: name);
                this.UpdateAllElements();
            }
            catch (Exception e)
            {
                FSLogger.ErrorC("Err %s", s1: e.Message);
            }
        }

        private void OnSpeakerChanged(object sender, SpeakerSelectionChangeEvent e)
        {
            SoundTvOutputRoute changedSpeaker = e.Route;
            FSLogger.ErrorC("OnSpeakerChanged flagFocus: %s1, changedSpeaker: %s2", s1: this.flagFocus ? "T" : "F", s2: FSLogger.GetEnumName(changedSpeaker));
            // While focused, only the display is refreshed, so indices stay stable. When
            // unfocused, the list is fully regenerated.
            if (this.flagFocus)
            {
                lock (this.autoLock)
                {
                    this.UpdataAllInformation();
                }
            }
            else
            {
                this.UpdateAllElements();
            }
        }

        /// <summary>
        /// Finds the entry for the active output and makes it CurrentElement. A headphone always
        /// wins. Otherwise, the last entry whose type matches is used. For MultiroomLink, only
        /// entries with multiRoomSelected count. If nothing matches, currentIndex keeps its
        /// previous value. Any exception, such as an empty Elements array, is logged and returns
        /// false.
        /// </summary>
        private bool UpdateCurrentElement()
        {
            try
            {
                SoundOutputElementCommon.SoundOutput currentSoundOutput = SoundOutputElementCommon.SoundOutput.TvSpeaker;
                if (SoundOutputCommon.IsHeadPhoneConnected())
                {
                    currentSoundOutput = SoundOutputElementCommon.SoundOutput.HeadPhone;
                }
                else
                {
                    currentSoundOutput = SoundOutputCommon.SoundOutput();
                }

                FSLogger.DebugC("currentSoundOutput: %s1, count: %d1", this.soundOutputData.Count, s1: FSLogger.GetEnumName(currentSoundOutput));
                for (int index = 0; index < this.soundOutputData.Count; ++index)
                {
                    if (currentSoundOutput != this.soundOutputData[index].soundOutputData.soundOutputType)
                    {
                        FSLogger.DebugC("index:%d1,  soundOutputType: %s1", index, s1: FSLogger.GetEnumName(this.soundOutputData[index].soundOutputData.soundOutputType));
                        continue;
                    }
                    else if (currentSoundOutput == SoundOutputElementCommon.SoundOutput.MultiroomLink)
                    {
                        FSLogger.DebugC("index:%d1,  multiRoomSelected: %s1", index, s1: this.soundOutputData[index].soundOutputData.multiRoomSelected ? "T" : "F");
                        if (this.soundOutputData[index].soundOutputData.multiRoomSelected)
                        {
                            this.currentIndex = index;
                        }
                        continue;
                    }
                    else
                    {
                        this.currentIndex = index;
                    }
               }

               FSLogger.DebugC("currentIndex: %d1", this.currentIndex);

               this.CurrentElement = this.Elements[this.currentIndex];
            }
            catch (Exception e)
            {
                FSLogger.ErrorC("UpdateCurrentElement failed: %s1", s1: e.Message);
                return false;
            }

            return true;
        }

        public void OnChange(FSConfigAdapter.IntKey key, int changedValue)
        {
            FSLogger.DebugC("OnCommonConfigChanged key : %s1 /changedValue: %d1", changedValue, s1: FSLogger.GetEnumName(key));
            this.UpdateAllElements();
        }

        public void OnChange(FSConfigAdapter.StrKey key, string changedValue)
        {
            FSLogger.DebugC("OnCommonConfigChanged key : %s1 /changedValue: %s2", s1: FSLogger.GetEnumName(key), s2: changedValue);
            this.UpdateAllElements();
        }

        /// <summary>
        /// Skips work in standby, when quick settings are not shown, or while a toggle is pending.
        /// Rebuilding during a pending toggle would renumber the entries that toSelectIndexByTimer
        /// and previousIndex refer to.
        /// </summary>
        private void UpdateAllElements()
        {
            FSLogger.DebugC("UpdateAllElements");
            if (this.IsStandByMode()) {
                FSLogger.DebugC("Skip update stand by powerstate");
                return;
            }

            if (!CompSettingCommon.QuickSettingShowState())
            {
                return;
            }

            lock (this.autoLock)
            {
                if(this.waitingToggle){
                    FSLogger.DebugC("waitingToggle");
                    return;
                }
                this.GenerateElements();
                this.UpdataAllInformation();
            }
        }

        /// <summary>
        /// Callers hold autoLock. The item itself is refreshed only when no toggle is pending or
        /// forceUpdate is true. ToggleSoundOutput forces it after rolling back a failed multiroom
        /// choice. Clearing useCache marks live data as loaded.
        /// </summary>
        private void UpdataAllInformation(bool forceUpdate = false)
        {
            using (new CheckTime("UpdataAllInformation"))
            {
                this.UpdateElements();

                this.UpdateCurrentElement();
                this.UpdateEnable();

                FSLogger.DebugC("toSelectIndexByTimer: %d1, forceUpdate: %s1", this.toSelectIndexByTimer, s1: forceUpdate ? "T" : "F");
                if(this.toSelectIndexByTimer == TO_SELECT_TIMER_NONE || forceUpdate)
                {
                    this.UpdateItem();
                }

                this.useCache = false;
            }
        }

        public static Component Alloc(Component parent, string instanceId)
        {
            return new CompSettingSoundOutput(parent, instanceId);
        }

        /// <summary>
        /// Each press first checks the ignore window set by the previous toggle. An ignored press
        /// still reports OnSelectedDone so the caller is not left waiting.
        /// </summary>
        public override void OnSelected(Element element)
        {
            double durationSelect = DateTime.UtcNow.Subtract(this.lastSelectTime).TotalMilliseconds;
            FSLogger.ErrorC("selectDelay: %f1, durationSelect: %f2", f1: this.selectDelay, f2: durationSelect);
            if (durationSelect < this.selectDelay)
            {
                FSLogger.DebugC("Ignore OnSelected by select dealy");
                BPIFactory.GetExtInstance()?.OnSelectedDone(this.Node);
                return;
            }
            if (this.useCache)
            {
                return;
            }

            base.OnSelected(element);

            if (SoundOutputCommon.ShowDisableInfomation()) {
                return;
            }

            lock (this.autoLock)
            {
                this.previousIndex = this.currentIndex;
                // Advances cyclically and requires a non-empty list. For example, with 4 entries
                // and currentIndex 3, the next index is 0.
                this.currentIndex = (this.currentIndex + 1) % this.soundOutputData.Count;
                if (SoundOutputCommon.FlagCenterSpeaker)
                {
                    // The output type is cast to a route by numeric value, so the two enums must
                    // share values for these comparisons to hold.
                    SoundTvOutputRoute currentSpeaker = (SoundTvOutputRoute)this.soundOutputData[this.currentIndex].soundOutputData.soundOutputType;
                    if (currentSpeaker == SoundTvOutputRoute.TV_OUTPUT_RECEIVER) {
                        this.needCheckCM = true;
                    }
                    // A center-mode entry does not start the timer. The pending timer is stopped
                    // and the popup decides between OnYes and OnNo.
                    if (currentSpeaker == SoundTvOutputRoute.TV_OUTPUT_WALL_CENTERMODE_RECEIVER || currentSpeaker == SoundTvOutputRoute.TV_OUTPUT_WALL_CENTERMODE_EXT_SPEAKER) {
                        this.timer.Stop(true);
                        this.ShowCenterModePopup();
                        return;
                    }
                }
                this.toSelectIndexByTimer = this.currentIndex;

                this.CurrentElement = this.Elements[this.currentIndex];

                FSLogger.ErrorC("previousIndex: %d1, toSelectIndexByTimer: %d2, Count: %d3", this.previousIndex, this.currentIndex, this.soundOutputData.Count);

                this.UpdateAll();

                // Restarting the timer on each press means rapid presses only move the highlight.
                // A single toggle applies once the presses stop.
                this.waitingToggle = true;
                this.timer.Stop(true);
                this.timer.Start();
            }
        }

        /// <summary>
        /// Confirms the center-mode entry already in currentIndex and queues it for the timer like
        /// a normal press.
        /// </summary>
        private void OnYes(){
            lock (this.autoLock){
                this.toSelectIndexByTimer = this.currentIndex;
                this.CurrentElement = this.Elements[this.currentIndex];
                FSLogger.ErrorC("previousIndex: %d1, toSelectIndexByTimer: %d2, Count: %d3", this.previousIndex, this.currentIndex, this.soundOutputData.Count);
                this.UpdateAll();
                this.timer.Start();
            }
        }

        /// <summary>
        /// Declines center mode by stepping past the current entry. If the next entry is also
        /// center mode, it steps once more. For example, with entries [TV, CM receiver, CM
        /// external, BT] and currentIndex 1, it lands on 3.
        /// </summary>
        private void OnNo(){
            lock (this.autoLock)
            {
                this.currentIndex = (this.currentIndex + 1) % this.soundOutputData.Count;
                SoundTvOutputRoute currentSpeaker = (SoundTvOutputRoute)this.soundOutputData[this.currentIndex].soundOutputData.soundOutputType;
                if (currentSpeaker == SoundTvOutputRoute.TV_OUTPUT_WALL_CENTERMODE_RECEIVER || currentSpeaker == SoundTvOutputRoute.TV_OUTPUT_WALL_CENTERMODE_EXT_SPEAKER){
                    FSLogger.ErrorC("Selected mode is Center mode, Move to next mode");
                    this.currentIndex =  (this.currentIndex + 1) % this.soundOutputData.Count;
                }

                this.toSelectIndexByTimer = this.currentIndex;
                this.CurrentElement = this.Elements[this.currentIndex];
                FSLogger.ErrorC("previousIndex: %d1, toSelectIndexByTimer: %d2, Count: %d3", this.previousIndex, this.currentIndex, this.soundOutputData.Count);
                this.UpdateAll();
                this.timer.Start();
            }
        }

        /// <summary>
        /// The Yes and No buttons call OnYes and OnNo, which both restart the timer that OnSelected
        /// stopped.
        /// </summary>
        private void ShowCenterModePopup(){
            List<Button> buttons = null;
            buttons = new List<Button>() {
                new Button(ResourceSettingHelper.Text("COM_SID_YES"), this.OnYes),
                new Button(ResourceSettingHelper.Text("COM_SID_NO"), this.OnNo)
            };
            var msgBox = new MessageBox(ResourceSettingHelper.Text("COM_SID_INFORMATION_KR_AENNAE"),
                                        ResourceSettingHelper.Text("TV_SID_MLED_CADEC_FUNCTION_CENTER_CH_CONTINUE"), buttons, 0, DimType.DimType2);

            var strResourcePath = ResourceSettingHelper.GetResourcePath("i_mled_center_speaker_ris.svg");
            msgBox.SetImage(strResourcePath);
            msgBox.Show();
        }

        /// <summary>
        /// Clears waitingToggle before toggling so later rebuilds can run again. It resets the
        /// pending index even when the toggle fails, and a KPI select event is sent only for a real
        /// change.
        /// </summary>
        public bool OnTimer()
        {
            lock (this.autoLock)
            {
                this.waitingToggle = false;
                if (this.ToggleSoundOutput())
                {
                    KPIManager.SendSelect(this);
                }
                this.toSelectIndexByTimer = TO_SELECT_TIMER_NONE;
            }

            return false;
        }

        public override string AcceleratorInfo() {
            return $"SO_{SoundOutputCommon.SoundOutput()}";
        }

        /// <summary>
        /// Applies the entry at toSelectIndexByTimer. It does nothing when that entry matches the
        /// active route and is also where the presses started. It records the time and ignore delay
        /// for the route, then switches the speaker.
        /// </summary>
        private bool ToggleSoundOutput()
        {
            try {
                SoundOutputElementCommon.SoundOutput currentSoundOutput = SoundOutputCommon.SoundOutput();
                FSLogger.DebugC("currentSoundOutput: %s1", s1: FSLogger.GetEnumName(currentSoundOutput));

                FSLogger.ErrorC("currentIndex: %d1, previousIndex: %d2, toSelectIndexByTimer: %d3", this.currentIndex, this.previousIndex, this.toSelectIndexByTimer);
                SoundTvOutputRoute speakerSelection = (SoundTvOutputRoute)this.soundOutputData[this.toSelectIndexByTimer].soundOutputData.soundOutputType;
                FSLogger.ErrorC("soundOutput: %s1, speakerSelection: %s2", s1: FSLogger.GetEnumName(this.soundOutputData[this.toSelectIndexByTimer].soundOutputData.soundOutputType), s2: FSLogger.GetEnumName(speakerSelection));
                // Both conditions must hold. Cycling the whole list back to the starting index
                // skips the change, but landing on the same type at a different index, such as
                // another multiroom speaker, does not.
                if ((int)currentSoundOutput == (int)speakerSelection && this.toSelectIndexByTimer == this.previousIndex)
                {
                    FSLogger.DebugC("same speaker do not toggle");
                    return false;
                }
                this.lastSelectTime = DateTime.UtcNow;
                switch(speakerSelection){
                    case SoundTvOutputRoute.TV_OUTPUT_MULTIROOM:
                        this.selectDelay = this.IGNORE_SELECT_MULTIROOM_DELAY;
                        break;
                    case SoundTvOutputRoute.TV_OUTPUT_BT:
                        this.selectDelay = this.IGNORE_SELECT_BT_DELAY;
                        break;
                    case SoundTvOutputRoute.TV_OUTPUT_RECEIVER:
                        this.selectDelay = this.IGNORE_SELECT_RECEIVER_DELAY;
                        break;
                    default:
                        this.selectDelay = this.IGNORE_SELECT_NORMAL_DELAY;
                        break;
                }
                FSLogger.DebugC("lastSelectTime: %s1, selectDelay: %f1", s1: this.lastSelectTime.ToString(), f1: this.selectDelay);

                if (speakerSelection == SoundTvOutputRoute.TV_OUTPUT_MULTIROOM)
                {
                    // If the multiroom switch is refused, the highlight returns to previousIndex
                    // and the item is forced to refresh, because the pending index still blocks
                    // normal refreshes.
                    if(!this.SelectMultiRoomSpeaker(this.previousIndex))
                    {
                        this.currentIndex = this.previousIndex;
                        this.UpdataAllInformation(true);
                        return false;
                    }
                }
                else
                {
                    if (speakerSelection == SoundTvOutputRoute.TV_OUTPUT_BT)
                    {
                        this.UnregisterBTInfoHandler();
                    }
                    SoundOutputCommon.ChangeSpeaker(speakerSelection);
                }

                return true;
            }
            catch (Exception e) {
                FSLogger.Error(e);
            }

            return false;
        }

        /// <summary>
        /// Moves the multiRoomSelected mark from previousIndex to currentIndex. It refuses when the
        /// previous entry holds an active multiroom link that AcmApi says cannot be cancelled.
        /// Push-direct speakers get a popup, and other speakers are selected through the config key
        /// with the ID offset.
        /// </summary>
        private bool SelectMultiRoomSpeaker(int previousIndex)
        {
            if (this.soundOutputData[previousIndex].soundOutputData.multiRoomSelected)
            {
                if (!AcmApi.CanCancelMultiroomLink())
                {
                    FSLogger.DebugC("Can not cancle multiroom link ignore select key");
                    return false;
                }
            }

            this.soundOutputData[previousIndex].soundOutputData.multiRoomSelected = false;
            this.soundOutputData[this.currentIndex].soundOutputData.multiRoomSelected = true;
            var connectType = AcmApi.GetSpksConnectionTypeByID(this.soundOutputData[this.currentIndex].soundOutputData.multiRoomId);
            FSLogger.DebugC("GetSpksConnectionTypeByID: %d1", connectType);
            if (connectType == this.CONNECTION_SUPPORT_PUSH_DIRECT)
            {
                SoundOutputCommon.ShowPushDirectPopup(this.soundOutputData[this.currentIndex].soundOutputData.multiRoomId);
            }
            else
            {
                FSConfigAdapter.GetInstance().SetConfigInt(FSConfigAdapter.IntKey.INT_SETTING_NETWORK_DEVICE_SELECT, this.soundOutputData[this.currentIndex].soundOutputData.multiRoomId + this.MULTI_ROOM_EXCEPT_LOADING_MAGIC_NUMBER);
            }

            return true;
        }

        /// <summary>
        /// Refreshes the checker's cached enable state for this menu first, then reads that cache
        /// back and applies it.
        /// </summary>
        public override void UpdateEnable(){
            Singleton<CompSettingEnableChecker>.GetInstance().UpdateMenuEnable(CompSettingEnableChecker.SOUND_OUTPUT);
            Singleton<CompSettingEnableChecker>.GetInstance().FlagMenuEnableCache(CompSettingEnableChecker.SOUND_OUTPUT, out var isEnable);
            this.SetEnableStatus(isEnable);
        }

        /// <summary>
        /// Enable-state callback from CompSettingEnableChecker; the value is applied directly
        /// without any rebuild.
        /// </summary>
        public void OnChange(string key, bool changedValue)
        {
            FSLogger.DebugC("key: %s1, changedValue: %s2", s1: key, s2: changedValue ? "T" : "F");
            this.SetEnableStatus(changedValue);
        }
    }
}
