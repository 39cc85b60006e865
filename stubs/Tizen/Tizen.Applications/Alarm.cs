// Stand-in for the Tizen platform's alarm (Tizen.Applications.Alarm): a scheduled alarm of
// AlarmManager, cancelled by Cancel().
using System;

namespace Tizen.Applications
{
    public class Alarm
    {
        internal Alarm(int alarmId, DateTime due)
        {
            AlarmId = alarmId;
            ScheduledDate = due;
        }

        public int AlarmId { get; }

        public DateTime ScheduledDate { get; }

        public void Cancel()
        {
            AlarmManager.Cancel(AlarmId);
        }
    }
}
