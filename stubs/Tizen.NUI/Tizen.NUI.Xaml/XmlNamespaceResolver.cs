// Stand-in for NUI's XAML prefix table (Tizen.NUI.Xaml.XmlNamespaceResolver).
using System.Collections;
using System.Collections.Generic;

namespace Tizen.NUI.Xaml
{
    /// <summary>
    /// Only stores prefixes; unlike NUI's resolver, it has no LookupNamespace.
    /// </summary>
    public class XmlNamespaceResolver : IEnumerable
    {
        private readonly Dictionary<string, string> namespaces = new Dictionary<string, string>();

        public void Add(string prefix, string ns) => namespaces[prefix] = ns;

        IEnumerator IEnumerable.GetEnumerator() => namespaces.GetEnumerator();
    }
}
