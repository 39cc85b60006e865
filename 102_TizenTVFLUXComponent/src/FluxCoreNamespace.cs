// The namespace Tizen.TV.FLUX.Core: Utility.cs imports it, and no type of it that the part uses has
// been found yet, so it holds only this marker.
namespace Tizen.TV.FLUX.Core
{
    internal static class NamespaceMarker
    {
    }
}
