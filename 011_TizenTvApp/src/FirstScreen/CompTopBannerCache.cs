/*
 * Gives the top banner exactly one child ID, chosen from the owner's TopBannerType.
 */
using Tizen.TV.Service.CoBA.Core;

namespace Tizen.Tv.App.FirstScreen
{
    public class CompTopBannerCache : ComponentCache
    {
        private CompTopBanner topbanner;

        public CompTopBannerCache(Component component) : base(component)
        {
            // The owner must be a CompTopBanner. Otherwise the as-cast leaves topbanner null and
            // GetItems dereferences it.
            topbanner = component as CompTopBanner;
        }

        public override bool GetItems(out string[] items)
        {
            switch (topbanner.TopBannerType)
            {
                case TopBannerType.Setup:
                    items = new string[] { CompTopBannerSetUpLayer.CLASS_ID };
                    break;
                case TopBannerType.ADLayer:
                // Any type other than Setup, including ADLayer, falls back to the ad layer ID.
                default:
                    items = new string[] { "d/topbanner.adlayer" };
                    break;
            }
            return true;
        }
    }
}
