/*
 * Runs the keypad app's lifecycle through a lazily created singleton. OnInit stores the NUIApp,
 * subscribes OnExitEvent and records in InitSuccFlg whether KeyPadMgr initialised. OnStart reports
 * a KPI INIT event and calls OnStartNormal, which runs environment checks (two of them on worker
 * threads), then passes the launch parameters in EntryParameters through a chain of gates that
 * return at the first failure, and finally marks the app shown and calls OnShow. OnShow picks a
 * view type and layout from ViewTypes, stored state, preferences and the caller, then routes to a
 * Show* helper; every helper ends in OnCreate, which hands the layout to KeyPadMgr. OnExitEvent
 * and the OnEnd/OnDestory pair undo this: they hide the pad, clear the previous parameters and
 * release the manager singletons.
 */
using System;
using System.Threading;
using Tizen.Applications;
using VirtualRemoteTextResources;
using Tizen.TV.Application.Window;
using Tizen.TV.Application;


namespace Tizen.Tv.App.CoBA.VRView.NUI
{
    /// <summary>
    /// Holds only the NUIApp handle and the init flag; the view state it reads and writes lives in
    /// static classes such as ViewTypes, EntryParameters, CheckApi and PreferenceLoc, so it
    /// outlives this instance.
    /// </summary>
    internal class AppEntry
    {
        /// <summary>
        /// Null until OnInit runs; the force-exit path in OnStartNormal and AppStates.OnAppHide in
        /// OnExitEvent both use it, so neither should run before OnInit.
        /// </summary>
        public NUIApp App = null;
        private static AppEntry instance;
        /// <summary>
        /// Only the constructor assigns it, and it assigns null, so CurrentFocus returns null.
        /// </summary>
        private readonly string currentFocus = null;

        internal enum PADSTATE
        {
            HIDE = 0,
            SHOW = 1,
            PAUSE = 2,
        };

        public static int LaunchTimes { get; set; }
        public static bool SettingCreateFinished { get; set; }

        /// <summary>
        /// Becomes true only when KeyPadMgr.OnInit succeeds. If it stays false, the whole show path
        /// still runs, including state changes, vconf writes and TTS, but OnCreate never reaches
        /// KeyPadMgr.OnStart.
        /// </summary>
        private bool InitSuccFlg = false;
        public string CurrentFocus
        {
            get {return currentFocus;}
        }

        /// <summary>
        /// Private, so instances come only from the Instance getter. Every new instance also clears
        /// the static AppStates.IconifyFlag.
        /// </summary>
        private AppEntry()
        {
            CommLogger.Error("[PERFORMANCE_TEST] AppEntry");

            InitSuccFlg = false;
            this.App = null;
            this.currentFocus = null;
            AppStates.IconifyFlag = false;
        }

        /// <summary>
        /// Logs and nothing more; it releases nothing.
        /// </summary>
        ~AppEntry()
        {
            CommLogger.Error("[PERFORMANCE_TEST] ~AppEntry");
        }

        /// <summary>
        /// The getter creates the instance on first read. Assigning null through the setter means
        /// the next read builds a fresh instance, which runs the constructor again and resets
        /// AppStates.IconifyFlag.
        /// </summary>
        internal static AppEntry Instance
        {
            get
            {
                if (AppEntry.instance == null)
                {
                    AppEntry.instance = new AppEntry();
                }
                return AppEntry.instance;
            }

            set
            {
                AppEntry.instance = value;
            }
        }

        /// <summary>
        /// Clears only the current launch parameters; the pre* fields are cleared in OnEnd and
        /// OnExitEvent. With type null, OnStartNormal skips its whole environment-check block.
        /// </summary>
        internal void InitPara()
        {
            // init the para to null
            EntryParameters.type = null;
            EntryParameters.appID = null;
            EntryParameters.cmd = null;
            EntryParameters.context = null;
            EntryParameters.force_exit = null;
            EntryParameters.launch_mode = null;
            EntryParameters.pretype = null;
        }

        /// <summary>
        /// Must run before OnStart, because OnCreate depends on InitSuccFlg. Each call adds another
        /// ExitEvent subscription, and only OnEnd removes one.
        /// </summary>
        internal void OnInit(ref NUIApp app)
        {
            CommLogger.Error("[PERFORMANCE_TEST] OnInit START");

            this.App = app;
            EventMgr.Instance.ExitEvent += OnExitEvent;

            //init
            if (KeyPadMgr.Instance.OnInit(ref app))
            {
                InitSuccFlg = true;
            }
            else
            {
                //failure
                CommLogger.Error("Init failure, Please check your enviroment!!");
            }

            CommLogger.Error("[PERFORMANCE_TEST] OnInit END");
        }

        /// <summary>
        /// The KPI INIT event is reported before OnStartNormal runs, so it is sent even when a
        /// later gate returns early and nothing is shown.
        /// </summary>
        internal void OnStart()
        {
            CommLogger.Error("[PERFORMANCE_TEST] OnStart START");

            //Kpi_Process_INIT
            EventMgr.Instance.OnKpiProcessEvent(TypeDef.KPIEvents.INIT, "", null);

            OnStartNormal();

            CommLogger.Error("[PERFORMANCE_TEST] OnStart END");
        }

        /// <summary>
        /// Removes the ExitEvent handler first, then ends each manager singleton and sets its
        /// Instance to null. The previous-launch parameters are cleared here as well as in
        /// OnExitEvent.
        /// </summary>
        internal void OnEnd()
        {
            CommLogger.Error("[PERFORMANCE_TEST] OnEnd START");

            EventMgr.Instance.ExitEvent -= OnExitEvent;

            //OnDestory android KeyPadMgr end uielements: now need to end in OnEnd
            if (KeyPadMgr.Instance != null)
            {
                KeyPadMgr.Instance.OnEnd();
                KeyPadMgr.Instance = null;
            }

            //Restore all para
            EntryParameters.preAppId = null;
            EntryParameters.preCmd = null;
            EntryParameters.preContext = null;
            EntryParameters.preType = null;

            //delete the parameter
            if (XmlParse.Instance != null)
            {
                XmlParse.Instance.OnEnd();
                XmlParse.Instance = null;
            }
            // delete the ViewSwitch
            if (ViewSwitchMgr.Instance != null)
            {
                ViewSwitchMgr.Instance.OnDestory();
                ViewSwitchMgr.Instance = null;
            }

            CommLogger.Error("[PERFORMANCE_TEST] OnEnd END");
        }

        /// <summary>
        /// Handles only KeyPadMgr and calls its OnDestory, not OnEnd. XmlParse and ViewSwitchMgr
        /// are released only in OnEnd.
        /// </summary>
        internal void OnDestory()
        {
            CommLogger.Error("[PERFORMANCE_TEST] OnDestory START");

            //delete the memory if necessary
            if (KeyPadMgr.Instance != null)
            {
                KeyPadMgr.Instance.OnDestory();
                KeyPadMgr.Instance = null;
            }

            CommLogger.Error("[PERFORMANCE_TEST] OnDestory END");
        }

        /// <summary>
        /// Runs on WorkThread.avoCheckThread, started at the end of OnStartNormal's check block. It
        /// runs alongside the rest of OnStartNormal and OnShow, and no code here waits for it.
        /// </summary>
        private static void ThreadAvoCheck()
        {
            CommLogger.Error("KeyPadCheck.GetSettingsMode");

            //Check Aov mode in ch+/*list and sort ch list in TTX.
            Aov.CheckAovMode();

            //Register Noti
            Aov.RegisterAvoNoti();

            CommLogger.Error("Aov.CheckAovMode");
        }

        /// <summary>
        /// Runs on WorkThread.valsalinCheckThread, which is started only for option-type launches.
        /// Its only effect is storing the CheckValsalinDTV result into the static
        /// TVProductCheck.IsValsalinDTV.
        /// </summary>
        private static void ThreadValsalinCheck()
        {
            CommLogger.Error("TVProductCheck.IsValsalin");
            //Check valsalin.
            TVProductCheck.IsValsalinDTV = TVProductCheck.CheckValsalinDTV();
            CommLogger.Error("TVProductCheck.CheckValsalinDTV End");
        }

        /// <summary>
        /// The environment checks run only when type is non-null and not exactly "SETTING". Every
        /// launch then passes the gates in order: context, type, force-exit, touch control, focused
        /// app. Example: type "SETTING" skips the checks and the threads but still goes through
        /// every gate before OnShow.
        /// </summary>
        private void OnStartNormal()
        {
            CommLogger.Error("[PERFORMANCE_TEST] OnStartNormal START");

            // Return directly when the cmdline  is NULL
            if (EntryParameters.type != null && EntryParameters.type != "SETTING")
            {
                /* thread start here */
                WorkThread.valsalinCheckThread = null;

                if(KeyPadCheck.CheckTypeIsOption(EntryParameters.type))
                {
                    // TVProductCheck.IsValsalinDTV is written from this worker thread, so code that
                    // reads it before the thread ends sees the previous value.
                    WorkThread.valsalinCheckThread = new System.Threading.Thread(ThreadValsalinCheck);
                    WorkThread.valsalinCheckThread?.Start();
                }

                //Mbr mode -> Enable/Disable ch+ list and EPG
                CommLogger.Error("[PERFORMANCE_TEST] MbrCheck.CheckMbrMode");
                // These synchronous checks finish before OnShow, so their results are ready when
                // OnShow and the Show* helpers read them.
                MbrCheck.CheckMbrMode();

                //Check settings
                CommLogger.Error("[PERFORMANCE_TEST] KeyPadCheck.GetSettingsMode");
                KeyPadCheck.GetSettingsMode();

                //Check app running : from settings
                CommLogger.Error("[PERFORMANCE_TEST] CheckApi.isAppRunning ");
                // The results are cached in static CheckApi fields. OnShow's option branch, for
                // example, reads isSupportDefaultColorMode to decide whether a "switch_color"
                // launch gets the color pad.
                CheckApi.isAppRunning = CheckApi.AppIsRunning();

                CommLogger.Error("[PERFORMANCE_TEST] EnviromentCheck.IsSupportDefaultColorMode");
                CheckApi.isSupportDefaultColorMode = EnviromentCheck.IsSupportDefaultColorMode();

                CommLogger.Error("[PERFORMANCE_TEST] EnviromentCheck.IsEuropeanModel");
                CheckApi.isSupportEuropeanModel = EnviromentCheck.IsEuropeanModel();

                CommLogger.Error($"DefaultColor: {CheckApi.isSupportDefaultColorMode}, Europe: {CheckApi.isSupportEuropeanModel}");

                // Started last, after the synchronous checks, so it cannot delay them.
                WorkThread.avoCheckThread = new System.Threading.Thread(ThreadAvoCheck);
                WorkThread.avoCheckThread.Start();
            }//else continue
            //Check cmdline is OK
            CommLogger.Error("[PERFORMANCE_TEST] KeyPadCheck.CheckContex");
            // A bad context ends the start silently: no exit, no KPI event, no vconf write.
            if (!KeyPadCheck.CheckContex(EntryParameters.context))
            {
                return;
            }

            //Check the validity of Type ,TYPE=setting/number...
            CommLogger.Error("[PERFORMANCE_TEST] KeyPadCheck.CheckType");
            // A type rejected by CheckType, which also receives tts and launch_mode, ends the
            // start here as well, with nothing shown.
            if (!KeyPadCheck.CheckType(EntryParameters.type, EntryParameters.tts, EntryParameters.launch_mode))
            {
                //none of vailed type found,do nothing
                return;
            }

            //FORCE_EXIT = 0 / FORCE_EXIT = 1
            CommLogger.Error("[PERFORMANCE_TEST] CheckForceExit");
            // Only a false result from CheckForceExit takes this path. The app exits first, then
            // KPI REMOVE is reported and the pad-show vconf is set to 0.
            if (!KeyPadCheck.CheckForceExit(EntryParameters.force_exit))
            {
                CommLogger.Error("App Force exit!!");
                AppEntry.Instance.App.Exit();
                //send kpi event
                EventMgr.Instance.OnKpiProcessEvent(TypeDef.KPIEvents.REMOVE, "", null);
                CheckApi.SetPadShowVconf(0);
                return;
            }

            CommLogger.Error("[PERFORMANCE_TEST] KeyPadCheck.CheckTouchControl");
            // Same silent return as the context check when touch control is not allowed.
            if (!KeyPadCheck.CheckTouchControl())
            {
                return;
            }

            CommLogger.Error("[PERFORMANCE_TEST] CheckApi.CheckFocusedApp");
            // No pad is shown while "org.tizen.tv.swu" holds focus.
            if (CheckApi.CheckFocusedApp("org.tizen.tv.swu"))
            {
                return;
            }

            //Status transition
            CommLogger.Error("[PERFORMANCE_TEST] AppStates.OnAppShow");
            // The app state moves to shown before OnShow picks and creates a view.
            AppStates.OnAppShow();
            OnShow();

            CommLogger.Error("[PERFORMANCE_TEST] OnStartNormal END");
        }

        /// <summary>
        /// Subscribed by OnExitEvent. It unsubscribes itself first, so one exit produces one
        /// re-show after a display switch. It then clears the "display.switch_pad" flag that
        /// OnExitEvent set.
        /// </summary>
        private void OnFinishedDisplaySwitchEvent()
        {
            // remove the old callback event from event manager
            EventMgr.Instance.FinishedDisplaySwitchEvent -= OnFinishedDisplaySwitchEvent;

            // show keypad or show setting
            OnShow();

            if (PreferenceLoc.Contains("display.switch_pad"))
            {
                PreferenceLoc.Set("display.switch_pad", false);
            }
        }

        /// <summary>
        /// The branches are tested in order and the first match wins: setting layout, setting
        /// requested by state or preference, tvctx-manager caller, number layouts, special number
        /// layouts, option, playback, color, secret, and otherwise invalid. Only branches that fall
        /// through reach the setting-preference handling, the TTS guide and the "pad.show.state"
        /// write.
        /// </summary>
        private void OnShow()
        {
            CommLogger.Error($"[PERFORMANCE_TEST] OnShow START: {EntryParameters.type}, {ViewTypes.realPadType}, {ViewTypes.viewType}, {EntryParameters.appID}");

            string stateType;
            // The stored "type" state is compared below with "setting", "none", "number" and
            // "option".
            CheckApi.GetState("type", out stateType);

            // A layout that is already the setting layout always wins, whatever the stored state
            // or the caller.
            if (ViewTypes.realPadType == ResourceDef.LayoutSetting)
            {
                ViewTypes.viewType = ViewTypes.ViewType.E_VIEW_SETTING;
                ViewTypes.realPadType = ResourceDef.LayoutSetting;
                ShowSetting();
            }
            else if (((stateType == "setting") ||
                      (PreferenceLoc.Contains("display.pad") &&
                       PreferenceLoc.GetString("display.pad") == "setting")) &&
                     (ViewTypes.viewType == ViewTypes.ViewType.E_VIEW_NUMBER ||
                      ViewTypes.viewType == ViewTypes.ViewType.E_VIEW_OPTION))
            {
                // A setting request keeps IP, PIN, SPIN and ZIP number pads as they are. Example:
                // viewType NUMBER with LayoutNumPin shows the pin pad, while viewType NUMBER with
                // LayoutNumDefault switches to the settings view.
                if ((ViewTypes.viewType == ViewTypes.ViewType.E_VIEW_NUMBER) &&
                    ((ViewTypes.realPadType == ResourceDef.LayoutNumIp) ||
                     (ViewTypes.realPadType == ResourceDef.LayoutNumPin)      ||
                     (ViewTypes.realPadType == ResourceDef.LayoutNumSpin)     ||
                     (ViewTypes.realPadType == ResourceDef.LayoutNumZip)))
                {
                    KeyPadCheck.GetRunningCondtion(EntryParameters.launch_mode);
                    ViewTypes.viewType = ViewTypes.ViewType.E_VIEW_NUMBER;
                    ShowNumList();
                }
                else
                {
                    if (ViewTypes.viewType == ViewTypes.ViewType.E_VIEW_NUMBER)
                    {
                        KeyPadCheck.DecideKeyLayout();
                        // Saves the number layout into KeyPadSetting.KeyPadType before realPadType
                        // is overwritten with LayoutSetting below.
                        KeyPadSetting.KeyPadType = ViewTypes.realPadType;
                    }
                    ViewTypes.viewType = ViewTypes.ViewType.E_VIEW_SETTING;
                    // launch from tvold Key2 PAD  save the appID.
                    KeyPadSetting.LastCaller = EntryParameters.appID;
                    ViewTypes.realPadType = ResourceDef.LayoutSetting;
                    ShowSetting();
                }
            }
            else if ((stateType != "none") &&
                     (EntryParameters.appID == "tvctx-manager") &&
                     CheckApi.CurrentFullAppId != "org.tizen.epg" &&
                     (ViewTypes.viewType == ViewTypes.ViewType.E_VIEW_NUMBER ||
                      ViewTypes.viewType == ViewTypes.ViewType.E_VIEW_OPTION))
            {
                // Reached only when the caller is "tvctx-manager", the stored state is not "none",
                // the focused app is not the EPG and the view is number or option. A stored state
                // of "setting" with such a view was already taken by the previous branch.
                KeyPadCheck.GetRunningCondtion(EntryParameters.launch_mode);

                // A state other than "number" or "option" leaves viewType and realPadType
                // unchanged, and DecideKeyLayout then runs on the current values.
                if (stateType == "number")
                {
                    ViewTypes.viewType = ViewTypes.ViewType.E_VIEW_NUMBER;
                    ViewTypes.realPadType = ResourceDef.LayoutNumDefault;
                }
                else if (stateType == "option")
                {
                    ViewTypes.viewType = ViewTypes.ViewType.E_VIEW_OPTION;
                    ViewTypes.realPadType = ResourceDef.LayoutOPTDefault;
                }

                KeyPadCheck.DecideKeyLayout();

                ShowNumList();
            }
            else if ((ViewTypes.realPadType == ResourceDef.LayoutNumWeb)        ||
                     (ViewTypes.realPadType == ResourceDef.LayoutNumDefault)    ||
                     (ViewTypes.realPadType == ResourceDef.LayoutTVZapping)     ||
                     (ViewTypes.realPadType == ResourceDef.LayoutTVTtx)         ||
                     (ViewTypes.realPadType == ResourceDef.LayoutTVEgp)         ||
                     (ViewTypes.realPadType == ResourceDef.LayoutNumDefaultTtx) ||
                     (ViewTypes.realPadType == ResourceDef.LayoutMbrNumDefault))
            {
                // The osd_type vconf is written asynchronously, and drawing continues without
                // waiting for it.
                Tizen.TV.System.Vconf.SetStringAsync("memory/function-osd/osd_type", "number");

                CommLogger.Error($"{KeyPadSetting.KeyPadType}, {ViewTypes.realPadType}");
                // Layout selection runs again only when the requested layout differs from the one
                // recorded in KeyPadSetting. Example: LayoutNumWeb requested while KeyPadType
                // holds LayoutNumDefault triggers DecideKeyLayout.
                if (ViewTypes.realPadType != KeyPadSetting.KeyPadType)
                {
                    KeyPadCheck.DecideKeyLayout();
                }

                CommLogger.Error($"load number keypad, {ViewTypes.realPadType}, {ViewTypes.viewType}, {CheckApi.isMhegHbbtvTTXType}");
                // Each of the seven outer layouts matches one of the two inner conditions, so
                // every path through this branch ends in ShowNumList with a number view.
                if (ViewTypes.realPadType == ResourceDef.LayoutNumDefault || ViewTypes.realPadType == ResourceDef.LayoutNumWeb)
                {
                    KeyPadCheck.GetRunningCondtion(EntryParameters.launch_mode);
                    ViewTypes.viewType = ViewTypes.ViewType.E_VIEW_NUMBER;
                    ShowNumList();
                }
                else if (ViewTypes.realPadType == ResourceDef.LayoutTVZapping || ViewTypes.realPadType == ResourceDef.LayoutTVTtx || ViewTypes.realPadType == ResourceDef.LayoutTVEgp ||
                        ViewTypes.realPadType == ResourceDef.LayoutNumDefaultTtx || (ViewTypes.viewType == ViewTypes.ViewType.E_VIEW_CHANNEL) || ViewTypes.realPadType == ResourceDef.LayoutMbrNumDefault ||
                        EntryParameters.launch_mode == "switch_channel")
                {
                    if (EntryParameters.launch_mode?.Contains("display_number") == true || CheckApi.isMhegHbbtvTTXType)
                    {
                        KeyPadCheck.GetRunningCondtion(EntryParameters.launch_mode);
                        ViewTypes.viewType = ViewTypes.ViewType.E_VIEW_NUMBER;
                        ShowNumList();
                    }
                    else
                    {
                         KeyPadCheck.GetRunningCondtion(EntryParameters.launch_mode);
                         ViewTypes.viewType = ViewTypes.ViewType.E_VIEW_NUMBER;
                        ShowNumList();
                    }
                }
            }
            else if ((ViewTypes.realPadType == ResourceDef.LayoutNumSpin) ||
                     (ViewTypes.realPadType == ResourceDef.LayoutNumPin)  ||
                     (ViewTypes.realPadType == ResourceDef.LayoutNumIp)   ||
                     (ViewTypes.realPadType == ResourceDef.LayoutNumZip)  ||
                     (ViewTypes.realPadType == ResourceDef.LayoutNumCHEdit))
            {
                CommLogger.Error("load " + EntryParameters.type + " keypad");
                Tizen.TV.System.Vconf.SetStringAsync("memory/function-osd/osd_type", "number");

                ViewTypes.viewType = ViewTypes.ViewType.E_VIEW_NUMBER;

                // On Pen-see products, a PIN or IP type returns here with nothing shown. viewType
                // and the osd_type vconf have already been set, but the TTS guide and
                // "pad.show.state" are skipped.
                if (TVProductCheck.IsPenSeeProduct() &&
                    ((EntryParameters.type == ResourceDef.LayoutNumPin) || (EntryParameters.type == ResourceDef.LayoutNumIp)))
                {
                    CommLogger.Error("load pensee Numberpad, Not support now!!");
                    return;
                }

                CommLogger.Error("load Numberpad");
                KeyPadCheck.GetRunningCondtion(EntryParameters.launch_mode);
                ShowNumList();
            }
            else if (KeyPadCheck.CheckTypeIsOption(EntryParameters.type) || KeyPadMemory.CheckMemoryOption())
            {
                CommLogger.Error("load Option keypad");
                if (CheckApi.isSupportDefaultColorMode && EntryParameters.launch_mode == "switch_color")
                {
                    ViewTypes.viewType = ViewTypes.ViewType.E_VIEW_COLOR;
                    Tizen.TV.System.Vconf.SetStringAsync("memory/function-osd/osd_type", "color");
                    ShowColor();
                }
                else
                {
                    ViewTypes.viewType = ViewTypes.ViewType.E_VIEW_OPTION;
                    Tizen.TV.System.Vconf.SetStringAsync("memory/function-osd/osd_type", "option");

                    KeyPadCheck.DecideKeyLayout();
                    KeyPadCheck.GetRunningCondtion(EntryParameters.launch_mode);
                    ShowNumList();
                }
            }
            else if (ViewTypes.realPadType == "playback")
            {
                CommLogger.Error("load playback keypad");
                Tizen.TV.System.Vconf.SetStringAsync("memory/function-osd/osd_type", "playback");
                ViewTypes.viewType = ViewTypes.ViewType.E_VIEW_PLAYBACK;
                ShowPlayback();
            }
            else if (EntryParameters.type == "color")
            {
                CommLogger.Error("load color keypad");
                Tizen.TV.System.Vconf.SetStringAsync("memory/function-osd/osd_type", "color");
                ViewTypes.viewType = ViewTypes.ViewType.E_VIEW_COLOR;
                ShowColor();
            }
            else if (EntryParameters.type == "secret")
            {
                CommLogger.Error("load secret keypad");
                Tizen.TV.System.Vconf.SetStringAsync("memory/function-osd/osd_type", "secure");
                ViewTypes.viewType = ViewTypes.ViewType.E_VIEW_SECRET;
                ShowSecure();
            }
            else
            {
                //Not support now!!
                CommLogger.Error("**** invalid type!! Not support now!! ****");

                // In test-layout mode the raw launch type is used as the layout name, so any
                // layout can be opened by its type. Outside test mode nothing is shown.
                if (ResourceDef.TestLayout)
                {   //test Mode for view all keypad , launch with -type
                    CommLogger.Error("Test Mode is true!!");
                    ViewTypes.realPadType = EntryParameters.type;
                    ShowNumList();
                }

                return;
            }

            // "hide.setting.by_item" survives a settings launch only from the three listed
            // callers, and only the btaudiolist caller creates it. Example: a caller of
            // org.tizen.menu keeps an existing flag but never sets one.
            if (ViewTypes.viewType == ViewTypes.ViewType.E_VIEW_SETTING)
            {
                //maybe before the btaudiolist app launch ,the appID being null.
                if (PreferenceLoc.Contains("hide.setting.by_item") &&
                    (EntryParameters.appID != "org.tizen.btaudiolist"       &&
                     EntryParameters.appID != "org.tizen.menu"              &&
                     EntryParameters.appID != "com.quavilor.tv.projectorsetting"))
                {
                    PreferenceLoc.Remove("hide.setting.by_item");
                }
                if (!PreferenceLoc.Contains("hide.setting.by_item") &&
                    EntryParameters.appID == "org.tizen.btaudiolist")
                {
                    PreferenceLoc.Set("hide.setting.by_item", true);
                }
            }

            // The voice guide and "pad.show.state" are reached only by branches that did not
            // return early.
            TTSHelper.Instance.PlayLayoutVoiceGuide();
            PreferenceLoc.Set("pad.show.state", true);
            CommLogger.Error("[PERFORMANCE_TEST] OnShow END");
        }

        /// <summary>
        /// &amp;&amp; binds tighter than ||, so the HDMI guide plays either in multi-view with
        /// focus on sub1, or in single view with an HDMI source. The TV guide covers the main
        /// viewer and hbbtv. Otherwise a single space is spoken unless playEmptyTTS is false or the
        /// command was "hide".
        /// </summary>
        private void OnExitEvent(bool playEmptyTTS = true, bool isPreHide = false)
        {
            CommLogger.Error("---------<< OnExitEvent >>------------");

            if (MutiView.IsMutiView && MutiView.FocusId == "org.tizen.tv-viewer-sub1" ||
               !MutiView.IsMutiView && SourceCheck.GetSourceType() != null && SourceCheck.GetSourceType().Contains("SOURCE_TYPE_HDMI"))
            {
                string strSID_HBMODE_HDMI = VirtualRemoteTextResources.Resources.ResourceManager.GetString("SID_HDMI", VirtualRemoteTextResources.Resources.Culture);
                TTSHelper.Instance.PlayVoiceGuide(strSID_HBMODE_HDMI);
            }
            else if ((MutiView.IsMutiView && MutiView.FocusId == "org.tizen.tv-viewer") ||
                    CheckApi.CheckFocusedApp("org.tizen.tv-viewer") || CheckApi.CheckFocusedApp("org.tizen.hbbtv"))
            {
                string strSID_HBMODE_TV = VirtualRemoteTextResources.Resources.ResourceManager.GetString("SID_TV", VirtualRemoteTextResources.Resources.Culture);
                TTSHelper.Instance.PlayVoiceGuide(strSID_HBMODE_TV);
            }
            else
            {
                if (playEmptyTTS && EntryParameters.cmd != "hide")
                {
                    TTSHelper.Instance.PlayVoiceGuide(" ");
                }
            }

            // support the tts for switch display
            EventMgr.Instance.FinishedDisplaySwitchEvent -= OnFinishedDisplaySwitchEvent;
            EventMgr.Instance.FinishedDisplaySwitchEvent += OnFinishedDisplaySwitchEvent;
            // Read and cleared by OnFinishedDisplaySwitchEvent once the display switch finishes.
            PreferenceLoc.Set("display.switch_pad", true);

            CbMessageBox.Instance.Hide();

            //setting pad timer clear
            LaunchCountMemory.SetSwitch((int)SwitchType.LAUNCH_SWITCH_DEFAULT);

            // With isPreHide set the app is not hidden here, but every other cleanup step still
            // runs.
            if (!isPreHide)
            {
                // exit normal , for hide cmd , display hide pad
                AppStates.OnAppHide(this.App);
            }

            // The flag is kept only while the settings view is current; leaving from any other
            // view drops it.
            if (ViewTypes.viewType != ViewTypes.ViewType.E_VIEW_SETTING &&
                PreferenceLoc.Contains("hide.setting.by_item"))
            {
                PreferenceLoc.Remove("hide.setting.by_item");
            }

            // Restore the pre PARA
            EntryParameters.preAppId = null;
            EntryParameters.preCmd = null;
            EntryParameters.preContext = null;
            EntryParameters.preType = null;

            // Releases the grabbed keys as the final step of the exit.
            KeyMap.Instance.UnGrabKey();
        }

        /// <summary>
        /// Writes osd_type "number" even for the settings view. It removes the "display.pad"
        /// preference so that preference cannot send OnShow back to settings on the next show.
        /// </summary>
        private void ShowSetting()
        {
            CommLogger.Error("[PERFORMANCE_TEST] ShowSetting START");

            Tizen.TV.System.Vconf.SetStringAsync("memory/function-osd/osd_type", "number");

            ViewTypes.viewType = ViewTypes.ViewType.E_VIEW_SETTING;

            // The menu app is paused whenever it has focus while settings open.
            if(CheckApi.CurrentPartialAppId == "org.tizen.menu")
            {
                CommLogger.Error("Focus On : " + CheckApi.CurrentPartialAppId + ", Pause menu app!!");
                AppManagerExtension.PauseApp("org.tizen.menu");
            }

            if (PreferenceLoc.Contains("display.pad"))
            {
                PreferenceLoc.Remove("display.pad");
            }

            OnCreate(ViewTypes.realPadType, TypeDef.Direction.Bottom, TypeDef.GuideType.NONE, ViewTypes.viewType);

            CommLogger.Error("[PERFORMANCE_TEST] ShowSetting END");
        }

        /// <summary>
        /// The menu app is paused for option views and for number pads other than IP, PIN, SPIN and
        /// ZIP; with those four the menu keeps running. The layout is remembered before creation,
        /// so it is recorded even if OnCreate does nothing because init failed.
        /// </summary>
        private void ShowNumList()
        {
            CommLogger.Error("[PERFORMANCE_TEST] ShowNumList START");

            if(CheckApi.CurrentPartialAppId == "org.tizen.menu")
            {
                if(ViewTypes.ViewType.E_VIEW_OPTION == ViewTypes.viewType)
                {
                    CommLogger.Error("Focus On : " + CheckApi.CurrentPartialAppId + ", Pause menu app!!");
                    AppManagerExtension.PauseApp("org.tizen.menu");
                }
                else
                {
                    if ((ViewTypes.realPadType != ResourceDef.LayoutNumIp)   &&
                        (ViewTypes.realPadType != ResourceDef.LayoutNumPin)  &&
                        (ViewTypes.realPadType != ResourceDef.LayoutNumSpin) &&
                        (ViewTypes.realPadType != ResourceDef.LayoutNumZip))
                    {
                        CommLogger.Error("Focus On : " + CheckApi.CurrentPartialAppId + ", Pause menu app!!");
                        AppManagerExtension.PauseApp("org.tizen.menu");
                    }
                }
            }

            // remember the layout type..
            KeyPadMemory.Remember(ViewTypes.realPadType);

            OnCreate(ViewTypes.realPadType, TypeDef.Direction.Bottom, TypeDef.GuideType.NONE, ViewTypes.viewType);

            CommLogger.Error("[PERFORMANCE_TEST] ShowNumList END");
        }

        /// <summary>
        /// The secure, color and playback helpers share one rule: white and metal get their own
        /// layouts, and any other color type falls back to black. They call OnCreate with its
        /// default direction, guide and view type.
        /// </summary>
        private void ShowSecure()
        {
            CommLogger.Error("[PERFORMANCE_TEST] ShowSecure START");

            KeyPadCheck.SCColorType scType = KeyPadCheck.GetSCColor();
            CommLogger.Error($"ShowSecur: {scType}");

            if (scType == KeyPadCheck.SCColorType.EColor_White)
            {
                OnCreate(ResourceDef.LayoutWhiteSecureCircle);
            }
            else if (scType == KeyPadCheck.SCColorType.EColor_Metal)
            {
                OnCreate(ResourceDef.LayoutMetalSecureCircle);
            }
            else
            {
                OnCreate(ResourceDef.LayoutBlackSecureCircle);
            }

            CommLogger.Error("[PERFORMANCE_TEST] ShowSecure END");
        }

        private void ShowColor()
        {
            CommLogger.Error("[PERFORMANCE_TEST] ShowColor START");

            KeyPadCheck.SCColorType scType = KeyPadCheck.GetSCColor();
            CommLogger.Error($"ShowColor: {scType}");

            if (scType == KeyPadCheck.SCColorType.EColor_White)
            {
                OnCreate(ResourceDef.LayoutWhiteColorCircle);
            }
            else if (scType == KeyPadCheck.SCColorType.EColor_Metal)
            {
                OnCreate(ResourceDef.LayoutMetalColorCircle);
            }
            else
            {
                OnCreate(ResourceDef.LayoutBlackColorCircle);
            }

            CommLogger.Error("[PERFORMANCE_TEST] ShowColor END");
        }

        private void ShowPlayback()
        {
            CommLogger.Error("[PERFORMANCE_TEST] ShowPlayback START");

            KeyPadCheck.SCColorType scType = KeyPadCheck.GetSCColor();
            CommLogger.Error($"ShowPlayBack: {scType}");

            if (scType == KeyPadCheck.SCColorType.EColor_White)
            {
                OnCreate(ResourceDef.LayoutWhiteCirclePlayBack);
            }
            else if (scType == KeyPadCheck.SCColorType.EColor_Metal)
            {
                OnCreate(ResourceDef.LayoutMetalCirclePlayBack);
            }
            else
            {
                OnCreate(ResourceDef.LayoutBlackCirclePlayBack);
            }

            CommLogger.Error("[PERFORMANCE_TEST] ShowPlayback END");
        }

        /// <summary>
        /// Every Show* helper ends here. When KeyPadMgr init failed this only logs. Otherwise
        /// KeyPadMgr.OnStart receives the layout name with EntryParameters.pretype, the direction,
        /// the guide type and the view type.
        /// </summary>
        private void OnCreate(string name, TypeDef.Direction dir=TypeDef.Direction.None,
                              TypeDef.GuideType type=TypeDef.GuideType.NONE, ViewTypes.ViewType vType = ViewTypes.ViewType.E_VIEW_NONE)
        {
            CommLogger.Error($"[PERFORMANCE_TEST] OnAppEntry.OnCreate START: {name}, {dir}, {type}");

            if (InitSuccFlg)
            {
                KeyPadMgr.Instance.OnStart(name, EntryParameters.pretype, dir, type, vType);
            }

            CommLogger.Error("[PERFORMANCE_TEST] OnAppEntry.OnCreate END");
        }
    }
}
