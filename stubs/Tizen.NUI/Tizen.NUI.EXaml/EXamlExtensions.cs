// Stand-in for NUI's pre-compiled XAML loader (Tizen.NUI.EXaml.EXamlExtensions): no .examl ships,
// so the view's .xaml is read (Tizen.NUI.Xaml.Extensions.LoadFromXaml); the release of the elements it made.
using System;
using System.Linq;
using Tizen.NUI.BaseComponents;
using Tizen.NUI.Binding.Internals;
using Tizen.NUI.Xaml;

namespace Tizen.NUI.EXaml
{
    public static class EXamlExtensions
    {
        public static object LoadFromEXamlByRelativePath<T>(this T view, string eXamlPath) => Extensions.LoadFromXaml(view, typeof(T));

        /// <summary>
        /// Disposes the elements the view's XAML created (not the view itself) and forgets their names.
        /// </summary>
        public static void DisposeXamlElements(this View view)
        {
            if (NameScope.GetNameScope(view) is NameScope scope)
            {
                foreach (var element in scope.names.Values.Where(e => e != view).OfType<IDisposable>().ToList())
                    element.Dispose();
                scope.names.Clear();
            }
        }
    }
}
