/*
 * Checks whether the auto motion menu is enabled and, when it is not, shows the shared disabled
 * message.
 */
using Tizen.TV.Service.CoBA.Common;

namespace Tizen.Tv.App.CoBA.Components.Setting
{
    public sealed class AutoMotionCommon
    {
        /// <summary>
        /// Returns true only when the disabled notice was shown.
        /// </summary>
        public static bool ShowDisableInfomation()
        {
            bool enable;
            // If the check itself fails, the error is logged and false is returned, the same
            // result as when the menu is enabled.
            if (false == Singleton<CompSettingEnableChecker>.GetInstance().FlagMenuEnable(CompSettingEnableChecker.AUTO_MOTION, out enable))
            {
                FSLogger.ErrorC("CompSettingEnableChecker.FlagMenuEnable return false");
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
