// Generated half of GuidanceForPanelButtonsSourcePC: its XAML's named fields and InitializeComponent, which loads GuidanceForPanelButtonsSourcePC.xaml
// through the NUI stand-in.
using Tizen.NUI.Binding;
using Tizen.NUI.EXaml;
using Tizen.NUI.Xaml;
using Tizen.TV.FLUX.Component;

namespace Tizen.TV.Prism.Five
{
    [XamlFilePath("Views/GuidanceForPanelButtonsSourcePC.xaml")]
    public partial class GuidanceForPanelButtonsSourcePC
    {
        public TextBox _componentsTextBoxC_TextBoxSingleLine_01_28B31BAB;

        public TextBox _componentsTextBoxC_TextBoxSingleLine_01_3654D26E;

        private void InitializeComponent()
        {
            this.LoadFromXaml(typeof(GuidanceForPanelButtonsSourcePC));
            _componentsTextBoxC_TextBoxSingleLine_01_28B31BAB = this.FindByName<TextBox>("_componentsTextBoxC_TextBoxSingleLine_01_28B31BAB");
            _componentsTextBoxC_TextBoxSingleLine_01_3654D26E = this.FindByName<TextBox>("_componentsTextBoxC_TextBoxSingleLine_01_3654D26E");
        }

        internal void ExitXaml()
        {
            this.DisposeXamlElements();
            _componentsTextBoxC_TextBoxSingleLine_01_28B31BAB = null;
            _componentsTextBoxC_TextBoxSingleLine_01_3654D26E = null;
        }
    }
}
