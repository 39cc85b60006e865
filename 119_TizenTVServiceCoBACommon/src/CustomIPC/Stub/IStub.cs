/*
 * Stub-side IPC contract: Listen takes a Type, and GetServices yields the ServiceBase instances.
 */
using System;
using System.Collections.Generic;

namespace Tizen.TV.Service.CoBA.Common.CustomIPC.Stub
{
    /// <summary>
    /// IPC Stub
    /// </summary>
    internal interface IStub
    {
        void Listen(Type type);
        IEnumerable<ServiceBase> GetServices();
    }
}
