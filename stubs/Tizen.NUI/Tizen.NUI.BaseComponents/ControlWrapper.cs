// Stand-in for NUI's custom control base (Tizen.NUI.BaseComponents.ControlWrapper): a view that
// custom controls derive from.
namespace Tizen.NUI.BaseComponents
{
    public class ControlWrapper : View
    {
    }
}
