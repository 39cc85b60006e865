// Stand-in for the Tizen platform's notification button index (Tizen.Applications.Notifications.ButtonIndex).
namespace Tizen.Applications.Notifications
{
    public enum ButtonIndex
    {
        None = -1,
        First,
        Second,
        Third,
    }
}
