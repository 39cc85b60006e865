// Stand-in for NUI's XAML service interface (Tizen.NUI.Xaml.IXamlTypeResolver): the compiled XAML names it as a
// service key only.
namespace Tizen.NUI.Xaml
{
    public interface IXamlTypeResolver
    {
    }
}
