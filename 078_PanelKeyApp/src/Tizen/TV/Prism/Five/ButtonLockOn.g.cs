// Generated half of ButtonLockOn: its XAML's named fields and InitializeComponent, which loads ButtonLockOn.xaml
// through the NUI stand-in.
using Tizen.NUI.Binding;
using Tizen.NUI.EXaml;
using Tizen.NUI.Xaml;
using Tizen.TV.FLUX.Component;

namespace Tizen.TV.Prism.Five
{
    [XamlFilePath("Views/ButtonLockOn.xaml")]
    public partial class ButtonLockOn
    {
        public TextBox _componentC_TextBoxSingleLine_01_35EF9570;

        public TextBox _componentC_TextBoxMultiLine_01_AC8E230B;

        private void InitializeComponent()
        {
            this.LoadFromXaml(typeof(ButtonLockOn));
            _componentC_TextBoxSingleLine_01_35EF9570 = this.FindByName<TextBox>("_componentC_TextBoxSingleLine_01_35EF9570");
            _componentC_TextBoxMultiLine_01_AC8E230B = this.FindByName<TextBox>("_componentC_TextBoxMultiLine_01_AC8E230B");
        }

        internal void ExitXaml()
        {
            this.DisposeXamlElements();
            _componentC_TextBoxSingleLine_01_35EF9570 = null;
            _componentC_TextBoxMultiLine_01_AC8E230B = null;
        }
    }
}
