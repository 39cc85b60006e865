/*
 * Builds the spoken text for a focused sidebar tile. It returns null when TTS is disabled, when
 * the device is not fully powered on, or while a move is in progress. Otherwise it joins an
 * optional menu prefix and item count, then the tile's title and subtitle, each followed by a
 * space.
 */
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.ViewPlugin.Page;
using Tizen.Tv.App.CoBA.Edenview.ResourceGUI;
using PowerState = Tizen.TV.Service.CoBA.Common.FSPowerManager.State;

namespace Tizen.Tv.App.CoBA.Edenview.NUI
{
    static class MakeTTS
    {
        public static string MakeTtsString(TileViewModel tile, TtsPlayer.Mode mode, int groupCount = 0)
        {
            FSPowerManager pm = new FSPowerManager();
            if (!TtsPlayer.FlagEnable() ||
                (uint)pm.PowerState() != (uint)PowerState.ON)
                return null;
            else if (CurrentState.MovingState == true)
                return null;

            string ttsString = "";

            // if first item of page, "Select Menu" should be announced for initial TTS play.
            if (mode == TtsPlayer.Mode.LIST_FIRST)
            {
                ttsString += ResourceTts.Text(ResourceTts.TextType.TXT_MENU) + ", ";

                // SPP6.1_MEDIA_CP_COMMON_REQ-368 add group count
                if (groupCount > 0)
                {
                    ttsString += ResourceTts.Text(ResourceTts.TextType.TXT_NUMBER_OF_ITEM) + " ";
                    // The number-of-items text is used as a format string. The whole accumulated
                    // string, menu prefix included, is passed to string.Format, so with groupCount
                    // 5 a {0} placeholder becomes "5". A count of zero skips this step.
                    ttsString = string.Format(ttsString, groupCount.ToString());
                }
            }

            // Title
            ttsString += tile?.CurrentElement?.Title + " ";

            // Subtitle
            ttsString += tile?.CurrentElement?.Subtitle + " ";

            FSLogger.Debug("make tts : " + ttsString);

            // A null tile, element, title or subtitle adds only its trailing space, so the result
            // is never null once this point is reached.
            return ttsString;
        }
    }
}
