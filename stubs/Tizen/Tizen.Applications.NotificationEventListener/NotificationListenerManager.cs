// Stand-in for the Tizen platform's notification listener (Tizen.Applications.NotificationEventListener.NotificationListenerManager):
// lists and deletes the notifications that NotificationManager keeps as posted.
using System;
using System.Collections.Generic;
using Tizen.Applications.Notifications;

namespace Tizen.Applications.NotificationEventListener
{
    public static class NotificationListenerManager
    {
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
