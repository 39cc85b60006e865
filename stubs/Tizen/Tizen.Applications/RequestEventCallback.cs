// Stand-in for the Tizen platform's package request callback (Tizen.Applications.PackageManager.RequestEventCallback,
// kept at namespace level here).
namespace Tizen.Applications
{
    public delegate void RequestEventCallback(string type, string packageId, PackageEventType eventType, PackageEventState eventState, int progress);
}
