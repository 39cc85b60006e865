// Stand-in for NUI's image release policies (Tizen.NUI.ReleasePolicyType): when an image's
// texture is given back.
namespace Tizen.NUI
{
    public enum ReleasePolicyType
    {
        Detached = 0,
        Destroyed,
        Never,
    }
}
