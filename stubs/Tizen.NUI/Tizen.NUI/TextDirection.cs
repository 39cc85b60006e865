// Stand-in for NUI's text directions (Tizen.NUI.TextDirection).
namespace Tizen.NUI
{
    public enum TextDirection
    {
        LeftToRight = 0,
        RightToLeft = 1,
    }
}
