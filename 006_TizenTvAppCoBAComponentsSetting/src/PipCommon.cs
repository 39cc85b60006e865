/*
 * Checks whether the PIP menu is enabled and, if not, shows a one-button popup built from
 * ResourcePip texts. It returns true only when the popup was shown, which
 * CompSettingPip.OnSelected uses to skip toggling.
 */
using System.Collections.Generic;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;

namespace Tizen.Tv.App.CoBA.Components.Setting
{
    public sealed class PipCommon
    {
        static public bool ShowDisableInfomation()
        {
            bool enable;
            // A failed lookup is logged and treated like enabled, so the caller goes ahead.
            if (!Singleton<CompSettingEnableChecker>.GetInstance().FlagMenuEnable(CompSettingEnableChecker.PIP_MENU_ID, out enable))
            {
                FSLogger.ErrorC("CompSettingEnableChecker.FlagMenuEnable return false");
                return false;
            }
            if (enable)
                return false;

            // The single button carries a null handler.
            List<MessageBox.Button> buttons = new List<MessageBox.Button> {
                new MessageBox.Button(
                    ResourcePip.Text(ResourcePip.TextType.POPUP_BUTTON), null)
            };
            string title = ResourcePip.Text(ResourcePip.TextType.POPUP_DESCRIPTION);
            string subTitle = ResourcePip.Text(ResourcePip.TextType.POPUP_INFORMATION);
            MessageBox pop = new MessageBox(title, subTitle, buttons, 0, DimType.SIMPLE);
            pop.Show();
            return true;
        }
    }
}
