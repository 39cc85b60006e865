// Generated half of ControlMenuForSignage: InitializeComponent loads its .xaml (the named fields stand in the other half).
namespace Tizen.TV.Prism.One
{
    public partial class ControlMenuForSignage
    {
        private void InitializeComponent() => __InitComponentRuntime();
    }
}
