// Stand-in for the namespace Tizen.TV.UIFW.UIConfig.View.Layout of the TV UI config library: its callers import
// it, and no type of it that they use has been found yet, so it holds only this marker.
namespace Tizen.TV.UIFW.UIConfig.View.Layout
{
    internal static class NamespaceMarker
    {
    }
}
