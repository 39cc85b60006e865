/*
 * Holds a single static remote type value that code in this assembly can read or set.
 */
using Tizen.TV.Service.CoBA.BPI;
using static Tizen.TV.Service.CoBA.Common.FSLogger;

namespace Tizen.Tv.App.CoBA.ViewDB
{
    internal static class RemoteUtil
    {
        internal static RemoteType remoteType { get; set; }
    }
}
