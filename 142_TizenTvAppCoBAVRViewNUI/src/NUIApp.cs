/*
 * Runs a virtual remote keypad as a transparent Flux application. It turns each incoming
 * app-control request into values on the shared EntryParameters and AppStates, rejects some
 * requests early, starts background threads and restarts or flips the keypad UI. Every lifecycle
 * callback is then passed on to the registered BPIMain instances. OnCreate sets up components, the
 * window and AppEntry before the apps are told. OnAppControlReceived moves AppStates from NONE to
 * INIT, FIRST_LAUNCH and NORMAL, and ends by handing each app a dictionary copy of the request.
 * OnPause and OnResume release and re-grab keys, and OnPause branches on AppStates.IsHideSelf to
 * decide how much state to tear down.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using Tizen.Applications;
using Tizen.NUI;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.FLUX;
using Tizen.TV.FLUX.Component;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Core;
using Tizen.TV.System;
using Tizen.TV.UIFW.UIConfig;
using Window = Tizen.NUI.Window;

namespace Tizen.Tv.App.CoBA.VRView.NUI
{
    /// <summary>
    /// Application object that owns the lifecycle; the keypad logic itself lives in the static
    /// helpers and singletons it calls.
    /// </summary>
    internal class NUIApp : FluxApplication
    {
        /// <summary>
        /// Set only by SetNUIAppHander and passed by ref to AppEntry.Instance.OnInit during Init,
        /// so it is still null there unless SetNUIAppHander ran before OnCreate.
        /// </summary>
        private NUIApp nuiApp = null;
        /// <summary>
        /// Callbacks reach these in registration order through List.ForEach; nothing filters
        /// duplicates, so an app registered twice is notified twice.
        /// </summary>
        private readonly List<BPIMain> apps;
        /// <summary>
        /// Makes OnResume register the power and USB handlers only once; it is never reset, so
        /// later resumes do not register them again.
        /// </summary>
        private bool IsRegisterCallBack = false;
        /// <summary>
        /// Holds the handler from SetCheckShowStatusHandler; a later call replaces the earlier one.
        /// </summary>
        private CheckShowStatusHandler ShowStatusHandler;

        /// <summary>
        /// The list is built in the constructor so RegisterApp can run before OnCreate fans out to
        /// the apps.
        /// </summary>
        public NUIApp() : base(NUIApplication.WindowMode.Transparent)
        {
            apps = new List<BPIMain>();
        }

        internal event BPIEventDelegate BpiEvent;

        /// <summary>
        /// Invokes subscribers on the caller's thread and does nothing when none are attached.
        /// </summary>
        public void TriggerBpiEvent(BPIEvent e)
        {
            BpiEvent?.Invoke(e);
        }

        /// <summary>
        /// The ref parameter is only read; the field stores the same reference.
        /// </summary>
        internal void SetNUIAppHander(ref NUIApp app)
        {
            nuiApp = app;
        }

        internal void RegisterApp(BPIMain app)
        {
            apps.Add(app);
        }

        internal void SetCheckShowStatusHandler(CheckShowStatusHandler handler)
        {
            ShowStatusHandler = handler;
        }

        /// <summary>
        /// Resource ID of the single NUI window, as the TV window service reports it.
        /// </summary>
        internal int WindowID()
        {
            return TVWindow.GetResourceID(Window.Instance);
        }

        protected override void OnAppControlReceived(AppControlReceivedEventArgs e)
        {
            CommLogger.Error(string.Format("[PERFORMANCE_TEST] OnAppControlReceived START  {0}", AppStates.AppState));
            base.OnAppControlReceived(e);

            var ReceivedAppControl = e.ReceivedAppControl;

            // Reads the raw extra data because EntryParameters still holds the previous request
            // here. If a NUM_PIN pad was opened for app A and app B sends cmd=hide, the request is
            // dropped and nothing below runs.
            if (GetKeyValue(ReceivedAppControl, "cmd") == "hide" && EntryParameters.type == "NUM_PIN" &&
                ReceivedAppControl?.CallerApplicationId != EntryParameters.appID)
            {
                CommLogger.Error("ignore hide request from " + ReceivedAppControl?.CallerApplicationId);
                return;
            }

            // A preload (launch_mode=init) is only accepted while the state is still NONE;
            // otherwise it is ignored.
            if (GetKeyValue(ReceivedAppControl, "launch_mode") == "init")
            {
                if (AppStates.AppState != AppStates.APPSTATE.NONE)
                {
                    CommLogger.Error("preload comes but app is already running in background, return");
                    return;
                }
            }

            // The previous request's caller, command, context and type are kept before InitPara
            // clears them, so later code can compare the new request with the last one.
            EntryParameters.preAppId = EntryParameters.appID;
            EntryParameters.preCmd = EntryParameters.cmd;
            EntryParameters.preContext = EntryParameters.context;
            EntryParameters.preType = EntryParameters.type;

            AppEntry.Instance?.InitPara();

            // Keys not listed keep the values InitPara left. x and y are parsed with the invariant
            // culture, so "12.5" gives 12.5 in any locale; a missing or non-numeric value throws
            // and ends the handler.
            foreach (var keys in ReceivedAppControl?.ExtraData?.GetKeys())
            {
                var values = ReceivedAppControl?.ExtraData?.Get(keys) as string;
                switch (keys)
                {
                    case "type":
                        EntryParameters.type = values;
                        break;
                    case "cmd":
                        EntryParameters.cmd = values;
                        break;
                    case "context":
                        EntryParameters.context = values;
                        break;
                    case "tts":
                        EntryParameters.tts = values;
                        // The tts value is also passed to the TTS helper so it can decide whether
                        // to skip speech.
                        TTSHelper.Instance.TTSSkip = values;
                        break;
                    case "skipdone":
                        EntryParameters.skipdone = values;
                        break;
                    case "pretype":
                        EntryParameters.pretype = values;
                        break;
                    case "force_exit":
                        EntryParameters.force_exit = values;
                        break;
                    case "launch_mode":
                        EntryParameters.launch_mode = values;
                        break;
                    case "x":
                        EntryParameters.x = float.Parse(values, CultureInfo.InvariantCulture);
                        break;
                    case "y":
                        EntryParameters.y = float.Parse(values, CultureInfo.InvariantCulture);
                        break;
                    default:
                        break;
                }
            }

            // The caller is recorded only after parsing, which is why the hide check above
            // compares against the previous caller.
            EntryParameters.appID = ReceivedAppControl?.CallerApplicationId;
            CommLogger.Error("---------------------------------------------------------");
            CommLogger.Error("App Id: " + EntryParameters.appID + ", Type: " + EntryParameters.type + ",Cmd: " + EntryParameters.cmd +
                             ", Context: " + EntryParameters.context + ",TTS: " + EntryParameters.tts + ", SkipDone: " + EntryParameters.skipdone +
                             ",PreType: " + EntryParameters.pretype + ", ForceExit: " + EntryParameters.force_exit + ",launch_mode: " + EntryParameters.launch_mode + string.Format("AppState: {0}", AppStates.AppState));
            CommLogger.Error("---------------------------------------------------------");

            // Check type correcting
            if (EntryParameters.type == null && EntryParameters.cmd != "hide")
            {
                CommLogger.Error("Invalid NULL type , exit App!!");
                return;
            }

            // A hide is rejected on products that are neither Freestyle nor Smart Monitor when the
            // pad is not shown, was not hidden by the user setting, and IsHideSelf is set.
            CheckApi.GetPadState(out int IsPadShow, out int IsUserHideBySetting);
            if (!TVProductCheck.IsFreestyle() && !TVProductCheck.IsSmartMonitor() &&
                IsPadShow != 1 &&
                IsUserHideBySetting != 1 && EntryParameters.cmd == "hide" &&
                AppStates.IsHideSelf)
            {
                CommLogger.Error("Now Virtualremote is not shown, App send Wrong hide cmd! Exit !!");
                return;
            }

            // A false result from the command check ends handling here, as the log message says.
            if (!KeyPadCheck.CheckCmd(EntryParameters.cmd))
            {
                CommLogger.Error("Hide cmd received. App will Exit!");
                return;
            }

            // Non-preload requests start the CEC check and TV-source check on their own threads,
            // running alongside the rest of this method. Each request stores a new thread in
            // WorkThread, replacing the reference from the previous one.
            if (EntryParameters.launch_mode != "init")
            {
                WorkThread.cecCheckThread = new Thread(ThreadCECCheck);
                WorkThread.cecCheckThread.Start();
                ApisPreloading();
            }

            // Worked states: a preload moves NONE to INIT here and to FIRST_LAUNCH below. The next
            // normal request sets the pad-show vconf to 0 (unless the type is NUM_ZIP) and then
            // becomes NORMAL. A normal request with no preload goes straight from NONE to NORMAL.
            if (EntryParameters.launch_mode == "init")
            {
                ProcessFirstBoot();
                if (AppStates.AppState == AppStates.APPSTATE.NONE)
                {
                    AppStates.AppState = AppStates.APPSTATE.INIT;
                }
            }
            else
            {
                if (AppStates.AppState == AppStates.APPSTATE.NONE)
                {
                    CommLogger.Error("Now App is not under init state !!");
                    AppStates.AppState = AppStates.APPSTATE.NORMAL;
                    EventMgr.Instance.OnKpiProcessEvent(TypeDef.KPIEvents.REMOVE);
                }
                else if (AppStates.AppState == AppStates.APPSTATE.FIRST_LAUNCH)
                {
                    if (EntryParameters.type != ResourceDef.LayoutNumZip)
                    {
                        CheckApi.SetPadShowVconf(0);
                    }
                }
            }

            // On IWB products the NUM_PIN and NUM_IP pads use the flip keypad in a notification
            // window instead of restarting AppEntry. winlevel_raise puts that window at Top level
            // and raises it; otherwise it stays at Base.
            if (TVProductCheck.IsSupportIWB() &&
                (EntryParameters.type == ResourceDef.LayoutNumPin || EntryParameters.type == ResourceDef.LayoutNumIp))
            {
                CommLogger.Error($"position: {EntryParameters.x}, {EntryParameters.y}");
                if (EntryParameters.launch_mode == "winlevel_raise")
                {
                    Window.Instance.Type = WindowType.Notification;
                    Window.Instance.SetNotificationLevel(NotificationLevel.Top);
                    Window.Instance.Raise();
                }
                else
                {
                    Window.Instance.Type = WindowType.Notification;
                    Window.Instance.SetNotificationLevel(NotificationLevel.Base);
                }
                FlipKeyPad.Instance.Start();
                CommLogger.Error("<<<<Time>>>> Flip num end");
            }
            else
            {
                if (EntryParameters.launch_mode != "init")
                {
                    // Destroy comes before start so the UI is rebuilt from the new
                    // EntryParameters.
                    AppEntry.Instance.OnDestory();
                    AppEntry.Instance.OnStart();
                }
            }

            CommLogger.Error($"{AppStates.AppState}");
            // launch state
            if (AppStates.AppState == AppStates.APPSTATE.INIT)
            {
                AppStates.AppState = AppStates.APPSTATE.FIRST_LAUNCH;
            }
            else if (AppStates.AppState == AppStates.APPSTATE.FIRST_LAUNCH)
                AppStates.AppState = AppStates.APPSTATE.NORMAL;

            CommLogger.Error($"{AppStates.AppState}");
            // Apps get the request only after state and UI have been updated.
            ProcessAppControlCoba(ReceivedAppControl);
            CommLogger.Error("[PERFORMANCE_TEST] OnAppControlReceived END");
        }

        protected override void OnCreate()
        {
            CommLogger.Error("[PERFORMANCE_TEST] OnCreate START");
            // Components and blur capture are set up before base.OnCreate. Init runs after it,
            // because it configures Window.Instance. Registered apps are notified only after Init
            // finishes.
            ComponentEntry.Initialize();
            BlurCapture.Instance.Initialize();
            base.OnCreate();
            Init();
            apps.ForEach(s => s.OnCreate());
            CommLogger.Error("[PERFORMANCE_TEST] OnCreate END");
        }

        protected override void OnLocaleChanged(LocaleChangedEventArgs e)
        {
            CommLogger.Info("NUIApp.OnLocaleChanged");
            base.OnLocaleChanged(e);
            // The locale is passed as a string; a null locale reaches the apps as null.
            apps.ForEach(s => s.OnLocaleChanged(e.Locale?.ToString()));
        }

        protected override void OnLowMemory(LowMemoryEventArgs e)
        {
            CommLogger.Warn("NUIApp.OnLowMemory");
            // Apps release memory before the base handler runs.
            apps.ForEach(s => s.OnLowMemory());
            base.OnLowMemory(e);
        }

        protected override void OnPause()
        {
            CommLogger.Error(string.Format("OnPause: {0}, {1}", AppStates.IsHideSelf,
                CheckApi.IsLoadingFinished));

            // Keys are released first so a paused pad does not keep capturing remote input.
            KeyMap.Instance.UnGrabKey();
            KeyMap.Instance.UnGrabDirectionKey();

            EventMgr.Instance.OnUIHideEvent();

            // The keypad type is cleared on every pause.
            KeyPadSetting.KeyPadType = null;

            // close pad
            CheckApi.IsExit = true;
            LaunchCountMemory.SetSwitch(0);
            if (CobaExten.ExWidget != null)
            {
                CommLogger.Error("Hide Coba Extern Widget");
                CobaExten.ExWidget.OnHide();
            }
            if (PreferenceLoc.Contains("switchkey.name"))
            {
                PreferenceLoc.Remove("switchkey.name");
            }

            // IsHideSelf false: the pad is dropping focus while still counted as shown. Focus is
            // killed, the pad-show vconf is set to 2, the message box is disposed and the KPI
            // entry is removed. IsHideSelf true: AppEntry is destroyed and the previous-request
            // fields are cleared, so the next request is not compared against the hidden session.
            if (!AppStates.IsHideSelf)
            {
                BtnFocMgr.Instance.killFocus(true);
                CheckApi.SetPadShowVconf(2);
                CbMessageBox.Instance.Dispose();
                EventMgr.Instance.OnKpiProcessEvent(TypeDef.KPIEvents.REMOVE);
            }
            else
            {
                EventMgr.Instance.OnAppPauseHandlerEvent();
                if (AppEntry.Instance != null)
                {
                    AppEntry.Instance.OnDestory();

                    EntryParameters.preAppId = null;
                    EntryParameters.preCmd = null;
                    EntryParameters.preContext = null;
                    EntryParameters.preType = null;
                }

                CommLogger.Error("OnPause");
            }
            apps.ForEach(s => s.OnPause());
            base.OnPause();
            CommLogger.Info("OnPause - END");
        }

        protected override void OnResume()
        {
            CommLogger.Error("[PERFORMANCE_TEST] OnResume START");

            EventMgr.Instance.OnAppResumeHandlerEvent();

            // The number, option and setting views do not get the full key grab again; direction
            // keys are grabbed in every view. UnGrabKey before GrabKey avoids grabbing twice.
            if (ViewTypes.viewType != ViewTypes.ViewType.E_VIEW_NUMBER &&
                ViewTypes.viewType != ViewTypes.ViewType.E_VIEW_OPTION &&
                ViewTypes.viewType != ViewTypes.ViewType.E_VIEW_SETTING)
            {
                KeyMap.Instance.UnGrabKey();
                KeyMap.Instance.GrabKey();
            }
            KeyMap.Instance.GrabDirectionKey();
            CheckApi.IsExit = false;

            if (!IsRegisterCallBack)
            {
                CheckApi.RegisterPowerEventHandler();
                CheckApi.RegisterUsbConnectedEventHandler();
                IsRegisterCallBack = true;
            }
            CommLogger.Error("[PERFORMANCE_TEST] base.OnResume");
            base.OnResume();
            CommLogger.Error("[PERFORMANCE_TEST] apps.ForEach");
            apps.ForEach(s => s.OnResume());
            CommLogger.Error("[PERFORMANCE_TEST] OnResume END");
        }

        protected override void OnTerminate()
        {
            // The whole teardown runs inside a CheckDeadlock scope, which is disposed when the
            // block exits.
            using (var cd = new CheckDeadlock("OnTerminate", "OnTerminate"))
            {
                CommLogger.Error("OnTerminate");

                EventMgr.Instance.OnAppTerminateHandlerEvent();
                VrBlurView.Destory();
                TVAccess.DeRegister();
                MbrKeyCodeUpdate.Instance.OnDestory();
                MutiView.DeRegisterNotify();

                if (TVProductCheck.IsSupportIWB())
                {
                    CommLogger.Info("destroy");
                    FlipKeyPad.Instance.Destroy();
                }

                EventMgr.Instance.OnKpiProcessEvent(TypeDef.KPIEvents.REMOVE);

                // After OnEnd, AppEntry.Instance is set to null, so later code that reads it gets
                // null.
                if (AppEntry.Instance != null)
                {
                    AppEntry.Instance.OnEnd();
                    AppEntry.Instance = null;
                }

                // Apps are torn down before ComponentEntry.CleanUp and the base handler.
                apps.ForEach(s => s.OnTerminate());
                ComponentEntry.CleanUp();
                base.OnTerminate();
            }
        }

        /// <summary>
        /// Runs on a thread started by Init, alongside the rest of startup. If the XML parse fails,
        /// the stored keys for the three views are not removed and MbrKeyCodeUpdate is not created.
        /// </summary>
        private static void ThreadInit()
        {
            CommLogger.Error("ThreadInit");
            ViewSwitchMgr.Instance.OnCreate();
            KeyMap.Instance.OnCreate();


            if (!XmlParse.Instance.OnInit())
            {
                CommLogger.Error("Errors! Please check xml file!");
            }
            else
            {
                KeyMemory.Remove(CheckApi.GetFileType(ViewTypes.ViewType.E_VIEW_NUMBER));
                KeyMemory.Remove(CheckApi.GetFileType(ViewTypes.ViewType.E_VIEW_OPTION));
                KeyMemory.Remove(CheckApi.GetFileType(ViewTypes.ViewType.E_VIEW_SETTING));
                MbrKeyCodeUpdate.Instance.OnCreate();
            }
        }

        private static void ThreadCECCheck()
        {
            CommLogger.Error("ThreadCECCheck");
            // CEC flags are reset before the active-source check so it starts from a clean state.
            MbrCheck.ResetCecFlags();
            MbrCheck.CheckCecHasActiveSource();
            CommLogger.Error("CheckCecHasActiveSource");
        }

        private static void ThreadApisPreloading()
        {
            CommLogger.Error("ApisPreloading");
            TvSourceMgr.CheckTVSrouce();

            CommLogger.Error("TvSourceMgr.CheckTVSrouce");
        }

        /// <summary>
        /// Starts the TV-source check without waiting for it; the thread reference goes into
        /// WorkThread.ApisPreloadingThread.
        /// </summary>
        private static void ApisPreloading()
        {
            WorkThread.ApisPreloadingThread = new Thread(ThreadApisPreloading);
            WorkThread.ApisPreloadingThread.Start();
        }

        /// <summary>
        /// Scans the extra data one key at a time and returns the first match. It returns "" when
        /// the key is absent and null when the value is not a string, so neither matches the
        /// literal comparisons its callers make.
        /// </summary>
        private string GetKeyValue(ReceivedAppControl appControl, string request_key)
        {
            CommLogger.Error("[PERFORMANCE_TEST] GetKeyValue START");
            foreach (var keys in appControl?.ExtraData?.GetKeys())
            {
                var values = appControl?.ExtraData?.Get(keys) as string;
                if (keys == request_key)
                {
                    CommLogger.Error("[PERFORMANCE_TEST] GetKeyValue END key: " + request_key + ", value: " + values);
                    return values;
                }
            }

            CommLogger.Error("[PERFORMANCE_TEST] GetKeyValue END");
            return "";
        }

        private void ProcessFirstBoot()
        {
            CommLogger.Error("[PERFORMANCE_TEST] ProcessFirstBoot START");
            // After a factory reset, the stored launch count is written back as 0.
            if (CheckApi.IsFactoryReset())
            {
                LaunchCountMemory.WriteCurrentCountToFile(0);
            }
            KeyPlayPause.Remove();
            // A failure to store the pad-show preference is logged and swallowed so the rest of
            // first-boot handling still runs.
            try
            {
                PreferenceLoc.Set("pad.show.state", false);
            }
            catch (Exception e)
            {
                CommLogger.Error(e.Message ?? "");
            }
            EventMgr.Instance.OnKpiProcessEvent(TypeDef.KPIEvents.REMOVE);
            KeyPadMemory.Foget();
            CommLogger.Error("[PERFORMANCE_TEST] ProcessFirstBoot END");
        }

        private void ProcessAppControlCoba(ReceivedAppControl appControl)
        {
            CommLogger.Error("[PERFORMANCE_TEST] ProcessAppControlCoba START");
            // A null request is logged and no app is notified.
            if (appControl == null)
            {
                CommLogger.Error("Please check parameter!!");
                return;
            }

            var arg = new AppControlEventArgs
            {
                receivedApp = appControl,
                CallerAppId = appControl.CallerApplicationId
            };
            var extraData = appControl.ExtraData;
            // Every extra-data key is copied into a plain dictionary, with value starting as null
            // before TryGet. All apps receive the same AppControlEventArgs, so a change one app
            // makes to control is visible to the apps after it.
            arg.control = new Dictionary<string, string>();
            foreach (var key in extraData?.GetKeys())
            {
                string value = null;
                extraData?.TryGet(key, out value);
                arg.control.Add(key, value);
            }

            apps.ForEach(s => s.OnAppControlReceived(arg));
            CommLogger.Error("[PERFORMANCE_TEST] ProcessAppControlCoba END");
        }

        private void Init()
        {
            CommLogger.Error("[PERFORMANCE_TEST] Init START");
            // The window is configured before AppEntry.OnInit receives the application reference.
            InitWindow();
            AppEntry.Instance.OnInit(ref nuiApp);
            VrBlurView.OnCreate();
            TVAccess.Register();

            // XML parsing and key-map creation run on this thread while Init continues.
            var t = new Thread(ThreadInit);
            t.Start();

            MutiView.RegisterNotify();

            // On Freestyle or Smart Monitor, an empty virtual-remote vconf marks a first launch,
            // and the display.pad preference is set to "setting".
            if (TVProductCheck.IsFreestyle() || TVProductCheck.IsSmartMonitor())
            {
                var loc = Vconf.GetString("db/function-osd/virtualremote_states");
                if (string.IsNullOrWhiteSpace(loc))
                {
                    CommLogger.Info("freestyle or smartmoniter first time launch setting");
                    PreferenceLoc.Set("display.pad", "setting");
                }
            }

            // A failure loading the color chip table or registering the preset is logged and does
            // not stop startup.
            try
            {
                ColorChipTable.Instance.UpdateColorChipTable(ResourceDef.LocalResPath +
                                                             "images/CONTROL_UI/custom_colochip/CC_Control_Custom_Option_BG.json");
                ColorPresetManager.RegisterColorPreset("CC_Control_UI_Option_Key", new ColorChipDef());
            }
            catch (Exception e)
            {
                CommLogger.Error(e.Message ?? "");
            }

            CommLogger.Error("[PERFORMANCE_TEST] Init END");
        }

        private void InitWindow()
        {
            // Window-manager auxiliary hints are added before the window type and level are set.
            Window.Instance.AddAuxiliaryHint("wm.comp.win.effect.enable", "0");
            Window.Instance.AddAuxiliaryHint("wm.policy.win.iconify", "enable");
            Window.Instance.AddAuxiliaryHint("wm.ambient.app.type", "overlay");

            Window.Instance.BackgroundColor = Color.Transparent;
            // A transparent notification window at Base level that does not take focus overlays
            // the current screen; OnAppControlReceived can later raise it to Top.
            Window.Instance.Type = WindowType.Notification;
            Window.Instance.SetNotificationLevel(NotificationLevel.Base);

            Window.Instance.SetAcceptFocus(false);

            // All four orientations are allowed, so the overlay follows any screen rotation.
            Window.Instance.AddAvailableOrientation(Window.WindowOrientation.Landscape);
            Window.Instance.AddAvailableOrientation(Window.WindowOrientation.Portrait);
            Window.Instance.AddAvailableOrientation(Window.WindowOrientation.LandscapeInverse);
            Window.Instance.AddAvailableOrientation(Window.WindowOrientation.PortraitInverse);
        }
    }
}
