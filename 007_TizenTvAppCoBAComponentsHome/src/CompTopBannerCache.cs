/*
 * Returns the single child class id for the top banner. The id is chosen by switching on the
 * owning CompTopBanner's TopBannerType, and GetItems always reports success.
 */
using Tizen.TV.Service.CoBA.Core;
namespace Tizen.Tv.App.CoBA.Components.Home
{
    public class CompTopBannerCache : ComponentCache
    {
        private CompTopBanner topbanner;

        public CompTopBannerCache(Component component) : base(component)
        {
            // The component must be a CompTopBanner. Otherwise the cast yields null, and GetItems
            // dereferences it.
            topbanner = component as CompTopBanner;

        }

        public override bool GetItems(out string[] items)
        {
            switch (topbanner.TopBannerType)
            {
                case TopBannerType.Setup:
                    items = new string[] { CompTopBannerSetUpLayer.CLASS_ID };
                    break;
                case TopBannerType.Default:
                    items = new string[] { CompTopBannerDefaultLayer.CLASS_ID };
                    break;
                // ADLayer, Promotion and any unlisted value all map to the ad layer.
                case TopBannerType.ADLayer:
                case TopBannerType.Promotion:
                default:
                    items = new string[] { CompTopBannerDefaultADLayer.CLASS_ID };
                    break;
            }

            return true;
        }
    }
}
