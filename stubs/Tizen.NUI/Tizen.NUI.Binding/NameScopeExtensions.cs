// Stand-in for NUI's XAML name lookups (Tizen.NUI.Binding.NameScopeExtensions): an element named in
// the XAML that an object loaded.
using Tizen.NUI.Binding.Internals;

namespace Tizen.NUI.Binding
{
    public static class NameScopeExtensions
    {
        public static T FindByName<T>(this BindableObject element, string name) => (T)NameScope.GetNameScope(element)?.FindByName(name);
    }
}
