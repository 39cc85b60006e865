// Generated half of PanelButtonMenu: InitializeComponent loads its .xaml (the named fields stand in the other half).
namespace Tizen.TV.Prism.Five
{
    public partial class PanelButtonMenu
    {
        private void InitializeComponent() => __InitComponentRuntime();
    }
}
