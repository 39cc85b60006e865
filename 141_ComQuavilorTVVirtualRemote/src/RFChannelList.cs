/*
 * Builds the list of navigable broadcast services that share the current service's channel type,
 * ordered by major number. GetServiceList opens the main-profile navigation, reads the current TV
 * mode and the channel type of the current service, and then queries the service list with
 * criteria from SetCriteria. It returns null when the query throws or finds nothing.
 */
using System;
using Tizen;
using Tizen.TV.Broadcast.TVService;
using Tizen.TV.Broadcast.TVService.Types;
using Tizen.TV.Broadcast.TVService.API.Interface;

namespace Com.Quavilor.TV.VirtualRemote
{
    class RFChannelList
    {
        /// <summary>
        /// Asks for service ID, major, minor and icon route, filters on the given channel type and
        /// sorts by major. If a call throws, the criteria built so far are still returned.
        /// </summary>
        private static CriteriaHelper SetCriteria(ChannelType ch)
        {
            CriteriaHelper serviceCriteria = new CriteriaHelper();

            try
            {
                serviceCriteria.Fetch(12);
                serviceCriteria.Fetch(ServiceData.FetchType.SERVICE_ID);
                serviceCriteria.Fetch(ServiceData.FetchType.MAJOR);
                serviceCriteria.Fetch(ServiceData.FetchType.MINOR);
                serviceCriteria.Fetch((int)ServiceDataTag.IconRoute);

                serviceCriteria.Where(ServiceData.WhereType.CHANNEL_TYPE, (int)ch);
                serviceCriteria.OrderBy(ServiceData.OrderByType.MAJOR);
            }
            catch (Exception ex)
            {
                CommLogger.Error(ex.Message.ToString(), CommLogger.GetFileName(), CommLogger.GetMethodName(),CommLogger.GetLineNumber());
            }

            return serviceCriteria;
        }

        public static System.Collections.Generic.List<ServiceData> GetServiceList(out ChannelType chType)
        {
            IServiceNavigation navi;

            var current_tvmode = new TvMode();
            // Stays at -1 when the navigation is missing or the lookup throws, and then becomes
            // the channel type the list filters on.
            chType = (ChannelType)(-1);

            using (navi = TVServiceAPI.Instance().CreateServiceNavigation(Profile.Main, 0))
            {
                if (navi != null)
                    navi.GetTvMode(current_tvmode);

                CriteriaHelper criteria = new CriteriaHelper();
                criteria.Fetch(ServiceData.FetchType.CHANNEL_TYPE);

                using (var current_serv = new ServiceData())
                {
                    try
                    {
                        if (navi != null)
                        {
                            int ec = navi.GetCurrentServiceInfo(criteria, current_serv);

                            // A non-OK result is only logged; the channel type is still read from
                            // current_serv, which may then hold a default value.
                            if (ec != (int)Tizen.TV.Broadcast.TVService.API.Exception.Result.OK)
                            {
                                CommLogger.Error($"TV service : {ec} is Error!!", CommLogger.GetFileName(),CommLogger.GetMethodName(), CommLogger.GetLineNumber());
                            }

                            chType = current_serv.GetChannelType();
                            CommLogger.Error($"{chType}", CommLogger.GetFileName(),CommLogger.GetMethodName(), CommLogger.GetLineNumber());
                        }
                    }
                    catch (Exception ex)
                    {
                        CommLogger.Error(ex.Message.ToString(), CommLogger.GetFileName(),CommLogger.GetMethodName(),CommLogger.GetLineNumber());
                    }
                }

                // The list is queried while navi is open; it is disposed when the using block ends.
                System.Collections.Generic.List<ServiceData> list = new System.Collections.Generic.List<ServiceData>();

                try
                {
                    if (navi != null)
                        navi.GetServiceList(SetCriteria(chType), list, current_tvmode, ServiceListType.Navigable, false);
                }
                catch (Exception ex)
                {
                    CommLogger.Error(ex.Message.ToString(), CommLogger.GetFileName(), CommLogger.GetMethodName(), CommLogger.GetLineNumber());

                    return null;
                }

                // An empty result, including the case where navigation could not be created, is
                // reported as null, not as an empty list.
                if (list.Count == 0)
                {
                    CommLogger.Debug("Can't get Service for "+chType.ToString(),CommLogger.GetFileName(),
                    CommLogger.GetMethodName(),CommLogger.GetLineNumber());
                    return null;
                }

                return list;
            }
        }
    }
}
