// Stand-in for NUI's border resize policy (Tizen.NUI.BorderResizePolicyType).
namespace Tizen.NUI
{
    public enum BorderResizePolicyType
    {
        Free = 0,
        KeepRatio,
        Fixed,
    }
}
