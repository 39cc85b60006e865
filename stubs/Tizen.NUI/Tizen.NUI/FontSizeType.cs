// Stand-in for NUI's font size units (Tizen.NUI.FontSizeType).
namespace Tizen.NUI
{
    public enum FontSizeType
    {
        PointSize,
        PixelSize,
    }
}
