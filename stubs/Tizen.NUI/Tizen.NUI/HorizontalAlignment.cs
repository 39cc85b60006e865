// Stand-in for NUI's horizontal text alignment (Tizen.NUI.HorizontalAlignment).
namespace Tizen.NUI
{
    public enum HorizontalAlignment
    {
        Begin,
        Center,
        End,
    }
}
