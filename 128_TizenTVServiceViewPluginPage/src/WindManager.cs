/*
 * Keeps one lazily created Badak window, placed below a parent window, with rotation transform
 * ignored and alpha off.
 */
using Tizen.TV.Application.Window;
using Tizen.TV.Service.CoBA.Common;

namespace Tizen.TV.Service.ViewPlugin.Page
{
    public class WindManager
    {
        private static Wind wind = null;

        /// <summary>
        /// Once the window exists, later calls ignore windowId.
        /// </summary>
        public static void CreateWind(int windowId)
        {
            if (wind == null)
            {
                wind = Wind.Instance(WindType.Badak);
                wind.SetIgnoreRotTransform(true);
                wind.SetWindTitle("Badak wind for EdenView App");
                wind.SetWindAlpha(false);
                wind.SetWindParentBelow(windowId);
            }
        }

        /// <summary>
        /// If no window exists yet, the parent id is read from the INT_WINDOW_ID config value.
        /// </summary>
        public static Wind GetWind()
        {
            if (wind == null)
            {
                int tmp;
                FSConfigAdapter.GetInstance().GetConfigInt(FSConfigAdapter.IntKey.INT_WINDOW_ID, out tmp);
                CreateWind(tmp);
            }
            return wind;
        }
    }
}
