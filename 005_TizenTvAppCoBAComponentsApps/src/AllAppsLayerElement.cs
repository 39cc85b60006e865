/*
 * Fills UIJson on each Update with the ALLAPPS_LAYER UI data from ResourceApps, replacing whatever
 * the element held before.
 */
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;

namespace Tizen.Tv.App.CoBA.Components.Apps
{
    internal class AllAppsLayerElement : Element
    {
        public AllAppsLayerElement(Entity parent) : base(parent)
        {
        }

        public override void Update()
        {
            FSLogger.DebugC("Update in.");

            UIJson = UIData();
        }

        private string UIData()
        {
            return ResourceApps.Data(ResourceApps.UIType.ALLAPPS_LAYER);
        }
    }
}
