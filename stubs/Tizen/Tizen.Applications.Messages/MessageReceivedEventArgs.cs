// Stand-in for the Tizen platform's message port event data (Tizen.Applications.Messages.MessageReceivedEventArgs).
using System;

namespace Tizen.Applications.Messages
{
    public class MessageReceivedEventArgs : EventArgs
    {
        public Bundle Message { get; internal set; }

        public RemoteValues Remote { get; internal set; }
    }
}
