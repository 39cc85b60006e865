// Stand-in for NUI's resize policies (Tizen.NUI.ResizePolicyType).
namespace Tizen.NUI
{
    public enum ResizePolicyType
    {
        Fixed,
        UseNaturalSize,
        FillToParent,
        SizeRelativeToParent,
        SizeFixedOffsetFromParent,
        FitToChildren,
        DimensionDependency,
        UseAssignedSize,
        KeepSizeFollowingParent,
    }
}
