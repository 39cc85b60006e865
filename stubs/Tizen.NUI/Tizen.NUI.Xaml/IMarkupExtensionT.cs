// Stand-in for NUI's typed XAML markup extension (Tizen.NUI.Xaml.IMarkupExtension<T>).
using System;

namespace Tizen.NUI.Xaml
{
    public interface IMarkupExtension<out T> : IMarkupExtension
    {
        new T ProvideValue(IServiceProvider serviceProvider);
    }
}
