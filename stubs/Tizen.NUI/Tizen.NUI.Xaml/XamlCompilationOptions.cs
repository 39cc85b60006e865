// Stand-in for NUI's XAML compilation options (Tizen.NUI.Xaml.XamlCompilationOptions).
using System;

namespace Tizen.NUI.Xaml
{
    [Flags]
    public enum XamlCompilationOptions
    {
        Skip = 1 << 0,
        Compile = 1 << 1,
    }
}
