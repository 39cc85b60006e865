// Stand-in for the Tizen platform's listened banner button (NotificationEventArgs.ButtonActionArgs).
using Tizen.Applications.Notifications;

namespace Tizen.Applications.NotificationEventListener
{
    public partial class NotificationEventArgs
    {
        public sealed class ButtonActionArgs
        {
            public ButtonIndex Index { get; internal set; }

            public string Text { get; internal set; }

            public AppControl Action { get; internal set; }
        }
    }
}
