// Generated half of ControlMenuForScreenForRotation: InitializeComponent loads its .xaml (the named fields stand in the other half).
namespace Tizen.TV.Prism.One
{
    public partial class ControlMenuForScreenForRotation
    {
        private void InitializeComponent() => __InitComponentRuntime();
    }
}
