// Generated half of GuidanceForPanelButtonsUI: its XAML's named fields and InitializeComponent, which loads GuidanceForPanelButtonsUI.xaml
// through the NUI stand-in.
using Tizen.NUI.Binding;
using Tizen.NUI.EXaml;
using Tizen.NUI.Xaml;
using Tizen.TV.FLUX.Component;

namespace Tizen.TV.Prism.Five
{
    [XamlFilePath("Views/GuidanceForPanelButtonsUI.xaml")]
    public partial class GuidanceForPanelButtonsUI
    {
        public TextBox _componentsTextBoxC_TextBoxSingleLine_01_D1975174;

        public TextBox _componentsTextBoxC_TextBoxSingleLine_01_929DA32F;

        private void InitializeComponent()
        {
            this.LoadFromXaml(typeof(GuidanceForPanelButtonsUI));
            _componentsTextBoxC_TextBoxSingleLine_01_D1975174 = this.FindByName<TextBox>("_componentsTextBoxC_TextBoxSingleLine_01_D1975174");
            _componentsTextBoxC_TextBoxSingleLine_01_929DA32F = this.FindByName<TextBox>("_componentsTextBoxC_TextBoxSingleLine_01_929DA32F");
        }

        internal void ExitXaml()
        {
            this.DisposeXamlElements();
            _componentsTextBoxC_TextBoxSingleLine_01_D1975174 = null;
            _componentsTextBoxC_TextBoxSingleLine_01_929DA32F = null;
        }
    }
}
