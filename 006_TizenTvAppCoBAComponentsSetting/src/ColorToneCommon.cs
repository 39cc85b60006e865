/*
 * Shows the disabled-menu message for color tone only when the enable checker reports that menu as
 * disabled, and returns whether the message was shown.
 */
using static Tizen.TV.Service.CoBA.Common.FSLogger;

using Tizen.TV.Service.CoBA.Common;

namespace Tizen.Tv.App.CoBA.Components.Setting
{
    public sealed class ColorToneCommon
    {
        public static bool ShowDisableInfomation()
        {
            bool enable;
            // If the checker cannot give an answer, no message is shown and false is returned, the
            // same as when the menu is enabled.
            if (false == Singleton<CompSettingEnableChecker>.GetInstance().FlagMenuEnable(CompSettingEnableChecker.COLOR_TONE, out enable))
            {
                ErrorC("CompSettingEnableChecker.FlagMenuEnable return false");
                return false;
            }

            if (enable)
            {
                return false;
            }

            CompSettingCommon.ShowDisableMessage();
            return true;
        }
    }
}
