// Stand-in for the Tizen platform's notification manager (Tizen.Applications.Notifications.NotificationManager):
// keeps a copy of each posted notification (the notification centre's list, which
// NotificationListenerManager reads), found again by its tag. Each post or update is logged.
using System;
using System.Collections.Generic;
using Tizen.Applications.NotificationEventListener;

namespace Tizen.Applications.Notifications
{
    public static class NotificationManager
    {
        private static readonly List<Notification> s_posted = new List<Notification>();
        private static int s_lastUniqueNumber;

        /// <summary>
        /// Copies of the posted notifications, oldest first.
        /// </summary>
        internal static List<Notification> Posted
        {
            get
            {
                lock (s_posted)
                {
                    return s_posted.ConvertAll(n => n.Copy());
                }
            }
        }

        private static string CurrentAppId => ApplicationRegistry.CurrentApplicationId;

        public static void Post(Notification notification)
        {
            if (notification == null)
            {
                throw new ArgumentException("Invalid notification", nameof(notification));
            }
            Notification copy = notification.Copy();
            lock (s_posted)
            {
                copy.UniqueNumber = ++s_lastUniqueNumber;
                copy.AppID = CurrentAppId;
                if (!string.IsNullOrEmpty(copy.Tag))
                {
                    s_posted.RemoveAll(n => n.Tag == copy.Tag && n.AppID == copy.AppID);
                }
                s_posted.Add(copy);
            }
            notification.UniqueNumber = copy.UniqueNumber;
            notification.AppID = copy.AppID;
            NotificationListenerManager.RaiseAdded(copy);
            Log.Info("NOTIFICATION", string.Format("posted #{0} tag '{1}': '{2}' / '{3}'", copy.UniqueNumber, copy.Tag, copy.Title, copy.Content));
        }

        /// <summary>
        /// Replaces the posted notification with the same tag; ArgumentException if none is posted.
        /// </summary>
        public static void Update(Notification notification)
        {
            if (notification == null)
            {
                throw new ArgumentException("Invalid notification", nameof(notification));
            }
            Notification copy = notification.Copy();
            lock (s_posted)
            {
                int index = s_posted.FindIndex(n => n.Tag == copy.Tag && n.AppID == CurrentAppId);
                if (index < 0)
                {
                    throw new ArgumentException("The notification is not posted: " + copy.Tag);
                }
                copy.UniqueNumber = s_posted[index].UniqueNumber;
                copy.AppID = s_posted[index].AppID;
                s_posted[index] = copy;
            }
            NotificationListenerManager.RaiseUpdated(copy);
            Log.Info("NOTIFICATION", string.Format("updated #{0} tag '{1}': '{2}' / '{3}'", copy.UniqueNumber, copy.Tag, copy.Title, copy.Content));
        }

        /// <summary>
        /// A copy of this app's posted notification with the tag; ArgumentException if none.
        /// </summary>
        public static Notification Load(string tag)
        {
            if (string.IsNullOrEmpty(tag))
            {
                throw new ArgumentException("Invalid tag", nameof(tag));
            }
            lock (s_posted)
            {
                Notification found = s_posted.Find(n => n.Tag == tag && n.AppID == CurrentAppId);
                if (found == null)
                {
                    throw new ArgumentException("No notification with tag " + tag, nameof(tag));
                }
                return found.Copy();
            }
        }

        public static void Delete(Notification notification)
        {
            if (notification == null)
            {
                throw new ArgumentException("Invalid notification", nameof(notification));
            }
            lock (s_posted)
            {
                Notification found = s_posted.Find(n => n.Tag == notification.Tag && n.AppID == CurrentAppId);
                if (found == null)
                {
                    throw new ArgumentException("The notification is not posted: " + notification.Tag);
                }
                s_posted.Remove(found);
                NotificationListenerManager.RaiseDeleted(found.UniqueNumber);
            }
            Log.Info("NOTIFICATION", string.Format("deleted tag '{0}'", notification.Tag));
        }

        /// <summary>
        /// Removes a posted notification by the posting app and number (the listener's delete).
        /// </summary>
        internal static bool Remove(string appId, int uniqueNumber)
        {
            lock (s_posted)
            {
                if (s_posted.RemoveAll(n => n.UniqueNumber == uniqueNumber && (appId == null || n.AppID == appId)) == 0)
                {
                    return false;
                }
            }
            NotificationListenerManager.RaiseDeleted(uniqueNumber);
            return true;
        }
    }
}
