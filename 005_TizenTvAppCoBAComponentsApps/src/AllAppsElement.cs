/*
 * Fills UIJson on each Update with the ALLAPPS UI data from ResourceApps; CompAppsAllApps creates
 * it as its only element.
 */
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;

namespace Tizen.Tv.App.CoBA.Components.Apps
{
    internal class AllAppsElement : Element
    {
        public AllAppsElement(Entity parent) : base(parent)
        {
        }

        public override void Update()
        {
            FSLogger.DebugC("Update in.");

            UIJson = UIData();
        }

        private string UIData()
        {
            return ResourceApps.Data(ResourceApps.UIType.ALLAPPS);
        }
    }
}
