// Stand-in for the Tizen platform's notification progress kind (Tizen.Applications.Notifications.ProgressCategory).
namespace Tizen.Applications.Notifications
{
    public enum ProgressCategory
    {
        Percent,
        Time,
        PendingBar
    }
}
