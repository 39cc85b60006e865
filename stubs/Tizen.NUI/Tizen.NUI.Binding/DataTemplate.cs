// Stand-in for NUI's data template (Tizen.NUI.Binding.DataTemplate): makes a new view from a type
// or a function each time its content is asked for.
using System;

namespace Tizen.NUI.Binding
{
    public class DataTemplate
    {
        private readonly Func<object> loadTemplate;

        protected DataTemplate()
        {
        }

        public DataTemplate(Type type)
        {
            if (type == null)
            {
                throw new ArgumentNullException(nameof(type));
            }
            loadTemplate = () => Activator.CreateInstance(type);
        }

        public DataTemplate(Func<object> loadTemplate)
        {
            this.loadTemplate = loadTemplate ?? throw new ArgumentNullException(nameof(loadTemplate));
        }

        public object CreateContent()
        {
            if (loadTemplate == null)
            {
                throw new InvalidOperationException("A DataTemplateSelector cannot create content; select a template first.");
            }
            return loadTemplate();
        }
    }
}
