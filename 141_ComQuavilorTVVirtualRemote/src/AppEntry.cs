/*
 * Drives the virtual remote keypad through one lazily created AppEntry singleton that holds the
 * launch parameters in EntryPara. OnInit subscribes to the exit event, initializes KeyPadMgr and
 * records whether that succeeded. OnStart then refreshes mode and capability flags and runs a
 * chain of KeyPadCheck gates. If every gate passes, OnShow picks a layout from
 * KeyPadCheck.realPadType or EntryPara.type, writes the OSD type to vconf and routes through a
 * Show helper into OnCreate, which reaches KeyPadMgr.OnStart only after a successful init.
 * OnExitEvent and OnEnd clear the resume fields and tear down the shared managers, so OnInit must
 * run before OnStart and OnEnd last.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections;
using Tizen.Applications;
using Tizen.NUI;
using System.Collections.Generic;
using Tizen.NUI.BaseComponents;
using Tizen.NUI.Components;
using Tizen.TV.System;
using Tizen.TV.NUI.GraphicsUtility;
using Tizen.Uix.Tts;
using Tizen.TV.System.Hdmicec;

namespace Com.Quavilor.TV.VirtualRemote
{
    /// <summary>
    /// The constructor is private, so the only way to get an instance is the Instance property,
    /// which also lets outside code replace or clear it.
    /// </summary>
    class AppEntry
    {
        /// <summary>
        /// Holds the raw launch parameters as strings, where null means the value was not supplied.
        /// InitPara clears the per-launch group, while the pre fields are cleared only by
        /// OnExitEvent and OnEnd.
        /// </summary>
        public class EntryParameters
        {
            public string type;
            public string cmd;
            public string context;
            public string tts;
            public string skipdone;
            public string pretype;
            public string appID;
            public string force_exit;
            public string launch_mode;

            //In resume
            public string preAppId;
            public string preType;
            public string preCmd;
            public string preContext;
        }
        public enum APPSTATE
        {
            NONE,
            INIT,
            FIRST_LAUNCH,
            NORMAL,
            SWITCH_VIEW,
        }
        /// <summary>
        /// Gates OnCreate. It becomes true only when KeyPadMgr.OnInit returns true, so after a
        /// failed init every Show helper only logs.
        /// </summary>
        private bool InitSuccFlg = false;
        public AppMain App = null;
        public EntryParameters EntryPara = null;
        private string currentFocus = null;
        /// <summary>
        /// Copied from KeyPadCheck.viewType at the end of a completed OnShow. It keeps its previous
        /// value whenever OnShow returns early.
        /// </summary>
        public KeyPadCheck.ViewType DisplayViewType { get; set; } = KeyPadCheck.ViewType.E_VIEW_NONE;
        public static AppEntry.APPSTATE AppState { get; set; } = AppEntry.APPSTATE.NONE;
        private static AppEntry instance = null;
        /// <summary>
        /// The first get builds a new AppEntry. Setting null makes the next get build a fresh one
        /// with empty EntryParameters and IconifyFlag reset.
        /// </summary>
        public static AppEntry Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new AppEntry();
                }
                return instance;
            }
            set
            {
                instance = value;
            }
        }
        public string CurrentFocus
        {
            get
            {
                return currentFocus;
            }
        }
        public string MbrInputText { get; set; }//for mbr
        public ArrayList InputList { get; set; } //for mbr
        /// <summary>
        /// Separate from KeyPadCheck.LaunchTimes, which is the counter that OnInit and OnEnd reset
        /// and OnStart increments.
        /// </summary>
        public static int LaunchTimes { get; set; } = 0;
        /// <summary>
        /// Besides resetting its own fields, this also clears the static KeyPadCheck.IconifyFlag,
        /// so building a new instance changes that shared flag.
        /// </summary>
        private AppEntry()
        {
            CommLogger.Trace("----- << AppEntry >> -----");
            InitSuccFlg = false;
            App = null;
            currentFocus = null;
            KeyPadCheck.IconifyFlag = false;
            EntryPara = new EntryParameters();
        }

        public static bool SettingCreateFinished { get; set; } = false;

        ~AppEntry()
        {
            CommLogger.Trace("----- << ~AppEntry >> -----");
        }

        /// <summary>
        /// Runs when EventMgr raises ExitEvent after OnInit has subscribed it. It announces the TV
        /// string when the viewer app has focus, hides the keypad and clears the pre fields so a
        /// later resume does not see the previous caller. Key grabs are released last.
        /// </summary>
        private void OnExitEvent()
        {
            CommLogger.TraceErr("---------<< OnExitEvent >>------------");

            // In multi-view mode the focus id is compared directly. Because of short-circuiting,
            // CheckApi.CheckFocusedApp is queried only when that test fails.
            if ((MutiView.IsMutiView == true && MutiView.FocusId == "org.tizen.tv-viewer") || CheckApi.CheckFocusedApp("org.tizen.tv-viewer"))
            {
                string str_SID_TV = VirtualRemoteTextResources.Resources.ResourceManager.GetString("SID_TV", VirtualRemoteTextResources.Resources.Culture);
                TTSHelper.Instance.PlayVoiceGuide(str_SID_TV);
            }
            LaunchCountMemory.SetSwitch(0);
            KeyPadCheck.OnAppExitHide(App, true);
            Instance.EntryPara.preAppId = null;
            Instance.EntryPara.preCmd = null;
            Instance.EntryPara.preContext = null;
            Instance.EntryPara.preType = null;
            System.GC.Collect();
            System.GC.SuppressFinalize(this);

            KeyMap.Instance.UnGrabKey();
        }

        /// <summary>
        /// App is stored before KeyPadMgr.OnInit runs. ViewSwitchMgr.OnCreate runs whether init
        /// succeeded or not. Calling OnInit twice without OnEnd subscribes OnExitEvent twice.
        /// </summary>
        public void OnInit(ref AppMain app)
        {
            CommLogger.Error("----- << OnInit >> -----");

            App = app;

            // OnEnd removes this with a new delegate for the same method, which C# delegate
            // equality matches.
            EventMgr.Instance.ExitEvent += new EventMgr.ExitEventHandler(OnExitEvent);

            KeyPadCheck.LaunchTimes = 0;
            if (KeyPadMgr.Instance.OnInit(ref app))
            {
                InitSuccFlg = true;
            }
            else
            {
                CommLogger.Error("Init failure, Please check your enviroment!!");
            }

            //for composition
            ViewSwitchMgr.Instance.OnCreate();
        }

        /// <summary>
        /// The single route to KeyPadMgr.OnStart. The circle layouts rely on the defaults: no
        /// direction, no voice guide and E_VIEW_NONE.
        /// </summary>
        private void OnCreate(string name, BtnFocMgr.Direction dir = BtnFocMgr.Direction.None, KeyPadMgr.GuideType type = KeyPadMgr.GuideType.NONE, KeyPadCheck.ViewType vType = KeyPadCheck.ViewType.E_VIEW_NONE)
        {
            CommLogger.Error(string.Format("----- << OnCreate: {0}, {1}, {2} >> -----", name, dir, type));

            if (InitSuccFlg)
            {
                KeyPadMgr.Instance.OnStart(name, dir, type, vType);
            }
        }

        /// <summary>
        /// Leaves tts, skipdone and the pre fields untouched, so those keep their values until
        /// overwritten.
        /// </summary>
        public void InitPara()
        {
            CommLogger.Error("");
            Instance.EntryPara.type = null;
            Instance.EntryPara.appID = null;
            Instance.EntryPara.cmd = null;
            Instance.EntryPara.context = null;
            Instance.EntryPara.force_exit = null;
            Instance.EntryPara.launch_mode = null;
            Instance.EntryPara.pretype = null;

            System.GC.Collect();
            System.GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Checks KeyPadMgr.Instance before destroying it, then clears it so a later init starts
        /// from a new manager.
        /// </summary>
        public void OnDestory()
        {
            CommLogger.Error("----- << OnDestory >> -----");
            if (KeyPadMgr.Instance != null)
            {
                KeyPadMgr.Instance.OnDestory();
                KeyPadMgr.Instance = null;
                GC.Collect();
            }
        }

        /// <summary>
        /// Voice guide selection: NONE unless the layout supports voice, then SINGLE when the 123
        /// toggle key exists and MUTI otherwise. The channel view is passed so KeyPadMgr starts
        /// with focus at the bottom.
        /// </summary>
        private void ShowChannel()
        {
            Tizen.TV.System.Vconf.SetString("memory/function-osd/osd_type", "number");
            KeyPadCheck.viewType = KeyPadCheck.ViewType.E_VIEW_CHANNEL;
            CommLogger.Debug("ShowChannel: " + KeyPadCheck.realPadType + " ");//channel
            KeyPadMgr.Instance.VoiceGuideType = KeyPadMgr.GuideType.NONE;
            if (CheckApi.isLayoutSuppotVoice)
            {
                if (KeyPadCheck.isSupportTogle123Key)
                {
                    KeyPadMgr.Instance.VoiceGuideType = KeyPadMgr.GuideType.SINGLE;
                }
                else
                {
                    KeyPadMgr.Instance.VoiceGuideType = KeyPadMgr.GuideType.MUTI;
                }
            }
            this.OnCreate(KeyPadCheck.realPadType, BtnFocMgr.Direction.Bottom, KeyPadMgr.Instance.VoiceGuideType, KeyPadCheck.ViewType.E_VIEW_CHANNEL);
        }

        /// <summary>
        /// Uses the same guide selection as ShowChannel but does not touch vconf or viewType. It
        /// passes E_VIEW_NONE, so the caller must already have set KeyPadCheck.viewType.
        /// </summary>
        private void ShowNumList()
        {
            KeyPadMgr.Instance.VoiceGuideType = KeyPadMgr.GuideType.NONE;
            if (CheckApi.isLayoutSuppotVoice)
            {
                if (KeyPadCheck.isSupportTogle123Key)
                {
                    KeyPadMgr.Instance.VoiceGuideType = KeyPadMgr.GuideType.SINGLE;
                }
                else
                {
                    KeyPadMgr.Instance.VoiceGuideType = KeyPadMgr.GuideType.MUTI;
                }
            }
            this.OnCreate(KeyPadCheck.realPadType, BtnFocMgr.Direction.Bottom, KeyPadMgr.Instance.VoiceGuideType, KeyPadCheck.ViewType.E_VIEW_NONE);
        }

        /// <summary>
        /// Any colour other than white or metal falls through to the black layout. KeyMemory.Remove
        /// runs after the layout is created. Volume, Color and Secure follow the same pattern.
        /// </summary>
        private void ShowPlayBack()
        {
            KeyPadCheck.SCColorType colorType = KeyPadCheck.GetSCColor();
            CommLogger.Debug(string.Format("ShowPlayBack: {0}", colorType));
            if (colorType == KeyPadCheck.SCColorType.EColor_White)
            {
                this.OnCreate(ResourceDef.LayoutWhiteCirclePlayBack);
            }
            else if (colorType == KeyPadCheck.SCColorType.EColor_Metal)
            {
                this.OnCreate(ResourceDef.LayoutMetalCirclePlayBack);
            }
            else
            {
                this.OnCreate(ResourceDef.LayoutBlackCirclePlayBack);
            }

            KeyMemory.Remove();
        }

        /// <summary>
        /// Same white, metal or black selection, using the volume circle layouts.
        /// </summary>
        private void ShowVolume()
        {
            KeyPadCheck.SCColorType colorType = KeyPadCheck.GetSCColor();
            CommLogger.Debug(string.Format("ShowVolume: {0}", colorType));
            if (colorType == KeyPadCheck.SCColorType.EColor_White)
            {
                this.OnCreate(ResourceDef.LayoutWhiteCircleVolume);
            }
            else if (colorType == KeyPadCheck.SCColorType.EColor_Metal)
            {
                this.OnCreate(ResourceDef.LayoutMetalCircleVolume);
            }
            else
            {
                this.OnCreate(ResourceDef.LayoutBlackCircleVolume);
            }

            KeyMemory.Remove();
        }

        /// <summary>
        /// Same selection, using the colour circle layouts. OnShow reaches it from both the color
        /// type and the switch_color option case.
        /// </summary>
        private void ShowColor()
        {
            KeyPadCheck.SCColorType colorType = KeyPadCheck.GetSCColor();
            CommLogger.Debug(string.Format("ShowColor: {0}", colorType));
            if (colorType == KeyPadCheck.SCColorType.EColor_White)
            {
                this.OnCreate(ResourceDef.LayoutWhiteColorCircle);
            }
            else if (colorType == KeyPadCheck.SCColorType.EColor_Metal)
            {
                this.OnCreate(ResourceDef.LayoutMetalColorCircle);
            }
            else
            {
                this.OnCreate(ResourceDef.LayoutBlackColorCircle);
            }

            KeyMemory.Remove();
        }

        /// <summary>
        /// Same selection, using the secure circle layouts. OnShow reaches it for type secret.
        /// </summary>
        private void ShowSecur()
        {
            KeyPadCheck.SCColorType colorType = KeyPadCheck.GetSCColor();
            CommLogger.Debug(string.Format("ShowSecur: {0}", colorType));
            if (colorType == KeyPadCheck.SCColorType.EColor_White)
            {
                this.OnCreate(ResourceDef.LayoutWhiteSecureCircle);
            }
            else if (colorType == KeyPadCheck.SCColorType.EColor_Metal)
            {
                this.OnCreate(ResourceDef.LayoutMetalSecureCircle);
            }
            else
            {
                this.OnCreate(ResourceDef.LayoutBlackSecureCircle);
            }

            KeyMemory.Remove();
        }

        /// <summary>
        /// Checks run in a fixed order: number-family realPadType, then numeric entry layouts, then
        /// option, playback, color and secret, with playback matched by realPadType and the others
        /// by EntryPara.type. Any branch that returns skips the bookkeeping at the end.
        /// </summary>
        private void OnShow()
        {
            CommLogger.Error(string.Format("OnShow: {0}, {1}, {2}", this.EntryPara.type, KeyPadCheck.realPadType, KeyPadCheck.viewType));
            if (KeyPadCheck.realPadType == ResourceDef.LayoutNumWeb
                || KeyPadCheck.realPadType == ResourceDef.LayoutNumDefault
                || KeyPadCheck.realPadType == ResourceDef.LayoutTVZapping
                || KeyPadCheck.realPadType == ResourceDef.LayoutTVTtx
                || KeyPadCheck.realPadType == ResourceDef.LayoutTVEgp
                || KeyPadCheck.realPadType == ResourceDef.LayoutNumDefaultTtx
                || KeyPadCheck.realPadType == ResourceDef.LayoutMbrNumDefault)
            {
                Tizen.TV.System.Vconf.SetString("memory/function-osd/osd_type", "number");
                // The inner tests read realPadType after DecideKeyLayout has run, so they act on
                // whatever layout it leaves.
                KeyPadCheck.DecideKeyLayout();
                CommLogger.Error(string.Format("load number keypad, {0}, {1}, {2}, {3}",
                    KeyPadCheck.realPadType, this.DisplayViewType, KeyPadCheck.viewType, CheckApi.isMhegHbbtvTTXType));

                // For example, a realPadType of LayoutNumWeb takes this branch and gets the number
                // view. If neither inner branch matches, nothing is created, but the bookkeeping
                // at the end still runs.
                if (KeyPadCheck.realPadType == ResourceDef.LayoutNumDefault
                    || KeyPadCheck.realPadType == ResourceDef.LayoutNumWeb)
                {
                    //********** RunningCondition ***********
                    KeyPadCheck.GetRunningCondtion(this.EntryPara.launch_mode);
                    KeyPadCheck.viewType = KeyPadCheck.ViewType.E_VIEW_NUMBER;
                    ShowNumList();
                    //***************************************
                }
                else if (KeyPadCheck.realPadType == ResourceDef.LayoutTVZapping
                    || KeyPadCheck.realPadType == ResourceDef.LayoutTVTtx
                    || KeyPadCheck.realPadType == ResourceDef.LayoutTVEgp
                    || KeyPadCheck.realPadType == ResourceDef.LayoutNumDefaultTtx
                    || KeyPadCheck.viewType == KeyPadCheck.ViewType.E_VIEW_CHANNEL
                    || KeyPadCheck.realPadType == ResourceDef.LayoutMbrNumDefault
                    || this.EntryPara.launch_mode == "switch_channel")
                {
                    //********** RunningCondition ***********
                    if (this.EntryPara.launch_mode != null && this.EntryPara.launch_mode.Contains("display_number")
                        || CheckApi.isMhegHbbtvTTXType)//for Dvb Mheg teletext show number
                    {
                        KeyPadCheck.GetRunningCondtion(this.EntryPara.launch_mode);
                        KeyPadCheck.viewType = KeyPadCheck.ViewType.E_VIEW_NUMBER;
                        ShowNumList();
                    }
                    else
                    {
                        KeyPadCheck.GetRunningCondtion(this.EntryPara.launch_mode);
                        ShowChannel();
                    }
                    //***************************************
                }
            }
            else if (KeyPadCheck.realPadType == ResourceDef.LayoutNumSpin
                || KeyPadCheck.realPadType == ResourceDef.LayoutNumPin
                || KeyPadCheck.realPadType == ResourceDef.LayoutNumIp
                || KeyPadCheck.realPadType == ResourceDef.LayoutNumZip
                || KeyPadCheck.realPadType == ResourceDef.LayoutNumCHEdit)
            {
                TvSourceMgr.CheckTVSrouce();
                CommLogger.Debug("load " + this.EntryPara.type + " keypad");
                Tizen.TV.System.Vconf.SetString("memory/function-osd/osd_type", "number");
                KeyPadCheck.viewType = KeyPadCheck.ViewType.E_VIEW_NUMBER;
                // This test uses EntryPara.type, not realPadType. On that product a pin or ip
                // request shows nothing, and DisplayViewType and the prev values stay as they
                // were.
                if (CheckApi.IsPenSeeProduct() && (this.EntryPara.type == ResourceDef.LayoutNumPin
                    || this.EntryPara.type == ResourceDef.LayoutNumIp))
                {
                    //For pensee
                    CommLogger.Debug("load pensee Numberpad, Not support now!!");
                    return;
                }

                CommLogger.Debug("load Numberpad");
                //********** RunningCondition ***********
                KeyPadCheck.GetRunningCondtion(this.EntryPara.launch_mode);
                ShowNumList();
                //***************************************
            }
            else if (KeyPadCheck.CheckTypeIsOption(this.EntryPara.type))
            {
                CommLogger.Debug("load Option keypad");
                TvSourceMgr.CheckTVSrouce();
                // Takes effect only when default colour mode is supported. Otherwise switch_color
                // falls to the normal option pad.
                if (CheckApi.isSupportDefaultColorMode && this.EntryPara.launch_mode == "switch_color")
                {
                    KeyPadCheck.viewType = KeyPadCheck.ViewType.E_VIEW_COLOR;
                    Tizen.TV.System.Vconf.SetString("memory/function-osd/osd_type", "color");
                    ShowColor();
                }
                else
                {
                    KeyPadCheck.viewType = KeyPadCheck.ViewType.E_VIEW_OPTION;
                    Tizen.TV.System.Vconf.SetString("memory/function-osd/osd_type", "option");
                    KeyPadCheck.DecideKeyLayout();

                    //********** RunningCondition ***********
                    KeyPadCheck.GetRunningCondtion(this.EntryPara.launch_mode);
                    ShowNumList();
                    //***************************************
                }
            }
            else if (KeyPadCheck.realPadType == "playback")
            {
                TvSourceMgr.CheckTVSrouce();
                CommLogger.Debug("load playback keypad");
                Tizen.TV.System.Vconf.SetString("memory/function-osd/osd_type", "playback");
                KeyPadCheck.viewType = KeyPadCheck.ViewType.E_VIEW_PLAYBACK;
                ShowPlayBack();
            }
            else if (this.EntryPara.type == "color")
            {
                TvSourceMgr.CheckTVSrouce();
                CommLogger.Debug("load color keypad");
                Tizen.TV.System.Vconf.SetString("memory/function-osd/osd_type", "color");
                KeyPadCheck.viewType = KeyPadCheck.ViewType.E_VIEW_COLOR;
                ShowColor();
            }
            else if (this.EntryPara.type == "secret")
            {
                TvSourceMgr.CheckTVSrouce();
                CommLogger.Debug("load secret keypad");
                Tizen.TV.System.Vconf.SetString("memory/function-osd/osd_type", "secure");
                KeyPadCheck.viewType = KeyPadCheck.ViewType.E_VIEW_SECRET;
                ShowSecur();
            }
            else
            {
                CommLogger.Error("**** invalid type!! Not support now!! ****");
                // In test mode the raw type becomes realPadType and is shown as a number list. The
                // method still returns, so the display and prev values are not updated.
                if (ResourceDef.TestLayout)
                {
                    CommLogger.Error("Test Mode is true!!");
                    KeyPadCheck.realPadType = this.EntryPara.type;
                    ShowNumList();
                }
                return;
            }
            // Records the shown state and then plays the layout voice guide, which runs only after
            // the layout has been handed to OnCreate.
            this.DisplayViewType = KeyPadCheck.viewType;
            KeyPadCheck.prevViewType = KeyPadCheck.viewType;
            KeyPadCheck.prevRealPadType = KeyPadCheck.realPadType;
            TTSHelper.Instance.PlayLayoutVoiceGuide();
        }

        /// <summary>
        /// The mode and capability flags are refreshed first because the gates and OnShow read
        /// them, for example isSupportDefaultColorMode. Only a failed force-exit check exits the
        /// app. Any other failed gate returns silently with nothing shown.
        /// </summary>
        public void OnStart()
        {
            CommLogger.Error("--------<< OnStart >>----------");
            CheckApi.CheckMbrMode();
            KeyPadCheck.GetSettingsMode();
            Aov.CheckAovMode();
            Aov.RegisterAvoNoti();

            CheckApi.isAppRunning = CheckApi.AppIsRunning();
            CheckApi.isZigoo = CheckApi.IsValsalin();
            CheckApi.isSupportDefaultColorMode = CheckApi.IsSupportDefaultColorMode();
            CheckApi.isSupportEuropeanModel = CheckApi.IsSupportEuropeanModel();
            //force exit
            if (!KeyPadCheck.CheckForceExit(EntryPara.force_exit))
            {
                CommLogger.Error("App Force exit!!");
                App.Exit();
                return;
            }
            //for cmd
            if (!KeyPadCheck.CheckCmd(EntryPara.cmd))
            {
                return;
            }

            if (!KeyPadCheck.CheckType(EntryPara.type, EntryPara.tts, EntryPara.launch_mode))
            {
                return;
            }

            if (!KeyPadCheck.CheckContex(EntryPara.context))
            {
                return;
            }

            if (!KeyPadCheck.CheckSkipDone(EntryPara.skipdone))
            {
                return;
            }

            if (!KeyPadCheck.CheckTouchControl())
            {
                return;
            }

            KeyPadCheck.OnAppShow();
            OnShow();
            // Incremented after OnShow even when OnShow returned early without creating a layout.
            KeyPadCheck.LaunchTimes++;
        }

        /// <summary>
        /// After the unsubscribe, an exit event no longer reaches OnExitEvent. KeyPadMgr, XmlParse
        /// and ViewSwitchMgr are each destroyed and cleared, and the counter is reset. The AppEntry
        /// singleton itself is not cleared.
        /// </summary>
        public void OnEnd()
        {
            CommLogger.Error("--------<< OnEnd >>----------");
            EventMgr.Instance.ExitEvent -= new EventMgr.ExitEventHandler(OnExitEvent);

            OnDestory();
            Instance.EntryPara.preAppId = null;
            Instance.EntryPara.preCmd = null;
            Instance.EntryPara.preContext = null;
            Instance.EntryPara.preType = null;
            //Close xml and delete xml resource
            if (XmlParse.Instance != null)
            {
                XmlParse.Instance.OnEnd();
                XmlParse.Instance = null;
            }

            if (ViewSwitchMgr.Instance != null)
            {
                ViewSwitchMgr.Instance.OnDestory();
                ViewSwitchMgr.Instance = null;
                GC.Collect();
            }

            KeyPadCheck.LaunchTimes = 0;

            System.GC.Collect();
            System.GC.SuppressFinalize(this);
        }
    }
}
