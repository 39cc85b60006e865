// Stand-in for NUI's XAML name scope interface (Tizen.NUI.Binding.Internals.INameScope).
namespace Tizen.NUI.Binding.Internals
{
    public interface INameScope
    {
        object FindByName(string name);

        void RegisterName(string name, object scopedElement);
    }
}
