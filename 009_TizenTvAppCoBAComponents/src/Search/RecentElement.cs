/*
 * Renders one recent search entry. Update looks up the SearchData for its instance id, copies
 * type, title, name and poster into a PreviewData, adds an adult flag, and asks ResourceSearch for
 * the recent-item UI JSON. On ATSC systems that are not KOR, the adult flag compares the entry's
 * original rating string against the ratings blocked by the program-lock vconf keys. Elsewhere it
 * parses a numeric rating and compares it against either the channel-lock setting (KOR) or the DVB
 * rating-lock level. Each element also carries clear-all and remove menu items, which are hidden
 * when FSSystemProperty.IsTheWall is set.
 */
using Newtonsoft.Json.Linq;
using ResourceSearch;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core;
using Tizen.TV.System;
using static ResourceSearch.ResourceSearch;

namespace Tizen.Tv.App.CoBA.Components.Search
{
    internal sealed class RecentElement : Element
    {
        /// <summary>
        /// This offset is added to the DVB rating-lock level to form the threshold in GetAdultFlag.
        /// </summary>
        private static readonly int VCONF_MAGIC_NUM = 3;
        /// <summary>
        /// Sentinel value meaning no lock. It disables the DVB comparison and is the starting value
        /// before the movie-rating key is read.
        /// </summary>
        private static readonly int NO_LOCK = 255;
        private FSDownloadManager downLoadManager = new FSDownloadManager();

        private string instanceId = null;

        public RecentElement(Component parent, string id) : base(parent)
        {
            // Stored for Update, which re-reads the data through SearchManager on every call
            // instead of caching it.
            this.instanceId = id;
            Menu = new List<MenuItem>();
            Menu.Add(new ClearAllMenuItem(parent));
            Menu.Add(new RemoveMenuItem(instanceId, parent));

            // The menu items are still created but marked invisible, so Menu keeps both entries in
            // the same order.
            if (FSSystemProperty.IsTheWall)
            {
                foreach (MenuItem menuItem in this.Menu)
                {
                    menuItem.Visible = false;
                }
            }
        }

        public override void Update()
        {
            this.UIJson = this.UIData(instanceId);
        }

        private string UIData(string instanceId)
        {
            FSLogger.DebugC("Search Instance ID: %s1", s1: instanceId);
            SearchData data = SearchManager.GetInstance().SearchDataById(instanceId);
            // A missing entry makes Update set UIJson to null rather than throw.
            if (data == null)
            {
                FSLogger.DebugC("data is NULL");
                return null;
            }

            PreviewData previewData = new PreviewData();
            previewData.type = data.type;
            previewData.title = data.title;
            previewData.name = data.name;
            previewData.adultFlag = this.GetAdultFlag(data);
            previewData.poster = data.poster;

            FSLogger.DebugC("type: %s1", s1: previewData.type);
            FSLogger.DebugC("title: %s1", s1: previewData.title);
            FSLogger.DebugC("name: %s1", s1: previewData.name);
            FSLogger.DebugC("adultFlag: %s1", s1: previewData.adultFlag ? "T" : "F");
            FSLogger.DebugC("contentRating: %s1", s1: data.contentRating);
            FSLogger.DebugC("poster: %s1", s1: data.poster);

            return ResourceSearch.ResourceSearch.Data(UIType.UIRecent, previewData);
        }

        private bool GetAdultFlag(SearchData data)
        {
            // 1. contentRating == null 인 경우
            // (1) PID의 경우, application open할 때 모든 프로그램에 대해 rating정보 제공(없는 경우도 있음)
            // (2) VOD의 경우, subscribed asset에 한해서 rating값 있음
            // 2. contentRating < 0 인 경우
            // (1) adult flag 판단 안하고 "false;" 리턴  (Rating 각국 판단 기준 틀림)

            if (TVSystemInfo.IsATSC && !TVSystemInfo.IsKOR)
            {
                // US

                Vconf.GetBool(ProgramLockKey.PROGRAMLOCK, out bool programLock);
                FSLogger.DebugC("programLock: %s1", s1: programLock ? "T" : "F");
                // A null original rating is never treated as adult, even with the program lock on.
                // An empty rating under lock is treated as adult.
                if (data.orgContentRating == null)
                {
                    return false;
                }

                if (programLock)
                {
                    if (String.IsNullOrEmpty(data.orgContentRating))
                    {
                        // orgContentRating은 null이 될수 없다.
                        return true;
                    }

                    List<string> currentRating = GetCurrentUSRestrictedRatingsList();
                    // The rating is reduced to letters and digits and upper-cased to match the
                    // list labels. For example, "TV-14" becomes "TV14" and "pg-13" becomes "PG13".
                    // With the program lock off, this branch is skipped and the result is false.
                    if (currentRating.Contains(RemoveSpecialCharacters(data.orgContentRating).ToUpper(CultureInfo.InvariantCulture)))
                    {
                        return true;
                    }
                }
                return false;
            }
            else
            {
                // OTHERS

                if (String.IsNullOrEmpty(data.contentRating))
                {
                    return false;
                }
                // int.Parse throws on text that is not a number, and this method does not catch
                // that exception.
                int convertedRating = int.Parse(data.contentRating, NumberStyles.Any, CultureInfo.InvariantCulture);
                if (convertedRating < 0)
                {
                    // AD전용 컨텐츠의 경우 -299, -399 조회됨
                    return false;
                }
                if (TVSystemInfo.IsKOR)
                {
                    // In KOR, any non-negative rating is flagged adult whenever channel lock is
                    // on, regardless of the rating's value.
                    FSConfigAdapter.GetInstance().GetConfigBool(FSConfigAdapter.BoolKey.ChannelLock, out bool isChannelLockEnabled);
                    FSLogger.DebugC("channelLock: %s1", s1: isChannelLockEnabled ? "T" : "F");

                    if (isChannelLockEnabled)
                    {
                        return true;
                    }
                }
                else
                {
                    FSConfigAdapter.GetInstance().GetConfigInt(FSConfigAdapter.IntKey.RatingLockDvb, out int ratingLockDvb);
                    FSLogger.DebugC("ratingLockDvb: %d1", d1: ratingLockDvb);

                    // convertedRating조건 1) -299, -399, PID및 mmp의 경우 null 및 범위 밖의 값이 리턴됨.
                    // convertedRating조건 2) ratingLockDvb + 3 이상의 값일 때 Adult flag true 지줄한다
                    int convertedRatingLockDvb = ratingLockDvb + VCONF_MAGIC_NUM;
                    // For example, a ratingLockDvb of 12 gives a threshold of 15, so a rating of
                    // 15 or above is adult and 14 is not. A ratingLockDvb of 255 disables the
                    // check entirely.
                    if (ratingLockDvb != NO_LOCK && convertedRating >= convertedRatingLockDvb)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Builds the list of rating labels that are currently blocked. Each TV rating key with a
        /// positive value adds its label. The movie limit adds its own label and every stricter
        /// one. A positive not-rated key adds NR.
        /// </summary>
        public List<string> GetCurrentUSRestrictedRatingsList()
        {
            List<string> ratingList = new List<string>();
            string[][] vconfRatingFlag = new string[][]
            {
                new string[] { ProgramLockKey.TV_Y, "TVY" },
                new string[] { ProgramLockKey.TV_Y7, "TVY7" },
                new string[] { ProgramLockKey.TV_G, "TVG" },
                new string[] { ProgramLockKey.TV_PG, "TVPG" },
                new string[] { ProgramLockKey.TV_14, "TV14" },
                new string[] { ProgramLockKey.TV_MA, "TVMA" },
            };

            // This initial value is overwritten when MOVIE_RATING is read below.
            int movieRatingMax = NO_LOCK;
            int movieRatingNoChange;

            foreach (string[] item in vconfRatingFlag)
            {
                string key = item[0];
                string flag = item[1];
                Vconf.GetInt(key, out int value);
                if (value > 0)
                {
                    ratingList.Add(flag);
                }
            }

            Vconf.GetInt(ProgramLockKey.MOVIE_RATING, out movieRatingMax);
            // Lower values block more. A value of 6 adds only X, 4 adds X, NC17 and R, and 1 adds
            // every label from X down to G. Zero, or any value outside 1 to 6, adds nothing.
            switch (movieRatingMax)
            {
                case 0:
                    break;
                case 6:
                    ratingList.Add("X");
                    break;
                case 5:
                    ratingList.Add("X");
                    ratingList.Add("NC17");
                    break;
                case 4:
                    ratingList.Add("X");
                    ratingList.Add("NC17");
                    ratingList.Add("R");
                    break;
                case 3:
                    ratingList.Add("X");
                    ratingList.Add("NC17");
                    ratingList.Add("R");
                    ratingList.Add("PG13");
                    break;
                case 2:
                    ratingList.Add("X");
                    ratingList.Add("NC17");
                    ratingList.Add("R");
                    ratingList.Add("PG13");
                    ratingList.Add("PG");
                    break;
                case 1:
                    ratingList.Add("X");
                    ratingList.Add("NC17");
                    ratingList.Add("R");
                    ratingList.Add("PG13");
                    ratingList.Add("PG");
                    ratingList.Add("G");
                    break;
            }

            Vconf.GetInt(ProgramLockKey.MOVIE_RATING_NR, out movieRatingNoChange);
            if (movieRatingNoChange > 0)
            {
                ratingList.Add("NR");
            }

            return ratingList;
        }

        /// <summary>
        /// Deletes every run of characters outside ASCII letters and digits. Regex.Replace throws
        /// on null input, which is why GetAdultFlag checks for null before calling this.
        /// </summary>
        public static string RemoveSpecialCharacters(string str)
        {
            return Regex.Replace(str, "[^a-zA-Z0-9]+", "", RegexOptions.Compiled);
        }
    }
}
