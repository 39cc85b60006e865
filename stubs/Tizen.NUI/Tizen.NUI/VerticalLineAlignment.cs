// Stand-in for NUI's line alignments (Tizen.NUI.VerticalLineAlignment): where the text of a line
// stands within the line's height.
namespace Tizen.NUI
{
    public enum VerticalLineAlignment
    {
        Top = 0,
        Middle = 1,
        Bottom = 2,
    }
}
