// Stand-in for NUI's XAML value target (Tizen.NUI.Xaml.SimpleValueTargetProvider): the object being set
// (first of the parents, innermost first) and its property.
namespace Tizen.NUI.Xaml
{
    public class SimpleValueTargetProvider : IProvideValueTarget, IReferenceProvider
    {
        private readonly object[] objectAndParents;

        public SimpleValueTargetProvider(object[] objectAndParents, object targetProperty)
        {
            this.objectAndParents = objectAndParents;
            TargetProperty = targetProperty;
        }

        public object TargetProperty { get; }
    }
}
