/*
 * Supplies the spoken text and hint for the one-way panel key guide, and moves to the one-way menu
 * page on command.
 */
using PanelKeyApp.Core.Infrastructures;
using PanelKeyAppTextResource;

namespace PanelKeyApp.Core.ViewModels
{
    public class OneWayGuidanceViewModel
    {
        private ILogger _logger;
        private INavigation _navi;

        public string TTSText
        {
            get
            {
                // Joins the guide title and the menu access sentence with a period and a space.
                return Resources.TV_SID_PANELKEY_CBOCT_PANEL_BUTTON_GUIDE + ". " + Resources.TV_SID_PRESS_CONTROLLER_ACESS_CONTROL_MENU;
            }
        }

        public string HintText
        {
            get
            {
                return Resources.TV_SID_PRESS_COLON_CONTROL_MENU;
            }
        }

        public OneWayGuidanceViewModel(ILogger logger, INavigation navi)
        {
            _logger = logger;
            _navi = navi;
        }

        /// <summary>
        /// Takes no item, so every call navigates to the same page.
        /// </summary>
        public void OnCommand()
        {
            _navi.SwitchTo("OneWayMenuContentPage");
        }
    }
}
