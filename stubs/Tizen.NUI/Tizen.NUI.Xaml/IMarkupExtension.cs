// Stand-in for NUI's XAML markup extension (Tizen.NUI.Xaml.IMarkupExtension): a value that XAML
// asks for through ProvideValue.
using System;

namespace Tizen.NUI.Xaml
{
    public interface IMarkupExtension
    {
        object ProvideValue(IServiceProvider serviceProvider);
    }
}
