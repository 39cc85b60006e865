/*
 * Reads the broadcast tuner's channels through TV service navigation on tuner 0. GetServiceList
 * first asks for the current service's applied antenna to learn its channel type. It then requests
 * the idle service list filtered to that type and ordered by major number, using the criteria that
 * SetCriteria builds.
 */
using System;
using System.Collections.Generic;

using Tizen.TV.Broadcast.TVService.API.Interface;
using Tizen.TV.Broadcast.TVService.Types;

namespace Tizen.Tv.App.CoBA.VRView.NUI
{
    internal class RFChannelList
    {
        /// <summary>
        /// Requests service ID, attribute info, major, minor and name for channels equal to the
        /// given type, sorted by major. If any call throws, the partly built criteria is still
        /// returned.
        /// </summary>
        private static CriteriaHelper SetCriteria(ChannelType ch)
        {
            CriteriaHelper criteria = new CriteriaHelper();
            try
            {
                criteria.Fetch(ChannelDataItem.CHANNEL_DATA_SERVICE_ID);

                criteria.Fetch(ChannelDataItem.CHANNEL_DATA_ATTRIBUTE_INFO);

                criteria.Fetch(ChannelDataItem.CHANNEL_DATA_MAJOR_NUMBER);

                criteria.Fetch(ChannelDataItem.CHANNEL_DATA_MINOR_NUMBER);
                criteria.Fetch(ChannelDataItem.CHANNEL_DATA_NAME);
                criteria.Where(CriteriaType.Criteria_EqualTo, (int)ch);

                criteria.OrderBy(ChannelDataItem.CHANNEL_DATA_MAJOR_NUMBER);
            }
            catch (Exception e)
            {
                CommLogger.Error(e.Message ?? "");
            }
            return criteria;
        }

        public static List<ServiceData> GetServiceList(out ChannelType chType)
        {
            IServiceNavigation serviceNavi;
            TvMode tvMode = new TvMode();
            // chType stays Undefined when navigation is null or the current-service lookup throws.
            // The later list query then filters on Undefined.
            chType = ChannelType.Undefined;

            using (serviceNavi = Tizen.TV.Broadcast.TVService.TVServiceAPI.Instance().CreateServiceNavigation(Profile.TV, 0))
            {
                if (serviceNavi != null)
                {
                    serviceNavi.GetTvMode(tvMode);
                }

                CriteriaHelper criteria = new CriteriaHelper();

                criteria.Fetch(ChannelDataItem.CHANNEL_DATA_APPLIED_ANTENNA);

                using (ServiceData myService = new ServiceData())
                {
                    try
                    {
                        if (serviceNavi != null)
                        {
                            int result = serviceNavi.GetCurrentServiceInfo(criteria, myService);
                            // A result other than 1 is only logged. The channel type is still read
                            // from myService afterwards.
                            if (result != 1)
                            {
                                CommLogger.Error(string.Format("TV service : {0} is Error!!", result));
                            }

                            chType = myService.GetChannelType();
                            CommLogger.Error(string.Format("{0}", chType));

                        }
                    }
                    catch (Exception e)
                    {
                        CommLogger.Error(e.Message ?? "");

                    }
                }
                var channels = new List<ServiceData>();
                try
                {
                    if (serviceNavi != null)
                    {
                        // tvMode was filled from the same navigation object earlier and is passed
                        // back here along with the type-filtered criteria.
                        serviceNavi.GetServiceList(SetCriteria(chType), channels, tvMode, ServiceListType.Idle);
                    }
                }
                catch (Exception e)
                {
                    CommLogger.Error(e.Message ?? "");
                    return null;
                }

                // An empty list and a failed query both return null, so callers can't tell them
                // apart.
                if (channels.Count == 0)
                {
                    CommLogger.Debug("Can't get Service for " + chType.ToString());
                    return null;
                }
                return channels;
            }
        }

    }

}
