// Stand-in for the TV's game bar service (Tizen.TV.Service.GameBar.GameBarAPI): no game bar runs, so the minimap
// zoom is off and a request to close it answers at once that it is closed (1).
namespace Tizen.TV.Service.GameBar
{
    public class GameBarAPI
    {
        public delegate void MinimapZoomClosedCallBack(int ret);

        private static readonly GameBarAPI instance = new GameBarAPI();
        private bool minimapZoom = false;

        public static GameBarAPI Instance()
        {
            return instance;
        }

        public int GetMinimapZoomStatus(out bool status)
        {
            status = minimapZoom;
            return 0;
        }

        public int RequestCloseMinimapZoom(MinimapZoomClosedCallBack callback)
        {
            minimapZoom = false;
            callback?.Invoke(1);
            return 0;
        }
    }
}
