// Stand-in for NUI's clipping modes (Tizen.NUI.ClippingModeType).
namespace Tizen.NUI
{
    public enum ClippingModeType
    {
        Disabled,
        ClipChildren,
        ClipToBoundingBox,
    }
}
