// Stand-in for NUI's XAML compilation attribute (Tizen.NUI.Xaml.XamlCompilationAttribute).
using System;

namespace Tizen.NUI.Xaml
{
    [AttributeUsage(AttributeTargets.Assembly | AttributeTargets.Module | AttributeTargets.Class)]
    public sealed class XamlCompilationAttribute : Attribute
    {
        public XamlCompilationAttribute(XamlCompilationOptions xamlCompilationOptions) => XamlCompilationOptions = xamlCompilationOptions;

        public XamlCompilationOptions XamlCompilationOptions { get; set; }
    }
}
