// Stand-in for NUI's binding direction (Tizen.NUI.Binding.BindingMode).
namespace Tizen.NUI.Binding
{
    public enum BindingMode
    {
        Default,
        TwoWay,
        OneWay,
        OneWayToSource,
        OneTime,
    }
}
