using System;
using System.Threading.Tasks;
using Tizen.Uix.Tts;

namespace PanelKeyApp
{
    /// <summary>
    /// @brief Helper class to use TTS which enables to provide voice guide tts and callback
    /// </summary>
    internal class TtsHelper
    {
        // TtsClient object which has the tts api and is created on first use
        private TtsClient client = null;

        /// <summary>
        /// TtsHelper Client with creation and item attached
        /// </summary>
        /// <value>
        /// R/W TtsClient
        /// </value>
        private TtsClient Client
        {
            get
            {
                // The client is created lazily on first access and kept for the life of the
                // helper; if construction throws, the field stays null and the next access tries
                // again.
                if (null == client)
                {
                    // A disabled voice guide option only logs a warning here; the client is still
                    // created, and callers gate playback themselves.
                    if (!SystemConfig.IsTTSON)
                    {
                        Logger.Warn("the VoiceGuide option is not enabled.");
                    }
                    try
                    {
                        client = new TtsClient()
                        {
                            CurrentMode = Mode.ScreenReader
                        };
                        // Handlers are attached before Prepare so the state change out of Created
                        // is not missed.
                        client.StateChanged += OnVoiceGuideStateChanged;
                        client.UtteranceStarted += OnUtteranceStarted;
                        client.UtteranceCompleted += OnUtteranceCompleted;
                        client.Prepare();
                    }
                    catch (Exception e)
                    {
                        Logger.Error(e.Message);
                    }
                }
                return client;
            }
            set
            {
                client = value;
            }
        }

        // Public singleton method to retrieve singleton
        internal static TtsHelper Instance => instance;

        // private instance of TtsHelper which is used by internal methods
        private static readonly TtsHelper instance = new TtsHelper(); /*<! private instance of TtsHelper */

        /// <summary>
        /// Set between utterance start and completion, so a Playing-to-Ready change can be told
        /// apart as a cancel in mid-utterance.
        /// </summary>
        private bool isUttPlaying = false;

        /// <summary>
        /// Called when voice guide playback has started.
        /// </summary>
        /// <param name="sender">The source of the event. (TtsClient object)</param>
        /// <param name="e">
        /// An UtteranceEventArgs containing the arguments passed to the event handler. (get query)
        /// </param>
        private void OnUtteranceStarted(object sender, UtteranceEventArgs e)
        {
            isUttPlaying = true;
            Logger.Info("Start");
            // The view's auto-hide timer is held while speech plays, so the panel does not close
            // before the guidance ends.
            ViewManager.Instance.HideTimer.Stop();
        }

        /// <summary>
        /// Called when voice guide playback has completed.
        /// </summary>
        /// <param name="sender">The source of the event. (TtsClient object)</param>
        /// <param name="e">
        /// An UtteranceEventArgs containing the arguments passed to the event handler. (get query)
        /// </param>
        private void OnUtteranceCompleted(object sender, UtteranceEventArgs e)
        {
            Logger.Info("Completed");
            isUttPlaying = false;
            // The timer restarts only if speech had stopped it; a timer that is already running is
            // left as it is.
            if (ViewManager.Instance.HideTimer.State == ViewManager.ViewHideTimer.TimerState.Stop)
            {
                ViewManager.Instance.HideTimer.Reset();
                return;
            }
        }

        /// <summary>
        /// Called when voice guide playback state has changed
        /// </summary>
        /// <param name="sender">The source of the event. (TtsClient object)</param>
        /// <param name="e">
        /// An StateChangedEventArgs containing the arguments passed to the event handler. (State state)
        /// </param>
        private void OnVoiceGuideStateChanged(object sender, StateChangedEventArgs e)
        {
            Logger.Info($"Current : {e.Current} Prev : {e.Previous}");
            if (e.Current == State.Playing)
            {
                ViewManager.Instance.HideTimer.Stop();
            }
            else if (e.Current == State.Ready && e.Previous == State.Playing)
            {
                Logger.Info("VoiceGuide was canceled");
                // Cancels outside an utterance leave the hide timer untouched.
                if (isUttPlaying)
                {
                    if (ViewManager.Instance.HideTimer.State == ViewManager.ViewHideTimer.TimerState.Stop)
                    {
                        ViewManager.Instance.HideTimer.Reset();
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// @brief Destructor
        /// </summary>
        ~TtsHelper()
        {
            if (null != client)
            {
                // Unprepare is called only when the client got past Created and is not
                // Unavailable.
                if (State.Created != client.CurrentState && State.Unavailable != client.CurrentState)
                {
                    Logger.Info("client.CurrentState: " + client.CurrentState);
                    client.Unprepare();
                }
                client.Dispose();
                // Set member variable to null
                client = null;
            }
        }

        /// <summary>
        /// Play TTS related content in TtsClient
        /// </summary>
        public async void PlayVoiceGuide(string toSpeak)
        {
            if (!SystemConfig.IsTTSON)
            {
                Logger.Info("ttsOn is false do nothing");
                return;
            }
            // An empty or null request becomes a single space so that Run still stops any current
            // speech; OnTerminate uses this to silence the voice guide.
            if (null == toSpeak || "" == toSpeak)
            {
                toSpeak = " ";
            }
            await Run(toSpeak);
            return;
        }

        /// <summary>
        /// Method used to compose voice guide content
        /// </summary>
        internal static string BuildVoiceText()
        {
            // The result is always a single comma.
            string s = ",";
            System.Text.StringBuilder sb = new System.Text.StringBuilder(s);
            return sb.ToString();
        }

        /// <summary>
        /// Private method run tts
        /// </summary>
        /// <param name="contents">The contents that will played by tts</param>
        /// <returns>task</returns>
        private async Task Run(string contents)
        {
            try
            {
                Logger.Info(contents);
                Logger.Info("currentState: " + Client.CurrentState);
                var currentState = Client.CurrentState;
                // Created needs Prepare to reach Ready, and Playing or Paused need Stop; both
                // return to Ready asynchronously, hence the wait below.
                switch (currentState)
                {
                    case State.Created:
                    {
                        Client.Prepare();
                        break;
                    }
                    case State.Playing:
                    case State.Paused:
                    {
                        Client.Stop();
                        break;
                    }
                    default:
                    {
                        break;
                    }
                }

                if (State.Ready != Client.CurrentState)
                {
                    // Waits up to 10 checks one second apart, so about 10 seconds at most before
                    // giving up.
                    await WaitFlag(10);
                }
                // State is read again after the wait; text is queued only once Ready, otherwise
                // the request is dropped with a log.
                if (State.Ready == Client.CurrentState)
                {
                    // Passing null for the language and 0 for the voice type and speed leaves them
                    // to the client defaults.
                    Client.AddText(contents, null, 0, 0);
                    Client.Play();
                }
                else
                {
                    Logger.Info("tts is not played in current state: " + Client.CurrentState);
                }
            }
            catch (Exception e)
            {
                Logger.Error(e.Message);
            }
        }

        /// <summary>
        /// Waits until the client becomes ready, checking once per second
        /// </summary>
        /// <param name="times">waiting times</param>
        /// <returns>task</returns>
        private async Task WaitFlag(int times)
        {
            int count = 0;
            while (true)
            {
                Logger.Info($"Wait currentState: {Client.CurrentState} /count: {count}");
                // The delay comes before the first check, so the wait always lasts at least one
                // second even when the client is already Ready.
                await Task.Delay(1000);
                count += 1;
                if (State.Ready == Client.CurrentState)
                {
                    break;
                }
                // With times at zero or below this equality never holds, and the loop ends only
                // once the client reaches Ready.
                if (count == times)
                {
                    Logger.Info($"count : {times}   expired");
                    break;
                }
            }
        }
    }
}
