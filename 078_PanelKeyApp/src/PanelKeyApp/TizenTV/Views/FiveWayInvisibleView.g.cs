// Generated half of FiveWayInvisibleView: its XAML's named fields and InitializeComponent, which loads FiveWayInvisibleView.xaml
// through the NUI stand-in.
using Tizen.NUI.Binding;
using Tizen.NUI.EXaml;
using Tizen.NUI.Xaml;
using Tizen.TV.FLUX.Component;

namespace PanelKeyApp.TizenTV.Views
{
    public partial class FiveWayInvisibleView
    {
        private void InitializeComponent()
        {
            this.LoadFromXaml(typeof(FiveWayInvisibleView));
        }

        internal void ExitXaml()
        {
            this.DisposeXamlElements();
        }
    }
}
