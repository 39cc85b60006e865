/*
 * Adapts an OnNow source to the ComponentCache interface: GetItems copies the source's current
 * component list into an array and always reports success.
 */
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core;

namespace Tizen.Tv.App.CoBA.Components.LiveTV
{
    public class CompCacheLiveTVRow : ComponentCache
    {
        private OnNow cache;

        public CompCacheLiveTVRow(OnNow cache)
        {
            this.cache = cache;
        }

        public override bool GetItems(out string[] items)
        {
            items = cache.GetComponents().ToArray();
            return true;
        }
    }
}
