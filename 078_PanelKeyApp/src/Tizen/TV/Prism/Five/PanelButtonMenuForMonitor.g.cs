// Generated half of PanelButtonMenuForMonitor: InitializeComponent loads its .xaml (the named fields stand in the other half).
namespace Tizen.TV.Prism.Five
{
    public partial class PanelButtonMenuForMonitor
    {
        private void InitializeComponent() => __InitComponentRuntime();
    }
}
