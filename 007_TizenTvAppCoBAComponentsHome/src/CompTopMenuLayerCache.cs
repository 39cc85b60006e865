/*
 * Returns two child class ids in a fixed order: the account layer first, then the notification
 * layer. The method always reports success.
 */
using System.Collections.Generic;

namespace Tizen.Tv.App.CoBA.Components.Home
{
    public class CompTopMenuLayerCache : Tizen.TV.Service.CoBA.Core.ComponentCache
    {
        public override bool GetItems(out string[] items)
        {
            List<string> list = new List<string>();

            list.Add("s/home.layer.account");
            list.Add("s/home.layer.notification");

            items = list.ToArray();
            return true;
        }
    }
}
