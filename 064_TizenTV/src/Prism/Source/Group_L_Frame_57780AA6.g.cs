// Generated half of Group_L_Frame_57780AA6: its XAML's named fields and InitializeComponent, which loads Group_L_Frame_57780AA6.xaml
// through the NUI stand-in.
using Tizen.NUI.Binding;
using Tizen.NUI.EXaml;
using Tizen.NUI.Xaml;
using Tizen.TV.FLUX.Component;

namespace Tizen.TV.Prism.Source
{
    public partial class Group_L_Frame_57780AA6
    {
        private void InitializeComponent()
        {
            this.LoadFromXaml(typeof(Group_L_Frame_57780AA6));
        }

        internal void ExitXaml()
        {
            this.DisposeXamlElements();
        }
    }
}
