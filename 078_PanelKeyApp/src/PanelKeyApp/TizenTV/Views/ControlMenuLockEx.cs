/*
 * Places ControlMenuLock on the default layer and adds two write-only setters for its single-line
 * and multi-line hint boxes. InitializeAppLogic adds nothing.
 */
using Tizen.NUI;
using PanelKeyApp.Core.Infrastructures;
using PanelKeyApp.TizenTV.Utils;
using Tizen.TV.FLUX.Component;
using Tizen.TV.Prism.One;


namespace PanelKeyApp.TizenTV.Views
{
    public class ControlMenuLockEx : ControlMenuLock
    {
        public string Hint1Text { set => _componentC_TextBoxSingleLine_01_DDA9FDE5.Text = value; }
        public string Hint2Text { set => _componentC_TextBoxMultiLine_01_2D86AF3B.Text = value; }

        public ControlMenuLockEx() : base(Window.Instance.GetDefaultLayer(), LayoutTypes.Manual, false)
        {
        }

        protected override void InitializeAppLogic()
        {
            // Initializes person action handler here...
        }
    }
}
