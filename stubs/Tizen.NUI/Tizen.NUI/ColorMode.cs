// Stand-in for NUI's colour mode (Tizen.NUI.ColorMode): how a view's colour combines with its
// parent's.
namespace Tizen.NUI
{
    public enum ColorMode
    {
        UseOwnColor,
        UseParentColor,
        UseOwnMultiplyParentColor,
        UseOwnMultiplyParentAlpha,
        AutoOff,
    }
}
