/*
 * Shared static slots for an external widget and the remote type, starting with none.
 */
using Tizen.TV.Service.CoBA.BPI;

namespace Tizen.Tv.App.CoBA.VRView.NUI
{
    class CobaExten
    {
        public static ExternalWidget ExWidget { get; set; } = null;
        public static RemoteType remoteType = RemoteType.NO_REMOTE;
    }
}
