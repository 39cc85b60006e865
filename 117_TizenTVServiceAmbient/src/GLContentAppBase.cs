/*
 * Base class for a GL-rendered ambient content app that keeps its state in a ContentAppBaseControl
 * and passes messages between the app and an ambient host app. OnCreate prepares the window,
 * background music, event handlers and, when the app metadata asks for it, rotation support. On a
 * normal launch, OnAppControlReceived hands the launch data to the control, then starts message
 * handling, key handling and a launch timer. Incoming messages go through OnMessage and
 * ReceivedEventMessage to virtual hooks that subclasses override, and the Noti methods send
 * results back out. OnTerminate removes most of the handlers the other two set up before calling
 * the base.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Tizen.Applications;
using Tizen.Applications.Messages;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.TV.Application.Window;
using Tizen.TV.NUI;
using Tizen.TV.Service.Ambient.Util;

namespace Tizen.TV.Service.Ambient
{
    /// <summary>
    /// Subclasses get a working lifecycle and override the protected virtual hooks; the default
    /// hooks only log, apart from OnIconified.
    /// </summary>
    public abstract class GLContentAppBase : TVGLApplication
    {
        /// <summary>
        /// Created in the constructor and used by every member, so it is never null after
        /// construction; the public properties below read and write through to it.
        /// </summary>
        private ContentAppBaseControl baseControl;

        /// <summary>
        /// FirstRender can be set from outside, while the next three have private setters that this
        /// class never calls; MusicFeasibility is changed only by the MusicFeasibility message in
        /// ReceivedEventMessage.
        /// </summary>
        public ELaunchStyle FirstRender { get => baseControl.FirstRender; set => baseControl.FirstRender = value; }
        public bool IsColdboot { get => baseControl.IsColdboot; private set => baseControl.IsColdboot = value; }
        public string AmbientVersion { get => baseControl.AmbientVersion; private set => baseControl.AmbientVersion = value; }
        public string UserData { get => baseControl.UserData; private set => baseControl.UserData = value; }
        public bool MusicFeasibility { get => baseControl.MusicFeasibility; }

        /// <summary>
        /// Defaults give a transparent 1920x1080 window with one sample; every argument goes
        /// unchanged to TVGLApplication.
        /// </summary>
        public GLContentAppBase(int width = 1920, int height = 1080, bool isTransparent = true, string windowTitle = "GLContentApp", string windowClassName = "GLContentAppClass", int nSample = 1) : base(width, height, isTransparent, windowTitle, windowClassName, nSample)
        {
            baseControl = new ContentAppBaseControl();
            // Captures whatever SynchronizationContext is current on the constructing thread,
            // which is null when none is installed, so construction belongs on the UI thread if
            // the control relies on it.
            baseControl.UIContext = SynchronizationContext.Current;
        }

        public void PlayAudio(string path, bool isLooping)
        {
            HWLog.H("[HW][TOMATO][ContentAppBase] PlayAudio ");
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
            return baseControl.FontColor;
        }

        public void NotiFirstRenderFinished()
        {
            SerialLog.E("NotiFirstRenderFinished");
            baseControl.SendMessageToAmbientApp(EMessageToAmbientApp.E_MESSAGE_FIRST_RENDERING_FINISH);
        }

        public void NotiSettingModeFinished(bool isCompleted)
        {
            SerialLog.E("NotiSettingModeFinished : " + isCompleted.ToString());
            // Maps the flag onto the success or failure message, so callers report completion with
            // a single bool.
            EMessageToAmbientApp type = isCompleted ? EMessageToAmbientApp.E_MESSAGE_CONFIG_UPDATE_SUCCESS : EMessageToAmbientApp.E_MESSAGE_CONFIG_UPDATE_FAIL;
            baseControl.SendMessageToAmbientApp(type);
        }

        public void NotiDownloadState(EDownloadType downloadType)
        {
            SerialLog.E("NotiDownloadState : " + downloadType.ToString());
            // Values not listed here fall through without sending anything and without an error.
            switch (downloadType)
            {
                case EDownloadType.E_MESSAGE_NEED_DOWNLOAD:
                    baseControl.SendMessageToAmbientApp(EMessageToAmbientApp.E_MESSAGE_NEED_DOWNLOAD);
                    break;

                case EDownloadType.E_MESSAGE_DOWNLOAD_SUCCESS:
                    baseControl.SendMessageToAmbientApp(EMessageToAmbientApp.E_MESSAGE_DOWNLOAD_SUCCESS);
                    break;

                case EDownloadType.E_MESSAGE_DOWNLOAD_FAIL:
                    baseControl.SendMessageToAmbientApp(EMessageToAmbientApp.E_MESSAGE_DOWNLOAD_FAIL);
                    break;
            }
        }

        public bool NotiConfigChanged(string json)
        {
            // Returns the control's result unchanged.
            return baseControl.NotiConfigChanged(json);
        }

        protected override void OnCreate()
        {
            base.OnCreate();
            SerialLog.E("[TOMATO] OnCreate ");
            HWLog.H("[HW][TOMATO][ContentAppBase] OnCreate ");
            // ContentAppExitHandler is the callback handed to the control; it ends this app
            // through Exit.
            baseControl.CheckAmbientAppRunning(ContentAppExitHandler);
            // These hints are added before the window is lowered and shown, so they are already in
            // place the first time it appears.
            GetTVGLWindow().AddAuxiliaryHint("wm.hwc.window", "2");
            GetTVGLWindow().AddAuxiliaryHint("wm.comp.win.effect.enable", "1");
            GetTVGLWindow().AddAuxiliaryHint("wm.comp.win.effect.style", "fade_slow");

            // The window is shown at the bottom of the stack; OnIconified lowers it again later.
            GetTVGLWindow().Lower();
            GetTVGLWindow().Show();


            SerialLog.E(" Create API");

            // When playback completes, OnMusicPlaybackCompleted reports it as a synthetic config
            // update.
            baseControl.InitBackgroundMusic(OnMusicPlaybackCompleted);
            baseControl.RegisterAppEventHandler(OnEvent);

            AppDomain currentDomain = AppDomain.CurrentDomain;
            // Process-wide handler that OnTerminate does not remove.
            currentDomain.UnhandledException += new UnhandledExceptionEventHandler(baseControl.ExceptionHandler);

            RegisterUnusedDefaultKey();
            // ApplicationTerminated is a static event, so the subscription keeps this instance
            // reachable until OnTerminate removes it.
            Tizen.Applications.ApplicationManager.ApplicationTerminated += TerminateOtherAppHandler;

            string isSupportRotation = string.Empty;
            // When Metadata is null, ?. yields null and ?? false skips the block; a missing key
            // also skips it. "true" or "rotation_all" turns on all four orientations with resize
            // replay, "rotation_only_fx" keeps the screen untransformed and only reports
            // orientation changes, and any other value does nothing.
            if (Tizen.Applications.Application.Current.ApplicationInfo.Metadata?.TryGetValue("http://developer.quavilor.com/tizen/metadata/support-ambient-screen-rotation", out isSupportRotation) ?? false)
            {
                if (isSupportRotation == "true" || isSupportRotation == "rotation_all")
                {
                    SerialLog.E("AddAvailableOrientation");
                    GetTVGLWindow().AddAvailableOrientation(TVGLWindow.WindowOrientation.Degree_90);
                    GetTVGLWindow().AddAvailableOrientation(TVGLWindow.WindowOrientation.Degree_0);
                    GetTVGLWindow().AddAvailableOrientation(TVGLWindow.WindowOrientation.Degree_270);
                    GetTVGLWindow().AddAvailableOrientation(TVGLWindow.WindowOrientation.Degree_180);

                    // Each resize replays the cached launch through WindowResized.
                    GetTVGLWindow().Resized += WindowResized;
                    baseControl.CreateDisplayRotateManager();
                    // ForcedRendering drives OnResume and OnPause through ForcedRenderingHandler.
                    baseControl.ForcedRendering += ForcedRenderingHandler;
                }
                else if (isSupportRotation == "rotation_only_fx")
                {
                    // The window is not rotated by the screen controller in this mode; orientation
                    // changes reach the app as config updates through OrientationChangedHandler.
                    GetTVGLWindow().AddAuxiliaryHint("wm.policy.win.screencontrol.transform", "disable");
                    baseControl.CreateDisplayRotateManager();
                    baseControl.OrientationChanged += OrientationChangedHandler;
                }
            }

            string needRotationEffect = string.Empty;
            // Read independently of the rotation key, so the dim effect can be requested with or
            // without rotation support.
            if (Tizen.Applications.Application.Current.ApplicationInfo.Metadata?.TryGetValue("http://developer.quavilor.com/tizen/metadata/need-ambient-rotation-effect", out needRotationEffect) ?? false)
            {
                if (needRotationEffect == "true")
                {
                    SerialLog.E("Add window hint : wm.screencontroller.rotation.effect , dim");
                    GetTVGLWindow().AddAuxiliaryHint("wm.screencontroller.rotation.effect", "dim");
                }
            }
        }

        protected override void OnTerminate()
        {
            SerialLog.E("OnTerminate");
            HWLog.H("[HW][TOMATO][ContentAppBase] OnTerminate ");

            // Both rotation handlers are removed whichever branch OnCreate took, or if neither
            // ran.
            GetTVGLWindow().Resized -= WindowResized;
            baseControl.ForcedRendering -= ForcedRenderingHandler;
            baseControl.OrientationChanged -= OrientationChangedHandler;
            baseControl.DestroyDisplayRotateManager();
            baseControl.StopLaunchTimer();
            baseControl.CancelToken();
            baseControl.StopMusic();
            // Pairs with InitMessageHandling in OnAppControlReceived and takes the same OnMessage
            // handler.
            baseControl.FinishMessageHandling(OnMessage);

            UnRegisterUnusedDefaultKey();
            Tizen.Applications.ApplicationManager.ApplicationTerminated -= TerminateOtherAppHandler;
            // Called last, after all of this class's cleanup.
            base.OnTerminate();
        }

        protected override void OnAppControlReceived(AppControlReceivedEventArgs e)
        {
            string windowResized;
            // WindowResized replays the cached launch with this marker, so in this class a replay
            // returns here before base.OnAppControlReceived and every later step; an override in a
            // subclass still receives the replayed arguments first, through virtual dispatch.
            if (e.ReceivedAppControl.ExtraData.TryGet("LaunchReason", out windowResized) && windowResized == "WindowResized")
            {
                SerialLog.E("Window Resized, not Normal Launch");
                return;
            }

            base.OnAppControlReceived(e);
            SerialLog.E("[TOMATO] OnAppControlReceived ");
            HWLog.H("[HW][TOMATO][ContentAppBase] OnAppControlReceived ");

            string reset;
            // A RESET command has already gone through base.OnAppControlReceived, but it skips the
            // control, message handling and the launch timer.
            if (e.ReceivedAppControl.ExtraData.TryGet("command", out reset) && reset == "RESET")
            {
                SerialLog.E(" Reset Case, not Normal Launch");
                return;
            }

            // The current orientation is added before the arguments reach the control, so the
            // control sees it together with the launch data.
            e.ReceivedAppControl.ExtraData.Add("WindowOrientation", baseControl.GetCurrentOrientationByAngle());
            baseControl.HandleAppControlReceivedEventArgs(e);

            string isStandAlone;
            // Stand-alone launches stop here, so they get no template hint, no message handling,
            // no key handling and no launch timer.
            if (e.ReceivedAppControl.ExtraData.TryGet("StandAlone", out isStandAlone) && isStandAlone == "true")
            {
                return;
            }

            if (!baseControl.IsSupportLifeStyleBrowser)
            {
                GetTVGLWindow().AddAuxiliaryHint("wm.ambient.app.type", "template");
            }

            // Message handling begins only at this point, so OnMessage receives nothing during
            // OnCreate or for stand-alone and RESET launches.
            baseControl.InitMessageHandling(OnMessage);
            InitKeyHandling();

            // Failures reading the app id or starting the timer are logged and swallowed, so the
            // launch itself does not fail because of them.
            try
            {
                string packageName = Tizen.Applications.Application.Current.ApplicationInfo.ApplicationId;
                baseControl.StartLaunchTimer(packageName);
            }
            catch (System.Exception ignore)
            {
                SerialLog.E(ignore.ToString());
            }
        }

        /// <summary>
        /// ForcedRenderingHandler calls this, and so do overrides in subclasses.
        /// </summary>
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
        /// Called from ReceivedEventMessage only for an exact "On" or "Off" value.
        /// </summary>
        protected virtual void OnHighContrastChanged(bool isHighContrast)
        {
            SerialLog.E(" High contrast changed : " + isHighContrast.ToString());
        }

        /// <summary>
        /// The parameterless form is used when a ConfigUpdate message carries no Value item.
        /// </summary>
        protected virtual void OnConfigUpdated()
        {
            SerialLog.E(" OnConfigUpdated");
        }

        /// <summary>
        /// Also receives synthetic JSON from music completion and from orientation changes, so
        /// overrides should check config_id.
        /// </summary>
        protected virtual void OnConfigUpdated(string json)
        {
            SerialLog.E("OnConfigUpdated : " + json);
        }

        /// <summary>
        /// The default stops the launch timer, cancels the control's token and lowers the window;
        /// an override that does not call base skips all three.
        /// </summary>
        protected virtual void OnIconified()
        {
            SerialLog.E(" OnIconified");
            baseControl.StopLaunchTimer();
            baseControl.CancelToken();
            GetTVGLWindow().Lower();
        }

        /// <summary>
        /// Registered with the control in OnCreate; it receives the events raised through
        /// InvokeAppEventHandler in ReceivedEventMessage.
        /// </summary>
        protected virtual void OnEvent(object sender, ContentAppEventArgs e)
        {
            SerialLog.E(string.Format("Event Type : {0}, value : {1}", e.eventType, e.value));
            HWLog.H("[HW][TOMATO][ContentAppBase] OnEvent ");
        }

        protected virtual void OnWindowTransitionEnd()
        {
            SerialLog.E(" On Window Transiton End");
        }

        protected virtual void OnTTS(ETTSType type)
        {
            SerialLog.E(" TTS TYPE : " + type.ToString());
        }

        protected virtual void OnContentSettingMode(bool isOn)
        {
            SerialLog.E(" Content Setting Mode isOn : " + isOn.ToString());
        }

        protected virtual void OnSettingChanged(string type, string value)
        {
            SerialLog.E(" Setting changed type : " + type + " value : " + value);
        }

        /// <summary>
        /// Triggered by a message whose Status item is "Exit"; the app does not exit on its own
        /// here.
        /// </summary>
        protected virtual void OnPreTerminate()
        {
            SerialLog.E(" OnPreTerminate ");
        }

        /// <summary>
        /// Any value other than the three handled ones throws instead of sending a message.
        /// </summary>
        protected void NotiChangingIntensityResult(IntensityResultTypes resultType)
        {
            SerialLog.E("NotiChangingIntensityResult : " + resultType.ToString());
            switch (resultType)
            {
                case IntensityResultTypes.Success:
                    baseControl.SendMessageToAmbientApp(EMessageToAmbientApp.E_MESSAGE_SUCCEED_CHANGING_INTENSITY);
                    break;

                case IntensityResultTypes.FailMax:
                    baseControl.SendMessageToAmbientApp(EMessageToAmbientApp.E_MESSAGE_INTENSITY_MAX);
                    break;

                case IntensityResultTypes.FailMin:
                    baseControl.SendMessageToAmbientApp(EMessageToAmbientApp.E_MESSAGE_INTENSITY_MIN);
                    break;

                default:
                    throw new System.Exception("Invalid intensity result type.");
            }
        }

        protected void NotiMusicStatusChanged(bool isPlayed)
        {
            // Example: isPlayed true gives E_EVENT_ON_MUSIC_PLAY, false gives
            // E_EVENT_ON_MUSIC_STOP.
            EContentAppEvent eventType = isPlayed ? EContentAppEvent.E_EVENT_ON_MUSIC_PLAY : EContentAppEvent.E_EVENT_ON_MUSIC_STOP;
            SerialLog.E(string.Format("Music status : {0} , event : {1}", isPlayed, eventType));
            ContentAppEventArgs eventArgs = new ContentAppEventArgs();
            eventArgs.eventType = eventType;
            // Goes through the control's OnUtilEvent rather than InvokeAppEventHandler.
            baseControl.OnUtilEvent(this, eventArgs);
        }

        [Obsolete("This method is obsolete. Please do NOT use it.")]
        protected string GetAppConfigPath()
        {
            // The path depends only on the application id; nothing here checks that the file
            // exists.
            string path = "/home/owner/share/AmbientConfigs/" + Tizen.Applications.Application.Current.ApplicationInfo.ApplicationId + "/Configfile.json";
            System.Console.WriteLine(" Config Path : " + path);
            HWLog.H("[HW][TOMATO][TemplateAppBase] GetAppConfigPath ");
            return path;
        }

        /// <summary>
        /// Registered through InitMessageHandling and removed through FinishMessageHandling.
        /// </summary>
        private void OnMessage(object sender, MessageReceivedEventArgs e)
        {
            SerialLog.E(" Message Get");
            HWLog.H("[HW][TOMATO][ContentAppBase] OnMessage ");

            // Any missing part of the message ends handling after a log line.
            if (e == null || e.Message == null || e.Message.Keys == null)
            {
                SerialLog.E("wrong parameter.");
                return;
            }

            foreach (string key in e.Message.Keys)
            {
                SerialLog.E(key + " : " + e.Message.GetItem(key));
            }

            string eventType;
            // An Event item takes priority; Status is read only when Event is absent, and only
            // "Exit" has an effect.
            if (e.Message.TryGetItem("Event", out eventType))
            {
                ReceivedEventMessage(eventType, e);
            }
            else
            {
                string statusType;
                if (e.Message.TryGetItem("Status", out statusType))
                {
                    SerialLog.E("Event : " + statusType);
                    switch (statusType)
                    {
                        case "Exit":
                            OnPreTerminate();
                            break;
                    }
                }
            }
        }

        private void ReceivedEventMessage(string evt, MessageReceivedEventArgs e)
        {
            // Event names are matched case-sensitively, and names not listed are ignored.
            switch (evt)
            {
                case "ConfigUpdate":
                    string json;
                    // A Value item selects the JSON overload; without one the parameterless
                    // overload runs.
                    if (e.Message.TryGetItem("Value", out json))
                    {
                        OnConfigUpdated(json);
                    }
                    else
                    {
                        OnConfigUpdated();
                    }
                    break;

                case "BgImageUpdate":
                    string font;
                    // The result of TryGetItem is ignored, so a missing fontValue item passes
                    // whatever the out value holds to UpdateFontColor.
                    e.Message.TryGetItem("fontValue", out font);
                    SerialLog.E("Font color : " + font);
                    baseControl.UpdateFontColor(font);
                    break;

                case "HighContrast":
                    string highContrast;
                    if (e.Message.TryGetItem("Value", out highContrast))
                    {
                        SerialLog.E("Value : " + highContrast);
                        // Values other than "On" or "Off" are ignored.
                        if (highContrast == "On")
                        {
                            OnHighContrastChanged(true);
                        }
                        else if (highContrast == "Off")
                        {
                            OnHighContrastChanged(false);
                        }
                    }
                    break;

                case "MusicStatus":
                    string playstatus;
                    if (e.Message.TryGetItem("Value", out playstatus))
                    {
                        // The control changes playback first, then subscribers are told of the
                        // request; values other than these two do nothing.
                        if (playstatus == "RequestPlay")
                        {
                            baseControl.PlayMusicWithVolumeIncrease();
                            ContentAppEventArgs eventArgs = new ContentAppEventArgs();
                            eventArgs.eventType = EContentAppEvent.E_EVENT_REQUEST_MUSIC_PLAY;
                            baseControl.InvokeAppEventHandler(this, eventArgs);
                        }
                        else if (playstatus == "RequestStop")
                        {
                            baseControl.StopMusicWithVolumeDecrease();
                            ContentAppEventArgs eventArgs = new ContentAppEventArgs();
                            eventArgs.eventType = EContentAppEvent.E_EVENT_REQUEST_MUSIC_STOP;
                            baseControl.InvokeAppEventHandler(this, eventArgs);
                        }
                    }
                    break;

                case "TemplateAppKey":
                    string key;
                    if (e.Message.TryGetItem("Value", out key))
                    {
                        SerialLog.E("Value : " + key);

                        // Send to Content App
                        ContentAppEventArgs eventArgs = new ContentAppEventArgs();
                        eventArgs.eventType = EContentAppEvent.E_EVENT_KEY_RECEIVED;
                        eventArgs.value = key;
                        // The key value is passed through unchanged as the event value.
                        baseControl.InvokeAppEventHandler(this, eventArgs);
                    }
                    break;

                case "MusicFeasibility":
                    string musicFeasibility;
                    if (e.Message.TryGetItem("Value", out musicFeasibility))
                    {
                        SerialLog.E("Value : " + musicFeasibility);
                        // Only exact "true" or "false" change the flag; anything else keeps the
                        // previous value.
                        if (musicFeasibility == "true")
                        {
                            baseControl.MusicFeasibility = true;
                        }
                        else if (musicFeasibility == "false")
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
                    // base.OnPause runs TVGLApplication's OnPause directly, so neither this
                    // class's OnPause override nor a subclass override runs here.
                    base.OnPause();
                    baseControl.IsPaused = true;
                    break;

                case "OnResume":
                    SerialLog.E("Message : OnResume");
                    // As with OnPause, the override is bypassed; resuming also clears any
                    // forced-rendering state.
                    base.OnResume();
                    baseControl.IsPaused = false;
                    baseControl.IsForcedRendering = false;
                    break;

                case "OnIconified":
                    SerialLog.E("Message : OnIconified");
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
                    string contentSettingMode;
                    if (e.Message.TryGetItem("Value", out contentSettingMode))
                    {
                        SerialLog.E("Value : " + contentSettingMode);
                        if (contentSettingMode == "On")
                        {
                            OnContentSettingMode(true);
                        }
                        else if (contentSettingMode == "Off")
                        {
                            OnContentSettingMode(false);
                        }
                    }
                    break;

                case "OnSettingChanged":
                    string value;
                    if (e.Message.TryGetItem("Value", out value))
                    {
                        SerialLog.E(" value param : " + value);
                        // Example: "mode?dark" splits into "mode" and "dark" and reaches
                        // OnSettingChanged; "a?b?c" gives three parts and no separator gives one,
                        // and both are dropped.
                        string[] type = value.Split('?');

                        if (type.Length == 2)
                        {
                            OnSettingChanged(type[0], type[1]);
                        }
                    }
                    break;

                case "OnIntensityChanged":
                    string strIntensity;
                    if (e.Message.TryGetItem("Value", out strIntensity))
                    {
                        // The intensity is passed on as the raw string, without parsing.
                        ContentAppEventArgs eventArgs = new ContentAppEventArgs();
                        eventArgs.eventType = EContentAppEvent.E_EVENT_INTENSITY_CHANGED;
                        eventArgs.value = strIntensity;

                        baseControl.InvokeAppEventHandler(this, eventArgs);
                    }
                    break;
            }
        }

        private void InitKeyHandling()
        {
            // The window does not take input focus.
            GetTVGLWindow().SetAcceptFocus(false);
        }

        private void RegisterUnusedDefaultKey()
        {
            try
            {
                SerialLog.E(" Register unused Key 3xSpeed");
                // Errors from the grab are logged and swallowed, so OnCreate continues.
                GetTVGLWindow().GrabKey("XF863XSpeed", TVGLWindow.TVKeyGrabModes.Exclusive);
            }
            catch (System.Exception ignore)
            {
                SerialLog.E(ignore.ToString());
            }
        }

        private void UnRegisterUnusedDefaultKey()
        {
            try
            {
                // Errors are swallowed in the same way, so OnTerminate always reaches
                // base.OnTerminate.
                GetTVGLWindow().UnGrabKey("XF863XSpeed", TVGLWindow.TVKeyGrabModes.Exclusive);
            }
            catch (System.Exception ignore)
            {
                SerialLog.E(ignore.ToString());
            }
        }

        private void TerminateOtherAppHandler(object sender, ApplicationTerminatedEventArgs e)
        {
            SerialLog.E("Terminated app : " + e.ApplicationRunningContext.ApplicationId + " , BrowserAppID : " + baseControl.BrowserAppID);
            // Only the termination of the app whose id matches BrowserAppID ends this app; a null
            // BrowserAppID never matches, because Equals on a string returns false for null.
            if (e.ApplicationRunningContext.ApplicationId.Equals(baseControl.BrowserAppID))
            {
                ContentAppExitHandler();
            }
        }

        private void ContentAppExitHandler()
        {
            SerialLog.E("EXIT content app");
            // Also used as the callback given to CheckAmbientAppRunning in OnCreate.
            Exit();
        }

        private void WindowResized(object sender, TVGLWindow.ResizedEventArgs e)
        {
            SerialLog.E(string.Format("Window resized. Width : {0} , Height  : {1}", e.WindowSize.Width, e.WindowSize.Height));

            // With no launch cached there is nothing to replay, so the resize is only logged.
            if (baseControl.CachedAppControlReceivedEventArgs == null)
            {
                return;
            }

            try
            {
                // The keys are copied into a list first, so removing them does not change the
                // collection being iterated.
                List<string> keys = baseControl.CachedAppControlReceivedEventArgs.ReceivedAppControl.ExtraData.GetKeys().ToList();
                foreach (string key in keys)
                {
                    baseControl.CachedAppControlReceivedEventArgs.ReceivedAppControl.ExtraData.Remove(key);
                }

                // After the old keys are cleared, the cached arguments carry only this marker and
                // the new orientation, so OnAppControlReceived in this class returns at its first
                // check.
                baseControl.CachedAppControlReceivedEventArgs.ReceivedAppControl.ExtraData.Add("LaunchReason", "WindowResized");
                string orientation = baseControl.GetCurrentOrientationByAngle();
                baseControl.CachedAppControlReceivedEventArgs.ReceivedAppControl.ExtraData.Add("WindowOrientation", orientation);

                SerialLog.E("Call OnAppControlReceived!!! launch value : " + orientation);
                OnAppControlReceived(baseControl.CachedAppControlReceivedEventArgs);
            }
            catch (System.Exception ignore)
            {
                SerialLog.E(ignore.Message);
            }
        }

        private void OnMusicPlaybackCompleted()
        {
            SerialLog.E("Music playback completed");
            // Shaped like a config update, with config_id music_playback_completed and null datas,
            // so subclasses handle it in OnConfigUpdated(string).
            string musicCompleteEventJson = "{\"config_id\":\"music_playback_completed\",\"datas\":null}";
            OnConfigUpdated(musicCompleteEventJson);
        }

        private void ForcedRenderingHandler(bool rendering)
        {
            SerialLog.E(string.Format("Rendering ? {0}", rendering));

            // True maps to OnResume and false to OnPause; unlike the OnResume message, this path
            // goes through the overrides.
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
            // The orientation string is inserted as given into datas.orientation, with config_id
            // orientation_changed.
            string json = "{\"config_id\":\"orientation_changed\",\"datas\":{\"orientation\":\"" + orientation + "\"}}";
            OnConfigUpdated(json);
        }
    }
}
