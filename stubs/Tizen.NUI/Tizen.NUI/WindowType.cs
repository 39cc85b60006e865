// Stand-in for NUI's window kinds (Tizen.NUI.WindowType).
namespace Tizen.NUI
{
    public enum WindowType
    {
        Normal,
        Notification,
        Utility,
        Dialog,
        IME,
        Desktop,
    }
}
