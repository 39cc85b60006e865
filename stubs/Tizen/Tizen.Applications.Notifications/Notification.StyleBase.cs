// Stand-in for the Tizen platform's notification style base (Tizen.Applications.Notifications.Notification.StyleBase).
namespace Tizen.Applications.Notifications
{
    public partial class Notification
    {
        public abstract class StyleBase
        {
        }
    }
}
