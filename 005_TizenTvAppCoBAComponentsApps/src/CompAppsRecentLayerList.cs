using Tizen.TV.Service.CoBA.Core;
using Newtonsoft.Json.Linq;
using Tizen.TV.Service.CoBA.Common;

namespace Tizen.Tv.App.CoBA.Components.Apps
{
    /// <summary>
    /// component cache for apps related component.
    /// </summary>
    public class CompAppsRecentLayerList : ComponentCache
    {
        /// <summary>
        /// This method gathers all children IDs of the component.\n
        /// In this code, any arguments should not be modified.\n
        /// </summary>
        public override bool GetItems(out string[] items)
        {
            items = Singleton<AppsRecentManager>.GetInstance().GetAppsRecentID();
            // A null ID list is reported as failure instead of an empty row.
            return (items != null);
        }
    }
}
