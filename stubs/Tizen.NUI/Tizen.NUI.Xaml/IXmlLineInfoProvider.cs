// Stand-in for NUI's XAML service interface (Tizen.NUI.Xaml.IXmlLineInfoProvider): the compiled XAML names it as a
// service key only.
namespace Tizen.NUI.Xaml
{
    public interface IXmlLineInfoProvider
    {
    }
}
