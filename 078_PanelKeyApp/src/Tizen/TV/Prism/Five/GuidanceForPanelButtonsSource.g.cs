// Generated half of GuidanceForPanelButtonsSource: its XAML's named fields and InitializeComponent, which loads GuidanceForPanelButtonsSource.xaml
// through the NUI stand-in.
using Tizen.NUI.Binding;
using Tizen.NUI.EXaml;
using Tizen.NUI.Xaml;
using Tizen.TV.FLUX.Component;

namespace Tizen.TV.Prism.Five
{
    [XamlFilePath("Views/GuidanceForPanelButtonsSource.xaml")]
    public partial class GuidanceForPanelButtonsSource
    {
        public TextBox _componentsTextBoxC_TextBoxSingleLine_01_40AB8CFF;

        public TextBox _componentsTextBoxC_TextBoxSingleLine_01_E601EB7C;

        public TextBox _componentsTextBoxC_TextBoxSingleLine_01_899F2CB7;

        private void InitializeComponent()
        {
            this.LoadFromXaml(typeof(GuidanceForPanelButtonsSource));
            _componentsTextBoxC_TextBoxSingleLine_01_40AB8CFF = this.FindByName<TextBox>("_componentsTextBoxC_TextBoxSingleLine_01_40AB8CFF");
            _componentsTextBoxC_TextBoxSingleLine_01_E601EB7C = this.FindByName<TextBox>("_componentsTextBoxC_TextBoxSingleLine_01_E601EB7C");
            _componentsTextBoxC_TextBoxSingleLine_01_899F2CB7 = this.FindByName<TextBox>("_componentsTextBoxC_TextBoxSingleLine_01_899F2CB7");
        }

        internal void ExitXaml()
        {
            this.DisposeXamlElements();
            _componentsTextBoxC_TextBoxSingleLine_01_40AB8CFF = null;
            _componentsTextBoxC_TextBoxSingleLine_01_E601EB7C = null;
            _componentsTextBoxC_TextBoxSingleLine_01_899F2CB7 = null;
        }
    }
}
