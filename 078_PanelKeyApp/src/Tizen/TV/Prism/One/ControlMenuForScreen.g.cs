// Generated half of ControlMenuForScreen: InitializeComponent loads its .xaml (the named fields stand in the other half).
namespace Tizen.TV.Prism.One
{
    public partial class ControlMenuForScreen
    {
        private void InitializeComponent() => __InitComponentRuntime();
    }
}
