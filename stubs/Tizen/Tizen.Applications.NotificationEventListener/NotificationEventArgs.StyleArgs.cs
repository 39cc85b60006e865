// Stand-in for the Tizen platform's listened notification style (NotificationEventArgs.StyleArgs).
namespace Tizen.Applications.NotificationEventListener
{
    public partial class NotificationEventArgs
    {
        public abstract class StyleArgs
        {
        }
    }
}
