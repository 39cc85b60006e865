// Stand-in for the Tizen platform's listened notification (Tizen.Applications.NotificationEventListener.NotificationEventArgs):
// a posted notification as the notification centre sees it.
using System;
using Tizen.Applications.Notifications;

namespace Tizen.Applications.NotificationEventListener
{
    public class NotificationEventArgs : EventArgs
    {
        private readonly Notification _notification;

        internal NotificationEventArgs(Notification notification)
        {
            _notification = notification;
        }

        public string AppID => _notification.AppID;

        public int UniqueNumber => _notification.UniqueNumber;

        public string Tag => _notification.Tag;

        /// <summary>
        /// The extra data under key; ArgumentException if there is none.
        /// </summary>
        public Bundle GetExtraData(string key) => _notification.GetExtraData(key);
    }
}
