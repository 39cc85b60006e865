using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Core;

namespace Tizen.Tv.App.CoBA.Components.Home
{
    /// <summary>
    /// Defines the default top-banner layer ("d/topbanner.defaultlayer"), which CompTopBannerCache
    /// picks for the Default type. Its cache lists the default tile as its only child, and its
    /// single element supplies the layer JSON.
    /// </summary>
    public class CompTopBannerDefaultLayer : Tizen.TV.Service.CoBA.Core.Component
    {
        public static readonly string CLASS_ID = "d/topbanner.defaultlayer";

        public CompTopBannerDefaultLayer(Component parent, string instanceId) : base(parent, CLASS_ID, instanceId)
        {
            m_control = new ComponentControl(this, new CompTopBannerDefaultLayerCache());
            Elements = new Element[] {
                new CompTopBannerDefaultLayerElement(this),
            };
            CurrentElement = Elements[0];
        }

        public static Component Alloc(Component parent, string instanceId)
        {
            return new CompTopBannerDefaultLayer(parent, instanceId);
        }
    }
}
