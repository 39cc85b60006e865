// Stand-in for Tizen.Applications.AppControlLaunchMode: whether a launched app runs on its own or in the caller's group.
namespace Tizen.Applications
{
    public enum AppControlLaunchMode
    {
        Single = 0,
        Group,
    }
}
