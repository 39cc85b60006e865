// Generated half of ConnectedSourceNotificationScreen: its XAML's named fields and InitializeComponent, which loads ConnectedSourceNotificationScreen.xaml
// through the NUI stand-in.
using Tizen.NUI.Binding;
using Tizen.NUI.EXaml;
using Tizen.NUI.Xaml;
using Tizen.TV.FLUX.Component;

namespace Tizen.TV.Prism.Source
{
    public partial class ConnectedSourceNotificationScreen
    {
        public Layout _componentL_FlexV_585FF5F3;

        public TextBox _componentC_TextBoxMultiLine_01_28AE3D99;

        public Layout _layout13L_FlexV_5C3BC221;

        public Component_L_FlexV_66676ED0 _componentL_FlexV_66676ED0;

        public Layout_1_3_L_FlexV_4A9B38CD _layout13L_FlexV_4A9B38CD;

        private void InitializeComponent()
        {
            this.LoadFromXaml(typeof(ConnectedSourceNotificationScreen));
            _componentL_FlexV_585FF5F3 = this.FindByName<Layout>("_componentL_FlexV_585FF5F3");
            _componentC_TextBoxMultiLine_01_28AE3D99 = this.FindByName<TextBox>("_componentC_TextBoxMultiLine_01_28AE3D99");
            _layout13L_FlexV_5C3BC221 = this.FindByName<Layout>("_layout13L_FlexV_5C3BC221");
            _componentL_FlexV_66676ED0 = this.FindByName<Component_L_FlexV_66676ED0>("_componentL_FlexV_66676ED0");
            _layout13L_FlexV_4A9B38CD = this.FindByName<Layout_1_3_L_FlexV_4A9B38CD>("_layout13L_FlexV_4A9B38CD");
        }

        internal void ExitXaml()
        {
            this.DisposeXamlElements();
            _componentL_FlexV_585FF5F3 = null;
            _componentC_TextBoxMultiLine_01_28AE3D99 = null;
            _layout13L_FlexV_5C3BC221 = null;
            _componentL_FlexV_66676ED0 = null;
            _layout13L_FlexV_4A9B38CD = null;
        }
    }
}
