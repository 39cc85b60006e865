/*
 * Places the guidance UI view on the default layer as an overlap layout without a default
 * background, and exposes two write-only hint texts that assign directly into its text boxes.
 */
using Tizen.TV.Prism.Five;
using Tizen.TV.FLUX.Component;
using Tizen.NUI;

namespace PanelKeyApp.TizenTV.Views
{
    using Tizen.NUI.BaseComponents;

    public class GuidanceForPanelButtonsUIEx : GuidanceForPanelButtonsUI
    {
        public GuidanceForPanelButtonsUIEx() : base(Window.Instance.GetDefaultLayer(), LayoutTypes.FluxOverlapLayout, enableDefaultBackground: false)
        {
        }

        /// <summary>
        /// Empty override, so no extra setup happens.
        /// </summary>
        protected override void InitializeAppLogic()
        {
        }

        public string Hint1Text { set => _componentsTextBoxC_TextBoxSingleLine_01_D1975174.Text = value; }

        public string Hint2Text { set => _componentsTextBoxC_TextBoxSingleLine_01_929DA32F.Text = value; }
    }
}
