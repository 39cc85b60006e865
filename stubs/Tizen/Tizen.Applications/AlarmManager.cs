// Stand-in for the Tizen platform's alarm manager (Tizen.Applications.AlarmManager): keeps the
// scheduled alarms; a notification alarm posts (a copy of) its notification when it is due, on a
// timer thread, and is then no longer scheduled.
using System;
using System.Collections.Generic;
using System.Threading;
using Tizen.Applications.Notifications;

namespace Tizen.Applications
{
    public static class AlarmManager
    {
        /// <summary>
        /// Alarms live only in this process's dictionary here, unlike the platform's alarm service,
        /// which keeps them outside the application.
        /// </summary>
        private static readonly Dictionary<int, (Alarm Alarm, Timer Timer)> s_alarms = new Dictionary<int, (Alarm, Timer)>();
        private static int s_lastId;

        /// <summary>
        /// Schedules notification to be posted after delay seconds.
        /// </summary>
        public static Alarm CreateAlarm(int delay, Notification notification)
        {
            if (delay < 0 || notification == null)
            {
                throw new ArgumentException("Invalid alarm");
            }
            Notification copy = notification.Copy();
            lock (s_alarms)
            {
                var alarm = new Alarm(++s_lastId, DateTime.Now.AddSeconds(delay));
                var timer = new Timer(_ =>
                {
                    lock (s_alarms)
                    {
                        if (!s_alarms.Remove(alarm.AlarmId, out var entry))
                        {
                            return;
                        }
                        entry.Timer.Dispose();
                    }
                    NotificationManager.Post(copy);
                });
                s_alarms[alarm.AlarmId] = (alarm, timer);
                timer.Change(TimeSpan.FromSeconds(delay), Timeout.InfiniteTimeSpan);
                return alarm;
            }
        }

        public static IEnumerable<Alarm> GetAllScheduledAlarms()
        {
            lock (s_alarms)
            {
                var alarms = new List<Alarm>();
                foreach (var entry in s_alarms.Values)
                {
                    alarms.Add(entry.Alarm);
                }
                return alarms;
            }
        }

        public static void CancelAll()
        {
            lock (s_alarms)
            {
                foreach (var entry in s_alarms.Values)
                {
                    entry.Timer.Dispose();
                }
                s_alarms.Clear();
            }
        }

        internal static void Cancel(int alarmId)
        {
            lock (s_alarms)
            {
                if (s_alarms.Remove(alarmId, out var entry))
                {
                    entry.Timer.Dispose();
                }
            }
        }
    }
}
