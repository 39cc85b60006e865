// Stand-in for NUI's image view style (Tizen.NUI.BaseComponents.ImageViewStyle).
namespace Tizen.NUI.BaseComponents
{
    public class ImageViewStyle : ViewStyle
    {
    }
}
