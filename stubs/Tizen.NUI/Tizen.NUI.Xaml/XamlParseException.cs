// Stand-in for NUI's XAML load error (Tizen.NUI.Xaml.XamlParseException).
using System;

namespace Tizen.NUI.Xaml
{
    public class XamlParseException : Exception
    {
        public XamlParseException(string message) : base(message)
        {
        }
    }
}
