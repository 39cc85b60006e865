/*
 * Reports whether the audio format menu is enabled, using the shared CompSettingEnableChecker
 * singleton, and shows the common disable message when it is not.
 */
using Setting = Tizen.Tv.App.CoBA.Components.Setting;
using Common = Tizen.TV.Service.CoBA.Common;

namespace Tizen.Tv.App.CoBA.Components.Setting
{
    public sealed class AudioFormatCommon
    {
        public static bool FlagAudioFormatEnable()
        {
            // A lookup that returns false counts as disabled, the same as one that reports a false
            // value.
            if (Common.Singleton<CompSettingEnableChecker>.GetInstance().
                FlagMenuEnable(CompSettingEnableChecker.AUDIO_FORMAT, out var val))
            {
                if (val == true)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Returns true only after showing the message, so callers can stop.
        /// </summary>
        public static bool ShowDisableInfomation()
        {
            if (FlagAudioFormatEnable() == true)
            {
                return false;
            }

            CompSettingCommon.ShowDisableMessage();

            return true;
        }

    }

}
