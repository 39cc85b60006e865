// Stand-in for the Tizen platform's package event states (Tizen.Applications.PackageEventState).
namespace Tizen.Applications
{
    public enum PackageEventState
    {
        Started = 0,
        Processing,
        Failed,
        Completed,
    }
}
