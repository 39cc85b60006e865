// Generated half of GuidanceToControlMenu: its XAML's named fields and InitializeComponent, which loads GuidanceToControlMenu.xaml
// through the NUI stand-in.
using Tizen.NUI.Binding;
using Tizen.NUI.EXaml;
using Tizen.NUI.Xaml;
using Tizen.TV.FLUX.Component;

namespace Tizen.TV.Prism.One
{
    [XamlFilePath("Views/GuidanceToControlMenu.xaml")]
    public partial class GuidanceToControlMenu
    {
        public TextBox _componentC_TextBoxSingleLine_01_9EEE7EB4;

        private void InitializeComponent()
        {
            this.LoadFromXaml(typeof(GuidanceToControlMenu));
            _componentC_TextBoxSingleLine_01_9EEE7EB4 = this.FindByName<TextBox>("_componentC_TextBoxSingleLine_01_9EEE7EB4");
        }

        internal void ExitXaml()
        {
            this.DisposeXamlElements();
            _componentC_TextBoxSingleLine_01_9EEE7EB4 = null;
        }
    }
}
