/*
 * Places the source guidance view on the default layer as an overlap layout without a default
 * background, and exposes three write-only hint texts that go straight into its text boxes.
 */
using Tizen.TV.Prism.Five;
using Tizen.TV.FLUX.Component;
using Tizen.NUI;


namespace PanelKeyApp.TizenTV.Views
{
    using Tizen.NUI.BaseComponents;

    public class GuidanceForPanelButtonsSourceEx : GuidanceForPanelButtonsSource
    {
        public GuidanceForPanelButtonsSourceEx() : base(Window.Instance.GetDefaultLayer(), LayoutTypes.FluxOverlapLayout, enableDefaultBackground: false)
        {
        }

        /// <summary>
        /// Left empty, so this subclass adds no setup beyond what the base constructor does.
        /// </summary>
        protected override void InitializeAppLogic()
        {
        }

        /// <summary>
        /// Write-only: assigning a value sets the text box's Text directly, and there is no getter.
        /// </summary>
        public string Hint1Text { set => _componentsTextBoxC_TextBoxSingleLine_01_40AB8CFF.Text = value; }

        public string Hint2Text { set => _componentsTextBoxC_TextBoxSingleLine_01_E601EB7C.Text = value; }

        public string Hint3Text { set => _componentsTextBoxC_TextBoxSingleLine_01_899F2CB7.Text = value; }
    }
}
