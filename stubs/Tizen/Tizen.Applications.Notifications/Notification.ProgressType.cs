// Stand-in for the Tizen platform's notification progress (Tizen.Applications.Notifications.Notification.ProgressType).
namespace Tizen.Applications.Notifications
{
    public partial class Notification
    {
        public sealed class ProgressType
        {
            public ProgressType(ProgressCategory category, double current, double max)
            {
                Category = category;
                ProgressCurrent = current;
                ProgressMax = max;
            }

            public ProgressCategory Category { get; set; }

            public double ProgressCurrent { get; set; }

            public double ProgressMax { get; set; }
        }
    }
}
