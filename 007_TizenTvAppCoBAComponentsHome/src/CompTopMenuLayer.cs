/*
 * Defines the top-menu layer ("d/topmenu.layer"). Its cache lists the account and notification
 * layers as children, and its single element supplies the layer's JSON.
 */
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Core;

namespace Tizen.Tv.App.CoBA.Components.Home
{
    public class CompTopMenuLayer : Tizen.TV.Service.CoBA.Core.Component
    {
        public static readonly string CLASS_ID = "d/topmenu.layer";

        public CompTopMenuLayer(Component parent, string instanceId) : base(parent, CLASS_ID, instanceId)
        {
            m_control = new ComponentControl(this, new CompTopMenuLayerCache());
            Elements = new Element[] {
                new CompTopMenuLayerElement(this),
            };
            CurrentElement = Elements[0];
        }

        ~CompTopMenuLayer()
        {
        }

        public static Component Alloc(Component parent, string instanceId)
        {
            return new CompTopMenuLayer(parent, instanceId);
        }
    }
}
