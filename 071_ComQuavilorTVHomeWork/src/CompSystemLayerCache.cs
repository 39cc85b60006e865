/*
 * Item cache for the system layer component: GetItems succeeds with an empty array, so the layer
 * reports no child items.
 */
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core;
using Newtonsoft.Json.Linq;

namespace Com.Quavilor.TV.Home.Work
{
    public class CompSystemLayerCache : ComponentCache
    {
        public override bool GetItems(out string[] items)
        {
            items = new string[0];
            return true;
        }
    }
}
