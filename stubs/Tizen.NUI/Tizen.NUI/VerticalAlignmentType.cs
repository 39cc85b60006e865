// Stand-in for NUI's vertical alignment of a view in a table cell (Tizen.NUI.VerticalAlignmentType).
namespace Tizen.NUI
{
    public enum VerticalAlignmentType
    {
        Top,
        Center,
        Bottom,
    }
}
