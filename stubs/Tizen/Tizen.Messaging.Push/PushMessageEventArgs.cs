// Stand-in for the Tizen platform's received push message (Tizen.Messaging.Push.PushMessageEventArgs).
using System;

namespace Tizen.Messaging.Push
{
    public class PushMessageEventArgs : EventArgs
    {
        internal PushMessageEventArgs(string appData, string message)
        {
            AppData = appData;
            Message = message;
        }

        public string AppData { get; }

        public string Message { get; }
    }
}
