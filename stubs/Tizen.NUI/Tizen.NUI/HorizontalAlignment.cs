// Stand-in for NUI's horizontal text alignment (Tizen.NUI.HorizontalAlignment).
namespace Tizen.NUI
{
    public enum HorizontalAlignment
    {
        Begin,
        Center,
        End,
        // The name the ViewPlugin Home tiles (139) use for the start.
        Start = Begin,
    }
}
