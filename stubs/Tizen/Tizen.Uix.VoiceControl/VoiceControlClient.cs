// Stand-in for the Tizen platform's voice control client (Tizen.Uix.VoiceControl.VoiceControlClient):
// Initialize makes it Initialized; this machine has no voice engine, so it supports no language.
using System;
using System.Collections.Generic;

namespace Tizen.Uix.VoiceControl
{
    public static class VoiceControlClient
    {
        public static State State { get; private set; } = State.Unavailable;

        public static void Initialize()
        {
            State = State.Initialized;
        }

        public static IEnumerable<string> GetSupportedLanguages()
        {
            if (State == State.Unavailable)
            {
                throw new InvalidOperationException("The client is not initialized");
            }
            return new List<string>();
        }
    }
}
