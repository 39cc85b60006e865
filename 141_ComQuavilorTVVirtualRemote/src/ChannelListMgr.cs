/*
 * Builds the channel lists the remote shows, choosing the source by the current TV mode. In RF and
 * STB mode the most-watched channels come first, and the remaining slots up to
 * DefaultMostWatchedNum are filled from the RF service list or the STB default list. Entries
 * already removed through ListFileParse are skipped, and so are duplicates of a most-watched
 * entry. TVPlus mode uses the recommendation list. The static MostCount and IsDisplayMost are
 * reset when a list is built and are counted down as most-watched channels are removed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Tizen.TV.Broadcast.TVService;
using Tizen.TV.Broadcast.TVService.Types;

namespace Com.Quavilor.TV.VirtualRemote
{
    class ChannelListMgr
    {
        /// <summary>
        /// Set by GetChannelList to the number of most-watched entries added, and decremented by
        /// OnRmvMostChannel.
        /// </summary>
        public static int MostCount { get; set; } = 0;
        public static bool IsDisplayMost { get; set; } = false;
        private static List<ServiceData> tvPlusList = null;
        private static Hashtable ht = null;
        /// <summary>
        /// Returns the full unfiltered list. In TVPlus mode it also builds the recommendation hash
        /// table from that list, which TerminateMgr later destroys in the same mode.
        /// </summary>
        public static List<ChannelData> InitMgr()
        {
            var channelList = GetAllChannelList();
            if (TvSourceMgr.CurrentTVMode == TvSourceMgr.TvMode.TVPlus)
            {
                TVPlusRecommendList.CreateHashTab(channelList);
            }

            return channelList;
        }
        public static void TerminateMgr()
        {
            if (TvSourceMgr.CurrentTVMode == TvSourceMgr.TvMode.TVPlus)
            {
                TVPlusRecommendList.DestoryHashTab();
            }
        }
        /// <summary>
        /// Copies at most DefaultMostWatchedNum most-watched entries, each marked IsMostChannel. It
        /// returns the list's total count, which equals the number added because GetChannelList
        /// passes an empty list. For example, 8 entries with a limit of 6 add 6 and return 6.
        /// </summary>
        private static int AddToChannelList(ref List<ChannelData> channelList, List<ContextAwareChannel> mostList)
        {
            int mostCount = mostList.Count;
            var culture = new CultureInfo("en-US");
            var serviceMode = ChannelNumber.GetServiceMode();
            for (int i = 0; i < mostCount && i < ResourceDef.DefaultMostWatchedNum; i++)
            {
                var channelData = new ChannelData();

                // most list need to insert each time, so use most list for avoid show default.
                channelData.IsMostChannel = true;
                channelData.ChMajor = mostList[i].ChMajor;
                channelData.ChMinor = (short)mostList[i].ChMinor;
                channelData.ChNumber = ChannelNumber.GetChannelNumber(channelData.ChMajor, channelData.ChMinor, out channelData.ChMajorStr, serviceMode);
                channelData.ChName = mostList[i].ChName;
                channelData.ServiceID = mostList[i].ServiceID;
                channelData.IsDigital = mostList[i].IsDigital;
                channelData.Source = mostList[i].Source;
                channelData.SrcType = mostList[i].SrcType;
                if (TvSourceMgr.CurrentTVMode == TvSourceMgr.TvMode.STB)
                {
                    // STB logos are looked up by URL after its "%02d" placeholder is replaced with
                    // the fixed text "89". Other modes look the logo up by the numeric service ID.
                    var iconUrl = mostList[i].IconUrl?.Replace(@"%02d", "89");
                    channelData.IconUrl = ChannelLogo.GetChannelLogoByUrl(iconUrl);
                }
                else
                {
                    channelData.IconUrl = ChannelLogo.GetRFChannelLogoByServiceID(Convert.ToUInt64(mostList[i].ServiceID, culture));
                }
                channelList.Add(channelData);
            }

            return channelList.Count;
        }

        /// <summary>
        /// Returns false when data duplicates a most-watched entry already in the list; entries
        /// that are not most-watched are never compared. When both entries have ServiceIDs, only
        /// the IDs are compared. For example, with no IDs, 7/-1 matches a most entry 7/-1 by major
        /// alone, and 7/1 matches 7/1 by major and minor.
        /// </summary>
        private static bool CheckAddList(List<ChannelData> channelList, ChannelData data)
        {
            // check most channel for no dumplicate
            for (int i = 0; i < channelList.Count; i++)
            {
                var value = channelList[i];
                if (value?.IsMostChannel == false)
                {
                    continue;
                }
                else if (data?.ServiceID != null && value?.ServiceID != null)
                {
                    // check ServiceId
                    if (data?.ServiceID == value?.ServiceID)
                    {
                        CommLogger.Error("Service Id is same!!");
                        return false;
                    }
                }
                else
                {
                    // When exactly one side has a ServiceID, no match is made; either way the
                    // check moves on to later entries.
                    if (data?.ServiceID == null && value?.ServiceID == null)
                    {
                        // check Major , minor
                        if (data?.ChMinor < 0 && value?.ChMinor < 0)
                        {
                            if (data?.ChMajor == value?.ChMajor)
                            {
                                CommLogger.Error("Major is same!!");
                                return false;
                            }
                        }
                        else
                        {
                            if ((data?.ChMinor == value?.ChMinor) && (data?.ChMajor == value?.ChMajor))
                            {
                                CommLogger.Error("Minor is same!!");
                                return false;
                            }
                        }
                    }
                    continue;
                }
            }
            return true;
        }
        /// <summary>
        /// TV Plus channels use the TV Plus logo lookup; every other channel type uses the RF
        /// lookup by service ID.
        /// </summary>
        public static string GetIcon(ChannelType chType, ulong serviceId)
        {
            CommLogger.Error(string.Format("--->>> {0}, {1}", chType, serviceId));
            if (chType == ChannelType.TvPlus)
            {
                return ChannelLogo.GetTVPlusChannelLogo(serviceId);
            }
            else
            {
                return ChannelLogo.GetRFChannelLogoByServiceID(serviceId);
            }
        }

        /// <summary>
        /// A remainSlots of -1 means there is no limit and no filtering. Otherwise entries recorded
        /// by ListFileParse, or duplicating a most-watched entry, are skipped, and the loop stops
        /// once remainSlots have been added. With remainSlots 2 it adds the first two entries that
        /// pass. It returns the input count, not the number added.
        /// </summary>
        private static int AddToChannelList(ref List<ChannelData> channelList, List<ServiceData> rfList, int remainSlots, ChannelType chType = ChannelType.RfAnalog, bool isGetIcon = true)
        {
            int rfCount = rfList.Count;
            int count = 0;
            var serviceMode = ChannelNumber.GetServiceMode();
            for (int i = 0; i < rfCount; i++)
            {
                var channelData = new ChannelData();

                // default all list need to insert for update list.
                channelData.ChMajor = rfList[i].GetMajor();
                channelData.ChMinor = (short)rfList[i].GetMinor();
                channelData.ChNumber = ChannelNumber.GetChannelNumber(channelData.ChMajor, channelData.ChMinor, out channelData.ChMajorStr, serviceMode);
                channelData.ChName = rfList[i].GetServiceName();
                channelData.ServiceID = rfList[i].GetServiceId().ToString();
                channelData.chType = chType;

                CommLogger.Error(string.Format(@"{0}-{1}, {2}", channelData.ChMajor, channelData.ChMinor, channelData.ChName));
                if ((remainSlots != -1) && (ListFileParse.CheckExistContent(channelData.ChMajor, channelData.ChMinor) || (!CheckAddList(channelList, channelData))))
                {
                    // maybe default list has rmv...
                    continue;
                }

                // GetAllChannelList passes false here, so the full list is built without logo
                // lookups.
                if (isGetIcon == true)
                {
                    if (chType == ChannelType.TvPlus)
                    {
                        channelData.IconUrl = ChannelLogo.GetTVPlusChannelLogo(rfList[i].GetServiceId());
                    }
                    else
                    {

                        channelData.IconUrl = ChannelLogo.GetRFChannelLogoByServiceID(rfList[i].GetServiceId());
                    }
                }
                channelData.Source = TvSourceMgr.CurrentSource.ToString();

                channelList.Add(channelData);
                count++;
                if (remainSlots != -1 && count >= remainSlots)
                {
                    break;
                }
            }
            return rfCount;
        }

        /// <summary>
        /// RF and TVPlus modes both read the RF service list unfiltered and without icons. Every
        /// other mode reads the unfiltered STB default list.
        /// </summary>
        public static List<ChannelData> GetAllChannelList()
        {
            CommLogger.Error(string.Format("Current Tv Mode: {0}", TvSourceMgr.CurrentTVMode));
            var channelList = new List<ChannelData>();
            if (TvSourceMgr.CurrentTVMode == TvSourceMgr.TvMode.RF ||
                TvSourceMgr.CurrentTVMode == TvSourceMgr.TvMode.TVPlus)
            {
                ChannelType chType = (ChannelType)(-1);
                var rfList = RFChannelList.GetServiceList(out chType);
                if (rfList != null)
                {
                    AddToChannelList(ref channelList, rfList, -1, chType, false);
                }
                return channelList;
            }
            else    // STB
            {
                return STBChannelList.GetStbDefaultList(ref channelList, -1);
            }
        }

        /// <summary>
        /// Removes the channel from the most-watched list and records its major/minor through
        /// ListFileParse. The default-list fill skips any pair for which CheckExistContent reports
        /// true.
        /// </summary>
        public static void OnRmvMostChannel(int major, int minor)
        {
            CommLogger.Error(string.Format("Rmv {0}-{1}", major, minor));
            MostChannelList.OnRmvMostChannel(major, minor);

            // if this channel in default, must to remove.
            var rmvChannel = new ChannelData();
            rmvChannel.ChMajor = major;
            rmvChannel.ChMinor = (short)minor;

            ListFileParse.WriteChannelListToFile(major, minor);

            // When the last displayed most-watched channel is removed, for example MostCount going
            // from 1 to 0, the section is hidden and the channel title is told to stop displaying
            // it.
            MostCount--;
			if (MostCount == 0)
            {
                IsDisplayMost = false;
                // Should request channeltitle update
                EventMgr.Instance.OnNotifyChannelTitleDisplayEvent(false);
            }
		}

        /// <summary>
        /// In RF or STB mode the list is most-watched first, then a default fill. For example, 4
        /// most entries with a limit of 6 leave remainSlots at 2. The STB fill returns its own
        /// result directly and skips the empty check below.
        /// </summary>
        public static List<ChannelData> GetChannelList()
        {
            CommLogger.Error(string.Format("Current Tv Mode: {0}", TvSourceMgr.CurrentTVMode));
            if (TvSourceMgr.CurrentTVMode == TvSourceMgr.TvMode.RF ||
                TvSourceMgr.CurrentTVMode == TvSourceMgr.TvMode.STB)
            {
                int mostListCount = 0;
                var channelList = new List<ChannelData>();
                MostCount = 0;
                // get most list
                var mostList = MostChannelList.GetMostRecentList(TvSourceMgr.CurrentSource);
                if (mostList != null)
                {
                    mostListCount = AddToChannelList(ref channelList, mostList);
                    if(mostListCount > 0)
                    {
                        IsDisplayMost = true;
                        MostCount = mostListCount;
                    }
                }

                // if most < 6 need to get rf list
                if (mostListCount < ResourceDef.DefaultMostWatchedNum)
                {
                    int remainSlots = ResourceDef.DefaultMostWatchedNum - mostListCount;
                    CommLogger.Error(string.Format(@"Count {0} < {1}, Will get Default List!!", mostListCount, ResourceDef.DefaultMostWatchedNum));
                    if (TvSourceMgr.CurrentTVMode == TvSourceMgr.TvMode.RF)
                    {
                        // add RF list need to read from file, so next time need to amend as order
                        ChannelType chType = (ChannelType)(-1);
                        var rfList = RFChannelList.GetServiceList(out chType);
                        if (rfList != null)
                        {
                            AddToChannelList(ref channelList, rfList, remainSlots, chType);
                        }
                    }
                    else
                    {
                        return STBChannelList.GetStbDefaultList(ref channelList, remainSlots);
                    }
                }

                // An empty RF result becomes null, so callers must handle null as well as a list.
                if (channelList.Count == 0)
                {
                    CommLogger.Error("Channel List get Error~");
                    return null;
                }
                else
                    return channelList;
            }
            else if(TvSourceMgr.CurrentTVMode == TvSourceMgr.TvMode.TVPlus)
            {
                // TVPlus mode ignores the most-watched list and MostCount, and returns the
                // recommendation list as it is.
                return TVPlusRecommendList.GetRecommedList();
            }
            else
            {
                CommLogger.Error("Check your code parameter, Tv mode is not right~");
                return null;
            }
        }
    }
}
