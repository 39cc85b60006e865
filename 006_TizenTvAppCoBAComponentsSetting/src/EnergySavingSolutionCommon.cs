using Tizen.TV.Service.CoBA.Common;

namespace Tizen.Tv.App.CoBA.Components.Setting
{
    /// <summary>
    /// Class that provides setting-related common functions.
    /// </summary>
    public sealed class EnergySavingSolutionCommon
    {
        /// <summary>
        /// Returns if Energy Saving Solution is disable.
        /// </summary>
        public static bool ShowDisableInfomation()
        {
            // A failed lookup counts as enabled so the caller goes on with the toggle.
            if (!Singleton<CompSettingEnableChecker>.GetInstance().FlagMenuEnable(CompSettingEnableChecker.ENERGY_SAVING_SOLUTION, out bool enable))
            {
                FSLogger.ErrorC("CompSettingEnableChecker.FlagMenuEnable return false");
                return false;
            }
            else if (enable)
            {
                return false;
            }

            // Returns true only after the message is shown, telling the caller to stop.
            CompSettingCommon.ShowDisableMessage();
            return true;
        }
    }
}
