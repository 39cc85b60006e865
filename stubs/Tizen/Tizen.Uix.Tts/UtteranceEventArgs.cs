// Stand-in for the Tizen text-to-speech utterance event data (Tizen.Uix.Tts.UtteranceEventArgs).
using System;

namespace Tizen.Uix.Tts
{
    public class UtteranceEventArgs : EventArgs
    {
        public int UtteranceId { get; internal set; }
    }
}
