// Stand-in for the Tizen platform's listened deletion (Tizen.Applications.NotificationEventListener.NotificationDeleteEventArgs).
using System;

namespace Tizen.Applications.NotificationEventListener
{
    public class NotificationDeleteEventArgs : EventArgs
    {
        internal NotificationDeleteEventArgs(int uniqueNumber)
        {
            UniqueNumber = uniqueNumber;
        }

        public int UniqueNumber { get; }
    }
}
