/*
 * Speaks text through the Tizen TTS client when the accessibility TTS setting is on. Create starts
 * client preparation, which finishes asynchronously. Text requested before the client is ready is
 * held and played from the state-changed handler once the client reaches Ready. Read replaces any
 * speech in progress, Stop halts playback and drops held text, and Destroy stops, unhooks and
 * disposes the client.
 */
using PanelKeyApp.Core.Infrastructures;
using Tizen.TV.System.Information;
using Tizen.Uix.Tts;

namespace PanelKeyApp.TizenTV.Infrastructures
{
    public class TizenTVTtsService : ITtsService
    {
        private ILogger _logger;
        private TtsClient _client;
        /// <summary>
        /// Holds text waiting for the client to become ready. Only the latest request is kept,
        /// since each Read in the Created state overwrites it.
        /// </summary>
        private string _postText;

        public TizenTVTtsService(ILogger logger)
        {
            _logger = logger;
        }

        public void Create()
        {
            _logger.TraceBegin();

            _client = new TtsClient();

            // Set state changed callback
            _client.StateChanged += _client_StateChanged;

            _client.Prepare();

            _logger.TraceEnd();
        }

        private void _client_StateChanged(object sender, StateChangedEventArgs e)
        {
            _logger.Info($"state from {e.Previous} to {e.Current}");

            // Only the transition out of preparation plays held text; other transitions into Ready
            // do not.
            if (e.Previous == State.Created && e.Current == State.Ready)
            {
                if (_postText != null)
                {
                    // Speak the postedText
                    _logger.Info($"read last text: {_postText}");
                    _client.AddText(_postText, null, 0, 0);
                    _client.Play();
                    _postText = null;
                }
            }
        }

        public void Destroy()
        {
            _logger.TraceBegin();

            Stop();

            if (_client != null)
            {
                _client.StateChanged -= _client_StateChanged;
                _client.Dispose();
                _client = null;
            }

            _logger.TraceEnd();
        }

        public void Read(string text)
        {
            // The setting is read on every call, so a change takes effect at the next Read without
            // recreating the client.
            if (!IsTtsOn())
            {
                return;
            }

            _logger.Info(text ?? "");

            // In any state not listed, such as Paused, the request is dropped.
            switch (_client.CurrentState)
            {
                case State.Created:
                    {
                        _postText = text;
                        return;
                    }
                case State.Ready:
                    {
                        _client.AddText(text, null, 0, 0);

                        _client.Play();

                        return;
                    }
                case State.Playing:
                    {
                        // We can stop and play the current text like LPL246 because Stop() requests asynchronously.
                        _client.Stop();
                        _client.AddText(text, null, 0, 0);
                        _client.Play();

                        return;
                    }
            }
        }

        public void Stop()
        {
            _logger.TraceBegin();

            if (_client != null)
            {
                _logger.Info($"{_client.CurrentState}");

                if (_client.CurrentState == State.Playing ||
                    _client.CurrentState == State.Paused)
                {
                    _client.Stop();
                }
            }

            // This is cleared even without a client, so text held during preparation is not played
            // after a Stop.
            _postText = null;

            _logger.TraceEnd();
        }

        private bool IsTtsOn()
        {
            SystemSettings.GetValueBool(SystemSettingsKey.AccessibilityTtsEnabled, out bool value);
            _logger.Info($"{value}");
            return value;
        }
    }
}
