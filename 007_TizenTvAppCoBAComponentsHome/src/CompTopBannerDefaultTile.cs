/*
 * Defines the top-banner tile ("d/topbanner.default") that both the ad layer and the default layer
 * list as their child. The constructor sets only the element list and the current element; it
 * assigns no m_control.
 */
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Core;
using Tizen.TV.Service.CoBA.Core.Manager;

namespace Tizen.Tv.App.CoBA.Components.Home
{
    public class CompTopBannerDefaultTile : Tizen.TV.Service.CoBA.Core.Component
    {
        public static readonly string CLASS_ID = "d/topbanner.default";

        public CompTopBannerDefaultTile(Component parent, string instanceId) : base(parent, CLASS_ID, instanceId)
        {
            Elements = new Element[] {
                new CompTopBannerDefaultTileElement(this),
            };
            CurrentElement = Elements[0];
        }

        public static Component Alloc(Component parent, string instanceId)
        {
            return new CompTopBannerDefaultTile(parent, instanceId);
        }
    }
}
