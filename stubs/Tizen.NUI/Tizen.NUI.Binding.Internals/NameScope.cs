// Stand-in for NUI's XAML name scope (Tizen.NUI.Binding.Internals.NameScope): the x:Name'd
// elements of one loaded XAML, kept on its root object.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Tizen.NUI.Binding.Internals
{
    /// <summary>
    /// Maps registered names to elements, rejecting repeats, and attaches a scope to each bindable
    /// object weakly, without keeping it alive.
    /// </summary>
    public class NameScope : INameScope
    {
        private static readonly ConditionalWeakTable<BindableObject, INameScope> scopes = new ConditionalWeakTable<BindableObject, INameScope>();

        internal readonly Dictionary<string, object> names = new Dictionary<string, object>();

        public object FindByName(string name) => names.TryGetValue(name, out object element) ? element : null;

        public void RegisterName(string name, object scopedElement)
        {
            if (names.ContainsKey(name))
                throw new ArgumentException($"An element with the name \"{name}\" already exists in this NameScope");
            names[name] = scopedElement;
        }

        public static INameScope GetNameScope(BindableObject bindable) => scopes.TryGetValue(bindable, out INameScope scope) ? scope : null;

        public static void SetNameScope(BindableObject bindable, INameScope value) => scopes.AddOrUpdate(bindable, value);
    }
}
