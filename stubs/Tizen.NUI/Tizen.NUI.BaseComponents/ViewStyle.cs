// Stand-in for NUI's view style (Tizen.NUI.BaseComponents.ViewStyle): the style object a view
// makes for itself (its settings are kept by the view here).
namespace Tizen.NUI.BaseComponents
{
    public class ViewStyle
    {
    }
}
