/*
 * Adapts an AppLayerCache to the ComponentCache interface by turning its component list into an
 * array. It also extends ComponentControl so that each added component gets the launcher menu
 * attached after the base handling runs.
 */
using AppMgr = Tizen.Applications;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;

namespace Tizen.TV.Service.CoBA.Core
{
    internal class CompAppLayerCache : ComponentCache
    {
        protected AppLayerCache layerApp = null;
        public CompAppLayerCache(AppLayerCache cache)
        {
            layerApp = cache;
        }

        public override bool GetItems(out string[] items)
        {
            // Always returns true; the array is built from the layer cache's components at the
            // time of the call.
            items = layerApp.Components().ToArray();
            return true;
        }
    }

    internal class CompAppLayerControl : ComponentControl
    {
        public CompAppLayerControl(Component comp, ComponentCache list) : base(comp, list) { }
        public override void OnAddComponent(Component comp)
        {
            base.OnAddComponent(comp);
            LauncherCommon.AttachMenu(comp);
        }
    }
}
