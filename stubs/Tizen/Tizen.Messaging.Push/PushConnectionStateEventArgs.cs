// Stand-in for the Tizen platform's push connection state (Tizen.Messaging.Push.PushConnectionStateEventArgs).
using System;

namespace Tizen.Messaging.Push
{
    public class PushConnectionStateEventArgs : EventArgs
    {
        public enum PushState
        {
            Registered,
            Unregistered,
            StateError,
        }

        internal PushConnectionStateEventArgs(PushState state, string error)
        {
            State = state;
            Error = error;
        }

        public PushState State { get; }

        public string Error { get; }
    }
}
