// Stand-in for NUI components' style manager (Tizen.NUI.Components.StyleManager): the callers found
// so far only import its namespace.
namespace Tizen.NUI.Components
{
    public sealed class StyleManager
    {
    }
}
