// Generated half of Layout_1_3_L_FlexV_4A9B38CD: its XAML's named fields and InitializeComponent, which loads Layout_1_3_L_FlexV_4A9B38CD.xaml
// through the NUI stand-in.
using Tizen.NUI.Binding;
using Tizen.NUI.EXaml;
using Tizen.NUI.Xaml;
using Tizen.TV.FLUX.Component;

namespace Tizen.TV.Prism.Source
{
    public partial class Layout_1_3_L_FlexV_4A9B38CD
    {
        public Layout _componentL_FlexH_44D17A13;

        public ButtonBasicText _componentC_ButtonBasicText_01_244A9C22;

        private void InitializeComponent()
        {
            this.LoadFromXaml(typeof(Layout_1_3_L_FlexV_4A9B38CD));
            _componentL_FlexH_44D17A13 = this.FindByName<Layout>("_componentL_FlexH_44D17A13");
            _componentC_ButtonBasicText_01_244A9C22 = this.FindByName<ButtonBasicText>("_componentC_ButtonBasicText_01_244A9C22");
        }

        internal void ExitXaml()
        {
            this.DisposeXamlElements();
            _componentL_FlexH_44D17A13 = null;
            _componentC_ButtonBasicText_01_244A9C22 = null;
        }
    }
}
