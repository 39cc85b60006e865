// Stand-in for the Tizen text-to-speech client (Tizen.Uix.Tts.TtsClient): moves through its states
// (Prepare: Created -> Ready, Play: -> Playing, Stop: -> Ready) raising StateChanged, and keeps the
// texts queued for the next Play; no voice engine speaks them, so no utterance starts or completes.
using System;
using System.Collections.Generic;

namespace Tizen.Uix.Tts
{
    public class TtsClient : IDisposable
    {
        private readonly List<string> texts = new List<string>();

        public event EventHandler<StateChangedEventArgs> StateChanged;

        public event EventHandler<UtteranceEventArgs> UtteranceStarted;

        public event EventHandler<UtteranceEventArgs> UtteranceCompleted;

        public State CurrentState { get; private set; } = State.Created;

        public Mode CurrentMode { get; set; }

        // No screen reader runs on this machine.
        public bool IsScreenReaderOn { get; } = false;

        public void Unprepare() => SetState(State.Created);

        public void Prepare() => SetState(State.Ready);

        public int AddText(string text, string language, int voiceType, int speed)
        {
            texts.Add(text);
            return texts.Count;
        }

        public void Play() => SetState(State.Playing);

        public void Stop()
        {
            texts.Clear();
            SetState(State.Ready);
        }

        public void Dispose() => CurrentState = State.Unavailable;

        private void SetState(State state)
        {
            State previous = CurrentState;
            CurrentState = state;
            StateChanged?.Invoke(this, new StateChangedEventArgs(previous, state));
        }
    }
}
