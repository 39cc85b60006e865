/*
 * Looks up broadcast service records by service id through the TV service navigation API. Both
 * lookups build the same fetch criteria naming the fields to return, add a filter on service id,
 * and apply the all-services navigation mode. They then open a main-profile navigation that is
 * disposed right after the single list query.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Tizen.TV.Broadcast.TVService;
using Tizen.TV.Broadcast.TVService.Types;
using Tizen.TV.Broadcast.TVService.API.Interface;

namespace Tizen.TV.App.ChannelList.Common
{
    internal class ChannelUtils
    {
        /// <summary>
        /// Each call builds a fresh helper, so one query's filters never carry over into another.
        /// </summary>
        private static CriteriaHelper CriteriaFetch()
        {
           CriteriaHelper criteria = new CriteriaHelper();
            criteria.Fetch((int)ServiceDataTag.ServiceID);
            criteria.Fetch((int)ServiceDataTag.Major);
            criteria.Fetch((int)ServiceDataTag.Minor);
            criteria.Fetch((int)ServiceDataTag.ServiceName);
            criteria.Fetch((int)ServiceDataTag.ServiceFav);
            criteria.Fetch((int)ServiceDataTag.ServiceType);
            criteria.Fetch((int)ServiceDataTag.LockedMode);
            criteria.Fetch((int)ServiceDataTag.Scrambled);
            criteria.Fetch((int)ServiceDataTag.Frequency);
            return criteria;
        }

        internal static ServiceData GetServiceData(UInt64 serviceId)
        {
            var criteria = CriteriaFetch();
            criteria.Where((int)ServiceDataTag.ServiceID, serviceId);
            // The navigation criteria are merged after the id filter. The criteria are passed by
            // ref, so the helper may replace the object.
            NavigationModeHelper.GetNavigationCriteria(NavigationMode.All, ref criteria);

            var servicesData = new List<ServiceData>();
            using (IServiceNavigation navigation = TVServiceAPI.Instance().CreateServiceNavigation(Profile.Main, 0))
            {
                navigation.GetServiceList(criteria, servicesData);
            }
            Logger.Debug($"found {servicesData.Count} services");
            // If the id matches several records, only the first one returned is used. If none
            // match, the method returns null.
            if (servicesData.Count > 0)
                return servicesData[0];
            return null;
        }

        internal static List<ServiceData> GetServicesData(List<ulong> services)
        {
            var criteria = CriteriaFetch();
            // All ids are fetched in one query. Ids with no matching service are simply absent, so
            // the result can be shorter than the input.
            criteria.WhereIn((int)ServiceDataTag.ServiceID, services);
            NavigationModeHelper.GetNavigationCriteria(NavigationMode.All, ref criteria);

            var servicesData = new List<ServiceData>();
            using (IServiceNavigation navigation = TVServiceAPI.Instance().CreateServiceNavigation(Profile.Main, 0))
            {
                navigation.GetServiceList(criteria, servicesData);
            }
            Logger.Debug($"found {servicesData.Count} services");
            // Returns an empty list rather than null when nothing matches.
            return servicesData;
        }
    }
}
