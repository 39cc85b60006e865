/*
 * Provides a base class for NUI ambient content apps on a TV. It turns lifecycle callbacks and
 * messages from an ambient host app into overridable virtual hooks, and sends status notifications
 * back to that host. One ContentAppBaseControl instance holds the shared state (launch style, cold
 * boot flag, music, font color, cached launch arguments) and does the messaging, music, launch
 * timer and rotation work. OnCreate sets up the window, music, exception handler, a key grab and,
 * depending on app metadata, rotation support. OnAppControlReceived then starts message, key and
 * launch-timer handling unless the launch is a resize replay, a reset or a stand-alone run, and
 * OnTerminate undoes the subscriptions made in both.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Tizen.Applications;
using Tizen.Applications.Messages;
using Tizen.TV.NUI;
using Tizen.TV.Service.Ambient.Util;
using NUIWindow = Tizen.NUI.Window;
using Color = Tizen.NUI.Color;
using Key = Tizen.NUI.Key;

namespace Tizen.TV.Service.Ambient
{
    /// <summary>
    /// The abstract base class for the nui content app.
    /// </summary>
    public abstract class NUIContentAppBase : Tizen.TV.NUI.TVUIApplication
    {
        /// <summary>
        /// Created only in the constructor. Every property and public method of this class
        /// delegates to it, so it must be set before any of them is used.
        /// </summary>
        private ContentAppBaseControl baseControl;

        /// <summary>
        /// Set to this instance in Run, so it stays null until Run is called. Because it is static,
        /// the last instance to call Run is the one exposed.
        /// </summary>
        public static NUIContentAppBase CurrentInfo { get; private set; }

        /// <summary>
        /// Stores nothing itself: both the getter and the setter go straight to
        /// baseControl.FirstRender.
        /// </summary>
        public ELaunchStyle FirstRender
        {
            get
            {
                return baseControl.FirstRender;
            }
            set
            {
                baseControl.FirstRender = value;
            }
        }

        /// <summary>
        /// The private setter writes through to baseControl, so only this class can change the
        /// value, while callers read whatever baseControl currently holds.
        /// </summary>
        public bool IsColdboot { get => baseControl.IsColdboot; private set => baseControl.IsColdboot = value; }
        public string AmbientVersion { get => baseControl.AmbientVersion; private set => baseControl.AmbientVersion = value; }

        /// <summary>
        /// Like IsColdboot, the value lives in baseControl and the setter is private to this class.
        /// </summary>
        public string UserData { get => baseControl.UserData; private set => baseControl.UserData = value; }

        /// <summary>
        /// gets 'Music Control Availability'. Only applicable if {EContentAppEvent.E_EVENT_REQUEST_MUSIC_PLAY} and {EContentAppEvent.E_EVENT_REQUEST_MUSIC_STOP} is used.
        /// </summary>
        public bool MusicFeasibility => baseControl.MusicFeasibility;

        /// <summary>
        /// The constructor for the NUIContentAppBase.
        /// </summary>
        public NUIContentAppBase(Tizen.NUI.NUIApplication.WindowMode windowMode = Tizen.NUI.NUIApplication.WindowMode.Opaque, bool isPlayMusic = false) : base(windowMode)
        {
            this.baseControl = new ContentAppBaseControl();
            // Hands the SynchronizationContext of the constructing thread to baseControl as its
            // UIContext. If no context is installed on that thread yet, the value stored is null.
            this.baseControl.UIContext = SynchronizationContext.Current;
        }

        /// <summary>
        /// The external methods.
        /// </summary>
        public override void Run(string[] args)
        {
            HWLog.H("[HW][TOMATO][ContentAppBase] Run Template App ");
            SerialLog.E(" run run run " );
            // Assigned before base.Run, so the static accessor already points at this instance
            // while the lifecycle callbacks that base.Run drives are executing.
            CurrentInfo = this;
#pragma warning disable 4014
            // Warning 4014 concerns a Task-returning call that is not awaited. With no matching
            // restore, it stays disabled for the rest of the file.
            base.Run(args);
        }

        public void PlayAudio(string path, bool isLooping)
        {
            HWLog.H("[HW][TOMATO][ContentAppBase] PlayAudio ");
            // Starts playback through baseControl; isLooping is passed on unchanged.
            baseControl.PlayMusic(path, isLooping);
        }

        public void StopAudio()
        {
            HWLog.H("[HW][TOMATO][ContentAppBase] StopAudio ");
            baseControl.StopMusic();
        }

        public EFontStyle GetFontColor()
        {
            HWLog.H("[HW][TOMATO][ContentAppBase] GetFontColor ");
            // Returns the color baseControl last stored; the BgImageUpdate message updates it
            // through UpdateFontColor.
            return baseControl.FontColor;
        }

        public void NotiFirstRenderFinished()
        {
            SerialLog.E("NotiFirstRenderFinished");
            // Only the message type is sent; the payload is null.
            baseControl.SendMessageToAmbientApp(EMessageToAmbientApp.E_MESSAGE_FIRST_RENDERING_FINISH, null);
        }

        public void NotiSettingModeFinished(bool isCompleted)
        {
            SerialLog.E("NotiFirstRenderFinished : " + isCompleted);
            // Maps the flag to one of two message types: true sends SETTING_FINISH_COMPLETED,
            // false sends SETTING_FINISH_UNCOMPLETED.
            EMessageToAmbientApp type = (isCompleted == true) ?EMessageToAmbientApp.E_MESSAGE_SETTING_FINISH_COMPLETED : EMessageToAmbientApp.E_MESSAGE_SETTING_FINISH_UNCOMPLETED;
            baseControl.SendMessageToAmbientApp(type, null);
        }

        public void NotiContentsPrepare()
        {
            SerialLog.E("NotiContentsPrepare");
            baseControl.SendMessageToAmbientApp(EMessageToAmbientApp.E_MESSAGE_WANT_TO_SHOW_CONTENT, null);
        }

        public void NotiDownloadState(EDownloadType downloadType)
        {
            SerialLog.E("NotiDownloadState : " + downloadType);
            // Each of the three handled download states maps one-to-one to a message of the same
            // name. Any other value sends nothing.
            switch (downloadType)
            {
                case EDownloadType.E_MESSAGE_NEED_DOWNLOAD:
                    baseControl.SendMessageToAmbientApp(EMessageToAmbientApp.E_MESSAGE_NEED_DOWNLOAD, null);
                    break;
                case EDownloadType.E_MESSAGE_DOWNLOAD_SUCCESS:
                    baseControl.SendMessageToAmbientApp(EMessageToAmbientApp.E_MESSAGE_DOWNLOAD_SUCCESS, null);
                    break;
                case EDownloadType.E_MESSAGE_DOWNLOAD_FAIL:
                    baseControl.SendMessageToAmbientApp(EMessageToAmbientApp.E_MESSAGE_DOWNLOAD_FAIL, null);
                    break;
            }
        }

        public bool NotiConfigChanged(string json)
        {
            // Returns baseControl's result unchanged.
            return baseControl.NotiConfigChanged(json);
        }

        /// <summary>
        /// The internal(override) methods.
        /// </summary>
        protected override void OnCreate()
        {
            // Runs the base NUI creation before any of the NUIWindow.Instance calls below.
            base.OnCreate();
            SerialLog.E("[TOMATO] OnCreate " );
            HWLog.H("[HW][TOMATO][ContentAppBase] OnCreate ");
            // Passes ContentAppExitHandler as the callback. This is the same exit path
            // TerminateOtherAppHandler uses when the browser app ends.
            baseControl.CheckAmbientAppRunning(ContentAppExitHandler);
            /* WindowSetting */
            NUIWindow.Instance.BackgroundColor = Color.Transparent;
            // String hints handed to the window manager; the keys and values are used as they
            // stand.
            NUIWindow.Instance.AddAuxiliaryHint("wm.comp.win.effect.enable", "1");
            NUIWindow.Instance.AddAuxiliaryHint("wm.comp.win.effect.style", "fade_slow");
            NUIWindow.Instance.AddAuxiliaryHint("wm.hwc.window", "2");
            // Registers PresentedCallback with frame id 1. The callback only logs the id it
            // receives.
            NUIWindow.Instance.AddFramePresentedCallback(PresentedCallback, 1);
            // The window is lowered before it is shown, so it becomes visible at the bottom of the
            // window stack.
            NUIWindow.Instance.Lower();
            NUIWindow.Instance.Show();

            // The completion callback turns the end of playback into a synthetic config update
            // (see OnMusicPlaybackCompleted).
            baseControl.InitBackgroundMusic(OnMusicPlaybackCompleted);
            // Registers the virtual OnEvent, so a derived app's override is the handler actually
            // registered.
            baseControl.RegisterAppEventHandler(OnEvent);

            SerialLog.E("SET osdp top");


            AppDomain currentDomain = AppDomain.CurrentDomain;
            // Routes unhandled exceptions in the app domain to baseControl. OnTerminate does not
            // remove this subscription.
            currentDomain.UnhandledException += baseControl.ExceptionHandler;

            // Paired with UnRegisterUnusedDefaultKey in OnTerminate.
            RegisterUnusedDefaultKey();
            // Lets the app exit when the browser app terminates; removed again in OnTerminate.
            ApplicationManager.ApplicationTerminated += TerminateOtherAppHandler;

            SerialLog.E("Get Metadata(http://developer.quavilor.com/tizen/metadata/support-ambient-screen-rotation) +++");
            // The same variable is reused for the second metadata lookup below.
            string orientationString = string.Empty;
            // The null-conditional call with "== true" treats missing metadata the same as a
            // missing key, so neither rotation branch runs in that case.
            if (Tizen.Applications.Application.Current.ApplicationInfo.Metadata?.TryGetValue("http://developer.quavilor.com/tizen/metadata/support-ambient-screen-rotation", out orientationString) == true)
            {
                SerialLog.E("http://developer.quavilor.com/tizen/metadata/support-ambient-screen-rotation : " + orientationString);
                // "true" and "rotation_all" both allow all four orientations. They also replay the
                // launch through WindowResized on every resize and map forced rendering to
                // OnResume and OnPause. Any other value except rotation_only_fx sets up no
                // rotation at all.
                if (orientationString == "true" || orientationString == "rotation_all")
                {
                    SerialLog.E("AddAvailableOrientation");
                    NUIWindow.Instance.AddAvailableOrientation(NUIWindow.WindowOrientation.Portrait);
                    NUIWindow.Instance.AddAvailableOrientation(NUIWindow.WindowOrientation.Landscape);
                    NUIWindow.Instance.AddAvailableOrientation(NUIWindow.WindowOrientation.PortraitInverse);
                    NUIWindow.Instance.AddAvailableOrientation(NUIWindow.WindowOrientation.LandscapeInverse);
                    NUIWindow.Instance.Resized += WindowResized;

                    baseControl.CreateDisplayRotateManager();
                    baseControl.ForcedRendering += ForcedRenderingHandler;
                }
                else if (orientationString == "rotation_only_fx")
                {
                    SerialLog.E("AddAuxiliaryHint (wm.policy.win.screencontrol.transform, disable)");
                    // In this mode the window transform is turned off. Orientation changes reach
                    // the app only as JSON through OnConfigUpdated(string).
                    NUIWindow.Instance.AddAuxiliaryHint("wm.policy.win.screencontrol.transform", "disable");

                    baseControl.CreateDisplayRotateManager();
                    baseControl.OrientationChanged += OrientationChangedHandler;
                }
            }

            SerialLog.E("Get Metadata(http://developer.quavilor.com/tizen/metadata/support-ambient-screen-rotation) ---");

            // Checked independently of the rotation value, and only an exact "true" adds the hint.
            if (Tizen.Applications.Application.Current.ApplicationInfo.Metadata?.TryGetValue("http://developer.quavilor.com/tizen/metadata/need-ambient-rotation-effect", out orientationString)==true && orientationString == "true")
            {
                SerialLog.E("Add window hint : wm.screencontroller.rotation.effect , dim");
                NUIWindow.Instance.AddAuxiliaryHint("wm.screencontroller.rotation.effect", "dim");
            }

            HWLog.H("[HW]End OnCreate");
        }

        protected override void OnTerminate()
        {
            SerialLog.E("OnTerminate");
            HWLog.H("[HW][TOMATO][ContentAppBase] OnTerminate ");

            // Every subscription from both rotation branches is removed unconditionally. Removing
            // a delegate that was never added leaves a C# event unchanged, so this works whichever
            // branch ran in OnCreate.
            NUIWindow.Instance.Resized -= WindowResized;
            baseControl.ForcedRendering -= ForcedRenderingHandler;

            baseControl.OrientationChanged -= OrientationChangedHandler;
            baseControl.DestroyDisplayRotateManager();

            // The same timer stop and token cancel that OnIconified performs.
            baseControl.StopLaunchTimer();
            baseControl.CancelToken();

            baseControl.StopMusic();
            // The counterpart to InitMessageHandling in OnAppControlReceived, given the same
            // handler.
            baseControl.FinishMessageHandling(OnMessage);

            NUIWindow.Instance.Lower();

            UnRegisterUnusedDefaultKey();
            ApplicationManager.ApplicationTerminated -= TerminateOtherAppHandler;
            // Base termination runs last, after all of this class's cleanup.
            base.OnTerminate();
        }

        /// <summary>
        /// A launch replayed by WindowResized carries LaunchReason=WindowResized. It returns here,
        /// before base.OnAppControlReceived and before any of the setup below.
        /// </summary>
        protected override void OnAppControlReceived(AppControlReceivedEventArgs e)
        {
            //window resized case return func
            if (e.ReceivedAppControl.ExtraData.TryGet("LaunchReason", out string value) && value == "WindowResized")
            {
                SerialLog.E("Window Resized, not Normal Launch");
                return;
            }
            base.OnAppControlReceived(e);
            SerialLog.E("[TOMATO] OnAppControlReceived " );
            HWLog.H("[HW][TOMATO][ContentAppBase] OnAppControlReceived ");

            //check if this is reset case
            if (e.ReceivedAppControl.ExtraData.TryGet("command", out string resetCmd) && resetCmd == "RESET")
            {
                SerialLog.E(" Reset Case, not Normal Launch");
                return;
            }

            // Adds the current orientation before handing the arguments to baseControl.
            // WindowResized later adds the same key to
            // baseControl.CachedAppControlReceivedEventArgs.
            e.ReceivedAppControl.ExtraData.Add("WindowOrientation", baseControl.GetCurrentOrientationByAngle());
            baseControl.HandleAppControlReceivedEventArgs(e);

            HWLog.H("[HW][TOMATO][ContentAppBase] Check StandAlone");
            // Setup runs unless StandAlone is present with exactly "true". For example, "TRUE" or
            // a missing key both count as normal mode, because the comparison is case-sensitive.
            if (!e.ReceivedAppControl.ExtraData.TryGet("StandAlone", out string type) || type != "true")
            {
                SerialLog.E(" normal mode ");
                // The template hint is added only when baseControl reports no lifestyle browser
                // support.
                if (!baseControl.IsSupportLifeStyleBrowser)
                {
                    NUIWindow.Instance.AddAuxiliaryHint("wm.ambient.app.type", "template");
                }

                /*Message Setting*/
                HWLog.H("[HW][TOMATO][ContentAppBase] Init Message ");
                // Starts message delivery to OnMessage; OnTerminate ends it with
                // FinishMessageHandling.
                baseControl.InitMessageHandling(OnMessage);

                /*KeyEvent*/
                HWLog.H("[HW][TOMATO][ContentAppBase] Init Key Handling");
                InitKeyHandling();

                /*LaunchCall*/
                try
                {
                    HWLog.H("[HW][TOMATO][ContentAppBase] Start Launch Timer");
                    var id = Tizen.Applications.Application.Current.ApplicationInfo.ApplicationId;
                    // The timer is keyed by this app's own id. Any exception is logged and
                    // swallowed, so OnAppControlReceived still completes.
                    baseControl.StartLaunchTimer(id);

                }
                catch (Exception ex)
                {
                    SerialLog.E(ex.ToString());
                }


            }
            HWLog.H("[HW][TOMATO][ContentAppBase] End OnAppControlReceived ");
        }

        protected override void OnResume()
        {
            base.OnResume();
            SerialLog.E("OnResume");
        }

        protected override void OnPause()
        {
            base.OnPause();
            SerialLog.E("OnPause");
        }

        /// <summary>
        /// Called with true or false only for HighContrast values "On" and "Off". The default only
        /// logs.
        /// </summary>
        protected virtual void OnHighContrastChanged(bool isHighContrast)
        {
            SerialLog.E(" High contrast changed : " + isHighContrast);
        }

        /// <summary>
        /// The default implementation only logs the new value.
        /// </summary>
        protected virtual void OnWallMotionSensorChanged(bool isUseWallMotionSensor)
        {
            SerialLog.E(" Wall Motion Sensor changed : " + isUseWallMotionSensor);
        }

        /// <summary>
        /// Called for a ConfigUpdate message that has no Value item.
        /// </summary>
        protected virtual void OnConfigUpdated()
        {
            SerialLog.E(" OnConfigUpdated");
        }

        /// <summary>
        /// Receives ConfigUpdate values and also synthetic JSON from OnMusicPlaybackCompleted and
        /// OrientationChangedHandler, which derived apps can tell apart by config_id.
        /// </summary>
        protected virtual void OnConfigUpdated(string json)
        {
            SerialLog.E("OnConfigUpdated : " + json);
        }

        /// <summary>
        /// An override that does not call base skips stopping the launch timer, cancelling the
        /// token and lowering the window.
        /// </summary>
        protected virtual void OnIconified()
        {
            SerialLog.E(" OnIconified");
            baseControl.StopLaunchTimer();
            baseControl.CancelToken();
            NUIWindow.Instance.Lower();
        }

        /// <summary>
        /// Called for the "finishtransition" event message.
        /// </summary>
        protected virtual void OnWindowTransitionEnd()
        {
            SerialLog.E(" On Window Transiton End");
        }

        /// <summary>
        /// The default only logs the event type and value.
        /// </summary>
        protected virtual void OnEvent(object sender, ContentAppEventArgs e)
        {
            SerialLog.E($" Event Type : {e.eventType} , value : {e.value}");
            HWLog.H("[HW][TOMATO][ContentAppBase] OnEvent ");
        }

        /// <summary>
        /// Called with ENTERED for "OnEnteredTTS" and RESUME for "OnResumeTTS".
        /// </summary>
        protected virtual void OnTTS(ETTSType type)
        {
            SerialLog.E(" TTS TYPE : " + type);
        }

        [Obsolete("This method is supported on '19 DesignerApp Only. Please do NOT use this method on other content apps.", false)]
        protected virtual void OnSettingMode(bool isOn)
        {
            SerialLog.E(" Setting Mode isOn : " + isOn);
        }

        /// <summary>
        /// Driven by the OnContentSetting message; only the values "On" and "Off" reach it.
        /// </summary>
        protected virtual void OnContentSettingMode(bool isOn)
        {
            SerialLog.E(" Content Setting Mode isOn : " + isOn);
        }

        /// <summary>
        /// Receives the two halves of a "type?value" string from the OnSettingChanged message.
        /// </summary>
        protected virtual void OnSettingChanged(string type, string value)
        {
            SerialLog.E(" Setting changed type : " + type + " value : " + value);
        }

        /// <summary>
        /// Called for the "OnShow" event message.
        /// </summary>
        protected virtual void OnShow()
        {
            SerialLog.E("OnShow");
        }

        /// <summary>
        /// Called for Status "Exit". It does not exit the app by itself.
        /// </summary>
        protected virtual void OnPreTerminate()
        {
            SerialLog.E(" On Pre Terminate ");
        }

        protected void NotiChangingIntensityResult(IntensityResultTypes resultType)
        {
            SerialLog.E("NotiChangingIntensityResult : " + resultType);
            // Unlike NotiDownloadState, which ignores unknown values, an unknown result type here
            // throws.
            switch (resultType)
            {
                case IntensityResultTypes.Success:
                    baseControl.SendMessageToAmbientApp(EMessageToAmbientApp.E_MESSAGE_SUCCEED_CHANGING_INTENSITY, null);
                    break;
                case IntensityResultTypes.FailMax:
                    baseControl.SendMessageToAmbientApp(EMessageToAmbientApp.E_MESSAGE_INTENSITY_MAX, null);
                    break;
                case IntensityResultTypes.FailMin:
                    baseControl.SendMessageToAmbientApp(EMessageToAmbientApp.E_MESSAGE_INTENSITY_MIN, null);
                    break;
                default:
                    throw new Exception("Invalid intensity result type.");
            }
        }

        protected void NotiMusicStatusChanged(bool isPlayed)
        {
            // true raises BG_MUSIC_START and false raises BG_MUSIC_END. The event goes through
            // OnUtilEvent rather than InvokeAppEventHandler.
            EContentAppEvent eventType = (isPlayed == true) ? EContentAppEvent.E_EVENT_BG_MUSIC_START : EContentAppEvent.E_EVENT_BG_MUSIC_END;

            SerialLog.E($"Music status : {isPlayed} , event : {eventType}");

            ContentAppEventArgs eventState = new ContentAppEventArgs();
            eventState.eventType = eventType;
            baseControl.OnUtilEvent(this, eventState);
        }

        [Obsolete("This method is obsolete. Please do NOT use it.", false)]
        protected string GetAppConfigPath()
        {
            // Built from the app id. For example, id "a.b" gives
            // /home/owner/share/AmbientConfigs/a.b/Configfile.json.
            var path = "/home/owner/share/AmbientConfigs/" + Tizen.Applications.Application.Current.ApplicationInfo.ApplicationId + "/Configfile.json";
            Console.WriteLine(" Config Path : " + path);
            HWLog.H("[HW][TOMATO][ContentAppBase] GetAppConfigPath ");
            return path;
        }

        private void OnMessage(object sender, MessageReceivedEventArgs e)
        {
            SerialLog.E("Message Get");
            HWLog.H("[HW][TOMATO][ContentAppBase] OnMessage ");
            // A null event, message or key set is logged and otherwise ignored.
            if (e == null || e.Message == null || e.Message.Keys == null)
            {
                SerialLog.E("wrong parameter.");
            }
            else
            {
                // Every item in the message is logged before dispatch.
                foreach (var Key in e.Message.Keys)
                {
                    SerialLog.E(Key + " : " + e.Message.GetItem(Key));
                }

                string evt;
                // "Event" takes precedence: a message carrying both Event and Status is handled as
                // an Event only.
                if (e.Message.TryGetItem("Event", out evt))
                {
                    ReceivedEventMessage(evt, e);
                }
                else if (e.Message.TryGetItem("Status", out string value))
                {
                    SerialLog.E("Event : " + value);
                    // Only "Exit" acts; every other status is ignored.
                    switch (value)
                    {
                        case "Exit":
                            OnPreTerminate();
                            break;
                        default:
                            break;
                    }
                }
            }
        }

        private void ReceivedEventMessage(string evt, MessageReceivedEventArgs e)
        {
            // Event names are matched case-sensitively, and unknown names fall through with no
            // action.
            switch (evt)
            {
                case "ConfigUpdate":
                    if (e.Message.TryGetItem("Value", out string contentValue))
                    {
                        OnConfigUpdated(contentValue);
                    }
                    else
                    {
                        OnConfigUpdated();
                    }
                    break;
                case "BgImageUpdate":
                    string fontColor;
                    e.Message.TryGetItem("fontValue", out fontColor);
                    SerialLog.E("Font color : " + fontColor);
                    // Stores the new color that GetFontColor returns afterwards.
                    baseControl.UpdateFontColor(fontColor);
                    break;
                case "HighContrast":
                    if (e.Message.TryGetItem("Value", out string highcontrastValue))
                    {
                        SerialLog.E("Value : " + highcontrastValue);
                        // Only the exact strings "On" and "Off" call the hook; other values are
                        // ignored.
                        if (highcontrastValue == "On")
                        {
                            OnHighContrastChanged(true);
                        }
                        else if (highcontrastValue == "Off")
                        {
                            OnHighContrastChanged(false);
                        }
                    }
                    break;

                case "MusicStatus":
                    if (e.Message.TryGetItem("Value", out string musicStatus))
                    {
                        SerialLog.E("Value : " + musicStatus);
                        // Music is started with a volume ramp first, then REQUEST_MUSIC_PLAY is
                        // raised; RequestStop mirrors this with a ramp down.
                        if (musicStatus == "RequestPlay")
                        {
                            //increase volume
                            baseControl.PlayMusicWithVolumeIncrease();
                            ContentAppEventArgs eventState = new ContentAppEventArgs();
                            eventState.eventType = EContentAppEvent.E_EVENT_REQUEST_MUSIC_PLAY;
                            baseControl.InvokeAppEventHandler(this, eventState);
                        }
                        else if (musicStatus == "RequestStop")
                        {
                            //decrease volume
                            baseControl.StopMusicWithVolumeDecrease();
                            ContentAppEventArgs eventState = new ContentAppEventArgs();
                            eventState.eventType = EContentAppEvent.E_EVENT_REQUEST_MUSIC_STOP;
                            baseControl.InvokeAppEventHandler(this, eventState);
                        }
                    }
                    break;
                case "TemplateAppKey":
                    // The raw value is forwarded as a KEY_RECEIVED event, the same event type
                    // OnKeyEventReceived raises.
                    if (e.Message.TryGetItem("Value", out string value))
                    {
                        SerialLog.E("Value : " + value);
                        ContentAppEventArgs eventState = new ContentAppEventArgs();
                        eventState.eventType = EContentAppEvent.E_EVENT_KEY_RECEIVED;
                        eventState.value = value;
                        baseControl.InvokeAppEventHandler(this, eventState);
                    }
                    break;
                case "MusicFeasibility":
                    if (e.Message.TryGetItem("Value", out string feasible))
                    {
                        SerialLog.E("Value : " + feasible);
                        // Only "true" and "false" change the flag; any other value keeps the
                        // previous setting.
                        if (feasible == "true")
                        {
                            baseControl.MusicFeasibility = true;
                        }
                        else if (feasible == "false")
                        {
                            baseControl.MusicFeasibility = false;
                        }
                    }
                    break;
                case "finishtransition":
                    OnWindowTransitionEnd();
                    break;
                case "OnPause":
                    SerialLog.E("Message : OnPause");
                    // The hook runs before IsPaused becomes true, so an override still sees the
                    // old value.
                    OnPause();
                    baseControl.IsPaused = true;
                    break;
                case "OnResume":
                    SerialLog.E("Message : OnResume");
                    // Resume also clears IsForcedRendering. ForcedRenderingHandler calls the same
                    // hooks without touching either flag.
                    OnResume();
                    baseControl.IsPaused = false;
                    baseControl.IsForcedRendering = false;
                    break;
                case "OnIconified":
                    SerialLog.E("Message : OnIconified");
                    // Calls the virtual hook, so the base cleanup in OnIconified depends on an
                    // override calling base.
                    OnIconified();
                    break;
                case "OnEnteredTTS":
                    SerialLog.E("Message : OnEnteredTTS");
                    OnTTS(ETTSType.E_EVENT_ENTERED_TTS);
                    break;
                case "OnResumeTTS":
                    SerialLog.E("Message : OnResumeTTS");
                    OnTTS(ETTSType.E_EVENT_RESUME_TTS);
                    break;
                case "OnContentSetting":
                    SerialLog.E("Message : OnContentSetting");
                    if (e.Message.TryGetItem("Value", out string eventValue))
                    {
                        SerialLog.E("Value : " + eventValue);
                        // Only the exact values "On" and "Off" change content setting mode; other
                        // values are ignored.
                        if (eventValue == "On")
                        {
                            OnContentSettingMode(true);
                        }
                        else if (eventValue == "Off")
                        {
                            OnContentSettingMode(false);
                        }
                    }
                    break;
                case "OnSettingChanged":
                    if (e.Message.TryGetItem("Value", out string settingChanged))
                    {
                        SerialLog.E(" value param : " + settingChanged);
                        // Requires exactly one '?'. For example, "mode?dark" gives ("mode",
                        // "dark"), while "a?b?c" (three parts) or a value with no '?' (one part)
                        // is dropped.
                        var tempData = settingChanged.Split(new char[] { '?' });
                        if (tempData.Length == 2)
                        {
                            OnSettingChanged(tempData[0], tempData[1]);
                        }
                    }
                    break;
                case "OnShow":
                    SerialLog.E("Message : " + evt);
                    OnShow();
                    break;
                case "OnIntensityChanged":
                    // The intensity is forwarded as the raw string, without parsing.
                    if (e.Message.TryGetItem("Value", out string intentity))
                    {
                        ContentAppEventArgs eventState = new ContentAppEventArgs();
                        eventState.eventType = EContentAppEvent.E_EVENT_INTENSITY_CHANGED;
                        eventState.value = intentity;
                        baseControl.InvokeAppEventHandler(this, eventState);
                    }
                    break;
            }
        }

        private void OnKeyEventReceived(object sender, Tizen.NUI.Window.KeyEventArgs e)
        {
            SerialLog.E("");
            // Only key-down presses raise an event; key-up is ignored.
            if (e.Key.State == Key.StateType.Down)
            {
                SerialLog.E("e.Key.KeyPressedName : " + e.Key.KeyPressedName);
                ContentAppEventArgs eventState = new ContentAppEventArgs();
                eventState.eventType = EContentAppEvent.E_EVENT_KEY_RECEIVED;
                eventState.value = e.Key.KeyPressedName;

                baseControl.InvokeAppEventHandler(this, eventState);
            }
        }

        private void InitKeyHandling()
        {
            try
            {
                // The window refuses focus and key events are ignored for it. Failures are logged
                // and swallowed.
                NUIWindow.Instance.SetAcceptFocus(false);

                TVWindow.IgnoreKeyEvent(NUIWindow.Instance);
            }
            catch (Exception e)
            {
                SerialLog.E(e.ToString());
            }
        }

        private void RegisterUnusedDefaultKey()
        {
            SerialLog.E("+++ RegisterUnusedDefaultKey +++");

            try
            {
                // A shared grab of a single named key; a failure is logged and app start
                // continues.
                TVWindow.GrabKey(NUIWindow.Instance, "XF863XSpeed", TVKeyGrabModes.Shared);
            }
            catch (Exception e)
            {
                SerialLog.E(e.ToString());
            }

            SerialLog.E("--- RegisterUnusedDefaultKey ---");
        }

        private void UnRegisterUnusedDefaultKey()
        {
            try
            {
                // Releases the same key in the same mode as the grab in OnCreate.
                TVWindow.UnGrabKey(NUIWindow.Instance, "XF863XSpeed", TVKeyGrabModes.Shared);
            }
            catch (Exception e)
            {
                SerialLog.E(e.ToString());
            }
        }

        private void TerminateOtherAppHandler(object sender, Tizen.Applications.ApplicationTerminatedEventArgs e)
        {
            SerialLog.E("Terminated app : " + e.ApplicationRunningContext.ApplicationId + " , BrowserAppID : " + baseControl.BrowserAppID);
            //if terminated app is browser, then terminate content app.
            if (e.ApplicationRunningContext.ApplicationId.Equals(baseControl.BrowserAppID))
            {
                ContentAppExitHandler();
            }
        }

        private void ContentAppExitHandler()
        {
            SerialLog.E("EXIT content app");
            // Exits through the base application, which triggers the normal termination path.
            base.Exit();
        }

        private void WindowResized(object sender, Tizen.NUI.Window.ResizedEventArgs e)
        {
            SerialLog.E($"Window resized. Width : {e.WindowSize.Width} , Height  : {e.WindowSize.Height}");

            // No launch has been cached yet, so there is nothing to replay.
            if (baseControl.CachedAppControlReceivedEventArgs == null) return;

            try
            {
                // The keys are copied to a list first so that removing items does not change the
                // collection being enumerated.
                var list = baseControl.CachedAppControlReceivedEventArgs.ReceivedAppControl.ExtraData.GetKeys().ToList();
                foreach (var key in list)
                {
                    baseControl.CachedAppControlReceivedEventArgs.ReceivedAppControl.ExtraData.Remove(key);
                }
                // This marker makes the override of OnAppControlReceived return early, so the launch
                // timer, message port and key setup are not run a second time.
                baseControl.CachedAppControlReceivedEventArgs.ReceivedAppControl.ExtraData.Add("LaunchReason", "WindowResized");

                // Reads the orientation after the resize, so the replay carries the new value.
                var launchValue = baseControl.GetCurrentOrientationByAngle();
                baseControl.CachedAppControlReceivedEventArgs.ReceivedAppControl.ExtraData.Add("WindowOrientation", launchValue);
                SerialLog.E("Call OnAppControlReceived!!! launch value : " + launchValue);

                // Calls the virtual handler, so the app's own launch handling runs again with the
                // new orientation.
                OnAppControlReceived(baseControl.CachedAppControlReceivedEventArgs);
            }
            catch (Exception ex)
            {
                // Only the exception message is logged; the resize itself is otherwise ignored.
                SerialLog.E(ex.Message);
            }
        }

        private void OnMusicPlaybackCompleted()
        {
            SerialLog.E("Music playback completed");
            // Reports the end of playback as config JSON with config_id "music_playback_completed"
            // and null datas.
            OnConfigUpdated("{\"config_id\":\"music_playback_completed\",\"datas\":null}");
        }

        private void ForcedRenderingHandler(bool rendering)
        {
            SerialLog.E($"Rendering ? {rendering}");
            // true calls OnResume and false calls OnPause. Unlike the OnPause and OnResume
            // messages, IsPaused is left unchanged.
            if (rendering)
            {
                OnResume();
            }
            else
            {
                OnPause();
            }
        }

        private void OrientationChangedHandler(string orientation)
        {
            SerialLog.E("Orientation changed to [" + orientation + "]");
            // The orientation is inserted into the JSON by string concatenation. For example,
            // "portrait" gives
            // {"config_id":"orientation_changed","datas":{"orientation":"portrait"}}.
            string config = "{\"config_id\":\"orientation_changed\",\"datas\":{\"orientation\":\"" + orientation + "\"}}";
            OnConfigUpdated(config);
        }

        private void PresentedCallback(int frameId)
        {
            // Logs each presented frame id; registered in OnCreate with id 1.
            SerialLog.E($"[PERF] ######## {frameId}");
        }
    }
}
