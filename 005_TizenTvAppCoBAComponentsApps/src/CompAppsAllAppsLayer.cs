/*
 * Defines a component with a single element, AllAppsLayerElement, which becomes current at
 * construction. Its ComponentControl is fed by CompAppsAllAppsLayerList. Alloc is a static factory
 * that builds an instance for a given parent and instance id.
 */
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Core;

namespace Tizen.Tv.App.CoBA.Components.Apps
{
    /// <summary>
    /// The apps layer's first row: the all-apps tile.
    /// </summary>
    public class CompAppsAllAppsLayer : Component
    {
        /// <summary>
        /// CLASS_ID is passed to the base constructor as this component's class id.
        /// </summary>
        public static readonly string CLASS_ID = "s/apps.allapps_layer";

        public CompAppsAllAppsLayer(Component parent, string instanceId) : base(parent, CLASS_ID, instanceId)
        {
            Elements = new Element[] { new AllAppsLayerElement(this) };
            CurrentElement = Elements[0];
            m_control = new ComponentControl(this, new CompAppsAllAppsLayerList());
        }

        public static Component Alloc(Component parent, string instanceId)
        {
            return new CompAppsAllAppsLayer(parent, instanceId);
        }
    }
}
