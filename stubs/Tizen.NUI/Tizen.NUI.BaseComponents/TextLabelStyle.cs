// Stand-in for NUI's text label style (Tizen.NUI.BaseComponents.TextLabelStyle).
namespace Tizen.NUI.BaseComponents
{
    public class TextLabelStyle : ViewStyle
    {
    }
}
