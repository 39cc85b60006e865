// Stand-in for NUI's dispose kinds (Tizen.NUI.DisposeTypes).
namespace Tizen.NUI
{
    public enum DisposeTypes
    {
        Explicit = 1,
        Implicit = 2,
    }
}
