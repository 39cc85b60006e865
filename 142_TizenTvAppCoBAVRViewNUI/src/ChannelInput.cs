/*
 * Buffers the key names entered on a channel number pad and delivers them once input is finished.
 * A lazily created singleton is used: OnCreate allocates the buffer and subscribes to
 * layout-rotate events and to changes of the "db/functionosd/position" vconf key, and OnDestory
 * undoes both. When input is finished, OnSendMbrInputKeys does one of three things: it sends all
 * keys at once, builds a major/minor channel number and launches the TV viewer with it, or starts
 * a NUI timer that replays one key per tick. Each ending closes the pad through its vconf status
 * and raises the play-exit event.
 */
using System;
using System.Collections;

using Tizen.TV.System;

namespace Tizen.Tv.App.CoBA.VRView.NUI
{
    internal class ChannelInput
    {
        /// <summary>
        /// Created on first access to Instance and kept for the life of the process.
        /// </summary>
        private static ChannelInput instance;

        /// <summary>
        /// This must run before any sending method, because until then InputList is null and
        /// SendKeys, the timer tick and SendInputAfterDone return at once. A nonzero result from
        /// the vconf registration is only logged, so the buffer and the rotate subscription still
        /// exist afterwards.
        /// </summary>
        public unsafe void OnCreate()
        {
            InputList = new ArrayList();
            EventMgr.Instance.LayoutRotateHandlerEvent += new EventMgr.LayoutRotateHandler(OnLayoutRotateEvent);
            if (Tizen.TV.System.Vconf.NotifyKeyChanged(
                "db/functionosd/position", ProcessTvViewNotAvalible, IntPtr.Zero) != 0)
            {
                CommLogger.Debug("register vconf key: "
                    + "db/functionosd/position" + " change failed.");
            }
        }

        public static ChannelInput Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new ChannelInput();
                }
                return instance;
            }
        }
        public String MbrInputText { get; set; }
        /// <summary>
        /// Holds key names as strings, which are cast back on read. It is null before OnCreate and
        /// after OnDestory, and the other methods treat null as the "not active" state.
        /// </summary>
        public ArrayList InputList { get; set; } = null;
        /// <summary>
        /// Does nothing when InputList is already null, so repeated calls do not unsubscribe twice.
        /// Removing a newly built delegate works because delegates for the same method and target
        /// compare equal.
        /// </summary>
        public void OnDestory()
        {
            if (InputList!=null)
            {
                EventMgr.Instance.LayoutRotateHandlerEvent -= new EventMgr.LayoutRotateHandler(OnLayoutRotateEvent);
                Tizen.TV.System.Vconf.IgnoreKeyChanged(
                    "db/functionosd/position", ProcessTvViewNotAvalible);
                InputList.Clear();
                InputList = null;
            }
        }
        /// <summary>
        /// Sends every buffered key immediately and in order through KeyMap. It then closes the
        /// pad, raises the exit event with the given reason and empties the list, keeping the same
        /// list instance.
        /// </summary>
        private void SendKeys(string reason)
        {
            if (InputList == null)
            {
                CommLogger.Error("InputList is null");
                return;
            }

            CommLogger.Error(string.Format("Send keys {0} ", InputList.Count));
            for (int i = 0; i < InputList.Count; i++)
            {
                KeyMap.Instance.SendKey((string)InputList[i]);
            }

            CommLogger.Error("-----------------<Send Key End>---------------");
            CheckApi.SetPadShowVconf((int)ResourceDef.PadVconfStatus.PAD_ClOSE);
            EventMgr.Instance.OnPlayExitEvent(reason);
            InputList.Clear();
        }
        //用于收到旋转信号的时候，刷新缓存中的文字
        private void OnLayoutRotateEvent(bool isLandScape)
        {
            CommLogger.Error("OnLayoutRotateEvent");
            // Swaps in a fresh list that holds the same strings in the same order, then empties
            // the old list, so anything still holding the old reference sees it empty.
            ArrayList oldList = InputList;
            InputList = new ArrayList();
            if (oldList != null)
            {
                foreach (string s in oldList)
                {
                    InputList.Add(s);
                }
                oldList.Clear();
            }
        }
        /// <summary>
        /// Vconf callback. A value of -1 cancels any running replay timer, resets the index and
        /// raises the exit event with the reason saved by the last OnStartChannelSendTimer. The 0
        /// that OnEndMbrSendTimer writes to the same key only reaches the logging branch.
        /// </summary>
        private void ProcessTvViewNotAvalible(IntPtr node, IntPtr userData)
        {
            int value = 0;
            int ret = Tizen.TV.System.Vconf.GetInt(
                "db/functionosd/position", out value);
            if (ret != 0)
            {
                CommLogger.Error("Vconf get result Error!!");
                return;
            }
            else
            {
                CommLogger.Error(string.Format("{0}: {1}!"
                    , "db/functionosd/position", value));
                if (value == -1)
                {
                    CommLogger.Error("Receive Tv Viewer Not Avaliable!");
                    OnEndMbrSendTimer();
                    SendMbrKeyIndex = -1;
                    EventMgr.Instance.OnPlayExitEvent(SendMbrKeyExitReason);
                }
            }
        }
        private String SendMbrKeyExitReason = "";
        /// <summary>
        /// Replaces any running timer and records the reason for the later exit event. It also
        /// resets the index to -1 so that the first tick sends element 0. The tick interval is
        /// ResourceDef.SendChannelNumTime.
        /// </summary>
        public void OnStartChannelSendTimer(string reason)
        {
            if (SendMbrKeyTimer != null)
            {
                OnEndMbrSendTimer();
            }
            SendMbrKeyExitReason = reason;
            SendMbrKeyIndex = -1;
            CommLogger.Error("Start Timer!");
            SendMbrKeyTimer = new Tizen.NUI.Timer(ResourceDef.SendChannelNumTime);
            SendMbrKeyTimer.Tick += OnMbrSendTimedEvent;
            SendMbrKeyTimer.Start();
        }
        /// <summary>
        /// With the LayoutNumWeb or LayoutNumDefault pad, all keys go out at once. With any other
        /// pad except LayoutMbrNumDefault, in RF or TVPlus mode, the EPG, PVR player and channel
        /// manager apps get timed replay, and any other focused app gets a direct channel launch.
        /// Every remaining case, such as the MBR pad, uses timed replay.
        /// </summary>
        public void OnSendMbrInputKeys(string reason)
        {
            if (ViewTypes.realPadType == ResourceDef.LayoutNumWeb 
                || ViewTypes.realPadType == ResourceDef.LayoutNumDefault)
            {
                SendKeys(reason);
                return;
            };
            CommLogger.Error("-----------------<MBR Key Start>---------------");
            if (ViewTypes.realPadType != ResourceDef.LayoutMbrNumDefault
                && (TvSourceMgr.CurrentTVMode == TvSourceMgr.TvMode.RF
                || TvSourceMgr.CurrentTVMode == TvSourceMgr.TvMode.TVPlus))
            {
                string focusedAppId = CheckApi.CurrentFullAppId;
                CommLogger.Info("focusedAppId " + focusedAppId + " ");
                if (focusedAppId == ResourceDef.EPGApp
                    || focusedAppId == "org.tizen.pvrplayer"
                    || focusedAppId == "org.tizen.channel-manager")
                {
                    OnStartChannelSendTimer(reason);
                }
                else
                {
                    SendChannel2TVViewer();
                    CheckApi.SetPadShowVconf((int)ResourceDef.PadVconfStatus.PAD_ClOSE);
                    EventMgr.Instance.OnPlayExitEvent(reason);
                    CommLogger.Error("-----------------<MBR Key End>---------------");
                }
            }
            else
            {
                OnStartChannelSendTimer(reason);
            }
        }
        /// <summary>
        /// Splits the buffered keys at the first minus key: digits before it build Major and digits
        /// after it build Minor. Later minus keys are skipped, and unknown keys are logged and
        /// ignored. Example: NUM1, NUM2, minus, NUM3 gives Major "12" and Minor "3". Major stays
        /// null if no digit comes before the minus and is passed to GetValidMajor as is.
        /// </summary>
        private void SendChannel2TVViewer()
        {
            String Major = null;
            String Minor = null;
            bool MinusExist = false;
            foreach (string keyString in InputList)
            {
                CommLogger.Error(keyString);
                if (keyString == ResourceDef.BtnMinus)
                {
                    MinusExist = true;
                    continue;
                }
                switch (keyString)
                {
                    case "NUM0_BTN":
                        if (!MinusExist)
                            Major += "0";
                        else
                            Minor += "0";
                        break;
                    case "NUM1_BTN":
                        if (!MinusExist)
                            Major += "1";
                        else
                            Minor += "1";
                        break;
                    case "NUM2_BTN":
                        if (!MinusExist)
                            Major += "2";
                        else
                            Minor += "2";
                        break;
                    case "NUM3_BTN":
                        if (!MinusExist)
                            Major += "3";
                        else
                            Minor += "3";
                        break;
                    case "NUM4_BTN":
                        if (!MinusExist)
                            Major += "4";
                        else
                            Minor += "4";
                        break;
                    case "NUM5_BTN":
                        if (!MinusExist)
                            Major += "5";
                        else
                            Minor += "5";
                        break;
                    case "NUM6_BTN":
                        if (!MinusExist)
                            Major += "6";
                        else
                            Minor += "6";
                        break;
                    case "NUM7_BTN":
                        if (!MinusExist)
                            Major += "7";
                        else
                            Minor += "7";
                        break;
                    case "NUM8_BTN":
                        if (!MinusExist)
                            Major += "8";
                        else
                            Minor += "8";
                        break;
                    case "NUM9_BTN":
                        if (!MinusExist)
                            Major += "9";
                        else
                            Minor += "9";
                        break;
                    default:
                        CommLogger.Error("User Input invalid char!!");
                        break;
                }
            }

            // An empty or missing minor part is sent as "-1". For example, NUM7 alone is sent as 7
            // and -1.
            if (Minor == null || Minor?.Length == 0)
            {
                Minor = "-1";
            }
            int IntMajor = ChannelNumber.GetValidMajor(Major);
            CommLogger.Error(string.Format("Send2TvViewer: {0}-{1}", IntMajor, Minor));

            // The launcher is created on first use and then reused for later launches.
            if (tvViewerProcess == null)
            {
                tvViewerProcess = new LaunchProcess();
            }
            tvViewerProcess.LaunchTVViewerChannel(IntMajor.ToString(), Minor);
        }
        /// <summary>
        /// A value of -1 means no key has been replayed yet. Each tick increments it before using
        /// it as an index into InputList.
        /// </summary>
        private int SendMbrKeyIndex = -1;
        private Tizen.NUI.Timer SendMbrKeyTimer = null;
        private LaunchProcess tvViewerProcess = null;
        /// <summary>
        /// Does nothing when no timer exists, and writes 0 to the position key only when it
        /// actually stopped a timer.
        /// </summary>
        public void OnEndMbrSendTimer()
        {
            if(SendMbrKeyTimer != null)
            {
                CommLogger.Error("Memory Timer End!!");
                SendMbrKeyTimer.Tick -= OnMbrSendTimedEvent;
                SendMbrKeyTimer.Stop();
                SendMbrKeyTimer.Dispose();
                SendMbrKeyTimer = null;
                Tizen.TV.System.Vconf.SetIntAsync(
                    "db/functionosd/position", 0);
            }
        }
        /// <summary>
        /// Each tick sends the key at the new index, and returning true keeps the timer running.
        /// Example: with three keys, ticks send indices 0, 1 and 2, and the fourth tick (index 3)
        /// finishes. Finishing stops the timer, sends DONE_BTN if the channel manager has focus,
        /// closes the pad, raises the exit event with the saved reason, clears the buffer and
        /// resets the index. An empty list finishes on the first tick.
        /// </summary>
        private bool OnMbrSendTimedEvent(object sender, Tizen.NUI.Timer.TickEventArgs e)
        {
            if (InputList == null)
            {
                CommLogger.Error("InputList is null");
                return false;
            }
            SendMbrKeyIndex++;
            CommLogger.Error(string.Format("Mbr Send Timer Come In !! {0}, {1} "
                , SendMbrKeyIndex, InputList.Count));
            if (InputList.Count != 0
                && SendMbrKeyIndex < InputList.Count)
            {
                KeyMap.Instance.SendKey((string)InputList[SendMbrKeyIndex]);
            }
            if (InputList.Count == 0 || SendMbrKeyIndex >= InputList.Count)
            {
                CommLogger.Error("-----------------<MBR Key End>---------------");
                OnEndMbrSendTimer();
                // channel manager is forcus, Should send DNoe button.
                // For example: EPG is show, channel manager keyboard will not auto hide.
                string focusedAppId = CheckApi.CurrentFullAppId;
                if (focusedAppId == "org.tizen.channel-manager")
                {
                    KeyMap.Instance.SendKey("DONE_BTN");
                }
                CheckApi.SetPadShowVconf((int)ResourceDef.PadVconfStatus.PAD_ClOSE);
                EventMgr.Instance.OnPlayExitEvent(SendMbrKeyExitReason);
                InputList.Clear();
                SendMbrKeyIndex = -1;
                return false;
            }
            return true;
        }
        /// <summary>
        /// Acts only for the Done button, only while the buffer exists and only when the replay
        /// index is -1. It ends ExitTimer and passes the button name on as the exit reason,
        /// returning true when the input was handled. The index is still -1 between starting the
        /// timer and its first tick, so a second Done in that window restarts the replay.
        /// </summary>
        public bool SendInputAfterDone(string name)
        {
            if (InputList == null)
                return false;
            if (name != ResourceDef.BtnDone)
                return false;
            if (SendMbrKeyIndex != -1)
                return false;
            ExitTimer.Instance.OnEndTimer();
            OnSendMbrInputKeys(name);
            return true;
        }
    }
}
