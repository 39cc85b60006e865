/*
 * Decides whether Picture Size is enabled for the current context and, when it is not, shows the
 * standard disabled message. GetEnableKey picks the enable-checker key from which media player app
 * is in the foreground, checked in a fixed order, and ShowDisableInfomation looks that key up. The
 * foreground helpers each query CommonApp and log their result.
 */
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;

namespace Tizen.Tv.App.CoBA.Components.Setting
{
    public sealed class PictureSizeCommon
    {
        private static readonly string PHOTO_PLAYER = "org.tizen.photo-player-tv";
        private static readonly string MYCONTENTS_PHOTO_PLAYER = "org.tizen.mycontent-photo-player-tv";

        /// <summary>
        /// Returns true only when it showed the message; a failed lookup or an enabled menu both
        /// return false, so callers go ahead in those cases.
        /// </summary>
        static public bool ShowDisableInfomation()
        {
            bool enable;
            if (!Singleton<CompSettingEnableChecker>.GetInstance().FlagMenuEnable(GetEnableKey(), out enable))
            {
                FSLogger.ErrorC("CompSettingEnableChecker.FlagMenuEnable return false");
                return false;
            }
            if (enable)
                return false;

            CompSettingCommon.ShowDisableMessage();
            return true;
        }

        static public bool IsMMPlayerForeground()
        {
            // The non-short-circuit | runs and logs both checks even when the first is true.
            return IsVPFG() | IsMyContentsVPFG();
        }

        static public bool IsVPFG()
        {
            bool isVPFG;

            isVPFG = CommonApp.IsForeground("org.tizen.video-player-tv");
            FSLogger.DebugC("isVPFG: %s1", isVPFG ? "T" : "F");
            return isVPFG;
        }

        static public bool IsMyContentsVPFG()
        {
            bool isMyContentsVPFG;

            isMyContentsVPFG = CommonApp.IsForeground("org.tizen.mycontent-video-player-tv");
            FSLogger.DebugC("isMyContentsVPFG: %s1", isMyContentsVPFG ? "T" : "F");
            return isMyContentsVPFG;
        }

        static public bool IsPPFG()
        {
            bool isPPFG;

            isPPFG = CommonApp.IsForeground(PHOTO_PLAYER);
            FSLogger.DebugC("IsPPFG: %s1", isPPFG ? "T" : "F");
            return isPPFG;
        }

        static public bool IsMyContentsPPFG()
        {
            bool isMyContentsPPFG;

            isMyContentsPPFG = CommonApp.IsForeground(MYCONTENTS_PHOTO_PLAYER);
            FSLogger.DebugC("isMyContentsPPFG: %s1", isMyContentsPPFG ? "T" : "F");
            return isMyContentsPPFG;
        }

        static public string GetEnableKey()
        {
            // Order sets priority: if both video players report foreground, the video key wins.
            // With no player in front the generic menu key is used.
            if (IsVPFG())
            {
                return CompSettingEnableChecker.PICTURE_SIZE_VIDEO;
            }
            if (IsMyContentsVPFG())
            {
                return CompSettingEnableChecker.PICTURE_SIZE_MYCONTENTS_VIDEO;
            }
            if (IsPPFG())
            {
                return CompSettingEnableChecker.PICTURE_SIZE_PHOTO;
            }
            if (IsMyContentsPPFG())
            {
                return CompSettingEnableChecker.PICTURE_SIZE_MYCONTENTS_PHOTO;
            }

            return CompSettingEnableChecker.PICTURE_SIZE_MENU_ID;
        }
    }
}
