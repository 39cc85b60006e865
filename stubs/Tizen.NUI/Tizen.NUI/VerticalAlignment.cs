// Stand-in for NUI's vertical text alignment (Tizen.NUI.VerticalAlignment).
namespace Tizen.NUI
{
    public enum VerticalAlignment
    {
        Top,
        Center,
        Bottom,
    }
}
