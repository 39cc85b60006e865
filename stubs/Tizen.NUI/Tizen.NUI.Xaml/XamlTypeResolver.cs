// Stand-in for NUI's XAML type resolver (Tizen.NUI.Xaml.XamlTypeResolver): keeps the prefix table and
// the assembly that the compiled XAML hands it.
using System.Reflection;

namespace Tizen.NUI.Xaml
{
    public class XamlTypeResolver : IXamlTypeResolver
    {
        private readonly XmlNamespaceResolver namespaceResolver;
        private readonly Assembly currentAssembly;

        public XamlTypeResolver(XmlNamespaceResolver namespaceResolver, Assembly currentAssembly)
        {
            this.namespaceResolver = namespaceResolver;
            this.currentAssembly = currentAssembly;
        }
    }
}
