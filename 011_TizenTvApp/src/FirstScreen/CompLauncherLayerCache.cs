/*
 * Returns the IDs in LauncherListManager's current media list as this layer's child IDs and logs
 * each one. It reports success even when the list is empty.
 */
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core;
using Tizen.TV.Service.CoBA.Core.Manager;
using Tizen.TV.Service.CoBA2.Core;

namespace Tizen.Tv.App.FirstScreen
{
    internal class CompLauncherLayerCache : ComponentCache
    {
        public override bool GetItems(out string[] items)
        {
            items = Singleton<LauncherListManager>.GetInstance().GetCurrentList(LauncherType.Media).ToArray();
            foreach (var id in items)
            {
                FSLogger.Debug("Child list - " + id);
            }
            return true;
        }
    }
}
