/*
 * Lists CompTopBannerSetUpTile as the only child of the setup layer, and always returns true.
 */
namespace Tizen.Tv.App.CoBA.Components.Home
{
    public class CompTopBannerSetUpLayerCache : Tizen.TV.Service.CoBA.Core.ComponentCache
    {
        public override bool GetItems(out string[] items)
        {
            items = new string[] {
                CompTopBannerSetUpTile.CLASS_ID,
            };
            return true;
        }
    }
}
