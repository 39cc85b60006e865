/*
 * Builds the text-to-speech announcement for a focused tile by joining pieces that each begin with
 * a comma separator. The pieces come in this order: app title on first focus, total and group
 * counts, content details or titles, tooltip, element status, position order, button label and a
 * menu hint. MakeTtsString calls private helpers in that order, and each helper returns an empty
 * string when its piece does not apply. Which pieces appear depends on the TtsPlayer mode and the
 * shared CurrentState flags. An exception anywhere in the build yields null after diagnostic
 * logging.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using Tizen.Applications;
using Tizen.Tv.App.CoBA.Edenview.ResourceGUI;
using Tizen.TV.Service.CoBA.Common;

namespace Tizen.TV.Service.ViewPlugin.Page
{
    internal static class MakeTTS
    {
        /// <summary>
        /// Returns null when nothing should be spoken, so callers must handle null. Without
        /// itemPosition, no counts, group text or order are added.
        /// </summary>
        public static string MakeTtsString(TileViewModel tile, TtsPlayer.Mode mode, TTSItemPosition itemPosition = null, string groupTitle = null, string groupSubtitle = null, bool isPartialUI = false)
        {
            try
            {
                FSPowerManager pm = new FSPowerManager();
                // Speaks only when the TTS flag is on and the power state is ON, except that a
                // first focus is still spoken when the power state is not ON.
                if (!TtsPlayer.FlagEnable() || (FSPowerManager.State.ON != pm.PowerState() && !CurrentState.FirstFocus))
                {
                    return null;
                }

                if (CurrentState.MovingState)
                {
                    return null;
                }

                string tts = "";

                tts += GetTextFirstPlay(mode, isPartialUI);
                if (itemPosition != null)                {
                    // The group count passed below is itemCountInGroup for grouped positions and
                    // totalCount otherwise. For ungrouped positions the two are equal anyway,
                    // because the TTSItemPosition constructor copies totalCount.
                    tts += GetTextTotalItemCount(mode, itemPosition);

                    // Group Title, Subtitle, Count
                    tts += GetTextGroupTitle(mode, groupTitle, groupSubtitle, itemPosition.isGroup ? itemPosition.itemCountInGroup : itemPosition.totalCount);
                }

                tts += GetTextContentOrSubtitle(mode, tile);
                tts += GetTextExtension(tile);
                tts += GetTextStatus(mode, tile);

                if (itemPosition != null)                {
                    tts += GetTextOrder(mode, itemPosition.itemIndex, itemPosition.isGroup ? itemPosition.itemCountInGroup : itemPosition.totalCount);
                }

                tts += GetTextButton(tile);

                // The extended-menu hint is added for tiles with menu items in every mode except
                // Ambient and Detail.
                if (tile?.HasMenuItem() == true && mode != TtsPlayer.Mode.Ambient && mode != TtsPlayer.Mode.Detail)
                    tts += ", " + ResourceTts.Text(ResourceTts.TextType.TTS_NORM_MSG_V2_OPEN_EXTENDED_MENU);

                // Embedded NUL characters are removed from the assembled text before it is logged
                // and returned.
                tts = tts.Replace("\0", string.Empty);                FSLogger.DebugC("make tts : %s1", 9999999, 9999999, 9999999, 9999999, 9999999, tts);
                return tts;
            }
            catch (Exception e)
            {
                // On failure, logs whether a resource DLL in another package's shared folder
                // exists and its size (0 when missing), then logs the exception and returns null,
                // as in the disabled case.
                string path = PackageManagerAgent.GetInstance().Path("com.quavilor.tv.csfs") + "/shared/res/ResourceCSFS.dll";
                long size = 0;
                if (File.Exists(path))
                {
                    FileInfo fi = new FileInfo(path);
                    size = fi.Length;
                }

                FSLogger.ErrorC("ResourceCSFS is existed? %s1, size: %d1, path: %s2", size, 9999999, 9999999, 9999999, 9999999, (File.Exists(path) ? "T" : "F"), path);

                FSLogger.Exception(e);
                return null;
            }
        }

        private static string GetTextFirstPlay(TtsPlayer.Mode mode, bool isPartialUI = false)
        {
            string tts = "";
            // The app title leads only on first focus and not for partial UI. It is the only piece
            // without a leading separator, so in every other case the result starts with ", ".
            if (CurrentState.FirstFocus && !isPartialUI)
            {
                tts += CurrentState.APP_TITLE;
            }
            return tts;
        }

        private static string GetTextTotalItemCount(TtsPlayer.Mode mode, TTSItemPosition item)
        {
            string tts = "";
            // The total is considered only for the first item of the first group in a grouped
            // list, and only when the total differs from the group's count. For example, total 30
            // with 10 in the group passes, while total 10 with 10 in the group returns empty.
            if (!(item.isGroup && item.totalCount >= 1 && item.groupIndex == 0 && item.itemIndex == 0)
                || item.totalCount == item.itemCountInGroup)
            {
                return tts;
            }
            // Equivalent to: first focus, or mode Detail, Item or BasicItemAppName.
            if (!(!CurrentState.FirstFocus && mode != TtsPlayer.Mode.Detail && mode != TtsPlayer.Mode.Item) || mode == TtsPlayer.Mode.BasicItemAppName)
            {
                tts += ", " + string.Format(ResourceTts.Text(ResourceTts.TextType.TTS_NORM_MSG_V2_NUMBER_OF_CONTENT), item.totalCount.ToString());
            }

            return tts;
        }

        private static string GetTextGroupTitle(TtsPlayer.Mode mode, string groupTitle, string groupSubtitle, int groupCount)
        {
            string tts = "";
            // Equivalent to: first focus, or mode Detail, Item, GoalAssist or BasicItemAppName. In
            // any other case no group text is returned.
            if (!(!CurrentState.FirstFocus && mode != TtsPlayer.Mode.Detail && mode != TtsPlayer.Mode.Item && mode != TtsPlayer.Mode.GoalAssist) || mode == TtsPlayer.Mode.BasicItemAppName)
            {
                if (!string.IsNullOrWhiteSpace(groupTitle))
                {
                    tts = ", " + groupTitle;
                }

                if (!string.IsNullOrWhiteSpace(groupSubtitle))
                {
                    tts += ", " + groupSubtitle;
                }

                // Membership, Test4 and GoalAssist get the title and subtitle without the count.
                if (mode != TtsPlayer.Mode.Membership && mode != TtsPlayer.Mode.Test4 && mode != TtsPlayer.Mode.GoalAssist)
                {
                    tts += ", " + ResourceTts.Text(ResourceTts.TextType.TTS_NORM_MSG_V2_NUMBER_OF_CONTENT) + " ";
                    // The whole accumulated string is used as the format, so groupCount fills the
                    // placeholder of the appended resource text. For example, 12 items puts 12
                    // into the count phrase after the title.
                    tts = string.Format(tts, groupCount.ToString());
                }
            }
            return tts;
        }

        private static string GetTextContentOrSubtitle(TtsPlayer.Mode mode, TileViewModel tile)
        {
            string tts = "";
            // For BasicItem and Item, the element's ContentDetail is converted and its non-blank
            // fields are appended in a fixed order. The order is: title, the app-count phrase
            // followed by each app name, price, season, rating, year and HDR.
            if (mode == TtsPlayer.Mode.BasicItem || mode == TtsPlayer.Mode.Item)
            {
                ContentDetail content = tile?.CurrentElement?.ContentDetail?.ToObject<ContentDetail>();
                if (content != null)
                {
                    if (!string.IsNullOrWhiteSpace(content.content_title))
                    {
                        tts += ", " + content.content_title;
                    }
                    if (content.app_name_list != null && content.app_name_list.Count > 0)
                    {
                        tts += ", " + ResourceTts.Text(ResourceTts.TextType.TTS_NORM_MSG_V2_NUMBER_OF_APPS);
                        content.app_name_list.ForEach(app => {
                            tts += ", " + app;
                        });
                    }
                    if (!string.IsNullOrWhiteSpace(content.price))
                    {
                        tts += ", " + content.price;
                    }
                    if (!string.IsNullOrWhiteSpace(content.season_info))
                    {
                        tts += ", " + content.season_info;
                    }
                    if (!string.IsNullOrWhiteSpace(content.parental_rating))
                    {
                        tts += ", " + content.parental_rating;
                    }
                    if (!string.IsNullOrWhiteSpace(content.year))
                    {
                        tts += ", " + content.year;
                    }
                    if (!string.IsNullOrWhiteSpace(content.hdr))
                    {
                        tts += ", " + content.hdr;
                    }                    FSLogger.DebugC("tts= %s1", 9999999, 9999999, 9999999, 9999999, 9999999, tts);
                }
            }

            // Test2 and BasicItemAppName read only the content title from the same data.
            if (mode == TtsPlayer.Mode.Test2 || mode == TtsPlayer.Mode.BasicItemAppName)
            {
                ContentDetail content = tile?.CurrentElement?.ContentDetail?.ToObject<ContentDetail>();
                if (content != null)
                {
                    if (!string.IsNullOrWhiteSpace(content.content_title))
                    {
                        tts += ", " + content.content_title;
                    }
                }
            }

            // Fallback used when the modes above produced nothing or the content data is missing
            // or blank. It reads the element title, then the subtitle (or marker text), then the
            // second subtitle.
            if (string.IsNullOrEmpty(tts))
            {
                if (!string.IsNullOrEmpty(tile?.CurrentElement?.Title))
                {
                    tts += ", " + tile.CurrentElement.Title;
                }
                tts += GetSubtitleText(tile);
                if (!string.IsNullOrEmpty(tile?.CurrentElement?.Subtitle2))
                {
                    tts += ", " + tile.CurrentElement.Subtitle2;
                }
            }
            return tts;
        }

        /// <summary>
        /// Parses with any number style under the invariant culture. Null, malformed or overflowing
        /// input is logged and gives 0, the same as a real zero.
        /// </summary>
        private static int StringToInt(string str)
        {            try
            {
                return int.Parse(str, NumberStyles.Any, CultureInfo.InvariantCulture);
            }
            catch (Exception)
            {                FSLogger.ErrorC("%s1 is not in the correct format", 9999999, 9999999, 9999999, 9999999, 9999999, str);
            }
            return 0;
        }

        private static string GetTextOrder(TtsPlayer.Mode mode, int itemIndexInGroup, int itemCountInGroup)
        {
            string tts = "";
            // No order is spoken for Membership, Info or GoalAssist, nor for a negative index.
            if (mode == TtsPlayer.Mode.Membership || mode == TtsPlayer.Mode.Info || mode == TtsPlayer.Mode.GoalAssist)
            {
                return tts;
            }
            if (itemIndexInGroup < 0)
            {
                return tts;
            }
            tts += ", " + ResourceTts.Text(ResourceTts.TextType.TTS_NORM_MSG_V2_POSITION_OF_CONTENT_ORDER);
            // The zero-based index is read one-based against the count passed in. For example,
            // index 2 with 10 items becomes 3 of 10.
            tts += " " + string.Format(ResourceTts.Text(ResourceTts.TextType.TTS_NORM_MSG_V2_POSITION_OF_CONTENT_IN_NUMBER), (itemIndexInGroup + 1).ToString(), itemCountInGroup.ToString());
            return tts;
        }

        private static string GetTextExtension(TileViewModel tile)
        {
            string tts = "";
            if (!string.IsNullOrEmpty(tile?.CurrentElement?.TooltipMsg))
            {
                tts += ", " + tile?.CurrentElement?.TooltipMsg;
            }
            return tts;
        }

        private static string GetTextStatus(TtsPlayer.Mode mode, TileViewModel tile)
        {
            string tts = "";
            if (mode == TtsPlayer.Mode.GoalAssist)
            {
                return tts;
            }

            // Item1 is the zero-based current element index and Item2 the element count. Status is
            // read only when there is more than one element; for example, (1, 4) becomes position
            // 2 of 4.
            if (tile?.CurrentElement?.IndexInAllElements != null)
            {
                int maxSize = tile.CurrentElement.IndexInAllElements.Item2;
                if (maxSize > 1)
                {
                    tts += ", " + ResourceTts.Text(ResourceTts.TextType.TTS_NORM_MSG_V2_CURRENT_STATUS);
                    tts += ", " + ResourceTts.Text(ResourceTts.TextType.TTS_NORM_MSG_V2_POSITION_OF_CONTENT_ORDER);
                    int currentSize = tile.CurrentElement.IndexInAllElements.Item1 + 1;
                    tts += " " + string.Format(ResourceTts.Text(ResourceTts.TextType.TTS_NORM_MSG_V2_POSITION_OF_CONTENT_IN_NUMBER), currentSize.ToString(), maxSize.ToString());
                }
            }
            return tts;
        }

        private static string GetTextButton(TileViewModel tile)
        {
            string tts = "";
            // UiExtension is converted to Extension on every call. A null btn_text adds nothing,
            // while an empty one still adds the button word.
            if (tile?.CurrentElement?.UiExtension != null)
            {
                var extension = tile.CurrentElement.UiExtension.ToObject<Extension>();
                if (extension?.btn_text != null)
                {
                    tts += ", " + extension?.btn_text + " " + ResourceTts.Text(ResourceTts.TextType.TTS_NORM_MSG_V2_BUTTON);
                }
            }
            return tts;
        }

        private static string GetSubtitleText(TileViewModel tile)
        {            string tts = "";
            if (!string.IsNullOrEmpty(tile?.CurrentElement?.Subtitle))
            {
                tts = ", " + tile.CurrentElement.Subtitle;
            }
            if (tile?.CurrentElement?.UiExtension != null)
            {
                var extension = tile.CurrentElement.UiExtension.ToObject<Extension>();
                // When support_marker is true, subtitle_tts replaces the plain subtitle rather
                // than being appended, even when subtitle_tts is null.
                if (extension?.support_marker == true)
                {
                    tts = ", " + extension?.subtitle_tts;
                }
            }
            return tts;
        }
    }

    /// <summary>
    /// Target of ToObject for an element's UiExtension data, read by GetTextButton and
    /// GetSubtitleText.
    /// </summary>
    internal class Extension
    {
        public string btn_text { get; set; }
        public bool support_marker { get; set; }
        public string subtitle_tts { get; set; }
    }
}
