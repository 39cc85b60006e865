/*
 * Defines a disposable contract for the stored service list: lookup, counting, bulk insert and
 * deletion, each selecting services through a CriteriaHelper and returning an int status code.
 */
using System;
using System.Collections.Generic;
using Tizen.TV.Broadcast.TVService.Types;

namespace Tizen.TV.Broadcast.TVService.API.Interface
{
    /// <summary>
    /// IService interface.
    /// </summary>
    public interface IService : System.IDisposable
    {
        int FindService(CriteriaHelper criteria, ServiceData service, bool onlyStored = true);
        int GetServiceCount(CriteriaHelper criteria, ref int Count);
        int InsertServiceList(List<ServiceData> services);
        int DeleteServiceList(CriteriaHelper criteria, bool forceDelete = false);
    }

}
