/*
 * Speaks notification text through the Tizen TTS client in screen-reader mode, and keeps the
 * view's hide timer paused while speech plays. One shared instance creates and prepares the client
 * the first time Client is read. PlayVoiceGuide checks the TTS setting, then Run brings the client
 * to Ready, waits if needed, and queues and plays the text. Utterance and state events stop the
 * hide timer when speech starts and reset it when speech ends or is cancelled. BuildVoiceText and
 * BuildVoiceGuideSelectionText build the comma-separated strings that get spoken.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Com.Quavilor.TV.NotificationApp.Models;
using NotificationAppTextResources;
using Tizen.Uix.Tts;
using static Com.Quavilor.TV.NotificationApp.ViewManager;
using static Tizen.Uix.Tts.TtsClient;

namespace Com.Quavilor.TV.NotificationApp.Voice
{
    internal class TtsHelper
    {
        /// <summary>
        /// Every caller uses this one instance, so the single TtsClient and its event handlers are
        /// shared.
        /// </summary>
        internal static TtsHelper Instance { get { return instance; } }
        private static readonly TtsHelper instance = new TtsHelper();

        /// <summary>
        /// Gets the <see cref="TtsClient"/> instance.
        /// </summary>
        /// <value>The <see cref="TtsClient"/> instance.</value>
        private TtsClient Client
        {
            get
            {
                // The client is created on first read. If the constructor throws, the field stays
                // null, this getter returns null, and the next read tries again.
                if (client == null)
                {
                    // The client is still created when the setting is off; only a warning is
                    // logged.
                    if (!SystemConfig.IsTTSON)
                    {
                        NotiLogger.Warn("the VoiceGuide option is not enabled.");
                    }

                    try
                    {
                        client = new TtsClient() { CurrentMode = Mode.ScreenReader };
                        client.StateChanged += OnVoiceGuideStateChanged;
                        client.UtteranceStarted += OnUtteranceStarted;
                        client.UtteranceCompleted += OnUtteranceCompleted;

                        // Prepare only requests readiness, and Ready arrives later through
                        // StateChanged. This is why Run may have to wait.
                        client.Prepare();
                    }
                    catch (Exception e)
                    {
                        NotiLogger.Error(e.Message);
                    }
                }

                return client;
            }
            set
            {
                this.client = value;
            }
        }

        private void OnUtteranceStarted(object sender, UtteranceEventArgs e)
        {
            // This flag lets OnVoiceGuideStateChanged tell a cancelled utterance from an idle
            // Playing→Ready change.
            isUttPlaying = true;
            NotiLogger.Info("Start");
            // The view must not hide mid-sentence, so the hide countdown is paused while speaking.
            ViewManager.Instance.HideTimer.Stop();
        }

        private void OnUtteranceCompleted(object sender, UtteranceEventArgs e)
        {
            NotiLogger.Info("Completed");
            isUttPlaying = false;
            // The countdown is restarted only if it was left stopped, so a timer that is already
            // running is not reset.
            if(ViewManager.Instance.HideTimer.State==ViewHideTimer.TimerState.Stop)
            {
                ViewManager.Instance.HideTimer.Reset();
            }
        }

        private void OnVoiceGuideStateChanged(object sender, StateChangedEventArgs e)
        {
            NotiLogger.Info("Current : " + e.Current + " Prev : " + e.Previous);

            previousState = e.Previous;

            if (e.Current == State.Playing)
            {
                ViewManager.Instance.HideTimer.Stop();
            }

            if (e.Current == State.Ready && e.Previous == State.Playing)
            {
                NotiLogger.Info("VoiceGuide was canceled");

                // Voice guide state transition is ready -> playing -> ready.
                if (isUttPlaying)
                {
                    if(ViewManager.Instance.HideTimer.State==ViewManager.ViewHideTimer.TimerState.Stop)
                    {
                        ViewManager.Instance.HideTimer.Reset();
                    }
                }
            }
        }

        ~TtsHelper()
        {
            if (client != null)
            {
                // Unprepare is called only when the client is past Created and not Unavailable.
                // Dispose is called in every case.
                if(client.CurrentState != State.Created && client.CurrentState!= State.Unavailable )
                {
                    NotiLogger.Debug("client.CurrentState: " + client.CurrentState.ToString());
                    client.Unprepare();
                }

                client.Dispose();
                client = null;
            }
        }

        public async void PlayVoiceGuide(string toSpeak)
        {
            if (!SystemConfig.IsTTSON)
            {
                NotiLogger.Debug("ttsOn is false do nothing");
                return;
            }

            // Null or empty text becomes a single space instead of being skipped, so the request
            // still reaches Run and stops any speech in progress.
            if (toSpeak == null || toSpeak == "")
            {
                toSpeak = " ";
            }

            await Run(toSpeak);
        }

        internal static string BuildVoiceText(NotificationInfo info, int focusedButtonIndex = 0)
        {
            if (info == null)
            {
                return string.Empty;
            }

            // Each part is followed by a comma after a leading one. For example, title "Update"
            // and description "Done" with no extras give ",Update,Done,".
            StringBuilder sb = new StringBuilder(",");

            // Title
            sb.Append(info.TitleText).Append(",");

            // Description
            sb.Append(info.DescriptionText).Append(",");

            // PIN
            if (info.HasPinInfo)
            {
                sb.Append(info.PinText);
                sb.Append(",");
            }

            // Addition message
            if (info.HasAdditionInfo)
            {
                sb.Append(info.AdditionMessage);
                sb.Append(",");
            }

            // Progress bar
            if (info.BannerType == BannerViewType.Progress)
            {
                if (info.ItemValueType == NotificationInfo.ItemValueTypeEnum.Percent)
                {
                    // Percent is current over max. For example, 30 of 120 gives 0.25 × 100 = 25,
                    // which appends "25%," and then the please-wait text.
                    sb.Append((double)info.CurrentProgressValue / (double)info.MaxProgressValue * 100).Append("%,")
                    .Append(Resources.COM_SID_PLEASE_WAIT_DOT_KR_MEDIA).Append(",");
                }
                else if (info.ItemValueType == NotificationInfo.ItemValueTypeEnum.Time)
                {
                    sb.Append(info.ProgressTime).Append(",")
                    .Append(Resources.COM_SID_PLEASE_WAIT_DOT_KR_MEDIA).Append(",");
                }
            }

            // Action button text
            if (info.ButtonNum > 0 && focusedButtonIndex >= 0 && focusedButtonIndex < info.ButtonNum)
            {
                sb.Append(info.GetButtonText(focusedButtonIndex)).Append(",")
                .Append(Resources.TV_SID_BUTTON).Append(",");
            }

            return sb.ToString();
        }

        public string BuildVoiceGuideSelectionText(string targetText, bool isChecked)
        {
            // For example, "Sound" gives "Sound, " followed by the checked or unchecked resource
            // text.
            return targetText + ", " + (isChecked ? Resources.COM_TV_SID_CHECKED : Resources.COM_TV_SID_UNCHECKED_KR_UN);
        }

        private async Task Run(string contents)
        {
            NotiLogger.Info(contents);

            try
            {
                NotiLogger.Info("currentState: " + Client.CurrentState.ToString());

                previousState = Client.CurrentState;
                // From Created the client is prepared. From Playing or Paused it is stopped, so
                // the new text replaces current speech. Ready needs no step.
                switch (previousState)
                {
                    case State.Created:
                        Client.Prepare();
                        break;

                    case State.Playing:
                    case State.Paused:
                        Client.Stop();
                        break;

                    default:
                        break;
                }

                // Prepare and Stop reach Ready asynchronously, so the state is polled for up to
                // ten seconds.
                if (Client.CurrentState != State.Ready)
                {
                    await WaitFlag(10);
                }

                if (Client.CurrentState == State.Ready)
                {
                    // The text is queued with a null language and zero voice type and speed, then
                    // played.
                    Client.AddText(contents, null, 0, 0);
                    Client.Play();
                }
                else
                {
                    NotiLogger.Debug("tts is not played in current state: " + Client.CurrentState.ToString());
                }
            }
            catch (Exception e)
            {
                NotiLogger.Error(e.Message);
            }
        }

        private async Task WaitFlag(int times)
        {
            int count = 0;

            while (true)
            {
                NotiLogger.Debug("Wait currentState: " + Client.CurrentState.ToString() + " /count: " + count.ToString());
                // The state is checked only after each one-second delay, so this waits at least
                // one second even if Ready is already reached. With times 10 it gives up after ten
                // checks.
                await Task.Delay(1000);

                count++;

                if (Client.CurrentState == State.Ready)
                {
                    break;
                }

                if (count == times)
                {
                    NotiLogger.Debug("count : " + times.ToString() + "   expired");
                    break;
                }
            }
        }

        /// <summary>
        /// Backing field for Client. It is null until first access and again after the finalizer
        /// runs.
        /// </summary>
        TtsClient client = null;

        public TtsHelper()
        {
        }

        /// <summary>
        /// Run and the state handler both write this. isUttPlaying is true from utterance start
        /// until completion.
        /// </summary>
        State previousState = State.Created;
        bool isUttPlaying = false;
    }
}
