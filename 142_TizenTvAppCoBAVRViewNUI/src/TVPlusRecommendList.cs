/*
 * Builds the recommended-channel list shown for TV Plus, from preview metadata and a table of
 * known channel numbers. CreateHashTab and DestoryHashTab act only while TvSourceMgr reports
 * TVPlus mode, so TvSourceMgr.CheckTVSrouce has to have set the mode first. CreateHashTab keeps
 * the given channel list and derives from it a table that maps each service ID to its major
 * channel number. GetRecommedList parses the "tvplus" metadata JSON section by section and tile by
 * tile, turning tiles into ChannelData entries whose major number comes from that table. It stops
 * once the list reaches ResourceDef.DefaultRecommendedNum.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using Tizen.TV.Service.ContentService;

namespace Tizen.Tv.App.CoBA.VRView.NUI
{
    internal class TVPlusRecommendList
    {
        /// <summary>
        /// Holds the very list object passed to CreateHashTab, not a copy, so clearing it here also
        /// empties the caller's list.
        /// </summary>
        public static List<ChannelData> TvPlusList { get; set; }
        /// <summary>
        /// Maps ServiceID to ChMajor; built by InItMajorHashTab and read by GetRecommedList, which
        /// unboxes each value with an int cast.
        /// </summary>
        public static Hashtable HashTab { get; set; }

        /// <summary>
        /// In any mode other than TVPlus nothing is cleared and both statics keep their old values.
        /// </summary>
        public static void DestoryHashTab()
        {
            if (TvSourceMgr.CurrentTVMode == TvSourceMgr.TvMode.TVPlus)
            {
                if (TvPlusList != null)
                {
                    TvPlusList.Clear();
                    TvPlusList = null;
                }
                if (HashTab != null)
                {
                    HashTab.Clear();
                    HashTab = null;
                }
            }
        }

        /// <summary>
        /// Outside TVPlus mode the previous list and table stay in place; a null defaultList leaves
        /// HashTab null after an error log.
        /// </summary>
        public static void CreateHashTab(List<ChannelData> defaultList)
        {
            if (TvSourceMgr.CurrentTVMode == TvSourceMgr.TvMode.TVPlus)
            {
                TvPlusList = defaultList;
                HashTab = InItMajorHashTab(TvPlusList);
            }
        }

        /// <summary>
        /// The first entry for a ServiceID wins: two entries with ServiceID "5" and majors 7 then 9
        /// map "5" to 7.
        /// </summary>
        private static Hashtable InItMajorHashTab(List<ChannelData> tvPlusList)
        {
            if (tvPlusList == null)
            {
                CommLogger.Error("Tv plus list can not get !!");
                return null;
            }

            Hashtable hashTab = new Hashtable();

            for (int iter = 0; iter < tvPlusList.Count; iter++)
            {
                // Hashtable.Add throws on a duplicate key, so repeats are skipped instead.
                if (hashTab.ContainsKey(tvPlusList[iter].ServiceID))
                    continue;

                hashTab.Add(tvPlusList[iter].ServiceID, tvPlusList[iter].ChMajor);
            }

            return hashTab;
        }

        /// <summary>
        /// Returns null only when no metadata is found; a missing "sections" array gives an empty
        /// list, and otherwise the list holds tiles in section order, at most DefaultRecommendedNum
        /// of them.
        /// </summary>
        public static List<ChannelData> GetRecommedList()
        {
            List<ChannelData> tvPlusList = new List<ChannelData>();
            List<string> recommandTempHTML5Ids = new List<string>();

            var json = Tizen.TV.Service.ContentService.ContentDBAPI.GetPreviewMetadata("tvplus");

            if (json == null)
            {
                CommLogger.Error("Invalid");
                return null;
            }

            LitJson.JsonData jsonObj = LitJson.JsonMapper.ToObject(json);
            if (json != null)
            {
                jsonObj = LitJson.JsonMapper.ToObject(json);
                CommLogger.Error($"{jsonObj}");

                if (jsonObj != null)
                {
                    // Without a "sections" array, only an error is logged and the method falls
                    // through to return the still-empty list.
                    if (jsonObj.ContainsKey("sections") && jsonObj["sections"] != null && jsonObj["sections"].IsArray)
                    {
                        CommLogger.Error($"SECTIONS CNT: {jsonObj["sections"].Count}");

                        for (int i = 0; i < jsonObj["sections"].Count; i++)
                        {
                            CommLogger.Error("current section's title : " + jsonObj["sections"][i]["title"]);
                            // A section whose "tiles" is missing or not an array adds nothing, and
                            // the loop moves on to the next section.
                            if (jsonObj["sections"][i].ContainsKey("tiles") && jsonObj["sections"][i]["tiles"] != null && jsonObj["sections"][i]["tiles"].IsArray)
                            {
                                CommLogger.Error("TV Plus data size : " + jsonObj["sections"][i]["tiles"].Count);

                                foreach (LitJson.JsonData item in (IEnumerable)jsonObj["sections"][i]["tiles"])
                                {
                                    // A tile without "action_play_url" is not looked up here, is
                                    // never added to the seen list, and so is never skipped as a
                                    // repeat.
                                    if (item.ContainsKey("action_play_url") && recommandTempHTML5Ids.Contains((string)item["action_play_url"]))
                                        continue;

                                    // Every entry is marked as a TV Plus app item whatever the
                                    // tile contains.
                                    ChannelData tempData = new ChannelData();
                                    tempData.Source = "TVPLUS";
                                    tempData.SrcType = "APP";

                                    if (item.ContainsKey("action_play_url"))
                                    {
                                        tempData.ServiceID = (string)item["action_play_url"];
                                        CommLogger.Error("Action Play Url: " + tempData.ServiceID);

                                        // The play URL must be a decimal number that fits in an
                                        // unsigned 64-bit value; otherwise Convert.ToUInt64
                                        // throws, and nothing in this method catches it.
                                        tempData.IconUrl = ChannelLogo.GetTVPlusChannelLogo(Convert.ToUInt64(tempData.ServiceID, (IFormatProvider)CultureInfo.InvariantCulture));
                                        // When HashTab is null or lacks this ID, ChMajor is not
                                        // assigned and keeps whatever a new ChannelData holds.
                                        if (HashTab != null && HashTab.ContainsKey(tempData.ServiceID))
                                        {
                                            tempData.ChMajor = (int)HashTab[tempData.ServiceID];
                                        }

                                        tempData.ChMinor = 0;
                                        // The channel number is derived from the major number with
                                        // minor fixed at 0; the major number's text form comes
                                        // back through the out argument.
                                        tempData.ChNumber = ChannelNumber.GetChannelNumber(tempData.ChMajor, tempData.ChMinor, out tempData.ChMajorStr);

                                        // The seen list spans all sections, so a URL repeated in a
                                        // later section is also skipped.
                                        recommandTempHTML5Ids.Add(tempData.ServiceID);
                                    }

                                    if (item.ContainsKey("title"))
                                    {
                                        tempData.Title = (string)item["title"];
                                        CommLogger.Error("Title: " + tempData.Title);
                                    }

                                    if (item.ContainsKey("subtitle"))
                                    {
                                        tempData.SubTitle = (string)item["subtitle"];
                                        CommLogger.Error("SubTitle: " + tempData.SubTitle);
                                    }

                                    tvPlusList?.Add(tempData);

                                    CommLogger.Error($"===>> {tvPlusList?.Count}");


                                    // With a limit of 10, the tenth added tile returns at once
                                    // even if more sections remain; tiles without a play URL count
                                    // toward the limit too.
                                    if (tvPlusList?.Count >= ResourceDef.DefaultRecommendedNum)
                                    {
                                        if (recommandTempHTML5Ids != null)
                                            recommandTempHTML5Ids = null;

                                        return tvPlusList;
                                    }
                                }
                            }
                        }

                        CommLogger.Error("");
                    }
                    else
                    {
                        CommLogger.Error("Data Error!!");
                    }
                }
                else
                {
                    CommLogger.Error("Data Error!!");
                    return null;
                }
            }
            else
            {
                CommLogger.Error("Data Error!!");
                return null;
            }

            CommLogger.Error($"===>> {tvPlusList?.Count}");

            if (recommandTempHTML5Ids != null)
                recommandTempHTML5Ids = null;

            // Reached when all tiles are used up before the limit, so the list may be shorter than
            // DefaultRecommendedNum or empty.
            return tvPlusList;
        }

    }

}
