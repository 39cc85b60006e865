// Stand-in for the Tizen platform's listened notification (Tizen.Applications.NotificationEventListener.NotificationEventArgs):
// a posted notification as the notification centre sees it.
using System;
using Tizen.Applications.Notifications;

namespace Tizen.Applications.NotificationEventListener
{
    public partial class NotificationEventArgs : EventArgs
    {
        private readonly Notification _notification;

        internal NotificationEventArgs(Notification notification)
        {
            _notification = notification;
        }

        public string AppID => _notification.AppID;

        public int UniqueNumber => _notification.UniqueNumber;

        public string Tag => _notification.Tag;

        public string Title => _notification.Title;

        public string Content => _notification.Content;

        public string Icon => _notification.Icon;

        public string SubIcon => _notification.SubIcon;

        public DateTime TimeStamp => _notification.TimeStamp;

        public bool IsVisible => _notification.IsVisible;

        /// <summary>
        /// Whether the poster takes user events back: here, a notification with an active style.
        /// </summary>
        public bool HasEventFlag => _notification.GetStyle<Notification.ActiveStyle>() != null;

        public ProgressArgs Progress => _notification.Progress == null ? null : new ProgressArgs(_notification.Progress);

        /// <summary>
        /// The style of that kind, or null if the notification has none.
        /// </summary>
        public T GetStyle<T>() where T : StyleArgs
        {
            if (typeof(T) == typeof(ActiveStyleArgs))
            {
                Notification.ActiveStyle style = _notification.GetStyle<Notification.ActiveStyle>();
                return style == null ? null : new ActiveStyleArgs(style) as T;
            }
            return null;
        }

        /// <summary>
        /// The extra data under key; ArgumentException if there is none.
        /// </summary>
        public Bundle GetExtraData(string key) => _notification.GetExtraData(key);
    }
}
