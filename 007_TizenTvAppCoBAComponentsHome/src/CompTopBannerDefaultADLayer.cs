/*
 * Defines the ad top-banner layer ("d/topbanner.adlayer"). Its cache lists the default tile as its
 * only child, and its single element supplies the layer JSON.
 */
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Core;

namespace Tizen.Tv.App.CoBA.Components.Home
{
    public class CompTopBannerDefaultADLayer : Tizen.TV.Service.CoBA.Core.Component
    {
        public static readonly string CLASS_ID = "d/topbanner.adlayer";

        public CompTopBannerDefaultADLayer(Component parent, string instanceId) : base(parent, CLASS_ID, instanceId)
        {
            m_control = new ComponentControl(this, new CompTopBannerDefaultADLayerCache());
            Elements = new Element[] {
                new CompTopBannerDefaultADLayerElement(this),
            };
            CurrentElement = Elements[0];
        }

        public static Component Alloc(Component parent, string instanceId)
        {
            return new CompTopBannerDefaultADLayer(parent, instanceId);
        }
    }
}
