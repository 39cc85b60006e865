/*
 * Merges set-top-box channels from the Hybridcast live API into a caller's ChannelData list.
 * GetMSOSource reads the MSO config to decide how each live channel is keyed. For the tuner
 * source, it resolves the service ID and asks TVService for major and minor. For other sources, it
 * uses the live attributes and falls back to parsing ChannelNumber. Featured channels are
 * processed before tunable ones. CheckAddList and ListFileParse reject entries that are already
 * present, and an optional slot limit stops the merge early.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

using Tizen.TV.Broadcast.Hybridcast.Live;
using Tizen.TV.Broadcast.Hybridcast.Types;
using Tizen.TV.Broadcast.TVService;
using Tizen.TV.Broadcast.TVService.API.Interface;
using Tizen.TV.Broadcast.TVService.Types;

namespace Tizen.Tv.App.CoBA.VRView.NUI
{
    using HybridcastAPIFactory = Tizen.TV.Broadcast.Hybridcast.HybridcastAPIFactory;

    internal class STBChannelList
    {
        public class SLiveChannelInfo
        {
            public String ChannelName = null;
            public int Major = 0;
            public int Minor = 0;
            public String ServiceID = null;
            public String IconUrl = null;
        }

        /// <summary>
        /// Returns null when the live API is unavailable or the config call throws. GetMSOSource
        /// treats null as having no MSO.
        /// </summary>
        private static LiveMSOConfigAttribute GetMSOConfig()
        {
            LiveMSOConfigAttribute liveMSOAttribute = null;

            try
            {
                ILive liveAPI = HybridcastAPIFactory.GetLiveAPI();

                if (liveAPI != null) {
                    liveAPI.GetLiveContentConfig(LiveContentActivity.DEFAULT, out liveMSOAttribute);
                }

                }
                catch (Exception e)
                {
                    CommLogger.Error(e.Message);
                }

            return liveMSOAttribute;

            }

        /// <summary>
        /// Undefined means no MSO config. GetStbDefaultList then takes the non-tuner branch for
        /// every channel.
        /// </summary>
        public static SourceType GetMSOSource()
        {
            LiveMSOConfigAttribute liveMSOAttribute = GetMSOConfig();


            if (liveMSOAttribute != null)
            {
                CommLogger.Debug(string.Format("MSO IS SET to {0}.", liveMSOAttribute.SourceType));
                return liveMSOAttribute.SourceType;

            }
            else
            {
                CommLogger.Debug("MSO is NOT SET in this target.");
                return SourceType.Undefined;
            }
        }

        /// <summary>
        /// Returns false when an item flagged IsMostChannel already has the same channel. Non-most
        /// items are ignored. When both minors are negative, only the majors are compared. Example:
        /// existing (5,-1) and new (5,-3) count as a duplicate, while (5,2) against (5,3) does not.
        /// Passing isCheck false skips the check.
        /// </summary>
        private static bool CheckAddList(List<ChannelData> channelList, int major, int minor, bool isCheck = true)
        {
            if (!isCheck) return true;

            for (int index = 0; index < channelList.Count; index++)
            {
                ChannelData listItem = (ChannelData)channelList[index];

                if (!listItem.IsMostChannel) continue;

                if (minor < 0 && listItem.ChMinor < 0)
                {
                    if (major == listItem.ChMajor)
                    {
                        return false;
                    }
                    continue;
                }


                if (minor == listItem.ChMinor && major == listItem.ChMajor)
                {
                    return false;
                }

            }

            return true;
        }

        /// <summary>
        /// Appends live channels to channelList and returns it, or returns null if the live API
        /// can't be obtained. If channelList is null, nothing is added and null is returned.
        /// RemainSlots -1 means no limit and no logo lookup. Any exception ends the merge and
        /// returns whatever was added so far.
        /// </summary>
        public static List<ChannelData> GetStbDefaultList(ref List<ChannelData> channelList, int RemainSlots)
        {
            int addCount = 0;
            try
            {
                CommLogger.Error("=========> Trying to build Live Channel Cache from SLIVE-PROVIDER.");

                ILive liveAPI = HybridcastAPIFactory.GetLiveAPI();
                IServiceFinder serviceFinder = HybridcastAPIFactory.GetServiceFinderAPI();

                if (liveAPI == null)
                {
                    CommLogger.Error("Error!!! Failed to get Live API.");
                    return null;
                }


                // MSO SOURCE
                SourceType currentMsoSource = GetMSOSource();

                // The MSO source is read once and decides the keying branch for every channel in
                // both passes.
                CommLogger.Info(string.Format("Live Channel Cache [Current MSO Source]: {0}", currentMsoSource));

                // Pass 0 takes featured channels and pass 1 takes tunable channels, so featured
                // entries are added first and win when the slot limit is reached. A null list from
                // either call skips that pass.
                for (int i = 0; i < 2; i++)
                {
                    List<LiveChannelAttribute> liveChannelAttributeLists = null;
                    if (i == 0)
                    {
                        liveAPI.GetFeaturedChannels(LiveContentActivity.DEFAULT, out liveChannelAttributeLists);
                    }
                    else
                    {
                        liveAPI.GetTunableChannelList(LiveContentActivity.DEFAULT, out liveChannelAttributeLists);
                    }

                    CommLogger.Info(String.Format("Live Channel Count: Iteration #{0}, {1}", i, liveChannelAttributeLists?.Count));

                    
                    //it can't make expection if liveChannelAttributeLists.length = 0 
                   if (liveChannelAttributeLists == null) continue;

                    foreach (LiveChannelAttribute attr in liveChannelAttributeLists)
                    {
                        int major = attr.Major;
                        int minor = attr.Minor;
                        String key = null;

                        // On the tuner source, major and minor are replaced by the values
                        // TVService holds for the resolved service ID. If serviceFinder is null,
                        // key stays null and the channel is skipped.
                        if (currentMsoSource == SourceType.TV)
                        {

                            if (serviceFinder != null)
                            {
                                try
                                {
                                    ulong tmpLong;
                                    serviceFinder.GetServiceIDByLiveChannel(LiveContentActivity.DEFAULT, attr, out tmpLong);
                                    CommLogger.Info(string.Format("GetServiceIDByLiveChannel IN [{0}], out [{1}]", attr.ChannelName, tmpLong));

                                    //Most channel gets more relevant value through TVService API

                                    using (IService service = TVServiceAPI.Instance().CreateService())

                                    {

                                        CriteriaHelper criteria = new CriteriaHelper();

                                        criteria.Fetch(ChannelDataItem.CHANNEL_DATA_MAJOR_NUMBER);

                                        criteria.Fetch(ChannelDataItem.CHANNEL_DATA_MINOR_NUMBER);

                                        criteria.Fetch(ChannelDataItem.CHANNEL_DATA_SERVICE_ID);
                                        // Looks up the single service whose ID matches the one the
                                        // live API returned.
                                        criteria.Where(ChannelDataItem.CHANNEL_DATA_SERVICE_ID, tmpLong);

                                        using (ServiceData myService = new ServiceData())
                                        {
                                            if (service.FindService(criteria, myService) == TryReturn.TVS_TRY_OK)
                                            {
                                                major = myService.GetMajor();
                                                minor = myService.GetMinor();
                                                key = myService.GetServiceId().ToString();

                                                // If the service ID text is empty, the key falls
                                                // back to "major-minor" when major is non-negative.
                                                if ((key == null || key == "") && major >= 0)
                                                {
                                                    key = string.Format("{0}-{1}", major, minor);
                                                }
                                            }
                                            else
                                            {
                                                CommLogger.Error("Invalid serviceID " + attr.ChannelName);
                                            }


                                        }
                                    }
                                }
                                catch (Exception)
                                {
                                    // A failed lookup leaves key null, and the channel is dropped
                                    // below.
                                    CommLogger.Error("Can't find serviceID by program source ID " + attr.ProgramSourceID);
                                }
                            }
                        }
                        else
                        {
                            // Example: Major -1 with ChannelNumber "12" yields major 12 and key
                            // "12-<minor>". If parsing fails, major stays -1 and no key is made.
                            if (major == -1)
                            {
                                try
                                {
                                    major = Convert.ToInt32(attr.ChannelNumber, System.Globalization.CultureInfo.InvariantCulture);
                                }
                                catch (Exception)
                                {
                                    CommLogger.Error(String.Format("Can't find major number attr.Major {0}, attr.ChannelNumber '{1}'", attr.Major, attr.ChannelNumber));
                                }
                            }

                            if (major != -1)
                            {
                                key = string.Format("{0}-{1}", major, minor);
                            }
                        }
                        CommLogger.Error(String.Format("Slive Cache Live Channel Key = {0} / {1}-{2}", key, major, minor));
                        // The key is used only to decide whether the channel is usable. It is not
                        // stored in ChannelData.
                        if (key == null)
                        {
                            CommLogger.Error("Can't determine channel key.");
                            continue;
                        }

                        // Adds a channel only when it is not already in the list as a most channel
                        // and ListFileParse does not already hold it.
                        if (channelList != null
                                && CheckAddList(channelList, major, minor, true)
                                && !ListFileParse.CheckExistContent(major, minor))
                        {
                            ChannelData data = new ChannelData();
                            data.ChName = attr.ChannelName;
                            data.ChMajor = major;
                            data.ChMinor = minor;
                            data.ChNumber = ChannelNumber.GetChannelNumber(data.ChMajor, data.ChMinor, out data.ChMajorStr, 0);
                            // Replaces the "%02d" token in the live icon URL with fixed text. When
                            // a slot limit is given, the URL is then resolved through ChannelLogo.
                            data.IconUrl = attr.IconUrl?.Replace("%02d", "89");

                            if (RemainSlots != -1)
                            {
                                data.IconUrl = ChannelLogo.GetChannelLogoByUrl(data.IconUrl);
                            }


                            channelList.Add(data);
                            addCount++;
                            // Example: RemainSlots 3 returns right after the third addition, even
                            // partway through the featured pass.
                            if (RemainSlots != -1 && addCount >= RemainSlots)
                            {
                                return channelList;
                            }

                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Exceptions leave the channels already appended in place. The partly merged list
                // is returned.
                CommLogger.Error(e.Message ?? "");
            }
            return channelList;
        }
    }

}
