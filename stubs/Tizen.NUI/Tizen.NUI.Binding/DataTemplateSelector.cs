// Stand-in for NUI's data template selector (Tizen.NUI.Binding.DataTemplateSelector): picks a
// template per item through the subclass's OnSelectTemplate.
namespace Tizen.NUI.Binding
{
    public abstract class DataTemplateSelector : DataTemplate
    {
        public DataTemplate SelectTemplate(object item, BindableObject container)
        {
            DataTemplate template = OnSelectTemplate(item, container);
            if (template is DataTemplateSelector)
            {
                throw new System.NotSupportedException("DataTemplateSelector.OnSelectTemplate must not return another DataTemplateSelector");
            }
            return template;
        }

        protected abstract DataTemplate OnSelectTemplate(object item, BindableObject container);
    }
}
