// Stand-in for the Tizen platform's package request kinds (Tizen.Applications.PackageEventType).
namespace Tizen.Applications
{
    public enum PackageEventType
    {
        Install = 0,
        Uninstall,
        Update,
        Move,
        ClearData,
    }
}
