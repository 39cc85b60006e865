// Stand-in for NUI's notification window levels (Tizen.NUI.NotificationLevel).
namespace Tizen.NUI
{
    public enum NotificationLevel
    {
        None = -1,
        Base = 10,
        Medium = 20,
        High = 30,
        Top = 40,
    }
}
