// Stand-in for the Tizen platform's listened progress (NotificationEventArgs.ProgressArgs).
using Tizen.Applications.Notifications;

namespace Tizen.Applications.NotificationEventListener
{
    public partial class NotificationEventArgs
    {
        public sealed class ProgressArgs
        {
            internal ProgressArgs(Notification.ProgressType progress)
            {
                Category = progress.Category;
                Current = progress.ProgressCurrent;
                Max = progress.ProgressMax;
            }

            public ProgressCategory Category { get; }

            public double Current { get; }

            public double Max { get; }
        }
    }
}
