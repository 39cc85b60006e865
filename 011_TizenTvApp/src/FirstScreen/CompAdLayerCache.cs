/*
 * Supplies a fixed two-entry child list: apps, then ads.
 */
using Tizen.TV.Service.CoBA.Core;

namespace Tizen.Tv.App.FirstScreen
{
    public class CompAdLayerCache : ComponentCache
    {
        public override bool GetItems(out string[] items)
        {
            items = new string[] { "s/apps", "s/ads" };
            return true;
        }
    }
}
