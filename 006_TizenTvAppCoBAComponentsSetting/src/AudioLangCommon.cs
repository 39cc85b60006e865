/*
 * Decides whether the audio-language menu is unavailable and, if so, shows the shared disabled
 * message. It reads the DVB and ISDB audio-language enable flags from the CompSettingEnableChecker
 * singleton.
 */
namespace Tizen.Tv.App.CoBA.Components.Setting
{
    using static Tizen.TV.Service.CoBA.Common.FSConfigAdapter;
    using Tizen.TV.Service.CoBA.Common;
    using Tizen.TV.Service.CoBA.Core;
    using static Tizen.TV.Service.CoBA.Common.FSLogger;

    public sealed class AudioLangCommon
    {
        public static bool ShowDisableInfomation(bool flagDim)
        {
            bool flagDvbEnable = false;
            if (false == Singleton<CompSettingEnableChecker>.GetInstance()
                .FlagMenuEnable(CompSettingEnableChecker.AUDIO_LANGUAGE_DVB_MENU_ID, out flagDvbEnable))
            {
                FSLogger.ErrorC("CompSettingEnableChecker.FlagMenuEnable return false");
                return false;
            }

            bool flagIsdbEnable = false;
            if (false == Singleton<CompSettingEnableChecker>.GetInstance()
                .FlagMenuEnable(CompSettingEnableChecker.AUDIO_LANGUAGE_ISDB_MENU_ID, out flagIsdbEnable))
            {
                FSLogger.ErrorC("CompSettingEnableChecker.FlagMenuEnable return false");
                return false;
            }

            // Returns true, after showing the message, when either menu is disabled or flagDim is
            // set; e.g. DVB enabled and ISDB disabled gives the message and true. A failed flag
            // query returns false with no message.
            if (flagDvbEnable && flagIsdbEnable && !flagDim)
            {
                return false;
            }
            else
            {
                CompSettingCommon.ShowDisableMessage();
                return true;
            }
        }
    }
}
