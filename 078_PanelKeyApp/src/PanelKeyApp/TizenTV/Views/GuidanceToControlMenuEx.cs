/*
 * Places the control-menu guidance on the default layer as an overlap layout without a default
 * background, with a single write-only hint text.
 */
using Tizen.TV.Prism.One;
using Tizen.TV.FLUX.Component;
using Tizen.NUI;

namespace PanelKeyApp.TizenTV.Views
{
    using Tizen.NUI.BaseComponents;

    public class GuidanceToControlMenuEx : GuidanceToControlMenu
    {
        public GuidanceToControlMenuEx() : base(Window.Instance.GetDefaultLayer(), LayoutTypes.FluxOverlapLayout, enableDefaultBackground: false)
        {
        }

        /// <summary>
        /// Empty, so all setup is left to the base.
        /// </summary>
        protected override void InitializeAppLogic()
        {
        }

        public string HintText { set => _componentC_TextBoxSingleLine_01_9EEE7EB4.Text = value; }
    }
}
