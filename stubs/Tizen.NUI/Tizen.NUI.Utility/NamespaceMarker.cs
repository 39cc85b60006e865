// Stand-in for the namespace Tizen.NUI.Utility of NUI: its callers import it, and no type of it that
// they use has been found yet, so it holds only this marker.
namespace Tizen.NUI.Utility
{
    internal static class NamespaceMarker
    {
    }
}
