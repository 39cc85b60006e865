/*
 * Supplies the launcher's three children in order: ad layer, launcher layer, then the edit layer
 * last.
 */
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core;

namespace Tizen.Tv.App.FirstScreen
{
    public class CompLauncherCache : ComponentCache
    {
        public override bool GetItems(out string[] items)
        {
            items = new string[] {
                "d/launcher.ad.layer",
                "d/launcher.layer",
                CompEditLayer.CLASS_ID
            };

            return true;
        }
    }
}
