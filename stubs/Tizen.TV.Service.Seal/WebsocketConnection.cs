// Stand-in for the TV Seal library's websocket link (Tizen.TV.Service.Seal.WebsocketConnection):
// there is no Seal server here, so the link is loaded and initialised but never connected.
using System.Threading;
using System.Threading.Tasks;

namespace Tizen.TV.Service.Seal
{
    public static class WebsocketConnection
    {
        internal static string LoadedAppId { get; private set; }

        internal static bool IsInitialized { get; private set; }

        internal static bool IsConnected => false;

        public static void LoadWebsocketSO(string appId)
        {
            LoadedAppId = appId;
        }

        public static void SetScheduler(TaskScheduler scheduler, Thread thread)
        {
        }

        public static void init()
        {
            IsInitialized = true;
        }
    }
}
