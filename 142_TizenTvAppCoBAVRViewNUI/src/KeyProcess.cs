/*
 * Routes every key press from the pad views to one of several handlers: a downloadable-layout
 * path, a circle-pad path for color, playback, secret and volume views, view-switch transitions,
 * channel-number entry, or per-button XML attributes that send, launch, hide or exit. OnCreate
 * subscribes OnKeyPressed to EventMgr and builds the button-to-digit map, and OnDestory undoes
 * both and stops the banner timer, so the two calls bracket use of the singleton. Handlers read
 * shared static state such as ViewTypes.viewType and ViewTypes.realPadType and restart the shared
 * ExitTimer. A private banner timer and two flags track whether a digit press started a channel
 * tune that still needs an Enter key.
 */
extern alias TizenSystem;
using System;
using System.Collections.Generic;
using System.Text;
using TizenSystem::Tizen.System;
using Tizen.TV.System.Mbr;
using Tizen.NUI;

namespace Tizen.Tv.App.CoBA.VRView.NUI
{
    /// <summary>
    /// Singleton reached through Instance, since the constructor is private. It holds one
    /// LaunchProcess per launch kind, the digit map, and banner-tune state, and all of these
    /// persist across key presses until OnDestory.
    /// </summary>
    internal class KeyProcess
    {

        //static member
        private static KeyProcess instance;


        //other member

        private Dictionary<string, string> BtnNumDictionary = null;

        /// <summary>
        /// Result of SwitchKey. NotSwitchType (zero) means the key is not a navigation key and goes
        /// to normal processing. NoSwitchType means an Up, Down or switch-color key with no
        /// transition in the current view; ProcessSwitchKey receives it and does nothing. The other
        /// values name the view transition to request.
        /// </summary>
        private enum SwitchType
        {
            NotSwitchType = 0,
            NoSwitchType,
            Number2Option,
            Channel2Option,
            Option2Number,
            Num2Setting,
            Option2Setting,
            Option2Color,
        }

        /// <summary>
        /// //for Banner Timer!!
        /// </summary>
        private Timer exitTimer = null;
        /// <summary>
        /// Next channel changing
        /// </summary>
        private bool  m_bNeedToFinishTune = false;
        /// <summary>
        ///  Banner will apprear by press 0 ~ 9 key!!
        /// </summary>
        private bool m_bCheckAfterPressNumber = false;


        ////////////////// Private///////////////////////////

        private KeyProcess()
        {
            CommLogger.Error("<< KeyProcess >>");
        }

        /// <summary>
        /// The finalizer only logs. The banner timer is released through OnDestory or OnEndTimer,
        /// not here.
        /// </summary>
        ~KeyProcess()
        {
            CommLogger.Error("<< ~KeyProcess >>");
        }

        /// <summary>
        /// Dictionary.Add throws ArgumentException on a repeated key, so each ResourceDef button
        /// name passed here must be distinct.
        /// </summary>
        private void MapBtnNumber(string btn, string num)
        {
            BtnNumDictionary.Add(btn, num);
        }

        /// <summary>
        /// Subscribes the key handler, starts ChannelInput, then rebuilds the digit map with eleven
        /// entries: the ten digits plus minus. Each call adds one more subscription to
        /// KeyPressedEvent, so calls are meant to pair one-to-one with OnDestory.
        /// </summary>
        public virtual void OnCreate()
        {
            CommLogger.Error("------<< OnCreate >>------");
            EventMgr.Instance.KeyPressedEvent += OnKeyPressed;

            ChannelInput.Instance.OnCreate();

            // Drops any map left by an earlier OnCreate. Repeated creation then starts from the
            // same eleven entries instead of failing on duplicate Add calls.
            if (BtnNumDictionary != null)
            {
                BtnNumDictionary.Clear();
                BtnNumDictionary = null;
            }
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
        /// Reverses OnCreate: unsubscribes the key handler, stops ChannelInput, discards the digit
        /// map and ends the banner timer. The shared ExitTimer is left as it is.
        /// </summary>
        public virtual void OnDestory()
        {
            CommLogger.Error("OnDestory");

            EventMgr.Instance.KeyPressedEvent -= OnKeyPressed;

            ChannelInput.Instance.OnDestory();
            if (BtnNumDictionary != null)
            {
                BtnNumDictionary.Clear();
                BtnNumDictionary = null;
            }

            // Stops and disposes a banner timer that may still be counting toward sending Enter.
            OnEndTimer();
        }

        #region Process Other View Launch
        /// <summary>
        /// One LaunchProcess per launch kind. Each is created lazily the first time its button is
        /// handled and then reused for later presses.
        /// </summary>
        private LaunchProcess popupProcess = null;

        private LaunchProcess selfProcess = null;

        private LaunchProcess ciMenueProcess = null;

        private LaunchProcess sigInfoProcess = null;

        private LaunchProcess timeShiftProcess = null;

        private LaunchProcess recordingsProcess = null;

        private LaunchProcess egpProcess = null;

        private LaunchProcess schmgrProcess = null;

        private LaunchProcess tvKeyProcess = null;

        /// <summary>
        /// Pad type recorded after ProcessLaunchSelf handles one of its buttons; the option button
        /// in playback view relaunches this pad. It stays null until the first such press.
        /// </summary>
        private string preKeyPad = null;

        private LaunchProcess stopProcess = null;

        /// <summary>
        /// Relaunches this app with another pad. Toggle-color from the number view opens the color
        /// pad. Secure from the number or channel view opens the secret pad and passes the current
        /// pad type. Option from playback view reopens preKeyPad. ProcessLaunch calls this for
        /// every launch button, so any other name logs an error and returns without touching
        /// preKeyPad.
        /// </summary>
        private void ProcessLaunchSelf(string name)
        {
            if (name == ResourceDef.BtnToggleColor)
            {
                CommLogger.Debug("Process "+name);
                if (ViewTypes.viewType == ViewTypes.ViewType.E_VIEW_NUMBER)
                {
                    if (selfProcess == null)
                    {
                        selfProcess = new LaunchProcess();
                    }
                    CommLogger.Debug(string.Format("ProcessLaunchSelf: {0} : {1}", name, ViewTypes.viewType));
                    selfProcess.LaunchSelf("color",null, null, null, null,"color_key");
                }
            }
            else if (name == ResourceDef.BtnSecure)
            {
                CommLogger.Debug("Process "+ name);
                if (ViewTypes.viewType == ViewTypes.ViewType.E_VIEW_NUMBER || ViewTypes.viewType == ViewTypes.ViewType.E_VIEW_CHANNEL)
                {
                    if (selfProcess == null)
                    {
                        selfProcess = new LaunchProcess();
                    }
                    CommLogger.Debug(string.Format("ProcessLaunchSelf: {0} : {1} CurKeyPadName {2}", name, ViewTypes.viewType, ViewTypes.realPadType));
                    CommLogger.Debug("Process " + name);
                    selfProcess.LaunchSelf("secret", null, null, null, ViewTypes.realPadType,"more_key");
                }
            }
            else if (name == ResourceDef.BtnOption)
            {
                if (ViewTypes.viewType == ViewTypes.ViewType.E_VIEW_PLAYBACK)
                {
                    if (selfProcess == null)
                    {
                        selfProcess = new LaunchProcess();
                    }
                    CommLogger.Debug(string.Format("ProcessLaunchSelf: {0} : {1}", name, ViewTypes.viewType));
                    CommLogger.Debug("Process "+ name);
                    // Passes the pad recorded by an earlier press. For example, if secure was
                    // pressed while realPadType was NUM_DEFAULT, preKeyPad is NUM_DEFAULT here. It
                    // can still be null if nothing was recorded yet.
                    selfProcess.LaunchSelf(preKeyPad, null,null, null, "color","more_key");
                }
            }else
            {
                CommLogger.Error(string.Format("View type is {0}, Current not support this button {1} now!!", ViewTypes.viewType, name));
                return;
            }
            // Runs for all three recognized buttons even when the view check failed, so preKeyPad
            // follows the pad type current at the last recognized press. The option branch
            // overwrites the pad it just relaunched with the current one.
            preKeyPad = ViewTypes.realPadType;
        }


        /// <summary>
        /// Opens recordings only from the option view; any other view ignores the button.
        /// </summary>
        private void ProcesLaunchRecordings(string name)
        {
            if (name == ResourceDef.BtnRecordings)
            {
                if (ViewTypes.viewType == ViewTypes.ViewType.E_VIEW_OPTION)
                {
                    if (recordingsProcess == null)
                    {
                        recordingsProcess = new LaunchProcess();
                    }
                    CommLogger.Debug(string.Format("ProcesLaunchRecordings: {0} {1}",name,ViewTypes.viewType));
                    recordingsProcess.LaunchRecordings();
                }
            }
        }

        /// <summary>
        /// Both EPG buttons share one launcher and differ only in the function name passed. Nothing
        /// happens outside the option view.
        /// </summary>
        private void ProcessLaunchEgp(string name)
        {
            if (name == ResourceDef.BtnAntennaType ||
                name == ResourceDef.BtnChannelFilter)
            {
                if (ViewTypes.viewType == ViewTypes.ViewType.E_VIEW_OPTION)
                {
                    if (egpProcess == null)
                    {
                        egpProcess = new LaunchProcess();
                    }

                    if (name == ResourceDef.BtnChannelFilter)
                    {
                        CommLogger.Debug(string.Format("ProcessLaunchEgp: {0} {1}", name, ViewTypes.viewType));
                        egpProcess.LaunchEPGFunction("channel_filter");
                    }
                    else if (name == ResourceDef.BtnAntennaType)
                    {
                        CommLogger.Debug(string.Format("ProcessLaunchEgp: {0} {1}", name, ViewTypes.viewType));
                        egpProcess.LaunchEPGFunction("antenna_type");
                    }
                }
            }
        }

        /// <summary>
        /// Schedule manager launch, also limited to the option view.
        /// </summary>
        private void ProcessLaunchSchm(string name)
        {
            if (name == ResourceDef.BtnSchedultManger)
            {
                if (ViewTypes.viewType == ViewTypes.ViewType.E_VIEW_OPTION)
                {
                    if (schmgrProcess == null)
                    {
                        schmgrProcess = new LaunchProcess();
                    }
                    CommLogger.Debug(string.Format("ProcesLaunchRecordings: {0} {1}", name, ViewTypes.viewType));
                    schmgrProcess.LaunchSchm();
                }
            }
        }

        /// <summary>
        /// Unlike the option-view launchers, time shift launches from any view.
        /// </summary>
        private void ProcessLaunchTimeShift(string name)
        {
            if (name == ResourceDef.BtnTimeShift)
            {
                if (timeShiftProcess == null)
                {
                    timeShiftProcess = new LaunchProcess();
                }
                CommLogger.Debug(string.Format("ProcessLaunchTimeShift: {0} {1}",name,ViewTypes.viewType));
                timeShiftProcess.LaunchTimeShift();
            }
        }

        /// <summary>
        /// Two TV key buttons share one launcher and have no view check. The antenna-type button
        /// and the home button each call their own launcher method.
        /// </summary>
        private void ProcessLaunchTVKey(string name)
        {
            if (name == ResourceDef.BtnTVKeyAntennaType)
            {
                if (tvKeyProcess == null)
                {
                    tvKeyProcess = new LaunchProcess();
                }
                CommLogger.Info(string.Format("ProcesLaunchRecordings: {0} {1}", name, ViewTypes.viewType));
                tvKeyProcess.LaunchTVAntennaTypeKey();
            }
            else if (name == ResourceDef.BtnTVKeyHome)
            {
                if (tvKeyProcess == null)
                {
                    tvKeyProcess = new LaunchProcess();
                }
                CommLogger.Info(string.Format("ProcesLaunchRecordings: {0} {1}", name, ViewTypes.viewType));
                tvKeyProcess.LaunchTVKeyApp();
            }
        }

        /// <summary>
        /// CI menu launch, limited to the option view.
        /// </summary>
        private void ProcessLaunchCIMenu(string name)
        {
            if (name == ResourceDef.BtnCIMenue)
            {
                if (ViewTypes.viewType == ViewTypes.ViewType.E_VIEW_OPTION)
                {
                    if (ciMenueProcess == null)
                    {
                        ciMenueProcess = new LaunchProcess();
                    }
                    CommLogger.Debug(string.Format("ProcessLaunchCIMenu: {0} {1}",name,ViewTypes.viewType));
                    ciMenueProcess.LaunchCIMenu();
                }
            }
        }

        /// <summary>
        /// Signal information launch, limited to the option view.
        /// </summary>
        private void ProcesLaunchSignalInfo(string name)
        {
            if (name == ResourceDef.BtnSignalInfo)
            {
                if (ViewTypes.viewType == ViewTypes.ViewType.E_VIEW_OPTION)
                {
                    if (sigInfoProcess == null)
                    {
                        sigInfoProcess = new LaunchProcess();
                    }
                    CommLogger.Debug(string.Format("ProcesLaunchSignalInfo: {0} {1}",name,ViewTypes.viewType));
                    sigInfoProcess.LaunchSignalInfo();
                }
            }
        }

        /// <summary>
        /// Offers the name to every launcher. Each one ignores names other than its own button
        /// constant, so only the matching launcher acts. ProcessLaunchSelf is the only one that
        /// logs an error for names it does not own.
        /// </summary>
        private void ProcessLaunch(string name)
        {
            ProcessLaunchSelf(name);
            ProcessLaunchEgp(name);
            ProcessLaunchCIMenu(name);
            ProcesLaunchSignalInfo(name);
            ProcessLaunchTimeShift(name);
            ProcesLaunchRecordings(name);
            ProcessLaunchTVKey(name);
            ProcessLaunchSchm(name);
            processLaunchPvrStop(name);
        }

        /// <summary>
        /// The stop button starts the PVR stop launch from any view.
        /// </summary>
        private void processLaunchPvrStop(string name)
        {
            if(name == ResourceDef.BtnStop)
            {
                if (stopProcess == null)
                {
                    stopProcess = new LaunchProcess();
                }
                stopProcess.LaunchPvrStop();
            }
        }

        /// <summary>
        /// Lazily creates its own launcher and shows the unavailable popup. It takes no button
        /// name.
        /// </summary>
        private void ProcessLaunchSysPopup()
        {
            if (popupProcess == null)
            {
                popupProcess = new LaunchProcess();
            }
            popupProcess.LaunchUnavailablePopup();
        }

        #endregion

        #region Send Key To System
        /// <summary>
        /// Restarts the shared ExitTimer and forwards the key to the system through KeyMap; a null
        /// name does nothing. Ordinary views get the short KeyPressSeconds timeout. Playback,
        /// color, secret and volume views first start a voice guide and get ExitSeconds instead.
        /// Volume has no guide of its own and takes the playback guide branch.
        /// </summary>
        private void ProcessSendKey(string name)
        {
            CommLogger.Debug("ProcessSendKey " + name);
            if (name != null)
            {
                if (ViewTypes.viewType != ViewTypes.ViewType.E_VIEW_PLAYBACK && 
                    ViewTypes.viewType != ViewTypes.ViewType.E_VIEW_COLOR &&
                    ViewTypes.viewType != ViewTypes.ViewType.E_VIEW_SECRET &&
                    ViewTypes.viewType != ViewTypes.ViewType.E_VIEW_VOLUME)
                {
                    ExitTimer.Instance.OnStartTimer(ResourceDef.KeyPressSeconds, ExitTimer.TimerExitType.NORMAL_EXIT);
                }
                else
                {
                    if (ViewTypes.viewType == ViewTypes.ViewType.E_VIEW_SECRET)
                    {
                        TTSHelper.Instance.PlaySecretVoiceGuide(name);
                    }
                    else if (ViewTypes.viewType == ViewTypes.ViewType.E_VIEW_COLOR)
                    {
                        TTSHelper.Instance.PlayColorVoiceGuide(name);
                    }
                    else
                    {
                        TTSHelper.Instance.PlayPlayBackVoiceGuide(name);
                    }
                    ExitTimer.Instance.OnStartTimer(ResourceDef.ExitSeconds, ExitTimer.TimerExitType.NORMAL_EXIT);
                }

                CommLogger.Debug("--- Send Key: " + name + " ---");
                KeyMap.Instance.SendKey(name);
            }
        }

        #endregion

        #region Process Other Info
        /// <summary>
        /// Ignores the name and only asks listeners to refresh the number layout.
        /// </summary>
        private void ProcessAction(string name)

        {
            EventMgr.Instance.OnNumLayoutUpdateEvent(); 

        }

        #endregion

        #region Process Input Keys

        /// <summary>
        /// In circle-pad views, the secret view sends every key directly and skips the XML
        /// attribute lookup. Color, playback and volume go through ProcessKeyByAttr.
        /// </summary>
        private void ProcessCircleKeys(string name)
        {
            CommLogger.Debug(string.Format("Process Key : {0} {1}", name, ViewTypes.viewType));
            if (ViewTypes.viewType == ViewTypes.ViewType.E_VIEW_SECRET)
            {
                ProcessSendKey(name);
            }
            else
            {
                ProcessKeyByAttr(name);
            }
        }

        /// <summary>
        /// Decides whether Done also sends Enter to the system. With no pad type, Enter is always
        /// sent. On NUM_PIN it is never sent. Every other pad sends Enter unless
        /// EntryParameters.skipdone equals SKIP_DONE. The number-view branch also clears
        /// m_bNeedToFinishTune, so a running banner timer will not send a second Enter when it
        /// fires.
        /// </summary>
        private void ProcessDoneKey()
        {
            CommLogger.Error(string.Format("Process Done Key! {0}, {1}, {2}", ViewTypes.realPadType, m_bNeedToFinishTune, EntryParameters.skipdone));

            // A null pad type sends Enter without consulting skipdone.
            if (ViewTypes.realPadType == null)
            {
                //key done
                KeyMap.Instance.SendKey(ResourceDef.BtnEnter);
            }
            else if(ViewTypes.realPadType == "NUM_PIN")
            {
                //Do Nothing;
            }
            else if (ViewTypes.viewType == ViewTypes.ViewType.E_VIEW_NUMBER
                && (ViewTypes.realPadType == "NUM_DEFAULT" ||
                    ViewTypes.realPadType == "TV_ZAPPING" ||
                    ViewTypes.realPadType == "TV_TTX" ||
                    ViewTypes.realPadType == "TV_EPG" ||
                    ViewTypes.realPadType == "NUM_WEB"))
            {

                // Both arms below follow the same skipdone rule. The only difference is that a
                // pending tune flag is consumed first.
                if (m_bNeedToFinishTune)
                {
                    //A banner is shown now!!
                    CommLogger.Debug("Need to generate OK event before closing Number Pad");
                    m_bNeedToFinishTune = false;
                    if(EntryParameters.skipdone == ResourceDef.SKIP_DONE)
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
                    if(EntryParameters.skipdone == ResourceDef.SKIP_DONE)
                    {
                        CommLogger.Debug("full mode : Do Nothing");
                    }
                    else
                    {
                        KeyMap.Instance.SendKey(ResourceDef.BtnEnter);
                    }
                }
            }
            else if (ViewTypes.realPadType == "NUM_ZIP"
             || ViewTypes.realPadType == "NUM_IP")
            {
                // ZIP and IP pads are matched in any view type and follow the same skipdone rule.
                if (EntryParameters.skipdone == ResourceDef.SKIP_DONE)
                {
                    CommLogger.Debug("SkipDone is True : Do Nothing");
                }
                else
                {
                    KeyMap.Instance.SendKey(ResourceDef.BtnEnter);
                    CommLogger.Debug("ZIP and IP mode : Don't skip Done key by user's request.");
                }
            }
            else
            {
                //For other pad!!
                CommLogger.Debug("other mode : Send OK key event!!");

                // Also reached by the listed number pads when the view is not the number view, for
                // example NUM_DEFAULT in the channel view. The outcome is the same skipdone rule.
                if (EntryParameters.skipdone == ResourceDef.SKIP_DONE)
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
        /// Handles the check attribute. The action button refreshes the layout. Done and check-done
        /// record which key ended the pad, clear the pad-show vconf value, raise the done exit
        /// event, and then decide about Enter. Other names do nothing.
        /// </summary>
        private void ProcessKeyCheckAttr(string name)
        {
            if (name == ResourceDef.BtnAction)
            {
                ProcessAction(name);
            }
            else if (name == ResourceDef.BtnDone || name == ResourceDef.BtnCheckDone)
            {
                CheckApi.ExitByKeys = name;

                // The pad-show value is kept only for a PIN pad opened by the app id compared
                // here. In every other case it is cleared to 0.
                if (!((CheckApi.CurrentFullAppId == "org.tizen.browser") && (ViewTypes.realPadType == ResourceDef.LayoutNumPin)))
                {
                    CheckApi.SetPadShowVconf(0);
                }
                // The exit event is raised before ProcessDoneKey, so Enter, when sent, follows it.
                EventMgr.Instance.OnPlayExitEvent(ResourceDef.EXIT_REASON_DONE_BTN);
                ProcessDoneKey();
            }
        }

        /// <summary>
        /// One-shot handler registered by the send_exit and send_hide paths in color, secret and
        /// playback views. When speech finishes it raises the exit event and unsubscribes itself,
        /// so the next such key must register it again.
        /// </summary>
        public void OnTtsReadComplete()
        {
            CommLogger.Error("Tts reading complete, Play exit!!");
            EventMgr.Instance.OnPlayExitEvent(ResourceDef.EXIT_REASON_ETC);
            EventMgr.Instance.TtsReadCompleteEvent -= OnTtsReadComplete;
        }

        /// <summary>
        /// Looks up the button's XML element and acts on its Attr string. A missing name makes the
        /// dictionary throw KeyNotFoundException, which is caught and logged and leaves element
        /// null. The null-conditional switch then lands in default and logs the attribute error, so
        /// an unknown key does nothing else.
        /// </summary>
        private void ProcessKeyByAttr(string name)
        {
            CommLogger.Error("ProcessKeyByAttr: " + name);
            XmlParse.CXmlElment element = null; 
            
            try
            {
                element = XmlParse.Instance.ElmentDictionary[name];
                CommLogger.Error("Process Key : " + element.Name + " - " + element.Attr);
            }
            catch(Exception e)
            {
                CommLogger.Error(e.Message);
            }

            switch (element?.Attr)
            {
                case "check":
                    {
                        //done and check button
                        ProcessKeyCheckAttr(name);
                    }
                    break;
                case "exit":
                    {
                        EventMgr.Instance.OnPlayExitEvent(ResourceDef.EXIT_REASON_ETC);
                        CheckApi.SetPadShowVconf(0);
                    }
                    break;
                case "launch"://Launch
                    {
                        ProcessLaunch(name);
                    }
                    break;
                case "launch_exit"://Launch and exit
                    {
                        ProcessLaunch(name);
                        EventMgr.Instance.OnPlayExitEvent(ResourceDef.EXIT_REASON_ETC);
                        CheckApi.SetPadShowVconf(0);
                    }
                    break;
                case "send"://send key only
                    {
                        ProcessSendKey(name);
                    }
                    break;
                // In color, secret and playback views, the exit is deferred to OnTtsReadComplete.
                // It is registered before sending so the voice guide started by ProcessSendKey can
                // trigger it. Secret and playback never exit here. The option view always exits at
                // once. Other views exit at once only when TTS is off or skipped. For example, a
                // color key with TTS on and not skipped is sent and spoken, and the pad exits when
                // reading completes.
                case "send_exit"://send and exit
                    {
                        if ((ViewTypes.viewType == ViewTypes.ViewType.E_VIEW_COLOR) ||
                            (ViewTypes.viewType == ViewTypes.ViewType.E_VIEW_SECRET) ||
                            (ViewTypes.viewType == ViewTypes.ViewType.E_VIEW_PLAYBACK))
                        {
                            EventMgr.Instance.TtsReadCompleteEvent += OnTtsReadComplete;
                        }

                        ProcessSendKey(name);

                        if (ViewTypes.viewType != ViewTypes.ViewType.E_VIEW_SECRET &&
                           ViewTypes.viewType != ViewTypes.ViewType.E_VIEW_PLAYBACK)
                        {
                            if(ViewTypes.viewType == ViewTypes.ViewType.E_VIEW_OPTION)
                            {
                                EventMgr.Instance.OnPlayExitEvent(name);
                                CheckApi.SetPadShowVconf(0);
                            }
                            else
                            {
                                if (!EnviromentCheck.IsTtsOn() || TTSHelper.Instance.TTSSkip == ResourceDef.SKIP_TTS)
                                {
                                    EventMgr.Instance.OnPlayExitEvent(name);
                                    CheckApi.SetPadShowVconf(0);
                                }
                            }
                        }
                    }
                    break;
                // Uses the same registration as send_exit, but every view other than secret and
                // playback exits immediately, with no TTS check, passing the button name as the
                // exit reason.
                case "send_hide":
                    {
                        if ((ViewTypes.viewType == ViewTypes.ViewType.E_VIEW_COLOR) ||
                            (ViewTypes.viewType == ViewTypes.ViewType.E_VIEW_SECRET) ||
                            (ViewTypes.viewType == ViewTypes.ViewType.E_VIEW_PLAYBACK))
                        {
                            EventMgr.Instance.TtsReadCompleteEvent += OnTtsReadComplete;
                        }

                        ProcessSendKey(name);
                        if (ViewTypes.viewType != ViewTypes.ViewType.E_VIEW_SECRET &&
                           ViewTypes.viewType != ViewTypes.ViewType.E_VIEW_PLAYBACK)
                        {
                            EventMgr.Instance.OnPlayExitEvent(name);
                            CheckApi.SetPadShowVconf(0);
                        }
                    }
                    break;
                // Sends nothing and passes the button name as the exit reason instead of
                // EXIT_REASON_ETC.
                case "hide":
                    {
                        EventMgr.Instance.OnPlayExitEvent(name);
                        CheckApi.SetPadShowVconf(0);
                    }
                    break;
                default:
                    {
                        CommLogger.Error("Error Attr , Please Check your xml files!!");
                    }
                    break;
            }
        }

        /// <summary>
        /// When default color mode is supported, toggle-color switches views directly: channel to
        /// color, number or option to color, and color back to number via Option2Number. Without
        /// that support, or in other views, nothing happens here. Any other button goes to the XML
        /// attribute handling.
        /// </summary>
        private void ProcessKeys(string name)
        {
            if (name == ResourceDef.BtnToggleColor)
            {
                CommLogger.Error(string.Format("------------ {0}, {1}",ViewTypes.viewType, name));
                if (ViewTypes.viewType == ViewTypes.ViewType.E_VIEW_CHANNEL)
                {
                    if (CheckApi.isSupportDefaultColorMode)
                    {
                        EventMgr.Instance.OnViewChangeEvent(EventMgr.ViewChangeType.Channel2Color, name);
                    }
                }
                else if (ViewTypes.viewType == ViewTypes.ViewType.E_VIEW_NUMBER ||
                           ViewTypes.viewType == ViewTypes.ViewType.E_VIEW_OPTION)
                {
                    if (CheckApi.isSupportDefaultColorMode)
                    {
                        EventMgr.Instance.OnViewChangeEvent(EventMgr.ViewChangeType.Number2Color, name);
                    }
                }
                else if (ViewTypes.viewType == ViewTypes.ViewType.E_VIEW_COLOR)
                {
                    if(CheckApi.isSupportDefaultColorMode)
                    {
                        EventMgr.Instance.OnViewChangeEvent(EventMgr.ViewChangeType.Option2Number, name);
                    }
                }
            }
            else
            {
                ProcessKeyByAttr(name);
            }
        }

        /// <summary>
        /// If you press [Channel UP / Channel Down / Browser / 0 ~ 9 / TT], then banner will be shown
        /// </summary>
        /// <param name="node"></param>
        /// <param name="userData"></param>
        private void BannerViewChangeCB(IntPtr node, IntPtr userData)
        {
            // Vconf change callback, registered by ProcessChannelBaner when a digit was pressed
            // before the channel banner showed. If the banner is now the channel banner and the
            // digit flag is set, it clears the flag, marks a tune as pending and starts the banner
            // timer.
            CommLogger.Debug("GET Info BannerView change CB");

            string banner = null;

            // Read again here because the value has changed since ProcessChannelBaner checked it.
            banner = Tizen.TV.System.Vconf.GetString("memory/tv-viewer/visible_banners");
            if (banner != null)
            {
                if (banner == "channel" && m_bCheckAfterPressNumber)
                {
                    m_bCheckAfterPressNumber = false;
                    CommLogger.Debug("This key is using for Channel Tune!");
                    m_bNeedToFinishTune = true;
                    OnStartTimer(ResourceDef.KeyPressSeconds);
                }
            }
            // Unregisters itself after the first change of any value. If that value was not the
            // channel banner, m_bCheckAfterPressNumber stays set until a later registration sees
            // it.
            Tizen.TV.System.Vconf.IgnoreKeyChanged("memory/tv-viewer/visible_banners", BannerViewChangeCB);
        }

        /// <summary>
        /// Banner Timer event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// <returns></returns>
        public bool OnBanerExitTimedEvent(object sender, Timer.TickEventArgs e)
        {
            // Tick handler for the banner timer. It tears the timer down, sends the Enter that
            // completes a pending tune, then raises the timeout exit event. The null check ignores
            // a tick that arrives after OnEndTimer. Returning false tells the NUI timer not to
            // repeat.
            if (exitTimer != null)
            {
                OnEndTimer();

                if (m_bNeedToFinishTune)
                {
                    m_bNeedToFinishTune = false;
                    // Sends Enter only when a digit press marked a tune as pending and the Done
                    // key has not already consumed the flag.
                    KeyMap.Instance.SendKey(ResourceDef.BtnEnter);
                }

                EventMgr.Instance.OnPlayExitEvent("timeout_3s");
            }

            return false;
        }

        /// <summary>
        /// Dispose Banner Timer,Set value = null
        /// </summary>
        public void OnEndTimer()
        {
            // Does nothing when no timer exists, so OnDestory, OnStartTimer and the tick handler
            // can all call it. The handler is detached before Stop and Dispose.
            if (exitTimer != null)
            {
                CommLogger.Debug("Dispose Last Banner Exit 3 Seconds Timer!!");
                exitTimer.Tick -= OnBanerExitTimedEvent;
                exitTimer.Stop();
                exitTimer.Dispose();
                exitTimer = null;
            }
        }

        /// <summary>
        /// Hands the exit decision to the banner timer. It stops the shared ExitTimer and discards
        /// any earlier banner timer so only one runs, then starts a fresh one. The interval is in
        /// milliseconds, so 3 seconds gives 3000. second * 1000 is uint arithmetic, so second must
        /// stay at or below 4294967.
        /// </summary>
        private void OnStartTimer(uint second)
        {
            ExitTimer.Instance.OnEndTimer();

            OnEndTimer();
            CommLogger.Debug(string.Format("Start Banner Exit Timer {0} s!", second));
            exitTimer = new Timer(second * 1000);
            exitTimer.Tick += OnBanerExitTimedEvent;
            exitTimer.Start();
        }

        /// <summary>
        /// Press 0,1,2,3,4,5,6,7,8,9 key 
        /// </summary>
        /// <param name="name"></param>
        private void ProcessChannelBaner(string name)
        {
            // Only the ten digit keys count; minus does not start the tune check. A PIN pad skips
            // the check. If the channel banner is already visible, the digit is tuning a channel,
            // so a tune is marked pending and the banner timer starts. Otherwise, including when
            // the vconf value is null, the press is flagged and BannerViewChangeCB waits for the
            // banner.
            bool checkChannelKey = (name == ResourceDef.BtnNum0) ||
                                    (name == ResourceDef.BtnNum1) ||
                                    (name == ResourceDef.BtnNum2) ||
                                    (name == ResourceDef.BtnNum3) ||
                                    (name == ResourceDef.BtnNum4) ||
                                    (name == ResourceDef.BtnNum5) ||
                                    (name == ResourceDef.BtnNum6) ||
                                    (name == ResourceDef.BtnNum7) ||
                                    (name == ResourceDef.BtnNum8) ||
                                    (name == ResourceDef.BtnNum9);
            if (checkChannelKey)
            {
                string banner=null;

                banner = Tizen.TV.System.Vconf.GetString("memory/tv-viewer/visible_banners");

                if (ViewTypes.realPadType == "NUM_PIN")
                {
                    CommLogger.Debug("pin code input, do not check channel change!");
                }
                else if (banner != null)
                {
                    if (banner == "channel")
                    {
                        CommLogger.Debug("This key is using for Channel Tune!");
                        m_bNeedToFinishTune = true;
                        OnStartTimer(ResourceDef.KeyPressSeconds);
                    }
                    else
                    {
                        m_bCheckAfterPressNumber = true;

                        // A nonzero return means registration failed. It is only logged, and
                        // m_bCheckAfterPressNumber stays true.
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
        #endregion

        #region MBR INPUT

        /// <summary>
        ///  Put channel number to 
        /// </summary>
        /// <param name="name"></param>
        private void PressMbrKey(string name)
        {
            // Builds the channel number typed on the MBR pad in ChannelInput.InputList and mirrors
            // it into the input box through EventMgr. Digits and minus append, backspace removes
            // the last entry, done submits, and any other key falls back to ProcessKeys. A null
            // InputList makes every key a logged no-op.
            CommLogger.Error("PressMbrKey");
            if (ChannelInput.Instance.InputList == null)
            {
                CommLogger.Error("InputList is null");
            }
            else
            {
                if ((name == ResourceDef.BtnNum0) ||
                    (name == ResourceDef.BtnNum1) ||
                    (name == ResourceDef.BtnNum2) ||
                    (name == ResourceDef.BtnNum3) ||
                    (name == ResourceDef.BtnNum4) ||
                    (name == ResourceDef.BtnNum5) ||
                    (name == ResourceDef.BtnNum6) ||
                    (name == ResourceDef.BtnNum7) ||
                    (name == ResourceDef.BtnNum8) ||
                    (name == ResourceDef.BtnNum9) ||
                    (name == ResourceDef.BtnMinus))
                {
                    // Caps the input at nine entries. A tenth key is ignored and does not restart
                    // the timer.
                    if (ChannelInput.Instance.InputList.Count >= 9)
                    {
                        return;
                    }

                    // In the channel view, keys are accepted only once the filter input box
                    // exists.
                    if (ViewTypes.viewType == ViewTypes.ViewType.E_VIEW_CHANNEL && CheckApi.IsFilterInputBoxCreate == false)
                    {
                        return;
                    }

                    //Add to Input list
                    ChannelInput.Instance.InputList.Add(name);

                    // Rebuilds the whole string each time by mapping each stored button name
                    // through the digit map. Starting from null works because string concatenation
                    // treats null as empty. For example, [BtnNum1, BtnMinus, BtnNum2] becomes 1-2.
                    string num = null;
                    foreach (string s in ChannelInput.Instance.InputList)
                    {
                        num += BtnNumDictionary[s];
                    }
                    CommLogger.Error("Input Strings: " + num);

                    EventMgr.Instance.OnSetMbrInputBoxHandlerEvent(num);

                    // Each accepted key restarts the input timeout with the MBR input exit type.
                    ExitTimer.Instance.OnStartTimer(ResourceDef.InputSeconds, ExitTimer.TimerExitType.MBR_INPUT_EXIT);
                }
                else if (name == ResourceDef.BtnBackSpace)
                {
                    if (ChannelInput.Instance.InputList.Count > 0)
                    {
                        ChannelInput.Instance.InputList.RemoveAt(ChannelInput.Instance.InputList.Count - 1);
                        // Backspace restarts the timeout only in the number view with channel
                        // input active. Elsewhere the running timer keeps counting.
                        if((ViewTypes.viewType == ViewTypes.ViewType.E_VIEW_NUMBER && CheckApi.IsChannelInput))
                        {
                            ExitTimer.Instance.OnStartTimer(ResourceDef.InputSeconds, ExitTimer.TimerExitType.MBR_INPUT_EXIT);
                        }

                        if (ChannelInput.Instance.InputList.Count == 0)
                        {
                            //Do not need to show!!
                            CommLogger.Error("Remove all!!");
                            // An emptied list publishes a single space to the input box.
                            EventMgr.Instance.OnSetMbrInputBoxHandlerEvent(" ");
                        }
                        else
                        {
                            string num = null;
                            foreach (string s in ChannelInput.Instance.InputList)
                            {
                                CommLogger.Error(BtnNumDictionary[s]);
                                num += BtnNumDictionary[s];
                            }

                            CommLogger.Error("Input Strings: " + num);

                            EventMgr.Instance.OnSetMbrInputBoxHandlerEvent(num);
                        }
                    }
                }
                else if (name == ResourceDef.BtnDone)
                {
                    // SendInputAfterDone decides whether the typed input is taken. On true, the
                    // input timeout is stopped and no exit is raised here. On false, the pad-show
                    // value is cleared and the done exit event is raised.
                    if (ChannelInput.Instance.SendInputAfterDone(name))
                    {
                        ExitTimer.Instance.OnEndTimer();
                    }
                    else
                    {
                        CheckApi.SetPadShowVconf(0);
                        EventMgr.Instance.OnPlayExitEvent(ResourceDef.EXIT_REASON_DONE_BTN);
                    }
                }
                else
                {
                    ProcessKeys(name);
                }
            }
        }
        #endregion

        #region Switch Key View
        /// <summary>
        /// Acts on SwitchKey's result. Each handled type stores the key in the switchkey.name
        /// preference and raises OnViewChangeEvent. Number2Option, Num2Setting and Option2Number
        /// also raise OnSwitchEvent on non-Lite products once the app is past INIT, but only for
        /// the matching arrow key. NotSwitchType and NoSwitchType match no branch and do nothing.
        /// </summary>
        private void ProcessSwitchKey(string name)
        {
            SwitchType type = SwitchKey(name);
            CommLogger.Error(string.Format("ViewType: {0}, {1}, {2}", ViewTypes.viewType, name, type));

            if (type == SwitchType.Number2Option)
            {
                CommLogger.Error(string.Format("Current view type: {0}, name: {1}", ViewTypes.viewType, name));


                // Proceeds only for pads that are not number-only and when no channel digits are
                // pending. A null InputList makes the null-conditional comparison false, so
                // nothing happens then either.
                if (!CheckApi.IsNumberOnlyPad() && (ChannelInput.Instance.InputList?.Count == 0))
                {
                    PreferenceLoc.Set("switchkey.name", name);
                    if (!TVProductCheck.IsLite())
                    {
                        // Requiring DownKey means toggle-color and switch-color presses mapped to
                        // Number2Option only get the saved status change.
                        if (AppStates.AppState != AppStates.APPSTATE.INIT && name == ResourceDef.DownKey)
                        {
                            EventMgr.Instance.OnSwitchEvent(EventMgr.ViewChangeType.Number2Option, name);
                        }
                    }

                    //only for save status!!
                    EventMgr.Instance.OnViewChangeEvent(EventMgr.ViewChangeType.Number2Option, name);

                }
            }
            else if (type == SwitchType.Num2Setting)
            {
                CommLogger.Error(string.Format("Current view type: {0}, name: {1}", ViewTypes.viewType, name));
                PreferenceLoc.Set("switchkey.name", name);

                if (!TVProductCheck.IsLite())
                {
                    if (AppStates.AppState != AppStates.APPSTATE.INIT && name == ResourceDef.UpKey)
                    {
                        EventMgr.Instance.OnSwitchEvent(EventMgr.ViewChangeType.Number2Setting, name);
                    }
                }

                //only for save status!!
                EventMgr.Instance.OnViewChangeEvent(EventMgr.ViewChangeType.Number2Setting, name);
            }
            else if (type == SwitchType.Channel2Option)
            {
                CommLogger.Error(string.Format("Current view type: {0}, name: {1}", ViewTypes.viewType, name));
                PreferenceLoc.Set("switchkey.name", name);
                EventMgr.Instance.OnViewChangeEvent(EventMgr.ViewChangeType.Channel2Option, name);
            }
            else if (type == SwitchType.Option2Number)
            {
                CommLogger.Error(string.Format("Current view type: {0}, name: {1}", ViewTypes.viewType, name));
                PreferenceLoc.Set("switchkey.name", name);
                if (!TVProductCheck.IsLite())
                {
                    if (AppStates.AppState != AppStates.APPSTATE.INIT && name == ResourceDef.UpKey)
                    {
                        EventMgr.Instance.OnSwitchEvent(EventMgr.ViewChangeType.Option2Number, name);
                    }
                }

                //only for save status!!
                EventMgr.Instance.OnViewChangeEvent(EventMgr.ViewChangeType.Option2Number, name);
            }
            else if (type == SwitchType.Option2Setting)
            {
                CommLogger.Error(string.Format("Current view type: {0}, name: {1}", ViewTypes.viewType, name));
                PreferenceLoc.Set("switchkey.name", name);
                EventMgr.Instance.OnViewChangeEvent(EventMgr.ViewChangeType.Option2Setting, name);
            }
            else if (type == SwitchType.Option2Color)
            {
                CommLogger.Error(string.Format("Current view type: {0}, name: {1}", ViewTypes.viewType, name));
                PreferenceLoc.Set("switchkey.name", name);
                EventMgr.Instance.OnViewChangeEvent(EventMgr.ViewChangeType.Option2Color, name);
            }
        }

        /// <summary>
        /// Classifies the key from the current view, pad type, focused button and color-mode
        /// support. ProcessSwitchKey calls it again after OnKeyPressed has used it to choose the
        /// path. In the number view, Down leads to options and Up leads to settings. Up is excluded
        /// on PIN, spin, IP and ZIP layouts and when Done has focus.
        /// </summary>
        private SwitchType SwitchKey(string name)
        {
            if (ViewTypes.viewType == ViewTypes.ViewType.E_VIEW_NUMBER)
            {
                CommLogger.Error(name + ", " + BtnFocMgr.Instance.CurrentFocusBtn);
                if (name == ResourceDef.DownKey)
                {
                    return SwitchType.Number2Option;
                }
                else if (name == ResourceDef.UpKey
                         && ViewTypes.realPadType != ResourceDef.LayoutNumPin
                         && ViewTypes.realPadType != ResourceDef.LayoutNumSpin
                         && ViewTypes.realPadType != ResourceDef.LayoutNumIp
                         && ViewTypes.realPadType != ResourceDef.LayoutNumZip
                        && BtnFocMgr.Instance.CurrentFocusBtn != ResourceDef.BtnDone)
                {
                    // For example, Up on the PIN layout skips this branch and, being an arrow key,
                    // ends as NoSwitchType, so the press is swallowed.
                    return SwitchType.Num2Setting;
                }
                else if ((name == ResourceDef.BtnToggleColor || name == ResourceDef.BtnSwitchColor) && !CheckApi.isSupportDefaultColorMode)
                {
                    return SwitchType.Number2Option;
                }
            }
            else if (ViewTypes.viewType == ViewTypes.ViewType.E_VIEW_CHANNEL)
            {
                if (name == ResourceDef.DownKey)
                {
                    return SwitchType.Channel2Option;
                }
                else
                {
                    // With separate color keys, only switch-color leaves the channel view.
                    // Otherwise toggle-color does, and only when default color mode is
                    // unsupported, because with support ProcessKeys opens the color view instead.
                    if (TVProductCheck.HasSeparatedColorKey())
                    {
                        if (name == ResourceDef.BtnSwitchColor)
                            return SwitchType.Channel2Option;
                    }
                    else
                    {
                        if (name == ResourceDef.BtnToggleColor && !CheckApi.isSupportDefaultColorMode)
                            return SwitchType.Channel2Option;
                    }
                }
            }
            else if (ViewTypes.viewType == ViewTypes.ViewType.E_VIEW_OPTION)
            {
                if (name == ResourceDef.UpKey)
                {
                    return SwitchType.Option2Number;
                }
                else if (name == ResourceDef.BtnToggleColor)
                {
                    // In the option view, toggle-color goes to settings without default color mode
                    // and to the color view with it.
                    if (!CheckApi.isSupportDefaultColorMode)
                    {
                        return SwitchType.Option2Setting;
                    }
                    else
                    {
                        return SwitchType.Option2Color;
                    }
                }
            }
            // Arrow and switch-color keys with no transition in this view become NoSwitchType, so
            // they never reach digit or attribute processing. Every other key is NotSwitchType.
            if(name == ResourceDef.UpKey
                || name == ResourceDef.DownKey
                || name == ResourceDef.BtnSwitchColor)
            {
                return SwitchType.NoSwitchType;
            }
            return SwitchType.NotSwitchType;
        }
        #endregion

        #region Process Download Key
        /// <summary>
        /// Process download panel keys
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        private bool ProcessMbrDownloadKey(string name)
        {
            // When downloadable layouts are supported, every key except Up and toggle-color is
            // handled from the layout's ButtonInfo. It returns true, reporting the key as
            // consumed, even when the info is missing. The attr string is matched by substring. A
            // send key goes out as an MBR key code or by name. Launch runs only if send did not
            // match. Exit is checked separately, so send_exit sends and then exits. Returning
            // false sends the key down the normal path.
            if (KeyPadCheck.IsSupportDownloadAble
            && name != "Up"
            && name != ResourceDef.BtnToggleColor)
            {
                ButtonInfo btnInfo = LayoutInfomation.Instance.ButtonDictionary.GetBtnInfo(name);
                if (btnInfo == null)
                {
                    CommLogger.Error("Error Button Info!!");
                    return true;
                }
                else
                {
                    CommLogger.Error("Attr: " + btnInfo.attr);
                    if (btnInfo.attr.Contains("send"))
                    {
                        if (btnInfo.IsMbrCode)
                        {
                            // MBR buttons carry a numeric key code, which is cast to MbrKeyIndex.
                            // Other buttons are sent by name.
                            KeyMap.Instance.SendMbrKey((MbrKeyIndex)(btnInfo.KeyCode));
                        }
                        else
                        {
                            KeyMap.Instance.SendKey(name);
                        }
                    }
                    else if (btnInfo.attr.Contains("launch"))
                    {
                        ProcessLaunch(name);
                    }

                    if (btnInfo.attr.Contains("exit"))
                    {
                        EventMgr.Instance.OnPlayExitEvent(ResourceDef.EXIT_REASON_ETC);
                        CheckApi.SetPadShowVconf(0);
                    }

                    return true;
                }
            }

            return false;
        }
        #endregion

        /// <summary>
        /// Entry point for every key press from EventMgr. The download path can consume the key
        /// before any view logic runs, and circle views are checked next. The remaining keys are
        /// first tested as view switches; otherwise they go to digit entry or to processing by
        /// attribute.
        /// </summary>
        private void OnKeyPressed(string name)
        {
            CommLogger.Error("OnKeyPressed: " + name + " Pressed , " + ViewTypes.realPadType + "!!");

            if (ProcessMbrDownloadKey(name))
            {
                return;
            }
            else if (ViewTypes.ViewType.E_VIEW_COLOR == ViewTypes.viewType || ViewTypes.ViewType.E_VIEW_PLAYBACK == ViewTypes.viewType || ViewTypes.ViewType.E_VIEW_SECRET == ViewTypes.viewType || ViewTypes.ViewType.E_VIEW_VOLUME == ViewTypes.viewType)
            {
                ProcessCircleKeys(name);
            }
            else
            {
                // MBR digit entry applies to views other than option, on pads that are neither the
                // setting layout nor number-only, and when no MHEG or HbbTV source is active. This
                // includes the channel view.
                if (ViewTypes.viewType != ViewTypes.ViewType.E_VIEW_OPTION
                    && ViewTypes.realPadType != ResourceDef.LayoutSetting
                    && !CheckApi.IsNumberOnlyPad()
                    && !SourceCheck.CheckMhegOrHbbtv())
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
                else if (ViewTypes.viewType == ViewTypes.ViewType.E_VIEW_CHANNEL && (ViewTypes.realPadType == ResourceDef.LayoutTVZapping || ViewTypes.realPadType == ResourceDef.LayoutTVTtx || ViewTypes.realPadType == ResourceDef.LayoutTVEgp))
                {
                    // Reached only when the first test failed: a zapping, teletext or EPG pad in
                    // the channel view while MHEG or HbbTV is active, or when the pad counts as
                    // number-only. Digit entry still applies.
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
                    CommLogger.Error("Deal with Key: " + name);
                    if (SwitchKey(name) == SwitchType.NotSwitchType)
                    {
                        // Other pads process the key by attribute. Then a digit press is checked
                        // for a channel tune that needs the banner timer.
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
        /// Lazily creates the singleton on the first get. The setter replaces it; for example, null
        /// forces a fresh instance on the next get. A new instance has no digit map or key
        /// subscription until OnCreate runs.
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
            set { instance = value; }
        }
    }
}
