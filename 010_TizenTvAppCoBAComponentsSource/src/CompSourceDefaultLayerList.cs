/*
 * Lists the default layer's children from runtime capabilities. Each entry is added only when its
 * feature check passes.
 */
using System.Collections.Generic;
using Tizen.TV.Service.CoBA.Core;

namespace Tizen.Tv.App.CoBA.Components.Source
{
    public class CompSourceDefaultLayerList : Tizen.TV.Service.CoBA.Core.ComponentCache
    {
        public CompSourceDefaultLayerList()
        {
        }
        public override bool GetItems(out string[] items)
        {
            List<string> itemList = new List<string>();

            // The connection guide is added first when supported, so it always precedes the
            // universal remote.
            if (CompSourceCommon.IsConnectionGuideSupported)
            {
                itemList.Add(CompSourceConnectionGuide.CLASS_ID);
            }

            if (Tizen.TV.Service.CoBA.Core.Manager.SourceManager.GetInstance().IsMbrSupported())
            {
                itemList.Add(CompSourceUniversalRemote.CLASS_ID);
            }

            // If neither check passes, the array is empty, but GetItems still returns true.
            items = itemList.ToArray();

            return true;
        }
    }
}
