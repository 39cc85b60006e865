/*
 * Gives the multiscreen launcher component a cache that always succeeds with one fixed child id.
 */
using Tizen.TV.Service.CoBA.Core;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.BPI;

namespace Tizen.Tv.App.CoBA.Components.Home
{
    public class CompMultiScreenLauncherCache : ComponentCache
    {
        public override bool GetItems(out string[] items)
        {
            FSLogger.DebugC("CSFS");
            items = new string[] { "d/multiscreen@launcher" };
            return true;
        }
    }
}
