// Stand-in for NUI's XAML resource id attribute (Tizen.NUI.Xaml.XamlResourceIdAttribute): names the
// embedded resource that holds a type's .xaml.
using System;

namespace Tizen.NUI.Xaml
{
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class XamlResourceIdAttribute : Attribute
    {
        public XamlResourceIdAttribute(string resourceId, string path, Type type)
        {
            ResourceId = resourceId;
            Path = path;
            Type = type;
        }

        public string ResourceId { get; set; }

        public string Path { get; set; }

        public Type Type { get; set; }
    }
}
