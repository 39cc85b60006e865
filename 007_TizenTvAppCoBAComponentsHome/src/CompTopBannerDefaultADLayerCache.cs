/*
 * Lists CompTopBannerDefaultTile as the only child of the ad layer, and always returns true.
 */
namespace Tizen.Tv.App.CoBA.Components.Home
{
    public class CompTopBannerDefaultADLayerCache : Tizen.TV.Service.CoBA.Core.ComponentCache
    {
        public override bool GetItems(out string[] items)
        {
            items = new string[] {
                CompTopBannerDefaultTile.CLASS_ID,
            };
            return true;
        }
    }
}
