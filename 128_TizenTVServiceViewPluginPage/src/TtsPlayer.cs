using Tizen.NUI;
using Tizen.TV.Service.CoBA.Common;

namespace Tizen.TV.Service.ViewPlugin.Page
{
    /// <summary>
    /// TtsPlayer to manage Tts Mode
    /// </summary>
    public class TtsPlayer
    {
        /// <summary>
        /// setting Mode
        /// Instead of changing to the count of mode, order
        /// </summary>
        public enum Mode
        {
            /// <summary>
            /// Return it when the previous tts does not match the current situation (this mode is not available as a current setting value).
            /// </summary>
            FirstPlay = 0,
            /// <summary>
            /// Need to press an OK button to read description of content 
            /// </summary>
            ContentInfo = 1,
            /// <summary>
            /// With index
            /// </summary>
            ContentInfoWithIndex = 2,
            /// <summary>
            /// Not need OK button to read description of sidebar focused
            /// </summary>
            SideBar = 3,
            /// <summary>
            /// With index 
            /// </summary>
            SideBarWithIndex = 4,
            /// <summary>
            /// Not need OK button to read description of launcher focused
            /// </summary>
            Launcher = 5,
            /// <summary>
            /// With Index
            /// </summary>
            LauncherWithIndex = 6,
            /// <summary>
            /// When select the top banner and focus move
            /// </summary>
            TopBanner = 7,
            /// <summary>
            /// AccessibilityText from Tile
            /// </summary>
            Description = 8,
            /// <summary>
            /// show/notify-text
            /// </summary>
            Bottom = 9,
            /// <summary>
            /// Move mode by 'Add to home'
            /// </summary>
            MoveModeByAddToHome = 10,
            /// <summary>
            /// Move mode by editing option
            /// </summary>
            MoveModeByEditOption = 11,
            /// <summary>
            /// Play recent
            /// </summary>
            Recent = 12,
            /// <summary>
            /// Need to press an OK button to read description of content
            /// </summary>
            ContentInfoOnlyTitle = 13,
            /// <summary>
            /// Need to press an OK button to read description of content. With index
            /// </summary>
            ContentInfoOnlyTitleWithIndex = 14,
            // Names the Edenview presentation (072 with 011's src/CoBA) uses.
            LIST_FIRST,
            MOVE,
            // Names the ViewPlugin page (140) uses.
            Ambient, BasicItem, BasicItemAppName, Detail, ENTER, GoalAssist, Info, Item, Membership, NORMAL, OnlyOrderChange,
            OnlyPageIndicator, TTS_MODE_ICON, TTS_MODE_ICON_NO_TITLE, TTS_MODE_MULTIPLE_BUTTON, TTS_MODE_ONE_ICON_ONE_TITLE,
            TTS_MODE_ORDER_LIST_CONTENT_SELECTED, TTS_MODE_ORDER_LIST_ITEM, TTS_MODE_SETUP_ITEM, TTS_MODE_STANDARD,
            TTS_MODE_STANDARD_NO_ORDER, TTS_MODE_VIDEO, Test2, Test4, VIEW_INFO, VIEW_INFO_WITH_POSITION,
        }

        /// <summary>
        /// Content position of item
        /// </summary>
        public enum ContentPosition
        {
            /// <summary>
            /// Front
            /// </summary>
            Front = 0,
            /// <summary>
            /// Back
            /// </summary>
            Back = 1,
            /// <summary>
            /// Total
            /// </summary>
            Total = 2,
            // Name the ViewPlugin Home tiles (139) use: a menu item is read as a whole.
            POSITION_MENU_ITEM = Total,
            // Names the Edenview presentation (072 with 011's src/CoBA) uses.
            AfterX,
            NOW,
            // Names the ViewPlugin page (140) uses.
            Transition,
        }

        // Prevent tts from playing twice
        private static Timer ttsTimer = null;
        // Text for playing tts
        private static string ttsString = null;
        // The position in the focused content.
        private static ContentPosition contentPosition = ContentPosition.Total;

        /// <summary>
        /// TTS play function
        /// </summary>
        /// <param name="tts">tts string</param>
        /// <param name="position">focused item position</param>
        public static void Play(string tts, ContentPosition position = ContentPosition.Total)
        {
            // The 9999999L values fill argument slots that this message leaves unused, so tts
            // lands in the string slot.
            FSLogger.InfoC("try to play %s1", 9999999L, 9999999L, 9999999L, 9999999L, 9999999L, tts);
            // Nothing is queued while speech is disabled, and a request that is already pending is
            // not cancelled.
            if (!CurrentState.TtsEnabled)
            {
                // csfs is not top level view
                FSLogger.DebugC("csfs isn't focused, no need play tts");
            }
            else if (!FlagEnable())
            {
                // if settings-ttsOn = false, do nothing
                FSLogger.DebugC("ttsOn is false do nothing");
            }
            else
            {
                if (ttsTimer != null)
                {
                    // Restarting the timer drops the earlier pending request, so quick focus moves
                    // speak only the last text.
                    ttsTimer.Stop();
                }
                // The handler reads these static fields when it fires, so the newest text and
                // position win.
                ttsString = tts;
                contentPosition = position;

                if (ttsTimer == null)
                {
                    // A single shared 300 ms timer; for example, three calls 100 ms apart speak
                    // once, 300 ms after the last call.
                    ttsTimer = new Timer(300);
                    ttsTimer.Tick += (source, args) =>
                    {
                        // Play tts
                        TtsWrapper.GetInstance().Play(ttsString, contentPosition);
                        // Returning false stops the timer after one tick, so each Start gives at
                        // most one playback.
                        return false;
                    };
                }
                ttsTimer.Start();
            }
        }

        /// <summary>
        /// Current Tts Enable state 
        /// </summary>
        public static bool FlagEnable()
        {
            // Reports the setting kept by TtsWrapper; Play checks it on every call and skips
            // speech when it is false.
            return TtsWrapper.GetInstance().FlagEnable();
        }
    }
}
