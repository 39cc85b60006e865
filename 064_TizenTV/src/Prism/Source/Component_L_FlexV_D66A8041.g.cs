// Generated half of Component_L_FlexV_D66A8041: its XAML's named fields and InitializeComponent, which loads Component_L_FlexV_D66A8041.xaml
// through the NUI stand-in.
using Tizen.NUI.Binding;
using Tizen.NUI.EXaml;
using Tizen.NUI.Xaml;
using Tizen.TV.FLUX.Component;

namespace Tizen.TV.Prism.Source
{
    public partial class Component_L_FlexV_D66A8041
    {
        public TextBox _componentC_TextBoxSingleLine_01_CB8E1A9D;

        public ImageBox _componentsC_ImageBox_01_B6F3DE79;

        public Loading _loadingC_Loading_01_D4B7AD60;

        public Layout _groupL_Frame_57780AA6;

        private void InitializeComponent()
        {
            this.LoadFromXaml(typeof(Component_L_FlexV_D66A8041));
            _componentC_TextBoxSingleLine_01_CB8E1A9D = this.FindByName<TextBox>("_componentC_TextBoxSingleLine_01_CB8E1A9D");
            _componentsC_ImageBox_01_B6F3DE79 = this.FindByName<ImageBox>("_componentsC_ImageBox_01_B6F3DE79");
            _loadingC_Loading_01_D4B7AD60 = this.FindByName<Loading>("_loadingC_Loading_01_D4B7AD60");
            _groupL_Frame_57780AA6 = this.FindByName<Layout>("_groupL_Frame_57780AA6");
        }

        internal void ExitXaml()
        {
            this.DisposeXamlElements();
            _componentC_TextBoxSingleLine_01_CB8E1A9D = null;
            _componentsC_ImageBox_01_B6F3DE79 = null;
            _loadingC_Loading_01_D4B7AD60 = null;
            _groupL_Frame_57780AA6 = null;
        }
    }
}
