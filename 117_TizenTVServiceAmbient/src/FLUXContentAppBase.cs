using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.IO;
using Tizen.TV.Service.Ambient.Util;
using Tizen.TV.FLUX;
using Tizen.TV.FLUX.Component;

using System.Threading;
using Tizen.Applications;
using Tizen.NUI.Binding;
using Tizen.NUI;
using Tizen.Applications.Messages;
/// <summary>
/// Freeform UI library for Tizen .NET.
/// </summary>
namespace Tizen.TV.Service.Ambient
{
    /// <summary>
    /// This is the base class for making a content app.<br></br>
    /// Content App means clock skin, Decoration App , ...
    /// </summary>
    public abstract class FLUXContentAppBase : FluxApplication
    {
        /// <summary>
        /// Current content app info.
        /// </summary>
        public static FLUXContentAppBase CurrentInfo { get; private set;}

        /// <summary>
        /// Created in the constructor and never reassigned, so every property below that forwards
        /// to it can be used from construction on.
        /// </summary>
        private ContentAppBaseControl baseControl;

        /// <summary>
        /// Check First rendering finished Info.
        /// </summary>
        public ELaunchStyle FirstRender {
            get {
                return baseControl.FirstRender;
            }
            set {
                baseControl.FirstRender = value;
            }
        }

        /// <summary>
        /// Check Coldboot Info
        /// </summary>
        public bool IsColdboot {
            get {
                return baseControl.IsColdboot;
            }
            private set {
                baseControl.IsColdboot = value;
            }
        }

        /// <summary>
        /// Get AmbientVersion 
        /// </summary>
        public string AmbientVersion {
            get {
                return baseControl.AmbientVersion;
            }
            private set {
                baseControl.AmbientVersion = value;
            }
        }

        /// <summary>
        /// Get UserData
        /// </summary>
        public string UserData {
            get {
                return baseControl.UserData;
            }
            private set {
                baseControl.UserData = value;
            }
        }

        /// <summary>
        /// Music feasibility of current content app.
        /// </summary>
        public bool MusicFeasibility {
            get {
                return baseControl.MusicFeasibility;
            }
        }

        /// <summary>
        /// Constructor of the base class.<br></br>
        /// app developer must call this constructor in the constructor of the derived class.
        /// </summary>
        public FLUXContentAppBase(WindowMode windowMode = WindowMode.Transparent, bool isPlayMusic = false) : base(windowMode)
        {
            baseControl = new ContentAppBaseControl();
            // Captures the synchronization context of the thread running the constructor. It is
            // null when that thread has none, so build the app on the UI thread.
            baseControl.UIContext = SynchronizationContext.Current;
        }

        /// <summary>
        /// Each content app have to call this method.
        /// l Setting NUI main loop , MessagePort Connect
        /// <param name="args"> arguments to initialize. </param>
        /// <exception cref = "System.InvalidOperationException"> Thrown when main loop is already running.< /exception>
        /// <exception cref = "System.ArgumentNullException"> Thrown when mein loop is null.</exception>
        /// <exception cref = "System.Exception"> Thrown when there is no MessagePortID. </exception>
        /// </summary>
        public override void Run(string[] args)
        {
            HWLog.H("[HW][TOMATO][ContentAppBase] Run Template App ");
            SerialLog.E(" run run run ");
            // Set before base.Run because Run enters the main loop, and OnCreate and the message
            // handlers may read CurrentInfo from then on.
            CurrentInfo = this;
            base.Run(args);
        }

        /// <summary>
        /// PlayAudio on AudioPlayer
        /// </summary>
        /// <param name="path">music file path.</param>
        /// <param name="isLooping">only play or loop.</param>
        public void PlayAudio(string path , bool isLooping)
        {
            HWLog.H("[HW][TOMATO][ContentAppBase] PlayAudio ");
            baseControl.PlayMusic(path , isLooping);
        }

        /// <summary>
        /// StopAudio on AudioPlayer
        /// </summary>
        public void StopAudio()
        {
            HWLog.H("[HW][TOMATO][ContentAppBase] StopAudio ");
            baseControl.StopMusic();
        }

        /// <summary>
        /// Get font color : Black or White
        /// <returns>font color.</returns>
        /// </summary>
        public EFontStyle GetFontColor()
        {
            HWLog.H("[HW][TOMATO][ContentAppBase] GetFontColor ");
            return baseControl.FontColor;
        }

        /// <summary>
        /// Notify first rendering finished
        ///  app developer should call this method when first ui rendering finished
        /// </summary>
        public void NotiFirstRenderFinished()
        {
            SerialLog.E("NotiFirstRenderFinished");
            baseControl.SendMessageToAmbientApp(EMessageToAmbientApp.E_MESSAGE_FIRST_RENDERING_FINISH , null);
        }

        /// <summary>
        /// Notify Setting Mode Finished.
        /// </summary>
        /// <param name="isCompleted">get result of setting mode finish.</param>
        public void NotiSettingModeFinished(bool isCompleted) {
            SerialLog.E("NotiFirstRenderFinished : " + isCompleted);
            // True reports the setting as finished and false reports it as cancelled. Both are
            // sent with no payload.
            EMessageToAmbientApp type = isCompleted ? EMessageToAmbientApp.E_MESSAGE_SETTING_FINISH_COMPLETED : EMessageToAmbientApp.E_MESSAGE_SETTING_FINISH_UNCOMPLETED ;
            baseControl.SendMessageToAmbientApp(type , null);
        }

        /// <summary>
        /// Notify contents prepare.
        /// </summary>
        public void NotiContentsPrepare() {
            SerialLog.E("NotiContentsPrepare");
            baseControl.SendMessageToAmbientApp(EMessageToAmbientApp.E_MESSAGE_WANT_TO_SHOW_CONTENT , null);
        }

        /// <summary>
        /// Notify need download with download state enum.
        /// </summary>
        public void NotiDownloadState(EDownloadType downloadType)
        {
            SerialLog.E("NotiDownloadState : " + downloadType);
            // Values not listed here send nothing to the service.
            switch(downloadType) {
                case EDownloadType.E_MESSAGE_NEED_DOWNLOAD:
                    baseControl.SendMessageToAmbientApp(EMessageToAmbientApp.E_MESSAGE_NEED_DOWNLOAD , null);
                    break;
                case EDownloadType.E_MESSAGE_DOWNLOAD_SUCCESS:
                    baseControl.SendMessageToAmbientApp(EMessageToAmbientApp.E_MESSAGE_DOWNLOAD_SUCCESS , null);
                    break;
                case EDownloadType.E_MESSAGE_DOWNLOAD_FAIL:
                    baseControl.SendMessageToAmbientApp(EMessageToAmbientApp.E_MESSAGE_DOWNLOAD_FAIL , null);
                    break;
            }
        }

        /// <summary>
        /// Notify Config updated with json string.
        /// </summary>
        public bool NotiConfigChanged(string json) {
            return baseControl.NotiConfigChanged(json);
        }

        /// <summary>
        /// When app "Create", Tizen Framework Call this callback first.
        /// Each content app should call this function in overrided OnCreate function.</br>
        /// At this time, app should set the layout and Make Cache.</br>
        /// If this function's call is delayed more than 30sec, ambient service will recognized this content app is invalid.
        ///  then terminate this content app.</br>
        /// Caution) DO NOT create window instance, Window instance is created in baseactivity.
        /// </summary>
        protected override void OnCreate() {
            // Component support is initialized before the base creation step, and OnTerminate
            // cleans it up.
            ComponentEntry.Initialize();
            base.OnCreate();
            SerialLog.E("[TOMATO] OnCreate ");
            HWLog.H("[HW][TOMATO][ContentAppBase] OnCreate ");
            // The exit handler is passed so that the control can close this app when the ambient
            // service is not running.
            baseControl.CheckAmbientAppRunning(ContentAppExitHandler);

            // The window is made transparent and given the fade effect hints before it is shown,
            // so the first frame already has them.
            Window.Instance.BackgroundColor = Color.Transparent;
            Window.Instance.AddAuxiliaryHint("wm.comp.win.effect.enable","1");
            Window.Instance.AddAuxiliaryHint("wm.comp.win.effect.style","fade_slow");
            Window.Instance.AddAuxiliaryHint("wm.hwc.window","2");
            // The callback only logs presented frame ids for timing.
            Window.Instance.AddFramePresentedCallback(PresentedCallback, 1);
            // Lowered before Show, so the window is shown beneath the others rather than on top.
            Window.Instance.Lower();
            Window.Instance.Show();

            baseControl.InitBackgroundMusic(OnMusicPlaybackCompleted);
            baseControl.RegisterAppEventHandler(OnEvent);

            SerialLog.E("SET osdp top");

            AppDomain appDomain = AppDomain.CurrentDomain;
            // Exceptions that nothing else catches in this app domain go to the control's handler.
            appDomain.UnhandledException += new UnhandledExceptionEventHandler(baseControl.ExceptionHandler);

            RegisterUnusedDefaultKey();
            // Watches every app that terminates so this app can exit when the browser app it
            // belongs to ends.
            ApplicationManager.ApplicationTerminated += TerminateOtherAppHandler;

            SerialLog.E("Get Metadata(http://developer.quavilor.com/tizen/metadata/support-ambient-screen-rotation) +++");
            string val = string.Empty;
            // Metadata may be null. The null-conditional then yields null, the comparison with
            // true fails, and no rotation setup happens.
            if (Tizen.Applications.Application.Current.ApplicationInfo.Metadata?.TryGetValue("http://developer.quavilor.com/tizen/metadata/support-ambient-screen-rotation", out val) == true )
            {
                SerialLog.E("http://developer.quavilor.com/tizen/metadata/support-ambient-screen-rotation : " + val);
                // "true" and "rotation_all" let the window take all four orientations, and resizes
                // are replayed as relaunches. Any value other than those and "rotation_only_fx"
                // leaves rotation off.
                if( val.Equals("true") || val.Equals("rotation_all") )
                {

                    SerialLog.E("AddAvailableOrientation");
                    Window.Instance.AddAvailableOrientation(Window.WindowOrientation.Portrait);
                    Window.Instance.AddAvailableOrientation(Window.WindowOrientation.Landscape);
                    Window.Instance.AddAvailableOrientation(Window.WindowOrientation.PortraitInverse);
                    Window.Instance.AddAvailableOrientation(Window.WindowOrientation.LandscapeInverse);
                    Window.Instance.Resized += WindowResized;
                    // The rotate manager is created only in the two rotation modes. OnTerminate
                    // unsubscribes and destroys it in every case, which is harmless when none was
                    // set up, because removing a handler that was never added does nothing.
                    baseControl.CreateDisplayRotateManager();
                    baseControl.ForcedRendering += ForcedRenderingHandler;
                }
                else if ( val.Equals("rotation_only_fx") )
                {
                    SerialLog.E("AddAuxiliaryHint (wm.policy.win.screencontrol.transform, disable)");
                    // In this mode the window itself does not rotate. Orientation changes reach
                    // the app only as "orientation_changed" config updates.
                    Window.Instance.AddAuxiliaryHint("wm.policy.win.screencontrol.transform","disable");
                    baseControl.CreateDisplayRotateManager();
                    baseControl.OrientationChanged += OrientationChangedHandler;
                }
            }
            SerialLog.E("Get Metadata(http://developer.quavilor.com/tizen/metadata/support-ambient-screen-rotation) ---");

            // val is reused from the first lookup. The hint is added only for the exact value
            // "true".
            if (Tizen.Applications.Application.Current.ApplicationInfo.Metadata?.TryGetValue("http://developer.quavilor.com/tizen/metadata/need-ambient-rotation-effect" , out val) == true
                    && val.Equals("true") )
            {
                SerialLog.E("Add window hint : wm.screencontroller.rotation.effect , dim");
                Window.Instance.AddAuxiliaryHint("wm.screencontroller.rotation.effect","dim");
            }
            HWLog.H("[HW]End OnCreate");
        }

        /// <summary>
        /// Called when terminate event comes from ambient service.</br>
        /// App should release the resources with this callback.
        /// </summary>
        protected override void OnTerminate()
        {
            SerialLog.E("OnTerminate");
            HWLog.H("[HW][TOMATO][ContentAppBase] OnTerminate ");
            ComponentEntry.CleanUp();
            // Handlers are removed in reverse of how they were added, before the rotate manager is
            // destroyed, so no rotation callback reaches a torn-down app.
            Window.Instance.Resized -= WindowResized;
            baseControl.ForcedRendering -= ForcedRenderingHandler;
            baseControl.OrientationChanged -= OrientationChangedHandler;
            baseControl.DestroyDisplayRotateManager();
            baseControl.StopLaunchTimer();
            baseControl.CancelToken();
            baseControl.StopMusic();
            // Message handling stops before the window is lowered and keys are released, so no
            // service message arrives during teardown.
            baseControl.FinishMessageHandling(OnMessage); //message
            Window.Instance.Lower();
            UnRegisterUnusedDefaultKey();
            ApplicationManager.ApplicationTerminated -= TerminateOtherAppHandler;
            base.OnTerminate();
        }

        /// <summary>
        /// Called when relaunching event comes from ambient service.</br>
        /// App should update the status in this callback.</br>
        /// This callback is called after OnResume callback is called.
        /// </summary>
        protected override void OnAppControlReceived(AppControlReceivedEventArgs e)
        {
            string launchValue;
            // A launch tagged "WindowResized" is only a replay of an earlier launch. It is logged
            // and none of the launch setup below runs, so message handling and the launch timer
            // are not started twice.
            if( e.ReceivedAppControl.ExtraData.TryGet("LaunchReason" , out launchValue) && launchValue.Equals("WindowResized")) {
                SerialLog.E("Window Resized, not Normal Launch");
            } else {
                base.OnAppControlReceived(e);
                SerialLog.E("[TOMATO] OnAppControlReceived ");
                HWLog.H("[HW][TOMATO][ContentAppBase] OnAppControlReceived ");
                string command;
                // A RESET command goes to the base handler but skips the orientation, message, key
                // and timer setup.
                if( e.ReceivedAppControl.ExtraData.TryGet("command" , out command) && command.Equals("RESET")) {
                    SerialLog.E(" Reset Case, not Normal Launch");
                } else {
                    // The orientation is added before the args are handed to the control, so the
                    // copy it keeps for resize replays already holds it.
                    e.ReceivedAppControl.ExtraData.Add("WindowOrientation", baseControl.GetCurrentOrientationByAngle());
                    baseControl.HandleAppControlReceivedEventArgs(e);
                    HWLog.H("[HW][TOMATO][ContentAppBase] Check StandAlone");
                    string isStandAlone;
                    // With StandAlone "true", no message port, key handling or launch timer is set
                    // up. The app then runs without talking to the service.
                    if( e.ReceivedAppControl.ExtraData.TryGet("StandAlone" , out isStandAlone) && isStandAlone.Equals("true")) {
                    } else {
                        SerialLog.E(" normal mode ");
                        //set Ambient Type
                        if( !baseControl.IsSupportLifeStyleBrowser) {
                            Window.Instance.AddAuxiliaryHint("wm.ambient.app.type" , "template");
                        }
                        //event Handler
                        HWLog.H("[HW][TOMATO][ContentAppBase] Init Message ");
                        baseControl.InitMessageHandling(OnMessage);
                        //init Key Handling
                        HWLog.H("[HW][TOMATO][ContentAppBase] Init Key Handling");
                        InitKeyHandling();
                        // A failure to start the launch timer is logged and not rethrown, so the
                        // launch still completes.
                        try {
                            HWLog.H("[HW][TOMATO][ContentAppBase] Start Launch Timer");
                            string tempId = (Tizen.Applications.Application.Current).ApplicationInfo.ApplicationId;
                            baseControl.StartLaunchTimer(tempId);
                        } catch(Exception e1) {
                            SerialLog.E(e1.ToString());
                        }
                    }
                    HWLog.H("[HW][TOMATO][ContentAppBase] End OnAppControlReceived ");
                }
            }
        }

        /// <summary>
        /// Called when resuming event comes from ambient service.</br>
        /// App should restart some stop event.
        /// </summary>
        protected override void OnResume()
        {
            base.OnResume();
            SerialLog.E("OnResume");
        }

        /// <summary>
        /// Called when pausing event comes from ambient service.</br>
        /// App should stop some activity.
        /// </summary>
        protected override void OnPause()
        {
            base.OnPause();
            SerialLog.E("OnPause");
        }

        /// <summary>
        /// Called when high_contrast is on or off
        /// If OnHighContrastChanged is called with true, the font type of all texts should be changed to bold type.
        /// </summary>
        /// <param name="isHighContrast">True if high_contrast is turned on or false if high_contrast is off.</param>
        protected virtual void OnHighContrastChanged(bool isHighContrast)
        {
            SerialLog.E(" High contrast changed : " + isHighContrast);
        }

        /// <summary>
        /// Called when user walks in front of the TV
        /// </summary>
        /// <param name="isUseWallMotionSensor">True if wall motion sensor is enabled or false otherwise.</param>
        protected virtual void OnWallMotionSensorChanged(bool isUseWallMotionSensor)
        {
            SerialLog.E(" Wall Motion Sensor changed : " + isUseWallMotionSensor);
        }

        /// <summary>
        /// Called when Config is Updated
        /// ex padding , string font size , margin 
        /// </summary>
        protected virtual void OnConfigUpdated()
        {
            SerialLog.E(" OnConfigUpdated");
        }

        /// <summary>
        /// Called when Config is Updated
        /// ex padding , string font size , margin 
        /// </summary>
        protected virtual void OnConfigUpdated(string json)
        {
            SerialLog.E("OnConfigUpdated : " + json );
        }

        /// <summary>
        /// Called when mode card is moved away
        /// </summary>
        protected virtual void OnIconified()
        {
            SerialLog.E(" OnIconified");
            // The timer is stopped and the token cancelled before the window is lowered. Overrides
            // that skip this base call keep the timer running.
            baseControl.StopLaunchTimer();
            baseControl.CancelToken();
            Window.Instance.Lower();
        }

        /// <summary>
        /// Called when "Gallery Ambient Mode Card's Launching Transition Animation" was finished.
        /// Application developer can add some actions after previous animation was finished.
        /// </summary>
        protected virtual void OnWindowTransitionEnd()
        {
            SerialLog.E(" On Window Transiton End");
        }

        /// <summary>
        /// Called when Event comes from ambient service.
        /// </summary>
        /// <param name="sender">The event sender.</param>
        /// <param name="e"> ContentAppEventArgs are as follows :
        ///                  EContentAppEvent 'eventType' holds MUSIC PLAY/STOP and CONFIG EVENT
        ///                  string 'value' holds string party. null regular case. -1 StandAlone case <param>
        protected virtual void OnEvent(object sender , ContentAppEventArgs e) {
            SerialLog.E(string.Format(" Event Type : {0} , value : {1}" , e.eventType , e.value));
            HWLog.H("[HW][TOMATO][ContentAppBase] OnEvent ");
        }

        ///<summary>
        ///Called When TTS is requested or released.
        /// Application developer can add some actions to support Tts accessibility. 
        ///</summary>
        protected virtual void OnTTS(ETTSType type) {
            SerialLog.E(" TTS TYPE : " + type);
        }

        /// <summary>
        /// This function will be called when the Setting is changed
        // Event occur when Setting Mode Start or Finish </summary>
        [Obsolete("This method is supported on '19 DesignerApp Only. Please do NOT use this method on other content apps.", false)]
        protected virtual void OnSettingMode(bool isOn)
        {
            SerialLog.E(" Setting Mode isOn : " + isOn);
        }

        /// <summary>
        /// This function will be called when the Setting is changed
        // Event occur when Setting Mode Start or Finish </summary>
        protected virtual void OnContentSettingMode(bool isOn) {
            SerialLog.E(" Content Setting Mode isOn : " + isOn);
        }

        /// <summary>
        /// This function will be called when the Setting is changed 
        /// Event occur when Setting Option changed
        /// </summary>
        protected virtual void OnSettingChanged(string type , string value) {
            SerialLog.E(" Setting changed type : " + type + " value : " + value);
        }

        /// <summary>
        /// Called when clock skin is happend
        /// gallery card is changed from clock skin
        /// </summary>
        protected virtual void OnShow() {
            SerialLog.E("OnShow");
        }

        /// <summary>
        /// Called when the service sends Status "Exit", before it terminates this app.
        /// </summary>
        protected virtual void OnPreTerminate()
        {
            SerialLog.E(" On Pre Terminate ");
        }

        protected void NotiChangingIntensityResult(IntensityResultTypes resultType)
        {
            SerialLog.E("NotiChangingIntensityResult : " + resultType);
            switch(resultType)
            {
                // Any value other than the three below throws, and no message is sent.
                default:
                    throw new Exception("Invalid intensity result type.");
                case IntensityResultTypes.Success:
                    baseControl.SendMessageToAmbientApp(EMessageToAmbientApp.E_MESSAGE_SUCCEED_CHANGING_INTENSITY, null);
                    break;
                case IntensityResultTypes.FailMax:
                    baseControl.SendMessageToAmbientApp(EMessageToAmbientApp.E_MESSAGE_INTENSITY_MAX, null);
                    break;
                case IntensityResultTypes.FailMin:
                    baseControl.SendMessageToAmbientApp(EMessageToAmbientApp.E_MESSAGE_INTENSITY_MIN, null);
                    break;
            }
        }

        /// <summary>
        /// Notify changed of music played/stopped ( true or false )
        /// </summary>
        /// <param name="isPlayed">boolean music played true , stop false.</param>
        protected void NotiMusicStatusChanged(bool isPlayed) {
            // True maps to the play-complete event and false to the stop-complete event. The event
            // is raised through the control, not sent to the service.
            EContentAppEvent eventType = isPlayed ? EContentAppEvent.E_EVENT_BG_MUSIC_START : EContentAppEvent.E_EVENT_BG_MUSIC_END ;
            SerialLog.E(string.Format("Music status : {0} , event : {1}" , isPlayed , eventType));
            ContentAppEventArgs msg = new ContentAppEventArgs();
            msg.eventType = eventType;
            baseControl.OnUtilEvent( this, msg );
        }

        /// <summary>
        /// Notify get config complete path
        /// </summary>
        [Obsolete("This method is obsolete. Please do NOT use it.", false)]
        protected string GetAppConfigPath() {
            string configfilePath = "/home/owner/share/AmbientConfigs/" + Tizen.Applications.Application.Current.ApplicationInfo.ApplicationId + "/Configfile.json";
            Console.WriteLine(" Config Path : " + configfilePath);
            HWLog.H("[HW][TOMATO][ContentAppBase] GetAppConfigPath ");
            return configfilePath;
        }

        private void OnMessage(object sender , MessageReceivedEventArgs e)
        {
            SerialLog.E("Message Get");
            HWLog.H("[HW][TOMATO][ContentAppBase] OnMessage ");
            // Malformed messages are dropped silently after a log line.
            if( e == null || e.Message == null || e.Message.Keys == null) {
                SerialLog.E("wrong parameter.");
                return;
            }

            foreach(var t in e.Message.Keys) {
                SerialLog.E(t + " : " + e.Message.GetItem(t));
            }

            //Get Event
            string evt;
            // A message that has an "Event" key is handled as an event only. A "Status" key in the
            // same message is then ignored.
            if( e.Message.TryGetItem("Event" , out evt) == true ) {
                ReceivedEventMessage(evt , e);
                return;
            }

            //Get Status
            String srsStatus;
            if( e.Message.TryGetItem("Status" , out srsStatus) == true ) {
                SerialLog.E("Event : " + srsStatus);
                switch( srsStatus ) {
                    // Only "Exit" is acted on, and other status values are only logged.
                    case "Exit":
                        OnPreTerminate();
                        break;
                }
            }
        }

        //Received Event
        private void ReceivedEventMessage(string evt , MessageReceivedEventArgs e) {
            switch( evt ) {
                case "ConfigUpdate": {
                    string configJson;
                    if( e.Message.TryGetItem("Value" , out configJson)) {
                        // A config update with a "Value" goes to the json overload, and one
                        // without it goes to the parameterless overload.
                        OnConfigUpdated(configJson) ;
                    } else {
                        OnConfigUpdated();
                    }
                    break;
                }
                case "BgImageUpdate":{
                    string strVar;
                    // The lookup result is not checked, so strVar is null when "fontValue" is
                    // absent and is passed on as null.
                    e.Message.TryGetItem("fontValue", out strVar);
                    SerialLog.E("Font color : " + strVar);
                    baseControl.UpdateFontColor(strVar);
                    break;
                }
                case "HighContrast" :{
                    string strVar;
                    if( e.Message.TryGetItem("Value" , out strVar) == true ) {
                        SerialLog.E("Value : " + strVar);
                        // Only exactly "On" or "Off" is acted on. Any other value is ignored.
                        if( strVar == "On") {
                            OnHighContrastChanged(true);
                        } else if( strVar == "Off" ) {
                            OnHighContrastChanged(false);
                        }
                    }
                    break;
                }
                case "MusicStatus" :{
                    string strVar;
                    if( e.Message.TryGetItem("Value" , out strVar) == true ) {
                        SerialLog.E("Value : " + strVar);
                        if( strVar == "RequestPlay" ) {
                            // The music is faded in or out before the app is told, so the app's
                            // handler sees the request after playback has already started
                            // changing.
                            baseControl.PlayMusicWithVolumeIncrease();
                            ContentAppEventArgs eventArgs = new ContentAppEventArgs();
                            eventArgs.eventType = EContentAppEvent.E_EVENT_REQUEST_MUSIC_PLAY;
                            baseControl.InvokeAppEventHandler( this, eventArgs );
                        } else if( strVar == "RequestStop") {
                            baseControl.StopMusicWithVolumeDecrease();
                            ContentAppEventArgs eventArgs = new ContentAppEventArgs();
                            eventArgs.eventType = EContentAppEvent.E_EVENT_REQUEST_MUSIC_STOP;
                            baseControl.InvokeAppEventHandler( this, eventArgs );
                        }
                    }
                    break;
                }
                case "TemplateAppKey" :{
                    string strVar;
                    if ( e.Message.TryGetItem("Value" , out strVar) == true ) {
                        SerialLog.E("Value : " + strVar);
                        ContentAppEventArgs eventArgs = new ContentAppEventArgs();
                        eventArgs.eventType = EContentAppEvent.E_EVENT_KEY_RECEIVED;
                        eventArgs.value = strVar;
                        baseControl.InvokeAppEventHandler( this, eventArgs );
                    }
                    break;
                }
                case "MusicFeasibility" :{
                    string strVar;
                    if ( e.Message.TryGetItem("Value" , out strVar) == true ) {
                        SerialLog.E("Value : " + strVar);
                        // Only the exact strings "true" and "false" change the feasibility, and
                        // anything else keeps the current value.
                        if( strVar == "true" ) {
                            baseControl.MusicFeasibility = true;
                        } else if ( strVar == "false" ) {
                            baseControl.MusicFeasibility = false;
                        }
                    }
                    break;
                }
                case "finishtransition": {
                    OnWindowTransitionEnd();
                    break;
                }
                case "OnPause": {
                    SerialLog.E("Message : OnPause");
                    // This goes through the virtual OnPause, so overrides run before IsPaused is
                    // set.
                    OnPause();
                    baseControl.IsPaused = true;
                    break;
                }
                case "OnResume": {
                    SerialLog.E("Message : OnResume");
                    // This calls the base resume directly, so this class's OnResume and any
                    // override of it do not run for this message. It also clears the
                    // forced-rendering flag.
                    base.OnResume();
                    baseControl.IsPaused = false;
                    baseControl.IsForcedRendering = false;
                    break;
                }
                case "OnIconified": {
                    SerialLog.E("Message : OnIconified");
                    OnIconified();
                    break;
                }
                case "OnEnteredTTS": {
                    SerialLog.E("Message : OnEnteredTTS");
                    OnTTS(ETTSType.E_EVENT_ENTERED_TTS);
                    break;
                }
                case "OnResumeTTS": {
                    SerialLog.E("Message : OnResumeTTS");
                    OnTTS(ETTSType.E_EVENT_RESUME_TTS);
                    break;
                }
                case "OnContentSetting": {
                    SerialLog.E("Message : OnContentSetting");
                    string strVar;
                    if ( e.Message.TryGetItem("Value" , out strVar) == true ) {
                        SerialLog.E("Value : " + strVar);
                        if( strVar == "On" ) {
                            OnContentSettingMode(true);
                        } else if( strVar == "Off" ) {
                            OnContentSettingMode(false);
                        }
                    }
                    break;
                }
                case "OnSettingChanged":{
                    string Temp;
                    if ( e.Message.TryGetItem("Value" , out Temp) == true ) {
                        SerialLog.E(" value param : " + Temp);
                        // The value must hold exactly one '?', as "type?value". For example
                        // "clock?digital" gives ("clock", "digital"), while "a?b?c" or a value
                        // with no '?' is dropped.
                        String[] SplitTemp = Temp.Split('?');
                        if( SplitTemp.Length == 2 ) {
                            OnSettingChanged(SplitTemp[0] , SplitTemp[1]);
                        }
                    }
                    break;
                }
                case "OnShow":{
                    SerialLog.E("Message : " + evt);
                    OnShow();
                    break;
                }
                case "OnIntensityChanged" :{
                    string strVar;
                    if ( e.Message.TryGetItem("Value" , out strVar) == true ) {
                        ContentAppEventArgs eventArgs = new ContentAppEventArgs();
                        eventArgs.eventType = EContentAppEvent.E_EVENT_INTENSITY_CHANGED;
                        eventArgs.value = strVar;
                        baseControl.InvokeAppEventHandler( this, eventArgs );
                    }
                    break;
                }
            }
        }

        private void OnKeyEventReceived(object sender , Window.KeyEventArgs e) {
            SerialLog.E("");
            // Only key-down is forwarded, so one press raises one event.
            if (e.Key.State == Key.StateType.Down)
            {
                SerialLog.E("e.Key.KeyPressedName : " + e.Key.KeyPressedName);
                ContentAppEventArgs eventArgs = new ContentAppEventArgs();
                eventArgs.eventType = EContentAppEvent.E_EVENT_KEY_RECEIVED;
                eventArgs.value = e.Key.KeyPressedName;
                baseControl.InvokeAppEventHandler( this, eventArgs );
            }
        }

        private void InitKeyHandling()
        {
            try
            {
                // The window neither takes focus nor receives key events here. Keys reach the app
                // through "TemplateAppKey" messages instead.
                Tizen.NUI.Window.Instance.SetAcceptFocus(false);
                FLUX.TVWindow.IgnoreKeyEvent(Tizen.NUI.Window.Instance);
            }
            catch (Exception e)
            {
                SerialLog.E(e.ToString());
            }
        }

        /// <summary>
        ///  Skip Template App Redirect dialog Key by Using TV Application Window 
        /// </summary>
        private void RegisterUnusedDefaultKey()
        {
            SerialLog.E("+++ RegisterUnusedDefaultKey +++");
            try {
                // The key is grabbed top-exclusively for this window, so no other window receives
                // it while the app runs. A failure is only logged.
                FLUX.TVWindow.GrabKey(Tizen.NUI.Window.Instance, "XF863XSpeed", FLUX.TVKeyGrabModes.TOP_EXCLUSIVE);
            } catch (Exception e) {
                SerialLog.E(e.ToString());
            }
            SerialLog.E("--- RegisterUnusedDefaultKey ---");
        }

        /// <summary>
        /// UnRegiste key grab :For skip Template App Redirect dialog Key
        /// </summary>
        private void UnRegisterUnusedDefaultKey()
        {
            try {
                FLUX.TVWindow.UnGrabKey(Tizen.NUI.Window.Instance, "XF863XSpeed", FLUX.TVKeyGrabModes.TOP_EXCLUSIVE);
            } catch (Exception e) {
                SerialLog.E(e.ToString());
            }
        }

        private void TerminateOtherAppHandler(object sender, ApplicationTerminatedEventArgs e)
        {
            SerialLog.E("Terminated app : " + e.ApplicationRunningContext.ApplicationId +  " , BrowserAppID : " + baseControl.BrowserAppID);
            // Exits only when the terminated app is this app's browser app.
            if ( e.ApplicationRunningContext.ApplicationId.Equals(baseControl.BrowserAppID))
            {
                ContentAppExitHandler();
            }
        }

        private void ContentAppExitHandler()
        {
            SerialLog.E("EXIT content app");
            Exit();
        }

        private void WindowResized(object sender , Tizen.NUI.Window.ResizedEventArgs e ) {
            SerialLog.E(string.Format("Window resized. Width : {0} , Height  : {1}" , e.WindowSize.Width , e.WindowSize.Height ));
            // There is nothing to replay until a normal launch has cached its args.
            if(baseControl.CachedAppControlReceivedEventArgs == null ) {
                return;
            }
            try{
                // The keys are copied with ToList before removal, so the bundle is not changed
                // while it is being enumerated.
                var deleteTarget = baseControl.CachedAppControlReceivedEventArgs.ReceivedAppControl.ExtraData.GetKeys().ToList();
                foreach(var v in deleteTarget) {
                    baseControl.CachedAppControlReceivedEventArgs.ReceivedAppControl.ExtraData.Remove(v);
                }
                // After every key is cleared, only the launch reason and the current orientation
                // remain. The override above recognises the reason and skips the launch setup.
                baseControl.CachedAppControlReceivedEventArgs.ReceivedAppControl.ExtraData.Add("LaunchReason" , "WindowResized");
                string orientation = baseControl.GetCurrentOrientationByAngle();
                baseControl.CachedAppControlReceivedEventArgs.ReceivedAppControl.ExtraData.Add("WindowOrientation" , orientation);
                SerialLog.E("Call OnAppControlReceived!!! launch value : " + orientation);
                // This calls the virtual handler, so the app's own launch handling runs
                // again with the new orientation.
                OnAppControlReceived(baseControl.CachedAppControlReceivedEventArgs);
            } catch (Exception ee){
                SerialLog.E(ee.Message);
            }
        }

        private void OnMusicPlaybackCompleted() {
            SerialLog.E("Music playback completed");
            // End of playback reaches the app as a config update with config_id
            // "music_playback_completed" and null datas.
            OnConfigUpdated("{\"config_id\":\"music_playback_completed\",\"datas\":null}");
        }

        private void ForcedRenderingHandler(bool rendering) {
            SerialLog.E(string.Format("Rendering ? {0}" , rendering));
            // True resumes through the base directly, without this class's OnResume. False pauses
            // through the virtual OnPause.
            if( rendering ) {
                base.OnResume();
            } else {
                OnPause();
            }
        }

        private void OrientationChangedHandler(string orientation) {
            SerialLog.E("Orientation changed to [" + orientation + "]");
            // For "landscape" this gives
            // {"config_id":"orientation_changed","datas":{"orientation":"landscape"}}.
            string configJson = "{\"config_id\":\"orientation_changed\",\"datas\":{\"orientation\":\"" + orientation + "\"}}";
            OnConfigUpdated(configJson);
        }

        private void PresentedCallback(int frameId)
        {
            SerialLog.E(string.Format("[PERF] ######## {0}", frameId));
        }
    }

}
