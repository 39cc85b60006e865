// Stand-in for the Tizen platform's notification listener (Tizen.Applications.NotificationEventListener.NotificationListenerManager):
// lists and deletes the notifications that NotificationManager keeps as posted, raises Added/Updated/Deleted
// as they are posted, updated and removed, and keeps the user events sent back to the posters (SentEvents).
using System;
using System.Collections.Generic;
using Tizen.Applications.Notifications;

namespace Tizen.Applications.NotificationEventListener
{
    public static class NotificationListenerManager
    {
        public static event EventHandler<NotificationEventArgs> Added;

        public static event EventHandler<NotificationEventArgs> Updated;

        public static event EventHandler<NotificationDeleteEventArgs> Deleted;

        /// <summary>
        /// The user events sent, oldest first.
        /// </summary>
        public static List<(int UniqueNumber, UserEventType Type)> SentEvents { get; } = new List<(int, UserEventType)>();

        internal static void RaiseAdded(Notification notification) => Added?.Invoke(null, new NotificationEventArgs(notification));

        internal static void RaiseUpdated(Notification notification) => Updated?.Invoke(null, new NotificationEventArgs(notification));

        internal static void RaiseDeleted(int uniqueNumber) => Deleted?.Invoke(null, new NotificationDeleteEventArgs(uniqueNumber));

        /// <summary>
        /// The posted notification of that number; ArgumentException if there is none.
        /// </summary>
        public static NotificationEventArgs GetNotificationEventArgs(int uniqueNumber)
        {
            Notification found = NotificationManager.Posted.Find(n => n.UniqueNumber == uniqueNumber);
            return found == null ? throw new ArgumentException("No notification #" + uniqueNumber) : new NotificationEventArgs(found);
        }

        /// <summary>
        /// Sends a user event to the poster of a posted notification; ArgumentException if there is none.
        /// </summary>
        public static void SendEvent(int uniqueNumber, UserEventType type)
        {
            GetNotificationEventArgs(uniqueNumber);
            lock (SentEvents)
            {
                SentEvents.Add((uniqueNumber, type));
            }
            Log.Info("NOTIFICATION", "event " + type + " to #" + uniqueNumber);
        }

        public static IList<NotificationEventArgs> GetList()
        {
            return NotificationManager.Posted.ConvertAll(n => new NotificationEventArgs(n));
        }

        /// <summary>
        /// Deletes the notification that this app posted under this number; ArgumentException if
        /// there is none.
        /// </summary>
        public static void Delete(string appId, int uniqueNumber)
        {
            if (string.IsNullOrEmpty(appId) || uniqueNumber <= 0 || !NotificationManager.Remove(appId, uniqueNumber))
            {
                throw new ArgumentException("No notification " + appId + " #" + uniqueNumber);
            }
        }

        public static void DeleteAll()
        {
            foreach (NotificationEventArgs notification in GetList())
            {
                NotificationManager.Remove(notification.AppID, notification.UniqueNumber);
            }
        }
    }
}
