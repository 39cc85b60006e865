/*
 * Turns virtual-remote button presses into actions: sending key codes, launching other screens,
 * switching keypad views, collecting multi-digit channel numbers and raising the play-exit event.
 * OnKeyPressed, subscribed in OnCreate, routes each press by the current KeyPadCheck view and pad
 * type to the circle-view handler, to the MBR digit buffer in PressMbrKey, or to ProcessKeys,
 * which runs the send, launch, check, exit or hide behaviour named by the button's XML attribute.
 * Digits typed for channel entry collect in InputList. On Done they are either handed to the TV
 * viewer as a major/minor pair or replayed one key per timer tick. A second timer, started when a
 * digit arrives while the channel banner is showing, sends Enter and raises play-exit when it
 * fires. OnCreate must run before key handling, because it builds InputList and the
 * button-to-character map that PressMbrKey reads.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Tizen.NUI.BaseComponents;
using Tizen.NUI;
using Tizen.Applications;
using Tizen.TV.System;
using Tizen.TV.Broadcast.TVService;

using System.Runtime.InteropServices;

using Tizen.TV.System.Mbr;

using LitJson;


namespace Com.Quavilor.TV.VirtualRemote
{
    /// <summary>
    /// Singleton key handler; the fields below hold state between presses, such as pending tunes,
    /// the digit buffer and the two timers, until OnDestory clears them.
    /// </summary>
    class KeyProcess
    {
        /// <summary>
        /// Position in InputList of the next key the MBR replay timer will send; reset to 0 each
        /// time the replay timer starts.
        /// </summary>
        private int SendMbrKeyIndex = 0;
        /// <summary>
        /// MBR replay timer; it is non-null only while buffered keys are still being sent one per
        /// tick.
        /// </summary>
        private Timer SendMbrKeyTimer = null;

        /// <summary>
        /// Maps button names to the characters shown in the MBR input box, e.g. the minus button to
        /// "-". Filled by OnCreate and read by PressMbrKey.
        /// </summary>
        private Dictionary<string, string> BtnNumDictionary = null;
        /// <summary>
        /// Button names pressed for MBR channel entry, in press order. PressMbrKey caps it at 9
        /// entries, and it is nulled after Done when no replay is pending.
        /// </summary>
        ArrayList InputList = null;

        /// <summary>
        /// Banner exit timer; when it fires it may send Enter and then raises the play-exit event.
        /// </summary>
        private Timer exitTimer = null;
        /// <summary>
        /// Set when a digit press is judged to be tuning a channel. Cleared either by the banner
        /// exit timer, which then sends Enter, or by ProcessDoneKey's number-view branch.
        /// </summary>
        bool m_bNeedToFinishTune = false;
        /// <summary>
        /// Set when a digit arrives before the channel banner is visible, so the vconf callback can
        /// still treat that digit as a tune once the banner appears.
        /// </summary>
        bool m_bCheckAfterPressNumber = false;

        static KeyProcess instance = null;
        /// <summary>
        /// The first read creates the instance lazily. Assigning null drops it and forces a
        /// collection, and the next read builds a fresh instance.
        /// </summary>
        public static KeyProcess Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new KeyProcess();
                }
                return instance;
            }
            set
            {
                instance = value;
                if (instance == null)
                {
                    GC.Collect();
                }
            }
        }

        /// <summary>
        /// Keypad name recorded after each recognised ProcessLaunchSelf button, so the next volume
        /// launch, or an option launch from playback, can pass the pad that was current at the
        /// previous launch.
        /// </summary>
        string preKeyPad = null;

        /// <summary>
        /// Each launcher is created on first use for its category and then reused for every later
        /// launch in that category.
        /// </summary>
        LaunchProcess popupProcess = null;
        LaunchProcess selfProcess = null;
        LaunchProcess ciMenueProcess = null;
        LaunchProcess sigInfoProcess = null;
        LaunchProcess timeShiftProcess = null;
        LaunchProcess recordingsProcess = null;
        LaunchProcess egpProcess = null;
        LaunchProcess schmgrProcess = null;
        LaunchProcess tvViewerProcess = null;
        LaunchProcess tvKeyProcess = null;


        /// <summary>
        /// Private so instances come only through Instance; construction only logs, and the real
        /// setup happens in OnCreate.
        /// </summary>
        KeyProcess()
        {
            CommLogger.Error("<< KeyProcess >>");
        }

        ~KeyProcess()
        {
            CommLogger.Error("<< ~KeyProcess >>");
        }


        /// <summary>
        /// Dictionary.Add throws on a duplicate key, so each button can be mapped only once per
        /// dictionary; OnCreate builds a new dictionary before mapping.
        /// </summary>
        void MapBtnNumber(string btn, string num)
        {
            BtnNumDictionary.Add(btn, num);
        }

        /// <summary>
        /// Subscribes the key and rotation handlers, then replaces InputList and BtnNumDictionary
        /// with new empty instances, dropping any earlier input.
        /// </summary>
        public virtual void OnCreate()
        {
            CommLogger.Error("------<< OnCreate >>------");

            EventMgr.Instance.KeyPressedEvent += new EventMgr.KeyPressedEventHandler(OnKeyPressed);
            EventMgr.Instance.LayoutRotateHandlerEvent += new EventMgr.LayoutRotateHandler(OnLayoutRotateEvent);
            if (InputList != null)
            {
                InputList.Clear();
                InputList = null;
                GC.Collect();
            }
            InputList = new ArrayList();

            if (BtnNumDictionary != null)
            {
                BtnNumDictionary.Clear();
                BtnNumDictionary = null;
                GC.Collect();
            }
            // Eleven entries, digits 0 to 9 plus minus: exactly the buttons PressMbrKey adds to
            // InputList, so its BtnNumDictionary lookups find every stored name.
            BtnNumDictionary = new Dictionary<string, string>();
            MapBtnNumber(ResourceDef.BtnNum0, "0");
            MapBtnNumber(ResourceDef.BtnNum1, "1");
            MapBtnNumber(ResourceDef.BtnNum2, "2");
            MapBtnNumber(ResourceDef.BtnNum3, "3");
            MapBtnNumber(ResourceDef.BtnNum4, "4");
            MapBtnNumber(ResourceDef.BtnNum5, "5");
            MapBtnNumber(ResourceDef.BtnNum6, "6");
            MapBtnNumber(ResourceDef.BtnNum7, "7");
            MapBtnNumber(ResourceDef.BtnNum8, "8");
            MapBtnNumber(ResourceDef.BtnNum9, "9");
            MapBtnNumber(ResourceDef.BtnMinus, "-");
        }

        /// <summary>
        /// Reverse of OnCreate: unsubscribes, drops both collections and ends the banner exit
        /// timer. A replay tick that runs afterwards finds InputList null and stops itself by
        /// returning false.
        /// </summary>
        public virtual void OnDestory()
        {
            CommLogger.Error("OnDestory");

            // Removing a freshly constructed delegate still detaches the handler added in
            // OnCreate, because C# delegate equality compares target and method.
            EventMgr.Instance.KeyPressedEvent -= new EventMgr.KeyPressedEventHandler(OnKeyPressed);
            EventMgr.Instance.LayoutRotateHandlerEvent -= new EventMgr.LayoutRotateHandler(OnLayoutRotateEvent);
            if (InputList != null)
            {
                InputList.Clear();
                InputList = null;
                GC.Collect();
            }

            if (BtnNumDictionary != null)
            {
                BtnNumDictionary.Clear();
                BtnNumDictionary = null;
                GC.Collect();
            }
            OnEndTimer();
            // Keeps the finalizer, which only logs, from running for this instance.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Handles the four buttons that call LaunchSelf with another layout name. Each one acts
        /// only in specific views; any other name is logged and returns without updating preKeyPad.
        /// </summary>
        void ProcessLaunchSelf(string name)
        {
            if (name == ResourceDef.BtnToggleColor)
            {
                CommLogger.Debug("Process " + name);
                if (KeyPadCheck.viewType == KeyPadCheck.ViewType.E_VIEW_NUMBER)
                {
                    if (selfProcess == null)
                    {
                        selfProcess = new LaunchProcess();
                    }

                    CommLogger.Debug(string.Format("ProcessLaunchSelf: {0} : {1}", name, KeyPadCheck.viewType));
                    selfProcess.LaunchSelf("color", null, null, null, null, "color_key");
                    GC.Collect();
                }
            }
            else if (name == ResourceDef.BtnSecure)
            {
                CommLogger.Debug("Process " + name);
                if (KeyPadCheck.viewType == KeyPadCheck.ViewType.E_VIEW_NUMBER
                    || KeyPadCheck.viewType == KeyPadCheck.ViewType.E_VIEW_CHANNEL)
                {
                    if (selfProcess == null)
                    {
                        selfProcess = new LaunchProcess();
                    }

                    CommLogger.Debug(string.Format("ProcessLaunchSelf: {0} : {1} CurKeyPadName {2}", name, KeyPadCheck.viewType, KeyPadMgr.Instance.CurKeyPadName));
                    CommLogger.Debug("Process " + name);
                    selfProcess.LaunchSelf("secret", null, null, null, KeyPadMgr.Instance.CurKeyPadName, "more_key");
                    GC.Collect();
                }
            }
            else if (name == ResourceDef.BtnVolume)
            {
                if (KeyPadCheck.viewType == KeyPadCheck.ViewType.E_VIEW_NUMBER)
                {
                    if (selfProcess == null)
                    {
                        selfProcess = new LaunchProcess();
                    }

                    CommLogger.Debug(string.Format("ProcessLaunchSelf: {0} : {1}", name, KeyPadCheck.viewType));
                    CommLogger.Debug("Process " + name);
                    // Passes preKeyPad before it is overwritten at the end of this method, i.e.
                    // the pad recorded at the previous recognised launch.
                    selfProcess.LaunchSelf("volume", null, null, null, preKeyPad, null);
                    GC.Collect();
                }
            }
            else if (name == ResourceDef.BtnOption)
            {
                if (KeyPadCheck.viewType == KeyPadCheck.ViewType.E_VIEW_PLAYBACK)
                {
                    if (selfProcess == null)
                    {
                        selfProcess = new LaunchProcess();
                    }
                    CommLogger.Debug(string.Format("ProcessLaunchSelf: {0} : {1}", name, KeyPadCheck.viewType));
                    CommLogger.Debug("Process " + name);
                    // In playback view the option button passes preKeyPad as the first argument,
                    // so the layout requested depends on the pad recorded by the previous launch.
                    selfProcess.LaunchSelf(preKeyPad, null, null, null, "color", "more_key");
                    GC.Collect();
                }
            }
            else
            {
                CommLogger.Error(string.Format("View type is {0}, Current not support this button {1} now!!", KeyPadCheck.viewType, name));
                return;
            }
            // Reached for all four recognised buttons even when their view test failed, so
            // preKeyPad still moves to the current pad in that case.
            preKeyPad = KeyPadMgr.Instance.CurKeyPadName;
        }

        /// <summary>
        /// Acts only for the CI menu button in option view; in other views the button is ignored
        /// without logging.
        /// </summary>
        void ProcessLaunchCIMenue(string name)
        {
            if (name == ResourceDef.BtnCIMenue
                && KeyPadCheck.viewType == KeyPadCheck.ViewType.E_VIEW_OPTION)
            {
                if (ciMenueProcess == null)
                {
                    ciMenueProcess = new LaunchProcess();
                }

                CommLogger.Debug(string.Format("ProcessLaunchCIMenue: {0} {1}", name, KeyPadCheck.viewType));
                ciMenueProcess.LaunchCIMenu();
                GC.Collect();
            }
        }

        void ProcesLaunchSignalInfo(string name)
        {
            if (name == ResourceDef.BtnSignalInfo
                && KeyPadCheck.viewType == KeyPadCheck.ViewType.E_VIEW_OPTION)
            {
                if (sigInfoProcess == null)
                {
                    sigInfoProcess = new LaunchProcess();
                }
                CommLogger.Debug(string.Format("ProcesLaunchSignalInfo: {0} {1}", name, KeyPadCheck.viewType));
                sigInfoProcess.LaunchSignalInfo();
                GC.Collect();
            }
        }


        void ProcesLaunchRecordings(string name)
        {
            if (name == ResourceDef.BtnRecordings
                && KeyPadCheck.viewType == KeyPadCheck.ViewType.E_VIEW_OPTION)
            {
                if (recordingsProcess == null)
                {
                    recordingsProcess = new LaunchProcess();
                }

                CommLogger.Debug(string.Format("ProcesLaunchRecordings: {0} {1}", name, KeyPadCheck.viewType));
                recordingsProcess.LaunchRecordings();
                GC.Collect();
            }
        }


        /// <summary>
        /// Maps two buttons to two EPG functions through one shared launcher. Outside option view
        /// both buttons are ignored.
        /// </summary>
        void ProcessLaunchEgp(string name)
        {
            if ((name == ResourceDef.BtnAntennaType
                || name == ResourceDef.BtnChannelFilter)
                && KeyPadCheck.viewType == KeyPadCheck.ViewType.E_VIEW_OPTION)
            {
                if (egpProcess == null)
                {
                    egpProcess = new LaunchProcess();
                }


                if (name == ResourceDef.BtnChannelFilter)
                {
                    CommLogger.Debug(string.Format("ProcessLaunchEgp: {0} {1}", name, KeyPadCheck.viewType));
                    egpProcess.LaunchEPGFunction("channel_filter");
                }
                else if (name == ResourceDef.BtnAntennaType)
                {
                    CommLogger.Debug(string.Format("ProcessLaunchEgp: {0} {1}", name, KeyPadCheck.viewType));
                    egpProcess.LaunchEPGFunction("antenna_type");
                }
            }
        }


        void ProcessLaunchSchm(string name)
        {
            if (name == ResourceDef.BtnSchedultManger
                && KeyPadCheck.viewType == KeyPadCheck.ViewType.E_VIEW_OPTION)
            {
                if (schmgrProcess == null)
                {
                    schmgrProcess = new LaunchProcess();
                }
                CommLogger.Debug(string.Format("ProcesLaunchRecordings: {0} {1}", name, KeyPadCheck.viewType));
                schmgrProcess.LaunchSchm();
                GC.Collect();
            }
        }


        /// <summary>
        /// Unlike the option-view launchers, time shift has no view check and does not force a
        /// collection.
        /// </summary>
        void ProcessLaunchTimeShift(string name)
        {
            if ((name == ResourceDef.BtnTimeShift))
            {
                if (timeShiftProcess == null)
                {
                    timeShiftProcess = new LaunchProcess();
                }
                CommLogger.Debug(string.Format("ProcessLaunchTimeShift: {0} {1}", name, KeyPadCheck.viewType));
                timeShiftProcess.LaunchTimeShift();
            }
        }

        /// <summary>
        /// Two TV-key buttons share one launcher, and neither is gated by view type.
        /// </summary>
        void ProcessLaunchTVKey(string name)
        {
            if ((name == ResourceDef.BtnTVKeyAntennaType))
            {
                if (tvKeyProcess == null)
                {
                    tvKeyProcess = new LaunchProcess();
                }
                CommLogger.Info(string.Format("ProcesLaunchRecordings: {0} {1}", name, KeyPadCheck.viewType));
                tvKeyProcess.LaunchTVAntennaTypeKey();
            }
            else if ((name == ResourceDef.BtnTVKeyHome))
            {
                if (tvKeyProcess == null)
                {
                    tvKeyProcess = new LaunchProcess();
                }
                CommLogger.Info(string.Format("ProcesLaunchRecordings: {0} {1}", name, KeyPadCheck.viewType));
                tvKeyProcess.LaunchTVKeyApp();
            }
        }

        /// <summary>
        /// Offers the name to every launch helper in turn. Each helper tests its own button name,
        /// and most also test the view, so the sequence acts as a dispatch. ProcessLaunchSelf still
        /// logs its unsupported-button line for names that the later helpers handle.
        /// </summary>
        void ProcessLaunch(string name)
        {
            ProcessLaunchSelf(name);
            ProcessLaunchCIMenue(name);
            ProcesLaunchSignalInfo(name);
            ProcessLaunchEgp(name);
            ProcessLaunchTimeShift(name);
            ProcesLaunchRecordings(name);
            ProcessLaunchTVKey(name);
            ProcessLaunchSchm(name);
        }

        void ProcessLaunchSysPopup()
        {
            if (popupProcess == null)
            {
                popupProcess = new LaunchProcess();
            }
            popupProcess.LaunchUnavailablePopup();
        }

        /// <summary>
        /// Sends the named key after restarting the pad's auto-exit timer; a null name does
        /// nothing, not even the timer restart.
        /// </summary>
        void ProcessSendKey(string name)
        {
            CommLogger.Debug("ProcessSendKey " + name);
            if (name != null)
            {
                // Ordinary views restart KeyPadMgr's timer with KeyPressSeconds. The color,
                // playback, secret and volume views first play a voice guide for the key and then
                // use ExitSeconds.
                if (KeyPadCheck.viewType != KeyPadCheck.ViewType.E_VIEW_PLAYBACK
                    && KeyPadCheck.viewType != KeyPadCheck.ViewType.E_VIEW_COLOR
                    && KeyPadCheck.viewType != KeyPadCheck.ViewType.E_VIEW_SECRET
                    && KeyPadCheck.viewType != KeyPadCheck.ViewType.E_VIEW_VOLUME)
                {
                    KeyPadMgr.Instance.OnStartTimer(ResourceDef.KeyPressSeconds, KeyPadMgr.TimerExitType.NORMAL_EXIT);
                }
                else
                {
                    if (KeyPadCheck.viewType == KeyPadCheck.ViewType.E_VIEW_SECRET)
                    {
                        TTSHelper.Instance.PlaySecretVoiceGuide(name);
                    }
                    else if (KeyPadCheck.viewType == KeyPadCheck.ViewType.E_VIEW_COLOR)
                    {
                        TTSHelper.Instance.PlayColorVoiceGuide(name);
                    }
                    else
                    {
                        // Both playback and volume views reach this branch, so volume keys use the
                        // playback voice guide.
                        TTSHelper.Instance.PlayPlayBackVoiceGuide(name);
                    }

                    KeyPadMgr.Instance.OnStartTimer(ResourceDef.ExitSeconds, KeyPadMgr.TimerExitType.NORMAL_EXIT);
                }

                CommLogger.Debug("--- Send Key: " + name + " ---");
                KeyMap.Instance.SendKey(name);
            }
        }

        /// <summary>
        /// Ignores the name; the action button only raises the number-layout update event.
        /// </summary>
        void ProcessAction(string name)
        {
            EventMgr.Instance.OnNumLayoutUpdateEvent();
        }

        /// <summary>
        /// In secret view every key is sent directly, bypassing the XML attribute lookup that the
        /// other circle views go through.
        /// </summary>
        void ProcessCircleKeys(string name)
        {
            CommLogger.Debug(string.Format("Process Key : {0} {1}", name, KeyPadCheck.viewType));
            if (KeyPadCheck.viewType == KeyPadCheck.ViewType.E_VIEW_SECRET)
            {
                ProcessSendKey(name);
            }
            else
            {
                ProcessKeyByAttr(name);
            }
        }
        /// <summary>
        /// With no pad type, Enter is always sent. For any non-null pad type, Enter is sent exactly
        /// when skipdone differs from SKIP_DONE; the branches differ only in logging and in the
        /// number-view branch clearing m_bNeedToFinishTune.
        /// </summary>
        void ProcessDoneKey()
        {

            CommLogger.Trace(string.Format("Process Done Key! {0}, {1}, {2}", KeyPadCheck.realPadType, m_bNeedToFinishTune, AppEntry.Instance.EntryPara.skipdone));
            if (KeyPadCheck.realPadType == null)
            {
                KeyMap.Instance.SendKey(ResourceDef.BtnEnter);
            }
            else if (KeyPadCheck.viewType == KeyPadCheck.ViewType.E_VIEW_NUMBER
                 && (KeyPadCheck.realPadType == "NUM_DEFAULT" || KeyPadCheck.realPadType == "TV_ZAPPING"
                    || KeyPadCheck.realPadType == "TV_TTX" || KeyPadCheck.realPadType == "TV_EPG" || KeyPadCheck.realPadType == "NUM_WEB"))
            {
                // The flag is cleared whether or not Enter goes out, so a banner exit timer that
                // fires later will not send a second Enter.
                if (m_bNeedToFinishTune)
                {
                    CommLogger.Debug("Need to generate OK event before closing Number Pad");
                    m_bNeedToFinishTune = false;
                    if (AppEntry.Instance.EntryPara.skipdone == ResourceDef.SKIP_DONE)
                    {
                        CommLogger.Debug("SkipDone is True : Do Nothing");
                    }
                    else
                    {
                        KeyMap.Instance.SendKey(ResourceDef.BtnEnter);
                    }
                }
                else
                {
                    if (AppEntry.Instance.EntryPara.skipdone == ResourceDef.SKIP_DONE)
                    {
                        CommLogger.Debug("full mode : Do Nothing");
                    }
                    else
                    {
                        KeyMap.Instance.SendKey(ResourceDef.BtnEnter);
                    }
                }
            }
            else if (KeyPadCheck.realPadType == "NUM_PIN" || KeyPadCheck.realPadType == "NUM_IP")
            {
                if (AppEntry.Instance.EntryPara.skipdone == ResourceDef.SKIP_DONE)
                {
                    CommLogger.Debug("PIN and IP mode : Do Nothing");
                }
                else
                {
                    KeyMap.Instance.SendKey(ResourceDef.BtnEnter);
                    CommLogger.Debug("PIN and IP mode : Don't skip Done key by user's request.");
                }
            }
            else if (KeyPadCheck.realPadType == "NUM_ZIP")
            {
                if (AppEntry.Instance.EntryPara.skipdone == ResourceDef.SKIP_DONE)
                {
                    CommLogger.Debug("SkipDone is True : Do Nothing");
                }
                else
                {
                    KeyMap.Instance.SendKey(ResourceDef.BtnEnter);
                }
            }
            else
            {
                CommLogger.Debug("other mode : Send OK key event!!");
                if (AppEntry.Instance.EntryPara.skipdone == ResourceDef.SKIP_DONE)
                {
                    CommLogger.Debug("SkipDone is True : Do Nothing");
                }
                else
                {
                    KeyMap.Instance.SendKey(ResourceDef.BtnEnter);
                }
            }
        }

        /// <summary>
        /// Done runs in a fixed order: send or skip Enter first, then set the pad-show value to 0,
        /// then raise play-exit.
        /// </summary>
        void ProcessKeyCheckAttr(string name)
        {
            if (name == ResourceDef.BtnAction)
            {
                ProcessAction(name);
            }
            else if (name == ResourceDef.BtnDone)
            {
                ProcessDoneKey();
                CheckApi.SetPadShowVconf(0);
                EventMgr.Instance.OnPlayExitEvent();
            }
        }

        /// <summary>
        /// Handler subscribed by send_exit and send_hide. After raising play-exit it removes one
        /// subscription of itself, so each subscription is used up by the first completed reading.
        /// </summary>
        public void OnTtsReadComplete()
        {
            CommLogger.Error("Tts reading complete, Play exit!!");
            EventMgr.Instance.OnPlayExitEvent();
            EventMgr.Instance.TtsReadCompleteEvent -= new EventMgr.TtsReadCompleteHandler(OnTtsReadComplete);
        }

        /// <summary>
        /// Looks up the button's XML element and runs the behaviour named by its Attr. Any
        /// exception from the lookup is logged and leaves elment null. The null-conditional switch
        /// then gets null and falls to the default error log, as an unlisted Attr also does.
        /// </summary>
        void ProcessKeyByAttr(string name)
        {
            CommLogger.Error("ProcessKeyByAttr: " + name);
            XmlParse.CXmlElment elment = null;
            try
            {
                elment = XmlParse.Instance.ElmentDictionary[name];
                CommLogger.Debug("Process Key : " + elment.Name + " - " + elment.Attr);
            }
            catch (Exception e)
            {
                CommLogger.Error(e.Message);
            }

            switch (elment?.Attr)
            {
                case "check":
                    ProcessKeyCheckAttr(name);
                    break;
                case "exit":
                    EventMgr.Instance.OnPlayExitEvent();
                    CheckApi.SetPadShowVconf(0);
                    break;
                // launch keeps the pad open; launch_exit launches, then raises play-exit and sets
                // the pad-show value to 0.
                case "launch":
                    ProcessLaunch(name);
                    break;
                case "launch_exit":
                    ProcessLaunch(name);
                    EventMgr.Instance.OnPlayExitEvent();
                    CheckApi.SetPadShowVconf(0);
                    break;
                case "send":
                    ProcessSendKey(name);
                    break;
                case "send_exit":
                    // Because && binds tighter than ||, this reads (not color and not secret) or
                    // playback. It subscribes to TTS completion in every view except color and
                    // secret, so the exit can follow the spoken guide.
                    if (KeyPadCheck.viewType != KeyPadCheck.ViewType.E_VIEW_COLOR
                        && KeyPadCheck.viewType != KeyPadCheck.ViewType.E_VIEW_SECRET
                        || KeyPadCheck.viewType == KeyPadCheck.ViewType.E_VIEW_PLAYBACK)
                    {
                        EventMgr.Instance.TtsReadCompleteEvent += new EventMgr.TtsReadCompleteHandler(OnTtsReadComplete);
                    }
                    ProcessSendKey(name);
                    // In views other than secret and playback, if TTS is off or skipped, the exit
                    // happens here rather than waiting for a reading to complete.
                    if (KeyPadCheck.viewType != KeyPadCheck.ViewType.E_VIEW_SECRET
                        && KeyPadCheck.viewType != KeyPadCheck.ViewType.E_VIEW_PLAYBACK)
                    {
                        //when tts is off, should guide from pad
                        if (CheckApi.IsTtsOn() == false || TTSHelper.Instance.TTSSkip == ResourceDef.SKIP_TTS)
                        {
                            EventMgr.Instance.OnPlayExitEvent();
                            CheckApi.SetPadShowVconf(0);
                        }
                    }
                    break;
                case "send_hide":
                    if (KeyPadCheck.viewType != KeyPadCheck.ViewType.E_VIEW_COLOR
                        && KeyPadCheck.viewType != KeyPadCheck.ViewType.E_VIEW_SECRET
                        || KeyPadCheck.viewType == KeyPadCheck.ViewType.E_VIEW_PLAYBACK)
                    {
                        EventMgr.Instance.TtsReadCompleteEvent += new EventMgr.TtsReadCompleteHandler(OnTtsReadComplete);
                    }
                    ProcessSendKey(name);

                    // send_hide does not depend on TTS state: outside secret and playback it exits
                    // at once, while in those two views the pad stays open.
                    if (KeyPadCheck.viewType != KeyPadCheck.ViewType.E_VIEW_SECRET
                        && KeyPadCheck.viewType != KeyPadCheck.ViewType.E_VIEW_PLAYBACK)
                    {
                        EventMgr.Instance.OnPlayExitEvent();
                        CheckApi.SetPadShowVconf(0);
                    }
                    break;
                case "hide":
                    EventMgr.Instance.OnPlayExitEvent();
                    CheckApi.SetPadShowVconf(0);
                    break;
                default:
                    CommLogger.Error("Error Attr , Please Check your xml files!!");
                    break;
            }
        }

        /// <summary>
        /// The toggle-color button changes views only when default color mode is supported, and
        /// only from the channel, number, option or color view; otherwise it does nothing. Every
        /// other button goes through the XML attribute table.
        /// </summary>
        void ProcessKeys(string name)
        {
            if (name == ResourceDef.BtnToggleColor)
            {
                CommLogger.Error(string.Format("------------ {0}, {1}", KeyPadCheck.viewType, name));

                if (KeyPadCheck.viewType == KeyPadCheck.ViewType.E_VIEW_CHANNEL)
                {
                    if (CheckApi.isSupportDefaultColorMode)
                    {
                        EventMgr.Instance.OnViewChangeEvent(EventMgr.ViewChangeType.Channel2Color);
                    }
                }
                else if (KeyPadCheck.viewType == KeyPadCheck.ViewType.E_VIEW_NUMBER
                    || KeyPadCheck.viewType == KeyPadCheck.ViewType.E_VIEW_OPTION)
                {
                    if (CheckApi.isSupportDefaultColorMode)
                    {
                        EventMgr.Instance.OnViewChangeEvent(EventMgr.ViewChangeType.Number2Color);
                    }
                }
                else if (KeyPadCheck.viewType == KeyPadCheck.ViewType.E_VIEW_COLOR)
                {
                    // From the color view the toggle raises the Option2Number change event.
                    if (CheckApi.isSupportDefaultColorMode)
                    {
                        EventMgr.Instance.OnViewChangeEvent(EventMgr.ViewChangeType.Option2Number);
                    }
                }
            }
            else
            {
                ProcessKeyByAttr(name);
            }
        }

        /// <summary>
        /// Runs when the banner vconf value changes after a deferred digit press. If the channel
        /// banner is now showing and a digit is pending, that digit is treated as a tune, just as
        /// ProcessChannelBaner does when the banner is already visible. The callback unregisters
        /// itself on every call, whatever the value.
        /// </summary>
        void BannerViewChangeCB(IntPtr node, IntPtr userData)
        {
            CommLogger.Debug("GET Info BannerView change CB");

            string visible_banner_data = null;
            visible_banner_data = Vconf.GetString("memory/tv-viewer/visible_banners");
            if (visible_banner_data != null)
            {
                if (visible_banner_data == "channel" && m_bCheckAfterPressNumber == true)
                {
                    m_bCheckAfterPressNumber = false;
                    CommLogger.Debug("This key is using for Channel Tune!");
                    m_bNeedToFinishTune = true;
                    OnStartTimer(ResourceDef.KeyPressSeconds);
                }
            }
            Tizen.TV.System.Vconf.IgnoreKeyChanged("memory/tv-viewer/visible_banners", BannerViewChangeCB);
        }

        /// <summary>
        /// Returns false so the timer stops after its first tick. If the timer has already been
        /// dropped, the tick does nothing.
        /// </summary>
        public bool OnBanerExitTimedEvent(object sender, Timer.TickEventArgs e)
        {
            if (exitTimer != null)
            {
                OnEndTimer();
                if (m_bNeedToFinishTune)
                {
                    m_bNeedToFinishTune = false;
                    KeyMap.Instance.SendKey(ResourceDef.BtnEnter);
                }
                EventMgr.Instance.OnPlayExitEvent();
            }
            return false;
        }

        /// <summary>
        /// Detaches, stops, disposes and nulls the banner exit timer; does nothing when no timer
        /// exists.
        /// </summary>
        public void OnEndTimer()
        {
            if (exitTimer != null)
            {
                CommLogger.Debug("Dispose Last Banner Exit 3 Seconds Timer!!");
                exitTimer.Tick -= new EventHandlerWithReturnType<object, Timer.TickEventArgs, bool>(OnBanerExitTimedEvent);
                exitTimer.Stop();
                exitTimer.Dispose();
                exitTimer = null;
            }
        }

        /// <summary>
        /// Ends KeyPadMgr's own exit timer and any earlier banner timer first, so only this banner
        /// timer is left running. The argument is in seconds and is converted to the milliseconds
        /// Timer takes, e.g. 3 becomes 3000.
        /// </summary>
        void OnStartTimer(uint second)
        {
            KeyPadMgr.Instance.OnEndTimer();
            OnEndTimer();

            CommLogger.Debug(string.Format("Start Banner Exit Timer {0} s!", second));
            exitTimer = new Timer(second * 1000);
            exitTimer.Tick += new EventHandlerWithReturnType<object, Timer.TickEventArgs, bool>(OnBanerExitTimedEvent);
            exitTimer.Start();
        }

        /// <summary>
        /// For digit buttons outside PIN entry, decides whether the press is tuning a channel. If
        /// the channel banner is visible, it marks a pending tune and starts the banner exit timer;
        /// otherwise it leaves the decision to a vconf change callback. Minus and all other buttons
        /// are ignored.
        /// </summary>
        unsafe void ProcessChannelBaner(string name)
        {
            if (name == ResourceDef.BtnNum0
               || name == ResourceDef.BtnNum1
               || name == ResourceDef.BtnNum2
               || name == ResourceDef.BtnNum3
               || name == ResourceDef.BtnNum4
               || name == ResourceDef.BtnNum5
               || name == ResourceDef.BtnNum6
               || name == ResourceDef.BtnNum7
               || name == ResourceDef.BtnNum8
               || name == ResourceDef.BtnNum9)
            {
                string visible_banner_data = null;
                visible_banner_data = Vconf.GetString("memory/tv-viewer/visible_banners");

                if (KeyPadCheck.realPadType == "NUM_PIN")
                {
                    CommLogger.Debug("pin code input, do not check channel change!");
                }
                else
                {
                    if (visible_banner_data != null)
                    {
                        // A banner value other than "channel", such as another banner name, is
                        // handled exactly like a missing value: the check is deferred.
                        if (visible_banner_data == "channel")
                        {
                            CommLogger.Debug("This key is using for Channel Tune!");
                            m_bNeedToFinishTune = true;
                            OnStartTimer(ResourceDef.KeyPressSeconds);
                        }
                        else
                        {
                            m_bCheckAfterPressNumber = true;
                            // A non-zero return from NotifyKeyChanged is logged as a failure;
                            // m_bCheckAfterPressNumber stays set either way.
                            if (Tizen.TV.System.Vconf.NotifyKeyChanged("memory/tv-viewer/visible_banners", BannerViewChangeCB, IntPtr.Zero) != 0)
                            {
                                CommLogger.Debug("register vconf key: TV_VIEWER_BANNER_STATE change failed.");
                            }
                        }
                    }
                    else
                    {
                        m_bCheckAfterPressNumber = true;
                        if (Tizen.TV.System.Vconf.NotifyKeyChanged("memory/tv-viewer/visible_banners", BannerViewChangeCB, IntPtr.Zero) != 0)
                        {
                            CommLogger.Debug("register vconf key: TV_VIEWER_BANNER_STATE change failed.");
                        }
                    }
                }
            }
        }




        /// <summary>
        /// Splits InputList at the first minus: digits before it form major, digits after it form
        /// minor. It then launches the TV viewer on that channel. Example: 1, 2, minus, 3 gives
        /// major "12" and minor "3".
        /// </summary>
        void SendChannel2TVViewer()
        {
            string major = null;
            string minor = null;
            bool bCheckMinus = false;
            foreach (string s in InputList)
            {
                CommLogger.Error(s);
                // After the first minus, every later digit goes to minor, and any further minus
                // entries are skipped the same way.
                if (s == ResourceDef.BtnMinus)
                {
                    bCheckMinus = true;
                    continue;
                }
                switch (s)
                {
                    // The cases match literal button names; an entry that matches none of them is
                    // logged and adds no digit.
                    case "NUM0_BTN":
                        if (!bCheckMinus)
                            major += "0";
                        else
                            minor += "0";
                        break;
                    case "NUM1_BTN":
                        if (!bCheckMinus)
                            major += "1";
                        else
                            minor += "1";
                        break;
                    case "NUM2_BTN":
                        if (!bCheckMinus)
                            major += "2";
                        else
                            minor += "2";
                        break;
                    case "NUM3_BTN":
                        if (!bCheckMinus)
                            major += "3";
                        else
                            minor += "3";
                        break;
                    case "NUM4_BTN":
                        if (!bCheckMinus)
                            major += "4";
                        else
                            minor += "4";
                        break;
                    case "NUM5_BTN":
                        if (!bCheckMinus)
                            major += "5";
                        else
                            minor += "5";
                        break;
                    case "NUM6_BTN":
                        if (!bCheckMinus)
                            major += "6";
                        else
                            minor += "6";
                        break;
                    case "NUM7_BTN":
                        if (!bCheckMinus)
                            major += "7";
                        else
                            minor += "7";
                        break;
                    case "NUM8_BTN":
                        if (!bCheckMinus)
                            major += "8";
                        else
                            minor += "8";
                        break;
                    case "NUM9_BTN":
                        if (!bCheckMinus)
                            major += "9";
                        else
                            minor += "9";
                        break;
                    default:
                        CommLogger.Error("User Input invalid char!!");
                        break;
                }
            }

            // An empty minor, from no minus or a trailing minus, becomes "-1"; e.g. 5, 0 gives
            // major "50" and minor "-1".
            if (minor == null || minor?.Length == 0)
            {
                minor = "-1";
            }
            // major is null when nothing comes before the minus. It is passed unchanged to
            // GetValidMajor, and the TV viewer receives that call's result.
            int major_channel = ChannelNumber.GetValidMajor(major);

            CommLogger.Error(string.Format("Send2TvViewer: {0}-{1}", major_channel, minor));


            if (tvViewerProcess == null)
            {
                tvViewerProcess = new LaunchProcess();
            }
            tvViewerProcess.LaunchTVViewerChannel(major_channel.ToString(), minor);
        }

        /// <summary>
        /// Acts only in channel view. In RF or TVPlus mode with the EPG app not focused, the whole
        /// number goes to the TV viewer at once and the pad exits here. In every other case the
        /// keys are replayed one per timer tick, and the replay's last tick does the exit.
        /// </summary>
        public void OnSendMbrInputKeys()
        {
            if (KeyPadCheck.viewType != KeyPadCheck.ViewType.E_VIEW_CHANNEL)
            {
                CommLogger.Error(string.Format("Not Channel Type : {0}!!", KeyPadCheck.viewType));
            }
            else
            {
                CommLogger.Error("-----------------<MBR Key Start>---------------");

                if (TvSourceMgr.CurrentTVMode == TvSourceMgr.TvMode.RF
                    || TvSourceMgr.CurrentTVMode == TvSourceMgr.TvMode.TVPlus)
                {
                    if (CheckApi.CheckFocusedApp(ResourceDef.EPGApp))
                    {
                        OnStartChannelSendTimer();
                    }
                    else
                    {
                        SendChannel2TVViewer();
                        CheckApi.SetPadShowVconf(0);
                        EventMgr.Instance.OnPlayExitEvent();
                        CommLogger.Error("-----------------<MBR Key End>---------------");
                    }
                }
                else
                {
                    OnStartChannelSendTimer();
                }
            }
        }
        /// <summary>
        /// Detaches, stops, disposes and nulls the replay timer; PressMbrKey checks for that null
        /// to decide whether the buffer can be dropped.
        /// </summary>
        public void OnEndMbrSendTimer()
        {
            if (SendMbrKeyTimer != null)
            {
                CommLogger.Error("Memory Timer End!!");
                SendMbrKeyTimer.Tick -= new EventHandlerWithReturnType<object, Timer.TickEventArgs, bool>(OnMbrSendTimedEvent);
                SendMbrKeyTimer.Stop();
                SendMbrKeyTimer.Dispose();
                SendMbrKeyTimer = null;
            }
        }

        bool OnMbrSendTimedEvent(object sender, Timer.TickEventArgs e)
        {
            // Teardown can null InputList while this timer runs, so a tick can find it null.
            // Returning false then stops the timer.
            if (InputList == null)
            {
                CommLogger.Error("InputList is null");
                return false;
            }

            // Each tick sends one stored key, advances the index and returns true to keep going.
            // Example with three keys: ticks one and two send keys 0 and 1; tick three sends key
            // 2, finds the index at 3 and ends the replay.
            CommLogger.Error(string.Format("Mbr Send Timer Come In !! {0}, {1} ", SendMbrKeyIndex, InputList.Count));
            if (InputList.Count != 0 && SendMbrKeyIndex < InputList.Count)
            {
                KeyMap.Instance.SendKey((string)InputList[SendMbrKeyIndex++]);
            }

            // An empty list ends on the first tick without sending anything. The timer is torn
            // down from inside its own tick, and false is returned as well.
            if (InputList.Count == 0 || SendMbrKeyIndex >= InputList.Count)
            {
                CommLogger.Error("-----------------<MBR Key End>---------------");
                OnEndMbrSendTimer();
                CheckApi.SetPadShowVconf(0);
                EventMgr.Instance.OnPlayExitEvent();
                return false;
            }
            return true;
        }
        /// <summary>
        /// Restarts the replay from the first key; an earlier replay timer is torn down first, so
        /// only one replay timer exists at a time.
        /// </summary>
        public void OnStartChannelSendTimer()
        {
            if (SendMbrKeyTimer != null)
            {
                OnEndMbrSendTimer();
            }
            SendMbrKeyIndex = 0;
            CommLogger.Error("Start Timer!");
            // SendChannelNumTime sets the gap between replayed keys and is passed unchanged, so it
            // is taken as milliseconds by Timer.
            SendMbrKeyTimer = new Timer(ResourceDef.SendChannelNumTime);
            SendMbrKeyTimer.Tick += new EventHandlerWithReturnType<object, Timer.TickEventArgs, bool>(OnMbrSendTimedEvent);
            SendMbrKeyTimer.Start();
        }

        /// <summary>
        /// Buffers MBR channel input. Digits and minus go into InputList and are echoed to the
        /// input box, backspace removes the last entry, and Done sends the buffer; any other button
        /// falls back to ProcessKeys.
        /// </summary>
        void PressMbrKey(string name)
        {
            CommLogger.Error("PressMbrKey");

            if (name == ResourceDef.BtnNum0
                || name == ResourceDef.BtnNum1
                || name == ResourceDef.BtnNum2
                || name == ResourceDef.BtnNum3
                || name == ResourceDef.BtnNum4
                || name == ResourceDef.BtnNum5
                || name == ResourceDef.BtnNum6
                || name == ResourceDef.BtnNum7
                || name == ResourceDef.BtnNum8
                || name == ResourceDef.BtnNum9
                || name == ResourceDef.BtnMinus)
            {
                // At most 9 entries are kept. In channel view a press is stored only once the
                // filter input box exists; otherwise it is dropped without logging. Each stored
                // press restarts the pad's MBR input timeout.
                if (InputList.Count < 9
                    && (KeyPadCheck.viewType != KeyPadCheck.ViewType.E_VIEW_CHANNEL
                        || CheckApi.IsFilterInputBoxCreate))
                {
                    InputList.Add(name);

                    // The box text is rebuilt from the whole list each time, e.g. 1, minus, 2
                    // shows "1-2".
                    string input_list_string = null;
                    foreach (string s in InputList)
                    {
                        input_list_string += BtnNumDictionary[s];
                    }
                    CommLogger.Error("Input Strings: " + input_list_string);
                    EventMgr.Instance.OnSetMbrInputBoxHandlerEvent(input_list_string);
                    KeyPadMgr.Instance.OnStartTimer(ResourceDef.InputSeconds, KeyPadMgr.TimerExitType.MBR_INPUT_EXIT);
                }
            }
            else if (name == ResourceDef.BtnBackSpace)
            {
                if (InputList.Count > 0)
                {
                    InputList.RemoveAt(InputList.Count - 1);
                    if (InputList.Count == 0)
                    {
                        CommLogger.Error("Remove all!!");
                        // When the last entry is removed, a single space is sent rather than an
                        // empty string.
                        EventMgr.Instance.OnSetMbrInputBoxHandlerEvent(" ");
                    }
                    else
                    {
                        string input_list_string = null;
                        foreach (string s in InputList)
                        {
                            CommLogger.Error(BtnNumDictionary[s]);
                            input_list_string += BtnNumDictionary[s];
                        }
                        CommLogger.Error("Input Strings: " + input_list_string);
                        EventMgr.Instance.OnSetMbrInputBoxHandlerEvent(input_list_string);
                    }
                }
            }
            else if (name == ResourceDef.BtnDone)
            {
                // The list is nulled after sending, so a later digit press needs OnCreate to
                // rebuild it; a running replay keeps it until OnCreate or OnDestory.
                if (InputList != null)
                {
                    OnSendMbrInputKeys();
                    // A null SendMbrKeyTimer means no replay was started, either because of a
                    // direct TV viewer send or a non-channel view, so the buffer is dropped now; a
                    // running replay still reads it.
                    if (SendMbrKeyTimer == null)
                    {
                        InputList.Clear();
                        InputList = null;
                        GC.Collect();
                    }
                }
                // Play-exit is raised here even when a replay has started, and the replay's last
                // tick raises it again.
                EventMgr.Instance.OnPlayExitEvent();
            }
            else
            {
                ProcessKeys(name);
            }
        }

        /// <summary>
        /// NotSwitchType marks a key that is not a navigation key at all. NoSwitchType marks Up,
        /// Down or SwitchColor when the current state gives it no view change.
        /// </summary>
        enum SwitchType
        {
            NotSwitchType,
            NoSwitchType,
            Number2Option,
            Channel2Option,
            Option2Number,
        };

        /// <summary>
        /// Turns SwitchKey's verdict into a view-change event. NoSwitchType and NotSwitchType match
        /// no branch, so navigation keys with no target are swallowed.
        /// </summary>
        void ProcessSwitchKey(string name)
        {
            SwitchType switchType = SwitchKey(name);

            CommLogger.Error(string.Format("ViewType: {0}, {1}, {2}", KeyPadCheck.viewType, name, switchType));
            if (switchType == SwitchType.Number2Option)
            {
                CommLogger.Error(string.Format("Current view type: {0}, name: {1}", KeyPadCheck.viewType, name));
                // PIN, SPIN, ZIP and IP pads stay on the number view even when the switch key is
                // pressed.
                if (KeyPadCheck.realPadType != ResourceDef.LayoutNumPin
                    && KeyPadCheck.realPadType != ResourceDef.LayoutNumSpin
                    && KeyPadCheck.realPadType != ResourceDef.LayoutNumZip
                    && KeyPadCheck.realPadType != ResourceDef.LayoutNumIp)
                {
                    EventMgr.Instance.OnViewChangeEvent(EventMgr.ViewChangeType.Number2Option);
                }
            }
            else if (switchType == SwitchType.Channel2Option)
            {
                CommLogger.Error(string.Format("Current view type: {0}, name: {1}", KeyPadCheck.viewType, name));
                EventMgr.Instance.OnViewChangeEvent(EventMgr.ViewChangeType.Channel2Option);
            }
            else if (switchType == SwitchType.Option2Number)
            {
                CommLogger.Error(string.Format("Current view type: {0}, name: {1}", KeyPadCheck.viewType, name));
                EventMgr.Instance.OnViewChangeEvent(EventMgr.ViewChangeType.Option2Number);
            }
        }

        /// <summary>
        /// Classifies a key by the current view. Example: in number view, Down gives Number2Option.
        /// On a non-lite build with default color mode supported, ToggleColor fails every test and
        /// returns NotSwitchType, so it reaches ProcessKeys, which raises Number2Color instead.
        /// </summary>
        SwitchType SwitchKey(string name)
        {
            if (KeyPadCheck.viewType == KeyPadCheck.ViewType.E_VIEW_NUMBER)
            {
                if (name == ResourceDef.DownKey)
                {
                    return SwitchType.Number2Option;
                }
                else if (CheckApi.IsTizenLite())
                {
                    if (name == ResourceDef.BtnSwitchColor)
                    {
                        return SwitchType.Number2Option;
                    }
                }
                else
                {
                    // Without default color mode, the toggle button opens the option view; on
                    // Tizen Lite the SwitchColor button does that instead.
                    if (name == ResourceDef.BtnToggleColor && !CheckApi.isSupportDefaultColorMode)
                    {
                        return SwitchType.Number2Option;
                    }
                }
            }
            else if (KeyPadCheck.viewType == KeyPadCheck.ViewType.E_VIEW_CHANNEL)
            {
                if (name == ResourceDef.DownKey)
                {
                    return SwitchType.Channel2Option;
                }
                else if (CheckApi.IsTizenLite())
                {
                    if (name == ResourceDef.BtnSwitchColor)
                    {
                        return SwitchType.Channel2Option;
                    }
                }
                else
                {
                    if (name == ResourceDef.BtnToggleColor && !CheckApi.isSupportDefaultColorMode)
                    {
                        return SwitchType.Channel2Option;
                    }
                }
            }
            else if (KeyPadCheck.viewType == KeyPadCheck.ViewType.E_VIEW_OPTION)
            {
                // In option view, Up returns to the number view, and so does the toggle when
                // default color mode is unsupported.
                if (name == ResourceDef.UpKey
                    || (name == ResourceDef.BtnToggleColor && !CheckApi.isSupportDefaultColorMode))
                {
                    return SwitchType.Option2Number;
                }
            }

            // Navigation keys that matched nothing above are still reported as switch keys, e.g.
            // Up in number view. OnKeyPressed therefore keeps them away from the key senders and
            // buffers.
            if (name == ResourceDef.UpKey
                || name == ResourceDef.DownKey
                || name == ResourceDef.BtnSwitchColor)
            {
                return SwitchType.NoSwitchType;
            }
            return SwitchType.NotSwitchType;
        }

        /// <summary>
        /// Top-level dispatch for every pressed button. Circle views (color, playback, secret,
        /// volume) go to ProcessCircleKeys. The MBR number layout and the zapping, teletext and EPG
        /// channel pads buffer input through PressMbrKey. Everything else goes to ProcessKeys and
        /// then the channel-banner check. On every non-circle path, switch keys go to
        /// ProcessSwitchKey instead.
        /// </summary>
        void OnKeyPressed(string name)
        {
            CommLogger.Error("OnKeyPressed: " + name + " Pressed , " + KeyPadMgr.Instance.CurKeyPadName + ", " + KeyPadCheck.realPadType + "!!");
            if ((KeyPadCheck.ViewType.E_VIEW_COLOR == KeyPadCheck.viewType
                || KeyPadCheck.ViewType.E_VIEW_PLAYBACK == KeyPadCheck.viewType
                || KeyPadCheck.ViewType.E_VIEW_SECRET == KeyPadCheck.viewType)
                || KeyPadCheck.ViewType.E_VIEW_VOLUME == KeyPadCheck.viewType)
            {
                ProcessCircleKeys(name);
            }
            else
            {
                // The MBR layout test comes first, so it takes priority over the channel-view
                // branch when both conditions hold.
                if (Mbr.IsSupported() && KeyPadMgr.Instance.CurKeyPadName == ResourceDef.LayoutMbrNumDefault)
                {
                    if (SwitchKey(name) == SwitchType.NotSwitchType)
                    {
                        PressMbrKey(name);
                    }
                    else
                    {
                        ProcessSwitchKey(name);
                    }
                }
                else if (KeyPadCheck.viewType == KeyPadCheck.ViewType.E_VIEW_CHANNEL)
                {
                    if (KeyPadCheck.realPadType == ResourceDef.LayoutTVZapping
                        || KeyPadCheck.realPadType == ResourceDef.LayoutTVTtx
                        || KeyPadCheck.realPadType == ResourceDef.LayoutTVEgp)
                    {
                        CommLogger.Error("Deal with Key: " + name);

                        if (SwitchKey(name) == SwitchType.NotSwitchType)
                        {
                            PressMbrKey(name);
                        }
                        else
                        {
                            ProcessSwitchKey(name);
                        }
                    }
                    else
                    {
                        // The button's own action runs before the banner check, so a digit is
                        // handled first and then judged as a possible tune.
                        if (SwitchKey(name) == SwitchType.NotSwitchType)
                        {
                            ProcessKeys(name);
                            ProcessChannelBaner(name);
                        }
                        else
                        {
                            ProcessSwitchKey(name);
                        }
                    }
                }
                else
                {
                    if (SwitchKey(name) == SwitchType.NotSwitchType)
                    {
                        ProcessKeys(name);
                        ProcessChannelBaner(name);
                    }
                    else
                    {
                        ProcessSwitchKey(name);
                    }
                }
            }
        }

        /// <summary>
        /// Replaces AppEntry's input list with a fresh one holding the same button names as
        /// InputList. The new list is empty when InputList is null.
        /// </summary>
        void OnLayoutRotateEvent(bool isLandScape)
        {
            CommLogger.Error("OnLayoutRotateEvent");
            if (AppEntry.Instance.InputList != null)
            {
                AppEntry.Instance.InputList.Clear();
                AppEntry.Instance.InputList = null;
            }
            AppEntry.Instance.InputList = new ArrayList();
            if (InputList != null)
            {
                foreach (string s in InputList)
                {
                    AppEntry.Instance.InputList.Add(s);
                }
            }
        }
    }

}
