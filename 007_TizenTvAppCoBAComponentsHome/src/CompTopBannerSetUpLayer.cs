/*
 * Defines the setup top-banner layer ("d/topbanner.setuplayer"), which CompTopBannerCache picks
 * for the Setup type. Its cache lists the setup tile as its only child.
 */
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Core;

namespace Tizen.Tv.App.CoBA.Components.Home
{
    public class CompTopBannerSetUpLayer : Tizen.TV.Service.CoBA.Core.Component
    {
        public static readonly string CLASS_ID = "d/topbanner.setuplayer";

        public CompTopBannerSetUpLayer(Component parent, string instanceId) : base(parent, CLASS_ID, instanceId)
        {
            m_control = new ComponentControl(this, new CompTopBannerSetUpLayerCache());
            Elements = new Element[] {
                new CompTopBannerSetUpLayerElement(this),
            };
            CurrentElement = Elements[0];
        }

        public static Component Alloc(Component parent, string instanceId)
        {
            return new CompTopBannerSetUpLayer(parent, instanceId);
        }
    }
}
