/*
 * Same wrapper pattern over the PC variant of the source guidance view, but with only two
 * write-only hints, numbered 2 and 3.
 */
using Tizen.TV.Prism.Five;
using Tizen.TV.FLUX.Component;
using Tizen.NUI;

namespace PanelKeyApp.TizenTV.Views
{
    using Tizen.NUI.BaseComponents;

    public class GuidanceForPanelButtonsSourcePCEx : GuidanceForPanelButtonsSourcePC
    {
        public GuidanceForPanelButtonsSourcePCEx() : base(Window.Instance.GetDefaultLayer(), LayoutTypes.FluxOverlapLayout, enableDefaultBackground: false)
        {
        }

        protected override void InitializeAppLogic()
        {
        }

        /// <summary>
        /// Each setter writes straight into one text box of the base view.
        /// </summary>
        public string Hint2Text { set => _componentsTextBoxC_TextBoxSingleLine_01_28B31BAB.Text = value; }

        public string Hint3Text { set => _componentsTextBoxC_TextBoxSingleLine_01_3654D26E.Text = value; }
    }
}
