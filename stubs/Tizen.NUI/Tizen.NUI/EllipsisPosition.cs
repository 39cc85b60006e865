// Stand-in for NUI's ellipsis positions (Tizen.NUI.EllipsisPosition): where a too long text is cut.
namespace Tizen.NUI
{
    public enum EllipsisPosition
    {
        End = 0,
        Start = 1,
        Middle = 2,
    }
}
