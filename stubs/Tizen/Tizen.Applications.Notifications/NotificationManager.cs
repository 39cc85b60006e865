// Stand-in for the Tizen platform's notification manager (Tizen.Applications.Notifications.NotificationManager):
// keeps a copy of each posted notification (the notification centre's list, which
// NotificationListenerManager reads), found again by its tag. Each post or update is logged.
// The list is shared by the programs on this machine: one file per notification (<number>.json) in the folder
// TV_NOTIFICATION_DIR, else "notification" in the temp folder. What another program posted, updated or deleted
// there is taken in before each call and by the main loop, and raises Added/Updated/Deleted on the loop.
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Tizen.Applications.NotificationEventListener;

namespace Tizen.Applications.Notifications
{
    public static class NotificationManager
    {
        private static readonly List<Notification> s_posted = new List<Notification>();
        // The file text of each kept notification by number, as this program last wrote or read it.
        private static readonly Dictionary<int, string> s_stored = new Dictionary<int, string>();

        static NotificationManager()
        {
            // What is stored already is the list this program starts with; later changes come as events.
            Refresh(false);
            MainLoop.AddTimer(200, () =>
            {
                lock (s_posted)
                {
                    Refresh(true);
                }
                return true;
            });
        }

        private static string Folder
        {
            get
            {
                string dir = Environment.GetEnvironmentVariable("TV_NOTIFICATION_DIR");
                if (string.IsNullOrEmpty(dir))
                {
                    dir = Path.Combine(Path.GetTempPath(), "notification");
                }
                Directory.CreateDirectory(dir);
                return dir;
            }
        }

        /// <summary>
        /// Copies of the posted notifications, oldest first.
        /// </summary>
        internal static List<Notification> Posted
        {
            get
            {
                lock (s_posted)
                {
                    Refresh(true);
                    return s_posted.ConvertAll(n => n.Copy());
                }
            }
        }

        private static string CurrentAppId => ApplicationRegistry.CurrentApplicationId;

        /// <summary>
        /// Takes in the notifications other programs posted, updated or deleted in the folder since it was last read
        /// (the caller holds the lock); their events are posted to the main loop when raise is set.
        /// </summary>
        private static void Refresh(bool raise)
        {
            var files = new SortedDictionary<int, string>();
            foreach (string path in Directory.GetFiles(Folder, "*.json"))
            {
                try
                {
                    files[int.Parse(Path.GetFileNameWithoutExtension(path))] = File.ReadAllText(path);
                }
                catch (FileNotFoundException)
                {
                }
            }
            var events = new List<Action>();
            foreach (Notification gone in s_posted.FindAll(n => !files.ContainsKey(n.UniqueNumber)))
            {
                s_posted.Remove(gone);
                s_stored.Remove(gone.UniqueNumber);
                events.Add(() => NotificationListenerManager.RaiseDeleted(gone.UniqueNumber));
            }
            foreach (var file in files)
            {
                if (s_stored.TryGetValue(file.Key, out string known) && known == file.Value)
                {
                    continue;
                }
                Notification stored = Notification.FromJson(file.Value);
                int index = s_posted.FindIndex(n => n.UniqueNumber == file.Key);
                s_stored[file.Key] = file.Value;
                if (index < 0)
                {
                    s_posted.Add(stored);
                    events.Add(() => NotificationListenerManager.RaiseAdded(stored));
                }
                else
                {
                    s_posted[index] = stored;
                    events.Add(() => NotificationListenerManager.RaiseUpdated(stored));
                }
            }
            if (raise)
            {
                events.ForEach(raiseEvent => new TizenSynchronizationContext().Post(_ => raiseEvent(), null));
            }
        }

        /// <summary>
        /// Writes a kept notification's file (whole, by a rename) or deletes it (null).
        /// </summary>
        private static void Store(int uniqueNumber, Notification notification)
        {
            string path = Path.Combine(Folder, uniqueNumber + ".json");
            if (notification == null)
            {
                File.Delete(path);
                s_stored.Remove(uniqueNumber);
                return;
            }
            string text = notification.ToJson();
            string written = path + "." + Environment.ProcessId + ".tmp";
            File.WriteAllText(written, text);
            File.Move(written, path, true);
            s_stored[uniqueNumber] = text;
        }

        /// <summary>
        /// A number no program has given: the folder's "last" file counts them, opened by one program at a time.
        /// </summary>
        private static int NextUniqueNumber()
        {
            while (true)
            {
                try
                {
                    using (var last = new FileStream(Path.Combine(Folder, "last"), FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.None))
                    {
                        int.TryParse(new StreamReader(last).ReadToEnd(), out int number);
                        last.SetLength(0);
                        using (var writer = new StreamWriter(last))
                        {
                            writer.Write(++number);
                        }
                        return number;
                    }
                }
                catch (IOException)
                {
                    Thread.Sleep(1);
                }
            }
        }

        public static void Post(Notification notification)
        {
            if (notification == null)
            {
                throw new ArgumentException("Invalid notification", nameof(notification));
            }
            Notification copy = notification.Copy();
            lock (s_posted)
            {
                Refresh(true);
                copy.UniqueNumber = NextUniqueNumber();
                copy.AppID = CurrentAppId;
                if (!string.IsNullOrEmpty(copy.Tag))
                {
                    s_posted.FindAll(n => n.Tag == copy.Tag && n.AppID == copy.AppID).ForEach(n => Store(n.UniqueNumber, null));
                    s_posted.RemoveAll(n => n.Tag == copy.Tag && n.AppID == copy.AppID);
                }
                s_posted.Add(copy);
                Store(copy.UniqueNumber, copy);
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
                Refresh(true);
                int index = s_posted.FindIndex(n => n.Tag == copy.Tag && n.AppID == CurrentAppId);
                if (index < 0)
                {
                    throw new ArgumentException("The notification is not posted: " + copy.Tag);
                }
                copy.UniqueNumber = s_posted[index].UniqueNumber;
                copy.AppID = s_posted[index].AppID;
                s_posted[index] = copy;
                Store(copy.UniqueNumber, copy);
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
                Refresh(true);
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
                Refresh(true);
                Notification found = s_posted.Find(n => n.Tag == notification.Tag && n.AppID == CurrentAppId);
                if (found == null)
                {
                    throw new ArgumentException("The notification is not posted: " + notification.Tag);
                }
                s_posted.Remove(found);
                Store(found.UniqueNumber, null);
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
                Refresh(true);
                if (s_posted.RemoveAll(n => n.UniqueNumber == uniqueNumber && (appId == null || n.AppID == appId)) == 0)
                {
                    return false;
                }
                Store(uniqueNumber, null);
            }
            NotificationListenerManager.RaiseDeleted(uniqueNumber);
            return true;
        }
    }
}
