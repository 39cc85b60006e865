/*
 * Runs the virtual remote as a transparent overlay window and steers it through the platform
 * lifecycle callbacks. Each launch request arrives in OnAppControlReceived. That method copies its
 * extra data into AppEntry.Instance.EntryPara and keeps the previous request's values as the pre*
 * fields. It then advances the shared AppEntry.AppState and either starts the flip keypad or
 * rebuilds the AppEntry UI. Key grabs are taken in OnCreate and OnResume and released in OnPause.
 * The single static app instance is what Main runs and what the init path exits.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Tizen.Applications;
using Tizen.NUI;
using Tizen.TV.FLUX;
using Tizen.TV.UIFW.UIConfig;
using Tizen.TV.FLUX.Component;
using Tizen.TV.ContextAware;
using System.Resources;
using System.Globalization;
using Tizen.TV.System;
namespace Com.Quavilor.TV.VirtualRemote
{
    class AppMain : FluxApplication
    {
        /// <summary>
        /// Created when the type is first used, with an empty stylesheet. Main runs it, Init passes
        /// it to AppEntry, and the low-memory init path calls Exit on it.
        /// </summary>
        static AppMain app = new AppMain("");
        /// <summary>
        /// The base application is always created in the Transparent window mode, whatever
        /// stylesheet is given.
        /// </summary>
        public AppMain(string stylesheet = "" ) : base(stylesheet ,NUIApplication.WindowMode.Transparent)
        {
        }

        /// <summary>
        /// Sets up the window before AppEntry.OnInit, so AppEntry starts with the overlay window
        /// already configured.
        /// </summary>
        public void Init()
        {
            InitWindow();

            // Passes the static field by reference, so OnInit is able to reassign the instance
            // that Main runs.
            AppEntry.Instance.OnInit(ref app);
            
            // A failure in the context-aware service or in the colour chip setup is only logged,
            // so the XML parse below still runs.
            try
            {
                ContextAwareManager.InitService();
                ColorChipTable.Instance.UpdateColorChipTable(ResourceDef.LocalResPath + "images/CONTROL_UI/custom_colochip/CC_Control_Custom_Option_BG.json");
                ColorPresetManager.RegisterColorPreset("CC_Control_UI_Option_Key", new ColorChipDef());
            }
            catch (Exception e)
            {
                CommLogger.Error(e.Message);
            }
            
            // A failed XML parse is logged but does not stop startup.
            if (XmlParse.Instance.OnInit() == false)
            {
                CommLogger.Error("Errors! Please check xml file!");
            }
        }
        /// <summary>
        /// Makes the window a transparent notification-type overlay at the base notification level.
        /// It adds all four orientations, so the overlay is allowed to follow any screen rotation.
        /// </summary>
        private void InitWindow()
        {
            //transparent window 
            Window.Instance.AddAuxiliaryHint("wm.comp.win.effect.enable", "0");
            Window.Instance.AddAuxiliaryHint("wm.policy.win.iconify", "enable");
            Window.Instance.AddAuxiliaryHint("wm.ambient.app.type", "overlay");
            Window.Instance.BackgroundColor = Color.Transparent;
            Window.Instance.Type = WindowType.Notification;
            Window.Instance.SetNotificationLevel(NotificationLevel.Base);
            Window.Instance.AddAvailableOrientation(Window.WindowOrientation.Landscape);
            Window.Instance.AddAvailableOrientation(Window.WindowOrientation.Portrait);
            Window.Instance.AddAvailableOrientation(Window.WindowOrientation.LandscapeInverse);
            Window.Instance.AddAvailableOrientation(Window.WindowOrientation.PortraitInverse);
        }
        /// <summary>
        /// ComponentEntry is initialised before base.OnCreate, and Init runs after it. Key grabbing
        /// and the Bluetooth vconf handler are set up only once Init has prepared AppEntry and the
        /// XML data.
        /// </summary>
        protected override void OnCreate()
        {
            CommLogger.Error("-----<< OnCreate >>------");            
            ComponentEntry.Initialize();
            
            base.OnCreate();
            Init();
            // grab keys
            KeyMap.Instance.OnCreate();
            // set bt connect vconf change event handler
            CheckApi.SetBtConnectVconfNotify();
        }

        /// <summary>
        /// Listeners get the terminate event before the context-aware service stops. AppEntry is
        /// then ended and its singleton cleared before the components are cleaned up and the base
        /// class terminates.
        /// </summary>
        protected override void OnTerminate()
        {
            CommLogger.Error("OnTerminate");
            EventMgr.Instance.OnAppTerminateHandlerEvent();
            ContextAwareManager.FiniService();
            
            if (null != AppEntry.Instance)
            {
                AppEntry.Instance.OnEnd();
                AppEntry.Instance = null;
            }
            GC.SuppressFinalize(this);
            
            ComponentEntry.CleanUp();
            base.OnTerminate();
        }

        /// <summary>
        /// Sets the resume flag before raising the resume event, so handlers can see that this is a
        /// resume.
        /// </summary>
        protected override void OnResume()
        {
            CommLogger.Error("<<<<<<<<<< OnResume >>>>>>>>>");
            
            CheckApi.SetResumeFlag(true);
            EventMgr.Instance.OnAppResumeHandlerEvent();
            // Releases any earlier grab before grabbing again, so the grab is always taken fresh
            // after a resume.
            KeyMap.Instance.UnGrabKey();
            KeyMap.Instance.GrabKey();
            base.OnResume();
        }

        /// <summary>
        /// Releases the keypad's resources when the app goes to the background, then tears down the
        /// AppEntry UI.
        /// </summary>
        protected override void OnPause()
        {
            CommLogger.Error(string.Format("OnPause: {0}", KeyPadCheck.IsHideSelf));
            // Release grab/ungrab resource
            if (KeyPadCheck.IsHideSelf == false)
            {
                // Runs only when the keypad did not hide itself: the pad-show vconf is set to 2
                // and the key grab is dropped.
                CheckApi.SetPadShowVconf(2);
                KeyMap.Instance.UnGrabKey();
            }

            EventMgr.Instance.OnAppPauseHandlerEvent();
            // Clears the pre* history left by the last request, so nothing that reads it before
            // the next request sees old values.
            if (AppEntry.Instance != null)
            {
                AppEntry.Instance.OnDestory();
                AppEntry.Instance.EntryPara.preAppId  = null;
                AppEntry.Instance.EntryPara.preCmd  = null;
                AppEntry.Instance.EntryPara.preContext  = null;
                AppEntry.Instance.EntryPara.preType  = null;
            }
            GC.Collect();
            GC.SuppressFinalize(this);
            CommLogger.Error("OnPause");
            base.OnPause();
        }

        protected override void OnLowMemory(LowMemoryEventArgs e)
        {
            base.OnLowMemory(e);
        }

        protected override void OnLocaleChanged(LocaleChangedEventArgs e)
        {
            base.OnLocaleChanged(e);
        }

        /// <summary>
        /// Called only for init launches. After a factory reset the stored launch count is set back
        /// to 0. The key memory and play/pause records are removed on every init launch.
        /// </summary>
        private void ProcessFirstBoot()
        {
            if (CheckApi.IsFactoryReset() == true)
            {
                LaunchCountMemory.WriteCurrentCountToFile(0);
            }
            KeyMemory.Remove();
            KeyPlayPause.Remove();
        }

        /// <summary>
        /// Reject to handle {@code cmd = hide} if the launching request is not sent by the framework.
        ///
        /// Operate request is not compatible to app control launch: Sending a app control request to
        /// an application does not invoke its OnControlRequest callback, if the application does not
        /// have an exclusive(single) task on the task manager. And even if this happens, `OnCreate`
        /// is called in the middle of the execution.
        ///
        /// To avoid such behavior, the RCUI framework only uses operation launching for `hide` commands.
        /// (`cmd == "hide"` extra parameter is included)
        ///
        /// CAUTION: Never add other commands to be handled by operation launching, since other applications
        /// can send
        /// such requests.
        /// </summary>
        /// <param name="appControl"></param>
        /// <returns></returns>
        private bool isHideRequest(ReceivedAppControl appControl) {
            // Returns true only for the exact pair key "cmd" and value "hide". A value that is not
            // a string becomes null through the as cast and never matches.
            foreach (string key in appControl?.ExtraData?.GetKeys()) {
                var value = appControl?.ExtraData?.Get(key) as String;
                if (key == "cmd" && value == "hide") {
                    return true;
                }
            }
            return false;
        }

        protected override void OnAppControlReceived(AppControlReceivedEventArgs e)
        {
            CommLogger.Error("NUIApp.OnAppControlReceived");
            
            base.OnAppControlReceived(e);
            
            ReceivedAppControl appControl = e.ReceivedAppControl;


            // A hide is honoured only when it comes from the caller recorded by the last request.
            // For example, if app A opened the pad and app B sends cmd=hide, B differs from A, so
            // the request is dropped.
            if (isHideRequest(appControl)
                && appControl?.CallerApplicationId != AppEntry.Instance.EntryPara.appID) {
                CommLogger.Error("ignore hide request from " + appControl?.CallerApplicationId);
                return;
            }

            // Takes a snapshot of the current request fields. InitPara runs between this snapshot
            // and the parse, so the snapshot keeps the previous request's values whatever InitPara
            // does to EntryPara.
            string lastAppId = AppEntry.Instance?.EntryPara.appID;
            string lastCmd = AppEntry.Instance?.EntryPara.cmd;
            string lastContext = AppEntry.Instance?.EntryPara.context;
            string lastType = AppEntry.Instance?.EntryPara.type;

            if (null != AppEntry.Instance)
            {
                AppEntry.Instance.InitPara();
            }

            // The position stays at 0,0 when the request has no "x" or "y" key.
            float posX = 0;
            float posY = 0;
            // Copies each known key into EntryPara. Keys not listed in the switch are ignored.
            foreach (string key in appControl?.ExtraData?.GetKeys())
            {
                var value = appControl?.ExtraData?.Get(key) as String;
                string cmdType = key;
                switch(cmdType)
                {
                    case "type":
                        AppEntry.Instance.EntryPara.type = value;
                        break;
                    case "cmd":
                        AppEntry.Instance.EntryPara.cmd = value;
                        break;
                    case "context":
                        AppEntry.Instance.EntryPara.context = value;
                        break;
                    case "tts":
                        AppEntry.Instance.EntryPara.tts = value;
                        TTSHelper.Instance.TTSSkip = value;
                        break;
                    case "skipdone":
                        AppEntry.Instance.EntryPara.skipdone = value;
                        break;
                    case "pretype":
                        AppEntry.Instance.EntryPara.pretype = value;
                        break;
                    case "force_exit":
                        AppEntry.Instance.EntryPara.force_exit = value;
                        break;
                    case "launch_mode":
                        AppEntry.Instance.EntryPara.launch_mode = value;
                        break;
                    case "x":
                        // Parsed with the invariant culture, so the decimal separator is always
                        // '.': "12.5" gives 12.5f under any system locale.
                        posX = float.Parse(value, CultureInfo.InvariantCulture);
                        break;
                    case "y":
                        posY = float.Parse(value, CultureInfo.InvariantCulture);
                        break;
                }
            }

            // The previous values become the pre* fields, and the caller becomes the new appID.
            // This happens before validation, so even a request rejected below updates the
            // history.
            AppEntry.Instance.EntryPara.preAppId = lastAppId;
            AppEntry.Instance.EntryPara.preCmd = lastCmd;
            AppEntry.Instance.EntryPara.preContext = lastContext;
            AppEntry.Instance.EntryPara.preType = lastType;
            AppEntry.Instance.EntryPara.appID = appControl?.CallerApplicationId;

            CommLogger.Error("---------------------------------------------------------");
            CommLogger.Error("App Id: " + AppEntry.Instance.EntryPara.appID 
                            + ", Type: " + AppEntry.Instance.EntryPara.type + ",Cmd: " + AppEntry.Instance.EntryPara.cmd
                            + ", Context: " + AppEntry.Instance.EntryPara.context + ",TTS: " + AppEntry.Instance.EntryPara.tts
                            + ", SkipDone: " + AppEntry.Instance.EntryPara.skipdone + ",PreType: " + AppEntry.Instance.EntryPara.pretype
                            + ", ForceExit: " + AppEntry.Instance.EntryPara.force_exit + ",launch_mode: " + AppEntry.Instance.EntryPara.launch_mode
                            + string.Format("AppState: {0}", AppEntry.AppState));
            CommLogger.Error("---------------------------------------------------------");
            // A request with no type is accepted only when it is a hide command; anything else
            // returns here without starting any UI.
            if ((null == AppEntry.Instance.EntryPara.type) && ((AppEntry.Instance.EntryPara.cmd != "hide")))
            {
                CommLogger.Error("Invalid NULL type , exit App!!");
                return;
            }

            // An init launch runs the first-boot cleanup. On the first such launch it moves
            // AppState from NONE to INIT.
            if (AppEntry.Instance.EntryPara.launch_mode == "init")
            {
                ProcessFirstBoot();

                //check ddr size < 1.5G
                if (CheckApi.IsNeedPreload() == false)
                {
                    // When preloading is not needed, the pad-show vconf is set to 0 and the app
                    // exits without starting any UI.
                    CommLogger.Error("DDR Size less than 1.5G, Good Bye");
                    CheckApi.SetPadShowVconf(0);
                    app.Exit();
                    return;
                }
                if(AppEntry.AppState == AppEntry.APPSTATE.NONE)
                {
                    AppEntry.AppState = AppEntry.APPSTATE.INIT;
                }
            }
            else
            {
                // The first launch that is not an init launch goes straight from NONE to NORMAL.
                if(AppEntry.AppState == AppEntry.APPSTATE.NONE)
                {
                    CommLogger.Error("Now App is not under init state !!");
                    AppEntry.AppState = AppEntry.APPSTATE.NORMAL;
                }
            }

            // On IWB models the PIN and IP number layouts open the flip keypad at the requested
            // position. Every other layout, and every layout on other models, tears down the
            // current AppEntry UI and starts it again from the new EntryPara.
            if (CheckApi.IsSupportIWB())
            {
                if (AppEntry.Instance.EntryPara.type == ResourceDef.LayoutNumPin ||
                    AppEntry.Instance.EntryPara.type == ResourceDef.LayoutNumIp)
                {
                    CommLogger.Info("position: " + posX + ", " + posY);
                    FlipKeyPad.Instance.X = posX;
                    FlipKeyPad.Instance.Y = posY;
                    FlipKeyPad.Instance.Start(AppEntry.Instance.EntryPara.type);
                    CommLogger.Info("<<<<Time>>>> Flip num end");
                }
                else
                {
                    AppEntry.Instance.OnDestory();
                    AppEntry.Instance.OnStart();
                }
            }
            else
            {
                AppEntry.Instance.OnDestory();
                AppEntry.Instance.OnStart();
            }

            CommLogger.Error(string.Format("{0}", AppEntry.AppState));
            // Advances the state machine after the UI has started. An init launch goes from NONE
            // to INIT to FIRST_LAUNCH here, and the next request moves FIRST_LAUNCH to NORMAL.
            // NORMAL does not change after that.
            if (AppEntry.AppState == AppEntry.APPSTATE.INIT)
            {
                AppEntry.AppState = AppEntry.APPSTATE.FIRST_LAUNCH;
                CheckApi.SetPadShowVconf(0);
            }
            else if(AppEntry.AppState == AppEntry.APPSTATE.FIRST_LAUNCH)
            {
                AppEntry.AppState =  AppEntry.APPSTATE.NORMAL;
            }
            CommLogger.Error(string.Format("{0}", AppEntry.AppState));
        }

        /// <summary>
        /// Runs the static instance; the platform then calls the lifecycle overrides above.
        /// </summary>
        static void Main(string[] args)
        {
            app.Run(args);
        }
    }
}
