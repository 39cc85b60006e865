/*
 * Defines a component registered under "d/topmenu.layer" that follows the same pattern as
 * CompTopMenu. It uses its own CompTopMenuLayerCache, and its single CompTopMenuLayerElement
 * becomes the current element at construction.
 */
using Tizen.TV.Service.CoBA.Core;
using Tizen.TV.Service.CoBA.BPI;

namespace Tizen.Tv.App.FirstScreen
{
    public class CompTopMenuLayer : Component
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

        /// <summary>
        /// Static factory that wraps the constructor and returns the instance as a Component.
        /// </summary>
        public static Component Alloc(Component parent, string instanceId)
        {
            return new CompTopMenuLayer(parent, instanceId);
        }
    }
}
