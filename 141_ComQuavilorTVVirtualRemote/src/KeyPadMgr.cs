/*
 * Runs one on-screen key pad session as a lazily created singleton. OnStart picks a pad
 * implementation from the layout name and view category, hooks focus events, arms an exit timer,
 * re-parses the XML layout when needed and then starts the pad. Each focus-on event re-arms the
 * timer, so the pad exits only after a quiet period. When the timer fires, it either calls
 * KeyProcess.OnSendMbrInputKeys or writes pad-show value 2 and raises the exit event. OnEnd and
 * OnDestory undo OnStart: they stop the timer, tear down KeyProcess, unhook focus events, end the
 * pad and clear the chosen pad singleton. OnInit is called before OnStart to store the app and
 * initialise KeyPadBase.
 */
using System;
using Tizen.NUI;

namespace Com.Quavilor.TV.VirtualRemote
{
    class KeyPadMgr
    {
        /// <summary>
        /// Backing field for Instance, created on first read; setting Instance to null makes the
        /// next read build a new manager.
        /// </summary>
        static KeyPadMgr instance = null;

        private KeyPadMgr()
        {
        }

        ~KeyPadMgr()
        {
        }

        /// <summary>
        /// Set by each OnStart call and readable or writable through VoiceGuideType.
        /// </summary>
        private GuideType guideType = GuideType.NONE;

        public enum GuideType
        {
            NONE = 0,
            SINGLE,
            MUTI
        };
        public KeyPadCheck.ViewType PreCatType { get; set; } = KeyPadCheck.ViewType.E_VIEW_NONE;
        /// <summary>
        /// OnStart assigns only RECTANGLE or CIRCLE.
        /// </summary>
        private enum PadType
        {
            RECTANGLE = 0,
            CIRCLE,
            CATGORY
        };
        /// <summary>
        /// Recorded by OnStartTimer and read when the timer fires, so a timer armed for channel
        /// input still takes the MBR branch.
        /// </summary>
        private TimerExitType timerExitType = TimerExitType.NORMAL_EXIT;
        public enum TimerExitType
        {
            NORMAL_EXIT = 0,
            MBR_INPUT_EXIT,
        };
        /// <summary>
        /// The values of the number pad's shown key (memory/function-osd/number_pad_show).
        /// </summary>
        public enum NumberPadStatus
        {
            NUMBER_PAD_SHOW_HIDDEN = 0,
            NUMBER_PAD_SHOW_FOCUSED = 2,
        };
        private uint lastTimerSeconds = 0;
        private Timer exitTimer = null;
        private AppMain App = null;
        private string currentFocus = null;
        /// <summary>
        /// The pad singleton chosen by OnStart; teardown is skipped while it is null, and teardown
        /// sets it back to null.
        /// </summary>
        private KeyPadBase padInstance = null;
        private string KeyPadName = null;
        private PadType KeyPadType = PadType.RECTANGLE;
        /// <summary>
        /// Kept so teardown clears the same rectangle pad (channel or simple) that OnStart picked.
        /// </summary>
        private KeyPadCheck.ViewType CatTypes = KeyPadCheck.ViewType.E_VIEW_NONE;

        /// <summary>
        /// Stores the app, clears the recorded focus and initialises KeyPadBase's shared state; it
        /// returns true.
        /// </summary>
        public bool OnInit(ref AppMain app)
        {
            CommLogger.Error("---------<< OnInit >>------------");

            App = app;
            currentFocus = null;
            KeyPadBase.OnInit();
            return true;
        }

        public void OnStart(string name, BtnFocMgr.Direction dir = BtnFocMgr.Direction.None,
            GuideType type = GuideType.NONE, KeyPadCheck.ViewType catType = KeyPadCheck.ViewType.E_VIEW_NONE)
        {
            CommLogger.Error($"---------<< OnStart: {name} {dir} {type} {catType}>>------------");
            // A null name returns before any field, handler or timer is touched.
            if(name == null)
            {
                CommLogger.Error("Please check OnInit, name is NUll!");
                return;
            }

            CatTypes = catType;
            KeyPadName = name;
            guideType = type;
            // Reset first so a circle type from an earlier session does not carry over; a name
            // such as "X_CIRCLE_Y" switches it to CIRCLE.
            KeyPadType = PadType.RECTANGLE;
            if (KeyPadName.Contains("_CIRCLE"))
            {
                KeyPadType = PadType.CIRCLE;
            }

            CommLogger.Error($"KeyPad: {KeyPadName}, KeyPadType: {KeyPadType}, guideType: {guideType}, catType: {catType}");

            // Playback circle layouts use the position pad, and colour or secure circle layouts
            // use the layout pad; any other circle name only logs an error here.
            if(KeyPadType == PadType.CIRCLE)
            {
                if (KeyPadName == ResourceDef.LayoutBlackCirclePlayBack
                    || KeyPadName == ResourceDef.LayoutWhiteCirclePlayBack
                    || KeyPadName == ResourceDef.LayoutMetalCirclePlayBack)
                {
                    padInstance = KeyPadCirclePostion.Instance;
                }
                else if (KeyPadName == ResourceDef.LayoutBlackColorCircle
                    || KeyPadName == ResourceDef.LayoutWhiteColorCircle
                    || KeyPadName == ResourceDef.LayoutMetalColorCircle
                    || KeyPadName == ResourceDef.LayoutBlackSecureCircle
                    || KeyPadName == ResourceDef.LayoutMetalSecureCircle
                    || KeyPadName == ResourceDef.LayoutWhiteSecureCircle)
                {
                    padInstance = KeyPadCircleLayout.Instance;
                }
                else
                {
                    CommLogger.Error("Please check code or xml file not support this Layout now! ");
                }
            }
            else
            {
                // Rectangle pads use the channel pad only for the E_VIEW_CHANNEL category, and use
                // the simple pad for every other category.
                if (catType == KeyPadCheck.ViewType.E_VIEW_CHANNEL)
                {
                    padInstance = KeyPadChannel.Instance;
                }
                else
                {
                    padInstance = KeyPadSimple.Instance;
                }
            }

            // KeyProcess and the focus handler are set up before the pad starts; OnEnd and
            // OnDestory release both.
            KeyProcess.Instance.OnCreate();
            EventMgr.Instance.FocusEvent += OnFocusEvent;
            // OnStartTimer may decline to arm for PIN and SPIN layouts.
            OnStartTimer(ResourceDef.ExitSeconds);

            CommLogger.Error($"=================== { KeyPadCheck.PreRealPadType}, {KeyPadName} =================");
            // The XML is parsed again for the TV key layout, when the layout differs from the last
            // one started, or after a language change; otherwise the earlier parse is reused. A
            // parse failure returns before the pad starts, with the timer and handler already in
            // place.
            if ((KeyPadName == ResourceDef.LayoutTvKey) || KeyPadCheck.PreRealPadType != KeyPadName
                || CheckApi.IsLanguageChange())
            {
                if (XmlParse.Instance.OnStart() == false)
                {
                    CommLogger.Error("Errors! Please check xml file!");
                    return;
                }
            }
            padInstance.OnStart();
            CheckApi.SetPadShowVconf(1);

            // Recorded only after a successful start, for the next call's re-parse test.
            KeyPadCheck.PreRealPadType = KeyPadName;

        }

        /// <summary>
        /// Mirrors OnEnd, but checks only padInstance, runs GC before unhooking focus events and
        /// leaves EventMgr.Instance in place.
        /// </summary>
        public void OnDestory()
        {
            CommLogger.Error("---------<< OnDestory >>------------");
            if(padInstance == null)
            {
                CommLogger.Error("Please check OnDestory, instance is NUll!");
                return;
            }

            // The timer is stopped first, so its handler, which uses KeyProcess.Instance, cannot
            // run during the teardown that follows.
            OnEndTimer();
            KeyProcess.Instance.OnDestory();
            KeyProcess.Instance = null;

            GC.Collect();
            EventMgr.Instance.FocusEvent -= OnFocusEvent;

            padInstance.OnDestory();
            // Clears the static Instance of the pad class that OnStart chose, using the same name
            // and category tests.
            if(KeyPadType == PadType.CIRCLE)
            {
                if(KeyPadName == ResourceDef.LayoutBlackCirclePlayBack
                    || KeyPadName == ResourceDef.LayoutWhiteCirclePlayBack
                    || KeyPadName == ResourceDef.LayoutMetalCirclePlayBack)
                {
                    KeyPadCirclePostion.Instance = null;
                }
                else if(KeyPadName == ResourceDef.LayoutBlackColorCircle
                        || KeyPadName == ResourceDef.LayoutWhiteColorCircle
                        || KeyPadName == ResourceDef.LayoutMetalColorCircle
                        || KeyPadName == ResourceDef.LayoutBlackSecureCircle
                        || KeyPadName == ResourceDef.LayoutMetalSecureCircle
                        || KeyPadName == ResourceDef.LayoutWhiteSecureCircle
                        )
                {
                    KeyPadCircleLayout.Instance = null;
                }
                else
                {
                    CommLogger.Error("Please check code or xml file not support this Layout now!");
                }
            }
            else
            {
                if(CatTypes == KeyPadCheck.ViewType.E_VIEW_CHANNEL)
                {
                    KeyPadChannel.Instance = null;
                }
                else
                {
                    KeyPadSimple.Instance = null;
                }
            }
            padInstance = null;
            GC.Collect();
            // Keeps ~KeyPadMgr from running for this object.
            GC.SuppressFinalize(this);
        }

        public void OnEnd()
        {
            CommLogger.Error("---------<< OnEnd >>------------");
            if(KeyPadName == null || padInstance == null)
            {
                CommLogger.Error("Please check OnInit, name or instance is NUll!");
                return;
            }

            OnEndTimer();
            KeyProcess.Instance.OnDestory();
            KeyProcess.Instance = null;

            EventMgr.Instance.FocusEvent -= OnFocusEvent;

            padInstance.OnEnd();
            if(KeyPadType == PadType.CIRCLE)
            {
                if(KeyPadName == ResourceDef.LayoutBlackCirclePlayBack
                    || KeyPadName == ResourceDef.LayoutWhiteCirclePlayBack
                    || KeyPadName == ResourceDef.LayoutMetalCirclePlayBack)
                {
                    KeyPadCirclePostion.Instance = null;
                }
                else if(KeyPadName == ResourceDef.LayoutBlackColorCircle
                        || KeyPadName == ResourceDef.LayoutWhiteColorCircle
                        || KeyPadName == ResourceDef.LayoutMetalColorCircle
                        || KeyPadName == ResourceDef.LayoutBlackSecureCircle
                        || KeyPadName == ResourceDef.LayoutMetalSecureCircle
                        || KeyPadName == ResourceDef.LayoutWhiteSecureCircle
                        )
                {
                    KeyPadCircleLayout.Instance = null;
                }
                else
                {
                    CommLogger.Error("Please check code or xml file not support this Layout now!");
                }
            }
            else
            {
                if(CatTypes == KeyPadCheck.ViewType.E_VIEW_CHANNEL)
                {
                    KeyPadChannel.Instance = null;
                }
                else
                {
                    KeyPadSimple.Instance = null;
                }
            }
            padInstance = null;
            // Unlike OnDestory, OnEnd also drops the EventMgr singleton.
            EventMgr.Instance = null;
            GC.Collect();
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Only focus-on events act. In channel view with channel input active, the timer is
        /// re-armed for InputSeconds in MBR mode and the focus is not recorded; otherwise it is
        /// re-armed for ExitSeconds and the name is stored for CurrentFocus.
        /// </summary>
        private void OnFocusEvent(string name, EventMgr.FocusState state)
        {
            if (state == EventMgr.FocusState.On)
            {
                if(KeyPadCheck.viewType == KeyPadCheck.ViewType.E_VIEW_CHANNEL && CheckApi.IsChannelInput == true)
                {
                    OnStartTimer(ResourceDef.InputSeconds, TimerExitType.MBR_INPUT_EXIT);
                }
                else
                {
                    OnStartTimer(ResourceDef.ExitSeconds);
                    currentFocus = name;
                }


            }
        }

        /// <summary>
        /// Returns false, so the NUI timer does not tick again. For example, in channel view with
        /// IsChannelInput true and NORMAL_EXIT, the exit branch runs.
        /// </summary>
        private bool OnExitTimedEvent(object sender, Timer.TickEventArgs e)
        {
            CommLogger.Error("---------<< OnExitTimedEvent >>------------");
            CommLogger.Error("Exit timer come in !");
            if (exitTimer != null)
            {
                // The MBR branch runs in channel view when the timer was armed as MBR_INPUT_EXIT,
                // or when TestMbr is false and no channel input is pending.
                if(KeyPadCheck.viewType == KeyPadCheck.ViewType.E_VIEW_CHANNEL &&
                    ((ResourceDef.TestMbr == false && CheckApi.IsChannelInput == false)
                    || timerExitType == TimerExitType.MBR_INPUT_EXIT))
                {
                    KeyProcess.Instance.OnSendMbrInputKeys();
                }
                else
                {
                    CheckApi.SetPadShowVconf(2);
                    EventMgr.Instance.OnPlayExitEvent();
                }

                // The fired timer is released here, so a null exitTimer means no exit is pending.
                exitTimer.Tick -= OnExitTimedEvent;
                exitTimer.Stop();
                exitTimer.Dispose();
                exitTimer = null;
            }
            return false;
        }
        /// <summary>
        /// Does nothing when no timer is armed.
        /// </summary>
        public void OnEndTimer()
        {
            if (exitTimer != null)
            {
                CommLogger.Error("Dispose Last Exit Timer!!");
                exitTimer.Tick -= OnExitTimedEvent;
                exitTimer.Stop();
                exitTimer.Dispose();
                exitTimer = null;
            }

        }
        /// <summary>
        /// Replaces any armed timer, so at most one exit timer exists. The interval is second *
        /// 1000 ms; for example, 10 gives 10000 ms.
        /// </summary>
        public void OnStartTimer(uint second, TimerExitType type = TimerExitType.NORMAL_EXIT)
        {
            if (exitTimer != null)
            {
                OnEndTimer();
            }
            CommLogger.Error("pretype: " + AppEntry.Instance.EntryPara.pretype);
            // The NUM_PIN layout, or the secret view entered from NUM_PIN, gets no timer at all.
            // Because the old timer was already ended, none remains.
            if (KeyPadName == ResourceDef.LayoutNumPin ||
                (KeyPadCheck.viewType == KeyPadCheck.ViewType.E_VIEW_SECRET && AppEntry.Instance.EntryPara.pretype == "NUM_PIN"))
            {
                CommLogger.Error("Key Pad Name is: " + KeyPadName + ", Ignoral timer!");
                return;
            }
            else if ((KeyPadName == ResourceDef.LayoutNumPin || KeyPadName == ResourceDef.LayoutNumSpin)
                        && second == ResourceDef.ExitSeconds)
            {
                CommLogger.Error("Key Pad Name is: " + KeyPadName + ", Ignoral Exit timer!");
                return;
            }

            timerExitType = type;
            CommLogger.Error($"Start Timer {second} s!");

            exitTimer = new Timer(second * 1000);
            exitTimer.Tick += OnExitTimedEvent;
            exitTimer.Start();

            lastTimerSeconds = second;
        }

        public string CurKeyPadName
        {
            get { return KeyPadName; }
        }

        public GuideType VoiceGuideType
        {
            get
            {
                return guideType;
            }
            set
            {
                guideType = value;
            }
        }

        /// <summary>
        /// Setting null triggers a garbage collection.
        /// </summary>
        public static KeyPadMgr Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new KeyPadMgr();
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

        public string CurrentFocus
        {
            get { return currentFocus; }
        }

        public bool IsSupportVoiceGuide { get; set; }

    }
}
