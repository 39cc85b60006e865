/*
 * Lists the child IDs of the media tab, with a top banner, the launcher and an on-now live TV row
 * always first. A web app row per Media launcher web app, then a terra bottom row, follow only
 * when the home recommendation config is exactly "false" or on the SDK emulator. Any other value,
 * including null or "true", adds nothing.
 */
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Core;
using Tizen.TV.Service.CoBA.Common;
using System.Collections.Generic;
using Tizen.TV.Service.CoBA.Core.Util;

namespace Tizen.Tv.App.CoBA.Components.Home
{
    public class CompMediaTabCache : ComponentCache
    {
        public override bool GetItems(out string[] items)
        {
            List<string> itemList = new List<string>();

            itemList.Add("d/topbanner");
            itemList.Add("d/launcher");
            itemList.Add("s/livetv.row@OnNow");
            string hubContentRecommendationDBAttribute = string.Empty;
            FSConfigAdapter.GetInstance().GetConfigStr("db/eden/homeRecommendation", out hubContentRecommendationDBAttribute);
            if (hubContentRecommendationDBAttribute == "false" ||
                FSSystemProperty.IsSdkEmulator == true)
            {
                var list = Singleton<LauncherListManager>.GetInstance().GetCurrentList(LauncherType.Media);
                foreach (var item in list)
                {
                    string classId, instanceId;
                    Component.SeperateComponentID(item, out classId, out instanceId);
                    // Example: a launcher entry with class ID d/webapp and instance ID abc adds
                    // d/webapp.row@abc; entries of other classes add nothing.
                    if (string.Equals(classId, "d/webapp"))
                    {
                        itemList.Add("d/webapp.row@" + instanceId);
                    }
                }

                itemList.Add("s/terra.bottom");
            }

            foreach (var id in itemList)
            {
                FSLogger.DebugC(id);
            }

            items = itemList.ToArray();
            return true;
        }
    }
}
