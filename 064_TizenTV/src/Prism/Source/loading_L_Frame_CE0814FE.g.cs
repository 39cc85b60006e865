// Generated half of loading_L_Frame_CE0814FE: its XAML's named fields and InitializeComponent, which loads loading_L_Frame_CE0814FE.xaml
// through the NUI stand-in.
using Tizen.NUI.Binding;
using Tizen.NUI.EXaml;
using Tizen.NUI.Xaml;
using Tizen.TV.FLUX.Component;

namespace Tizen.TV.Prism.Source
{
    public partial class loading_L_Frame_CE0814FE
    {
        private void InitializeComponent()
        {
            this.LoadFromXaml(typeof(loading_L_Frame_CE0814FE));
        }

        internal void ExitXaml()
        {
            this.DisposeXamlElements();
        }
    }
}
