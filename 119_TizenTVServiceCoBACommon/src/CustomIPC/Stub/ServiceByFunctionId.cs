/*
 * Defines FunctionDelegate, a function that takes one Bundle and returns a Bundle.
 */
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Common.CustomIPC;
using Tizen.Applications;
using Tizen.Applications.RPCPort;

namespace Tizen.TV.Service.CoBA.Common.CustomIPC.Stub
{
    public delegate Bundle FunctionDelegate(Bundle bundle);
}
