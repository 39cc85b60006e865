// Generated half of PanelButtonMenuForSmartMonitor: InitializeComponent loads its .xaml (the named fields stand in the other half).
namespace Tizen.TV.Prism.Five
{
    public partial class PanelButtonMenuForSmartMonitor
    {
        private void InitializeComponent() => __InitComponentRuntime();
    }
}
