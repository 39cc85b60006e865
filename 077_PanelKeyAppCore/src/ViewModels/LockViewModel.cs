/*
 * Supplies the two hint texts for the locked panel key screen and picks the first one by whether
 * the panel is five-way.
 */
using PanelKeyApp.Core.Infrastructures;
using PanelKeyAppTextResource;

namespace PanelKeyApp.Core.ViewModels
{
    public class LockViewModel
    {
        private bool _isFiveWay;

        public string Hint1Text
        {
            get
            {
                // Five-way panels get the BLOCKED text and all others get the LOCKED text.
                if (_isFiveWay)
                {
                    return Resources.TV_SID_PANELKEY_CBOCT_PANEL_BUTTONS_BLOCKED;
                }
                else
                {
                    return Resources.TV_SID_PANELKEY_CBOCT_PANEL_BUTTON_LOCKED;
                }
            }
        }

        public string Hint2Text
        {
            get
            {
                // The one-way panel key path text is formatted into the unlock instructions
                // template.
                return string.Format(Resources.TV_SID_PANELKEY_CBOCT_TO_UNLOCK_GO_TO_SELELCT_OFF, Resources.TV_SID_ONEWAY_ONEWAYPANELKEY_PATH);
            }
        }

        public LockViewModel(bool isFiveWay)
        {
            _isFiveWay = isFiveWay;
        }
    }
}
