// Stand-in for the Tizen platform's notification button (Tizen.Applications.Notifications.Notification.ButtonAction):
// its index, text and the app control it launches.
namespace Tizen.Applications.Notifications
{
    public partial class Notification
    {
        public sealed class ButtonAction
        {
            public ButtonIndex Index { get; set; } = ButtonIndex.None;

            public string Text { get; set; }

            public AppControl Action { get; set; }
        }
    }
}
