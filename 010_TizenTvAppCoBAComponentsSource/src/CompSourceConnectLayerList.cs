/*
 * Supplies the connect layer's children. GetItems always reports success with a single fixed
 * component ID.
 */
using System.Collections.Generic;
using Tizen.TV.Service.CoBA.Core;

namespace Tizen.Tv.App.CoBA.Components.Source
{
    public class CompSourceConnectLayerList : Tizen.TV.Service.CoBA.Core.ComponentCache
    {
        private Dictionary<string, string> itemList = new Dictionary<string, string>();

        public CompSourceConnectLayerList()
        {
        }
        public override bool GetItems(out string[] items)
        {
            items = new string[] { "s/connect.layer.smartthings" };
            return true;
        }
    }
}
