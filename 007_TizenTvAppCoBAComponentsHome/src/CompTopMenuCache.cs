/*
 * Lists CompTopMenuLayer as the only child class id, building it through a list before converting
 * to an array, and always returns true.
 */
using System.Collections.Generic;

namespace Tizen.Tv.App.CoBA.Components.Home
{
    public class CompTopMenuCache : Tizen.TV.Service.CoBA.Core.ComponentCache
    {
        public override bool GetItems(out string[] items)
        {
            List<string> list = new List<string>();

            list.Add(CompTopMenuLayer.CLASS_ID);

            items = list.ToArray();
            return true;
        }
    }
}
