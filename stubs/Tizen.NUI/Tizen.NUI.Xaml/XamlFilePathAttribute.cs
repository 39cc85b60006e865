// Stand-in for NUI's XAML file attribute (Tizen.NUI.Xaml.XamlFilePathAttribute): the .xaml a
// generated class was made from; the loader (Extensions.LoadFromXaml) reads that file.
using System;

namespace Tizen.NUI.Xaml
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class XamlFilePathAttribute : Attribute
    {
        public XamlFilePathAttribute(string filePath = "") => FilePath = filePath;

        public string FilePath { get; }
    }
}
