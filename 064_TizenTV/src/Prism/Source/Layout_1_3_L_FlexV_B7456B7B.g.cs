// Generated half of Layout_1_3_L_FlexV_B7456B7B: its XAML's named fields and InitializeComponent, which loads Layout_1_3_L_FlexV_B7456B7B.xaml
// through the NUI stand-in.
using Tizen.NUI.Binding;
using Tizen.NUI.EXaml;
using Tizen.NUI.Xaml;
using Tizen.TV.FLUX.Component;

namespace Tizen.TV.Prism.Source
{
    public partial class Layout_1_3_L_FlexV_B7456B7B
    {
        public TextBox _componentC_TextBoxMultiLine_01_BAA33559;

        public ImageBox _componentsC_ImageBox_01_B892310B;

        private void InitializeComponent()
        {
            this.LoadFromXaml(typeof(Layout_1_3_L_FlexV_B7456B7B));
            _componentC_TextBoxMultiLine_01_BAA33559 = this.FindByName<TextBox>("_componentC_TextBoxMultiLine_01_BAA33559");
            _componentsC_ImageBox_01_B892310B = this.FindByName<ImageBox>("_componentsC_ImageBox_01_B892310B");
        }

        internal void ExitXaml()
        {
            this.DisposeXamlElements();
            _componentC_TextBoxMultiLine_01_BAA33559 = null;
            _componentsC_ImageBox_01_B892310B = null;
        }
    }
}
