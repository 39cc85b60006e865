// Stand-in for the Tizen platform's app control event arguments (Tizen.Applications.AppControlReceivedEventArgs).
using System;

namespace Tizen.Applications
{
    public class AppControlReceivedEventArgs : EventArgs
    {
        public AppControlReceivedEventArgs(ReceivedAppControl appControl)
        {
            ReceivedAppControl = appControl;
        }

        public ReceivedAppControl ReceivedAppControl { get; }
    }
}
