/*
 * Supplies one child class ID, the edit button's, so the edit layer holds that button alone.
 */
using Tizen.TV.Service.CoBA.Core;

namespace Tizen.Tv.App.FirstScreen
{
    public class CompEditLayerCache : ComponentCache
    {
        public override bool GetItems(out string[] items)
        {
            items = new string[] { CompEdit.CLASS_ID };
            return true;
        }
    }
}
