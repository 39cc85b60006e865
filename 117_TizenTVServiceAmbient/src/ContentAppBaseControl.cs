/*
 * Holds the runtime state of a TV ambient content app and links it to a separate browser app.
 * Launch app-control extras are parsed into fields such as the font style, the launch style and
 * the cold-boot flag. Messages go out as bundles over a message port named "AmbientMessage" to a
 * browser app ID that depends on the Tizen version. A one-shot launch timer polls until a given
 * app is in the foreground and then sends a prepared-launch message. Display rotation callbacks
 * become orientation and forced-rendering events. InitBackgroundMusic must run before any music or
 * app-control call, because musicUtil is used without a null check, and UIContext must be set
 * before CheckAmbientAppRunning.
 */
using System;
using System.Collections.Generic;
using System.Runtime;
using System.Threading;
using System.Threading.Tasks;
using System.Timers;
using Tizen.Applications;
using Tizen.Applications.Messages;
using Tizen.TV.Service.Ambient.Util;
using Tizen.TV.Application.Window;
using Tizen.TV.System;
using Timer = System.Timers.Timer;
using System.Globalization;

namespace Tizen.TV.Service.Ambient
{
    /// <summary>
    /// Instance state is shared between the UI thread, timer threads and thread-pool tasks; only
    /// the launch timer is guarded by a lock, and the polling cancellation source is swapped
    /// atomically.
    /// </summary>
    internal class ContentAppBaseControl
    {
        /// <summary>
        /// Set to true by a "FirstRenderPause" launch style. While it is false, OnDisplayRotated
        /// raises orientation changes but never forced-rendering events.
        /// </summary>
        internal bool IsPaused { get; set; } = false;
        /// <summary>
        /// True between a ForcedRendering(true) and its matching ForcedRendering(false), so the
        /// start and stop events alternate.
        /// </summary>
        internal bool IsForcedRendering { get; set; } = false;

        /// <summary>
        /// Must be assigned by the owner before CheckAmbientAppRunning, which posts the handler
        /// through it from a thread-pool task without a null check.
        /// </summary>
        internal SynchronizationContext UIContext;

        public delegate void CheckAmbientAppRunningHandler();
        public delegate void ForcedRenderingHandler(bool rendering);
        public delegate void OrientationChangedHandler(string orientation);
        internal event ForcedRenderingHandler ForcedRendering;
        internal event OrientationChangedHandler OrientationChanged;
        /// <summary>
        /// Filled only through RegisterAppEventHandler and raised through InvokeAppEventHandler.
        /// </summary>
        private event EventHandler<ContentAppEventArgs> appEventHandler;
        /// <summary>
        /// Remembers the last handler passed to InitMessageHandling so SendMessageToAmbientApp can
        /// rebuild a dropped port. FinishMessageHandling clears it, which turns that rebuild off.
        /// </summary>
        private event EventHandler<MessageReceivedEventArgs> onMessageHandler;

        /// <summary>
        /// Stays E_INVALID_FONT until an app control or UpdateFontColor sets it.
        /// </summary>
        internal EFontStyle FontColor = EFontStyle.E_INVALID_FONT;
        internal ELaunchStyle FirstRender = ELaunchStyle.E_LAUNCH_NORMAL;
        internal AppControlReceivedEventArgs CachedAppControlReceivedEventArgs;
        internal bool IsColdboot = false;
        internal string AmbientVersion = null;
        internal string UserData = null;

        /// <summary>
        /// Receiver of every outgoing message; the constructor switches it on newer platforms.
        /// </summary>
        internal string BrowserAppID = "org.tizen.ambientapp";
        internal bool IsSupportLifeStyleBrowser = false;
        private MessagePort msgPort;
        private readonly object launchTimerLockObj = new object();
        private BGMusicUtil musicUtil;
        private Timer launchTimer;
        private CancellationTokenSource cts;
        private DisplayRotateManager rotateManager;
        private string currentAppId;

        public ContentAppBaseControl()
        {
            string TizenVersionStr = Config.system_info.GetString(Config.SystemInfoKeye.TizenVersion);
            double TizenVersion;
            // The version is parsed with the invariant culture so a "." decimal separator works on
            // any locale. For example, "6.5" or "7.0" passes the 6.5 check, while "6.0" or an
            // unparsable string keeps the default ID.
            bool ret = double.TryParse(TizenVersionStr, NumberStyles.Any, CultureInfo.InvariantCulture, out TizenVersion);
            if (ret && TizenVersion >= 6.5)
            {
                BrowserAppID = "org.tizen.art-app";
                IsSupportLifeStyleBrowser = true;
            }
            SerialLog.E($"Tizen Version string: {TizenVersionStr} , double : {TizenVersion} , BrowserAppID : {BrowserAppID}");
        }

        /// <summary>
        /// Caches the arguments and resets FontColor to black, FirstRender to normal and music
        /// feasibility to false before reading the extras, so those three settings do not carry
        /// over from an earlier launch. IsColdboot, AmbientVersion, UserData and IsPaused are not
        /// reset and keep earlier values when their keys are absent.
        /// </summary>
        internal void HandleAppControlReceivedEventArgs(AppControlReceivedEventArgs e)
        {
            CachedAppControlReceivedEventArgs = e;
            FontColor = EFontStyle.E_BLACK_FONT;
            FirstRender = ELaunchStyle.E_LAUNCH_NORMAL;
            // Throws if InitBackgroundMusic has not created musicUtil yet.
            musicUtil.MusicFeasibility = false;

            foreach (string key in e.ReceivedAppControl.ExtraData.GetKeys())
            {
                // Keys whose value cannot be read as a string are skipped.
                if (!e.ReceivedAppControl.ExtraData.TryGet(key, out string value))
                {
                    continue;
                }
                SerialLog.E($"{key} : {value}");
                switch (key)
                {
                    case "FontColor":
                        {
                            FontColor = CheckFontStyleUtil.ConverFontStyle(value);
                            break;
                        }
                    // Both this key and "FontColor" write FontColor, so whichever comes later in
                    // key order wins.
                    case "BackgroundImage":
                        {
                            FontColor = CheckFontStyleUtil.GetFontStyle(value);
                            break;
                        }
                    case "MusicFeasibility":
                        {
                            // Only the exact lowercase "true" enables music; "True" or "1" disable
                            // it.
                            musicUtil.MusicFeasibility = (bool)(value == "true");
                            break;
                        }
                    case "LaunchStyle":
                        {
                            // Any other LaunchStyle value leaves FirstRender normal and IsPaused
                            // unchanged.
                            if (value == "FirstRenderPause")
                            {
                                FirstRender = ELaunchStyle.E_LAUNCH_FIRST_RENDER_PAUSE;
                                IsPaused = true;
                            }
                            break;
                        }
                    case "isColdboot":
                        {
                            IsColdboot = (bool)(value == "true");
                            break;
                        }
                    case "AmbientVersion":
                        {
                            AmbientVersion = value;
                            break;
                        }
                    case "userData":
                        {
                            UserData = value;
                            break;
                        }
                }
            }
        }

        internal bool MusicFeasibility
        {
            get
            {
                return musicUtil.MusicFeasibility;
            }
            set
            {
                musicUtil.MusicFeasibility = value;
            }
        }

        /// <summary>
        /// Creates the music helper and subscribes OnUtilEvent, so music start and end events are
        /// forwarded to the browser app as status messages.
        /// </summary>
        internal void InitBackgroundMusic(BGMusicUtil.MusicPlaybackCompleteHandler musicPlaybackCompleted)
        {
            musicUtil = new BGMusicUtil();
            musicUtil.UtilEventHandler += OnUtilEvent;
            musicUtil.MusicPlaybackCompleted += musicPlaybackCompleted;
        }

        internal void PlayMusic(string path, bool isLooping)
        {
            musicUtil.RequestAudioPlay(path, isLooping);
        }

        internal void PlayMusicWithVolumeIncrease()
        {
            musicUtil.PlayWithVolumeIncrease();
        }

        internal void StopMusic()
        {
            musicUtil.RequestAudioStop();
        }

        internal void StopMusicWithVolumeDecrease()
        {
            musicUtil.StopWithVolumeDecrease();
        }

        /// <summary>
        /// Any existing port is torn down first, so repeated calls never leave two listening ports.
        /// A failure during creation or Listen is only logged, which can leave msgPort null or not
        /// listening; a later send then tries to rebuild it.
        /// </summary>
        internal void InitMessageHandling(EventHandler<MessageReceivedEventArgs> onMessageReceived)
        {
            try
            {
                FinishMessageHandling(onMessageReceived);
                SerialLog.E("Message PortName : AmbientMessage");
                msgPort = new MessagePort("AmbientMessage", false);
                msgPort.MessageReceived += onMessageReceived;
                onMessageHandler = onMessageReceived;
                msgPort.Listen();
            }
            catch (Exception e)
            {
                SerialLog.E("error : " + e.ToString());
            }
        }

        /// <summary>
        /// The port is disposed and nulled in finally, even if unsubscribing or StopListening
        /// throws. A later call then returns early.
        /// </summary>
        internal void FinishMessageHandling(EventHandler<MessageReceivedEventArgs> onMessageReceived)
        {
            if (msgPort == null)
            {
                StandardLog.I("msgPort is already null");
                return;
            }
            StandardLog.I("FinishMessageHandling");
            try
            {
                onMessageHandler = null;
                msgPort.MessageReceived -= onMessageReceived;
                msgPort.StopListening();
            }
            catch (Exception e)
            {
                SerialLog.E("error : " + e.ToString());
            }
            finally
            {
                msgPort.Dispose();
                msgPort = null;
            }
        }

        internal void SendMessageToAmbientApp(EMessageToAmbientApp messageType, Dictionary<string, string> additionalItem = null)
        {
            // Rebuilds the port only when a handler is still recorded. After FinishMessageHandling
            // no rebuild happens, and the Send below fails and is logged.
            if (msgPort?.Listening != true && onMessageHandler != null)
            {
                SerialLog.E("msgPort is null or isn't listening. Re-Initialize message handling !!!");
                InitMessageHandling(onMessageHandler);
            }

            using (var bundle = new Bundle())
            {
                // MessageMap supplies the key/value pair that identifies the message type. A type
                // missing from the map sends only the additional items.
                if (Definitions.MessageMap.TryGetValue(messageType, out var value))
                {
                    bundle.AddItem(value.Key, value.Value);
                }

                if (additionalItem != null)
                {
                    // If adding an item throws, the remaining items are dropped, but the bundle is
                    // still sent.
                    try
                    {
                        foreach (var item in additionalItem)
                        {
                            bundle.AddItem(item.Key, item.Value);
                        }
                    }
                    catch (Exception e)
                    {
                        SerialLog.E(e.Message);
                    }
                }

                SerialLog.E($"################## portName : [AmbientMessage] BrowserAppID : [{BrowserAppID}] Message Type : {messageType}");
                try
                {
                    // The target port name matches the local port name, and the receiver is the
                    // version-dependent BrowserAppID. A send failure is logged and not retried.
                    msgPort.Send(bundle, BrowserAppID, "AmbientMessage");
                }
                catch (Exception e)
                {
                    SerialLog.E(e.ToString());
                }
            }
        }

        /// <summary>
        /// FontColor is updated before the event is raised, so handlers read the new value.
        /// </summary>
        internal void UpdateFontColor(string fontColor)
        {
            FontColor = CheckFontStyleUtil.ConverFontStyle(fontColor);
            ContentAppEventArgs Args = new ContentAppEventArgs();
            Args.eventType = EContentAppEvent.E_EVENT_FONT_COLOR_CHANGED;
            InvokeAppEventHandler(this, Args);
            SerialLog.E($"Font color. string : [{fontColor}], EFontStyle : [{FontColor}]");
        }

        internal void RegisterAppEventHandler(EventHandler<ContentAppEventArgs> handler)
        {
            appEventHandler += handler;
        }

        internal void InvokeAppEventHandler(object sender, ContentAppEventArgs args)
        {
            appEventHandler?.Invoke(sender, args);
        }

        /// <summary>
        /// Only logs the exception; it relies on ExceptionObject being an Exception.
        /// </summary>
        internal void ExceptionHandler(object sender, UnhandledExceptionEventArgs args)
        {
            Exception e = (Exception)args.ExceptionObject;
            SerialLog.E("Exception Handler caught : " + e.ToString());
        }

        /// <summary>
        /// Stopping any earlier timer first keeps at most one pending launch check. The new timer
        /// fires once after 100 ms on a thread-pool thread.
        /// </summary>
        internal void StartLaunchTimer(string appId)
        {
            StopLaunchTimer();
            currentAppId = appId;
            SerialLog.E("Start launch timer. App ID : " + currentAppId);
            lock (launchTimerLockObj)
            {
                launchTimer = new Timer(100);
                launchTimer.AutoReset = false;
                launchTimer.Elapsed += OnLaunchTimerElapsed;
                launchTimer.Start();
            }
        }

        /// <summary>
        /// Polls the running context of currentAppId up to 15 times, 100 ms apart, and then always
        /// sends E_MESSAGE_PREPARED_LAUNCH unless the loop was cancelled. For example, an app that
        /// never reaches the foreground gets the message after about 100 ms plus 15 × 100 ms, or
        /// roughly 1.6 s. An app already in the foreground on the first check gets it after about
        /// 100 ms. Because the method is async void, every exception is caught inside it.
        /// </summary>
        private async void OnLaunchTimerElapsed(object sender, ElapsedEventArgs e)
        {
            SerialLog.E("Launch Timer Elapsed");
            // Disposes the timer that just fired. It is one-shot, so this only releases it and
            // clears the field for the next StartLaunchTimer.
            StopLaunchTimer();

            if (string.IsNullOrEmpty(currentAppId))
            {
                SerialLog.E("Current app ID is null or empty.");
                return;
            }

            CancellationTokenSource localCts = null;
            try
            {
                // The source is kept in a field so CancelToken can stop the polling loop from
                // another thread; cancellation throws out of the loop and skips the send. A newer
                // loop cancels the source of an older one that is still polling.
                localCts = new CancellationTokenSource();
                CancellationTokenSource previousCts = Interlocked.Exchange(ref cts, localCts);
                try
                {
                    previousCts?.Cancel();
                }
                catch (ObjectDisposedException)
                {
                }
                // cnt counts checks; for example, a foreground state seen on the third check
                // breaks with cnt 2 after two delays.
                int cnt = 0;
                for (; cnt < 15; ++cnt)
                {
                    localCts.Token.ThrowIfCancellationRequested();
                    // A failure to read the app context, such as an app that is not running yet,
                    // counts as one failed check, and polling continues.
                    try
                    {
                        using (ApplicationRunningContext appContext = new ApplicationRunningContext(currentAppId))
                        {
                            if (appContext.State.Equals(ApplicationRunningContext.AppState.Foreground))
                            {
                                SerialLog.E(" app window show state ");
                                break;
                            }
                        }
                    }
                    catch (Exception err)
                    {
                        SerialLog.E(err.ToString());
                    }
                    // With continueOnCapturedContext false, the rest of the loop and the final
                    // send run on the thread pool, not on the caller's context.
                    await Task.Delay(100, localCts.Token).ConfigureAwait(continueOnCapturedContext: false);
                }
                SendMessageToAmbientApp(EMessageToAmbientApp.E_MESSAGE_PREPARED_LAUNCH);
            }
            catch (Exception err)
            {
                SerialLog.E(err.ToString());
            }
            finally
            {
                // Clears the field only if it still holds this loop's source, so a newer loop's
                // source is not lost and can still be cancelled.
                Interlocked.CompareExchange(ref cts, null, localCts);
                localCts?.Dispose();
                SerialLog.E("-");
            }
        }

        /// <summary>
        /// Looks up the running apps on the thread pool and calls handler on UIContext only when
        /// BrowserAppID is not found; nothing is called when it is running.
        /// </summary>
        internal void CheckAmbientAppRunning(CheckAmbientAppRunningHandler handler)
        {
            SerialLog.E("CheckAmbientAppRunning");

            Task.Run(async () => {
                if (!await IsAmbientAppRunningAsync())
                {
                    UIContext.Post(o => handler(), null);
                }
            });
        }
        /// <summary>
        /// The lock keeps this call, made from both the caller and the Elapsed thread, from
        /// disposing or replacing the timer while another thread uses it.
        /// </summary>
        internal void StopLaunchTimer()
        {
            SerialLog.E("+++ StopLaunchTimer");
            lock (launchTimerLockObj)
            {
                if (launchTimer == null)
                {
                    SerialLog.E("launchTimer is already null.");
                    return;
                }
                launchTimer.Stop();
                launchTimer.Elapsed -= OnLaunchTimerElapsed;
                launchTimer.Dispose();
                launchTimer = null;
                SerialLog.E("--- StopLaunchTimer");
            }
        }

        /// <summary>
        /// Cancels the polling loop that is running, if any. The source may already be disposed by
        /// that loop's finally; the resulting exception is logged.
        /// </summary>
        internal void CancelToken()
        {
            SerialLog.E("Cancel cts");
            try
            {
                cts?.Cancel();
            }
            catch (Exception e)
            {
                SerialLog.E(e.Message);
            }
        }

        /// <summary>
        /// Forwards only the music start and end events; other event types are just logged.
        /// </summary>
        internal void OnUtilEvent(object sender, ContentAppEventArgs e)
        {
            SerialLog.E($" Event Type : {e.eventType}");
            HWLog.H($"[HW][TOMATO][ContentAppBase] OnEvent ");

            if (e.eventType == EContentAppEvent.E_EVENT_BG_MUSIC_START)
            {
                SendMessageToAmbientApp(EMessageToAmbientApp.E_MESSAGE_MUSIC_STATUS_PLAY);
            }
            else if (e.eventType == EContentAppEvent.E_EVENT_BG_MUSIC_END)
            {
                SendMessageToAmbientApp(EMessageToAmbientApp.E_MESSAGE_MUSIC_STATUS_STOP);
            }
        }

        /// <summary>
        /// Returns false and sends nothing for a null or empty string. Otherwise it sends the JSON
        /// under the "Value" key and returns true without waiting for any reply.
        /// </summary>
        internal bool NotiConfigChanged(string json)
        {
            SerialLog.E("JSON : " + json);
            if (string.IsNullOrEmpty(json))
            {
                return false;
            }

            Dictionary<string, string> additionalItem = new Dictionary<string, string> { { "Value", json } };
            SendMessageToAmbientApp(EMessageToAmbientApp.E_MESSAGE_CONFIG_CHANGED, additionalItem);
            return true;
        }

        /// <summary>
        /// Pair each call with DestroyDisplayRotateManager, which unsubscribes and disposes the
        /// manager.
        /// </summary>
        internal void CreateDisplayRotateManager()
        {
            StandardLog.I("Create DisplayRotateManager");
            rotateManager = new DisplayRotateManager();
            rotateManager.DisplayRotated += OnDisplayRotated;
        }

        internal void DestroyDisplayRotateManager()
        {
            if (rotateManager == null)
            {
                return;
            }
            StandardLog.I("Destroy DisplayRotateManager");
            rotateManager.DisplayRotated -= OnDisplayRotated;
            rotateManager.Dispose();
            rotateManager = null;
        }

        /// <summary>
        /// Any angle other than 0, 90, 180 or 270 keeps the default "Landscape".
        /// </summary>
        internal string GetCurrentOrientationByAngle()
        {
            string orientation = "Landscape";
            using (var sc = ScreenController.Instance())
            {
                int angle = sc.GetCurrentAngle();
                switch (angle)
                {
                    case 0:
                        orientation = "Landscape";
                        break;
                    case 90:
                        orientation = "Portrait";
                        break;
                    case 180:
                        orientation = "LandscapeInverse";
                        break;
                    case 270:
                        orientation = "PortraitInverse";
                        break;
                }
                SerialLog.E($"Current angle : {angle} ---> {orientation}");
            }
            return orientation;
        }

        private void OnDisplayRotated(bool isRotating, RotationDirectionTypes rotationDirection, float angle)
        {
            // Gives the position inside each 90° quarter. For example, 135 gives 225 % 90 = 45,
            // and 30 gives 120 % 90 = 30. Adding 90 keeps angles above -90 non-negative, because %
            // on floats keeps the sign of the dividend.
            float relativeAngle = (angle + 90f) % 90f;
            StandardLog.I($"Screen angle : {angle} , Relative angle : {relativeAngle} , Rotation direction : {rotationDirection}");

            // Orientation is evaluated only at this relative angle, so one rotation step yields at
            // most one check.
            if (relativeAngle == CoreUIUtilDef.D_ANGLE_45)
            {
                CheckOrientationChange(rotationDirection, angle);
            }

            // Forced rendering is only handled while paused; orientation changes are raised in
            // either state.
            if (!IsPaused)
            {
                return;
            }

            // Starts forced rendering once per rotation, at the first callback whose relative
            // angle matches. IsForcedRendering keeps later matches from raising it again.
            if (isRotating && !IsForcedRendering)
            {
                if (relativeAngle == CoreUIUtilDef.D_ANGLE_45)
                {
                    ForcedRendering?.Invoke(true);
                    IsForcedRendering = true;
                }
            }

            // Stops forced rendering when the rotation ends, even if IsPaused was never reached
            // again in between.
            if (!isRotating && IsForcedRendering)
            {
                ForcedRendering?.Invoke(false);
                IsForcedRendering = false;
            }
        }

        /// <summary>
        /// Compares each running application ID with BrowserAppID for an exact match and stops at
        /// the first hit.
        /// </summary>
        private async Task<bool> IsAmbientAppRunningAsync()
        {
            var runningApps = ApplicationManager.GetRunningApplicationsAsync();
            var list = await runningApps;

            bool ret = false;
            foreach (var appContext in list)
            {
                if (appContext.ApplicationId.Equals(BrowserAppID))
                {
                    SerialLog.E("BrowserApp(" + appContext.ApplicationId + ") is running");
                    ret = true;
                    break;
                }
            }
            SerialLog.E($"Is [{BrowserAppID}] running ? {ret}");
            return ret;
        }

        /// <summary>
        /// Maps the crossing angle and the direction to the new orientation. For example, passing
        /// D_ANGLE_135 clockwise gives "Portrait", while the same angle counterclockwise gives
        /// "LandscapeInverse". An Invalid direction or an angle off the four D_ANGLE values returns
        /// without raising the event.
        /// </summary>
        private void CheckOrientationChange(RotationDirectionTypes rotationDirection, float angle)
        {
            if (rotationDirection == RotationDirectionTypes.Invalid)
            {
                return;
            }

            string curOrientation = "PortraitInverse";

            if (rotationDirection == RotationDirectionTypes.Clockwise)
            {
                switch (angle)
                {
                    case CoreUIUtilDef.D_ANGLE_45:
                        curOrientation = "Landscape";
                        break;
                    case CoreUIUtilDef.D_ANGLE_135:
                        curOrientation = "Portrait";
                        break;
                    case CoreUIUtilDef.D_ANGLE_225:
                        curOrientation = "LandscapeInverse";
                        break;
                    case CoreUIUtilDef.D_ANGLE_315:
                        curOrientation = "PortraitInverse";
                        break;
                    default:
                        return;
                }
            }
            else if (rotationDirection == RotationDirectionTypes.Counterclockwise)
            {
                switch (angle)
                {
                    case CoreUIUtilDef.D_ANGLE_45:
                        curOrientation = "Portrait";
                        break;
                    case CoreUIUtilDef.D_ANGLE_135:
                        curOrientation = "LandscapeInverse";
                        break;
                    case CoreUIUtilDef.D_ANGLE_225:
                        curOrientation = "PortraitInverse";
                        break;
                    case CoreUIUtilDef.D_ANGLE_315:
                        curOrientation = "Landscape";
                        break;
                    default:
                        return;
                }
            }

            OrientationChanged?.Invoke(curOrientation);
        }
    }
    /// <summary>
    /// Payload of the app events, where eventType selects the event; value is not set by this
    /// class.
    /// </summary>
    public class ContentAppEventArgs : EventArgs
    {
        public EContentAppEvent eventType;
        public string value;
    }
}
